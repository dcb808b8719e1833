// Stand-in for the host platform's services: FixupMethodDelegate (BriroDor.Application).
namespace BriroDor.Application
{
    public delegate void FixupMethodDelegate();
}
