/*
 * Tests how ProductInfo handles scanned 2D codes. A left code carries the order code, series, two
 * MAC addresses and plus codes; a right code carries the serial number and module groups. Single
 * module scans are then matched to the listed modules by BOM, revision and connection. Further
 * tests check the refusal of malformed scans, tree-node texts filled from module lookups, and an
 * XmlSerializer round trip. They also cover the flat export from XMLUtils.ConvertToToXML and
 * Software packages built from folders that hold a script.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Xunit;
using TigerSwLoadUtils.Objects;
using TigerSwLoadUtils.Objects.Barcode;
using TigerSwLoadUtils.XML;

namespace TigerSwLoadUtils.Tests
{
    public class ProductTests
    {
        /// <summary>
        /// Left code fields: order code, series, two MAC addresses, then two plus codes. The export
        /// reads the fourth field back as MAC2.
        /// </summary>
        private const string Left = "TS100AC0000000000A|TS100|00-11-22-33-44-55|00-11-22-33-44-56|PC01|PC02";
        /// <summary>
        /// Serial number, then three '|'-separated groups. The tests expect the two MOD0001 entries
        /// and the MOD0002B entry to become Modules, and the last entry to become the only
        /// ExtraTests item.
        /// </summary>
        private const string Right = "SN0000000001|MOD0001A COM_A,MOD0001A COM_B|MOD0002B COM_A|MOD0002A COM_A";

        /// <summary>
        /// Saves the left code before the right one because SaveRight2DData throws on a ProductInfo
        /// that has no left data yet.
        /// </summary>
        private static ProductInfo Scanned()
        {
            ProductInfo productInfo = new ProductInfo();
            productInfo.SaveLeft2DData(Left);
            productInfo.SaveRight2DData(Right);
            return productInfo;
        }

        [Fact]
        public void ScansAreSavedInOrderAndModulesMatched()
        {
            ProductInfo productInfo = new ProductInfo();
            // Get2DDataType classifies a string by its content. A space-separated module scan is
            // told apart from both '|'-separated codes.
            Assert.Equal(ProductInfo.DataType.Left2DData, productInfo.Get2DDataType(Left));
            Assert.Equal(ProductInfo.DataType.Right2DData, productInfo.Get2DDataType(Right));
            Assert.Equal(ProductInfo.DataType.Module2DData, productInfo.Get2DDataType("MOD0001B 100001 01"));
            productInfo.SaveLeft2DData(Left);
            productInfo.SaveRight2DData(Right);
            Assert.Equal("A", productInfo.HwRevision);
            Assert.Equal(new[] { "PC01", "PC02" }, productInfo.Left2DData.Pluscodes);
            Assert.Equal("SN0000000001", productInfo.Right2DData.SerialNumber);
            Assert.Equal(3, productInfo.Right2DData.Modules.Count);
            Assert.Equal(ModuleType.Extra, productInfo.Right2DData.ExtraTests.Single().Type);

            // A MOD0001B scan meets the minimum revision A of both MOD0001 entries, so both
            // connections are offered. After one module is bound to the scan, only the other
            // connection is left.
            Module2DData scan = new Module2DData("MOD0001B 100001 01");
            Assert.Equal(new[] { "COM_A", "COM_B" }, productInfo.PossibleConnetions(scan));
            Module module = null;
            // The overload taking a connection picks among the candidates and returns the module
            // through ref. The test binds the scan itself by assigning Module2DData.
            Assert.True(productInfo.GetModule(scan, "COM_B", ref module));
            module.Module2DData = scan;
            Assert.Equal("COM_B", module.Connection);
            Assert.Equal(new[] { "COM_A" }, productInfo.PossibleConnetions(scan));
            // Not ready yet, because two of the three modules still have no scan.
            Assert.False(productInfo.Module2DDataReady);

            Module2DData second = new Module2DData("MOD0001A 100003 01");
            // Without a connection, the remaining unbound MOD0001 entry (COM_A) is chosen.
            Assert.True(productInfo.GetModule(second, ref module));
            module.Module2DData = second;
            Module2DData third = new Module2DData("MOD0002B 100002 02");
            Assert.True(productInfo.GetModule(third, ref module));
            module.Module2DData = third;
            // Ready once all three modules carry a scan, even though the extra test has none.
            Assert.True(productInfo.Module2DDataReady);
        }

        [Fact]
        public void ModuleBelowItsMinimumRevisionOrUnknownIsRefused()
        {
            ProductInfo productInfo = Scanned();
            Module module = null;

            // The result is a nullable bool. False means the BOM was found but scanned revision A
            // is below its minimum B, and module is still set to that entry. Null means no entry
            // exists for the BOM, and module is set to null.
            Assert.False(productInfo.GetModule(new Module2DData("MOD0002A 100002 02"), ref module));
            Assert.Equal("MOD0002", module.BOMWithoutRevision);
            Assert.Null(productInfo.GetModule(new Module2DData("MOD0009A 100009 09"), ref module));
            Assert.Null(module);
            // MOD0002 is listed among the modules only with COM_A, so asking for COM_B also gives
            // null.
            Assert.Null(productInfo.GetModule(new Module2DData("MOD0002B 100002 02"), "COM_B", ref module));
            Assert.Empty(productInfo.PossibleConnetions(new Module2DData("MOD0009A 100009 09")));
        }

        [Fact]
        public void MalformedScansAreRefused()
        {
            ProductInfo productInfo = new ProductInfo();

            // Each bad input is expected to throw a plain Exception. Cases: too few fields, null,
            // a right code before any left code, a left code with three fields, and one with a
            // short order code and short MACs.
            Assert.Throws<Exception>(() => productInfo.Get2DDataType("SHORT|TS100"));
            Assert.Throws<Exception>(() => productInfo.Get2DDataType(null));
            Assert.Throws<Exception>(() => productInfo.SaveRight2DData(Right));
            Assert.Throws<Exception>(() => productInfo.SaveLeft2DData("TS100AC0000000000A|TS100|00-11"));
            Assert.Throws<Exception>(() => productInfo.SaveLeft2DData("TS100AC|TS100|00-11|00-12"));
            productInfo.SaveLeft2DData(Left);
            // After a valid left code, right codes are refused for an empty trailing group, a
            // short serial number, or a double space inside an entry.
            Assert.Throws<Exception>(() => productInfo.SaveRight2DData("SN0000000001|MOD0001A COM_A|"));
            Assert.Throws<Exception>(() => productInfo.SaveRight2DData("SN01|MOD0001A COM_A||"));
            Assert.Throws<Exception>(() => productInfo.SaveRight2DData("SN0000000001|MOD0001A  COM_A||"));
            // A module scan separated by '|' instead of spaces is refused.
            Assert.Throws<Exception>(() => new Module2DData("MOD0001A|100001"));
        }

        [Fact]
        public void NodeTextsShowTheLookedUpModuleData()
        {
            ProductInfo productInfo = Scanned();
            // A fixed production date keeps the node text predictable.
            productInfo.ProductionDate = new DateTime(2026, 3, 9);
            Module module = productInfo.Right2DData.Modules[0];
            // Before a scan the text shows BOM, minimum revision, connection and type. Slot is
            // empty and the second piece returns a placeholder sentence.
            Assert.Equal("MOD0001 , Minimum revision: A , COM_A , test and trace", module.GetTreeNodeText(true));
            Assert.Equal(string.Empty, module.Slot);
            Assert.Equal("Second piece of the raw data not available.", module.SecondPieceFromTheRawData);

            // Assigning a scan adds the current revision and the third and second pieces of the
            // raw data to the text. It also fills the interface ID, slot, LN and description from
            // the lookup.
            module.Module2DData = new Module2DData("MOD0001B 100001 01");
            TreeNode node = new TreeNode();
            module.FillSubNodes(node, true);

            Assert.Equal("MOD0001 , Minimum revision: A , Current revision: B , COM_A , 01 , 100001", module.GetTreeNodeText(false));
            Assert.Equal("IF01", module.InterfaceID);
            Assert.Equal("X1", module.Slot);
            Assert.Equal("LN01", module.LN);
            Assert.Equal("Communication module", module.Description);
            Assert.Equal("100001", module.SecondPieceFromTheRawData);
            Assert.Equal("01", module.ThirdPieceFromTheRawData);
            // FillSubNodes adds 11 child nodes, and the seventh one shows the slot.
            Assert.Equal(11, node.Nodes.Count);
            Assert.Equal("Slot: X1", node.Nodes[6].Text);
            Assert.Equal("trace only", productInfo.Right2DData.Modules[2].GetTypeText());
            Assert.Equal("Hw revision: A", productInfo.HwRevisionNodeText);
            // The date is formatted as year-month-day with dashes.
            Assert.Equal("Production date: 2026-03-09", productInfo.ProductionDateNodeText);
        }

        [Fact]
        public void ProductInfoIsWrittenAndReadBackAsXml()
        {
            ProductInfo productInfo = Scanned();
            // Series is set by hand here so the round trip can be checked for it.
            productInfo.Series = "TS100";
            productInfo.Right2DData.Modules[0].Module2DData = new Module2DData("MOD0001B 100001 01");
            XmlSerializer serializer = new XmlSerializer(typeof(ProductInfo));
            StringWriter writer = new StringWriter();

            serializer.Serialize(writer, productInfo);
            ProductInfo read = (ProductInfo)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal("TS100", read.Series);
            Assert.Equal(productInfo.Left2DData.Ordercode, read.Left2DData.Ordercode);
            Assert.Equal(productInfo.Left2DData.Pluscodes, read.Left2DData.Pluscodes);
            // Modules are compared through their full tree-node texts, so BOM, revisions,
            // connection and type all have to survive deserialization.
            Assert.Equal(productInfo.Right2DData.Modules.Select(m => m.GetTreeNodeText(true)), read.Right2DData.Modules.Select(m => m.GetTreeNodeText(true)));
            Assert.Equal('B', read.Right2DData.Modules[0].Module2DData.Revision);
            // The slot is filled again after reading, from the restored scan.
            Assert.Equal("X1", read.Right2DData.Modules[0].Slot);
            Assert.Equal(ModuleType.Extra, read.Right2DData.ExtraTests[0].Type);
        }

        [Fact]
        public void ExportHoldsTheProductAndItsModules()
        {
            ProductInfo productInfo = Scanned();
            productInfo.Right2DData.Modules[0].Module2DData = new Module2DData("MOD0001B 100001 01");
            productInfo.Right2DData.SoftwarePackages = new List<Software> { new Software { BOM = "SW0001", Description = "TS100", Priority = 2 } };

            // The export flattens the product into elements under ProductInfo: order code, serial
            // number, revision, MACs, plus codes, modules, software packages and extra tests.
            XmlDocument document = XMLUtils.ConvertToToXML(productInfo);

            Assert.Equal("TS100AC0000000000A", document.SelectSingleNode("/ProductInfo/OrderCode").InnerText);
            Assert.Equal("SN0000000001", document.SelectSingleNode("/ProductInfo/SerialNumber").InnerText);
            Assert.Equal("A", document.SelectSingleNode("/ProductInfo/HwRevision").InnerText);
            Assert.Equal("00-11-22-33-44-56", document.SelectSingleNode("/ProductInfo/MAC2").InnerText);
            Assert.Equal(2, document.SelectNodes("/ProductInfo/Pluscodes/Pluscode").Count);
            Assert.Equal(3, document.SelectNodes("/ProductInfo/Modules/Module").Count);
            // SelectSingleNode takes the first Module, the only one with a scan. Its SerialNumber
            // element holds the second piece of that scan.
            Assert.Equal("X1", document.SelectSingleNode("/ProductInfo/Modules/Module/Slot").InnerText);
            Assert.Equal("100001", document.SelectSingleNode("/ProductInfo/Modules/Module/SerialNumber").InnerText);
            Assert.Equal("2", document.SelectSingleNode("/ProductInfo/SoftwarePackages/SoftwarePackage/Priority").InnerText);
            // An extra test is written as its tree-node text without the type part.
            Assert.Equal("MOD0002 , Minimum revision: A , COM_A", document.SelectSingleNode("/ProductInfo/ExtraTests/ExtraTest").InnerText);
            // An empty ProductInfo cannot be exported.
            Assert.Throws<Exception>(() => XMLUtils.ConvertToToXML(new ProductInfo()));
        }

        /// <summary>
        /// Creates a folder named after the BOM inside a fresh temp directory, adding script.txt
        /// only when a script is given. The tests expect Software to take its BOM from the folder
        /// name.
        /// </summary>
        private static string SoftwareFolder(string bom, string script)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), bom);
            Directory.CreateDirectory(folder);

            if (script != null)
            {
                File.WriteAllText(Path.Combine(folder, "script.txt"), script);
            }

            return folder;
        }

        [Fact]
        public void SoftwarePackagesAreMadeFromFoldersAndSortedByPriority()
        {
            // Priorities in the scripts are 5, 1 and 3, so an ascending sort gives SW0002, SW9999,
            // SW0001.
            List<Software> packages = new List<Software>
            {
                new Software(SoftwareFolder("SW0001", "Name=First\nPriority=5\n")),
                new Software(SoftwareFolder("SW0002", "Priority=1")),
                new Software(SoftwareFolder("SW9999", "Priority=3")),
            };

            packages.Sort();

            Assert.Equal(new[] { "SW0002", "SW9999", "SW0001" }, packages.Select(p => p.BOM));
            // Description and LanguageID are not in the script. They are expected from a lookup by
            // BOM, and SW9999 matches nothing, so both come back as empty strings.
            Assert.Equal(@"TS100 1\US\Tester\1.0\TS0150", packages[0].Description);
            Assert.Equal("2", packages[0].LanguageID);
            Assert.Equal(string.Empty, packages[1].Description);
            Assert.Equal(string.Empty, packages[1].LanguageID);
        }

        [Fact]
        public void SoftwareNeedsAScriptAndAPriorityToSort()
        {
            // A folder with no script.txt is refused.
            Assert.Throws<Exception>(() => new Software(SoftwareFolder("SW0001", null)));

            Software withoutPriority = new Software(SoftwareFolder("SW0001", "Name=First"));
            // A script without a Priority line leaves Priority null, and CompareTo then throws
            // instead of ordering the package.
            Assert.Null(withoutPriority.Priority);
            Assert.Throws<Exception>(() => withoutPriority.CompareTo(new Software(SoftwareFolder("SW0002", "Priority=1"))));
        }
    }
}
