// Stand-in for the host platform's data model: IDataTrace (BriroDor.Data).
namespace BriroDor.Data
{
    public interface IDataTrace
    {
    }
}
