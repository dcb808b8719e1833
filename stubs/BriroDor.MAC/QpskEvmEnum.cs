// Stand-in for the host platform's measurement engines and signal processing: QpskEvmEnum (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class QpskEvmEnum
    {
        public enum SpectralInversionType
        {
            NOT_INVERTED = 0,
            INVERTED = 1,
        }
    }
}
