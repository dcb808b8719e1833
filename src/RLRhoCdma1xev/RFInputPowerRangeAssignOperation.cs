namespace BriroDor.Measurements.Misc;

public class RFInputPowerRangeAssignOperation
{
}
