using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Synchronization mode.
    /// </summary>
    public enum SynchronizationMode
    {
        /// <summary>
        /// Time correlation
        /// </summary>
        [EnumGuiName("TimeCorrelation")]
        TimeCorrelation,

        /// <summary>
        /// Cyclic prefix
        /// </summary>
        [EnumGuiName("CyclicPrefix")]
        CyclicPrefix
    }
}
