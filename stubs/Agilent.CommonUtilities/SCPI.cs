// Stand-in for the host platform's services: SCPI (Agilent.CommonUtilities).
namespace Agilent.CommonUtilities
{
    public class SCPI
    {
        public enum Recall
        {
            RecallType,
        }
        public enum Status
        {
            StatusCodeEnums,
        }
    }
}
