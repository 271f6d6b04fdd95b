/*
 * Describes one required module of a product. It holds a BOM whose last character is the minimum
 * revision, a connection name, and, once its barcode is scanned, the Module2DData read from it.
 * The current revision, serial number and ID come from Module2DData and are empty until it is set.
 * InterfaceID, Slot, LN and Description are looked up through ModuleManager on every read, using
 * series, BOM without revision, ID and connection. Tree-node helpers show these values, and
 * CompareTo checks the scanned revision against the minimum.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

using TigerSwLoadUtils.Objects.Barcode;
using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Objects
{
    [Serializable]
    public class Module : IComparable
    {
        #region constructors

        /// <summary>
        /// Parameterless constructor, as XML serialization requires.
        /// </summary>
        public Module()
        {

        }

        /// <summary>
        /// ProductSeries is used later for the ModuleManager lookups. ParseData throws on malformed
        /// data.
        /// </summary>
        public Module(string productSeries, ModuleType type, string data)
        {
            this.ProductSeries = productSeries;

            this.Type = type;

            ParseData(data);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Splits on single spaces and needs exactly two pieces. A double space, as in "A  B",
        /// gives three pieces ("A", "", "B") and is rejected. Null data also fails inside the try.
        /// </summary>
        private void ParseData(string data)
        {
            try
            {
                //data looks for example like this "2PAA107119_B0 RCU_A"
                //first piece is BOM and second is connection

                string[] tidbits = data.Split(' ');

                if (tidbits.Length != 2)
                    throw new Exception("Module data contained " + tidbits.Length.ToString() + " pieces, expecting two (2).");

                this.BOM = tidbits[0];
                this.Connection = tidbits[1];
            }
            catch (Exception exc)
            {
                string message = "Failed to parse data.";

                // The cause is kept as the inner exception.
                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Makes a child node "variable: value". Empty values are drawn red with a tooltip so that
        /// missing data stands out.
        /// </summary>
        private TreeNode GetSubNode(string variable, string value)
        {
            TreeNode tn = new TreeNode(variable + ": " + value);

            if (string.IsNullOrEmpty(value))
            {
                tn.ForeColor = Color.Red;
                tn.ToolTipText = "Value missing!";
            }
            else
            {
                tn.ForeColor = Color.Black;
                tn.ToolTipText = string.Empty;
            }

            return tn;
        }

        #endregion

        #region public methods

        public string GetTypeText()
        {
            switch (this.Type)
            {
                case ModuleType.Tested:
                    return "test and trace";
                case ModuleType.Untested:
                    return "trace only";
                case ModuleType.Extra:
                    return "extra";
                default:
                    return "Type not defined.";
            }
        }

        /// <summary>
        /// Joins the parts with " , ". BOM and minimum revision are always included; their getters
        /// throw on an empty BOM, and that exception is wrapped. Other parts are left out when
        /// empty. For example, BOM "1234B" with connection "RCU_A" and no 2D data gives "1234 ,
        /// Minimum revision: B , RCU_A".
        /// </summary>
        public string GetTreeNodeText(bool appendType)
        {
            try
            {
                string text = string.Empty;

                if (!string.IsNullOrEmpty(this.BOMWithoutRevision))
                    text += this.BOMWithoutRevision;

                text += " , Minimum revision: " + this.MinimumRevision.ToString();

                if (!string.IsNullOrEmpty(this.CurrentRevision))
                    text += " , Current revision: " + this.CurrentRevision;

                if (!string.IsNullOrEmpty(this.Connection))
                    text += " , " + this.Connection;

                if (!string.IsNullOrEmpty(this.ID))
                    text += " , " + this.ID;

                if (!string.IsNullOrEmpty(this.SerialNumber))
                    text += " , " + this.SerialNumber;

                if (appendType)
                    text += " , " + this.GetTypeText();

                return text;
            }
            catch (Exception exc)
            {
                string message = "Failed to get treenode text for module.";

                throw new Exception(message, exc);
            }
        }

        /// <summary>
        /// Adds every field as a child, even empty ones, which then show in red. Each of the four
        /// looked-up fields calls ModuleManager separately. An empty BOM throws here without
        /// wrapping.
        /// </summary>
        public void FillSubNodes(TreeNode moduleNode, bool appendType)
        {
            moduleNode.Nodes.Add(this.GetSubNode("BOM", this.BOMWithoutRevision));
            moduleNode.Nodes.Add(this.GetSubNode("Minimum revision", this.MinimumRevision.ToString()));
            moduleNode.Nodes.Add(this.GetSubNode("Current revision", this.CurrentRevision));
            moduleNode.Nodes.Add(this.GetSubNode("Connection", this.Connection));
            moduleNode.Nodes.Add(this.GetSubNode("ID", this.ID));
            moduleNode.Nodes.Add(this.GetSubNode("Interface ID", this.InterfaceID));
            moduleNode.Nodes.Add(this.GetSubNode("Slot", this.Slot));
            moduleNode.Nodes.Add(this.GetSubNode("LN", this.LN));
            moduleNode.Nodes.Add(this.GetSubNode("Serial number", this.SerialNumber));
            moduleNode.Nodes.Add(this.GetSubNode("Description", this.Description));

            if (appendType)
                moduleNode.Nodes.Add(this.GetSubNode("Type", this.GetTypeText()));
        }

        /// <summary>
        /// Accepts only a Module2DData and compares this module's minimum revision with its scanned
        /// Revision. ProductInfo.GetModule treats a result of zero or less as acceptable. Any other
        /// argument, including null, throws a wrapped exception.
        /// </summary>
        public int CompareTo(object obj)
        {
            try
            {
                Module2DData module2DData = null;

                if (obj is Module2DData)
                    module2DData = obj as Module2DData;
                else
                    throw new Exception("Parameter object is not Module2DData object!");

                // Comparing the char minimum revision with Revision this way depends on Revision's
                // type.
                return this.MinimumRevision.CompareTo(module2DData.Revision);
            }
            catch (Exception exc)
            {
                string message = "Failed to compare module objects.";

                throw new Exception(message, exc);
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Key for the ModuleManager lookups in the properties below.
        /// </summary>
        public string ProductSeries
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null until the module's own barcode is matched to it; ProductInfo uses null to
        /// mean the module is still free.
        /// </summary>
        public Module2DData Module2DData
        {
            get;
            set;
        }

        public ModuleType Type
        {
            get;
            set;
        }

        public string BOM
        {
            get;
            set;
        }

        /// <summary>
        /// Everything but the last character: "1234B" gives "1234". A null or empty BOM throws; a
        /// one-character BOM gives an empty string.
        /// </summary>
        [XmlIgnore()]
        public string BOMWithoutRevision
        {
            get
            {
                if (!string.IsNullOrEmpty(this.BOM))
                    return this.BOM.Substring(0, this.BOM.Length - 1);
                else
                    throw new Exception("BOM not available!");
            }
        }

        /// <summary>
        /// Last character of BOM; a null or empty BOM throws.
        /// </summary>
        [XmlIgnore()]
        public char MinimumRevision
        {
            get
            {
                if (!string.IsNullOrEmpty(this.BOM))
                    return this.BOM[this.BOM.Length - 1];
                else
                    throw new Exception("BOM not available!");
            }
        }

        [XmlIgnore()]
        public string CurrentRevision
        {
            get
            {
                if (this.Module2DData != null)
                    return this.Module2DData.Revision.ToString();
                else
                    return string.Empty;
            }
        }

        public string Connection
        {
            get;
            set;
        }

        [XmlIgnore()]
        public string SerialNumber
        {
            get
            {
                if (this.Module2DData != null)
                    return this.Module2DData.SerialNumber;
                else
                    return string.Empty;
            }
        }

        [XmlIgnore()]
        public string ID
        {
            get
            {
                if (this.Module2DData != null)
                    return this.Module2DData.ID;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Looks up ModuleManager on every read and returns empty when there is no match. Before
        /// scanning, the ID passed is empty because it comes from Module2DData.
        /// </summary>
        [XmlIgnore()]
        public string InterfaceID
        {
            get
            {
                string id = string.Empty;

                TigerSwLoadUtils.Variants.Objects.Module module = ModuleManager.GetModule(this.ProductSeries, this.BOMWithoutRevision, this.ID, this.Connection);

                if (module != null)
                    id = module.InterfaceID;

                return id;
            }
        }

        [XmlIgnore()]
        public string Slot
        {
            get
            {
                string slot = string.Empty;

                TigerSwLoadUtils.Variants.Objects.Module module = ModuleManager.GetModule(this.ProductSeries, this.BOMWithoutRevision, this.ID, this.Connection);

                if (module != null)
                    slot = module.Slot;

                return slot;
            }
        }

        [XmlIgnore()]
        public string LN
        {
            get
            {
                string ln = string.Empty;

                TigerSwLoadUtils.Variants.Objects.Module module = ModuleManager.GetModule(this.ProductSeries, this.BOMWithoutRevision, this.ID, this.Connection);

                if (module != null)
                    ln = module.LN;

                return ln;
            }
        }

        [XmlIgnore()]
        public string Description
        {
            get
            {
                string description = string.Empty;

                TigerSwLoadUtils.Variants.Objects.Module module = ModuleManager.GetModule(this.ProductSeries, this.BOMWithoutRevision, this.ID, this.Connection);

                if (module != null)
                    description = module.Description;

                return description;
            }
        }

        /// <summary>
        /// Unlike the other derived strings, this returns a placeholder sentence rather than an
        /// empty string when data is missing.
        /// </summary>
        [XmlIgnore()]
        public string SecondPieceFromTheRawData
        {
            get
            {
                if (this.Module2DData != null && !string.IsNullOrEmpty(this.Module2DData.SerialNumber))
                    return this.Module2DData.SerialNumber;
                else
                    return "Second piece of the raw data not available.";
            }
        }

        [XmlIgnore()]
        public string ThirdPieceFromTheRawData
        {
            get
            {
                if (this.Module2DData != null && !string.IsNullOrEmpty(this.Module2DData.ID))
                    return this.Module2DData.ID;
                else
                    return "Third piece of the raw data not available.";
            }
        }

        #endregion
    }
}
