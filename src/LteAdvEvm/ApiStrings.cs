namespace BriroDor.Measurements.LteAdvEvmCommon;

public class ApiStrings
{
}
