// Stand-in for the host platform's data model: CharacterImage (BriroDor.Types).
namespace BriroDor.Types
{
    public class CharacterImage
    {
    }
}
