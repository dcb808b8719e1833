/*
 * Keeps the InternalPreampWarning boolean true while the internal preamp is on for frequencies
 * below the preamp's lower limit, and raises or clears the matching PreampUnspec status bit. The
 * dependency framework runs Adjust when a parameter of a listed superior type changes. Adjust
 * refreshes the limit from the platform database. It then tests either the center frequency alone
 * (current-range view with the detector bar on) or each scan range. The static helpers touch the
 * warning and the status bit only on a real transition, so repeated Adjust calls post no duplicate
 * messages.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class
        RangeInternalPreampWarningDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Parameters owned by these types are what trigger Adjust, so a new input read in Adjust
        /// needs its type added here to be tracked.
        /// </summary>
        private static Type[] m_superiors = new Type[] {
            typeof (EMICenterFrequencyUIDepInfo), typeof (InternalPreampOnOffDepInfo), typeof (StartFreqDepInfo),
            typeof (ViewModeDepInfo), typeof (DetectorBarStateDepInfo), typeof (RangeIntPreampStateArrayDepInfo),
            typeof (RFPreselStateDepInfo), typeof (RangeStateArrayDepInfo), typeof (RangeStartFreqDepInfo),typeof(RangeStopFreqDepInfo)
        };

        private IFrequencyParameterArray m_startFreqArray;
        private IFrequencyParameterArray m_stopFreqArray;
        private IBooleanParameterArray m_preampModeArray;
        private IBooleanParameterArray m_rangeState;
        private IFrequencyParameter m_startFreq;
        private IBooleanParameter m_preampState;
        private IFrequencyParameter m_centerFreq;
        private IEnumParameter m_viewMode;
        private IBooleanParameter m_detectorBarOn;
        /// <summary>
        /// The limit and its formatted one-element message argument array are always updated as a
        /// pair, so the status message shows the limit used in the comparison.
        /// </summary>
        private double m_preampMinFreq;
        private object[] m_preampMinFreqObj;

        public RangeInternalPreampWarningDepInfo(IDataDictionary info, Application.IMeasurement meas)
            : base(info["InternalPreampWarning"], info, m_superiors, null)
        {
            m_startFreqArray = _data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_stopFreqArray = _data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_preampModeArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            m_rangeState = _data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            m_startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            m_preampState = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_centerFreq = info.SafeGet<IFrequencyParameter>("Center Frequency");
            m_viewMode = (IEnumParameter)info[NameStrings.ViewMode];
            m_detectorBarOn = (IBooleanParameter)info[NameStrings.DetecteorBarOn];
            // Computed here as well as in Adjust so the pair is valid before the first Adjust.
            m_preampMinFreq = GetPreampMinFreq(_data);
            m_preampMinFreqObj = GetPreampMinFreqObj(m_preampMinFreq);
        }
        public override void Adjust()
        {
            // Reread on every Adjust because the limit depends on EMIPreselectorState, which can
            // change after construction.
            m_preampMinFreq = GetPreampMinFreq(_data);
            m_preampMinFreqObj = GetPreampMinFreqObj(m_preampMinFreq);
            // When a preselector change started this pass, the warning is cleared first. If the
            // tests below still find a problem, they raise it again with a message showing the new
            // limit.
            if (_dependencyResolver.Instigator is FreqScanRFPreselectorDepInfo)
                ClearPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);

            // With only the global preamp and center frequency checked: e.g. limit 100 kHz, preamp
            // on and center 50 kHz sets the warning, while center 150 kHz clears it.
            if ((ViewMode)m_viewMode.Value == ViewMode.CurrentRange && m_detectorBarOn.Value)
            {
                if (m_preampState.Value && m_centerFreq.Value < m_preampMinFreq)
                {
                    SetPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
                }
                else
                {
                    ClearPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
                }
            }
            else
            {
                // The first range that is enabled, has its preamp on and starts below the limit
                // raises the warning and ends the method, provided the global start is below both
                // the limit and that range's stop. Each non-matching range clears the warning, and
                // an empty array leaves it in its previous state.
                for (int i = 0; i < m_preampModeArray.Size; i++)
                {
                    if (m_rangeState[i].Value && m_preampModeArray[i].Value && m_startFreqArray[i].Value < m_preampMinFreq &&
                        m_startFreq.Value < m_preampMinFreq && m_startFreq.Value < m_stopFreqArray[i].Value)
                    {
                        SetPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
                        return;
                    }
                    ClearPreampWarning((IBooleanParameter)_externalObj, m_preampMinFreqObj);
                }
            }
        }
        public static double GetPreampMinFreq(IDataDictionary info)
        {
            Hashtable PlatformDatabase = info.SafeGet<Hashtable>("PlatformDatabase");

            // The unboxing casts need both database entries stored as double; a missing key or an
            // entry of another type throws.
            if (((IBooleanParameter)info["EMIPreselectorState"]).Value)
                return (double)PlatformDatabase["RFPreampRFPreselMinFreq"];
            else
                return (double)PlatformDatabase["PreampMinFreq"];
        }
        public static object[] GetPreampMinFreqObj(double preampMinFreq)
        {
            // A temporary FrequencyParameter is used only for its FormattedValue, giving the limit
            // as text in the {0:A1}Hz format for the status message.
            IFrequencyParameter preampMinFreqObj = new FrequencyParameter() { Value = preampMinFreq, FormatString = "{0:A1}Hz" };
            return new object[] { preampMinFreqObj.FormattedValue };
        }
        public static void SetPreampWarning(IBooleanParameter state, object[] preampMinFreqObj)
        {
            // Acting only on a false-to-true change keeps SetStatusBit from being called again
            // while the warning is already on.
            if (!state.Value)
            {
                state.Value = true;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.SetStatusBit(StatusQuestionableIntegrityUncal.PreampUnspec, "", preampMinFreqObj);
            }
        }
        public static void ClearPreampWarning(IBooleanParameter state, object[] preampMinFreqObj)
        {
            // Likewise, ClearStatusBit runs only on a true-to-false change.
            if (state.Value)
            {
                state.Value = false;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.PreampUnspec, "", preampMinFreqObj);
            }
        }
    }
}
