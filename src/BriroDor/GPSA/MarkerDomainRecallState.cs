namespace BriroDor.GPSA
{
    /// <summary>
    /// This enum is used for transitioning from Frequency <--> Time and
    /// Correctly displaying the domain in markers and marker readout. Currently
    /// this is used with Pwr Spec only, and it's been needed to provide a time recall
    /// functionality.
    /// </summary>
    public enum MarkerDomainRecallState
    {
        /// <summary>
        /// "Not Recalled" is not currently used. Either "Hertz" or "Second" can be
        /// initialized.
        /// </summary>
        NotRecalled = -1,

        /// <summary>
        /// Provides the readout state for the marker domain in "Seconds"
        /// </summary>
        Second = 0,

        /// <summary>
        /// Provides the readout state for the marker domain in hertz.
        /// </summary>
        Hertz = 1
    }

    /// <summary>
    /// This PathSpec enumerationused to identify the
    /// configuration ("normal", low noise, etc.) of some
    /// critical component(s) for the Auto Level routines.
    /// </summary>
    public enum PathSpec
    {
        /// <summary>
        /// Normal operating state.
        /// </summary>
        Normal,
        /// <summary>
        /// State with lowest possible noise, even if distortion and input compression
        /// are relatively large.
        /// </summary>
        LowNoise,
        /// <summary>
        /// Preamp is on (this is not used in dual gain systems).
        /// </summary>
        Preamp,
        /// <summary>
        /// Preamp is on and in the higher gain state (not used in dual gain systems)
        /// </summary>
        SuperPreamp,
    }
}
