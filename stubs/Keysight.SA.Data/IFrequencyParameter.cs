// Stand-in for the host platform's data model: IFrequencyParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IFrequencyParameter : IDoubleParameter
    {
        new Keysight.Ccl.Api.UI.DoubleDataElement DataElement { get; }
    }
}
