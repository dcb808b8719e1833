// Stand-in for the host platform's physics and hardware layer: AverageEnums (BriroDor.Instrument.Shared), the averaging kinds.
namespace BriroDor.Instrument.Shared
{
    public class AverageEnums
    {
        public enum AverageTerm
        {
            Linear,
            RMS,
        }
        public enum AverageType
        {
            Log,
            RMS,
            RMSX,
            Rms,
        }
    }
}
