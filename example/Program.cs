/*
 * Uses the library as a calling program would: logs to a file, saves the left, right and module
 * 2D scans of a product into a ProductInfo and exports it, then checks order codes against a rule
 * set.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using TigerSwLoadUtils.Logging;
using TigerSwLoadUtils.Logging.LogEvents;
using TigerSwLoadUtils.Logging.Loggers;
using TigerSwLoadUtils.Objects;
using TigerSwLoadUtils.Objects.Barcode;
using TigerSwLoadUtils.Rules.Helpers;
using TigerSwLoadUtils.XML;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            string logFile = Path.Combine(Path.GetTempPath(), "example.log");
            // File.Delete does nothing when the file is absent. Clearing it here means the text
            // read back below holds only this run's "Example started" line.
            File.Delete(logFile);
            LoggingManager.LoggerType = LoggerType.FileLogger;
            LoggingManager.LogLevel = LogEventType.INFO;
            LoggingManager.LogFilepath = logFile;
            LoggingManager.GetLogger(typeof(Program)).Log(new InfoLogEvent("Example started"));
            Console.WriteLine("Log file: " + File.ReadAllText(logFile).Trim());

            ProductInfo productInfo = new ProductInfo();
            // Split on "|", this gives the Left2DData pieces: order code TS100AC0000000000A
            // (exactly 18 characters), series TS100, two MACs and one plus code, PC02.
            productInfo.SaveLeft2DData("TS100AC0000000000A|TS100|00-11-22-33-44-55|00-11-22-33-44-56|PC02");
            // In the Right2DData layout the serial SN0000000001 is 12 characters, MOD0001A is the
            // one tested module and MOD0002A the one untested module. The trailing "|" supplies
            // the empty fourth piece, so there are no extra tests.
            productInfo.SaveRight2DData("SN0000000001|MOD0001A COM_A|MOD0002A COM_A|");

            // Module2DData splits each scan on spaces, so "MOD0001B 100001 01" gives BOM without
            // revision "MOD0001", revision 'B', serial number "100001" and ID "01".
            foreach (string scan in new string[] { "MOD0001B 100001 01", "MOD0002A 100002 02" })
            {
                Module module = null;
                bool? revisionOk = productInfo.GetModule(new Module2DData(scan), ref module);
                module.Module2DData = new Module2DData(scan);
                Console.WriteLine("Module " + module.GetTreeNodeText(true) + ", revision ok: " + revisionOk + ", slot " + module.Slot);
            }

            Console.WriteLine("All modules scanned: " + productInfo.Module2DDataReady);
            Console.WriteLine(XMLUtils.ConvertToToXML(productInfo).OuterXml);

            ROOT root;
            // The rule set is read from RuleSet.xml beside the executable; if that file is
            // missing, the StreamReader throws before any code is checked.
            using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuleSet.xml")))
            {
                root = (ROOT)new XmlSerializer(typeof(ROOT)).Deserialize(reader);
            }

            Rule rule = new Rule(root);

            foreach (string code in new string[] { "TS100BD0000000000A", "TS100AD0000000000A" })
            {
                OrderCode orderCode = new OrderCode(code, rule);
                Console.WriteLine(code + " matches rule: " + rule.IsThisCorrectRule(code) + ", valid: " + orderCode.Valid + ", material code: " + orderCode.MaterialCode + ", plus codes: " + string.Join(",", orderCode.PlusCodes));
                Console.WriteLine(orderCode.ValidationReport);
            }
        }
    }
}
