using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Info Class for Number of Bursts
    /// </summary>
    public class NumOfBurstsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Limits NumOfBursts so that the bursts it asks for still fit inside the longest
        /// measurement cycle.
        /// </summary>
        public NumOfBurstsDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("NumOfBursts"), data)
        {
        }

        // Reslove collision between NumOfBursts and Meas Cycle Time. 
        override public void FirstChange()
        {
            ITimeParameter measCycleTime = (ITimeParameter)_data.SafeGet("MeasCycleTime");
            ITimeParameter measOffset = (ITimeParameter)_data.SafeGet("MeasOffset");
            IIntParameter numOfBursts = (IIntParameter)_externalObj;		// the one that caused this change
            IIntParameter numOfContBursts = (IIntParameter)_data.SafeGet("NumOfContBursts");
            ITimeParameter burstInterval = (ITimeParameter)_data.SafeGet("BurstInterval");

            // if it's not possible to get at least one measurement
            double measCycleWithoutOffset = measCycleTime.MaxValue - measOffset.Value - Constants.MIN_MEAS_MARGIN;
            // The number of whole burst intervals that fit after the offset and the margin are
            // taken off the longest cycle.
            int burstNum = (int)(measCycleWithoutOffset / burstInterval.Value);
            if ((burstNum * numOfContBursts.Value) < numOfBursts.MaxValue)
            {
                // we'd like to give preference to continuous bursts.
                int trailingSlot = (int)((measCycleWithoutOffset - burstNum * burstInterval.Value) / Constants.SLOTTIME_SHORT);
                // Capacity is whole intervals times continuous bursts, plus the leftover slots up
                // to the continuous count. For example, 5 intervals x 2 continuous bursts + 3 slots
                // gives 12.
                int bottleneckMaxValue = burstNum * numOfContBursts.Value + (trailingSlot < numOfContBursts.Value ? trailingSlot : numOfContBursts.Value);

                // don't increase const parameter, i.e. burst num
                if (numOfBursts.Value > bottleneckMaxValue)
                    numOfBursts.Value = bottleneckMaxValue;
            }
            // The burst count is only ever lowered here, never raised.
            return;
        }
    }
}
