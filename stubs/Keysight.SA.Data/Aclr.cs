// Stand-in for the host platform's data model: Aclr (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Aclr
    {
        public enum AverageModeSelection { LOG, LINEAR }
    }
}
