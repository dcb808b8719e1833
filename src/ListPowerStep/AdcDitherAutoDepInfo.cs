/*
 * Binds the LPS_AdcDitherAuto boolean to the shared base logic with AdcDitherStateDepInfo as its
 * superior, while that class lists this one back, so the two depend on each other.
 */
using System;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class AdcDitherAutoDepInfo : AdcDitherAutoDepInfoBase
    {
        public AdcDitherAutoDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("LPS_AdcDitherAuto"), 
            data, 
            new Type[] { typeof(AdcDitherStateDepInfo) })
        {
        }
    }
}
