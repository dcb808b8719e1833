// Stand-in for the host platform's data model: DataObjectInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class DataObjectInfo
    {
        public enum eSaveRecallType
        {
            TieToInstrumentSetup,
        }
    }
}
