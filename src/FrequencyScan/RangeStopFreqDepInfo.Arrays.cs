/*
 * Keeps each range's stop frequency within limits and keeps enabled ranges from overlapping. On
 * first change, a range on input 2 has its stop clipped to the port-2 preselector limit with an
 * error message. Minimum span and neighbour checks then run. Adjust walks down from the static
 * AdjustIndex and pulls the stop of each lower enabled range down to the start of the nearest
 * enabled range above it.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeStopFreqArrayDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray m_rangeState;
        private IFrequencyParameterArray m_rangeStopFreq;
        private IEnumParameterArray m_rangeInput;
        private ISAResourceManager m_resources;
        private double _maxInput2Freq;
        private FreqScanMeasurement m_meas;
        private IFrequencyParameterArray m_rangeStartFreq;
        public static int AdjustIndex { get; set; }

        public RangeStopFreqArrayDepInfo(IDataDictionary info, IMeasurement meas)
            : base((IParameterArray)info[NameStrings.RangeStopFreq], info, _sup)
        {
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            _data = info;
            m_meas = (FreqScanMeasurement)meas;

            m_rangeState = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            m_rangeStartFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStopFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_rangeInput = _data.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);

            Hashtable htb = info.SafeGet<Hashtable>("PlatformDatabase");
            // The limit is read once here from the PlatformDatabase table and kept as a copy of
            // the double.
            _maxInput2Freq = (double)htb["RFPreselFreqRangePort2"];
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            string str = m_resources.GetMessage("EMIReceiver.FreqGreater1GHzUnavailable");
            if ((RFInput)m_rangeInput[indexThatChanged].Value == RFInput.Input2 &&
                        m_rangeStopFreq[indexThatChanged].Value > _maxInput2Freq)
            {
                // For example, an input 2 stop above the limit is set to exactly the limit before
                // the span checks run.
                m_rangeStopFreq[indexThatChanged].Value = _maxInput2Freq;
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(ScpiStatusNumber.SettingsConflict, str);
            }
            CheckSetMinSpan(indexThatChanged);
        }

        public override void Adjust()
        {
            // Does nothing unless some wrapper instigated this pass.
            if (Instigator == null)
                return;

            double startFreq = m_rangeStartFreq[AdjustIndex].Value;

            // For example, with ranges 1 and 2 on, range 2 starting at 50 MHz and range 1 stopping
            // at 60 MHz, range 1's stop becomes 50 MHz. A disabled range passes along the start of
            // the last enabled range above it.
            for (int i = AdjustIndex; i > 0; i--)
            {
                if (m_rangeState[i].Value)
                {
                    startFreq = m_rangeStartFreq[i].Value;
                }
                if (m_rangeState[i - 1].Value &&
                    startFreq < m_rangeStopFreq[i - 1].Value)
                {
                    m_rangeStopFreq[i - 1].Value = startFreq;
                    CheckSetMinSpan(i - 1);
                }
            }
        }

        /// <summary>
        /// Shared by ElementFirstChanged and Adjust. The minimum span is applied to every range,
        /// but the span-below and span-above checks run only for enabled ranges.
        /// </summary>
        public void CheckSetMinSpan(int indexThatChanged)
        {
            // Check set minimum span
            RangeUtilities.SetMinSpanIfNeeded(_data, indexThatChanged, typeof(RangeStopFreqArrayDepInfo).Name);

            // Check span below setting
            if (m_rangeState[indexThatChanged].Value)
            {
                RangeUtilities.CheckSpanBelowSetFreq(_data, indexThatChanged);
                RangeUtilities.CheckSpanAboveSetFreq(_data, indexThatChanged);
            }
        }
        /// <summary>
        /// The range state wrapper is the only superior listed here, and RangeStateArrayDepInfo
        /// names this class in its own base call.
        /// </summary>
        static Type[] _sup = new Type[] { typeof(RangeStateArrayDepInfo) };             
    }
}
