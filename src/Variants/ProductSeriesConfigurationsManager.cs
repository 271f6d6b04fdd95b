/*
 * Maps a configuration code to its product series entry, read lazily from the embedded
 * ProductSeriesConfigurationsList.xml resource into a list. GetproductSeriesConfigurations first
 * tries an exact match on the code. If that fails, it reads everything after the first two
 * characters as a number and looks for an entry whose inclusive numeric range contains it.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    public static class ProductSeriesConfigurationsManager
    {
        #region Fields

        /// <summary>
        /// Null until the property is first read or set; list order decides which entry wins when
        /// codes or ranges overlap.
        /// </summary>
        private static List<ProductSeriesConfigurations> m_productSeriesConfigurations;

        #endregion

        #region Private methods

        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ProductSeriesConfigurationsList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<ProductSeriesConfigurations>));
                List<ProductSeriesConfigurations> productSeriesConfigurations = (List<ProductSeriesConfigurations>)deSerializer.Deserialize(reader);

                m_productSeriesConfigurations = new List<ProductSeriesConfigurations>();

                foreach (ProductSeriesConfigurations c in productSeriesConfigurations)
                {
                    m_productSeriesConfigurations.Add(c);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize product series configurations from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// Returns null when neither an exact code nor a range matches. Parse failures throw plain
        /// Exceptions or framework errors, and none of them are wrapped.
        /// </summary>
        public static ProductSeriesConfigurations GetproductSeriesConfigurations(String configuration)
        {
            // A minimum of four characters guarantees that Substring(2) below leaves at least two
            // characters to parse.
            if (configuration.Length < 4) { throw new Exception("Configuration " + configuration + " length is less than four characters!"); }

            ProductSeriesConfigurations productSeriesConfiguration = null;

            foreach (ProductSeriesConfigurations c in ProductSeriesConfigurations)
            {
                if (c.Configuration == configuration)
                {
                    productSeriesConfiguration = c;
                    break;
                }
            }

            // Check if it is range of configurations
            if (productSeriesConfiguration == null)
            {
                // Worked example: code "AB0150" has no exact entry, so "0150" parses to 150, which
                // matches an entry with ConfigurationMin "100" and ConfigurationMax "199".
                string configurationString = configuration.Substring(2);
                int configurationInt = 0;
                if (!int.TryParse(configurationString, out configurationInt)) { throw new Exception(configurationString + " cannot be converted to integer!"); }

                foreach (ProductSeriesConfigurations c in ProductSeriesConfigurations)
                {
                    // An entry without integer ConfigurationMin and ConfigurationMax, such as an
                    // exact-code entry, is no range and is passed over.
                    int configurationMin, configurationMax;
                    if (!int.TryParse(c.ConfigurationMin, out configurationMin) || !int.TryParse(c.ConfigurationMax, out configurationMax)) { continue; }

                    // Both bounds are inclusive, so 100 and 199 each match the range 100 to 199.
                    if (configurationInt >= configurationMin &&
                        configurationInt <= configurationMax)
                    {
                        productSeriesConfiguration = c;
                        break;
                    }
                }
            }

            return productSeriesConfiguration;
        }

        #endregion

        #region Public properties

        public static List<ProductSeriesConfigurations> ProductSeriesConfigurations
        {
            get
            {
                if (m_productSeriesConfigurations == null) { DeserializeFromXML(); }

                return m_productSeriesConfigurations;
            }
            set { m_productSeriesConfigurations = value; }
        }

        #endregion
    }
}
