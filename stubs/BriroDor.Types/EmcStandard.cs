// Stand-in for the host platform's data model: EmcStandard (BriroDor.Types). Several platform enums were merged
// into it: their "no standard" members (None, Off, OFF, NONE) share one number.
namespace BriroDor.Types
{
    public enum EmcStandard
    {
        None,
        Off = None,
        Invalid = 2,
        Cispr,
        Mil,
        Custom,
        NoEMI,
        CISPR_14_1_2005_QP,
        EmcCispr,
        OFF = None,
        Emi = 10,
        CisprMilCert,
        Q_Cispr16_1_1_2012,
        CISPR,
        Cispr_Rms,
        Mil_Std_4591,
        Res1MHz,
        Vde0873PulseRbw,
        PulseRbw,
        MIL,
        NONE = None,
        Cispr2020 = 21,
        Sa,
        UserDefined,
        Other,
        EmcBand1,
        EmiReceiver,
        Normal,
        EmcMil,
    }
}
