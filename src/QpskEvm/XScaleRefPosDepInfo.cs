using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement X-scaling reference position dependency information.
    /// </summary>
    public class XScaleRefPosDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lets a reference position change trigger the X reference to be recomputed.
        /// </summary>
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
}
