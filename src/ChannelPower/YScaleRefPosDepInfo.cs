using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// This is here to prevent YScaleRefDepInfo.FirstChange.  With no Adjust, you can
    /// change one and the other one won't be changed.
    /// </summary>
    public class YScaleRefPosDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// With no Adjust override, a reference position change triggers nothing, so the reference
        /// level and auto-scaling stay as they are.
        /// </summary>
        public YScaleRefPosDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
        #endregion
    }
}
