/*
 * A Value attribute with its own order code references, nested under a MaterialCodeReference.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class SelecticaID
    {
        [XmlAttribute("Value")]
        public String Value
        {
            get;
            set;
        }

        [XmlArray]
        [XmlArrayItem(ElementName = "OrderCodeReference")]
        public List<OrderCodeReference> OrderCodeReferences
        {
            get;
            set;
        }
    }
}
