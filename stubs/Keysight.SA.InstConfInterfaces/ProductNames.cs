// Stand-in for the host platform's data model: ProductNames (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ProductNames
    {
    }
}
