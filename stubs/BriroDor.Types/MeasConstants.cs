// Stand-in for the host platform's data model: MeasConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasConstants
    {
        public const string MeasNode = "MeasNode";
    }
}
