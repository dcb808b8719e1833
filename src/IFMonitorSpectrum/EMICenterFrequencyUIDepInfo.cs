namespace BriroDor.Measurements.IFMonitorSpectrum;

public class EMICenterFrequencyUIDepInfo
{
}
