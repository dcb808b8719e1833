// Stand-in for the host platform's data model: IAmplitudeUnitParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeUnitParameter : IEnumParameter<AntennaAmplitudeUnit>
    {
    }
}
