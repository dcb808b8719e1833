// Stand-in for the host platform's services: ParameterSaveRecallTypes (BriroDor.Application).
namespace BriroDor.Application
{
    public enum ParameterSaveRecallTypes
    {
        System,
    }
}
