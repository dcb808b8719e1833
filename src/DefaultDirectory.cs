using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Indicates the two locations where TraceFiles can be found.
    /// </summary>
    public enum DefaultDirectory
    {
        /// <summary>
        /// Represents the directory where trace data can be stored.
        /// </summary>
        [ScpiName("USER")]    
        User = 1,

        /// <summary>
        /// Represents the internal trace directory, referred to as types and models or internal corrections.
        /// </summary>
        [ScpiName("PRELoaded")]    
        Preloaded = 2
    }

}
