using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Radio standard presets of a measurement: a measurement's settings class writes the
    /// defaults of the chosen radio standard into the measurement.
    /// </summary>
    public abstract class OmniRadioStandardDefaultSettings
    {
        public abstract void SetMeasurementDefault(RadioStandard radioStandard);
    }
}
