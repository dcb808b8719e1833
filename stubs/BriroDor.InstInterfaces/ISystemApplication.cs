// Stand-in for the host platform's data model: ISystemApplication (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISystemApplication
    {
        IDataDictionary DataDictionary { get; set; }
        string Model { get; set; }
        string ModelName { get; set; }
        string ModuleModelNumber { get; set; }
        global::Keysight.SA.InstConfInterfaces.ProductFamilyEnum ProductFamily { get; set; }
        global::System.Globalization.CultureInfo[] SupportedCultures { get; set; }
    }
}
