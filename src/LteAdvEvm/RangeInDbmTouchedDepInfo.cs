/*
 * Clears the "IsRangeInDbmTouched" flag whenever PreAdjustAttenDepInfo, its superior, changes to
 * any method other than Uninitialized. Once cleared, the flag stops RangeInDbmDepInfo from
 * snapping the range again on frequency changes. PreAdjustAttenDepInfo registers the "Pre-Adjust
 * Atten" parameter as a plain dependency node.
 */
using System;

using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using Agilent.TMFramework.DataVisualization;
using Agilent.Vsa.Measurement;
using BriroDor.Instrument.Shared;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class RangeInDbmTouchedDepInfo : DataObjDepInfo
    {
        public RangeInDbmTouchedDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("IsRangeInDbmTouched"), data, _superiors)
        {
            ConnectDataTouchedEvent();
        }

        public override void Adjust()
        {
            IBooleanParameter isRangeTouched = this.ExternalObject as IBooleanParameter;
            BriroDor.Types.PreAdjustAttenMethod attenMethod = _data.SafeGetValue<BriroDor.Types.PreAdjustAttenMethod>("Pre-Adjust Atten");
            // In the Uninitialized state the flag is left as it is, so a range just set by
            // RangeInDbmDepInfo stays marked touched.
            if (attenMethod != BriroDor.Types.PreAdjustAttenMethod.Uninitialized)
                isRangeTouched.Value = false;
        }

        static Type[] _superiors =
            new Type[] { typeof(PreAdjustAttenDepInfo) };
    }

    public class PreAdjustAttenDepInfo : DataObjDepInfo
    {
        public PreAdjustAttenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Pre-Adjust Atten"), data)
        {
        }
    }
}
