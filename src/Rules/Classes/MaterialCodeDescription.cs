/*
 * Describes a material code with product details read from XML attributes, and formats a short
 * display name.
 */
namespace TigerSwLoadUtils.Rules.Classes
{
    public class MaterialCodeDescription
    {
        [System.Xml.Serialization.XmlAttribute("MaterialCode")]
        public string MaterialCode { get; set; }

        [System.Xml.Serialization.XmlAttribute("ProductSeries")]
        public string ProductSeries { get; set; }

        [System.Xml.Serialization.XmlAttribute("ProductSeriesVersion")]
        public string ProductSeriesVersion { get; set; }

        [System.Xml.Serialization.XmlAttribute("MarketingArea")]
        public string MarketingArea { get; set; }

        [System.Xml.Serialization.XmlAttribute("ProductName")]
        public string ProductName { get; set; }

        /// <summary>
        /// The name is the product name, then the series version only when it is set, then the
        /// marketing area, separated by spaces. For example, name "N", version "2" and area "EU"
        /// give "N 2 EU", and without a version the result is "N EU".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.ProductSeriesVersion))
            {
                return string.Format("{0} {1}", this.ProductName, this.MarketingArea);
            }
            else
            {
                return string.Format("{0} {1} {2}", this.ProductName, this.ProductSeriesVersion, this.MarketingArea);
            }
        }
    }
}
