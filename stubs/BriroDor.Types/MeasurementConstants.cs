// Stand-in for the host platform's data model: MeasurementConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasurementConstants
    {
        // The numeric suffix that the ACP offset commands take (BANDwidth<2>).
        public const int ACP_OFFSET_NUM = 2;
    }
}
