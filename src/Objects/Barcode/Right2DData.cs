/*
 * The right 2D code of a product's main module: "SERIALNUMBER|TESTED|UNTESTED|EXTRA", where the
 * serial number is 12 characters and each of the other three pieces is a comma-separated list,
 * possibly empty, of "BOM CONNECTION" module entries.
 */
using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Objects.Barcode
{
    /// <summary>
    /// The parameterless constructor leaves every property null; only the parsing constructor fills
    /// SerialNumber, Modules and ExtraTests.
    /// </summary>
    [Serializable]
    public class Right2DData
    {
        #region constructors

        public Right2DData()
        {

        }

        public Right2DData(string productSeries, string data)
        {
            string[] tidbits = data.Split('|');

            // Exactly four pieces are required, so the trailing "|" in "SN0000000001|MOD0001A
            // COM_A|MOD0002A COM_A|" matters: without it the split yields three pieces and this
            // throws.
            if (tidbits.Length != 4)
                throw new Exception("Right 2D data contained " + tidbits.Length.ToString() + " pieces, expecting four (4).");

            if (tidbits[0].Length != 12)
                throw new Exception("Serial number " + tidbits[0] + " is not 12 characters long.");

            this.SerialNumber = tidbits[0];
            this.Modules = new List<Module>();
            // Tested modules come first in Modules, then untested ones, each group in scan order;
            // extras are kept apart in ExtraTests.
            this.Modules.AddRange(GetModules(productSeries, ModuleType.Tested, tidbits[1]));
            this.Modules.AddRange(GetModules(productSeries, ModuleType.Untested, tidbits[2]));
            this.ExtraTests = GetModules(productSeries, ModuleType.Extra, tidbits[3]);
        }

        #endregion

        #region private methods

        private static List<Module> GetModules(string productSeries, ModuleType type, string data)
        {
            List<Module> modules = new List<Module>();

            // RemoveEmptyEntries makes an empty piece give no modules and skips the gap in "A,,B".
            // Entries are not trimmed, so "A, B" passes " B" with its leading space.
            foreach (string moduleData in data.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                modules.Add(new Module(productSeries, type, moduleData));

            return modules;
        }

        #endregion

        #region properties

        public string SerialNumber { get; set; }

        public List<Module> Modules { get; set; }

        public List<Module> ExtraTests { get; set; }

        /// <summary>
        /// This property is never set here, so it stays null after parsing.
        /// </summary>
        public List<Software> SoftwarePackages { get; set; }

        #endregion
    }
}
