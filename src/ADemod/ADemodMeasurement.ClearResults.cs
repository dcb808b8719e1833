/*
 * Resets the measurement's result state. ClearResultsReference replaces each result trace with a
 * one-element list holding -999, choosing which extra traces to reset from the current
 * demodulation type. OnMacCompleted turns a completion event into a Completed measurement-control
 * event. ClearStatusBits lowers the settings-alert flag and clears three questionable-integrity
 * status bits.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Application;
using Agilent.TMFrameworkInternal.DataVisualization;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.MacUtilities;
using BriroDor.Dsp;
using Keysight.SAPhysics;

namespace BriroDor.Measurements.ADemod
{
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        /// <summary>
        /// The blocks below are independent ifs on _demodType, not an else chain. FM gets the
        /// common traces plus the raw-data and RF-envelope traces. AM gets the common traces plus
        /// the dBc/Hz spectrum and raw data. PM gets the common traces plus the degree traces and
        /// raw data. Stereo gets the common traces plus its twenty channel traces. Traces that
        /// belong to a type other than the current one keep whatever values they held before.
        /// </summary>
        private void ClearResultsReference()
        {
            // X-axis results are double lists and are reset for every demodulation type.
            _rfSpectrumX.Value = new SAListValue<double>(new double[] { -999 });
            _demodTraceX.Value = new SAListValue<double>(new double[] { -999 });
            _afSpectrumX.Value = new SAListValue<double>(new double[] { -999 });

            // Y-axis traces are float lists. These six are also reset for every demodulation type,
            // including current, average, max and min of the demod trace.
            _rfSpectrumY.Value = new SAListValue<float>(new float[] { -999 });
            _demodTraceY.Value = new SAListValue<float>(new float[] { -999 });
            _demodAvgTraceY.Value = new SAListValue<float>(new float[] { -999 });
            _demodMaxTraceY.Value = new SAListValue<float>(new float[] { -999 });
            _demodMinTraceY.Value = new SAListValue<float>(new float[] { -999 });
            _afSpectrumY.Value = new SAListValue<float>(new float[] { -999 });

            //only for AM
            if (_demodType == DemodType.AM)
            {
                // The dBc/Hz form of the AF spectrum is reset only when the type is AM.
                _afSpectrumYInDbcPerHz.Value = new SAListValue<float>(new float[] { -999 });
            }
            //only for PM
            if (_demodType == DemodType.PM)
            {
                // PM keeps degree-unit copies of the AF spectrum and of all four demod traces, so
                // each is reset alongside its base trace above.
                _afSpectrumYInDeg.Value = new SAListValue<float>(new float[] { -999 });
                _demodTraceYInDeg.Value = new SAListValue<float>(new float[] { -999 });
                _demodMaxTraceYInDeg.Value = new SAListValue<float>(new float[] { -999 });
                _demodMinTraceYInDeg.Value = new SAListValue<float>(new float[] { -999 });
                _demodAvgTraceYInDeg.Value = new SAListValue<float>(new float[] { -999 });
            }
            //only for Stereo
            if (_demodType == DemodType.Stereo)
            {
                // Stereo resets twenty traces: a spectrum plus current, max, min and average demod
                // traces for each of mono, stereo, L and R.
                _monoSpectrumY.Value = new SAListValue<float>(new float[] { -999 });
                _stereoSpectrumY.Value = new SAListValue<float>(new float[] { -999 });
                _lSpectrumY.Value = new SAListValue<float>(new float[] { -999 });
                _rSpectrumY.Value = new SAListValue<float>(new float[] { -999 });
                _monoDemodTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _monoDemodMaxTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _monoDemodMinTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _monoDemodAvgTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _stereoDemodTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _stereoDemodMaxTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _stereoDemodMinTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _stereoDemodAvgTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _lDemodTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _lDemodMaxTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _lDemodMinTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _lDemodAvgTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _rDemodTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _rDemodMaxTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _rDemodMinTraceY.Value = new SAListValue<float>(new float[] { -999 });
                _rDemodAvgTraceY.Value = new SAListValue<float>(new float[] { -999 });

            }
            //common for FM, AM, PM
            if (_demodType == DemodType.FM || _demodType == DemodType.AM || _demodType == DemodType.PM)
            {
                // Raw demod data is shared by FM, AM and PM, so Stereo leaves it untouched.
                _demodRawDataTrace.Value = new SAListValue<float>(new float[] { -999 });
            }
            //only for FM
            if (_demodType == DemodType.FM)
            {
                // The RF envelope trace is reset only when the type is FM.
                _rfEnvelopeTrace.Value = new SAListValue<float>(new float[] { -999 });
            }
        }

        /// <summary>
        /// Ignores sender and event data. Every completion signals the same Completed event.
        /// </summary>
        private void OnMacCompleted(Object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Completed);
        }

        private void ClearStatusBits()
        {
            // Clears the local flag and then the matching status bit. Only these three bits are
            // cleared; other status bits are left as they are.
            _settingsAlert = false;
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.InsufficientData);
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingModified);
        }
    }
}
