/*
 * Attaches the dependency base class to the "External1 Trigger Zero Span Delay Comp" dictionary
 * entry and adds no logic of its own.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class External1TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public External1TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base((IParameter)dd["External1 Trigger Zero Span Delay Comp"], dd)

        {
        }

    }
}
