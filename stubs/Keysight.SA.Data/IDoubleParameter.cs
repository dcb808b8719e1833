// Stand-in for the host platform's data model: IDoubleParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IDoubleParameter : IFloatingPointParameter<double>, IDynamicMinMax<double, IDoubleParameter>
    {
        SANumericUIAdapter FormattingUIAdapter { get; }
        SADoubleDataElement DataElement { get; }
        new INumericParameter DynamicMax { get; set; }
        new INumericParameter DynamicMin { get; set; }
    }
}
