namespace BriroDor.Measurements;

public class MicrowavePath
{
    public class LowBandSwitchBypassDepInfo
    {
    }
    public class MicrowavePathControlDepInfo
    {
    }
    public class MicrowavePathStateFactory
    {
    }
}
