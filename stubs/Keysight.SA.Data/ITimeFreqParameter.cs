// Stand-in for the host platform's data model: ITimeFreqParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITimeFreqParameter
    {
    }
}
