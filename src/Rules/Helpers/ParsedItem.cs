/*
 * Parses one configuration item into a map from position number to the text expected there, and
 * supplies a readable description. For CharNo "3,4" with Value "AB" the map is {3:"A",4:"B"}; for
 * CharNo "5" with Value "X" it is {5:"X"}.
 */
using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Rules.Helpers
{
    public class ParsedItem
    {
        public ParsedItem(Item item)
        {
            Item = item;

            ParseCharNumbersAndValues();
        }

        public Item Item { get; private set; }
        public string Value { get { return this.Item.Value; } }
        public Dictionary<int, string> ParsedValue { get { return _parsedValue; } }
        /// <summary>
        /// Falls back to fixed placeholder text when the item has no description, so reports always
        /// show something in the brackets.
        /// </summary>
        public string Description
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Item.Desc))
                {
                    return this.Item.Desc;
                }
                else
                {
                    return "Description not available.";
                }
            }
        }

        #region Private variables
        Dictionary<int, string> _parsedValue;
        #endregion

        private void ParseCharNumbersAndValues()
        {
            _parsedValue = new Dictionary<int, string>();

            // Each position takes the value character at the same index, so Value needs at least
            // as many characters as there are positions. A repeated position makes Dictionary.Add
            // throw.
            if (this.Item.CharNo.Contains(","))
            {
                string[] charNumbers = this.Item.CharNo.Split(',');

                for (int i = 0; i < charNumbers.Length; i++)
                {
                    string charNumber = charNumbers[i];

                    int parsedCharNumber;

                    if (!int.TryParse(charNumber, out parsedCharNumber))
                    {
                        throw new Exception(charNumber + " is not a valid integer!");
                    }

                    _parsedValue.Add(parsedCharNumber, this.Item.Value[i].ToString());
                }
            }
            else
            {
                int parsedCharNumber;

                if (!int.TryParse(this.Item.CharNo, out parsedCharNumber))
                {
                    throw new Exception(this.Item.CharNo + " is not a valid integer!");
                }

                // A single position keeps the whole Value text, which may be longer than one
                // character.
                _parsedValue.Add(parsedCharNumber, this.Item.Value);
            }
        }

        /// <summary>
        /// This is the format used in reports, for example "A (description)".
        /// </summary>
        public override string ToString()
        {
            return this.Value + " (" + this.Description + ")";
        }
    }
}
