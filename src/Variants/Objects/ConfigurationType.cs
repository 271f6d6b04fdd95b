/*
 * The type of a Configuration in ConfigurationList.xml.
 */
namespace TigerSwLoadUtils.Variants.Objects
{
    public enum ConfigurationType
    {
        Standard,
        Special
    }
}
