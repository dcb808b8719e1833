// Stand-in for the host platform's measurement engines and signal processing: RefCarrier (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class RefCarrier
    {
        public class CarrierParameter
        {
        }
    }
}
