namespace BriroDor.Measurements.ISDBTEvmMeasurement;

public class SignalInputPortDepInfo
{
}
