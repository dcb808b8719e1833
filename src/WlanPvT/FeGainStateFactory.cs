namespace BriroDor.Measurements.WlanCommon;

public class FeGainStateFactory
{
}
