/*
 * Holds the variant definitions from the embedded VariantList.xml resource, kept in a static
 * Hashtable keyed by BOM that the Variants getter builds on first use. The setter can replace the
 * table. SerializeToXML sorts the current entries and writes them to a file as a list.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using TigerSwLoadUtils.Variants.Objects;
using System.Reflection;

namespace TigerSwLoadUtils.Variants
{
    public static class VariantManager
    {
        #region Fields

        /// <summary>
        /// Null until Variants is first read or assigned; each value is a Variant object stored
        /// under its BOM string.
        /// </summary>
        private static Hashtable m_variants;

        #endregion

        #region Private methods

        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.VariantList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<Variant>));
                List<Variant> variants = (List<Variant>)deSerializer.Deserialize(reader);

                m_variants = new Hashtable();

                foreach (Variant variant in variants)
                {
                    // A repeated or null BOM makes Hashtable.Add throw, and the whole load fails.
                    m_variants.Add(variant.BOM, variant);
                }
            }
            catch (Exception ex)
            {
                // A partly filled table is dropped, so the next read loads again.
                m_variants = null;
                throw new Exception("Failed to deserialize variants from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// Sorting makes the file order independent of Hashtable enumeration order. List.Sort
        /// relies on Variant's own comparison, so Variant must be comparable or Sort throws
        /// InvalidOperationException.
        /// </summary>
        public static void SerializeToXML(String filePath)
        {
            // Generate list from hashtable
            // because it is serializable!
            List<Variant> tempList = new List<Variant>();

            // Keys are cast to string, which holds because the load stores BOM strings.
            foreach (string k in Variants.Keys)
            {
                tempList.Add((Variant)m_variants[k]);
            }

            // Sort list before writing
            tempList.Sort();

            // Serialize XML to disk
            XmlSerializer serializer = new XmlSerializer(typeof(List<Variant>));

            using (TextWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, tempList);
                writer.Close();
            }
        }

        #endregion

        #region Public properties

        public static Hashtable Variants
        {
            get
            {
                if (m_variants == null) { DeserializeFromXML(); }

                return m_variants;
            }
            set { m_variants = value; }
        }

        #endregion
    }
}
