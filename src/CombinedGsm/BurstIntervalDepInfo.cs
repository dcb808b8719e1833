using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Info Class for Burst Interval
    /// </summary>
    public class BurstIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// A new burst interval may shrink both the continuous burst count and the total burst
        /// count.
        /// </summary>
        public BurstIntervalDepInfo(IDataDictionary data) :
            base(data.SafeGet<ITimeParameter>("BurstInterval"), data)
        {
        }

        // Reslove collision between Burst Interval and Meas Cycle Time. 
        override public void FirstChange()
        {
            ITimeParameter measCycleTime = (ITimeParameter)_data.SafeGet("MeasCycleTime");
            ITimeParameter measOffset = (ITimeParameter)_data.SafeGet("MeasOffset");
            IIntParameter numOfBursts = (IIntParameter)_data.SafeGet("NumOfBursts");
            IIntParameter numOfContBursts = (IIntParameter)_data.SafeGet("NumOfContBursts");
            ITimeParameter burstInterval = (ITimeParameter)_externalObj;		// the one that caused this change

            // if it's not possible to get another burst, set Cont Num to max
            int maxContBurstNum = (int)(burstInterval.Value / Constants.SLOTTIME_SHORT);
            if (numOfContBursts.Value > maxContBurstNum)
            {
                numOfContBursts.Value = maxContBurstNum;
            }

            // if it's not possible to get at least one measurement
            double measCycleWithoutOffset = measCycleTime.MaxValue - measOffset.Value - Constants.MIN_MEAS_MARGIN;
            // This check uses the continuous count that was already clamped above, so the two
            // steps must stay in this order.
            int burstNum = (int)(measCycleWithoutOffset / burstInterval.Value);
            if ((burstNum * numOfContBursts.Value) < numOfBursts.MaxValue)
            {
                // we'd like to give preference to continuous bursts.
                int trailingSlot = (int)((measCycleWithoutOffset - burstNum * burstInterval.Value) / Constants.SLOTTIME_SHORT);
                int bottleneckMaxValue = burstNum * numOfContBursts.Value + (trailingSlot < numOfContBursts.Value ? trailingSlot : numOfContBursts.Value);

                // don't increase const parameter, i.e. burst num
                if (numOfBursts.Value > bottleneckMaxValue)
                    numOfBursts.Value = bottleneckMaxValue;
            }
            return;
        }
    }
}
