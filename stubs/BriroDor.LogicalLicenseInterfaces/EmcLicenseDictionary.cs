// Stand-in for the host platform's services: EmcLicenseDictionary (BriroDor.LogicalLicenseInterfaces).
// The licence stand-in grants nothing: every feature reads as unlicensed.
namespace BriroDor.LogicalLicenseInterfaces
{
    public class EmcLicenseDictionary
    {
        public bool this[string feature] => false;
    }
}
