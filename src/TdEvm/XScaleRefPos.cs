/*
 * Binds an enum parameter to DataObjDepInfo, and derives four subclasses that pass the same
 * parameter up unchanged and add nothing else. As separate types, they can be told apart wherever
 * dependencies are listed by type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdEvm
{
    public class XScaleRefPosDepInfo : DataObjDepInfo
    {
        public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    /// <summary>
    /// The MagError, PhaseError, Evm and CapTime classes below all repeat this pattern, each taking
    /// the same kind of enum parameter.
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    public class XScaleRefPosPhaseErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    public class XScaleRefPosEvmDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }

    public class XScaleRefPosCapTimeDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosCapTimeDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
        }
    }
}
