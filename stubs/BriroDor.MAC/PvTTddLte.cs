// Stand-in for the host platform's measurement engines and signal processing: PvTTddLte (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PvTTddLte
    {
        public enum PrachPreambleFormat
        {
        }
    }
}
