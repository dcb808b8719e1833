// Stand-in for the host platform's VSA engine: TunedRfLvlMeas (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class TunedRfLvlMeas
    {
        public const string Chirp = "Chirp";
        public const string Cw = "Cw";
    }
}
