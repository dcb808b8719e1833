// Stand-in for the host platform's data model: Controls (Common.DR).
namespace Common.DR
{
    public class Controls
    {
    }
}
