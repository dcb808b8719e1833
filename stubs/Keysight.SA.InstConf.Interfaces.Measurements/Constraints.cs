// Stand-in for the host platform's services: Constraints (Keysight.SA.InstConf.Interfaces.Measurements).
namespace Keysight.SA.InstConf.Interfaces.Measurements
{
    /// <summary>
    /// Three nested enums whose members number from zero.
    /// </summary>
    public class Constraints
    {
        public enum DemodType
        {
            SymbolBit,
            SymbolBytesUnprocessed,
        }
        public enum ExtendedCpFlag
        {
            Normal,
        }
        public enum SpectrumDomain
        {
            Frequency,
            Time,
        }
    }
}
