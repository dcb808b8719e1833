/*
 * Reacts to parameter changes in the analog demodulation measurement: unit changes for the AF
 * spectrum and demod waveform windows, marker edits, limit line display, diagnostic data sources,
 * simulation settings and the speaker. Unit handlers change the limits and value of the reference
 * level (and of the scale per division) by the factor 180/π. They then convert the Y of fixed
 * markers on the affected traces, and re-read every marker that isn't off through
 * UpdateMarkerYFromTrace. Two flags, _afSpecWndYUnitChanged and _demodWfmWndYUnitChanged, record
 * that a window was switched to degrees, and the switch back to radians is carried out only while
 * the flag is set. Marker handlers take _stateLock, find the marker from the sender with FindIndex
 * and refresh its Y when its mode allows. Limit handlers switch the _limitHandler slots and
 * rebuild their XY data, while diagnostic and simulation handlers copy settings into _macMeas.
 */
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GpsaEngine;
using BriroDor.Instrument.Shared;
using BriroDor.InternalSource;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.MAC;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Linq;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// ADemod Measurement for SA-VSA integration
    /// </summary>
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        /// <summary>
        /// Converts the AF spectrum window after its Y unit changes. For PM, the current and
        /// previous unit select one of four cases, each returning once it acts: radian to degree,
        /// degree to radian, dB to linear, or linear to dB; a change matching none does nothing.
        /// For other demod types, _isYScaleTypeChanged decides whether fixed markers move between
        /// linear and 20·log10 values.
        /// </summary>
        private void AfSpectrumTraceUnit_ValueChanged(Object sender, EventArgs e)
        {
            if (_demodType == DemodType.Pm)
            {
                // Read before the limits are changed, because the value is converted from the old
                // unit below.
                double refVal = (double)_referenceLevel3.Value;

                if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Degree || _afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbDeg)
                {
                    if (_afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Radian
                        || _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbRad)
                    {
                        // These bounds are the radian bounds 0.0001 and 10000 set further down,
                        // multiplied by 180/π; for example 0.0001 × 57.29578 = 0.005729578.
                        _referenceLevel3.MinValue = 0.005729577951308233;
                        _referenceLevel3.MaxValue = 572957.7951308233;
                        _referenceLevel3.FormatString = "{0:A4}";
                        _referenceLevel3.FormattedValueSuffix = "deg";

                        // The same 180/π factor is applied for both Degree and DbDeg, e.g. 1
                        // becomes 57.2958.
                        _referenceLevel3.Value = refVal * 180 / Math.PI;

                        // Each of the 12 markers gets its units reassigned, then a fixed AF
                        // spectrum marker with a non-NaN Y is converted, then any marker that
                        // isn't off is re-read from the trace, in that order.
                        for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                        {
                            AssignYUnits(markerIndex);

                            if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                            {
                                double tempVal = _markerY[markerIndex].Value;

                                if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.AfSpectrum
                                    && !double.IsNaN(tempVal))
                                {
                                    if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Degree
                                        && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbRad)
                                    {
                                        // DbRad to Degree: the 20·log10 is undone first, then
                                        // scaled; 0 dB rad gives 1 rad, which becomes 57.2958 deg.
                                        _markerY[markerIndex].Value = Math.Pow(10.0, (tempVal / 20.0)) * 180 / Math.PI;
                                    }

                                    if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Degree && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Radian)
                                    {
                                        // Radian to Degree is a plain scale, e.g. 0.5 rad becomes
                                        // 28.648 deg.
                                        _markerY[markerIndex].Value = tempVal * 180 / Math.PI;
                                    }

                                    if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbDeg
                                        && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbRad)
                                    {
                                        // DbRad to DbDeg is a constant shift of 20·log10(180/π) ≈
                                        // 35.16 dB, e.g. -10 becomes 25.16.
                                        _markerY[markerIndex].Value = tempVal + (Math.Log10(180 / Math.PI) * 20.0);
                                    }

                                    if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbDeg && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Radian)
                                    {
                                        // Radian to DbDeg: scaled first, then 20·log10; 1 rad
                                        // gives about 35.16.
                                        _markerY[markerIndex].Value = Math.Log10(tempVal * 180 / Math.PI) * 20.0;
                                    }
                                }
                            }

                            if (_markerMode[markerIndex].Value != MarkerMode.Off)
                            {
                                UpdateMarkerYFromTrace(markerIndex);
                            }
                        }

                        // Records that the window is now in degrees; the degree-to-radian case
                        // below acts only while this is set.
                        _afSpecWndYUnitChanged = true;
                        return;
                    }
                }

                if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Radian
                    || _afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbRad)
                {
                    if (_afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Degree
                        || _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbDeg)
                    {
                        // With the flag clear, a degree-to-radian change matches none of the later
                        // cases either, so the window is left as it is.
                        if (_afSpecWndYUnitChanged)
                        {
                            // Radian bounds for reference level 3, from which the degree bounds
                            // above are derived.
                            _referenceLevel3.MinValue = 0.0001;
                            _referenceLevel3.MaxValue = 10000.0;
                            _referenceLevel3.FormatString = "{0:A4}";
                            _referenceLevel3.FormattedValueSuffix = "rad";

                            // e.g. 57.2958 becomes 1.
                            _referenceLevel3.Value = refVal * Math.PI / 180;

                            for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                            {
                                AssignYUnits(markerIndex);

                                if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                                {
                                    double tempVal = _markerY[markerIndex].Value;

                                    if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.AfSpectrum
                                        && !double.IsNaN(tempVal))
                                    {
                                        if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Radian
                                            && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbDeg)
                                        {
                                            // DbDeg to Radian: 0 dB deg is 1 deg, which becomes
                                            // 0.017453 rad.
                                            _markerY[markerIndex].Value = Math.Pow(10.0, (tempVal / 20.0)) / 180 * Math.PI;
                                        }

                                        if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Radian
                                            && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Degree)
                                        {
                                            _markerY[markerIndex].Value = tempVal / 180 * Math.PI;
                                        }

                                        if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbRad
                                            && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbDeg)
                                        {
                                            // Subtracts the same ≈35.16 dB shift that the opposite
                                            // case adds.
                                            _markerY[markerIndex].Value = tempVal - (Math.Log10(180 / Math.PI) * 20.0);
                                        }

                                        if (_afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbRad && _afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Degree)
                                        {
                                            // Degree to DbRad: 57.2958 deg is 1 rad, giving 0 dB.
                                            _markerY[markerIndex].Value = Math.Log10(tempVal / 180 * Math.PI) * 20.0;
                                        }
                                    }
                                }

                                if (_markerMode[markerIndex].Value != MarkerMode.Off)
                                {
                                    UpdateMarkerYFromTrace(markerIndex);
                                }
                            }

                            _afSpecWndYUnitChanged = false;
                            return;
                        }
                    }
                }

                // Same angle unit, log to linear: fixed AF spectrum markers go from dB by
                // 10^(v/20), e.g. 20 becomes 10; the reference level is not touched in this case.
                if (((_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Radian) && (_afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbRad)) ||
                    ((_afSpectrumUnitPm.Value == AfSpectrumUnitPM.Degree) && (_afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.DbDeg)))
                {
                    for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                    {
                        AssignYUnits(markerIndex);

                        if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                        {
                            double tempVal = _markerY[markerIndex].Value;

                            if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.AfSpectrum && !double.IsNaN(tempVal))
                            {
                                _markerY[markerIndex].Value = Math.Pow(10.0, (tempVal / 20.0));
                            }
                        }

                        if (_markerMode[markerIndex].Value != MarkerMode.Off)
                        {
                            UpdateMarkerYFromTrace(markerIndex);
                        }
                    }

                    return;
                }

                // Same angle unit, linear to log: 20·log10(v), e.g. 10 becomes 20; per Math.Log10,
                // a Y of zero gives negative infinity and a negative Y gives NaN.
                if (((_afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbRad) && (_afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Radian)) ||
                    ((_afSpectrumUnitPm.Value == AfSpectrumUnitPM.DbDeg) && (_afSpectrumUnitPm.PreviousValue == AfSpectrumUnitPM.Degree)))
                {
                    for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                    {
                        AssignYUnits(markerIndex);

                        if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                        {
                            double tempVal = _markerY[markerIndex].Value;

                            if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.AfSpectrum && !double.IsNaN(tempVal))
                            {
                                _markerY[markerIndex].Value = Math.Log10(tempVal) * 20.0;
                            }
                        }

                        if (_markerMode[markerIndex].Value != MarkerMode.Off)
                        {
                            UpdateMarkerYFromTrace(markerIndex);
                        }
                    }

                    return;
                }
            }
            else
            {
                // The flag is set after fixed markers are converted to log values and cleared
                // after they are converted back, so it tells which form they currently hold.
                bool yScaleTypeChanged = _isYScaleTypeChanged;

                for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                {
                    AssignYUnits(markerIndex);

                    if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                    {
                        double tempVal = _markerY[markerIndex].Value;

                        if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.AfSpectrum && !double.IsNaN(tempVal))
                        {
                            // Conversion happens only when scale and flag disagree: log scale with
                            // the flag clear, or linear scale with it set; otherwise fixed markers
                            // keep their Y.
                            if (IsAfSpectrumTraceInLogScale())
                            {
                                if (!yScaleTypeChanged)
                                {
                                    if (_demodType == DemodType.Am)
                                    {
                                        double w = Math.Log10(tempVal) * 20.0;
                                        // For AM shown in dBc/Hz, the dB value is lowered by
                                        // AM_NOISE_OFFSET plus 10·log10 of the AF RBW; with an RBW
                                        // of 100 the second term is 20.
                                        double b = AM_NOISE_OFFSET + (10.0 * Math.Log10(_afRbw.Value));
                                        _markerY[markerIndex].Value = _afSpectrumUnitAm.Value.Equals(AfSpectrumUnitAM.DbcPerHz) ? w - b : w;
                                    }
                                    else
                                    {
                                        _markerY[markerIndex].Value = Math.Log10(tempVal) * 20.0;
                                    }
                                    // Set inside the marker loop; the state read before the loop
                                    // still governs every fixed marker in this pass.
                                    _isYScaleTypeChanged = true;
                                }
                            }
                            else
                            {
                                if (yScaleTypeChanged)
                                {
                                    if (_demodType == DemodType.Am)
                                    {
                                        double w = AM_NOISE_OFFSET + (10.0 * Math.Log10(_afRbw.Value));
                                        // Only a change from dBc/Hz to percent adds that offset
                                        // back before leaving dB; other AM unit pairs pass the
                                        // value unchanged.
                                        tempVal = _afSpectrumUnitAm.PreviousValue.Equals(AfSpectrumUnitAM.DbcPerHz) && _afSpectrumUnitAm.Value.Equals(AfSpectrumUnitAM.Percent) ? tempVal + w : tempVal;
                                    }

                                    // 10^(v/20), e.g. 40 becomes 100.
                                    _markerY[markerIndex].Value = Math.Pow(10.0, tempVal / 20.0);
                                    _isYScaleTypeChanged = false;
                                }
                            }
                        }
                    }

                    if (_markerMode[markerIndex].Value != MarkerMode.Off)
                    {
                        UpdateMarkerYFromTrace(markerIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the PM Y-axis unit onto the waveform unit and the AF spectrum unit, which the two
        /// unit handlers read. Degree gives Degree for the waveform and anything else Radian; with
        /// log scale Radian gives DbRad and anything else DbDeg, with linear scale Radian or
        /// Degree. Casting one branch to object makes each conditional's result type object.
        /// </summary>
        private void YAxisUnitPM_ValueChanged(Object sender, EventArgs e)
        {
            _demodWfmUnitPm.Value = (enumYAxisUnitPM)_yAxisUnitPM.Value == enumYAxisUnitPM.Degree ? (object)DemodWfmUnitPM.Degree : DemodWfmUnitPM.Radian;

            if (_yScaleType.Value == ScaleType.Log)
            {
                _afSpectrumUnitPm.Value = ((enumYAxisUnitPM)_yAxisUnitPM.Value).Equals(enumYAxisUnitPM.Radian) ? (object)AfSpectrumUnitPM.DbRad : AfSpectrumUnitPM.DbDeg;

            }
            else
            {
                _afSpectrumUnitPm.Value = ((enumYAxisUnitPM)_yAxisUnitPM.Value).Equals(enumYAxisUnitPM.Radian) ? (object)AfSpectrumUnitPM.Radian : AfSpectrumUnitPM.Degree;
            }
        }

        /// <summary>
        /// Applies a PM waveform unit change to reference level 2, scale per division 2 and fixed
        /// markers on the four demod traces. Switching to degrees always converts and sets
        /// _demodWfmWndYUnitChanged; any other value converts back only while that flag is set.
        /// </summary>
        private void DemodWfmTraceUnit_ValueChanged(Object sender, EventArgs e)
        {
            // Both values are read before their limits change, since they are converted from the
            // old unit.
            double refVal = (double)_referenceLevel2.Value;
            double divVal = (double)_scaleDiv2.Value;

            if (_demodWfmUnitPm.Value == DemodWfmUnitPM.Degree)
            {
                // ±10000 rad times 180/π; the scale bounds are 0.01 and 1000 rad converted the
                // same way, e.g. 0.01 × 57.29578 = 0.5729578.
                _referenceLevel2.MinValue = -572957.7951308233;
                _referenceLevel2.MaxValue = 572957.7951308233;
                _referenceLevel2.FormatString = "{0:A4}";
                _referenceLevel2.FormattedValueSuffix = "deg";

                _scaleDiv2.MinValue = 0.5729577951308232;
                _scaleDiv2.MaxValue = 57295.77951308232;
                _scaleDiv2.FormatString = "{0:A3}";
                _scaleDiv2.FormattedValueSuffix = "deg";

                _referenceLevel2.Value = refVal * 180 / Math.PI;
                _scaleDiv2.Value = divVal * 180 / Math.PI;

                for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                {
                    AssignYUnits(markerIndex);

                    if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                    {
                        double markerYval = _markerY[markerIndex].Value;

                        if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.Demod
                            || (MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.DemodAvg
                            || (MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.DemodMax
                            || (MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.DemodMin)
                        {
                            // A NaN Y is left as NaN rather than converted.
                            if (!double.IsNaN(markerYval))
                            {
                                // e.g. a fixed marker at 0.5 rad moves to 28.648 deg.
                                _markerY[markerIndex].Value = markerYval * 180 / Math.PI;
                            }
                        }
                    }

                    if (_markerMode[markerIndex].Value != MarkerMode.Off)
                    {
                        UpdateMarkerYFromTrace(markerIndex);
                    }
                }

                _demodWfmWndYUnitChanged = true;
            }
            else
            {
                // Converting back only after a recorded switch to degrees keeps values from being
                // divided by 180/π without a matching multiply.
                if (_demodWfmWndYUnitChanged)
                {
                    _referenceLevel2.MinValue = -10000.0;
                    _referenceLevel2.MaxValue = 10000.0;
                    _referenceLevel2.FormatString = "{0:A4}";
                    _referenceLevel2.FormattedValueSuffix = "rad";
                    _scaleDiv2.MinValue = 0.01;
                    _scaleDiv2.MaxValue = 1000.0;
                    _scaleDiv2.FormatString = "{0:A1}";
                    _scaleDiv2.FormattedValueSuffix = "rad";

                    _referenceLevel2.Value = refVal * Math.PI / 180;
                    _scaleDiv2.Value = divVal * Math.PI / 180;

                    for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                    {
                        AssignYUnits(markerIndex);

                        if (_markerMode[markerIndex].Value == MarkerMode.Fixed)
                        {
                            double markerYval = _markerY[markerIndex].Value;

                            if ((MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.Demod
                                || (MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.DemodAvg
                                || (MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.DemodMax
                                || (MarkerTrace)_markerTrace[markerIndex].Value == MarkerTrace.DemodMin)
                            {
                                if (!double.IsNaN(markerYval))
                                {
                                    // e.g. 90 deg becomes 1.5708 rad.
                                    _markerY[markerIndex].Value = markerYval / 180 * Math.PI;
                                }
                            }
                        }

                        if (_markerMode[markerIndex].Value != MarkerMode.Off)
                        {
                            UpdateMarkerYFromTrace(markerIndex);
                        }
                    }

                    _demodWfmWndYUnitChanged = false;
                }
            }
        }

        private void MarkerRef_ValueChanged(object sender, EventArgs e)
        {
            // Takes the same _stateLock as the other marker handlers, so their per-marker updates
            // run one at a time.
            lock (_stateLock)
            {
                // FindIndex maps the parameter that raised the event to its marker number, which
                // indexes every per-marker array used here.
                int markerIndex = _markerRef.FindIndex(sender);

                // The marker y-value is always corrected, even if it is ref or not.  It is harmless
                // and keeps the marker always in legal limits or legal tracking values.
                UpdateMarkerYFromTrace(markerIndex);
            }
        }

        private void MarkerMode_ValueChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                int markerIndex = _markerMode.FindIndex(sender);

                AssignYUnits(markerIndex);

                // Only Delta and Normal markers are re-read; a Fixed marker keeps its Y and an Off
                // marker is skipped.
                if (_markerMode[markerIndex].Value == MarkerMode.Delta || _markerMode[markerIndex].Value == MarkerMode.Normal)
                {
                    UpdateMarkerYFromTrace(markerIndex);
                }
            }
        }

        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                int markerIndex = _markerTrace.FindIndex(sender);

                AssignYUnits(markerIndex);

                // Every mode except Fixed, Off included, takes its Y from the newly chosen trace.
                if (_markerMode[markerIndex].Value != MarkerMode.Fixed)
                {
                    UpdateMarkerYFromTrace(markerIndex);
                }
            }
        }

        private void MarkerXAbsValueChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                int markerIndex = _markerXAbs.FindIndex(sender);

                // If the sender value is NaN, then this is a part of a simple turn off operation.
                if (!double.IsNaN(_markerXAbs[markerIndex].Value))
                {
                    // A moved fixed marker keeps its Y unless that Y is NaN, in which case it is
                    // read from the trace.
                    if (_markerMode[markerIndex].Value != MarkerMode.Fixed || double.IsNaN(_markerY[markerIndex].Value))
                    {
                        UpdateMarkerYFromTrace(markerIndex);
                    }
                }
            }
        }

        private void MarkerY_ValueChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                int markerIndex = _markerY.FindIndex(sender);

                int refIndex = -1;
                // When this marker is an active reference, the marker returned in refIndex is
                // refreshed instead of this one; -1 is only an initial value, since an out
                // argument is always assigned by the call.
                if (IsMarkerAnActiveReference(markerIndex, out refIndex))
                {
                    // ARE A REFERENCE
                    UpdateMarkerYFromTrace(refIndex);
                }
            }
        }

        private void SampleInterval_PostDemod_ValueChanged(Object sender, EventArgs e)
        {
            // Six limit slots are checked; each one that is on rebuilds from its XY data and then
            // signals the change, in that order, while slots that are off are left alone.
            for (int fileCount = 0; fileCount < 6; fileCount++)
            {
                if (_limitHandler[fileCount].On)
                {
                    _limitHandler[fileCount].BuildFromXY();
                    _limitHandler[fileCount].DataChanged();
                }
            }
        }

        private void LimitDisplay_ValueChanged(Object sender, EventArgs e)
        {
            var index = _limitDisplay.FindIndex(sender);
            bool on = _limitDisplay[index].Value;

            if (on)
            {
                double[] xList = (double[])_limitX[index].Value.ToArray();
                double[] limitUpper = (double[])_limitUpper[index].Value.ToArray();

                // Turning the display on needs both the X list and the upper list to be non-empty;
                // otherwise an error is posted, worded by presentation type, and the display is
                // set back.
                if (xList.Length == 0 || limitUpper.Length == 0)
                {
                    var messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                    if (ADemodUtils.IsWpfPresentation())
                    {
                        messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.IllegalParameterValue, "The input data length is 0.");
                    }
                    else
                    {
                        messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.IllegalParameterValue, "No limit recalled, the input data length is 0.");
                    }
                    // on is true on this path, so this writes false.
                    _limitDisplay[index].Value = (on == false);
                    return;
                }

                // SetLimitHandler switches the handler on, rebuilds its trace and writes true back
                // to this same display parameter.
                SetLimitHandler(index, true);
            }
            else
            {
                // Turning off only switches the handler off; its XY data stays as it was.
                _limitHandler[index].On = false;
            }
        }

        /// <summary>
        /// Rebuilds one limit slot's XY list from the stored X and upper lists and sets its Upper
        /// flag from the limit type.
        /// </summary>
        private void UpdateLimitTrace(int index)
        {
            bool upper = _limitType[index].Value == BriroDor.Types.LimitUpperLower.Upper;

            _limitHandler[index].Upper = upper;

            // Unvar the LimitXList and LimitUpperList for easier manipulation
            double[] xList = (double[])(_limitX[index].Value.ToArray());
            double[] limitUpperList = (double[])(_limitUpper[index].Value.ToArray());

            // Determine the length of the shorter of LimitXList and LimitUpperList.
            int length = xList.Length < limitUpperList.Length ? xList.Length : limitUpperList.Length;

            // Created with 1E9 for an upper limit and -1E9 otherwise, then filled pairwise; with 5
            // X values and 3 upper values only 3 pairs are added.
            XYList xyList = new XYList(upper ? 1E9 : -1E9);
            for (int i = 0; i < length; i++)
            {
                xyList.Add(new XYPair(xList[i], limitUpperList[i]));
            }

            _limitHandler[index].XY = xyList;
        }

        /// <summary>
        /// Sets handler state first, then its XY data, then the display parameter; calling with
        /// false still rebuilds the XY list.
        /// </summary>
        public void SetLimitHandler(int index, bool state)
        {
            _limitHandler[index].On = state;
            UpdateLimitTrace(index);

            // Set the display properly
            _limitDisplay[index].Value = state;
        }


        /// <summary>
        /// Returns the same handler instance that the methods here modify.
        /// </summary>
        public ADemodLimitHandler LimitHandler
        {
            get
            {
                return _limitHandler;
            }
        }

        /// <summary>
        /// Any touch of this setting forces auto attenuation on and restarts the measurement,
        /// passing true to AbortAndRestart, unlike the data source handler below.
        /// </summary>
        void optAttenMinClip_DataTouched(Object sender, EventArgs e)
        {
            _enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // e must be a DiagAcqEventArgs; any other type makes the as cast yield null and the
            // next line throw a NullReferenceException.
            DiagAcqEventArgs diagAcqEventArgs = e as DiagAcqEventArgs;

            _macMeas.DataSourceLocationType = diagAcqEventArgs.PhysicsSourceLocationType;
            _macMeas.DataSourceLocation = diagAcqEventArgs.PhysicsSourceLocation;
            _macMeas.DataSourceSimulationType = diagAcqEventArgs.SimulationType;

            // The IQ acquisition object may be null; when present it receives the same three
            // settings by variable name.
            if (_commonIqAcq != null)
            {
                _commonIqAcq.Variables["DataSourceLocation"].Value = diagAcqEventArgs.PhysicsSourceLocation;
                _commonIqAcq.Variables["DataSourceLocationType"].Value = diagAcqEventArgs.PhysicsSourceLocationType;
                _commonIqAcq.Variables["DataSourceSimulationType"].Value = diagAcqEventArgs.SimulationType;

            }

            // The restart comes after both targets hold the new source settings.
            AbortAndRestart();
        }

        /// <summary>
        /// Copies the simulate switch and decodes _simulateData by its decimal digits into signal
        /// type, phase offset and noise settings on _macMeas.
        /// </summary>
        public void OnSimulateParm_ValueChanged(object sender, EventArgs args)
        {
            _macMeas.Simulate = _simulateParm.Value;

            int value = _simulateData.Value;
            // The last two digits pick the signal: 0 gives baseband, 2 gives cable, and any other
            // value gives receiver.
            int simulationType = value % 100;
            if (simulationType == 0)
            {
                _macMeas.SimulationSignal = BriroDor.Common.AnalogDemod.SimulationType.Baseband;
            }
            else if (simulationType == 2)
            {
                _macMeas.SimulationSignal = BriroDor.Common.AnalogDemod.SimulationType.Cable;
            }
            else
            {
                _macMeas.SimulationSignal = BriroDor.Common.AnalogDemod.SimulationType.Receiver;
            }

            // An odd hundreds digit enables phase offset and an odd thousands digit enables noise;
            // e.g. 1102 gives cable with phase offset and noise, and 1000 gives baseband with
            // noise only.
            bool simulatePhaseOffset = (((value / 100) & 1) == 1);
            bool simulateNoise = (((value / 1000) & 1) == 1);

            _macMeas.SimulatePhaseOffset = simulatePhaseOffset;
            _macMeas.SimulateGroupDelayT = _simulateGroupDelayT.Value;
            _macMeas.SimulateNoise = simulateNoise;
        }

        public void OnDiagBebop_ValueChanged(object sender, EventArgs args)
        {
            // Passes the diagnostic file value straight to _macMeas.
            _macMeas.BebopFile = _diagBebop.Value;
        }

        public void OnDiagSpeed_ValueChanged(object sender, EventArgs args)
        {
            _macMeas.Profiling = _diagSpeed.Value;
        }

        public void OnDisableArbSample_ValueChanged(object sender, EventArgs args)
        {
            // Only stored here; nothing in this file reads _forceArbSampleOff.
            _forceArbSampleOff = _disableArbSample.Value;
        }

        protected void SpeakerOnOffChanged(object sender, EventArgs args)
        {
            // Speaker uses the VSA Listen function.

            if (_speaker.Value == true)
            {
                // AudioEnable mirrors the switch, and Execute below is called on every change,
                // whether on or off.
                _listen.AudioEnable = true;
            }
            else
            {
                _listen.AudioEnable = false;
            }

            _listen.Execute();
        }
    }
}
