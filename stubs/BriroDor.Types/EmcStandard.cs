// Stand-in for the host platform's data model: EmcStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum EmcStandard
    {
        None,
        Off,
        Invalid,
        Cispr,
        Mil,
        Custom,
        NoEMI,
        CISPR_14_1_2005_QP,
        EmcCispr,
        OFF,
        Emi,
        CisprMilCert,
        Q_Cispr16_1_1_2012,
        CISPR,
        Cispr_Rms,
        Mil_Std_4591,
        Res1MHz,
        Vde0873PulseRbw,
        PulseRbw,
        MIL,
        NONE,
        Cispr2020,
        Sa,
        UserDefined,
        Other,
        EmcBand1,
        EmiReceiver,
        Normal,
        EmcMil,
    }
}
