// Stand-in for the host platform's measurement engines and signal processing: BtIbspInterface (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BtIbspInterface : BriroDor.Types.BtAcpInterface
    {
        public double RelativeLimit { get; set; }
        public double TimeGuardDelay { get; set; }
    }
}
