// Stand-in for the host platform's data model: SCPISaveRecallType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum SCPISaveRecallType
    {
        AsState,
    }
}
