/*
 * Holds the hardware definitions from the embedded HWList.xml resource, kept in a static Hashtable
 * keyed by BOM that the HWs getter fills on first use. The setter can swap the table, and
 * SerializeToXML writes its current entries to a file as a plain list.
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
    public static class HWManager
    {
        #region Fields

        /// <summary>
        /// Null until HWs is first read or assigned; each value is an HW object stored under its
        /// BOM string.
        /// </summary>
        private static Hashtable _HWs;

        #endregion

        #region Private methods

        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.HWList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<HW>));
                List<HW> hws = (List<HW>)deSerializer.Deserialize(reader);

                _HWs = new Hashtable();

                foreach (HW hw in hws)
                {
                    // A repeated or null BOM makes Hashtable.Add throw, which fails the whole
                    // load.
                    _HWs.Add(hw.BOM, hw);
                }
            }
            catch (Exception ex)
            {
                // A partly filled table is dropped, so the next read loads again.
                _HWs = null;
                throw new Exception("Failed to deserialize configurations from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// Entries are written in Hashtable enumeration order, which is unspecified, so the file
        /// order can differ from the resource order.
        /// </summary>
        public static void SerializeToXML(String filePath)
        {
            // Generate list from hashtable
            // because it is serializable!
            List<HW> tempList = new List<HW>();

            // Keys are cast to string, which holds because the load stores BOM strings; keys of
            // any other type would fail the cast.
            foreach (string k in HWs.Keys)
            {
                tempList.Add((HW)_HWs[k]);
            }

            // Serialize XML to disk
            XmlSerializer serializer = new XmlSerializer(typeof(List<HW>));

            using (TextWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, tempList);
                writer.Close();
            }
        }

        #endregion

        #region Public properties

        public static Hashtable HWs
        {
            get
            {
                if (_HWs == null) { DeserializeFromXML(); }

                return _HWs;
            }
            set { _HWs = value; }
        }

        #endregion
    }
}
