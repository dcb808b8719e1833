// Stand-in for the host platform's data model: eSaveRecallTypes (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum eSaveRecallTypes
    {
    }
}
