/*
 * Holds the module definitions from the embedded ModuleList.xml resource and finds the definition
 * that matches a module fitted to a given product series. Both lookups first map the product
 * series to its slot group through ProductSeriesSlotsManager. They then scan Modules in list order
 * and require SlotManager to return a slot for the requested connection. As a result, the first
 * call loads all three embedded lists, and the first matching module wins.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;
using Module = TigerSwLoadUtils.Variants.Objects.Module;

namespace TigerSwLoadUtils.Variants
{
    public static class ModuleManager
    {
        #region Fields

        /// <summary>
        /// Null until Modules is first read or set; list order decides which module a lookup
        /// returns when several match.
        /// </summary>
        private static List<Module> m_modules;

        #endregion

        #region Private methods

        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ModuleList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<Module>));
                List<Module> modules = (List<Module>)deSerializer.Deserialize(reader);

                m_modules = new List<Module>();

                foreach (Module module in modules)
                {
                    m_modules.Add(module);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize modules from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// Matches on slot group, BOM, ID and connection, and the connection must be one of the
        /// module's '/'-separated Connections; for example, Connection "A/B" accepts "B". The slot
        /// check uses the module's own Slot, and an empty Slot accepts any slot defined for that
        /// connection. Returns null when nothing matches.
        /// </summary>
        public static Module GetModule(String productSeries, String bomWithoutRevision, String id, String connection)
        {
            ProductSeriesSlots productSeriesSlots = null;

            // Hashtable returns null for an unknown key, so an unlisted product series reaches the
            // throw below instead of failing at the lookup.
            if (ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[productSeries] != null)
            {
                productSeriesSlots = (ProductSeriesSlots)ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[productSeries];
            }
            else
            {
                throw new Exception("ProductSeriesSlots.xml does not contain slots definition for product series " + productSeries); 
            }

            foreach (Module m in Modules)
            {
                if ((m.Slots == productSeriesSlots.Slots) 
                    && (m.BOM == bomWithoutRevision) 
                    && (m.ID == id) 
                    && (m.Connections.Contains(connection))
                    && SlotManager.GetSlot(m.Slot, connection) != null)
                {
                    return m;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the other overload, this one matches InterfaceID and compares the caller's
        /// slotIndex with the module's Slot. It does not consult the module's Connections; the
        /// connection is checked only against the slot table.
        /// </summary>
        public static Module GetModule(String productSeries, String bomWithoutRevision, String interfaceID, String connection, String slotIndex)
        {
            ProductSeriesSlots productSeriesSlots = null;

            if (ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[productSeries] != null)
            {
                productSeriesSlots = (ProductSeriesSlots)ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[productSeries];
            }
            else
            {
                throw new Exception("ProductSeriesSlotsList.xml does not contain slots definition for product series " + productSeries);
            }

            foreach (Module m in Modules)
            {
                // The slot-table check depends only on the arguments, so it gives the same result
                // for every module in the loop.
                if ((m.Slots == productSeriesSlots.Slots)
                    && (m.BOM == bomWithoutRevision)
                    && (m.InterfaceID == interfaceID)
                    && (m.Slot == slotIndex)
                    && SlotManager.GetSlot(slotIndex.ToString(), connection) != null)
                {
                    return m;
                }
            }

            return null;
        }

        #endregion

        #region Public properties

        public static List<Module> Modules
        {
            get
            {
                if (m_modules == null) { DeserializeFromXML(); }

                return m_modules;
            }
            set { m_modules = value; }
        }

        #endregion
    }
}
