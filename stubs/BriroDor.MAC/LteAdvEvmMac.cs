// Stand-in for the host platform's measurement engines and signal processing: LteAdvEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LteAdvEvmMac
    {
        public class ProgressChangedEventArgs : System.EventArgs
        {
        }
        public enum RecomputationType
        {
        }
    }
}
