// Stand-in for the host platform's measurement engines and signal processing: ActiveInput (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ActiveInput
    {
        public static double GetVoltsSqToDbm() { return default; }
    }
}
