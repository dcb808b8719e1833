// Stand-in for the host platform's services: NameStringIFPath (Common).
namespace Common
{
    public class NameStringIFPath
    {
        public const string IFBwCurrent = "VsaMaxIfBw";
        public const string VsaIFPathMode = "VsaIFPathMode";
        public const string IFType = "IFType";
    }
}
