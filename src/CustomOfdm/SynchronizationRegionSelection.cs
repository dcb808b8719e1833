using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Synchronization region selection.
    /// </summary>
    public enum SynchronizationRegionSelection
    {
        /// <summary>
        /// Automatic
        /// </summary>
        [EnumGuiName("CommonAuto")]
        Automatic,

        /// <summary>
        /// Manual
        /// </summary>
        [EnumGuiName("CommonMan")]
        Manual
    }
}
