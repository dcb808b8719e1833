// Stand-in for the host platform's services: IResultRecords (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IResultRecords
    {
    }
}
