/*
 * Links Y auto-scaling for the CodeDomainPower3 display to its scale-per-division and reference
 * parameters, each wrapped in its own dependency type and handed to the base as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingCDP3DepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingCDP3DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    NameStringDisplay.CodeDomainPower3, _superiors)
        { }
        /// <summary>
        /// Static fields are set before any constructor runs, so the base call above already
        /// receives this filled array, shared by every instance.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivCDP3DepInfo), 
            typeof(YScaleRefCDP3DepInfo)
        };
    }

    public class YScaleDivCDP3DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivCDP3DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefCDP3DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefCDP3DepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        { }
    }
}
