/*
 * Links a product series name to the slot group name that ModuleManager compares with
 * Module.Slots.
 */
using System;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class ProductSeriesSlots
    {
        [XmlAttribute("ProductSeries")]
        public String ProductSeries
        {
            get;
            set;
        }

        [XmlAttribute("Slots")]
        public String Slots
        {
            get;
            set;
        }
    }
}
