using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Info Class for Measurement Cycle Time
    /// </summary>
    public class MeasCycleTimeDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// The four burst dependencies are listed as superiors so they are resolved before the
        /// cycle time.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
		    typeof(NumOfBurstsDepInfo),
			typeof(NumOfContBurstsDepInfo),
			typeof(MeasOffsetDepInfo),
			typeof(BurstIntervalDepInfo)
		};

        public MeasCycleTimeDepInfo(IDataDictionary data) :
           base(data.SafeGet<ITimeParameter>("MeasCycleTime"), data, m_superiors)
        {
        }

        // To resolve collision between number of bursts and measurement cycle time
        override public void FirstChange()
        {
            // Applies the edited cycle time: it is either raised to fit one burst, or the burst
            // count is reduced to fit the cycle.
            ITimeParameter measCycleTime_External = (ITimeParameter)_externalObj;		// the one that caused this change

            ITimeParameter measOffset = (ITimeParameter)_data.SafeGet("MeasOffset");
            IIntParameter numOfBursts = (IIntParameter)_data.SafeGet("NumOfBursts");
            IIntParameter numOfContBursts = (IIntParameter)_data.SafeGet("NumOfContBursts");
            ITimeParameter burstInterval = (ITimeParameter)_data.SafeGet("BurstInterval");

            // if it's not possible to get at least one measurement at present value, put an exact value
            double firstBurstTime = measOffset.Value + Constants.SLOTTIME;
            double oneBurstMinimum = firstBurstTime + Constants.MIN_MEAS_MARGIN;
            if (measCycleTime_External.Value < oneBurstMinimum)
            {
                // The cycle is too short for even one slot, so it is set to exactly offset + one
                // slot + margin, and both burst counts drop to 1.
                measCycleTime_External.Value = oneBurstMinimum;
                numOfBursts.Value = 1;
                numOfContBursts.Value = 1;
            }
            else
            {
                // if we rounded up, we may not have much free space for the new
                // measCycleTime before the last bin.  Solve the problem by reducing
                // numOfBursts.
                int maxBurstNum = (int)((measCycleTime_External.Value - measOffset.Value) / burstInterval.Value);
                if ((maxBurstNum * numOfContBursts.Value) < numOfBursts.MaxValue)
                {
                    // we'd like to give preference to continuous bursts.
                    int trailingSlot = (int)((measCycleTime_External.Value - measOffset.Value - maxBurstNum * burstInterval.Value) / Constants.SLOTTIME_SHORT);
                    int bottleneckMaxValue = maxBurstNum * numOfContBursts.Value + (trailingSlot < numOfContBursts.Value ? trailingSlot : numOfContBursts.Value);

                    // don't increase const parameter, i.e. burst num
                    if (numOfBursts.Value > bottleneckMaxValue)
                        numOfBursts.Value = bottleneckMaxValue;
                }
            }
        }

        /// <summary>
        /// Grows the cycle time to cover the last burst. It does nothing when no instigator started
        /// the resolve.
        /// </summary>
        override public void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            ITimeParameter measCycleTime = (ITimeParameter)_externalObj;		// the one that caused this change
            // lastBurstEnd must be calculated like the hardware.  If it's closer to the next burst after
            // rounding up to a bin boundary we will get a hardware collision even if this function 
            // says we're within bounds
            ITimeParameter measOffset = (ITimeParameter)_data.SafeGet("MeasOffset");
            IIntParameter numOfBursts = (IIntParameter)_data.SafeGet("NumOfBursts");
            IIntParameter numOfContBursts = (IIntParameter)_data.SafeGet("NumOfContBursts");
            ITimeParameter burstInterval = (ITimeParameter)_data.SafeGet("BurstInterval");

            // The end of the last burst. For example, with 5 bursts and 2 continuous: offset + 2
            // intervals + 1 slot.
            double lastBurstEnd = measOffset.Value + burstInterval.Value * ((numOfBursts.Value - 1) / numOfContBursts.Value) + Constants.SLOTTIME * (1 + (numOfBursts.Value - 1) % numOfContBursts.Value);

            // if it's not possible to get at least one measurement at present value, put an exact value
            double cycleMinValue = lastBurstEnd + Constants.MIN_MEAS_MARGIN;
            if (measCycleTime.Value < cycleMinValue)
                measCycleTime.Value = cycleMinValue;
        }


    }
}
