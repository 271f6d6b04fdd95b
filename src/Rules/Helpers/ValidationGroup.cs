/*
 * Tracks the outcome of one validation rule for one order code and produces the text shown when it
 * fails. At construction it records, for each item of the rule's first RuleLine, the code
 * characters at that item's positions, keyed by the item's CharNo text. Ok starts as null and is
 * set later by the order-code check. Example: an item with CharNo "7,8" on a code with X and Y
 * there records "7,8" → "X,Y".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TigerSwLoadUtils.Rules.Helpers
{
    public class ValidationGroup
    {
        public ValidationGroup(string orderCode, ValidationRule rule)
        {
            this.Rule = rule;

            this.IndexesAndValues = ParseIndexesAndValues(orderCode);

            this.Ok = null;
        }

        private Dictionary<string, string> ParseIndexesAndValues(string orderCode)
        {
            Dictionary<string, string> tmp = new Dictionary<string, string>();

            // If there are no lines, or the first line is empty, the map stays empty and the
            // report is empty too.
            if (this.Rule.RuleLines != null && this.Rule.RuleLines.Length > 0)
            {
                RuleLine firstRuleLine = this.Rule.RuleLines[0];

                if (firstRuleLine != null)
                {
                    if (firstRuleLine.Items != null && firstRuleLine.Items.Length > 0)
                    {
                        foreach (Item item in firstRuleLine.Items)
                        {
                            // Two items with the same CharNo text make Dictionary.Add throw.
                            tmp.Add(item.CharNo, GetValues(orderCode, item.CharNo));
                        }
                    }
                }
            }

            return tmp;
        }

        private string GetValues(string orderCode, string charNo)
        {
            string values = string.Empty;

            foreach (int charNumber in ItemUtils.GetCharacterNumbers(charNo))
            {
                int indexOf = charNumber - 1;

                // A position outside the code stops construction with an exception instead of
                // being skipped.
                if (indexOf >= 0 && indexOf < orderCode.Length)
                {
                    values += orderCode[indexOf].ToString() + ",";
                }
                else
                {
                    throw new Exception("Cannot determine which order character should be used because index " + indexOf + " was outside the bounds of the order code " + orderCode + " array.");
                }
            }

            // Drops the trailing comma left by the loop.
            if (values.EndsWith(","))
            {
                values = values.Substring(0, values.Length - 1);
            }

            return values;
        }

        /// <summary>
        /// Writes one line per recorded entry, "\t\t&lt;CharNo&gt;\t&lt;characters&gt;", with no
        /// line break after the last.
        /// </summary>
        private string GetValidationReport()
        {
            StringBuilder sb = new StringBuilder();

            if (this.IndexesAndValues.Keys.Count > 0)
            {
                int count = 1;

                foreach (string key in this.IndexesAndValues.Keys)
                {
                    sb.Append("\t\t" + key + "\t" + this.IndexesAndValues[key]);

                    if (count < this.IndexesAndValues.Keys.Count)
                    {
                        sb.AppendLine("");
                    }

                    count++;
                }
            }

            return sb.ToString();
        }

        public ValidationRule Rule { get; private set; }

        public Dictionary<string, string> IndexesAndValues { get; private set; }

        /// <summary>
        /// null means not evaluated, which OrderCode treats as not valid and leaves out of its
        /// report.
        /// </summary>
        public bool? Ok { get; set; }

        public string ValidationReport { get { return GetValidationReport(); } }
    }
}
