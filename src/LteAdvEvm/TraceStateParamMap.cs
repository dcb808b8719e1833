namespace BriroDor.Measurements.LteAdvEvm;

public class TraceStateParamMap
{
}
