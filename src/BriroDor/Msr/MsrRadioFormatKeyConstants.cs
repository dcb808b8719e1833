namespace BriroDor.Measurements.Msr;

public class MsrRadioFormatKeyConstants
{
}
