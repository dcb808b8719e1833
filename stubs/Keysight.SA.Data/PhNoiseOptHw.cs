// Stand-in for the host platform's data model: PhNoiseOptHw (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PhNoiseOptHw
    {
    }
}
