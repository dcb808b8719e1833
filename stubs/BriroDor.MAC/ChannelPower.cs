// Stand-in for the host platform's measurement engines and signal processing: the ChannelPower engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class ChannelPower
    {
        public class InfoPerCarrier
        {
            public InfoPerCarrier(bool p0, double p1, double p2, int p3) { }
            public InfoPerCarrier(bool p0, object p1, object p2, double p3, object p4, object p5, object p6, int p7, int p8) { }
            public InfoPerCarrier() { }
        }
    }
}
