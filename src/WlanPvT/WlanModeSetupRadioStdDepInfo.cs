namespace BriroDor.Measurements.WlanPvT;

public class WlanModeSetupRadioStdDepInfo
{
}
