// Stand-in for the host platform's data model: ProductFamilyEnum (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum ProductFamilyEnum
    {
    }
}
