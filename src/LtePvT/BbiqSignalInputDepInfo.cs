namespace BriroDor.Measurements.LtePvT;

public class BbiqSignalInputDepInfo
{
}
