// Stand-in for the host platform's data model: IDoubleParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IDoubleParameter : IFloatingPointParameter<double>
    {
        SANumericUIAdapter FormattingUIAdapter { get; }
        SADoubleDataElement DataElement { get; }
    }
}
