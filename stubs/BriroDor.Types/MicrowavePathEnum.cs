// Stand-in for the host platform's data model: MicrowavePathEnum (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MicrowavePathEnum
    {
        MicrowaveFullBypass,
        MicrowaveFixed,
        High,
        Low,
        LowNoise,
        FullPreselect_LowNoise,
        NoPreselect,
        FullPreselect,
        PreselectorBypassed,
        PreselectorSelected,
        MPB,
        Standard,
        Full,
        MWPath_FullPath,
        MWPath_StdPath,
        MWPath_LnpPath,
        MWPath_MpbPath,
        BypassForVXA,
        BypassForVSA,
        SaStd,
        SaMpb,
        SaFull,
        Preselect_10dB_Gain,
        Preselect_2dB_Gain,
        Preselect_12dB_Gain,
        StdPath,
        Path2,
        LowNoisePath,
    }
}
