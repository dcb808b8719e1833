// Stand-in for the host platform's data model: IWiMaxOfdmaBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IWiMaxOfdmaBurst
    {
    }
}
