// Stand-in for the host platform's data model: ISwitchableParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ISwitchableParameter : IDoubleParameter
    {
        int ActiveParameterIndex { get; set; }
        void AddParameter(IDoubleParameter parameter);
    }
}
