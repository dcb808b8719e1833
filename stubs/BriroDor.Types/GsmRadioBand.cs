// Stand-in for the host platform's data model: GsmRadioBand (BriroDor.Types).
namespace BriroDor.Types
{
    // The transmit band spurs' names of the bands are the same bands as the mode's: numbered alike.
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
        Radio850 = GSM850,
        Radio900E = EGSM,
        Radio900P = PGSM,
        Radio1800 = DCS1800,
        Radio1900 = PCS1900,
        Radio800 = 101,
        Radio750 = 100,
        Radio700 = GSM700,
        Custom = 102,
    }
}
