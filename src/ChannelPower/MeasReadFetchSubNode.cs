using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// 
    /// </summary>
    public enum MeasReadFetchSubNode
    {
        /// <summary>
        /// nothing
        /// </summary>
        None,
        /// <summary>
        /// 
        /// </summary>
        Chpower,
        /// <summary>
        /// 
        /// </summary>
        Density
    }
}
