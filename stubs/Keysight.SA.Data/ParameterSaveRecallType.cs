// Stand-in for the host platform's data model: ParameterSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ParameterSaveRecallType
    {
    }
}
