/*
 * Holds the slot definitions from the embedded SlotList.xml resource in a list loaded on first
 * use. It finds the first slot that matches a connection together with either an index or a slot
 * group. ModuleManager uses GetSlot to confirm that a module's slot exists for the requested
 * connection.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    public static class SlotManager
    {
        #region Fields

        /// <summary>
        /// Null until Slots is read or set; list order matters because both lookups return the
        /// first match.
        /// </summary>
        private static List<Slot> m_slots;

        #endregion

        #region Private methods

        private static void DeserializeFromXML()
        {
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.SlotList.xml"));
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<Slot>));
                List<Slot> slots = (List<Slot>)deSerializer.Deserialize(reader);

                m_slots = new List<Slot>();

                foreach (Slot s in slots)
                {
                    m_slots.Add(s);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize slots from XML.", ex);
            }
            finally
            {
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// With a non-empty index, both Index and Connection must equal the arguments; with a null
        /// or empty index, any slot with that connection matches. For example, index "" with
        /// connection "X" returns the first slot whose Connection is "X", whatever its Index.
        /// Returns null when nothing matches.
        /// </summary>
        public static Slot GetSlot(String index, String connection)
        {
            // Go through slots in order
            // as slot index may be valid for
            // many different slot definitions.
            foreach (Slot slot in Slots)
            {
                if (!string.IsNullOrEmpty(index))
                {
                    // Check probable match
                    if ((slot.Index == index) && (slot.Connection == connection))
                    {
                        return slot;
                    }
                }
                else
                {
                    // Check probable match
                    if (slot.Connection == connection)
                    {
                        return slot;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on the slot group name instead of the index, with the same first-match rule and
        /// a null result when nothing matches.
        /// </summary>
        public static Slot GetSlotBySlots(String slots, String connection)
        {
            // Go through slots in order
            // as slot index may be valid for
            // many different slot definitions.
            foreach (Slot slot in Slots)
            {
                if ((slot.Slots == slots) && (slot.Connection == connection))
                {
                    return slot;
                }
            }

            return null;
        }

        #endregion

        #region Public properties

        public static List<Slot> Slots
        {
            get
            {
                if (m_slots == null) { DeserializeFromXML(); }

                return m_slots;
            }
            set { m_slots = value; }
        }

        #endregion
    }
}
