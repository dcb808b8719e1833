/*
 * Attaches the dependency base class to the "RFBurst Trigger Zero Span Delay Comp" dictionary
 * entry and adds no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class RFBurstTriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public RFBurstTriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base((IParameter)dd["RFBurst Trigger Zero Span Delay Comp"], dd)

        {
        }

    }
}
