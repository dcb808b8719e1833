/*
 * Keeps list-sweep settings consistent. DetectorDepInfo turns the peak, RMS and average on/off
 * states into one combined list detector. ListSequenceDepInfo rewrites the list sequence as 1..N
 * while auto mode is on, and ListSequenceAutoDepInfo reports inconsistent lists when auto mode is
 * set. CurrentCFMinMaxDepInfo applies new clip limits to the tracking centre frequency and spreads
 * its new default over the frequency list. Each class passes its bound parameter, the dictionary
 * and a static array of other DepInfo types to the DataObjDepInfo base; DetectorDepInfo and
 * ListSequenceDepInfo name the classes of the parameters they read, and the other classes pass
 * empty arrays.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GPSA;
using BriroDor.Application;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ListSweep
{
    public class DetectorDepInfo : DataObjDepInfo
    {
        public DetectorDepInfo(IDataDictionary info)
            : base(info["LSDetectorType"], info, m_sups)
        {
            // Adjust writes the chosen detector through this cast of _externalObj, which the base
            // constructor received as info["LSDetectorType"].
            m_detector = (IListParameter)_externalObj;
            m_peakDetOn = (IBooleanParameter)info["RSPeakState"];
            m_rmsDetOn = (IBooleanParameter)info["RSRmsState"];
            m_avgDetOn = (IBooleanParameter)info["RSAvgState"];
        }

        /// <summary>
        /// The detector parameter holds a list, so the single chosen type is wrapped in a
        /// one-element array before it is stored.
        /// </summary>
        private void AssignDetector(LSDetectorType type)
        {
            m_detector.Value = new ListValue(new LSDetectorType[] { type });
        }

        /// <summary>
        /// Maps the three state flags to one detector: peak+RMS gives Prms, peak+average Pkav, peak
        /// alone Positive, RMS+average Davg, RMS alone RMS, average alone Vavg, and none Lavg. For
        /// example, peak off with RMS and average on selects Davg.
        /// </summary>
        public override void Adjust()
        {
            if (m_peakDetOn.Value)
            {
                if (m_rmsDetOn.Value)
                {
                    // With all three states on there is no combined detector. An error is posted
                    // if a message service exists, and the detector parameter keeps whatever value
                    // it had.
                    if (m_avgDetOn.Value)
                    {
                        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        if (messageService != null)
                        {
                            messageService.PostErrorMsg(ScpiStatusNumber.ScpiErrIllegalParameterValue, ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.DetectorConflictClipped));
                        }
                    }
                    else
                    {
                        AssignDetector(LSDetectorType.Prms);
                    }
                }
                else if (m_avgDetOn.Value)
                {
                    AssignDetector(LSDetectorType.Pkav);
                }
                else
                {
                    AssignDetector(LSDetectorType.Positive);
                }
            }
            else if (m_rmsDetOn.Value)
            {
                if (m_avgDetOn.Value)
                {
                    AssignDetector(LSDetectorType.Davg);
                }
                else
                {
                    AssignDetector(LSDetectorType.RMS);
                }
            }
            else if (m_avgDetOn.Value)
            {
                AssignDetector(LSDetectorType.Vavg);
            }
            else
            {
                AssignDetector(LSDetectorType.Lavg);
            }
        }

        private IListParameter m_detector;
        private IBooleanParameter m_peakDetOn;
        private IBooleanParameter m_rmsDetOn;
        private IBooleanParameter m_avgDetOn;

        /// <summary>
        /// This array is static, so it is initialised before any constructor runs and the base call
        /// receives it already filled. It names the classes bound to the three state parameters
        /// that Adjust reads.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(PeakDetectorDepInfo), typeof(RMSDetectorDepInfo), typeof(AvgDetectorDepInfo) };
    }

    /// <summary>
    /// Binds the peak state parameter with an empty type array. The RMS and average classes below
    /// do the same for their own states.
    /// </summary>
    public class PeakDetectorDepInfo : DataObjDepInfo
    {
        public PeakDetectorDepInfo(IDataDictionary info)
            : base(info["RSPeakState"], info, m_sups)
        {
        }
        private static Type[] m_sups = new Type[] { };
    }

    public class RMSDetectorDepInfo : DataObjDepInfo
    {
        public RMSDetectorDepInfo(IDataDictionary info)
            : base(info["RSRmsState"], info, m_sups)
        {
        }
        private static Type[] m_sups = new Type[] { };
    }

    public class AvgDetectorDepInfo : DataObjDepInfo
    {
        public AvgDetectorDepInfo(IDataDictionary info)
            : base(info["RSAvgState"], info, m_sups)
        {
        }
        private static Type[] m_sups = new Type[] { };
    }

    //^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^
    // ListSequenceDepInfo Below
    public class ListSequenceDepInfo : DataObjDepInfo
    {
        public ListSequenceDepInfo(IDataDictionary info)
            : base(info["ListSequence"], info, m_sups)
        {
            m_seq = (IListParameter)_externalObj;
            m_auto = _data.SafeGet<IBooleanParameter>("ListSeqAuto");
            m_listLength = _data.SafeGet<IIntParameter>("ListLength");
            // The buffer is sized from ListLength at construction. Adjust reallocates it when the
            // length has changed since then.
            m_seqVal = new double[m_listLength.Value];
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Turns ListSeqAuto off, so later Adjust calls leave the sequence as set instead of
        /// regenerating it.
        /// </summary>
        public override void FirstChange()
        {
            m_auto.Value = false;
        }

        /// <summary>
        /// Only in auto mode is the sequence rewritten, as 1-based positions: a ListLength of 4
        /// gives {1, 2, 3, 4}. In manual mode the sequence is left untouched.
        /// </summary>
        public override void Adjust()
        {
            if (m_auto.Value)
            {
                // Reallocation keeps the buffer length equal to ListLength. A length of 0 yields
                // an empty sequence.
                if (m_listLength.Value != m_seqVal.Length)
                {
                    m_seqVal = new double[m_listLength.Value];
                }
                for (int i = 0; i < m_seqVal.Length; ++i)
                {
                    m_seqVal[i] = i + 1;
                }
                m_seq.Value = new ListValue(m_seqVal);
            }
        }

        private IBooleanParameter m_auto;
        private IIntParameter m_listLength;
        private IListParameter m_seq;
        private double[] m_seqVal;

        /// <summary>
        /// Names the classes for the auto flag and the list length, the two inputs Adjust reads.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(ListSequenceAutoDepInfo), typeof(ListLengthDepInfo) };
    }

    public class ListSequenceAutoDepInfo : DataObjDepInfo
    {
        public ListSequenceAutoDepInfo(IDataDictionary info)
            : base(info["ListSeqAuto"], info, m_sups)
        {
            m_auto = _data.SafeGet<IBooleanParameter>("ListSeqAuto");
            m_consistentState = _data.SafeGet<IBooleanParameter>("ConsistentListState");
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// After the base handling runs, an inconsistent-lists error is posted when auto is on but
        /// ConsistentListState is false. It only posts the message, when a message service exists,
        /// and changes neither parameter.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            if (m_auto.Value)
            {
                if (!m_consistentState.Value)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    if (messageService != null)
                    {
                        messageService.PostErrorMsg(ResourceCatalog.files.GpsaError.GpsaError.InconsistentLists, "");
                    }
                }
            }
        }

        private IBooleanParameter m_auto;
        private IBooleanParameter m_consistentState;

        private static Type[] m_sups = new Type[] { };
    }

    public class ListLengthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds ListLength with an empty type array. ListSequenceDepInfo names this class and
        /// reads the same ListLength in its Adjust.
        /// </summary>
        public ListLengthDepInfo(IDataDictionary info)
            : base(info["ListLength"], info, m_sups)
        {
        }

        private static Type[] m_sups = new Type[] { };
    }
    // ListSequenceDepInfo Above
    //^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^


    //^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^
    // CurrentCFMinMaxDepInfo Below
    /// <summary>
    /// CurrentCFMinMaxDepInfo is a class which describes the dependency of clip of current CF 
    /// and FFO freq, and update them. It requires SAFrequencySetParameter enumerating states based on peer(InnerTracking) switching state
    /// and is an auxiliary object of InputTrackingCf([PB24-00250][TDD FDD]Wrong Default Frequency Offset in Tracking mode)
    /// the way to disable one freq parameter of SAFrequencySetParameter is to clip its min and max value to a single value(min=max)
    /// This objects subsrcribe some parameters, whose change can trigger the clip. Then it reload clip function for the target parameter.
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        /// <summary>
        /// Receives the new clip range for InputTrackingCf. Center Frequency is looked up with as
        /// and may be null, which is why it is checked before its default is used.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter CurrentCF = _dic.SafeGet<InputFreqSetParameter>("InputTrackingCf");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            IFrequencyParameter centerFreq = _dic["Center Frequency"] as IFrequencyParameter;

            CurrentCF.Refresh();
            // Both checks must hold: the input is RF Direct and the RF port is Full Distance.
            bool distEqualsRfInHybrid = inputPort.Value.Equals(SignalInput.RfDirect) && rfInputPort.Value.Equals(RfInputPort.FullDistance);
            // In that case a value above the new maximum is set to half of it, not clamped to it.
            // For example, clipMax 6 GHz gives 3 GHz. This happens before the new limits are
            // applied below.
            if (distEqualsRfInHybrid && CurrentCF.Value > clipMax)
            {
                CurrentCF.Value = clipMax / 2.0;
            }

            // On Baseband input, the RF entry's own limits are re-applied from its MinValue and
            // MaxValue. Its value is saved first and written back afterwards, so it ends with the
            // value it had before the limit update.
            if (inputPort.Value.Equals(SignalInput.Baseband))
            {
                IFrequencyParameter rfCF = CurrentCF.GetFreqParm(SignalInput.RfDirect);
                double tmpCenterFreq = rfCF.Value;
                FreqAdjUtilities.SafeSetMinMaxValue((IDoubleParameter)rfCF, rfCF.MinValue, rfCF.MaxValue);
                rfCF.Value = tmpCenterFreq;
            }
            // The new limits go on only after the halving and the baseband step, so both of those
            // ran against the old limits.
            FreqAdjUtilities.SafeSetMinMaxValue((IDoubleParameter)CurrentCF, clipMin, clipMax);

            //[PB24-00615] Set trkcf when arriving at a mode which RF input port can be changed.
            if (centerFreq != null)
            {
                // The default is copied from Center Frequency and then written to every point of
                // the frequency list, replacing any per-point frequencies.
                CurrentCF.DefaultValue = centerFreq.DefaultValue;
                UpdateFreqList(CurrentCF.DefaultValue);
            }
        }

        private void UpdateFreqList(double defaultValue)
        {
            IListParameter FreqList = _dic.SafeGet<IListParameter>("FreqList");
            IIntParameter ListLen = _dic.SafeGet<IIntParameter>("ListLength");
            // Builds ListLength copies of the default. For example, length 3 with a 1 GHz default
            // gives {1 GHz, 1 GHz, 1 GHz}, and length 0 gives an empty list.
            double[] freqList = new double[ListLen.Value];

            for (int i = 0; i < freqList.Length; ++i)
            {
                freqList[i] = defaultValue;
            }

            FreqList.Value = new ListValue(freqList);
        }
        //^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^
        // CurrentCFMinMaxDepInfo Above
    }
}
