// Stand-in for the host platform's services: EmcLicenseDictionary (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public class EmcLicenseDictionary
    {
        public bool this[string a0] { get => default; set { } }
    }
}
