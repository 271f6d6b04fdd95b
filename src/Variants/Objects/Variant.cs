/*
 * Describes one software variant as read from VariantList.xml; CompareTo orders variants by BOM.
 */
using System;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class Variant : IComparable
    {
        #region Public properties

        /// <summary>
        /// Every property maps to an XML attribute of the same name rather than to a child element.
        /// </summary>
        [XmlAttribute("BOM")]
        public String BOM { get; set; }

        [XmlAttribute("ProductSeries")]
        public String ProductSeries { get; set; }

        [XmlAttribute("ProductSeriesVersion")]
        public String ProductSeriesVersion { get; set; }

        [XmlAttribute("MarketingArea")]
        public String MarketingArea { get; set; }

        [XmlAttribute("ProductName")]
        public String ProductName { get; set; }

        [XmlAttribute("SoftwareVersion")]
        public String SoftwareVersion { get; set; }

        [XmlAttribute("Configuration")]
        public String Configuration { get; set; }

        [XmlAttribute("LanguageID")]
        public String LanguageID { get; set; }

        #endregion

        #region IComparable Members

        /// <summary>
        /// The cast throws InvalidCastException when obj is not a Variant. String.CompareTo
        /// compares by the current culture, so "BOM10" sorts before "BOM9" because '1' comes before
        /// '9'.
        /// </summary>
        public int CompareTo(object obj)
        {
            Variant compareVariant = (Variant)obj;

            return this.BOM.CompareTo(compareVariant.BOM);
        }

        #endregion
    }
}
