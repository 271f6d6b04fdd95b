/*
 * Turns one configuration item's CharNo and Value text into structured data: the comma-separated
 * position numbers, the comma-separated alternative values, and for each alternative a map from
 * position number to expected text. ItemWrapper does the splitting, and CharNumberValuePairs
 * handles one alternative at a time. For example, CharNo "3,4" with Value "AB,CD" yields
 * CharNumbers [3,4], Values ["AB","CD"] and Pairs [{3:"A",4:"B"},{3:"C",4:"D"}].
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TigerSwLoadUtils.Rules.Helpers
{
    internal class ItemWrapper
    {
        public ItemWrapper(Item item)
        {
            Item = item;

            Init();
        }

        public Item Item { get; private set; }
        public int[] CharNumbers { get { return _charNumbers; } }
        public string[] Values { get { return _values; } }
        public CharNumberValuePairs[] Pairs { get { return _pairs; } }

        #region Private variables
        int[] _charNumbers;
        string[] _values;
        CharNumberValuePairs[] _pairs;
        #endregion

        /// <summary>
        /// Order matters here: ParseCharNumberValuePairs reads both _charNumbers and _values, so it
        /// must run after the other two parsers.
        /// </summary>
        private void Init()
        {
            ParseCharacterNumbers();

            ParseValues();

            ParseCharNumberValuePairs();
        }

        private void ParseCharacterNumbers()
        {
            _charNumbers = ItemUtils.GetCharacterNumbers(Item.CharNo);
        }

        private void ParseValues()
        {
            _values = ItemUtils.GetValues(Item.Value);
        }

        private void ParseCharNumberValuePairs()
        {
            // There is one entry per alternative value, so a Value without commas gives a single
            // entry.
            _pairs = new CharNumberValuePairs[_values.Length];

            for (int i = 0; i < _values.Length; i++)
            {
                _pairs[i] = new CharNumberValuePairs(_charNumbers, _values[i]);
            }
        }
    }

    internal class CharNumberValuePairs
    {
        private Dictionary<int, string> _pairs = new Dictionary<int, string>();

        public CharNumberValuePairs(int[] charNumbers, string value)
        {
            ParseCharNumberValuePairs(charNumbers, value);
        }

        private void ParseCharNumberValuePairs(int[] charNumbers, string value)
        {
            // With several positions, each character of the value goes to one position in order,
            // so the value length must equal the position count. With one position, the whole
            // value, of any length, maps to it.
            if (charNumbers.Length > 1)
            {
                if (value.Length != charNumbers.Length)
                {
                    throw new Exception(string.Format("Value {0} length does not match characters numbers count!", value));
                }

                for (int i = 0; i < value.Length; i++)
                {
                    // A repeated position number makes Dictionary.Add throw.
                    _pairs.Add(charNumbers[i], value[i].ToString());
                }
            }
            else
            {
                _pairs.Add(charNumbers[0], value);
            }
        }

        public Dictionary<int, string> Pairs { get { return _pairs; } }
    }
}
