// Stand-in for the host platform's services: Strings (l10n).
namespace l10n
{
    public static class Strings
    {
    }
}
