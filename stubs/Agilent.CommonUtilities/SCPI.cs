// Stand-in for the host platform's services: SCPI (Agilent.CommonUtilities), the recall kinds and status
// codes of the remote interface.
namespace Agilent.CommonUtilities
{
    public class SCPI
    {
        public class Recall
        {
            public enum RecallType
            {
                InstrumentRecallButUninstantiableMeas,
            }
        }
        public class Status
        {
            public enum StatusCodeEnums
            {
                INCOMPLETE_EXPERIMENT,
            }
        }
    }
}
