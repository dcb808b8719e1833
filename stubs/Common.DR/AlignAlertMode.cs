// Stand-in for the host platform's data model: AlignAlertMode (Common.DR).
namespace Common.DR
{
    public enum AlignAlertMode
    {
        Off,
        Quiet,
    }
}
