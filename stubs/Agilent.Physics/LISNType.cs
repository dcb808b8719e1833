// Stand-in for the host platform's physics and hardware layer: LISNType (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LISNType
    {
        P_Only,
        Off,
        None,
        LISN50uHBy4,
        LISN5uH,
        LISN50uH,
        HPFilterPT,
        LISN50OhmFNPT,
        LISN50OhmPT,
    }
}
