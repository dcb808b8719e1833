// Stand-in for the host platform's services: eSaveRecallTypes (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public enum eSaveRecallTypes
    {
        Neither,
    }
}
