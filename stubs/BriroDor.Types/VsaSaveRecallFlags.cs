// Stand-in for the host platform's data model: VsaSaveRecallFlags (BriroDor.Types).
namespace BriroDor.Types
{
    public enum VsaSaveRecallFlags
    {
        UseGlobalDefault,
        Measurement,
        Custom,
        NoRecall,
        UseFactoryDefault,
    }
}
