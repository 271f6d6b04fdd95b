/*
 * Holds the configuration definitions, read once from the embedded ConfigurationList.xml resource
 * and kept in a static Hashtable keyed by BOM. The Configurations getter loads the table on first
 * use, and the setter can replace it. SerializeToXML writes the current entries back out as a list
 * to any file path.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    public static class ConfigurationManager
    {
        #region Fields

        /// <summary>
        /// Null until Configurations is first read or assigned; each value is a Configuration
        /// stored under its BOM string.
        /// </summary>
        private static Hashtable _configurations;

        #endregion

        #region Private methods

        /// <summary>
        /// The resource name must match the embedded resource exactly; if the resource is missing,
        /// the stream is null, the StreamReader constructor throws, and the error arrives wrapped.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ConfigurationList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<Configuration>));
                List<Configuration> configurations = (List<Configuration>)deSerializer.Deserialize(reader);

                _configurations = new Hashtable();

                foreach (Configuration configuration in configurations)
                {
                    // Hashtable.Add rejects duplicate and null keys, so two entries with the same
                    // BOM, or one with no BOM, abort the whole load.
                    _configurations.Add(configuration.BOM, configuration);
                }
            }
            catch (Exception ex)
            {
                // A partly filled table is dropped, so the next read loads again.
                _configurations = null;
                throw new Exception("Failed to deserialize configurations from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// Entries are written in Hashtable enumeration order, which is unspecified, so the file
        /// may list configurations in a different order than the resource did.
        /// </summary>
        public static void SerializeToXML(String filePath)
        {
            // Generate list from hashtable
            // because it is serializable!
            List<Configuration> tempList = new List<Configuration>();

            // The cast of each key to string holds because the load stores BOM strings, so a table
            // assigned through the setter must also use string keys.
            foreach (string k in Configurations.Keys)
            {
                tempList.Add((Configuration)_configurations[k]);
            }

            // Serialize XML to disk
            XmlSerializer serializer = new XmlSerializer(typeof(List<Configuration>));

            using (TextWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, tempList);
                writer.Close();
            }
        }

        #endregion

        #region Public properties

        public static Hashtable Configurations
        {
            get
            {
                if (_configurations == null) { DeserializeFromXML(); }

                return _configurations;
            }
            set { _configurations = value; }
        }

        #endregion
    }
}
