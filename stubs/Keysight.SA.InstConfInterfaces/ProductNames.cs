// Stand-in for the host platform's data model: ProductNames (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ProductNames
    {
        public static bool ProductFamilyHasAttribute(global::Keysight.SA.InstConfInterfaces.ProductFamilyEnum productFamily, object attribute) => default;
    }
}
