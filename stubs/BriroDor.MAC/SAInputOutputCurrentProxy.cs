// Stand-in for the host platform's measurement engines and signal processing: SAInputOutputCurrentProxy (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SAInputOutputCurrentProxy
    {
        public static Keysight.SA.Data.SystemInputOutputPropertiesMaster SystemCurrentPropertyValues { get; set; }
    }
}
