// Stand-in for the host platform's data model: IAmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeParameter : IQuantityParameter, IAmplitudeBaseParameter
    {
        double Reference { get; set; }
        double GetValue(AntennaAmplitudeUnit unit);
        void SetValue(AntennaAmplitudeUnit unit, double value);
        void SetEnabledUnits(AntennaAmplitudeUnit[] units);
    }
}
