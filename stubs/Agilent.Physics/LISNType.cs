// Stand-in for the host platform's physics and hardware layer: LISNType (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LISNType
    {
        LISN50uH,
        LISN5uH,
        LISN50uHBy4,
        HPFilterPT,
        LISN50OhmFNPT,
        LISN50OhmPT,
        None,
        Off,
        P_Only,
        CISPR16,
    }
}
