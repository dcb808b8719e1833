namespace BriroDor.GPSA
{
    /// <summary>
    /// Interface for markers off.
    /// </summary>
    public interface IMarkerFunctionality
    {
        /// <summary>
        /// Turns markers off.
        /// </summary>
        void MarkerAllOff();

        /// <summary>
        /// Checks to see if the markers are off.
        /// </summary>
        /// <returns>True if all markers are off, false if at least one is on. </returns>
        bool CheckMarkerAllOff();
    }
}
