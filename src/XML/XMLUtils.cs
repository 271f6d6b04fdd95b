/*
 * Builds an in-memory XML document that describes one unit from a ProductInfo object.
 * ConvertToToXML first copies the header fields into child elements of a ProductInfo root. It then
 * adds four list containers, Pluscodes, Modules, SoftwarePackages and ExtraTests, and fills each
 * one from the unit's 2D data when that list is present. Nothing is written to disk here: the
 * caller receives the XmlDocument and decides how to store or send it.
 */
using System;
using System.Xml;
using TigerSwLoadUtils.Objects;

namespace TigerSwLoadUtils.XML
{
    /// <summary>
    /// Stateless helper whose only method builds a fresh document on each call, so calls share no
    /// state.
    /// </summary>
    public static class XMLUtils
    {
        #region Public methods

        /// <summary>
        /// Series, Model, MarketingArea, SoftwareVersion, Configuration, HwRevision and
        /// ProductionDate come from productInfo itself. The order code, MAC addresses and pluscodes
        /// come from Left2DData. The serial number, modules, software packages and extra tests come
        /// from Right2DData. Elements are appended in exactly the order they appear in the output.
        /// </summary>
        public static XmlDocument ConvertToToXML(ProductInfo productInfo)
        {
            // Any failure inside, such as a missing Left2DData or Right2DData object, comes out as
            // one Exception whose InnerException holds the original error.
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // Elements created by the document are not part of it until appended, and the root
                // itself is attached only after all of its children are built.
                XmlElement productInfoRootElement = xmlDocument.CreateElement("ProductInfo"); // Create product info element for product info data

                XmlNode seriesNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("Series"));
                seriesNode.InnerText = productInfo.Series;

                XmlNode modelNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("Model"));
                modelNode.InnerText = productInfo.Model;

