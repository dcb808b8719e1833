// Stand-in for the host platform's services: Types (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public enum Types
    {
    }
}
