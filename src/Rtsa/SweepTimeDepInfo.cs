/*
 * Sets the minimum and the value of the main sweep (acquisition) time from the active results, the
 * trigger source and the FFT width, then applies the time through the physics preview. A separate
 * unquantized time holds the requested value, so it survives physics rounding over repeated
 * adjustments. FirstChange handles a direct edit: it turns auto off and replaces the value with
 * the actual physics acquisition time. Adjust recomputes the minimum and applies the unquantized
 * time again, or the default when auto is on.
 */
using System.Collections;

using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics.RealTimeSA;
using BriroDor.Utils;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the sweep time dependency.
    /// </summary>
    class SweepTimeDepInfo : DataObjDepInfo
    {
        private ITimeParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAuto;
        private IEnumParameter m_triggerSource;
        private IFrequencyParameter m_fftWidth;
        /// <summary>
        /// The time last requested before physics rounding; Adjust passes this to
        /// SetTimeFromPreview instead of the stored value.
        /// </summary>
        private double m_unquantizedTime;

        private static string[] m_sups = { "RtsaViewMenuDepInfo",
                                    "FftWidthDepInfo",
                                    "SweepTimeAutoDepInfo",
                                    "TriggerSourceDepInfo",
                                    "RbwEnumDepInfo",
                                    "DensityResultState",
                                    "WpfSimpleViewSwitchDepInfo",
                                    "PvtResultState"};
        private Hashtable m_pdb;
        /// <summary>
        /// Advisory posted by Adjust when level trigger raises the minimum above the current sweep
        /// time.
        /// </summary>
        const string limitAcqTimeMsg = "Min Acq time is 200 usec when Level Trigger is ON";

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="dict"></param>
        public SweepTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Sweep Time"), dict, m_sups, "SweepTimeDepInfo")
        {
            m_sweepTime = (ITimeParameter)_externalObj;
            m_sweepTimeAuto = _data.SafeGet<IBooleanParameter>("Sweep Time Auto");
            m_triggerSource = _data.SafeGet<IEnumParameter>("TriggerSource");
            m_fftWidth = _data.SafeGet<IFrequencyParameter>("FftWidth");
            m_unquantizedTime = m_sweepTime.Value;
            m_pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            m_sweepTimeAuto.Value = false;
            // The requested value is saved before it is replaced with the physics value, so later
            // adjustments start from what was asked for.
            m_unquantizedTime = m_sweepTime.Value;

            //need to update the new sweep time with the value from physics 
            double newTime =  RtsaCommon.GetActualAcqTimeFromPhysics(_data, m_sweepTime.Value);
            // Only written when physics returns a different time.
            if(newTime != m_sweepTime.Value)
            {
                m_sweepTime.Value = newTime;
            }
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            double limitedSweepTime = 0.0;
            bool isUserView = ViewUtil.IsUserView();
            // Branch order matters: the density cases come first, so with density shown the
            // level-trigger branch and its advisory never run, even with a level trigger.
            // Histogram alone, or density without spectrogram, uses the Density minimum.
            if ((RtsaCommon.IsHistogramView(_data) && !isUserView) || 
                (isUserView && RtsaCommon.IsDensityResultOn(_data) && !RtsaCommon.IsSpectrogramResultOn(_data)))
            {
                limitedSweepTime = RtsaUtil.GetMinAcqTime(m_pdb, m_fftWidth.Value, ActiveResults.Density);
                m_sweepTime.MinValue = limitedSweepTime;
            }
            else if ((RtsaCommon.IsHistogramSpectrogramView(_data) && !isUserView) ||
                (isUserView && RtsaCommon.IsDensityResultOn(_data) && RtsaCommon.IsSpectrogramResultOn(_data)))
            {
                // Histogram with spectrogram, or density with spectrogram, needs the combined
                // Density | Clrw minimum.
                limitedSweepTime = RtsaUtil.GetMinAcqTime(m_pdb, m_fftWidth.Value, ActiveResults.Density | ActiveResults.Clrw);
                m_sweepTime.MinValue = limitedSweepTime;
            }
            else if (((TriggerSource)m_triggerSource.Value) == TriggerSource.Level)
            {
                // The check compares the current value with the new minimum before that minimum is
                // set.
                bool warning = (m_sweepTime.Value < RtsaUtil.GetMinAcqTime(m_pdb, m_fftWidth.Value, ActiveResults.LevelTrigger));
                limitedSweepTime = RtsaUtil.GetMinAcqTime(m_pdb, m_fftWidth.Value, ActiveResults.LevelTrigger);
                m_sweepTime.MinValue = limitedSweepTime;
                if (warning)
                {
                    BriroDor.InstInterfaces.IMessageService mesSvc = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                    mesSvc.PostAdvisoryMsg(limitAcqTimeMsg);
                }
            }
            else
            {
                // Every other case uses the plain spectrum minimum.
                limitedSweepTime = RtsaUtil.GetMinAcqTime(m_pdb, m_fftWidth.Value, ActiveResults.Spectrum);
                m_sweepTime.MinValue = limitedSweepTime;
            }

            // When the value sits at the minimum, or when no instigator is present, the
            // unquantized time is reset from the stored value; otherwise an earlier requested time
            // is kept and applied again.
            if (m_sweepTime.Value == m_sweepTime.MinValue || Instigator == null)
            {
                m_unquantizedTime = m_sweepTime.Value;
            }

            // Auto overrides the rest: the default becomes both the value and the unquantized
            // time.
            if (m_sweepTimeAuto.Value)
            {
                m_sweepTime.Value = m_sweepTime.DefaultValue;
                m_unquantizedTime = m_sweepTime.Value;
            }

            // Applied last, after MinValue is set, so the preview sees the new minimum.
            RtsaCommon.SetTimeFromPreview(_data, m_sweepTime, m_unquantizedTime);
             
        }

    }
}
