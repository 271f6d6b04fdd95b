/*
 * Describes one configuration as read from ConfigurationList.xml: identifying attributes plus a
 * list of order code references. ToString prints the references one per line, and CompareTo orders
 * configurations by DisplayText.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class Configuration : IComparable
    {
        #region Public methods

        /// <summary>
        /// Each reference is printed through OrderCodeReference.ToString followed by a line break,
        /// so the result ends with a newline and is empty when the list is empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder orderCodeReferencesStr = new StringBuilder();

            foreach (OrderCodeReference o in OrderCodeReferences)
            {
                orderCodeReferencesStr.AppendLine(o.ToString());
            }

            return orderCodeReferencesStr.ToString();
        }

        #endregion

        #region Public properties

        [XmlAttribute("BOM")]
        public String BOM
        {
            get;
            set;
        }

        [XmlAttribute("MaterialCode")]
        public String MaterialCode
        {
            get;
            set;
        }

        [XmlAttribute("DisplayText")]
        public String DisplayText
        {
            get;
            set;
        }

        [XmlAttribute("SelecticaID")]
        public String SelecticaID
        {
            get;
            set;
        }

        [XmlAttribute("Type")]
        public ConfigurationType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized as an OrderCodeReferences element that wraps one OrderCodeReference element
        /// per entry.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName="OrderCodeReference")]
        public List<OrderCodeReference> OrderCodeReferences
        {
            get;
            set;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Uses culture-sensitive string comparison of DisplayText; passing any object other than a
        /// Configuration fails the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            Configuration compareConfig = (Configuration)obj;

            return this.DisplayText.CompareTo(compareConfig.DisplayText);
        }

        #endregion
    }
}
