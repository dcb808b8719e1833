// Stand-in for the host platform's data model: DemodType (BriroDor.Types). Several spellings of one
// demodulation (AM, Am, am; FM, Fm, fm; PM, Pm, pm; FM stereo) are one value: the analog demod
// measurement names each of them in different files.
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
        Am = AM,
        Pm = PM,
        Fm = FM,
        FmStereo = Stereo,
        am = AM,
        fm = FM,
        pm = PM,
        fmstereo = Stereo,
        FMStereo = Stereo,
        FM_STEREO = Stereo,
    }
}
