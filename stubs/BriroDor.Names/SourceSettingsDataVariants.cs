// Stand-in for the host platform's services: SourceSettingsDataVariants (BriroDor.Names).
namespace BriroDor.Names
{
    public class SourceSettingsDataVariants
    {
    }
}
