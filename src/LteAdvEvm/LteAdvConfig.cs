namespace BriroDor.Measurements.LteAdvEvm;

public class LteAdvConfig
{
}
