using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// This base class only ties the reference position parameter to the dependency resolver. The
    /// per-measurement subclasses exist so that each measurement's reference DepInfo can name its
    /// own position type as a dependency.
    /// </summary>
    public class XScaleRefPosDepInfo : DataObjDepInfo
    {
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    /// <summary>
    /// XScaleRefPos DepInfo for the MagError meas
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        /// <summary>
        /// This is a distinct type so that MagError dependents can name it separately.
        /// </summary>
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        { }
    }

    /// <summary>
    /// XScaleRefPos DepInfo for the PhaseError meas
    /// </summary>
    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        { }
    }

    /// <summary>
    /// XScaleRefPos DepInfo for the Evm meas
    /// </summary>
    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        { }
    }

    /// <summary>
    /// XScaleRefPos DepInfo for the Cdsp meas
    /// </summary>
    public class XScaleRefPosCdspDepInfo : XScaleRefPosDepInfo
    {
        /// <summary>
        /// This is a distinct type so that the Cdsp reference can name it as a dependency.
        /// </summary>
        public XScaleRefPosCdspDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        { }
    }

    /// <summary>
    /// XScaleRefPos DepInfo for the Cdsp2 meas
    /// </summary>
    public class XScaleRefPosCdsp2DepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosCdsp2DepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        { }
    }
}
