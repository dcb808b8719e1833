// Stand-in for the host platform's data model: IImpedanceParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IImpedanceParameter : IDoubleParameter
    {
    }
}
