using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implements X-scaling  Error Dependency information.
    /// </summary>
    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {

        /// <summary>
        /// A separate type so the EVM reference depends only on its own position and not the base
        /// one.
        /// </summary>
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
}
