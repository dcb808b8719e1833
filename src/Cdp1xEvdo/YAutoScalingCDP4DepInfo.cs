/*
 * Links Y auto-scaling for the CodeDomainPower4 display to its scale-per-division and reference
 * parameters, each wrapped in its own dependency type and handed to the base as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingCDP4DepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingCDP4DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    NameStringDisplay.CodeDomainPower4, _superiors)
        { }
        /// <summary>
        /// Static fields are set before any constructor runs, so the base call above already
        /// receives this filled array, shared by every instance.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivCDP4DepInfo), 
            typeof(YScaleRefCDP4DepInfo)
        };
    }

    public class YScaleDivCDP4DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivCDP4DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefCDP4DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefCDP4DepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        { }
    }
}
