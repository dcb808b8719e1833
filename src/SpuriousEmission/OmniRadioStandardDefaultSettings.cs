namespace BriroDor.Measurements;

public class OmniRadioStandardDefaultSettings
{
}
