namespace BriroDor.Measurements.Common;

public class AcpCommon
{
}
