/*
 * A module definition read from ModuleList.xml, whose attributes ModuleManager compares against
 * the slot group, BOM, ID, InterfaceID, slot and connection.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class Module
    {
        [XmlAttribute("BOM")]
        public String BOM
        {
            get;
            set;
        }

        [XmlAttribute("InterfaceID")]
        public String InterfaceID
        {
            get;
            set;
        }

        [XmlAttribute("ID")]
        public String ID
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

        [XmlAttribute("Slots")]
        public String Slots
        {
            get;
            set;
        }
        
        [XmlAttribute("Slot")]
        public String Slot
        {
            get;
            set;
        }

        [XmlAttribute("LN")]
        public String LN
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

        /// <summary>
        /// Excluded from serialization and rebuilt on every read by splitting Connection on '/' and
        /// dropping empty pieces. For example, "A//B" gives "A" and "B", and a null Connection
        /// gives an empty list. Editing the returned list does not change Connection.
        /// </summary>
        [XmlIgnore]
        public List<String> Connections
        {
            get
            {
                List<String> connections = new List<String>();

                if (!String.IsNullOrEmpty(this.Connection))
                {
                    String[] cons = this.Connection.Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);
                    connections.AddRange(cons);
                }

                return connections;
            }
        }
    }
}
