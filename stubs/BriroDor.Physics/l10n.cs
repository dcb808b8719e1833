// Stand-in for the host platform's physics and hardware layer: l10n (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class l10n
    {
    }
}
