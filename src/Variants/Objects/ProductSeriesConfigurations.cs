/*
 * One entry of ProductSeriesConfigurationsList.xml that maps either an exact Configuration code or
 * a numeric range to a product series.
 */
using System;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class ProductSeriesConfigurations
    {
        #region Properties

        [XmlAttribute("ProductSeries")]
        public String ProductSeries
        {
            get;
            set;
        }

        [XmlAttribute("Configuration")]
        public String Configuration
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text, and the manager parses it as an integer only when no exact code matched.
        /// </summary>
        [XmlAttribute("ConfigurationMin")]
        public String ConfigurationMin
        {
            get;
            set;
        }

        [XmlAttribute("ConfigurationMax")]
        public String ConfigurationMax
        {
            get;
            set;
        }

        #endregion
    }
}
