/*
 * Collects one product's barcode data in a required order. The left 2D code is saved first and
 * supplies the product series. The right 2D code, parsed with that series, supplies the list of
 * required modules. Each scanned module code is then matched to a free module in that list with
 * the same BOM. Get2DDataType sorts raw scans by their content, the GetModule overloads and
 * PossibleConnetions search the free modules, and Module2DDataReady reports when every module has
 * been matched. It also holds descriptive fields and display text for the hardware revision and
 * production date.
 */
using TigerSwLoadUtils.Objects.Barcode;

using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Objects
{
    [Serializable]
    public class ProductInfo
    {
        #region constructors

        /// <summary>
        /// Parameterless constructor, as XML serialization requires.
        /// </summary>
        public ProductInfo()
        {

        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns false when right data or its module list is missing, or when any module still
        /// lacks 2D data. An empty module list counts as ready.
        /// </summary>
        private bool IsModules2DDataReady()
        {
            try
            {
                if (this.Right2DData == null || this.Right2DData.Modules == null)
                    return false;

                foreach (Module module in this.Right2DData.Modules)
                {
                    if (module.Module2DData == null)
                        return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                string message = "Failed to check if all modules have their 2D data.";

                throw new Exception(message, exc);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Classifies a scan by its content. A scan without '|' is a module code. Otherwise the
        /// length of the first piece decides: 18 characters means left data, 12 means right data,
        /// and any other length throws. For example, "ABCDEFGHIJKL|..." has a 12-character first
        /// piece and is right data. Null data throws, wrapped with the data in the message.
        /// </summary>
        public DataType Get2DDataType(string data)
        {
            try
            {
                //two data is needed to get the product defition
                //one from main module and second one from the communication interface

                //main module 2D code contains two data types
                //one that shows order code , serial number and hw revision
                //second one is a connection matrix about modules that this particular main module supports

                if (data.Contains("|"))
                {
                    string[] tidbits = data.Split('|');

                    if (tidbits.Length == 0)
                        throw new Exception("Expecting at least one piece of data.");

                    if (tidbits[0].Length == 18)
                        return DataType.Left2DData;
                    else if (tidbits[0].Length == 12)
                        return DataType.Right2DData;
                    else
                        throw new Exception("Found unknown start data " + tidbits[0] + " in 2D data.");
                }
                else
                {
                    //module used for communication
                    return DataType.Module2DData;
                }
            }
            catch (Exception exc)
            {
                string message = "Failed to get 2D data type for 2D data " + data;

                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Parsing happens in the Left2DData constructor; a new scan replaces any earlier left
        /// data.
        /// </summary>
        public void SaveLeft2DData(string data)
        {
            try
            {
                this.Left2DData = new Left2DData(data);
            }
            catch (Exception exc)
            {
                string message = "Failed to save left 2D data.";

                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Left data with a non-empty ProductSeries must already be saved, because the right data
        /// is parsed with that series; otherwise this throws.
        /// </summary>
        public void SaveRight2DData(string data)
        {
            try
            {
                if (this.Left2DData != null && !string.IsNullOrEmpty(this.Left2DData.ProductSeries))
                {
                    this.Right2DData = new Right2DData(this.Left2DData.ProductSeries, data);
                }
                else
                {
                    throw new Exception("Left 2D missing! Read left 2D data before right 2D data.");
                }
            }
            catch (Exception exc)
            {
                string message = "Failed to save right 2D data.";

                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Finds the first free module (no 2D data yet) with the same BOM without revision and
        /// returns it through the ref argument. The result is true if its minimum revision is not
        /// above the scanned one, false if it is, and null if no free module matches; module is
        /// reset first, so it stays null in that last case. The method does not set Module2DData,
        /// so the entry stays free until the caller sets it.
        /// </summary>
        public bool? GetModule(Module2DData module2DData, ref Module module)
        {
            module = null;

            try
            {
                foreach (Module requiredModule in this.Right2DData.Modules)
                {
                    // The first match wins: when two free modules share a BOM, the earlier one in
                    // the list is taken whatever its connection.
                    if (requiredModule.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision) && requiredModule.Module2DData == null)
                    {
                        module = requiredModule;

                        if (requiredModule.CompareTo(module2DData) <= 0)
                            return true;
                        else
                            return false;
                    }
                }

                return null;
            }
            catch (Exception exc)
            {
                string message = "Failed to get module.";

                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Same search as the other overload, but the connection must also be equal, which
        /// separates free modules that share a BOM.
        /// </summary>
        public bool? GetModule(Module2DData module2DData, string connection, ref Module module)
        {
            module = null;

            try
            {
                foreach (Module requiredModule in this.Right2DData.Modules)
                {
                    if (requiredModule.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision) &&
                        requiredModule.Connection.Equals(connection) &&
                        requiredModule.Module2DData == null)
                    {
                        module = requiredModule;

                        if (requiredModule.CompareTo(module2DData) <= 0)
                            return true;
                        else
                            return false;
                    }
                }

                return null;
            }
            catch (Exception exc)
            {
                string message = "Failed to get module.";

                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Lists the connections of all free modules with the same BOM; an empty list means none is
        /// free. A choice from it can be passed to the GetModule overload that takes a connection.
        /// Missing right data throws here without wrapping.
        /// </summary>
        public List<string> PossibleConnetions(Module2DData module2DData)
        {
            List<string> connections = new List<string>();

            foreach (Module requiredModule in this.Right2DData.Modules)
            {
                if (requiredModule.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision) && requiredModule.Module2DData == null)
                {
                    connections.Add(requiredModule.Connection);
                }
            }

            return connections;
        }

        #endregion

        #region public types

        public enum DataType
        {
            Left2DData,
            Right2DData,
            Module2DData
        }

        #endregion

        #region properties

        public string Series
        {
            get;
            set;
        }

        public string Model
        {
            get;
            set;
        }

        public string MarketingArea
        {
            get;
            set;
        }

        public string SoftwareVersion
        {
            get;
            set;
        }

        public string Configuration
        {
            get;
            set;
        }

        public Left2DData Left2DData
        {
            get;
            set;
        }

        public Right2DData Right2DData
        {
            get;
            set;
        }

        //indicates if all required modules have their 2D data
        [System.Xml.Serialization.XmlIgnore()]
        public bool Module2DDataReady
        {
            get
            {
                // Computed on every read.
                return IsModules2DDataReady();
            }
        }

        /// <summary>
        /// Last character of Left2DData.Ordercode: an order code ending in "C" gives "C".
        /// Left2DData must be set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string HwRevision
        {
            get
            {
                return this.Left2DData.Ordercode.Substring(this.Left2DData.Ordercode.Length - 1, 1);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string HwRevisionNodeText
        {
            get
            {
                string text = "Hw revision: ";

                if (!string.IsNullOrEmpty(this.HwRevision))
                    text += this.HwRevision;

                return text;
            }
        }

        public DateTime ProductionDate
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string ProductionDateNodeText
        {
            get
            {
                // The date is appended only when HwRevision is non-empty, formatted as four-digit
                // year, month and day joined by dashes.
                string text = "Production date: ";

                if (!string.IsNullOrEmpty(this.HwRevision))
                    text += this.ProductionDate.ToString("yyyy-MM-dd");

                return text;
            }
        }

        #endregion
    }
}
