// Stand-in for the host platform's data model: SweepModeAutoRule (BriroDor.Data).
namespace BriroDor.Data
{
    public enum SweepModeAutoRule
    {
        Best,
        FreqRBW,
    }
}
