// Stand-in for the host platform's data model: IAmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeParameter : IDoubleParameter
    {
        IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        IImpedanceParameter Impedance { get; set; }
        AntennaAmplitudeUnit InternalUnit { get; set; }
        double Reference { get; set; }
        double GetValue(AntennaAmplitudeUnit unit);
        void SetEnabledUnits(AntennaAmplitudeUnit[] units);
    }
}
