// Stand-in for the host platform's command (SCPI) and UI layer: IAcpResultBarDataCollectionHolder (BriroDor.UIElementsAndTheirInfo).
namespace BriroDor.UIElementsAndTheirInfo
{
    public interface IAcpResultBarDataCollectionHolder
    {
        global::System.Collections.Hashtable BarDataCollection { get; set; }
        int NumberOfBars { get; set; }
    }
}
