// Stand-in for the host platform's services: AutoRange (BriroDor.PlatformDatabase), the LO ranges that ILoMapping.AutoRule returns.
namespace BriroDor.PlatformDatabase
{
    public enum AutoRange
    {
        AutoRange0 = 0,
        AutoRange1 = 1,
        AutoRange2 = 2,
    }
}
