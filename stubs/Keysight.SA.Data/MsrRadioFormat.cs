// Stand-in for the host platform's data model: MsrRadioFormat (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MsrRadioFormat
    {
    }
}
