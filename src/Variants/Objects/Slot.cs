/*
 * One slot definition from SlotList.xml. SlotManager matches it either by Index and Connection or
 * by Slots group and Connection, returning the first hit in list order.
 */
using System;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class Slot
    {
        [XmlAttribute("Slots")]
        public String Slots
        {
            get;
            set;
        }

        [XmlAttribute("Index")]
        public String Index
        {
            get;
            set;
        }

        [XmlAttribute("Connection")]
        public String Connection
        {
            get;
            set;
        }

        [XmlAttribute("Description")]
        public String Description
        {
            get;
            set;
        }
    }
}
