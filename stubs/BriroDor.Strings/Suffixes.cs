// Stand-in for the host platform's services: Suffixes (BriroDor.Strings).
namespace BriroDor.Strings
{
    public enum Suffixes
    {
        DB_DIVIDE_US,
    }
}
