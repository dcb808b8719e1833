/*
 * Binds Evm y-axis parameters to dependency-info objects. One class recomputes the reference level
 * from the division and the reference position when auto scaling is on. The other four only wrap a
 * reference-position enum parameter and add no logic of their own.
 */
using System;
using Common;
using Common.DR;
using Keysight.SA.Data;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class YScaleRefEvmDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_YScaleRef;
        readonly IEnumParameter m_YScaleRefPos;
        readonly IDoubleParameter m_YScaleDiv;
        readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The reference parameter goes to the base together with the types of the Evm
        /// reference-position and auto-scaling dependency infos.
        /// </summary>
        public YScaleRefEvmDepInfo(IDoubleParameter YScaleRef,IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling )
            : base((IParameter)YScaleRef, new Type[] { typeof(YScaleRefPosEvmDepInfo), typeof(YAutoScalingEvmDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }
        /// <summary>
        /// Acts only in auto mode and otherwise leaves the reference untouched. The two-argument
        /// overload reduces to scaleDiv × (default position − current position) taken as enum
        /// integers, so trace data plays no part here.
        /// </summary>
        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value,m_YScaleRefPos);
            }
        }
    }
    /// <summary>
    /// This class and the three below only pass their enum parameter to the base.
    /// </summary>
    public class YScaleRefPosDepInfo : DataObjDepInfo
    {
        public YScaleRefPosDepInfo(IEnumParameter yScaleRefPos)
            : base((IParameter)yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos)
            : base((IParameter)yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos)
            : base((IParameter)yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos)
            : base((IParameter)yScaleRefPos)
        {
        }
    }
}
