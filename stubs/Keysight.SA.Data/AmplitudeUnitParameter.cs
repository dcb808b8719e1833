// Stand-in for the host platform's data model: AmplitudeUnitParameter (Keysight.SA.Data), the unit
// in which an amplitude is shown.
namespace Keysight.SA.Data
{
    public class AmplitudeUnitParameter : EnumParameter<AntennaAmplitudeUnit>, IAmplitudeUnitParameter
    {
        public AmplitudeUnitParameter() { }
        public AmplitudeUnitParameter(EnumDisplayNameDelegate displayNames) : base(false, displayNames) { }
    }
}
