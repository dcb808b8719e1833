// Stand-in for the host platform's data model: VisaInterop (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class VisaInterop
    {
    }
}
