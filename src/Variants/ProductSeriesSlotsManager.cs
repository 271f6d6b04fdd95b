/*
 * Maps each product series to its slot group, loaded once from the embedded
 * ProductSeriesSlotsList.xml resource into a Hashtable keyed by series name. ModuleManager reads
 * this table to find the Slots value that a module definition must carry for that series.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    public static class ProductSeriesSlotsManager
    {
        #region Fields

        /// <summary>
        /// Null until the getter loads it or the setter assigns it; each value is a
        /// ProductSeriesSlots object.
        /// </summary>
        private static Hashtable m_productSeriesSlotsHashtable;

        #endregion

        #region Private methods

        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ProductSeriesSlotsList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<ProductSeriesSlots>));
                List<ProductSeriesSlots> productSeriesSlots = (List<ProductSeriesSlots>)deSerializer.Deserialize(reader);

                m_productSeriesSlotsHashtable = new Hashtable();

                foreach (ProductSeriesSlots s in productSeriesSlots)
                {
                    // Two entries for the same product series make Hashtable.Add throw, which
                    // fails the whole load.
                    m_productSeriesSlotsHashtable.Add(s.ProductSeries, s);
                }
            }
            catch (Exception ex)
            {
                // A partly filled table is dropped, so the next read loads again.
                m_productSeriesSlotsHashtable = null;
                throw new Exception("Failed to deserialize ProductSeriesSlots from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Indexing the returned Hashtable with an unknown series yields null rather than throwing,
        /// and ModuleManager tests for exactly that.
        /// </summary>
        public static Hashtable ProductSeriesSlotsHashtable
        {
            get
            {
                if (m_productSeriesSlotsHashtable == null) { DeserializeFromXML(); }

                return m_productSeriesSlotsHashtable;
            }
            set { m_productSeriesSlotsHashtable = value; }
        }

        #endregion
    }
}
