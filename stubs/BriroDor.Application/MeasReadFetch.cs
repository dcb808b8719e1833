// Stand-in for the host platform's services: MeasReadFetch (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasReadFetch
    {
        public delegate void ListValueQueryDelagate();
    }
}
