using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingCDP1DepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingCDP1DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    NameStringDisplay.CodeDomainPower1, _superiors)
        { }
        /// <summary>
        /// Static fields are set before any constructor runs, so the base call above already
        /// receives this filled array, shared by every instance.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(YScaleDivCDP1DepInfo), 
            typeof(YScaleRefCDP1DepInfo)
        };
    }

    public class YScaleDivCDP1DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivCDP1DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefCDP1DepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefCDP1DepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        { }
    }
}
