using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Info Class for Number of Continuous Burst
    /// </summary>
    public class NumOfContBurstsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Raising the continuous burst count can widen the burst interval, which in turn can
        /// reduce the total burst count.
        /// </summary>
        public NumOfContBurstsDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("NumOfContBursts"), data)
        {

        }

        // Reslove collision between Num of Continuous Bursts and Meas Cycle Time. 
        override public void FirstChange()
        {
            ITimeParameter measCycleTime = (ITimeParameter)_data.SafeGet("MeasCycleTime");
            ITimeParameter measOffset = (ITimeParameter)_data.SafeGet("MeasOffset");
            IIntParameter numOfBursts = (IIntParameter)_data.SafeGet("NumOfBursts");
            IIntParameter numOfContBursts = (IIntParameter)_externalObj;		// the one that caused this change
            ITimeParameter burstInterval = (ITimeParameter)_data.SafeGet("BurstInterval");

            // set burst interval to max if necessary
            double burstIntervalForContBursts = Constants.SLOTTIME_SHORT * numOfContBursts.Value;
            if (burstInterval.Value < burstIntervalForContBursts)
            {
                // The new interval uses the exact SLOTTIME rather than the truncated value, so the
                // interval just holds the continuous burst count.
                burstInterval.Value = Constants.SLOTTIME * numOfContBursts.Value;
            }

            // if it's not possible to get at least one measurement
            double measCycleWithoutOffset = measCycleTime.MaxValue - measOffset.Value - Constants.MIN_MEAS_MARGIN;
            // This uses the interval as adjusted above, so it must come after that step.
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
