using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement X Scaling Phase Error Dependency Information
    /// </summary>
    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        /// <summary>
        /// A separate type so the phase-error reference depends only on its own position and not
        /// the base one.
        /// </summary>
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
}
