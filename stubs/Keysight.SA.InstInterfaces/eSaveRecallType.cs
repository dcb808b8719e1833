// Stand-in for the host platform's services: eSaveRecallType (Keysight.SA.InstInterfaces).
namespace Keysight.SA.InstInterfaces
{
    public enum eSaveRecallType
    {
        Ignore,
    }
}
