// Stand-in for the host platform's data model: ListSeqStepCountDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSeqStepCountDepInfo
    {
        public ListSeqStepCountDepInfo(object p0) { }
    }
}
