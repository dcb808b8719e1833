// Stand-in for the host platform's data model: ITimeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITimeParameter : IDoubleParameter
    {
        Keysight.Ccl.Api.UI.DoubleDataElement DataElement { get; }
    }
}
