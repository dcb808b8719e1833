// Stand-in for the host platform's data model: ISpectrumParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ISpectrumParameter
    {
    }
}
