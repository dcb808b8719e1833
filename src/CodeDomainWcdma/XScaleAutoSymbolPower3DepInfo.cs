using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Auto scale dependency info for the symbol power graph (in symbols)
    /// </summary>
    public class XScaleAutoSymbolPower3DepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Turning auto on triggers both the division and the reference dependencies for this
        /// graph.
        /// </summary>
        public XScaleAutoSymbolPower3DepInfo(IBooleanParameter xScaleAuto)
          : base (xScaleAuto, new[] { typeof(XScaleDivSymbolPower3DepInfo), typeof(XScaleRefSymbolPower3DepInfo)})
        {
        }
    }
}
