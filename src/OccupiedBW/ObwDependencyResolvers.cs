using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Vsa;
using BriroDor.Vsa.HardwareExtensions;
using BriroDor.Types;
using BriroDor.GpsaEngine;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// This class computes/handles dependencies for ObwSpanAutoMan.
    /// </summary>
    internal class MsrObwSpanAutoManDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IMeasurement _theMeas;

        /// <summary>
        /// Resolved as a dependent of SpanDepInfo, so span changes reach this object.
        /// </summary>
        internal MsrObwSpanAutoManDepInfo(IMeasurement theMeas, IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("ObwSpanAutoMan"), dic, typeof(SpanDepInfo))
        {
            _theMeas = theMeas;
        }

        public override void FirstChange()
        {
            // A restart is needed only when automatic span is on, because only then does the span
            // come from the measurement.
            if (_data.SafeGet<IBooleanParameter>("ObwSpanAutoMan").Value)
                _theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    /// This class computes/handles dependencies for Span.
    /// </summary>
    internal class MsrObwSpanDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IMeasurement _theMeas;

        internal MsrObwSpanDepInfo(IMeasurement meas, IDataDictionary dic)
            : base(dic.SafeGet<IFrequencyParameter>("Span"), dic, typeof(MsrObwActualSpanDepInfo))
        {
            _theMeas = meas;
        }

        /// <summary>
        /// A user span change forces manual span, then restarts so the new span takes effect.
        /// </summary>
        public override void FirstChange()
        {
            _data.SafeGet<IBooleanParameter>("ObwSpanAutoMan").Value = false;
            _theMeas.AbortAndRestart();
        }

        public override void Adjust()
        {
            // Adjusts only when a change started the resolution; with no instigator nothing is
            // touched.
            if (_dependencyResolver.Instigator != null)
            {
                IFrequencyParameter span = _externalObj as IFrequencyParameter;
                IFrequencyParameter centerFreq = _data.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency");
                IFrequencyParameter crf = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
                Hashtable platformDB = _data.SafeGet<Hashtable>("PlatformDatabase");

                // If any required parameter is missing from the dictionary, the whole adjustment
                // is skipped.
                if (span != null && centerFreq != null && crf != null && platformDB != null)
                {
                    //If autosetting is on set the span parameter to the actual span that measurement returns and 
                    //then adjust the span.
                    if (_data.SafeGet<IBooleanParameter>("ObwSpanAutoMan").Value)
                    {
                        // In auto mode the measured actual span overwrites the span before the
                        // carrier frequency is checked against it.
                        span.Value = _data.SafeGet<IFrequencyParameter>("ObwActualSpan").Value;
                    }
                    // The carrier reference frequency is adjusted after the span is final, so its
                    // limits use that span.
                    FreqAdjUtilitiesMc.AdjustCarrierRefFreq(crf, centerFreq.Value, span, platformDB);
                }
            }
        }
    }

    /// <summary>
    /// This class computes/handles dependencies for ActualSpan.
    /// </summary>
    internal class MsrObwActualSpanDepInfo : global::Common.DR.DataObjDepInfo
    {
        internal MsrObwActualSpanDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IFrequencyParameter>("ObwActualSpan"))
        {
            // Raises touched events so dependents such as Span are told when the actual span
            // changes.
            base.ConnectDataTouchedEvent();
        }
    }


    class MsrObwCurrentRefFreqMinMaxDepInfo : CurrentCFMinMaxDepInfo
    {
        public MsrObwCurrentRefFreqMinMaxDepInfo(IDataDictionary dic)
            :
            base(dic)
        {}

        /// <summary>
        /// Recomputes carrier reference limits and default whenever the current center frequency
        /// range changes.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter carrierRefFreq = _dic.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
            IEnumParameter sigInpParam = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter prstsel = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable platformDB = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double defaultfreq = (double)platformDB["CFDefault"];
            double maxRange = (double)platformDB["FreqMax"];

            // Preselector Bypass should save a third since the hysteretic Bandpass filters 
            // in the A-channel front-end are also bypassed...
            if (sigInpParam.Value.Equals(SignalInput.RFIN) && prstsel.Value.Equals(RfInputPort.RfInputPort2))
            {
                defaultfreq = (double)platformDB["RFPreselPort2CFDef"];
                // For RF input on port 2 the clipped maximum is the range, so the span is capped
                // at it.
                maxRange = clipMax;
                if (span.Value > maxRange)
                    span.Value = maxRange;

                // Keeps the upper span edge inside the range. Example: clipMax 3 GHz and span 200
                // MHz give a ceiling of 2.9 GHz.
                if (carrierRefFreq.Value > clipMax - span.Value / 2)
                    carrierRefFreq.Value = clipMax - span.Value / 2;
            }

            //Different table is used for external mixer. So look for external mixer.
            if (sigInpParam.Value.Equals(SignalInput.EXTERNAL_MIXER))
            {
                // With an external mixer, the default and range come from the active database
                // hardware limits. Example: 50 and 75 GHz give a default of 62.5 GHz.
                double cfHwMin = (double)activeDB["ExmCfHwMin"];
                double cfHwMax = (double)activeDB["ExmCfHwMax"];
                defaultfreq = (cfHwMax + cfHwMin) / 2.0;
                maxRange = cfHwMax - cfHwMin;
            }

            //Give the CF 5Hz of bandwidth for error.  When you click on a widget, span
            //gets set to its default value before it does backspace.  The min/max change
            //because they are dependent on span.  For some reason it catches a max value
            //that is right on the edge which causes problems and makes the CF revert
            //back to its default value.
            clipMax -= 5;
            // Narrows each limit by 5 Hz so a value right on the edge is not rejected and reset to
            // its default.
            clipMin += 5;

            // The limits are set before the default, so the default is assigned against the
            // narrowed range.
            FreqAdjUtilities.SafeSetMinMaxValue(carrierRefFreq, clipMin, clipMax);
            carrierRefFreq.DefaultValue = defaultfreq;

        }
    }
}