                XmlNode marketingAreaNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("MarketingArea"));
                marketingAreaNode.InnerText = productInfo.MarketingArea;

                XmlNode softwareVersionNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("SoftwareVersion"));
                softwareVersionNode.InnerText = productInfo.SoftwareVersion;

                XmlNode configurationNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("Configuration"));
                configurationNode.InnerText = productInfo.Configuration;

                XmlNode ordercodeNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("OrderCode"));
                // OrderCode and SerialNumber come from different halves of the 2D data, so both
                // Left2DData and Right2DData must be set even to produce the header elements.
                ordercodeNode.InnerText = productInfo.Left2DData.Ordercode;

                XmlNode serialNumberNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("SerialNumber"));
                serialNumberNode.InnerText = productInfo.Right2DData.SerialNumber;

                XmlNode hwRevisionNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("HwRevision"));
                hwRevisionNode.InnerText = productInfo.HwRevision;

                XmlNode mac1Node = productInfoRootElement.AppendChild(xmlDocument.CreateElement("MAC1"));
                mac1Node.InnerText = productInfo.Left2DData.MAC1;

                XmlNode mac2Node = productInfoRootElement.AppendChild(xmlDocument.CreateElement("MAC2"));
                mac2Node.InnerText = productInfo.Left2DData.MAC2;

                XmlNode productionDateNode = productInfoRootElement.AppendChild(xmlDocument.CreateElement("ProductionDate"));
                // The custom format gives a four-digit year, two-digit month and two-digit day
                // joined by hyphens, with no time part.
                productionDateNode.InnerText = productInfo.ProductionDate.ToString("yyyy-MM-dd");

                // Pluscodes
                XmlElement pluscodes = xmlDocument.CreateElement("Pluscodes");

                // A null pluscode list still yields an empty Pluscodes element, because the
                // container is appended below either way; the same holds for the Modules,
                // SoftwarePackages and ExtraTests containers.
                if (productInfo.Left2DData.Pluscodes != null)
                {
                    foreach (String c in productInfo.Left2DData.Pluscodes)
                    {
                        XmlNode pluscodeNode = pluscodes.AppendChild(xmlDocument.CreateElement("Pluscode"));
                        pluscodeNode.InnerText = c;
                    }
                }

                productInfoRootElement.AppendChild(pluscodes);

                // Modules
                XmlElement modules = xmlDocument.CreateElement("Modules");

                if (productInfo.Right2DData.Modules != null)
                {
                    foreach (Module module in productInfo.Right2DData.Modules)
                    {
                        // Create new module
                        XmlElement moduleElement = xmlDocument.CreateElement("Module");

                        XmlNode bomNode = moduleElement.AppendChild(xmlDocument.CreateElement("BOM"));
                        // The BOM element takes BOMWithoutRevision, while the minimum and current
                        // revisions follow as separate elements.
                        bomNode.InnerText = module.BOMWithoutRevision;

                        XmlNode minimumRevisionNode = moduleElement.AppendChild(xmlDocument.CreateElement("MinimumRevision"));
                        // MinimumRevision is converted with ToString, whereas CurrentRevision is
                        // assigned directly as a string.
                        minimumRevisionNode.InnerText = module.MinimumRevision.ToString();

                        XmlNode currentRevisionNode = moduleElement.AppendChild(xmlDocument.CreateElement("CurrentRevision"));
                        currentRevisionNode.InnerText = module.CurrentRevision;

                        XmlNode connectionNode = moduleElement.AppendChild(xmlDocument.CreateElement("Connection"));
                        connectionNode.InnerText = module.Connection;

                        XmlNode idNode = moduleElement.AppendChild(xmlDocument.CreateElement("ID"));
                        idNode.InnerText = module.ID;

                        XmlNode interfaceIDNode = moduleElement.AppendChild(xmlDocument.CreateElement("InterfaceID"));
                        interfaceIDNode.InnerText = module.InterfaceID;

                        XmlNode slotNode = moduleElement.AppendChild(xmlDocument.CreateElement("Slot"));
                        slotNode.InnerText = module.Slot;

                        XmlNode lnNode = moduleElement.AppendChild(xmlDocument.CreateElement("LN"));
                        lnNode.InnerText = module.LN;

                        XmlNode serialNode = moduleElement.AppendChild(xmlDocument.CreateElement("SerialNumber"));
                        serialNode.InnerText = module.SerialNumber;

                        XmlNode descriptionNode = moduleElement.AppendChild(xmlDocument.CreateElement("Description"));
                        descriptionNode.InnerText = module.Description;

                        XmlNode typeNode = moduleElement.AppendChild(xmlDocument.CreateElement("Type"));
                        // The type text comes from the module's own GetTypeText method rather than
                        // from a stored property.
                        typeNode.InnerText = module.GetTypeText();

                        modules.AppendChild(moduleElement);  // Add module to modules
                    }
                }

                productInfoRootElement.AppendChild(modules);

                // Software packages
                XmlElement softwarePackages = xmlDocument.CreateElement("SoftwarePackages");

                if (productInfo.Right2DData.SoftwarePackages != null)
                {
                    foreach (Software software in productInfo.Right2DData.SoftwarePackages)
                    {
                        // Create new software package
                        XmlElement softwarePackageElement = xmlDocument.CreateElement("SoftwarePackage");

                        XmlNode bomNode = softwarePackageElement.AppendChild(xmlDocument.CreateElement("BOM"));
                        bomNode.InnerText = software.BOM;

                        XmlNode descriptionNode = softwarePackageElement.AppendChild(xmlDocument.CreateElement("Description"));
                        descriptionNode.InnerText = software.Description;

                        // Priority is written only when it has a value, so a package without one
                        // has just BOM and Description children, and readers of the output must
                        // treat Priority as optional.
                        if (software.Priority != null)
                        {
                            XmlNode priorityNode = softwarePackageElement.AppendChild(xmlDocument.CreateElement("Priority"));
                            priorityNode.InnerText = software.Priority.Value.ToString();
                        }

                        softwarePackages.AppendChild(softwarePackageElement);  // Add software package to software packages
                    }
                }

                productInfoRootElement.AppendChild(softwarePackages);

                // Extra tests
                XmlElement extraTests = xmlDocument.CreateElement("ExtraTests");

                if (productInfo.Right2DData.ExtraTests != null)
                {
                    foreach (Module extraTest in productInfo.Right2DData.ExtraTests)
                    {
                        XmlNode extraTestNode = extraTests.AppendChild(xmlDocument.CreateElement("ExtraTest"));
                        // Each extra test is a Module, but only its GetTreeNodeText(false) string
                        // is exported, as the text of a flat ExtraTest element with no children.
                        extraTestNode.InnerText = extraTest.GetTreeNodeText(false);
                    }
                }

                productInfoRootElement.AppendChild(extraTests);

                // Append element to document
                xmlDocument.AppendChild(productInfoRootElement);

                // The result has a single ProductInfo root, and no XML declaration node is
                // created.
                return xmlDocument;
            }
            catch (Exception ex)
            {
                // Wrapping hides the original exception type, so callers can tell failures apart
                // only through InnerException.
                throw new Exception("Failed to export tree view to XML document.", ex);
            }
        }

        #endregion
    }
}
