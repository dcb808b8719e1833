// Stand-in for the host platform's data model: FftDirective (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FftDirective
    {
    }
}
