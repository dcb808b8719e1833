namespace BriroDor.Measurements.MsrCevm;

public class MsrKeyStrings
{
}
