// Stand-in for the host platform's services: BandLockSelectionEnum (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum BandLockSelectionEnum
    {
        Hyrax,
    }
}
