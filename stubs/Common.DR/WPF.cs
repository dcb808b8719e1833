// Stand-in for the host platform's data model: WPF (Common.DR).
namespace Common.DR
{
    public class WPF
    {
    }
}
