// Stand-in for the host platform's data model: OnOffValue (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum OnOffValue
    {
        Off = 0,
        On = 1,
        OFF = Off,
        ON = On,
        OnOff_Off = Off,
        OnOff_On = On,
    }
}
