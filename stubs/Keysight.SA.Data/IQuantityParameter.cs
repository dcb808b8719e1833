// Stand-in for the host platform's data model: IQuantityParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IQuantityParameter : IDoubleParameter
    {
        SAQuantityUIAdapter ParsingUIAdapter { get; set; }
    }
}
