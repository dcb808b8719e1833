// Stand-in for the host platform's measurement engines and signal processing: OnOff (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public enum OnOff
    {
        OnOff_OFF,
        OnOff_ON,
        Off,
        On,
        OFF,
        ON,
    }
}
