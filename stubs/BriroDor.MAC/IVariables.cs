// Stand-in for the host platform's measurement engines and signal processing: IVariables (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IVariables
    {
    }
}
