// Stand-in for the host platform's data model: IAmplitudeBaseParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAmplitudeBaseParameter
    {
        global::Keysight.SA.Data.IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        global::Keysight.SA.Data.IImpedanceParameter Impedance { get; set; }
        global::Keysight.SA.Data.AntennaAmplitudeUnit InternalUnit { get; set; }
    }
}
