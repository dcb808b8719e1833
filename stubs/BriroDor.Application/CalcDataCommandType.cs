// Stand-in for the host platform's services: CalcDataCommandType (BriroDor.Application).
namespace BriroDor.Application
{
    public enum CalcDataCommandType
    {
    }
}
