// Stand-in for the host platform's data model: DemodType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DemodType
    {
        None,
        Off,
        Stereo,
        AM,
        FM,
        PM,
        Am,
        Pm,
        Fm,
        FmStereo,
        am,
        fm,
        pm,
        fmstereo,
        FMStereo,
        FM_STEREO,
        FmDemod,
        AmDemod,
        FmVideo,
        Normal,
        Ret,
        EitherSideband,
        QuasiPeak,
        AnalogAM,
        OFF,
        AMDemod,
        FMDemod,
        Lte,
        demodTypeLteUplink,
    }
}
