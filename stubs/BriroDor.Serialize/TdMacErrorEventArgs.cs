// Stand-in for the host platform's data model: TdMacErrorEventArgs (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class TdMacErrorEventArgs : System.EventArgs
    {
        public global::BriroDor.MAC.TdErrorLevel Level { get; set; }
    }
}
