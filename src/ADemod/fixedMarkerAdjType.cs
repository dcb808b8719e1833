namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Enum for which peak type is to be selected for sorting
    /// </summary>
    public enum fixedMarkerAdjType
    {
        /// <summary>
        /// To hold Type is X position.
        /// </summary>
        XPos = 0,

        /// <summary>
        /// To hold Type is Y position.
        /// </summary>
        YPos = 1
    }
}
