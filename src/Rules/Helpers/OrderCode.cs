/*
 * Checks one order code against a Rule in two stages and exposes the results. The constructor
 * first builds one validation group per validation rule, with Ok still null. It then builds an
 * OrderCodeCharacter per position or position set from the rule's allowed characters. Finally it
 * runs the combination checks that set each group's Ok; ValidateOrderCode reads Characters and
 * writes into the groups, so it must come last. Valid, ValidationReport and PlusCodes are
 * recomputed on every read from that stored state. Plus codes come from the Rule's RuleTable rows
 * whose filled position cells all match the code.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TigerSwLoadUtils.Rules.Helpers
{
    public class OrderCode
    {
        public OrderCode(string orderCode, Rule rule)
        {
            if (!string.IsNullOrEmpty(orderCode))
            {
                Code = orderCode;
            }
            else
            {
                throw new Exception("Order code parameter cannot be null or empty string!");
            }

            if (rule != null)
            {
                Rule = rule;
                // Groups are created here with Ok null, and they get a value only in
                // ValidateOrderCode.
                ValidationGroupManager = new ValidationGroupManager(Code, Rule.ROOT.Rules.ValidationRules);
            }
            else
            {
                throw new Exception("Rule parameter can not be null!");
            }

            InitializeOrderCodeChars();

            ValidateOrderCode();
        }

        /// <summary>
        /// Builds Characters by walking positions 1 to Code.Length. A position already covered by
        /// an earlier multi-position entry is skipped, so positions 3 and 4 of an item with CharNo
        /// "3,4" become a single entry.
        /// </summary>
        private void InitializeOrderCodeChars()
        {
            this.Characters = new List<OrderCodeCharacter>();

            for (int i = 0; i < Code.Length; i++)
            {
                if (!OrderCodeCharInitialized((i + 1).ToString()))
                {
                    // These are all AllowedChars items that list this position, and each one is an
                    // allowed alternative.
                    List<Item> itemsForChar = GetAllowedCharsitems((i + 1).ToString());

                    OrderCodeCharacter orderCodeCharacter = null;

                    foreach (Helpers.Item item in itemsForChar)
                    {
                        ParsedItem parsedItem = new ParsedItem(item);

                        // The first item decides which code characters are read. For CharNo "3,4"
                        // on a code starting "ABCD", the entry gets Indexes "3,4" and Characters
                        // "CD".
                        if (orderCodeCharacter == null)
                        {
                            StringBuilder characters = new StringBuilder();

                            // Positions past the end of a shorter code are left out, so its
                            // Characters match no alternative.
                            foreach (int index in parsedItem.ParsedValue.Keys)
                            {
                                if (index <= this.Code.Length) { characters.Append(this.Code[index - 1].ToString()); }
                            }

                            orderCodeCharacter = new OrderCodeCharacter(item.CharNo, characters.ToString());
                        }

                        // Each item is added as an alternative, and the entry passes as soon as
                        // one alternative's Value equals its Characters.
                        orderCodeCharacter.AddAllowedCharacters(parsedItem);
                    }

                    // A position that no item lists gets an entry with no alternatives, which fails.
                    this.Characters.Add(orderCodeCharacter ?? new OrderCodeCharacter((i + 1).ToString(), this.Code[i].ToString()));
                }
            }
        }

        /// <summary>
        /// Coverage is decided by whether an entry's Indexes text contains the position text.
        /// </summary>
        private bool OrderCodeCharInitialized(string index)
        {
            if (this.GetOrderCodeCharacter(index) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false if any character entry failed, or if any group is false or still null.
        /// Groups stay null when ValidateOrderCode stopped early, so a code with a rejected
        /// character is never valid.
        /// </summary>
        private bool IsOrderCodeValid()
        {
            foreach (OrderCodeCharacter orderCodeCharacter in this.Characters)
            {
                if (!orderCodeCharacter.Valid)
                {
                    return false;
                }
            }

            foreach (string validationGroupKey in this.ValidationGroupManager.ValidationGroups.Keys)
            {
                ValidationGroup validationGroup = this.ValidationGroupManager.ValidationGroups[validationGroupKey];

                if (validationGroup.Ok != null)
                {
                    if (!(bool)validationGroup.Ok)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A validation rule passes when any one of its RuleLines has every item matched. An item
        /// matches when any of its comma-separated values equals the code at its positions.
        /// Example: a line with items CharNo "5" Value "A,B" and CharNo "7,8" Value "XY" passes for
        /// a code with B at position 5 and XY at positions 7 and 8.
        /// </summary>
        private void ValidateOrderCode()
        {
            foreach (OrderCodeCharacter orderCodeCharacter in this.Characters)
            {
                if (!orderCodeCharacter.AllowedCharsCheckPassed)
                {
                    /// Allowed chars check has to pass for all codes or nothing can be evaluated
                    return;
                }
            }

            foreach (ValidationRule validationRule in this.Rule.ROOT.Rules.ValidationRules)
            {
                bool validationCheckPassed = false;
                
                foreach (RuleLine ruleLine in validationRule.RuleLines)
                {
                    int linePassedCount = 0;

                    foreach (Item item in ruleLine.Items)
                    {
                        int[] charNumbers = ItemUtils.GetCharacterNumbers(item.CharNo);

                        string[] values = ItemUtils.GetValues(item.Value);

                        // Multi-position items compare one character per position. linePassedCount
                        // counts an item once, at its first matching value.
                        if (item.CharNo.Contains(","))
                        {
                            foreach (string value in values)
                            {
                                bool valuePassed = true;

                                for (int i = 0; i < value.Length; i++)
                                {
                                    if (this.Code[charNumbers[i] - 1] != value[i])
                                    {
                                        valuePassed = false;
                                        break;
                                    }
                                }

                                if (valuePassed)
                                {
                                    linePassedCount++;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Single-position items compare the whole value text against the one
                            // code character.
                            foreach (string value in values)
                            {
                                if (this.Code[charNumbers[0] - 1].ToString() == value)
                                {
                                    linePassedCount++;
                                    break;
                                }
                            }
                        }
                    }

                    // Every item of the line matched, so the rule passes and later lines are not
                    // examined.
                    if (linePassedCount == ruleLine.Items.Length)
                    {
                        this.ValidationGroupManager.SetGroupOk(validationRule, true);
                        validationCheckPassed = true;
                        break;
                    }
                }

                // No line passed, so the group is marked false; this makes Valid false and puts
                // the group in the report.
                if (!validationCheckPassed)
                {
                    this.ValidationGroupManager.SetGroupOk(validationRule, false);
                }
            }
        }

        private OrderCodeCharacter GetOrderCodeCharacter(string index)
        {
            foreach (OrderCodeCharacter orderCodeChar in this.Characters)
            {

                if (orderCodeChar.Indexes.Contains(index))
                {
                    return orderCodeChar;
                }
            }

            return null;
        }

        /// <summary>
        /// Joins the reports of failed character entries, separated by a blank line, then lists
        /// each group whose Ok is false under a single heading. Groups with Ok null are skipped, so
        /// when a character fails only character errors appear.
        /// </summary>
        private string GetValidationReport()
        {
            StringBuilder sb = new StringBuilder();

            foreach(OrderCodeCharacter orderCodeCharacter in this.Characters)
            {
                if (!orderCodeCharacter.Valid)
                {
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        // AppendLine with a newline writes two line breaks, leaving a blank line
                        // between reports.
                        sb.AppendLine(Environment.NewLine);
                    }

                    sb.Append(orderCodeCharacter.ValidationReport);
                }
            }

            if (this.ValidationGroupManager.ValidationGroups != null && this.ValidationGroupManager.ValidationGroups.Keys.Count > 0)
            {
                bool appended = false;

                int i = 1;

                foreach (string key in this.ValidationGroupManager.ValidationGroups.Keys)
                {
                    ValidationGroup validationGroup = this.ValidationGroupManager.ValidationGroups[key];

                    if (validationGroup.Ok != null)
                    {
                        if (!(bool)validationGroup.Ok)
                        {
                            if (!appended)
                            {
                                sb.AppendLine("Following index / value combinations are not valid:");
                                sb.AppendLine("");

                                appended = true;
                            }

                            if (!string.IsNullOrEmpty(sb.ToString()))
                            {
                                sb.AppendLine("");
                            }

                            sb.AppendLine("\tGroup " + validationGroup.Rule.TestChars + ":");
                            sb.AppendLine("");

                            sb.Append(validationGroup.ValidationReport);

                            // i counts every group, passed ones included, so a blank line follows
                            // each failed group unless it is the last key.
                            if (i < this.ValidationGroupManager.ValidationGroups.Keys.Count)
                            {
                                sb.AppendLine("");
                            }
                        }
                    }

                    i++;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Collects the Value column of each RuleTable row that fits the code. Rows flagged NoItems
        /// are never compared, so their value is always included. Other rows compare columns C1 to
        /// C18 with the code character at the same index. Empty cells act as wildcards, and any
        /// differing cell drops the row.
        /// </summary>
        private List<string> GetPlusCodes()
        {
            List<string> plusCodes = new List<string>();

            foreach (System.Data.DataRow row in this.Rule.RuleTable.Rows)
            {
                bool pass = true;

                if (!(bool)row[this.Rule.NoItemsColumnName])
                {
                    // The last two columns are Value and NoItems, so the loop covers only the
                    // position columns. A filled cell past the end of the code drops the row.
                    for (var column = 0; column < this.Rule.RuleTable.Columns.Count - 2; column++)
                    {
                        // Unset cells hold DBNull, whose text is empty, so they are skipped.
                        if (row[column] != null && !string.IsNullOrEmpty(row[column].ToString()))
                        {
                            string rowValue = row[column].ToString();
                            var codeValue = column < this.Code.Length ? this.Code[column].ToString() : null;

                            if (rowValue != codeValue)
                            {
                                pass = false;
                            }
                        }
                    }
                }

                if (pass)
                {
                    plusCodes.Add(row[this.Rule.ValueColumnName].ToString());
                }
            }

            return plusCodes;
        }

        /// <summary>
        /// Compares the position text exactly with each comma-separated part of an item's CharNo.
        /// The item is added once even if a part repeats.
        /// </summary>
        private List<Item> GetAllowedCharsitems(string charNo)
        {
            List<Item> itemsForChar = new List<Item>();

            foreach (Item item in this.Rule.ROOT.AllowedChars)
            {
                string[] charNumbers;

                if (item.CharNo.Contains(","))
                {
                    charNumbers = item.CharNo.Split(',');
                }
                else
                {
                    charNumbers = new string[] { item.CharNo };
                }

                foreach (string charNumber in charNumbers)
                {
                    if (charNumber == charNo)
                    {
                        itemsForChar.Add(item);

                        break;
                    }
                }
            }

            return itemsForChar;
        }

        #region Properties

        public string Code { get; private set; }
        public List<OrderCodeCharacter> Characters { get; set; }
        public Helpers.ValidationGroupManager ValidationGroupManager { get; private set; }
        public Rule Rule { get; private set; }
        /// <summary>
        /// Valid, ValidationReport and PlusCodes run their computation on every access.
        /// </summary>
        public bool Valid { get { return IsOrderCodeValid(); } }
        public string ValidationReport { get { return GetValidationReport(); } }
        public string MaterialCode
        {
            // The material code is read from the ROOT the Rule was built from.
            get
            {
                if (this.Rule != null)
                {
                    return this.Rule.ROOT.MaterialCode;
                }
                else
                {
                    throw new Exception("Can not get material code because SetRule method has not been called!");
                }
            }
        }

        public List<string> PlusCodes { get { return GetPlusCodes(); } }

        #endregion
    }
}
