// Stand-in for the host platform's services: ListValueQueryDelagate (BriroDor.Application).
namespace BriroDor.Application
{
    public delegate void ListValueQueryDelagate();
}
