/*
 * How a required module of a product is handled: tested and traced, traced only, or an extra test.
 */
namespace TigerSwLoadUtils.Objects.Barcode
{
    public enum ModuleType
    {
        Tested,
        Untested,
        Extra
    }
}
