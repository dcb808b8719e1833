// Stand-in for the host platform's data model: EnumSaveRecallType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum EnumSaveRecallType
    {
        None,
        State,
        Appl,
    }
}
