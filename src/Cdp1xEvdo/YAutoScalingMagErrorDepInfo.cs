/*
 * Links Y auto-scaling for the RLNameStringDisplay.MagErrorInSymbol trace to its
 * scale-per-division and reference parameters, whose wrapper types the base receives as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingMagErrorDepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingMagErrorDepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    RLNameStringDisplay.MagErrorInSymbol, _superiors)
        { }
        /// <summary>
        /// Static initialization runs first, so the base call above receives this array already
        /// filled.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivMagErrorDepInfo), 
            typeof(YScaleRefMagErrorDepInfo)
        };
    }

    /// <summary>
    /// The global:: prefix starts the lookup at the root namespace, so Common.DR cannot resolve to
    /// any nested Common namespace.
    /// </summary>
    public class YScaleDivMagErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefMagErrorDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefMagErrorDepInfo(IDoubleParameter yScaleRefValue)
            : base(yScaleRefValue)
        { }
    }
}
