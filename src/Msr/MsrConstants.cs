namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Constant that used in msr
    /// </summary>
    public static class MsrConstants 
    {
        /// <summary>
        /// Maximum number of subblocks
        /// </summary>
        public const int MaxNumSubBlock = 2;
    }
}
