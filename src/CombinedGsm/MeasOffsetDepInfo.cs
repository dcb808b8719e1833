using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Info Class for MeasOffset
    /// </summary>
    public class MeasOffsetDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Runs the same burst-capacity limit when MeasOffset changes, because a larger offset
        /// leaves less of the cycle for bursts.
        /// </summary>
        public MeasOffsetDepInfo(IDataDictionary data) :
            base(data.SafeGet<ITimeParameter>("MeasOffset"), data)
        {
        }

        // Reslove collision between MeasOffset and Meas Cycle Time. 
        override public void FirstChange()
        {
            ITimeParameter measCycleTime = (ITimeParameter)_data.SafeGet("MeasCycleTime");
            ITimeParameter measOffset = (ITimeParameter)_externalObj;		// the one that caused this change
            IIntParameter numOfBursts = (IIntParameter)_data.SafeGet("NumOfBursts");
            IIntParameter numOfContBursts = (IIntParameter)_data.SafeGet("NumOfContBursts");
            ITimeParameter burstInterval = (ITimeParameter)_data.SafeGet("BurstInterval");

            // if it's not possible to get at least one measurement at present value
            double measCycleWithoutOffset = measCycleTime.MaxValue - measOffset.Value - Constants.MIN_MEAS_MARGIN;
            // The offset that triggered the change is already included in measCycleWithoutOffset.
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
