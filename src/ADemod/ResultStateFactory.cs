using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// DesignerCategory("") keeps the Windows Forms designer from opening this class as a
    /// designable component.
    /// </summary>
    [DesignerCategory("")]
    internal class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Actual sample intervals are results of the last acquisition, one taken before
        /// demodulation and one after it; they are reported, not chosen by the user.
        /// </summary>
        private ITimeParameter _actualSampleInterval_PreDemod;
        private ITimeParameter _actualSampleInterval_PostDemod;

        /// <summary>
        /// Actual sample counts before and after demodulation; zero means no acquisition has filled
        /// them yet.
        /// </summary>
        private IIntParameter _actualNumberOfSamples_PreDemod;
        private IIntParameter _actualNumberOfSamples_PostDemod;

        /// <summary>
        /// Raw trace buffers hold float samples; they start empty and are never saved or recalled.
        /// </summary>
        private SAListParameter<Single> _iqRawDataTrace;
        private SAListParameter<Single> _demodRawDataTrace;
        private SAListParameter<Single> _rfEnvelopeTrace;

        /// <summary>
        /// The data argument is not used here; measNode decides whether the RF envelope slot is
        /// created.
        /// </summary>
        public ResultStateFactory(IDataDictionary data, string measNode) : base("ResultStateFactory")
        {

            _actualSampleInterval_PreDemod = new TimeParameter();

            /*! Set Key  */
            _actualSampleInterval_PreDemod.Key = "PreDemodActualSampleInterval";
            // The A5 format shows five significant digits with an engineering prefix before the
            // seconds unit.
            _actualSampleInterval_PreDemod.FormatString = "{0:A5}s";
            _actualSampleInterval_PreDemod.DisplayName = "@";
            /* Doesn't matter what we set FormattedValue to, it will */
            /* be hosed the next time the value is set to anything */
            /* (default or otherwise) */
            _actualSampleInterval_PreDemod.FormattedValue = "0.0 s";
            /*! Set the maximum value  */
            _actualSampleInterval_PreDemod.MaxValue = (double)1e10f;
            /*! Set the minimum value  */
            _actualSampleInterval_PreDemod.MinValue = (double)0;
            /*! Set the default value  */
            _actualSampleInterval_PreDemod.DefaultValue = (double)0;
            /*! Set the initial value  */
            _actualSampleInterval_PreDemod.Value = (double)0;
            // These flags are combined as ints and cast back because the enum is used as a bit
            // set: saved with state and restored by both global and instrument-state recall.
            _actualSampleInterval_PreDemod.SaveRecallType =
                (SaveRecallType)((int)SaveRecallType.RecallGlobal
                                 | (int)SaveRecallType.RecallInstrumentState
                                 | (int)SaveRecallType.Save);

            // Same limits and save rules as the pre-demod interval, under its own key.
            _actualSampleInterval_PostDemod = new TimeParameter();

            /*! Set Key  */
            _actualSampleInterval_PostDemod.Key = "PostDemodActualSampleInterval";
            _actualSampleInterval_PostDemod.FormatString = "{0:A5}s";
            _actualSampleInterval_PostDemod.DisplayName = "@";
            /* Doesn't matter what we set FormattedValue to, it will */
            /* be hosed the next time the value is set to anything */
            /* (default or otherwise) */
            _actualSampleInterval_PostDemod.FormattedValue = "0.0 s";
            /*! Set the maximum value  */
            _actualSampleInterval_PostDemod.MaxValue = (double)1e10f;
            /*! Set the minimum value  */
            _actualSampleInterval_PostDemod.MinValue = (double)0;
            /*! Set the default value  */
            _actualSampleInterval_PostDemod.DefaultValue = (double)0;
            /*! Set the initial value  */
            _actualSampleInterval_PostDemod.Value = (double)0;
            _actualSampleInterval_PostDemod.SaveRecallType =
                (SaveRecallType)((int)SaveRecallType.RecallGlobal |
                                 (int)SaveRecallType.RecallInstrumentState |
                                 (int)SaveRecallType.Save);

            /* Set ACTUAL number of samples. */
            _actualNumberOfSamples_PreDemod = new IntParameter();

            /*! Set Key  */
            _actualNumberOfSamples_PreDemod.Key = "PreDemodActualNumberOfSamples";
            // No maximum is set, so any non-negative count is accepted.
            _actualNumberOfSamples_PreDemod.FormattedValueSuffix = " samples";
            /*! Set the minimum value  */
            _actualNumberOfSamples_PreDemod.MinValue = (int)0;
            /*! Set the initial value  */
            _actualNumberOfSamples_PreDemod.Value = _actualNumberOfSamples_PreDemod.DefaultValue = (int)0;
            _actualNumberOfSamples_PreDemod.SaveRecallType =
                (SaveRecallType)((int)SaveRecallType.RecallGlobal |
                                 (int)SaveRecallType.RecallInstrumentState |
                                 (int)SaveRecallType.Save);

            // Same settings as the pre-demod count, under its own key.
            _actualNumberOfSamples_PostDemod = new IntParameter();

            /* Set Key  */
            _actualNumberOfSamples_PostDemod.Key = "PostDemodActualNumberOfSamples";
            _actualNumberOfSamples_PostDemod.FormattedValueSuffix = " samples";
            /* Set the minimum value  */
            _actualNumberOfSamples_PostDemod.MinValue = (int)0;
            /* Set the initial value  */
            _actualNumberOfSamples_PostDemod.Value = _actualNumberOfSamples_PostDemod.DefaultValue = (int)0;
            _actualNumberOfSamples_PostDemod.SaveRecallType =
                (SaveRecallType)((int)SaveRecallType.RecallGlobal |
                                 (int)SaveRecallType.RecallInstrumentState |
                                 (int)SaveRecallType.Save);

            // IQ data for spectrogram/use in ASIC
            _iqRawDataTrace = new SAListParameter<Single>();
            // Raw traces are visible to the user but have no display name, no format provider and
            // an empty disabled message.
            _iqRawDataTrace.Key = "IqRawDataTrace";
            _iqRawDataTrace.CustomerVisible = true;
            _iqRawDataTrace.DisabledErrorMessage = "";
            _iqRawDataTrace.DisplayName = "";
            _iqRawDataTrace.FormatProvider = null;
            // SaveRecallType 0 sets no flags, so this trace is neither saved nor recalled.
            _iqRawDataTrace.SaveRecallType = 0;

            // Default Value
            _iqRawDataTrace.DefaultValue = new SAListValue<Single>(new Single[] { });

            // Demodulated data
            _demodRawDataTrace = new SAListParameter<Single>();
            // Demodulated samples follow the same rules as the IQ trace: empty default, never
            // saved.
            _demodRawDataTrace.Key = "DemodRawDataTrace";
            _demodRawDataTrace.CustomerVisible = true;
            _demodRawDataTrace.DisabledErrorMessage = "";
            _demodRawDataTrace.DisplayName = "";
            _demodRawDataTrace.FormatProvider = null;
            _demodRawDataTrace.SaveRecallType = 0;

            // Default Value
            _demodRawDataTrace.DefaultValue = new SAListValue<Single>(new Single[] { });

            // I/Q Envelope
            if (measNode == "FM")
            {
                // Only the FM node creates the RF envelope slot; for any other node the field
                // stays null.
                _rfEnvelopeTrace = new SAListParameter<Single>();
                _rfEnvelopeTrace.Key = "RfEnvelopeTrace";
                _rfEnvelopeTrace.CustomerVisible = true;
                _rfEnvelopeTrace.DisabledErrorMessage = "";
                _rfEnvelopeTrace.DisplayName = "";
                _rfEnvelopeTrace.FormatProvider = null;
                _rfEnvelopeTrace.SaveRecallType = 0;

                // Default Value
                _rfEnvelopeTrace.DefaultValue = new SAListValue<Single>(new Single[] { });
            }
        }

    }
}
