// Stand-in for the host platform's data model: IWiMaxOfdmaBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IWiMaxOfdmaBurst
    {
        object AllocType { get; set; }
        object SubchInterval { get; set; }
        object SubchOffset { get; set; }
    }
}
