// Stand-in for the host platform's data model: GsmRadioBand (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmRadioBand
    {
        EGSM,
        RGSM,
        ERGSM,
        PGSM,
        DCS1800,
        PCS1900,
        GSM450,
        GSM480,
        GSM850,
        GSM700,
        TGSM810,
        GSM400,
        PCS,
        GSM300,
        R1800,
        R1900,
        Radio850,
        Radio900E,
        Radio900P,
        Radio1800,
        Radio1900,
        Radio800,
        Radio750,
        Radio700,
        Custom,
    }
}
