/*
 * Links Y auto-scaling for the CodeDomainError display to its scale-per-division and reference
 * parameters, each wrapped in its own dependency type and handed to the base as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingCDEDepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingCDEDepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    NameStringDisplay.CodeDomainError, _superiors)
        { }
        /// <summary>
        /// Static fields are set before any constructor runs, so the base call above already
        /// receives this filled array, shared by every instance.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivCDEDepInfo), 
            typeof(YScaleRefCDEDepInfo)
        };
    }

    public class YScaleDivCDEDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivCDEDepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefCDEDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefCDEDepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        { }
    }
}
