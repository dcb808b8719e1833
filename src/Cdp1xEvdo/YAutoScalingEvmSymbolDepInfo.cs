/*
 * Links Y auto-scaling for the RLNameStringDisplay.EvmInSymbol trace to its scale-per-division and
 * reference parameters, whose wrapper types the base receives as superiors.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class YAutoScalingEvmSymbolDepInfo : CdpYAutoScaleDepInfoBase
    {
        public YAutoScalingEvmSymbolDepInfo(IBooleanParameter yAutoScaling, IDataDictionary data,
            IBooleanParameter isPresetting) :
            base(yAutoScaling, isPresetting, data,
                    RLNameStringDisplay.EvmInSymbol, _superiors)
        { }
        /// <summary>
        /// Static initialization runs first, so the base call above receives this array already
        /// filled.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(YScaleDivEvmSymbolDepInfo), 
            typeof(YScaleRefEvmSymbolDepInfo)
        };
    }

    /// <summary>
    /// The global:: prefix starts the lookup at the root namespace, so Common.DR cannot resolve to
    /// any nested Common namespace.
    /// </summary>
    public class YScaleDivEvmSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivEvmSymbolDepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        { }
    }

    public class YScaleRefEvmSymbolDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefEvmSymbolDepInfo(IDoubleParameter yScaleRefValue)
            : base(yScaleRefValue)
        { }
    }
}
