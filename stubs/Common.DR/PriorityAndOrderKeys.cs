// Stand-in for the host platform's data model: PriorityAndOrderKeys (Common.DR).
namespace Common.DR
{
    public class PriorityAndOrderKeys
    {
    }
}
