namespace BriroDor.Measurements.LteAdvCommon;

public class LteAdvControlResultsHelper
{
}
