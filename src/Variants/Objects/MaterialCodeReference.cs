/*
 * A material code attribute with the SelecticaID entries listed under it; it nests inside HW and
 * reaches further order code references through SelecticaID.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class MaterialCodeReference
    {
        [XmlAttribute("MaterialCode")]
        public String MaterialCode
        {
            get;
            set;
        }

        [XmlArray]
        [XmlArrayItem(ElementName = "SelecticaID")]
        public List<SelecticaID> SelecticaIDs
        {
            get;
            set;
        }
    }
}
