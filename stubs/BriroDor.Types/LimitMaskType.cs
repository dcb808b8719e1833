// Stand-in for the host platform's data model: LimitMaskType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LimitMaskType
    {
        Standard,
        Custom,
        AutoDetect,
        Single,
        Auto,
        Origin,
    }
}
