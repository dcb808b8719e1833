namespace BriroDor.Measurements.LtePvT;

public class SignalInputPortDepInfo
{
}
