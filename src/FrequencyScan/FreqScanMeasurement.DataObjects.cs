/*
 * Sets up the frequency scan measurement's data. ConfigureDataObjects binds the measurement's
 * fields to named parameters in the data dictionary, configures averaging and SCPI access,
 * initializes the helper objects and wires events last. InitializeDefaultResultArray later reads
 * many of those fields, including the range arrays, the Y axis unit, the EMC standard and the scan
 * type. It does nothing until the measurement is prepared. Once prepared, it builds a linear x
 * axis from range 4, fills every trace with -1000, publishes both, and hands one-element per-range
 * arrays to the result trace holder before calling DecimateIfNeeded.
 */
#region Using directives

using System;
using RecallType = Keysight.SA.Data.SettingMeta.RecallType;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;

using BriroDor;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Device;
using BriroDor.FrameworkCore;
using BriroDor.FrameworkPresentation;
using BriroDor.GPSA;
using BriroDor.Graph;
using BriroDor.Measurements.Vsa;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.UI;
using BriroDor.Graph;
using BriroDor.Utils;
using BriroDor.Instrument.Shared.Utils;

using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;


using Agilent.SAPhysics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using BriroDor.Common;
using BriroDor.InstConfInterfaces;

using System.Collections.Concurrent;


#endregion

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This is the base program for the FrequencyScan Measurement.
    /// </summary>
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        #region Measurement Result Initialization

        /// <summary>
        /// Builds a placeholder result from range 4 only. The x axis is rangeStart + index × step
        /// over that range's scan points, and every trace holds the same constant. Each per-range
        /// array given to _resultTraceHolder has one element carrying range 4's settings. The
        /// method reads fields that ConfigureDataObjects assigns, so those lookups have to have
        /// happened first.
        /// </summary>
        private void InitializeDefaultResultArray()
        {
            // Before the measurement is prepared, nothing is resized, filled or published, and the
            // trace buffers and holder keep whatever they held.
            if (IsPrepared == false)
                return;

            // Each per-range array has exactly one slot because only range 4 is copied. count
            // indexes that slot and is 1 after the loop.
            int[] rangeNum = new int[1];
            double[] rangeStart = new double[1];
            double[] rangeStop = new double[1];
            int[] rangePoints = new int[1];
            // accPoints is never written, so it stays all zero. It gives the x loop its start
            // index and is handed to the holder unchanged as RangeAccPoints.
            int[] accPoints = new int[1];
            double[] rangeRBW = new double[1];
            double[] rangeRBWX = new double[1];
            double[] rangeStepSize = new double[1];
            double[] rangeMeasTime = new double[1];

            // Both trace buffers are sized to the point count of range 4 before the x axis is
            // built. The Y fill loop below and the x loop both write that many entries.
            int defaultRangePoints = _rangeScanPoints[4].Value;
            _traceXArraySeg.Resize(defaultRangePoints);
            _traceYArraySeg.Resize(defaultRangePoints);

            // The total point count published to the rest of the measurement is the point count
            // of range 4, matching the length of the x axis and the traces.
            _totalRangePoints.Value = defaultRangePoints;

            // count picks the slot in the one-element arrays. ii is the point index within range 4
            // and is declared here because the inner loop reuses it without declaring it.
            int count = 0, ii;

            // pointIndex is the write position in _traceXArraySeg and advances once per point. It
            // starts at 0 even though ii starts from accPoints[0], which is also 0 here.
            int pointIndex = 0;

            // These mode flags are copied from range 4's per-range mode parameters and passed to
            // the holder as RangeRBWMode, RangeMeasTimeMode and RangeStepSizeMode.
            bool[] rangeRBWMode = new bool[1];
            bool[] rangeMeasTimeMode = new bool[1];
            bool[] rangeStepSizeMode = new bool[1];
            double[] rangeAtten = new double[1];

            bool[] rangeAutoAtten = new bool[1];
            bool[] rangeAutoPreamp = new bool[1];
            bool[] rangeIntPreampState = new bool[1];
            // rangeScanPoints, rangeScanPointsMode, rangeScanTime and rangeScanTimeMode carry
            // range 4's scan settings into the holder.
            int[] rangeScanPoints = new int[1];
            bool[] rangeScanPointsMode = new bool[1];
            double[] rangeScanTime = new double[1];
            bool[] rangeScanTimeMode = new bool[1];
            // rangeScanInLogScale and rangeScanLogPercent become the holder's IsRangeInLogScan and
            // RangeLogPercentage near the end.
            bool[] rangeScanInLogScale = new bool[1];
            double[] rangeScanLogPercent = new double[1];

            // The loop body runs exactly once, with iRange = 4 and count = 0.
            for (int iRange = 4; iRange < 5; iRange++)
            {
                {
                    // The start index comes from accPoints[0], which is always 0 here because a
                    // freshly allocated int array is zero-filled. This loop writes
                    // _rangeScanPoints[4].Value entries into _traceXArraySeg. That array was
                    // resized to that same count above, so the index stays within it.
                    for (ii = accPoints[count]; ii < _rangeScanPoints[iRange].Value; ii++)
                    {
                        // Worked example: a start of 30 MHz, a step of 10 kHz and 5 scan points
                        // give 30.00, 30.01, 30.02, 30.03 and 30.04 MHz. The spacing here is
                        // always the fixed step; the log-proportional step mode is only recorded
                        // in rangeScanInLogScale below.
                        _traceXArraySeg[pointIndex] = _rangeStart[iRange].Value + ii * _rangeStepSize[iRange].Value;    // create x axis

                        pointIndex++;
                    }

                    // From here, range 4's settings are copied into slot count of the local
                    // arrays, which are assigned to the result trace holder after the loop.
                    rangeStart[count] = _rangeStart[iRange].Value;
                    rangeStop[count] = _rangeStop[iRange].Value;
                    rangePoints[count] = _rangeScanPoints[iRange].Value;
                    rangeRBW[count] = _rangeRbw[iRange].Value;
                    rangeRBWX[count] = _rangeRbwx[iRange].Value;
                    rangeStepSize[count] = _rangeStepSize[iRange].Value;
                    rangeMeasTime[count] = _rangeMeasTime[iRange].Value;

                    // Temp value not to break table setting.
                    rangeScanPoints[count]   = _rangeScanPoints[iRange].Value;
                    rangeScanPointsMode[count] = _rangeScanPointsMode[iRange].Value;
                    rangeScanTime[count]     = _rangeScanTime[iRange].Value;
                    rangeScanTimeMode[count] = _rangeScanTimeMode[iRange].Value; 

                    // Number of Range of T2AP = 5
                    rangeNum[count]          = 5;

                    rangeAtten[count]        = _rangeAtten[iRange].Value;
                    rangeAutoAtten[count]    = _rangeAutoAtten[iRange].Value;
                    rangeAutoPreamp[count]   = _rangeAutoPreamp[iRange].Value;
                    rangeIntPreampState[count] = _rangeIntPreampState[iRange].Value;

                    rangeRBWMode[count]      = _rangeRBWMode[iRange].Value;
                    rangeMeasTimeMode[count] = _rangeMeasTimeMode[iRange].Value;
                    rangeStepSizeMode[count] = _rangeStepSizeMode[iRange].Value;

                    // Range 4's auto step mode is cast to RangeAutoStepMode. LogProportional sets
                    // the log-scan flag to true, and any other mode sets it to false.
                    if((RangeAutoStepMode)_rangeAutoStepMode[iRange].Value == RangeAutoStepMode.LogProportional)
                    {
                        rangeScanInLogScale[count] = true;
                    }
                    else
                    {
                        rangeScanInLogScale[count] = false;
                    }

                    // The log percentage is copied whatever the step mode is, so the holder
                    // receives it even when the log-scan flag is false.
                    rangeScanLogPercent[count]  = _rangeLogPercent[iRange].Value;

                    // After this increment count is 1, which equals the length of each per-range
                    // array.
                    count++;
                }
            }

            // The x axis is published only after the loop has filled it.
            _traceX.Value = ListValueUtil.GetSAListValue(_traceXArraySeg);

            // Every Y point is set to -1000 before the buffer is copied, so all traces start from
            // the same constant value.
            for (int i = 0; i < defaultRangePoints; i++)
                _traceYArraySeg[i] = -1000f;

            // The filled Y buffer is copied into each of the TRACE_NUM segment arrays and
            // published as each spectrum trace value. Because every copy comes from this one
            // buffer, it has to be filled before this loop runs.
            for (int i = 0; i < TRACE_NUM; i++)
            {
                _traceYArraySeg.CopyTo(_traceSegmentArray[i]);
                _spectrumTraceArray[i].Value = ListValueUtil.GetSAListValue(_traceYArraySeg);
            }


            //--------PLEASE DO NOT MODIFY BELOW---------
            _resultTraceHolder.ScanType = ScanType.Swept;
            // The holder gets the local arrays themselves. Each array has one element that
            // describes range 4.
            _resultTraceHolder.RangeStartFreq = rangeStart;
            _resultTraceHolder.RangeStopFreq = rangeStop;
            _resultTraceHolder.RangePoints = rangePoints;
            // RangeAccPoints is the all-zero accPoints array, so range 4's accumulated start
            // offset is 0.
            _resultTraceHolder.RangeAccPoints = accPoints;
            _resultTraceHolder.RangeRBW = rangeRBW;
            _resultTraceHolder.RangeRBWX = rangeRBWX;
            _resultTraceHolder.RangeMeasTime = rangeMeasTime;
            _resultTraceHolder.RangeStepSize = rangeStepSize;
            _resultTraceHolder.RangeScanTime = rangeScanTime;
            _resultTraceHolder.RangeScanTimeMode = rangeScanTimeMode;
            _resultTraceHolder.RangeScanPointsMode = rangeScanPointsMode;
            _resultTraceHolder.RangeAtten = rangeAtten;
            _resultTraceHolder.RangeIntPreamp = rangeIntPreampState;
            _resultTraceHolder.RangePoints = rangeScanPoints;
            _resultTraceHolder.RangeNum = rangeNum;
            _resultTraceHolder.RangeRBWMode = rangeRBWMode;
            _resultTraceHolder.RangeMeasTimeMode = rangeMeasTimeMode;
            _resultTraceHolder.RangeStepSizeMode = rangeStepSizeMode;
            // TotalSweepTime comes from _macParam rather than from the range arrays. _macParam is
            // configured in ConfigureDataObjects through ConfigureMacDataObjects.
            _resultTraceHolder.TotalSweepTime = _macParam.TotalRangeTime;

            // EMI
            _resultTraceHolder.ScanType = (ScanType)_scanType.Value;
            // The holder's EMC standard comes from the current EMC standard and RBW filter
            // bandwidth enums, both of which ConfigureDataObjects looks up.
            _resultTraceHolder.EMCStandard = EmiUtilities.GetSigListEmcStd((EmcStandard)_emcStandard.Value, (RbwFilterBw)_rbwFiltBw.Value);
            // Whether antenna units apply is decided from the Y axis unit parameter.
            _resultTraceHolder.UseAntennaUnit = EmiUtilities.IsAntennaUnit(_yAxisUnit);
            // These two take the log-scan flag and the log percentage computed for range 4 in the
            // loop.
            _resultTraceHolder.IsRangeInLogScan = rangeScanInLogScale;
            _resultTraceHolder.RangeLogPercentage = rangeScanLogPercent;

            // DecimateIfNeeded is called last, after the x axis, every trace and the holder have
            // been set, so it sees the finished default data.
            DecimateIfNeeded();
        }

        #endregion
        #region
        /// <summary>
        /// Binds the measurement's fields to entries in the data dictionary, looked up by name
        /// through either constants or literal strings. It then prepares averaging, SCPI access and
        /// the helper objects. The order near the end matters: the marker, peak search and sweep
        /// control data objects are initialized after every lookup, and InitializeEvents runs last.
        /// </summary>
        private void ConfigureDataObjects()
        {
            // Averaging starts on, its default is also on, and it is saved and recalled with
            // instrument state. Both a SCPI command and a query are registered for it.
            _averageState.Value = true;
            _averageState.DefaultValue = true;
            _averageState.SaveRecallType = RecallType.Instrument;
            ScpiExtender.SetScpiCommand(_averageState);
            ScpiExtender.SetScpiQuery(_averageState);
            // The average count is limited to 1 through 999, and both its value and its default
            // start at 1.
            _averageNumber.MaxValue = 999;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = _averageNumber.Value = 1;
            _averageNumber.SaveRecallType = RecallType.Instrument;
            ScpiExtender.SetScpiCommand(_averageNumber);
            ScpiExtender.SetScpiQuery(_averageNumber);
            ScpiExtender.SetArrayScpiCommand(_spectrumTraceArray);
            ScpiExtender.SetArrayScpiQuery(_spectrumTraceArray, null, false);

            // These are instrument-wide amplitude, input, frequency, RBW and trace settings.
            // Several are read elsewhere, for example _yAxisUnit and _rbwFiltBw in
            // InitializeDefaultResultArray.
            _maxRefLevel = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.MaxReferenceLevel);
            _mamMaxRefLevel = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.MAMMaxReferenceLevel);
            _atten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _yAxisUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            _preampBand = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            _preampState = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            _refLevelOffset = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            _internalPreampWarning = _dataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
            _perMHzState = _dataDictionary.SafeGet<IBooleanParameter>("PerMHzState");
            _startFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Start Frequency");
            _stopFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Stop Frequency");
            _centFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _centerFreqUi = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
            _startFreqAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            _stopFreqAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            _rbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _rbwx = _dataDictionary.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            _rbwFiltBw = _dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            // _spectrumTraceArray and _traceX are the parameters into which
            // InitializeDefaultResultArray publishes the default traces and the x axis.
            _spectrumTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.SpectrumTraceArray);
            _traceX = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            _traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceStateArray);
            _traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            _traceTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>("Trace Type");
            _traceDetector = _dataDictionary.SafeGet<IEnumParameterArray<Detector>>("Detector");
            _setupOnly = _dataDictionary.SafeGet<IBooleanParameter>("SetupOnly");
            // _isT2Enabled is a bool read once from FpgaUtil, not a dictionary parameter. It keeps
            // the value it had when this method ran.
            _isT2Enabled = FpgaUtil.TimeDomainScanFpgaIsLoaded;
            _startFreqTraceIndex = _dataDictionary.SafeGet<IIntParameter>(NameStrings.StartFreqTraceIndex);
            _stopFreqTraceIndex = _dataDictionary.SafeGet<IIntParameter>(NameStrings.StopFreqTraceIndex);
            // The decimated spectrum and x axis come in max and min-max forms, together with the
            // index list and the group last index for the max form.
            _maxDecSpectrum = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.MaxDecimatedSpectrum);
            _maxDecTraceX = _dataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.MaxDecimatedTraceX);
            _maxDecTraceXIndex = _dataDictionary.SafeGet<SAListParameterArray<int>>(NameStrings.MaxDecimatedTraceXIndex);
            _maxDecTraceXGroupLastIndex = _dataDictionary.SafeGet<SAListParameter<int>>(NameStrings.MaxDecimatedTraceXGroupLastIndex);
            _minMaxDecSpectrum = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.MinMaxDecimatedSpectrum);
            _minMaxDecTraceX = _dataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.MinMaxDecimatedTraceX);
            _lisnType = _dataDictionary.SafeGet<IEnumParameter>("LISNType");
            _finalPeGro = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPEGRO);
            _finalPeFlo = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPEFLO);
            _finalPhaseN = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseN);
            _finalPhaseL1 = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL1);
            _finalPhaseL2 = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL2);
            _finalPhaseL3 = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL3);
            // These are the stop, pause and continuous-run flags and the sequence parameters read
            // by the scan, final measurement and remeasurement flows.
            _isScanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            _isFMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            _isRemeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            _scanSequence = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            _measRestartTriggeredByAlign = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasRestartTriggeredByAlign);
            _seqTriggerByStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByStart);
            _bargraphCont = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);
            _scanCont = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ScanCont);
            _isPauseTriggered = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsPauseTriggered);
            _traceSearchStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceSearchStateArray);
            _phNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            _scaleType = _dataDictionary.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);
            _rangeNumber = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumber);
            _rangeCounter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeCounter);

            // Time Domain Scan
            _scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);
            _tdsScanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TimeDomainScanType);
            _stepTimeControl = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            // InitializeDefaultResultArray writes _totalRangePoints with range 4's scan point
            // count.
            _totalRangePoints = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TotalRangePoints);
            _totalRangeTime = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.TotalRangeTime);
            _demodType = _dataDictionary.SafeGet<IEnumParameter>("DemodType");
            _rangeStart = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            _rangeStop = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            _rangeStepSize = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            _rangeState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            _rangeRbw = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            _rangeRbwx = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBWX);
            _rangeRBWMode = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);
            _rangeMeasTimeMode = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode);
            _rangeStepSizeMode = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            _rangeAtten = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            _rangeScanPoints = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            _rangeScanPointsMode = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            _rangeScanTime = _dataDictionary.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            _rangeScanTimeMode = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            _rangeAutoAtten = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            _rangeAutoPreamp = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);
            _rangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            _rangeLogPercent = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            // InitializeDefaultResultArray casts _rangeAutoStepMode values to RangeAutoStepMode to
            // decide whether a range scans in log scale.
            _rangeAutoStepMode = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            _rangeMeasTime = _dataDictionary.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            // These are the MAM frequency, detector, detector mapping, value, delta and limit
            // parameters, the phase and window settings, and the current MAM preamp band, preamp
            // state and attenuation. The last two lookups are array copies of the MAM attenuation
            // and preamp state.
            _mamFreq = _dataDictionary.SafeGet<IFrequencyParameter>("MAMFrequency");
            _mamDetType = _dataDictionary.SafeGet<IEnumParameterArray<DetectorMAM>>("MAMDetector");
            _mamDetMap = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.MAMDetectorMapping);
            _mamDetValue = _dataDictionary.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            _mamDetDelta = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta");
            _mamDetLLine = _dataDictionary.SafeGet<IIntParameterArray>("MAM Limit For Delta");
            _mamPhase = _dataDictionary.SafeGet<IEnumParameter>("MAM Phase");
            _mamPE = _dataDictionary.SafeGet<IEnumParameter>("MAM PE");
            _mamWindow = _dataDictionary.SafeGet<IBooleanParameter>("MAMWindow");
            _currMamPreampBand = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MAMIntPreampBand);
            _currMamPreampState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MAMIntPreampState);
            _currMamAtten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.MAMAttenuation);
            _currMamAttenArray = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.DiagMAMAttenuationArray);
            _currMamPreampStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DiagMAMIntPreampStateArray);

            // These are the marker type, trace and X value arrays, the recall flag, and the signal
            // list frequency, time, date and count parameters.
            _markerType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            _markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            _markerX = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            _recalling = _dataDictionary.SafeGet<IBooleanParameter>("Recall");
            _freqList = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            _unsortedSignalListTime = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Time");
            _unsortedSignalListDate = _dataDictionary.SafeGet<SAListParameter<int>>("Signal List Unsorted Date");
            _numberOfSignal = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            

            // The three normal detectors start as Logarithmic and the three MAM detectors as
            // Average. Both are plain arrays created here, not dictionary parameters.
            _detectors = new Detector[] { Detector.Logarithmic, Detector.Logarithmic, Detector.Logarithmic };
            _mamDetectors = new DetectorMAM[] { DetectorMAM.Average, DetectorMAM.Average, DetectorMAM.Average };
            // These are the meter measurement time, auto range, auto preamp and atten protection
            // settings, followed by the bargraph state, detector, update and power parameters.
            _measTime = _dataDictionary.SafeGet<ITimeParameter>(BriroDor.Names.MeasTime);
            _meterAutoRange = _dataDictionary.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRange);
            _meterAutoPreamp = _dataDictionary.SafeGet<IBooleanParameter>(BriroDor.Names.AutoPreamp);
            _meterMinAtten = _dataDictionary.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection);
            _bargraphState = _dataDictionary.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphState);
            _bargraphDet = _dataDictionary.SafeGet<IEnumParameterArray<Detector>>(BriroDor.Names.BargraphDetector);
            _bargraphUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphUpdate);
            _maxDetPower = _dataDictionary.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.MaxDetectorPower);
            _maxDetPowerFreq = _dataDictionary.SafeGet<IFrequencyParameterArray>(BriroDor.Names.MaxDetectorPowerFreq);
            _currDetPower = _dataDictionary.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.CurrDetectorPower);
            // _preselCenter is constructed here with this measurement as its argument, between the
            // bargraph lookups.
            _preselCenter = new PreselectorCenter(this);
            _emcStandard = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            _bargraphDetMapping = _dataDictionary.SafeGet<IIntParameterArray>(BriroDor.Names.BargraphDetectorMapping);
            // These are the reference oscillator, external reference frequency, RF input,
            // coupling, external gain, impedance and preselector settings.
            _refOscSrc = _dataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            _refFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            _rfSignalInput = _dataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            _inputCoupling = _dataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            _extGainPreamp = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            _extGainMS = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
            _extGainBTS = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            _extGainValueSelection = _dataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
            _impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            _rfPreselBandLock = _dataDictionary.SafeGet<IEnumParameter>("RF Presel Band Lock");
            _preselAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            // _markerDataHandler.Initialize runs here, before the limit adapter is built. Its
            // InitializeDataObjects call comes later, after all lookups.
            _markerDataHandler.Initialize();
            // The limit adapter receives the data dictionary, this measurement, the parent
            // application and the events manager.
            _limitAdapter = new FreqScanLimitAdapter(DataDictionary, this, _parentApp, EventsManager);

            _detectorBarOn = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            _detectorBarVisible = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            _viewMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewMode);
            // These are the UI-facing range settings: RBW, measurement time, attenuation, preamp,
            // step, scan points and scan time. Each is paired with its companion mode flag where
            // one exists.
            _uiResBW = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.UIResBW);
            _uiResBWMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UIResBWMode);
            _uiMeasTime = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.UIMeasTime);
            _uiMeasTimeMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UIMeasTimeMode);
            _uiAtten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UIAttenuation);
            _uiIntPreamp = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UIIntPreamp);
            _uiStepSize = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.UIStep);
            _uiStepSizeMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UIStepMode);
            _uiScanPoints = _dataDictionary.SafeGet<IIntParameter>(NameStrings.UIScanPoints);
            _uiScanPointsMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UIScanPointsMode);
            _uiScanTime = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.UIScanTime);
            _uiScanTimeMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UIScanTimeMode);
            // These are the diagnostic minimum scan attenuation, the block data transfer enum and
            // the antenna factor state.
            _scanAttenMin = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.DiagnosticScanAtten);
            _blockDataTrans = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ESUBlockDataTrans);
            _antennaFactorState = _dataDictionary.SafeGet<IEnumParameter>("AmpcorAntennaFactorState");

            // _macParam is configured against the same dictionary and this measurement.
            // InitializeDefaultResultArray later reads its TotalRangeTime.
            _macParam.ConfigureMacDataObjects(DataDictionary, this);



            // For remeas/playback
            _measReadFetch = new MeasReadFetch("FSCan", 4, false,
                UpdateMeasReadFetchData);

            // Setup Markers
            _markerDataHandler.InitializeDataObjects();
            // Peak search data objects, then sweep control data objects, are initialized after the
            // marker handler's, once every dictionary field above has been assigned.
            _peakSearchDataHandler.InitializeDataObjects();

            _sweepControlFactory.InitializeDataObjects();

            // The detector bar power arrays are fetched through base.DataDictionary instead of the
            // _dataDictionary field used above.
            _maxBarPower = base.DataDictionary.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.MaxDetectorBarPower);
            _currBarPower = base.DataDictionary.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.CurrDetectorBarPower);

            // InitializeEvents runs last, after every field above is assigned and every helper is
            // initialized.
            InitializeEvents();
        }
        #endregion
    }
}
