// Stand-in for the host platform's data model: AntennaUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AntennaUnit
    {
        None,
        Off,
        Unknown,
        none,
        AntennaFactorInUse,
        V,
        A,
        dBm,
        W,
        T,
        dBuVPerM,
        dBuAPerM,
        dBPt,
        dBG,
        dBuA,
        AntN,
        EquivNearFieldCurrent,
        MagneticField,
    }
}
