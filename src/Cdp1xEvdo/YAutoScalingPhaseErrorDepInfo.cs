/*
 * Links Y auto-scaling for the RLNameStringDisplay.PhaseErrorInSymbol trace to its
 * scale-per-division and reference parameters, whose wrapper types the base receives as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingPhaseErrorDepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingPhaseErrorDepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    RLNameStringDisplay.PhaseErrorInSymbol, _superiors)
        { }
        /// <summary>
        /// Static initialization runs first, so the base call above receives this array already
        /// filled.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivPhaseErrorDepInfo), 
            typeof(YScaleRefPhaseErrorDepInfo)
        };
    }

    /// <summary>
    /// The global:: prefix starts the lookup at the root namespace, so Common.DR cannot resolve to
    /// any nested Common namespace.
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefPhaseErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefPhaseErrorDepInfo(IDoubleParameter yScaleRefValue)
            : base(yScaleRefValue)
        { }
    }
}
