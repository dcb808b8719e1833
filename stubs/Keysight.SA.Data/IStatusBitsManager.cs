// Stand-in for the host platform's data model: IStatusBitsManager (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IStatusBitsManager
    {
        void SetStatusBits(global::System.Collections.Hashtable statusBits);
        void SetStatusBitsWithCustomMessage(global::System.Collections.Hashtable statusBits);
    }
}
