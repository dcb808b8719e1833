// Stand-in for the host platform's data model: SWPreselectionEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SWPreselectionEnum
    {
        Auto,
        CustomFE,
        ImageOpt,
        ImageProtection,
        Manual,
        MechanicalTrack,
        ON,
        Off,
        OffPreselectorOff,
    }
}
