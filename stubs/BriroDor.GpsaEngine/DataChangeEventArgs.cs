// Stand-in for the host platform's measurement engines and signal processing: DataChangeEventArgs (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class DataChangeEventArgs : System.EventArgs
    {
    }
}
