/*
 * Enforces rules when a range-table entry is first switched, and recounts the enabled ranges.
 * Turning a range on is undone if the table's total points exceed the trace point limit. A range
 * that starts at the platform's lowest frequency turns off every range below it. A range that
 * stops at the highest frequency for its input turns off every range above it. The changed index
 * is then stored in the static AdjustIndex of the start and stop frequency wrappers, and the stop
 * wrapper's Adjust reads it.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeStateArrayDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray m_rangeState;
        private IFrequencyParameterArray m_rangeStartFreq;
        private IFrequencyParameterArray m_rangeStopFreq;
        private IIntParameterArray m_rangePoints;
        private IEnumParameterArray m_rangeInput;
        private ISAResourceManagerFactory factory;
        private ISAResourceManager m_resources;
        private IMessageService msgService;
        private IIntParameter m_rangeNumStateOn;
        private FreqScanMeasurement m_meas;
        private Hashtable _platformDatabase;

        public RangeStateArrayDepInfo(IMeasurement meas, IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeState],
                    typeof(RangeStartFreqArrayDepInfo),
                    typeof(RangeStopFreqArrayDepInfo))
        {
            _data = meas.DataDictionary;
            m_meas = (FreqScanMeasurement)meas;
            m_rangeState = (IBooleanParameterArray)info[NameStrings.RangeState];
            m_rangeStartFreq = (IFrequencyParameterArray)info[NameStrings.RangeStartFreq];
            m_rangeStopFreq = (IFrequencyParameterArray)info[NameStrings.RangeStopFreq];
            m_rangePoints = (IIntParameterArray)info[NameStrings.RangeScanPoints];
            m_rangeNumStateOn = (IIntParameter)info[NameStrings.RangeNumberStateOn];
            m_rangeInput = (IEnumParameterArray)info[NameStrings.RangeInput];

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            msgService = InstrumentServiceProvider.GetService<IMessageService>();

            _platformDatabase = info.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (m_rangeState[indexThatChanged].Value)
            {
                if (RangeUtilities.GetScanTableTotalPoints(_data) > FreqScanMeasurement.MAX_TRACE_POINT)
                {
                    m_rangeState[indexThatChanged].Value = false;
                    // The message carries a one-based range number, so index 2 is reported as 3.
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                           m_resources.GetMessage("EMIReceiver.RangeOffAsExceedingPointsLimits", (indexThatChanged + 1).ToString()));
                }

                // The test is exact equality with the platform's FreqMin entry. A start frequency
                // slightly above it does not count as lowest.
                var isLowestFreq = m_rangeStartFreq[indexThatChanged].Value == (double)_platformDatabase["FreqMin"];

                // State is checked again because the points check may have just turned this range
                // off. In that case no neighbours are touched.
                if (isLowestFreq && m_rangeState[indexThatChanged].Value)
                {
                    // turn off all table entries below, because they are disjoint
                    for (int i = indexThatChanged; i > 0; i--)
                    {
                        // Walks down to index 0. For example, a change at index 3 turns off any
                        // enabled ranges at 2, 1 and 0.
                        if (m_rangeState[i - 1].Value)
                        {
                            m_rangeState[i - 1].Value = false;
                        }
                    }
                }

                // A range on input 2 takes the port-2 preselector limit as its top frequency. Any
                // other input uses FreqMax.
                var isHighestFrequency = (RFInput)m_rangeInput[indexThatChanged].Value == RFInput.Input2 ? (double)_platformDatabase["RFPreselFreqRangePort2"] : (double)_platformDatabase["FreqMax"];

                if (m_rangeState[indexThatChanged].Value && m_rangeStopFreq[indexThatChanged].Value == isHighestFrequency)
                {
                    // turn off all table entries above, because they are disjoint
                    for (int i = indexThatChanged; i < (int)RangeParameterStateFactory.numberOfRanges - 1; i++)
                    {
                        // The loop ends at numberOfRanges - 1, so i + 1 stays inside the table.
                        if (m_rangeState[i + 1].Value)
                        {
                            m_rangeState[i + 1].Value = false;
                        }
                    }
                }
            }

            int count = 0;

            // A fixed ten entries are counted on every call, including calls that only turned a
            // range off.
            for (int i = 0; i < 10; i++)
            {
                if (m_rangeState[i].Value)
                {
                    count++;
                }
            }
            m_rangeNumStateOn.Value = count;

            // The value is static, so it is shared by every instance of those wrappers. It holds
            // the last index changed here.
            RangeStartFreqArrayDepInfo.AdjustIndex = indexThatChanged;
            RangeStopFreqArrayDepInfo.AdjustIndex = indexThatChanged;
        }
    }
}
