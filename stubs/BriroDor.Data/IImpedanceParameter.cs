// Stand-in for the host platform's data model: IImpedanceParameter (BriroDor.Data).
namespace BriroDor.Data
{
    public interface IImpedanceParameter
    {
    }
}
