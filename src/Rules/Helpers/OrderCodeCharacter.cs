/*
 * Holds the allowed-characters check for one position, or one fixed group of positions, of an
 * order code. It stores the code characters read there, the allowed alternatives, and whether any
 * alternative matches. The check runs step by step as alternatives are added, and the report text
 * is built on demand from that state. OrdercodeCharDetail is a plain holder of a position, a
 * character and a description.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TigerSwLoadUtils.Rules.Helpers
{
    public class OrderCodeCharacter
    {
        #region Private variables
        private List<ParsedItem> _allowedCharacters = new List<ParsedItem>();
        #endregion

        /// <summary>
        /// Indexes is the CharNo text, such as "3,4", and characters are the code characters at
        /// those positions. The check starts as failed until a matching alternative is added.
        /// </summary>
        public OrderCodeCharacter(string indexes, string characters)
        {
            this.Indexes = indexes;
            this.Characters = characters;
            this.AllowedCharsCheckPassed = false;
        }

        /// <summary>
        /// Returns an empty string when the check passed. Otherwise it names the characters and
        /// positions, then lists each allowed alternative on its own tab-indented line, with no
        /// line break after the last. Example output: "Character X at position 3 is not allowed.
        /// Allowed values would be", a blank line, then one "\tA (description)" line per
        /// alternative. The two branches differ only in singular or plural wording.
        /// </summary>
        private string GetValidationReport()
        {
            StringBuilder sb = new StringBuilder();

            if (this.Characters.Length == 1)
            {
                if (!this.AllowedCharsCheckPassed)
                {
                    if (!string.IsNullOrEmpty(this.Description))
                    {
                        sb.Append("Character " + this.Characters + " at position " + this.Indexes + " (" + this.Description + ") is not allowed. ");
                    }
                    else
                    {
                        sb.Append("Character " + this.Characters + " at position " + this.Indexes + " is not allowed. ");
                    }

                    if (_allowedCharacters.Count == 1)
                    {
                        sb.AppendLine("Allowed value would be ");
                    }
                    else
                    {
                        sb.AppendLine("Allowed values would be ");
                    }

                    sb.AppendLine("");

                    int count = 1;

                    foreach (ParsedItem parsedItem in _allowedCharacters)
                    {
                        sb.Append("\t" + parsedItem.ToString());

                        if (count < _allowedCharacters.Count)
                        {
                            sb.AppendLine("");
                        }

                        count++;
                    }
                }
            }
            else
            {
                if (!this.AllowedCharsCheckPassed)
                {
                    if (!string.IsNullOrEmpty(this.Description))
                    {
                        sb.Append("Characters " + this.Characters + " at position " + this.Indexes + " (" + this.Description + ") are not allowed. ");
                    }
                    else
                    {
                        sb.Append("Characters " + this.Characters + " at position " + this.Indexes + " are not allowed. ");
                    }

                    if (_allowedCharacters.Count == 1)
                    {
                        sb.AppendLine("Allowed value would be ");
                    }
                    else
                    {
                        sb.AppendLine("Allowed values would be ");
                    }

                    sb.AppendLine("");

                    int count = 1;

                    foreach (ParsedItem parsedItem in _allowedCharacters)
                    {
                        sb.Append("\t" + parsedItem.ToString());

                        if (count < _allowedCharacters.Count)
                        {
                            sb.AppendLine("");
                        }

                        count++;
                    }
                }
            }

            return sb.ToString();
        }

        #region Public methods
        /// <summary>
        /// Once the check has passed it stays passed, and the first matching alternative's
        /// description is kept. Until then, every stored alternative's raw Value text is compared
        /// against Characters. Multi-position alternatives can match because their Value, such as
        /// "CD", has the same form as Characters.
        /// </summary>
        public void AddAllowedCharacters(ParsedItem parsedItem)
        {
            _allowedCharacters.Add(parsedItem);

            if (!this.AllowedCharsCheckPassed)
            {
                foreach (ParsedItem item in _allowedCharacters)
                {
                    if (item.Value == this.Characters)
                    {
                        this.Description = item.Description;

                        this.AllowedCharsCheckPassed = true;

                        break;
                    }
                }
            }
        }
        #endregion

        #region Properties

        public string Indexes { get; private set; }
        public string Characters { get; private set; }
        public string Description { get; private set; }
        public List<ParsedItem> AllowedCharacters { get { return _allowedCharacters; } }
        public bool AllowedCharsCheckPassed { get; private set; }
        /// <summary>
        /// Valid mirrors the allowed-characters check.
        /// </summary>
        public bool Valid { get { return AllowedCharsCheckPassed; } }
        public string ValidationReport { get { return GetValidationReport(); } }
        #endregion
    }

    /// <summary>
    /// Description can be changed after construction, but Index and Character cannot.
    /// </summary>
    public class OrdercodeCharDetail
    {
        public OrdercodeCharDetail(string index, string character, string description)
        {
            this.Index = index;
            this.Character = character;
            this.Description = description;
        }

        public string Index { get; private set; }
        public string Character { get; private set; }
        public string Description { get; set; }
    }
}
