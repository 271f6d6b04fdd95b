/*
 * The classes of an order code rule set as a calling program reads it from XML with XmlSerializer
 * and hands it to new Rule(root). The layout is described in the README.
 */
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Rules.Helpers
{
    /// <summary>
    /// With no XmlRoot attribute, XmlSerializer expects the document element to be named ROOT,
    /// after the class.
    /// </summary>
    public class ROOT
    {
        [XmlAttribute("MaterialCode")]
        public string MaterialCode { get; set; }

        /// <summary>
        /// XmlArrayItem means the Item elements sit inside an AllowedChars wrapper element.
        /// </summary>
        [XmlArrayItem("Item")]
        public Item[] AllowedChars { get; set; }

        [XmlArrayItem("SelecticaID")]
        public SelecticaID[] SelecticaIDs { get; set; }

        public Rules Rules { get; set; }
    }

    public class Item
    {
        /// <summary>
        /// CharNo and Value are kept as raw comma-separated text; ItemUtils splits them later.
        /// </summary>
        [XmlAttribute("CharNo")]
        public string CharNo { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }

        [XmlAttribute("Desc")]
        public string Desc { get; set; }
    }

    public class SelecticaID
    {
        [XmlAttribute("Value")]
        public string Value { get; set; }

        /// <summary>
        /// XmlElement on an array means the Item elements repeat directly under SelecticaID, with
        /// no wrapper.
        /// </summary>
        [XmlElement("Item")]
        public Item[] Items { get; set; }
    }

    public class Rules
    {
        public MaterialCodeRule MaterialCodeRule { get; set; }

        /// <summary>
        /// ValidationRules sits in a ValidationRules wrapper with ValidationRule children, while
        /// each rule's RuleLine elements repeat directly inside that rule.
        /// </summary>
        [XmlArrayItem("ValidationRule")]
        public ValidationRule[] ValidationRules { get; set; }
    }

    public class MaterialCodeRule
    {
        public OrderingCodeChars OrderingCodeChars { get; set; }
    }

    public class OrderingCodeChars
    {
        [XmlElement("Item")]
        public Item[] Items { get; set; }
    }

    public class ValidationRule
    {
        [XmlAttribute("TestChars")]
        public string TestChars { get; set; }

        [XmlElement("RuleLine")]
        public RuleLine[] RuleLines { get; set; }
    }

    public class RuleLine
    {
        [XmlElement("Item")]
        public Item[] Items { get; set; }
    }
}
