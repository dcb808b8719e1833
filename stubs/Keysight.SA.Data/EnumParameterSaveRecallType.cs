// Stand-in for the host platform's data model: EnumParameterSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum EnumParameterSaveRecallType
    {
        Excluded,
    }
}
