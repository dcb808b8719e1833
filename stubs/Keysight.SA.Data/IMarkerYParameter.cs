// Stand-in for the host platform's data model: IMarkerYParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMarkerYParameter : IAmplitudeParameter
    {
        bool NoUnitTranslation { get; set; }
    }
}
