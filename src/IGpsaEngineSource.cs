using BriroDor.GPSA;

 

namespace BriroDor.Measurements
{
    /// <summary>
    /// Provides access to a Gpsa engine.
    /// </summary>
    public interface IGpsaEngineSource
    {
        /// <summary>
        /// Gets the Gpsa Engine instance
        /// </summary>
        BriroDor.GPSA.GpsaEngine Engine{get;} 
    }
}
