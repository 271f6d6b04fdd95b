/*
 * Pairs comma-separated index positions with comma-separated characters and exposes both as
 * arrays; only the raw strings are serialized.
 */
using System;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class OrderCodeReference
    {
        [XmlAttribute("Indexes")]
        public String Indexes
        {
            get;
            set;
        }

        /// <summary>
        /// Splits Indexes on commas and parses each piece, so "2,5" gives 2 and 5. int.TryParse
        /// tolerates surrounding spaces, but an empty piece, as in "2,,5", throws.
        /// </summary>
        [XmlIgnore]
        public int[] IndexesInArray
        {
            get { return TigerSwLoadUtils.Rules.Helpers.ItemUtils.GetCharacterNumbers(Indexes); }
        }

        [XmlAttribute("Characters")]
        public String Characters
        {
            get;
            set;
        }

        /// <summary>
        /// Pieces are not trimmed, so "A, B" yields "A" and " B"; with no comma, the whole string
        /// becomes the single element.
        /// </summary>
        [XmlIgnore]
        public string[] CharactersInArray
        {
            get { return TigerSwLoadUtils.Rules.Helpers.ItemUtils.GetValues(Characters); }
        }

        /// <summary>
        /// Joins indexes and characters with " = ", for example "2,5 = A,B"; Configuration.ToString
        /// prints one such line per reference.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} = {1}", Indexes, Characters);
        }
    }
}
