// Stand-in for the host platform's services: ExtRefLockBwType (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public enum ExtRefLockBwType
    {
        Narrow,
        Wide,
    }
}
