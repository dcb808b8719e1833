// Stand-in for the host platform's data model: ISystemApplication (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISystemApplication
    {
        object DataDictionary { get; set; }
        string Model { get; set; }
        object ModelName { get; set; }
        string ModuleModelNumber { get; set; }
        global::Keysight.SA.InstConfInterfaces.ProductFamilyEnum ProductFamily { get; set; }
        object SupportedCultures { get; set; }
    }
}
