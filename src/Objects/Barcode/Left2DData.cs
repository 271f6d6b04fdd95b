/*
 * The left 2D code of a product's main module: "ORDERCODE|SERIES|MAC1|MAC2" followed by any
 * number of "|PLUSCODE" pieces. The order code is 18 characters and ends in the hardware revision.
 */
using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Objects.Barcode
{
    [Serializable]
    public class Left2DData
    {
        #region constructors

        public Left2DData()
        {

        }

        public Left2DData(string data)
        {
            string[] tidbits = data.Split('|');

            if (tidbits.Length < 4)
                throw new Exception("Left 2D data contained " + tidbits.Length.ToString() + " pieces, expecting at least four (4).");

            if (tidbits[0].Length != 18)
                throw new Exception("Order code " + tidbits[0] + " is not 18 characters long.");

            this.Ordercode = tidbits[0];
            this.ProductSeries = tidbits[1];
            this.MAC1 = tidbits[2];
            this.MAC2 = tidbits[3];
            this.Pluscodes = new List<string>();

            for (int i = 4; i < tidbits.Length; i++)
                this.Pluscodes.Add(tidbits[i]);
        }

        #endregion

        #region properties

        public string Ordercode { get; set; }

        public string ProductSeries { get; set; }

        public string MAC1 { get; set; }

        public string MAC2 { get; set; }

        public List<string> Pluscodes { get; set; }

        #endregion
    }
}
