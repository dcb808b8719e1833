namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Interface to obtain carrier info for MC ACP
    /// </summary>
    public interface IMcAcpCarrierInfoCollection
    {
        /// <summary>
        /// Gets the current  carrier info
        /// </summary>
        McAcpEntireCarrierInfo CurrentCarrierInfo { get; }
    }
}
