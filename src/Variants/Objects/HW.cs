/*
 * One hardware entry from HWList.xml: a BOM attribute, which HWManager uses as the key, and a list
 * of material code references.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class HW
    {
        [XmlAttribute("BOM")]
        public String BOM
        {
            get;
            set;
        }

        [XmlArray]
        [XmlArrayItem(ElementName="MaterialCodeReference")]
        public List<MaterialCodeReference> MaterialCodeReferences
        {
            get;
            set;
        }
    }
}
