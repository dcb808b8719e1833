namespace BriroDor.Measurements.WlanCommon;

public class MicrowavePathStateFactory
{
}
