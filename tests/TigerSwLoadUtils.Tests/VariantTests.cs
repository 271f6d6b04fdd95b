/*
 * Checks the static lookup managers for variants, HW entries, configurations, modules, slots,
 * product-series slots and product-series configurations. The first test writes the variant, HW
 * and configuration lists back out through SerializeToXML and reads the files with XPath. The
 * others check lookups that return null when nothing matches and throw for unknown series or
 * unusable codes.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;
using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Tests
{
    public class VariantTests
    {
        /// <summary>
        /// Runs a SerializeToXML method against a fresh temp path and loads the written file for
        /// XPath checks.
        /// </summary>
        private static XmlDocument Serialized(Action<string> serializeToXml)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            serializeToXml(file);
            XmlDocument document = new XmlDocument();
            document.Load(file);
            return document;
        }

        [Fact]
        public void EmbeddedListsLoadAndAreWrittenBack()
        {
            // After the lists are set to null, the lookups below are expected to work again, so
            // the managers must reload them on next use.
            VariantManager.Variants = null;
            HWManager.HWs = null;
            ConfigurationManager.Configurations = null;
            XmlDocument variants = Serialized(VariantManager.SerializeToXML);
            XmlDocument hws = Serialized(HWManager.SerializeToXML);
            XmlDocument configurations = Serialized(ConfigurationManager.SerializeToXML);

            Assert.Equal("EU", ((Variant)VariantManager.Variants["SW0001"]).MarketingArea);
            Assert.Equal("TS100", ((HW)HWManager.HWs["HW0001"]).MaterialCodeReferences[0].MaterialCode);
            Assert.Equal(ConfigurationType.Special, ((Configuration)ConfigurationManager.Configurations["CFG0002"]).Type);

            // Variants are written in BOM order, SW0001 first, each as a BOM attribute.
            Assert.Equal("SW0001", variants.SelectSingleNode("/ArrayOfVariant/Variant[1]/@BOM").Value);
            Assert.Equal("SW0002", variants.SelectSingleNode("/ArrayOfVariant/Variant[2]/@BOM").Value);
            Assert.Equal("HW0001", hws.SelectSingleNode("/ArrayOfHW/HW/@BOM").Value);
            Assert.Equal(2, configurations.SelectNodes("/ArrayOfConfiguration/Configuration").Count);
            Assert.Equal("Special", configurations.SelectSingleNode("/ArrayOfConfiguration/Configuration[@BOM='CFG0002']/@Type").Value);
        }

        [Fact]
        public void ModulesAndSlotsAreLookedUp()
        {
            // The four-argument lookup returns null when nothing matches and throws for an unknown
            // series. The five-argument form also filters by slot, so MOD0002 is found in X2 but
            // not in X1.
            Assert.Equal("X1", ModuleManager.GetModule("TS100", "MOD0001", "01", "COM_B").Slot);
            Assert.Equal("MOD0002", ModuleManager.GetModule("TS100", "MOD0002", "IF02", "COM_A", "X2").BOM);
            Assert.Null(ModuleManager.GetModule("TS100", "MOD0002", "02", "COM_B"));
            Assert.Null(ModuleManager.GetModule("TS100", "MOD0002", "IF02", "COM_A", "X1"));
            Assert.Throws<Exception>(() => ModuleManager.GetModule("XX900", "MOD0001", "01", "COM_A"));
            Assert.Throws<Exception>(() => ModuleManager.GetModule("XX900", "MOD0001", "IF01", "COM_A", "X1"));

            Assert.Equal("Slot X1, port B", SlotManager.GetSlot("X1", "COM_B").Description);
            // An empty slot index with COM_A still resolves to slot X1.
            Assert.Equal("X1", SlotManager.GetSlot("", "COM_A").Index);
            Assert.Null(SlotManager.GetSlot("X2", "COM_B"));
            // GetSlotBySlots searches by slot-set name and returns null for an unknown set.
            Assert.Equal("Slot X1, port A", SlotManager.GetSlotBySlots("TS100_SLOTS", "COM_A").Description);
            Assert.Null(SlotManager.GetSlotBySlots("OTHER", "COM_A"));
            Assert.Equal("TS100_SLOTS", ((ProductSeriesSlots)ProductSeriesSlotsManager.ProductSeriesSlotsHashtable["TS100"]).Slots);
            // The Hashtable indexer returns null for a missing key rather than throwing.
            Assert.Null(ProductSeriesSlotsManager.ProductSeriesSlotsHashtable["XX900"]);
        }

        [Fact]
        public void ConfigurationsAreFoundByCodeOrRange()
        {
            // A code is matched either exactly or within a range. TS0199 falls in a range whose
            // minimum is 100, and TS0200 matches nothing. Codes such as TS1 and TSXY00 throw
            // rather than return null.
            Assert.Equal("TS0001", ProductSeriesConfigurationsManager.GetproductSeriesConfigurations("TS0001").Configuration);
            Assert.Equal("100", ProductSeriesConfigurationsManager.GetproductSeriesConfigurations("TS0199").ConfigurationMin);
            Assert.Null(ProductSeriesConfigurationsManager.GetproductSeriesConfigurations("TS0200"));
            Assert.Throws<Exception>(() => ProductSeriesConfigurationsManager.GetproductSeriesConfigurations("TS1"));
            Assert.Throws<Exception>(() => ProductSeriesConfigurationsManager.GetproductSeriesConfigurations("TSXY00"));
        }
    }
}
