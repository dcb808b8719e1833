/*
 * Clamps the idle-slot interval list used by analysis regions before the base class handles the
 * first change. The list is element 0 of the interval list array and holds double elements. It is
 * paired with the idle-slot interval parameter array. Each value is bounded below by 0 and above
 * by 0.01 minus the matching entry of the start time list.
 */
using System;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using ListParameterArray = Keysight.SA.Data.ListParameterArray;
using BriroDor.Instrument;

namespace BriroDor.Measurements.PvT1xev
{
    // This Dependency is for the Analysis Region IdleSlotInterval
    public class IdleSlotIntervalListArrayDepInfo : RegionLimitListDepInfoBase
    {
        private IListParameter m_ListStartTimeArray;

        public IdleSlotIntervalListArrayDepInfo(IDataDictionary data)
            : base(
                  data.SafeGet<ListParameterArray>("PVT_IdleSlotIntervalListArray")[0],
                  data.SafeGet<IParameterArray>("PVT_IdleSlotIntervalArray"),
                  typeof(System.Double),
                  new System.Type[] { typeof(IdleSlotIntervalArrayDepInfo) })
        {
            // Element 0 of the start time list array. FirstChange reads it at the same index as
            // each interval entry, so it must be at least as long.
            m_ListStartTimeArray = data.SafeGet<ListParameterArray>("PvT_StartTimeListArray")[0];
        }

        public override void FirstChange()
        {
            // The array is built fresh so that the list is replaced as a whole by one assignment
            // below.
            System.Array newVal = System.Array.CreateInstance(typeof(System.Double), m_ListParam.Value.Length);
            for (int i = 0; i < m_ListParam.Value.Length; i++)
            {
                if ((double)m_ListParam.Value[i] > 0.02) { newVal.SetValue(0.02, i); }
                // Example: a start of 0.003 gives a bound of 0.007, so 0.009 becomes 0.007, -0.001
                // becomes 0, and 0.005 is kept.
                if ((double)m_ListParam.Value[i] > 0.01 - (double)m_ListStartTimeArray.Value[i]) { newVal.SetValue(0.01 - (double)m_ListStartTimeArray.Value[i], i); }
                else if ((double)m_ListParam.Value[i] < 0) { newVal.SetValue(0, i); }
                else { newVal.SetValue((double)m_ListParam.Value[i], i); }
            }
            m_ListParam.Value = new ListValue(newVal);
            // Called after the replacement so that the base works with the clamped list.
            base.FirstChange();
        }
    }
}
