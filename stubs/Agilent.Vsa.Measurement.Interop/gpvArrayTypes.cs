// Stand-in for the host platform's VSA engine: gpvArrayTypes (Agilent.Vsa.Measurement.Interop).
namespace Agilent.Vsa.Measurement.Interop
{
    public class gpvArrayTypes
    {
    }
}
