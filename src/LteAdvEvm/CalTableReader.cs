namespace BriroDor.Measurements.LteAdvCommon;

public class CalTableReader
{
}
