/*
 * Distinct type for the magnitude error reference position, named as a superior by
 * XScaleRefMagErrorDepInfo.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
}
