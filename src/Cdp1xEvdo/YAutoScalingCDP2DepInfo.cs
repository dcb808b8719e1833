/*
 * Links Y auto-scaling for the CodeDomainPower2 display to its scale-per-division and reference
 * parameters, each wrapped in its own dependency type and handed to the base as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingCDP2DepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingCDP2DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    NameStringDisplay.CodeDomainPower2, _superiors)
        { }
        /// <summary>
        /// Static fields are set before any constructor runs, so the base call above already
        /// receives this filled array, shared by every instance.
        /// </summary>
        private static Type[] _superiors = new Type[] 
        {
            typeof(YScaleDivCDP2DepInfo), 
            typeof(YScaleRefCDP2DepInfo)
        };
    }

    public class YScaleDivCDP2DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivCDP2DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefCDP2DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefCDP2DepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        { }
    }
}
