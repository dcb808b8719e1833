namespace BriroDor.GPSA
{
    /// <summary>
    /// Interface for the platform to know about the actual MMIC gain boost
    /// </summary>
    public interface IPlatformInfo 
    {
        /// <summary>
        /// The IF gain boost given high gain.
        /// </summary>
        double IfHighGain(bool highGain);
    }
}
