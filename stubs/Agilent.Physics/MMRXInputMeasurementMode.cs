// Stand-in for the host platform's physics and hardware layer: MMRXInputMeasurementMode (Agilent.Physics).
namespace Agilent.Physics
{
    public enum MMRXInputMeasurementMode
    {
        GetSetTheGain,
        MeasureEstimatedFreq,
    }
}
