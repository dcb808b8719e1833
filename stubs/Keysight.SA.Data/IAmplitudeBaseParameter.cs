// Stand-in for the host platform's data model: IAmplitudeBaseParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeBaseParameter
    {
    }
}
