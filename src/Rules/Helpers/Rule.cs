/*
 * Wraps a configuration ROOT for 18-character order codes and does two jobs. IsThisCorrectRule
 * decides whether a code belongs to this rule by checking its length and every OrderingCodeChars
 * item. BuildDataTable expands each SelecticaID into RuleTable rows, with one column per position
 * C1 to C18, then Value and NoItems. It adds one row for each combination of the ID's items'
 * alternative values, produced by GetCartesianProduct. OrderCode later reads RuleTable to find the
 * plus codes.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace TigerSwLoadUtils.Rules.Helpers
{
    public class Rule
    {
        /// <summary>
        /// Fixes both the required code length and the number of position columns.
        /// </summary>
        private const int NUMBER_OF_CHARS = 18;

        public Rule(ROOT root)
        {
            this.ROOT = root;

            BuildDataTable();
        }

        private void BuildDataTable()
        {
            DataTable tmpDataTable = new DataTable();

            for (int i = 0; i < NUMBER_OF_CHARS; i++)
            {
                tmpDataTable.Columns.Add("C" + (i + 1).ToString(), typeof(string));
            }

            tmpDataTable.Columns.Add(this.ValueColumnName, typeof(string));

            tmpDataTable.Columns.Add(this.NoItemsColumnName, typeof(bool));

            // An ID without items, or with an empty item list, gets a single row with NoItems set
            // to true and all position cells empty.
            foreach (SelecticaID selecticaID in this.ROOT.SelecticaIDs)
            {
                if (selecticaID.Items != null && selecticaID.Items.Length > 0)
                {
                    List<CharNumberValuePairs[]> pairsList = new List<CharNumberValuePairs[]>();

                    foreach (Item item in selecticaID.Items)
                    {
                        // Each item contributes an array of alternatives, one per comma-separated
                        // value.
                        ItemWrapper itemWrapper = new ItemWrapper(item);

                        pairsList.Add(itemWrapper.Pairs);
                    }

                    List<DataRow> dataRows = new List<DataRow>();

                    // The CharNumberValuePairs[][] is used as object[][] through array covariance;
                    // GetCartesianProduct only reads from it.
                    object[][] pairs = pairsList.ToArray();

                    // Every combination picks one alternative per item. Example: items CharNo
                    // "3,4" Value "AB,CD" and CharNo "7" Value "X,Y" give four rows, with C3/C4/C7
                    // = A/B/X, C/D/X, A/B/Y and C/D/Y, each carrying the ID's Value.
                    pairs = GetCartesianProduct(pairs);

                    for (int i = 0; i < pairs.Length; i++)
                    {
                        object[] pair = pairs[i];

                        DataRow newRow = tmpDataTable.NewRow();

                        newRow[this.ValueColumnName] = selecticaID.Value;

                        newRow[this.NoItemsColumnName] = false;

                        // Positions not named by any item stay empty and later act as wildcards. A
                        // position number above 18 has no column, so the assignment throws.
                        foreach (CharNumberValuePairs pairItem in pair)
                        {
                            foreach (int charNumber in pairItem.Pairs.Keys)
                            {
                                newRow["C" + charNumber.ToString()] = pairItem.Pairs[charNumber];
                            }
                        }

                        dataRows.Add(newRow);
                    }

                    foreach (DataRow newRow in dataRows)
                    {
                        tmpDataTable.Rows.Add(newRow);

                    }
                }
                else
                {
                    DataRow row = tmpDataTable.NewRow();

                    row[this.ValueColumnName] = selecticaID.Value;

                    row[this.NoItemsColumnName] = true;

                    tmpDataTable.Rows.Add(row);
                }
            }
            this.RuleTable = tmpDataTable;
        }

        /// <summary>
        /// Returns every combination that takes one element from each input array; the total count
        /// is the product of their lengths. An index per array counts like an odometer, with the
        /// first array turning fastest. For lengths 2 and 3 the order is (0,0), (1,0), (0,1),
        /// (1,1), (0,2), (1,2).
        /// </summary>
        private object[][] GetCartesianProduct(object[][] atomsArray)
        {
            int len = atomsArray.Length;

            int resultingLength = 1;
            foreach (object[] atom in atomsArray)
            {
                resultingLength *= atom.Length;
            }
            var result = new object[resultingLength][];

            #region Like changing numbers on odometer... ;)
            int[] index = new int[len];
            index.Initialize();

            var copyIndex = 0;

            for (int resultIndex = 0; resultIndex < resultingLength; ++resultIndex)
            {
                object[] resultVarition = new object[len];

                #region Binding this varition from atoms using indexes
                for (var indexIndex = 0; indexIndex < len; ++indexIndex)
                {
                    resultVarition[indexIndex] = atomsArray[indexIndex][index[indexIndex]];
                }

                result[resultIndex] = resultVarition;
                #endregion
                #region Setting next-value values (indexes) for next loop

                // copyIndex is always 0 at this point, so the first index turns fastest.
                if (index[copyIndex] < atomsArray[copyIndex].Length - 1)
                {
                    index[copyIndex]++;

                    continue;
                }

                // When the first index is at its end, this finds the first index that can still
                // advance, resets all indexes before it to 0, and advances it, like a carry. After
                // the last combination none can advance, and the loop ends by count.
                while (copyIndex < len && index[copyIndex] >= atomsArray[copyIndex].Length - 1)
                {
                    copyIndex++;
                }

                if (copyIndex < index.Length && index[copyIndex] < atomsArray[copyIndex].Length - 1)
                {
                    for (var clearIndex = 0; clearIndex < copyIndex; ++clearIndex)
                    {
                        index[clearIndex] = 0;
                    }

                    index[copyIndex]++;
                    copyIndex = 0;
                }
                #endregion
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Returns false unless the code has exactly 18 characters and passes every
        /// OrderingCodeChars item.
        /// </summary>
        public bool IsThisCorrectRule(string orderCode)
        {
            /// Order code must be of correct length
            if (orderCode.Length != NUMBER_OF_CHARS)
            {
                return false;
            }

            /// All items from OrderingCodeChars node in config file must pass (OrderingCodeChars acts like a validation for all rules of this type)
            foreach (Item item in this.ROOT.Rules.MaterialCodeRule.OrderingCodeChars.Items)
            {
                ItemWrapper wrapper = new ItemWrapper(item);

                // A multi-position item passes if any one of its values matches the code at all
                // its positions. A value whose length differs from the position count throws
                // rather than failing. Example: CharNo "1,2" Value "AB,CD" accepts a code starting
                // "CD".
                if (wrapper.CharNumbers.Length > 1)
                {
                    List<OnePossibility> possibilities = new List<OnePossibility>();

                    foreach (string valueString in wrapper.Values)
                    {
                        if (wrapper.CharNumbers.Length == valueString.Length)
                        {
                            OnePossibility onePossibility = new OnePossibility();

                            for (int i = 0; i < wrapper.CharNumbers.Length; i++)
                            {
                                int index = wrapper.CharNumbers[i] - 1;

                                onePossibility.Wrappers.Add(new IndexCharacterWrapper(index, valueString[i]));
                            }

                            possibilities.Add(onePossibility);
                        }
                        else
                        {
                            throw new Exception("OrderingCodeChars Item (CharNo=" + item.CharNo + ", Value=" + item.Value + ") length mismatch!");
                        }
                    }

                    bool anyOk = false;

                    foreach (OnePossibility possibility in possibilities)
                    {
                        bool ok = true;

                        foreach (IndexCharacterWrapper wrapperCandidate in possibility.Wrappers)
                        {
                            if (orderCode[wrapperCandidate.Index].ToString() != wrapperCandidate.Character.ToString())
                            {
                                ok = false;

                                break;
                            }
                        }

                        if (ok)
                        {
                            anyOk = true;

                            break;
                        }
                    }

                    if (!anyOk)
                    {
                        return false;
                    }
                }
                else
                {
                    // For a single position, the character must equal one of the comma-separated
                    // values, or the whole Value when there is no comma. A position outside the
                    // code returns false.
                    int wrapperIndex = wrapper.CharNumbers[0] - 1;

                    if (item.Value.Contains(","))
                    {
                        bool valuePass = false;

                        foreach (string value in wrapper.Values)
                        {
                            if (wrapperIndex >= 0 && wrapperIndex < orderCode.Length)
                            {
                                if (orderCode[wrapperIndex].ToString() == value)
                                {
                                    valuePass = true;

                                    break;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }

                        if (!valuePass)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (wrapperIndex >= 0 && wrapperIndex < orderCode.Length)
                        {
                            if (orderCode[wrapperIndex].ToString() != item.Value)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public ROOT ROOT { get; private set; }
        public DataTable RuleTable { get; private set; }
        public string ValueColumnName { get { return "Value"; } }
        public string NoItemsColumnName { get { return "NoItems"; } }
    }

    /// <summary>
    /// Pairs a zero-based code index with the character expected there.
    /// </summary>
    class IndexCharacterWrapper
    {
        public IndexCharacterWrapper(int index, char character)
        {
            this.Index = index;
            this.Character = character;
        }

        public int Index { get; private set; }
        public char Character { get; private set; }
    }

    /// <summary>
    /// Represents one alternative of a multi-position item as the full set of index and character
    /// checks that must all hold.
    /// </summary>
    class OnePossibility
    {
        public OnePossibility()
        {

        }

        public List<IndexCharacterWrapper> Wrappers { get { return _wrappers; } }

        #region Private variables

        List<IndexCharacterWrapper> _wrappers = new List<IndexCharacterWrapper>();

        #endregion
    }
}
