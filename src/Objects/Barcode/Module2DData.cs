/*
 * The 2D code of one module: "BOM SERIALNUMBER ID", separated by spaces, where the BOM ends in the
 * module's revision letter.
 */
using System;

namespace TigerSwLoadUtils.Objects.Barcode
{
    [Serializable]
    public class Module2DData
    {
        #region constructors

        public Module2DData()
        {

        }

        public Module2DData(string data)
        {
            string[] tidbits = data.Split(' ');

            if (tidbits.Length != 3 || tidbits[0].Length < 2)
                throw new Exception("Module 2D data " + data + " is not in the form \"BOM SERIALNUMBER ID\".");

            this.BOMWithoutRevision = tidbits[0].Substring(0, tidbits[0].Length - 1);
            this.Revision = tidbits[0][tidbits[0].Length - 1];
            this.SerialNumber = tidbits[1];
            this.ID = tidbits[2];
        }

        #endregion

        #region properties

        public string BOMWithoutRevision { get; set; }

        public char Revision { get; set; }

        public string SerialNumber { get; set; }

        public string ID { get; set; }

        #endregion
    }
}
