// Stand-in for the host platform's services: ProductFeatureNames (BriroDor.InstConfiguration).
namespace BriroDor.InstConfiguration
{
    public class ProductFeatureNames
    {
    }
}
