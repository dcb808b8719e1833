using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xsa.Measurement.Core;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Agilent.Common.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Holds no data of its own between measurements except the averaging accumulators, the peak
    /// index and the owned copies. Everything else is read from the measurement object or written
    /// into the shared data dictionary.
    /// </summary>
    public class ResultsGenerator
    {
        // Members for consumption or when generating result traces
        private BriroDor.MAC.ComplexSpectrum _MacMeas = null;
        /// <summary>
        /// Shared dictionary from which all parameters are fetched by name in Initialize and, for a
        /// few, on demand in Go and the SCPI getters.
        /// </summary>
        private IDataDictionary _data = null;
        /// <summary>
        /// Go writes the current spectrum into element 0 and the averaged spectrum into element 1,
        /// so the array must hold at least two holders whose ResultTrace is not null.
        /// </summary>
        private SpecDeltaTraceHolder[] _ResultTraceHolders = null;
        private IMeasurementStatusBitsManager _statusBitsManager;
        /// <summary>
        /// Times the standard part of Go; it is started at the top of Go and stopped just before
        /// the magnitude and phase delta step runs.
        /// </summary>
        private CodeTimer.CodeSectionTimer _stdGoDuration = new CodeTimer.CodeSectionTimer("SPEC UI Std Results", BriroDor.MAC.ComplexSpectrum.DebugSwitch);
        private MagPhsDeltaResultsGenerator _mpResultsGenerator = null;
        /// <summary>
        /// Read once from the measurement configuration; when true, every Go call also checks the
        /// "FastCaptureActivated" dictionary flag.
        /// </summary>
        private bool _FastCaptureSupported = false;
        /// <summary>
        /// Carries the single average-state subscription made in Initialize; the handler only fires
        /// between PrepareResources (ConnectEvents) and ReleaseResources (DisconnectEvents).
        /// </summary>
        private EventConnectionManager _eventConnectionManager = new EventConnectionManager(false, false);

        // Members now are consumed in other measurement places or serve communications with other modules
        private IFrequencyParameter _CenterFrequency;
        /// <summary>
        /// Written by Go from the measurement object and used with the center frequency to derive
        /// start frequency and spacing.
        /// </summary>
        private IFrequencyParameter _Used_Span;
        /// <summary>
        /// Index into the current log spectrum where FindPeakIndex found the maximum; set by Go,
        /// reset to 0 by FillWithInvalidValues and read by both SCPI getters.
        /// </summary>
        private int _FftPeakIndex;
        /// <summary>
        /// Holds the log value at _FftPeakIndex, or -999 after FillWithInvalidValues.
        /// </summary>
        private IAmplitudeParameter _FftPeak;
        /// <summary>
        /// Cast to AverageStateFactory.AverageType in Go and DoAveraging to choose which trace is
        /// averaged and how.
        /// </summary>
        private IEnumParameter _AverageType;
        private IExpRepeatParameter _averageMode;
        private IBooleanParameter _averageState;
        private IIntParameter _averageNumber;
        /// <summary>
        /// Count of averages so far; values below 2 make DoAveraging start a fresh average, and
        /// SetYAutoScale keeps autoscaling on.
        /// </summary>
        private IIntParameter _averageCounter;
        private IDoubleParameter _StartFreq;
        private IDoubleParameter _DeltaFreq;
        private IDoubleParameter _DeltaTime;
        private ITimeParameter _UsedCaptureTime;
        private IIntParameter _ActualAcqPoints;
        private IAmplitudeParameter _MaxCurFftPwr;
        private IAmplitudeParameter _MaxCurIQPwr;
        private IDoubleParameter _WindowZeropadRatio;
        private IDoubleParameter _ENBW;
        private IEnumParameter _IFGain;
        private IBooleanParameter _IFGainHw;
        private IAmplitudeParameter _ClippingLevel;
        private IAmplitudeParameter _DbFs;
        private IBooleanParameter _DbFsState;
        private IRelativeAmplitudeParameter _ExtGainPreamp;
        private IRelativeAmplitudeParameter _ExtGainMS;
        private IRelativeAmplitudeParameter _ExtGainBTS;
        private IEnumParameter _ExtGainValueSelection;
        /// <summary>
        /// Averaging accumulators: they keep their contents across Go calls so each new trace is
        /// folded into the running result, and they are refilled whenever average state changes.
        /// </summary>
        private SingleArray _AveragedFftTrace_MagSqr;
        private SingleArray _AveragedFftTrace_dBm;
        private SingleArray _AveragedFftTrace_Volts;
        private SingleArray _AveragedIQTrace;
        /// <summary>
        /// These four are not copies but references to arrays owned by the measurement object,
        /// chosen in Go by average type. Filling them in FillWithInvalidValues therefore writes
        /// into the measurement object's arrays, and they stay null until a Go call with averaging
        /// on assigns them.
        /// </summary>
        private SingleArray _FftTraceMagSqrSingle;
        private SingleArray _FftTracedBmSingle;
        private SingleArray _FftTraceVoltsSingle;
        private SingleArray _IQTraceMagSqrSingle;
        /// <summary>
        /// Owned copies filled by GenerateDoubleArrayCopies, so readers see the last completed
        /// result even after the measurement object's arrays change.
        /// </summary>
        private SingleArray _IQdataMagSqrLog_Single;
        private SingleArray _IQdataVolts_Single;
        private SingleArray _IDataVolts_Copy;
        private SingleArray _QDataVolts_Copy;
        private SingleArray _FftData_MagSqr_Single;
        private SingleArray _FftData_MagSqrLog_Single;
        private SingleArray _WindowData_Single;
        private SingleArray _Phase_Rad_Single;
        /// <summary>
        /// Dictionary entry "SPEC_SpectrumTrace"; after Go it wraps trace holder 0's array, and
        /// after FillWithInvalidValues it may wrap the measurement object's log spectrum instead.
        /// </summary>
        private NativeSingleListParameter _FftData_MagSqrLog;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;
        private IIntParameter _SpectrumTraceLength;
        private IIntParameter _AvgSpectrumTraceLength;
        private IIntParameter _ITraceLength;
        private IIntParameter _QTraceLength;
        private ITimeParameter _TriggerErrorOffset;
        private IBooleanParameter _DoYAutoScale_Spec;
        private IBooleanParameter _DoYAutoScale_IQ;

        #region Properties
        /// <summary>
        /// Builds a new eleven-value array on every read; see GetScpiIndex1Result for the order.
        /// </summary>
        public double[] ScpiIndex1Results
        {
            get{ return GetScpiIndex1Result();}
        }
        /// <summary>
        /// Builds a new thirteen-value array on every read; see GetScpiIndex13Result for the order.
        /// </summary>
        public double[] ScpiIndex13Results
        {
            get { return GetScpiIndex13Result(); }
        }
        /// <summary>
        /// In each pair below, the property without the _Single suffix returns this class's owned
        /// copy, while the _Single property returns the measurement object's live array. The copy
        /// only changes when Go or FillWithInvalidValues runs.
        /// </summary>
        public SingleArray IQdataMagSqrLog
        {
            get{ return _IQdataMagSqrLog_Single;}
        }
        public SingleArray IQdataMagSqrLog_Single
        {
            get { return _MacMeas.IQ_Data_MagSqrLog; }
        }
        public SingleArray IQdataVolts
        {
            get{ return _IQdataVolts_Single;}
        }
        public SingleArray IQdataVolts_Single
        {
            get { return _MacMeas.IQ_Data_Volts; }
        }
        public SingleArray FftData_MagSqr
        {
            get { return _FftData_MagSqr_Single; }
        }
        public SingleArray FftData_MagSqr_Single
        {
            get { return _MacMeas.FftData_MagSqr; }
        }
        public SingleArray FftData_MagSqrLog
        {
            get { return _FftData_MagSqrLog_Single; }
        }
        public SingleArray FftData_MagSqrLog_Single
        {
            get { return _MacMeas.FftData_MagSqrLog; }
        }
        public SingleArray WindowData
        {
            get { return _WindowData_Single; }
        }
        public SingleArray WindowData_Single
        {
            get { return _MacMeas.WindowData; }
        }
        public SingleArray Phase_Rad
        {
            get { return _Phase_Rad_Single; }
        }
        public SingleArray Phase_Rad_Single
        {
            get { return _MacMeas.Phase_Rad; }
        }
        /// <summary>
        /// Averaged arrays stay at their allocated size of 1 until a Go call with averaging on
        /// resizes them.
        /// </summary>
        public SingleArray AveragedIQTrace
        {
            get { return _AveragedIQTrace; }
        }
        public SingleArray AveragedFftTrace_MagSqr
        {
            get { return _AveragedFftTrace_MagSqr; }
        }
        public SingleArray AveragedFftTrace_dBm
        {
            get { return _AveragedFftTrace_dBm; }
        }
        public int FftPeakIndex
        {
            get { return _FftPeakIndex; }
        }
        public IAmplitudeParameter FftPeak
        {
            get{return _FftPeak;}
        }
        /// <summary>
        /// Looked up from the dictionary on every read, so it follows the current trigger source
        /// rather than the one in use at the last Go.
        /// </summary>
        public double TriggerDelay
        {
            get { return GetTriggerDelay(); }
        }
        /// <summary>
        /// Reads the dictionary value written by Go, or -999 after FillWithInvalidValues.
        /// </summary>
        public double MaxFftPwr
        {
            get { return _MaxCurFftPwr.Value; }
        }
        // Magnitude & phase delta results
        public bool MagPhsDeltaResultsAvailable { get { return _mpResultsGenerator.MagPhsDeltaResultsAvailable; } }
        /// <summary>
        /// These pass straight through to the magnitude and phase delta generator, which owns the
        /// arrays.
        /// </summary>
        public SingleArray IQDeltaDbTrace { get { return _mpResultsGenerator.IQDeltaDbTrace; } }
        public SingleArray IQRelativePhaseTrace { get { return _mpResultsGenerator.IQRelativePhaseTrace; } }
        public SingleArray AvgIQDeltaDbTrace { get { return _mpResultsGenerator.AvgIQDeltaDbTrace; } }
        public SingleArray AvgIQRelativePhaseTrace { get { return _mpResultsGenerator.AvgIQRelativePhaseTrace; } }
        #endregion

        /// <summary>
        /// Parameters are looked up before the delta generator is created; neither step allocates
        /// trace memory, which waits for PrepareResources.
        /// </summary>
        public ResultsGenerator(BriroDor.MAC.ComplexSpectrum macMeas, IDataDictionary data, SpecDeltaTraceHolder[] resultTraceHolders, IMeasurementStatusBitsManager statusBitsMgr, IMeasConfig measConfig)
        {
            // The measurement object, dictionary and holder array are kept by reference, so later
            // changes made by their owners are seen here.
            _MacMeas = macMeas;
            _data = data;
            _ResultTraceHolders = resultTraceHolders;
            _statusBitsManager = statusBitsMgr;
            // Only the capability is cached; whether fast capture is active is read anew each Go.
            _FastCaptureSupported = measConfig.SupportFastCapture;
            Initialize();
            _mpResultsGenerator = new MagPhsDeltaResultsGenerator(_MacMeas, _data);
        }
        
        /// <summary>
        /// Resolves every parameter by name once so that Go does not repeat the lookups.
        /// </summary>
        private void Initialize()
        {
            _FftData_MagSqrLog = _data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            _AvgSpectrumTrace = _data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
            _ITrace = _data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
            _QTrace = _data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
            _SpectrumTraceLength = _data.SafeGet<IIntParameter>("SPEC_SpectrumTraceLength");
            _AvgSpectrumTraceLength = _data.SafeGet<IIntParameter>("SPEC_AvgSpectrumTraceLength");
            _ITraceLength = _data.SafeGet<IIntParameter>("SPEC_ITraceLength");
            _QTraceLength = _data.SafeGet<IIntParameter>("SPEC_QTraceLength");
            
            _CenterFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _Used_Span = _data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
            _FftPeak = _data.SafeGet<IAmplitudeParameter>("SPEC_FftPeak");
            _StartFreq = _data.SafeGet<IDoubleParameter>("SPEC_StartFreq");
            _DeltaFreq = _data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaFreq");
            _DeltaTime = _data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaTime");
            _UsedCaptureTime = _data.SafeGet<ITimeParameter>("SPEC_Used_SweepTime");
            _ActualAcqPoints = _data.SafeGet<IIntParameter>("SPEC_ActualAcqPoints");
            _MaxCurFftPwr = _data.SafeGet<IAmplitudeParameter>("SPEC_MaxCurrentFftPwr");
            _MaxCurIQPwr = _data.SafeGet<IAmplitudeParameter>("SPEC_MaxCurrentIQPwr");
            _WindowZeropadRatio = _data.SafeGet<IDoubleParameter>("SPEC_Used_WindowZeropadRatio");
            _ENBW = _data.SafeGet<IDoubleParameter>("SPEC_Used_ENBW");
            _IFGain = _data.SafeGet<IEnumParameter>("SPEC_IFGainState");
            _IFGainHw = _data.SafeGet<IBooleanParameter>("SPEC_IFGainHW");
            _ClippingLevel = _data.SafeGet<IAmplitudeParameter>("ClippingLevel");
            _DbFs = _data.SafeGet<IAmplitudeParameter>("dBFs");
            _DbFsState = _data.SafeGet<IBooleanParameter>("dBFsState");
            _DoYAutoScale_Spec = _data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_Spec");
            _DoYAutoScale_IQ = _data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_IQ");

            _AverageType = _data.SafeGet<IEnumParameter>("Average Type");
            _averageMode = _data.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageNumber = _data.SafeGet<IIntParameter>("Average Number");
            _averageState = _data.SafeGet<IBooleanParameter>("Average State");
            _averageCounter = _data.SafeGet<IIntParameter>("Average Counter");

            // These four use the indexer with "as", so an entry of another type yields null
            // instead of a cast exception.
            _ExtGainPreamp = _data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            _ExtGainMS = _data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            _ExtGainBTS = _data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            _ExtGainValueSelection = _data["ExternalGainValueSelection"] as IEnumParameter;

            _TriggerErrorOffset = _data.SafeGet<ITimeParameter>("SPEC_TriggerErrorOffset");

            // Registers the handler but does not connect it; ConnectEvents in PrepareResources
            // does that.
            _eventConnectionManager.Add(_averageState, OnAverageState_ValueChanged);
        }
        public void PrepareResources()
        {
            // Each array is allocated with length 1 and resized later by Go to the real point
            // counts.
            _FftTraceVoltsSingle = ArrayUtil.Allocate(_FftTraceVoltsSingle, 1);
            _AveragedFftTrace_MagSqr = ArrayUtil.Allocate(_AveragedFftTrace_MagSqr, 1);
            _AveragedFftTrace_dBm = ArrayUtil.Allocate(_AveragedFftTrace_dBm, 1);
            _AveragedFftTrace_Volts = ArrayUtil.Allocate(_AveragedFftTrace_Volts, 1);
            _AveragedIQTrace = ArrayUtil.Allocate(_AveragedIQTrace, 1);
            _IQdataMagSqrLog_Single = ArrayUtil.Allocate(_IQdataMagSqrLog_Single, 1);
            _IQdataVolts_Single = ArrayUtil.Allocate(_IQdataVolts_Single, 1);
            _IDataVolts_Copy = ArrayUtil.Allocate(_IDataVolts_Copy, 1);
            _QDataVolts_Copy = ArrayUtil.Allocate(_QDataVolts_Copy, 1);
            _FftData_MagSqr_Single = ArrayUtil.Allocate(_FftData_MagSqr_Single, 1);
            _FftData_MagSqrLog_Single = ArrayUtil.Allocate(_FftData_MagSqrLog_Single, 1);
            _WindowData_Single = ArrayUtil.Allocate(_WindowData_Single, 1);
            _Phase_Rad_Single = ArrayUtil.Allocate(_Phase_Rad_Single, 1);

            // Lengths start at 0 so readers see no spectrum data until Go publishes a trace.
            _AvgSpectrumTraceLength.Value = 0;
            _SpectrumTraceLength.Value = 0;
            _mpResultsGenerator.PrepareResources();

            // Connected last because the handler fills the averaged arrays allocated above; firing
            // earlier would reach null arrays.
            _eventConnectionManager.ConnectEvents();
        }
        public void ReleaseResources()
        {
            // Disconnected first so that an average-state change cannot reach the arrays while
            // they are being released.
            _eventConnectionManager.DisconnectEvents();

            ArrayUtil.Release(ref _FftTraceVoltsSingle);
            ArrayUtil.Release(ref _AveragedFftTrace_MagSqr);
            ArrayUtil.Release(ref _AveragedFftTrace_dBm);
            ArrayUtil.Release(ref _AveragedFftTrace_Volts);
            ArrayUtil.Release(ref _AveragedIQTrace);
            ArrayUtil.Release(ref _IQdataMagSqrLog_Single);
            ArrayUtil.Release(ref _IQdataVolts_Single);
            ArrayUtil.Release(ref _IDataVolts_Copy);
            ArrayUtil.Release(ref _QDataVolts_Copy);
            ArrayUtil.Release(ref _FftData_MagSqr_Single);
            ArrayUtil.Release(ref _FftData_MagSqrLog_Single);
            ArrayUtil.Release(ref _WindowData_Single);
            ArrayUtil.Release(ref _Phase_Rad_Single);

            // Lengths are republished from whatever the dictionary trace values hold at this
            // point.
            _SpectrumTraceLength.Value = _FftData_MagSqrLog.Value.Length;
            _AvgSpectrumTraceLength.Value = _AvgSpectrumTrace.Value.Length;
            _ITraceLength.Value = _ITrace.Value.Length;
            _QTraceLength.Value = _QTrace.Value.Length;
        }

        // This function calculates the graph values
        public void Go()
        {
            // Runs once per acquisition and exits early at several points: fast capture active, no
            // IQ data, zero points, or an empty log spectrum. Each exit keeps the earlier trace
            // results.
            _stdGoDuration.Start();

            // In fast capture mode the results from the previous slow acquisition stay published
            // unchanged.
            if (_FastCaptureSupported)
            {
                IBooleanParameter _fastCaptureActivated = _data.SafeGet<IBooleanParameter>("FastCaptureActivated");
                if (_fastCaptureActivated.Value == true)
                {// If we are in fast capture mode, just exit the function instead of continue running the code below. Use the same results from slow acquisition.
                    return;
                }
            }

            // These five values are written before the data checks, so they update even when the
            // acquisition returned no samples.
            _DeltaTime.Value = _MacMeas.SampleInterval;
            _UsedCaptureTime.Value = _MacMeas.ActualAcqTime;
            _ClippingLevel.Value = _MacMeas.ClippingLevel;
            _DbFs.Value = _MacMeas.DbFS;
            _TriggerErrorOffset.Value = _MacMeas.TriggerInterpolatorTime;

            // A null log IQ array means the measurement object produced nothing; nothing further
            // is published.
            if (_MacMeas.IQ_Data_MagSqrLog == null)
            {
                return;
            }

            // The log IQ array has one value per sample, so its length is the acquired sample
            // count.
            int i_points = _MacMeas.IQ_Data_MagSqrLog.Length;
            _ActualAcqPoints.Value = i_points;
            // Number of spectrum points actually in use; it drives the trace holders' point counts
            // and the frequency spacing.
            int spectru_points = _MacMeas.FftDataUsed;

            _Used_Span.Value = _MacMeas.Used_Span;
            _data.SafeGet<IFrequencyParameter>("SPEC_Used_CenterFrequency").Value = _MacMeas.CenterFrequency;
            _data.SafeGet<Keysight.SA.Data.IEnumParameter>("Used_AverageType").Value = (AverageStateFactory.AverageType)(object)_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Average Type").Value;

            // Guards the spacing division and the per-point work below against empty acquisitions.
            if (i_points == 0 || spectru_points == 0)
            {
                return;
            }

            // Frequency axis, for example center 1 GHz with span 10 MHz and 1001 points gives
            // start 995 MHz and spacing 10e6 / 1000 = 10 kHz.
            double xStart = _CenterFrequency.Value - _Used_Span.Value / 2.0;
            double xDelta = _Used_Span.Value / (spectru_points - 1);

            _DeltaFreq.Value = xDelta;
            _StartFreq.Value = xStart;
            _WindowZeropadRatio.Value = _MacMeas.WindowZeroPadRatio;
            _ENBW.Value = _MacMeas.ENBW;
            _MaxCurFftPwr.Value = _MacMeas.MaxFftPwr;
            _MaxCurIQPwr.Value = _MacMeas.MaxIQPwr;

            // With no spectrum values there is no peak to find, so the traces are left as they
            // were.
            if (_MacMeas.FftData_MagSqrLog.Length == 0)
            {
                return;
            }
            
            // The peak index is also used by the SCPI getters to pick delta values at the same
            // bin.
            _FftPeakIndex = FindPeakIndex(_MacMeas.FftData_MagSqrLog);
            _FftPeak.Value = _MacMeas.FftData_MagSqrLog[_FftPeakIndex];

            // With averaging on, the source for the spectrum average is chosen by type. Log
            // averages the dB trace, while Rms, Scalar, Maximum and Minimum start from the linear
            // squared-magnitude trace.
            if (_averageState.Value)
            {
                switch ((AverageStateFactory.AverageType)_AverageType.Value)
                {
                    case AverageStateFactory.AverageType.Log:
                        _FftTracedBmSingle = _MacMeas.FftData_MagSqrLog;
                        break;
                    case AverageStateFactory.AverageType.Rms:
                        _FftTraceMagSqrSingle = _MacMeas.FftData_MagSqr;
                        break;
                    case AverageStateFactory.AverageType.Scalar:
                        _FftTraceMagSqrSingle = _MacMeas.FftData_MagSqr;
                        break;
                    case AverageStateFactory.AverageType.Maximum:
                    case AverageStateFactory.AverageType.Minimum:
                        _FftTraceMagSqrSingle = _MacMeas.FftData_MagSqr;
                        break;
                }

                // The IQ source is always the linear squared magnitude here, though DoAveraging's
                // Log and Maximum/Minimum cases read other IQ arrays directly.
                _IQTraceMagSqrSingle = _MacMeas.IQ_Data_MagSqr;

                // Sized to the sample count before DoAveraging, which copies or averages exactly
                // this many values.
                _AveragedIQTrace.Resize(i_points);

                DoAveraging(xDelta, xStart, spectru_points);

                // Holder 1 receives the averaged dBm spectrum with the same frequency axis as
                // holder 0.
                _ResultTraceHolders[1].ResultTrace.Resize(_AveragedFftTrace_dBm.Length);
                NativeArray.CopyTo(_AveragedFftTrace_dBm, _ResultTraceHolders[1].ResultTrace);
                _ResultTraceHolders[1].StartFrequency = _CenterFrequency.Value - _Used_Span.Value / 2.0;
                _ResultTraceHolders[1].Span = _Used_Span.Value;
                _ResultTraceHolders[1].CenterFreq = _CenterFrequency.Value;
                _ResultTraceHolders[1].NumberOfPoints = spectru_points;
                _ResultTraceHolders[1].ValidNumberOfPoints = spectru_points;
            }
            else
            {
                // With averaging off, holder 1 is emptied so no stale averaged trace is shown.
                _ResultTraceHolders[1].ResultTrace.Resize(0);
                _ResultTraceHolders[1].NumberOfPoints = 0;
                _ResultTraceHolders[1].ValidNumberOfPoints = 0;
            }

            UpdateIQTraces();

            // Holder 0 receives a copy of the current log spectrum; the array is resized to the
            // source length while the point counts come from the points-in-use count.
            _ResultTraceHolders[0].ResultTrace.Resize(_MacMeas.FftData_MagSqrLog.Length);
            NativeArray.CopyTo(_MacMeas.FftData_MagSqrLog, _ResultTraceHolders[0].ResultTrace);
            _ResultTraceHolders[0].StartFrequency = _CenterFrequency.Value - _Used_Span.Value / 2.0;
            _ResultTraceHolders[0].Span = _Used_Span.Value;
            _ResultTraceHolders[0].CenterFreq = _CenterFrequency.Value;
            _ResultTraceHolders[0].NumberOfPoints = spectru_points;
            _ResultTraceHolders[0].ValidNumberOfPoints = spectru_points;
            // The published spectrum wraps holder 0's array, so later changes to that array show
            // through the dictionary value.
            _FftData_MagSqrLog.Value = new NativeSingleListValue(_ResultTraceHolders[0].ResultTrace);

            _SpectrumTraceLength.Value = _FftData_MagSqrLog.Value.Length;

            // Run after averaging so it sees the counter for this acquisition.
            SetYAutoScale();

            // Owned copies are taken last so they reflect the finished state of this acquisition.
            GenerateDoubleArrayCopies();

            // The timer covers only the standard work; the delta generator has its own timer.
            _stdGoDuration.Stop();
            // The delta results are computed after the spectrum and the peak index have been
            // updated.
            _mpResultsGenerator.Go();

            if (BriroDor.MAC.ComplexSpectrum.DebugSwitch.TraceVerbose)
            {
                DebugPrintSpectrumTraces();
            }
        }

        /// <summary>
        /// Writes fill values in place of results: -999 for log and peak values, 0 for linear and
        /// volt values. It relies on PrepareResources having allocated the owned arrays, since
        /// those are filled without null checks.
        /// </summary>
        public void FillWithInvalidValues()
        {
            _FftPeakIndex = 0;

            // The same -999 value is what GetScpiIndex13Result tests to decide whether to convert
            // a phase to degrees.
            _FftPeak.Value = -999.0;
            _MaxCurFftPwr.Value = -999.0;
            _MaxCurIQPwr.Value = -999.0;

            // Called directly to reset the averaging accumulators and republish the averaged
            // trace, exactly as an average-state change would.
            OnAverageState_ValueChanged(this, EventArgs.Empty);

            // These aliases are null until a Go call with averaging on assigns them, hence the
            // checks.
            if (_FftTraceMagSqrSingle != null)
            {
                // Because this is an alias, the fill writes into the measurement object's own
                // array.
                _FftTraceMagSqrSingle.Fill(0.0f);
            }
            if (_FftTracedBmSingle != null)
            {
                _FftTracedBmSingle.Fill(-999.0f);
            }
            // Owned by this class and allocated in PrepareResources, so no null check is needed.
            _FftTraceVoltsSingle.Fill( 0.0f);

            if (_IQTraceMagSqrSingle != null)
            {
                _IQTraceMagSqrSingle.Fill(0.0f);
            }
            _IQdataMagSqrLog_Single.Fill(-999.0f);
            _IQdataVolts_Single.Fill(0.0f);

            _FftData_MagSqr_Single.Fill(0.0f);
            _FftData_MagSqrLog_Single.Fill(-999.0f);
            _WindowData_Single.Fill(-999.0f);
            _Phase_Rad_Single.Fill(0.0f);

            // Reset _data collection param's value to avoid erroneous results when coming back to view running measurement
            // after previous Idle call. To avoid Rule "Measurement case warning", user is responsible to invalidate the
            // _data collection param's value.
            if (!_FftData_MagSqrLog.Value.AlreadyFilled(-999.0f, MeasurementLayerBitmap.Invalid))
            {
                // Skipped when the published trace already holds the -999 fill, so repeated calls
                // do not rebuild the value. Otherwise the measurement object's array is filled and
                // then wrapped.
                _MacMeas.FftData_MagSqrLog.Fill(-999.0f);
                _FftData_MagSqrLog.Value = new NativeSingleListValue(_MacMeas.FftData_MagSqrLog);
            }

            _IDataVolts_Copy.Fill(0.0f);
            _ITrace.Value = new NativeSingleListValue(_IDataVolts_Copy);

            _QDataVolts_Copy.Fill(0.0f);
            _QTrace.Value = new NativeSingleListValue(_QDataVolts_Copy);

            // Both holders keep their length and point counts, only their values change.
            _ResultTraceHolders[0].ResultTrace.Fill(-999.0f);
            _ResultTraceHolders[1].ResultTrace.Fill(-999.0f);

            _mpResultsGenerator.FillWithInvalidValues();
        }
        
        /// <summary>
        /// Does averaging for the spectrum trace.
        /// </summary>
        private void DoAveraging(double xDelta, double xStart, int spectru_points)
        {
            // Both spectrum accumulators are sized to the points in use for every average type,
            // since each case ends with a dBm trace of that size.
            _AveragedFftTrace_MagSqr.Resize(spectru_points);
            _AveragedFftTrace_dBm.Resize(spectru_points);

            switch ((AverageStateFactory.AverageType)_AverageType.Value)
            {
                case AverageStateFactory.AverageType.Log:
                    // A counter below 2 means this is the first trace of a new average, so the
                    // accumulator is overwritten instead of combined with old contents.
                    if (_averageCounter.Value < 2)	// First average 
                    {
                        NativeArray.CopyTo(_FftTracedBmSingle, _AveragedFftTrace_dBm, 0, 0, spectru_points);
                        NativeArray.CopyTo(_MacMeas.IQ_Data_MagSqrLog, _AveragedIQTrace, 0, 0, _AveragedIQTrace.Length);
                    }
                    else
                    {
                        // In Log mode the dB values themselves are averaged, and the linear trace
                        // is then derived from the averaged dB.
                        Averaging.DoAverage(_FftTracedBmSingle, _AveragedFftTrace_dBm, _averageCounter.Value, Averaging.AverageType.Scalar);
                        Averaging.DoAverage(_MacMeas.IQ_Data_MagSqrLog, _AveragedIQTrace, _averageCounter.Value, Averaging.AverageType.Scalar);
                    }
                        
                    // Keeps the linear accumulator in step with the dB result so both reflect the
                    // same average.
                    ConvertDbmToWatt(_AveragedFftTrace_dBm, _AveragedFftTrace_MagSqr);
                    _AvgSpectrumTrace.Value = new NativeSingleListValue(_AveragedFftTrace_dBm);
                    break;
                case AverageStateFactory.AverageType.Rms:
                    if (_averageCounter.Value < 2)	// First average 
                    {
                        // In Rms mode the linear power values are averaged and the dB trace is
                        // derived afterward.
                        NativeArray.CopyTo(_FftTraceMagSqrSingle, _AveragedFftTrace_MagSqr, 0, 0, _AveragedFftTrace_MagSqr.Length);
                        NativeArray.CopyTo(_IQTraceMagSqrSingle, _AveragedIQTrace, 0, 0, _AveragedIQTrace.Length);
                    }
                    else
                    {
                        Averaging.DoAverage(_FftTraceMagSqrSingle, _AveragedFftTrace_MagSqr, _averageCounter.Value, Averaging.AverageType.Scalar);
                        Averaging.DoAverage(_IQTraceMagSqrSingle, _AveragedIQTrace, _averageCounter.Value, Averaging.AverageType.Scalar);
                    }
                    
                    ConvertWattToDBm(_AveragedFftTrace_MagSqr, _AveragedFftTrace_dBm);
                    _AvgSpectrumTrace.Value = new NativeSingleListValue(_AveragedFftTrace_dBm);
                    break;
                case AverageStateFactory.AverageType.Scalar:
                    // Scalar mode averages magnitudes in volts: the square root of squared
                    // magnitude, for example 0.01 becomes 0.1, then squared back in
                    // ConvertVoltToDBm.
                    _FftTraceVoltsSingle.Resize(spectru_points);
                    _AveragedFftTrace_Volts.Resize(spectru_points);
                    ConvertToSqrRoot(_FftTraceMagSqrSingle, _FftTraceVoltsSingle);
                    // Only the spectrum is converted to volts; the IQ trace is still averaged as
                    // squared magnitude.
                    if (_averageCounter.Value < 2)	// First average 
                    {
                        NativeArray.CopyTo(_FftTraceVoltsSingle, _AveragedFftTrace_Volts, 0, 0, _AveragedFftTrace_Volts.Length);
                        NativeArray.CopyTo(_IQTraceMagSqrSingle, _AveragedIQTrace, 0, 0, _AveragedIQTrace.Length);
                    }
                    else
                    {
                        Averaging.DoAverage(_FftTraceVoltsSingle, _AveragedFftTrace_Volts, _averageCounter.Value, Averaging.AverageType.Scalar);
                        Averaging.DoAverage(_IQTraceMagSqrSingle, _AveragedIQTrace, _averageCounter.Value, Averaging.AverageType.Scalar);
                    }
                        
                    ConvertVoltToDBm(_AveragedFftTrace_Volts, _AveragedFftTrace_dBm);
                    _AvgSpectrumTrace.Value = new NativeSingleListValue(_AveragedFftTrace_dBm);
                    break;
                case AverageStateFactory.AverageType.Maximum:
                    // Maximum and Minimum have no first-average copy; the chosen hold mode is
                    // applied from the first trace on.
                    Averaging.DoAverage(_FftTraceMagSqrSingle, _AveragedFftTrace_MagSqr, _averageCounter.Value, Averaging.AverageType.Maximum);
                    ConvertWattToDBm(_AveragedFftTrace_MagSqr, _AveragedFftTrace_dBm);
                    _AvgSpectrumTrace.Value = new NativeSingleListValue(_AveragedFftTrace_dBm);
                    // The IQ trace is averaged with the scalar mode even under Maximum, reading
                    // the measurement object's squared-magnitude array directly.
                    Averaging.DoAverage(_MacMeas.IQ_Data_MagSqr, _AveragedIQTrace, _averageCounter.Value, Averaging.AverageType.Scalar);
                    break;
                case AverageStateFactory.AverageType.Minimum:
                    Averaging.DoAverage(_FftTraceMagSqrSingle, _AveragedFftTrace_MagSqr, _averageCounter.Value, Averaging.AverageType.Minimum);
                    ConvertWattToDBm(_AveragedFftTrace_MagSqr, _AveragedFftTrace_dBm);
                    _AvgSpectrumTrace.Value = new NativeSingleListValue(_AveragedFftTrace_dBm);
                    Averaging.DoAverage(_MacMeas.IQ_Data_MagSqr, _AveragedIQTrace, _averageCounter.Value, Averaging.AverageType.Scalar);
                    break;
            }

            // Published after every case so readers see the averaged trace's current size.
            _AvgSpectrumTraceLength.Value = _AvgSpectrumTrace.Value.Length;

        }

        /// <summary>
        /// Copies the data sent from the instrument and updates the I and Q traces
        /// </summary>
        private void UpdateIQTraces()
        {
            SingleArray data = _MacMeas.IQ_Data_Volts;
            int iTraceLength = data.Length / 2;
            _IDataVolts_Copy.Resize(iTraceLength);
            _QDataVolts_Copy.Resize(iTraceLength);

            // The dictionary impedance is compared against a fixed 50 ohm reference.
            double traceImpedance = _data.SafeGet<IImpedanceParameter>("Impedance").Value;
            double systemImpedance = 50.0;

            // Scaling applies only when IoUtils reports that the input needs correction and the
            // impedance differs from 50. Volts scale by the square root of the impedance ratio,
            // for example 75 ohms gives sqrt(1.5), about 1.2247.
            if ((IoUtils.InputRequiresImpedanceCorrection && traceImpedance != systemImpedance))
            {
                double ratio = Math.Sqrt(traceImpedance / systemImpedance);
                for (int i = 0; i < iTraceLength; i++)
                {
                    _IDataVolts_Copy[i] = (float)(data[2 * i] * ratio);
                    _QDataVolts_Copy[i] = (float)(data[2 * i + 1] * ratio);
                }
            }
            else
            {
                for (int i = 0; i < iTraceLength; i++)
                {
                    _IDataVolts_Copy[i] = data[2 * i];
                    _QDataVolts_Copy[i] = data[2 * i + 1];
                }
            }
            _ITrace.Value = new NativeSingleListValue(_IDataVolts_Copy);
            _QTrace.Value = new NativeSingleListValue(_QDataVolts_Copy);

            // Lengths are taken from the published values so they match what readers receive.
            _ITraceLength.Value = _ITrace.Value.Length;
            _QTraceLength.Value = _QTrace.Value.Length;
        }

        /// <summary>
        /// This function generates results which are used in SCPI programmable commands.
        /// Results then may be read out from code or GUI. 
        /// </summary>
        private void GenerateDoubleArrayCopies()
        {
            // Each copy is resized to its source's current length first, so lengths always match
            // the latest acquisition.
            _IQdataMagSqrLog_Single.Resize(_MacMeas.IQ_Data_MagSqrLog.Length);
            NativeArray.CopyTo(_MacMeas.IQ_Data_MagSqrLog, _IQdataMagSqrLog_Single);

            _IQdataVolts_Single.Resize(_MacMeas.IQ_Data_Volts.Length);
            NativeArray.CopyTo(_MacMeas.IQ_Data_Volts, _IQdataVolts_Single);

            _FftData_MagSqr_Single.Resize(_MacMeas.FftData_MagSqr.Length);
            NativeArray.CopyTo(_MacMeas.FftData_MagSqr, _FftData_MagSqr_Single);

            _FftData_MagSqrLog_Single.Resize(_MacMeas.FftData_MagSqrLog.Length);
            NativeArray.CopyTo(_MacMeas.FftData_MagSqrLog, _FftData_MagSqrLog_Single);

            _WindowData_Single.Resize(_MacMeas.WindowData.Length);
            NativeArray.CopyTo(_MacMeas.WindowData, _WindowData_Single);

            _Phase_Rad_Single.Resize(_MacMeas.Phase_Rad.Length);
            NativeArray.CopyTo(_MacMeas.Phase_Rad, _Phase_Rad_Single);
        }

        /// <summary>
        /// Resets the averaging accumulators so the next average starts clean: -999 for the
        /// magnitude-squared and dBm accumulators, 0 for volts and IQ. The cleared dBm trace is
        /// then republished.
        /// </summary>
        private void OnAverageState_ValueChanged(object sender, EventArgs e)
        {
            _AveragedFftTrace_MagSqr.Fill(-999.0f);
            _AveragedFftTrace_dBm.Fill(-999.0f);
            _AveragedFftTrace_Volts.Fill(0.0f);
            _AveragedIQTrace.Fill(0.0f);
            _AvgSpectrumTrace.Value = new NativeSingleListValue(_AveragedFftTrace_dBm);
        }

        private double[] GetScpiIndex1Result()
        {
            int numOfPoints = 0;
            double startFreq = 0.0;
            double spacing = 0.0;
            double peakFftFreq = 0.0;

            // Axis values come from holder 0, which Go writes on every successful pass.
            numOfPoints = _ResultTraceHolders[0].NumberOfPoints;
            startFreq = _ResultTraceHolders[0].StartFrequency;
            // Fewer than two points leave no interval to divide; 1001 points over 10 MHz give 10
            // kHz.
            if (numOfPoints > 1)
            {
                spacing = _ResultTraceHolders[0].Span / (numOfPoints - 1);
            }
            else
            {
                spacing = 0;
            }
            peakFftFreq = GetPeakFftFrequency(numOfPoints, spacing);

            double trigDelay = GetTriggerDelay();
            // This slot always reports 1.
            int actualAverageComplete = 1;
            int actualDataPoints = _ITraceLength.Value;

            // Read from its own dictionary entry, not from the delta-time value that Go writes.
            IDoubleParameter sampleIntervalParm = _data.SafeGet<IDoubleParameter>("SPEC_SampleInterval");
            double sampleInterval = sampleIntervalParm.Value;
            double usedCaptureTime = _UsedCaptureTime.Value;

            double averageCounter = 0.0;
            if (_averageState.Value)
            {
                averageCounter = _averageCounter.Value;
            }
            else
            {// If average mode isn't on, the actual average count is 1, because only one trace is saved for measurement.
                averageCounter = 1;
            }

            return new double[]  { _FftPeak.Value,
                                   peakFftFreq,
                                   numOfPoints,
                                   startFreq,
                                   spacing,
                                   actualDataPoints,
                                   trigDelay,
                                   sampleInterval,
                                   actualAverageComplete,
                                   usedCaptureTime,
                                   averageCounter};
        }

        /// <summary>
        /// Returns thirteen values: fixed 1, start frequency, point count, spacing, average count,
        /// peak frequency, then delta dB, phase in radians and in degrees at the current peak. The
        /// last four are averaged peak frequency, averaged delta dB, and averaged phase in radians
        /// and in degrees.
        /// </summary>
        private double[] GetScpiIndex13Result()
        {
            // When delta results are unavailable, a fixed thirteen-value array is returned with
            // -999 in the delta and phase slots.
            if (!_mpResultsGenerator.MagPhsDeltaResultsAvailable)
            {
                return new double[] {    0.0,    0, 1.0,      0, 1.0,   0,  -999.0, -999.0, -999.0,      0, -999.0, -999.0, -999.0};
            }

            double actualAverageComplete = 1.0;
            // The spacing and axis are worked out the same way as in GetScpiIndex1Result.
            int numOfPoints = _ResultTraceHolders[0].NumberOfPoints;
            double startFreq = _ResultTraceHolders[0].StartFrequency;
            double spacing = 0.0;
            if (numOfPoints > 1)
            {
                spacing = _ResultTraceHolders[0].Span / (numOfPoints - 1);
            }
            else
            {
                spacing = 0.0;
            }
            double averageCounter = 0.0;
            if (_averageState.Value)
            {
                averageCounter = _averageCounter.Value;
            }
            else
            {// If average mode isn't on, the actual average count is 1, because only one trace is saved for measurement.
                averageCounter = 1;
            }

            double peakFftFreq = GetPeakFftFrequency(numOfPoints, spacing);

            // Find the FFT index corresponding to the FFT peak frequency
            int peakFftIndex = FftPeakIndex;

            // The delta traces are indexed by the same bin as the spectrum peak, and the bounds
            // check keeps -999 when the delta trace is shorter.
            SingleArray deltaDbArray = _mpResultsGenerator.IQDeltaDbTrace;

            // Extract delta dB and phase at the peak FFT frequency
            double iqDeltaDb = -999.0;
            double iqRelativePhase = -999.0;
            if (peakFftIndex >= 0 && peakFftIndex < deltaDbArray.Length)
            {
                iqDeltaDb = deltaDbArray[peakFftIndex];
                iqRelativePhase = _mpResultsGenerator.IQRelativePhaseTrace[peakFftIndex];
            }

            // Find the peak of the averaged spectrum
            int avgPeakFftIndex = peakFftIndex;
            // Without a running average (count 1 or less) the averaged values simply repeat the
            // current ones.
            double avgPeakFftFreq = peakFftFreq;
            double iqAvgDeltaDb = iqDeltaDb;
            double iqAvgRelativePhase = iqRelativePhase;
            // A fresh peak search runs on the averaged dBm trace because its maximum can sit at
            // another bin than the current trace's.
            if (averageCounter > 1.0)
            {
                avgPeakFftIndex = 0;
                double avgPeakDbValue = -999.0;
                double fftValue = 0.0;
                // The strict comparison keeps the first of equal maxima, and values not above -999
                // never replace the starting value.
                for (int j = 0; j < _AveragedFftTrace_dBm.Length; ++j)
                {
                    fftValue = _AveragedFftTrace_dBm[j];
                    if (fftValue > avgPeakDbValue)
                    {
                        avgPeakDbValue = fftValue;
                        avgPeakFftIndex = j;

                        avgPeakFftFreq = GetFftIndexFrequency(numOfPoints, spacing, avgPeakFftIndex);
                    }
                    else if (fftValue == avgPeakFftIndex && avgPeakFftFreq < 0.0)
                    {// Needed to catch occurrences where an issue in PhaseComplexSpec or HistoryTraceGenerator prevented updates to averaged trace (in those cases averaged trace stays at -999.0 for all indexes)
                        avgPeakDbValue = fftValue;
                        avgPeakFftIndex = j;

                        avgPeakFftFreq = GetFftIndexFrequency(numOfPoints, spacing, avgPeakFftIndex);
                    }
                }

                // The averaged delta values are read at the averaged peak bin, again only within
                // the trace's bounds.
                SingleArray avgDeltaDbTrace = _mpResultsGenerator.AvgIQDeltaDbTrace;

                // Extract delta dB and phase at the averaged peak frequency
                if (avgPeakFftIndex >= 0 && avgPeakFftIndex < avgDeltaDbTrace.Length)
                {
                    iqAvgDeltaDb = avgDeltaDbTrace[avgPeakFftIndex];
                    iqAvgRelativePhase = _mpResultsGenerator.AvgIQRelativePhaseTrace[avgPeakFftIndex];
                }
            }

            // Radians to degrees with the -999 fill passed through unchanged; pi/2 gives 90.
            double iqRelativePhaseDeg = iqRelativePhase == -999.0 ? -999.0 : 180.0 * iqRelativePhase / Math.PI;
            double iqAvgRelativePhaseDeg = iqAvgRelativePhase == -999.0 ? -999.0 : 180.0 * iqAvgRelativePhase / Math.PI;

            return new double[]{ actualAverageComplete, startFreq, numOfPoints, spacing, averageCounter, peakFftFreq, iqDeltaDb, iqRelativePhase, iqRelativePhaseDeg, avgPeakFftFreq, iqAvgDeltaDb, iqAvgRelativePhase, iqAvgRelativePhaseDeg };
        }

        /// <summary>
        /// The frequency of the current peak bin on holder 0's axis.
        /// </summary>
        private double GetPeakFftFrequency(int numPointsInFftSpectrum, double fftSpacing)
        {
            return GetFftIndexFrequency(numPointsInFftSpectrum, fftSpacing, FftPeakIndex);
        }

        /// <summary>
        /// Splits the axis into three regions by quarter and three-quarter points and measures from
        /// the nearest reference: start, end or center. For 1000 points, index 100 gives start +
        /// 100 * spacing, index 900 gives end - 99 * spacing, and index 500 gives center + 0.5 *
        /// spacing.
        /// </summary>
        private double GetFftIndexFrequency(int numPointsInFftSpectrum, double fftSpacing, int index)
        {
            double fftIndexFreq = 0.0;

            int startMidPoints = ConvertUtil.SafeConvertToInt32(numPointsInFftSpectrum * 0.25);
            int endPoints = ConvertUtil.SafeConvertToInt32(numPointsInFftSpectrum * 0.75);

            if (index < startMidPoints)
            {
                fftIndexFreq = _ResultTraceHolders[0].StartFrequency + fftSpacing * index;
            }
            else if (index > endPoints)
            {
                double spanEndFreq = _ResultTraceHolders[0].CenterFreq + _ResultTraceHolders[0].Span / 2.0;
                // Counting back from the span end so bins near the top are placed relative to the
                // end frequency.
                fftIndexFreq = spanEndFreq - (numPointsInFftSpectrum - 1 - index) * fftSpacing;
            }
            else
            {// In center, using ideal spacing from the center
                // The center lies between bins for an even point count, for example 499.5 for 1000
                // points.
                double centerPoint = (_ResultTraceHolders[0].NumberOfPoints - 1) / 2.0;
                fftIndexFreq = _ResultTraceHolders[0].CenterFreq + (index - centerPoint) * fftSpacing;
            }

            return fftIndexFreq;
        }

        /// <summary>
        /// Each trigger source has its own delay parameter; Video and RS232_GPIB share the video
        /// delay, and Immediate or any unlisted source gives 0.
        /// </summary>
        private double GetTriggerDelay()
        {
            double trigDelay;
            IEnumParameter trigSrc = _data.SafeGet<IEnumParameter>("TriggerSource");

            switch ((TriggerSource)(object)trigSrc.Value)
            {
                case TriggerSource.External1:
                    trigDelay = _data.SafeGet<IDoubleParameter>("External1 Trigger Delay").Value;
                    break;
                case TriggerSource.External2:
                    trigDelay = _data.SafeGet<IDoubleParameter>("External2 Trigger Delay").Value;
                    break;
                case TriggerSource.Video:
                case TriggerSource.RS232_GPIB:
                    trigDelay = _data.SafeGet<IDoubleParameter>("Video Trigger Delay").Value;
                    break;
                case TriggerSource.Line:
                    trigDelay = _data.SafeGet<IDoubleParameter>("Line Trigger Delay").Value;
                    break;
                case TriggerSource.PeriodicTimer:
                    trigDelay = _data.SafeGet<IDoubleParameter>("Periodic Timer Trigger Delay").Value;
                    break;
                case TriggerSource.RFBurst:
                    trigDelay = _data.SafeGet<IDoubleParameter>("RFBurst Trigger Delay").Value;
                    break;
                case TriggerSource.External3:
                    trigDelay = _data.SafeGet<IDoubleParameter>("External3 Trigger Delay").Value;
                    break;
                case TriggerSource.Immediate:
                default:
                    trigDelay = 0;
                    break;
            }
            return trigDelay;
        }

        /// <summary>
        /// Autoscale stays on while no average is running or on the first trace of one, then turns
        /// off so the display scale holds steady as averages accumulate.
        /// </summary>
        private void SetYAutoScale()
        {
            if (!_averageState.Value)
            {
                _DoYAutoScale_Spec.Value = true;
                _DoYAutoScale_IQ.Value = true;
            }
            else if (_averageCounter.Value < 2)
            {
                _DoYAutoScale_Spec.Value = true;
                _DoYAutoScale_IQ.Value = true;
            }
            else
            {
                _DoYAutoScale_Spec.Value = false;
                _DoYAutoScale_IQ.Value = false;
            }
        }

        /// <summary>
        /// Returns the index of the maximum value in input array.
        /// </summary>
        private int FindPeakIndex(SingleArray input)
        {
            // Starts below every finite float so the first element always wins. An empty array
            // returns 0, ties keep the first index, and NaN never wins; [-10, -3, -3] returns 1.
            int iLength = input.Length;
            float dMaxValue = float.MinValue;
            int nIndex = 0;

            for (int i = 0; i < iLength; i++)
            {
                if (input[i] > dMaxValue)
                {
                    dMaxValue = input[i];
                    nIndex = i;
                }
            }
            return nIndex;
        }

        /// <summary>
        /// NativeArray conversion of the standard analyzer's code.
        /// Converts W to dBm.
        /// </summary>
        private void ConvertWattToDBm(SingleArray input, SingleArray output)
        {
            // Adds the offset from IoUtils to 10*log10 of each value, so 1e-3 gives -30 plus that
            // offset and 0 gives negative infinity. The output must be at least as long as the
            // input.
            float convertVoltsSqToDbm = IoUtils.GetVoltsSqToDbmForInputAsFloat();

            for (int i = 0; i < input.Length; i++)
            {
                output[i] = 10 * (float)Math.Log10(input[i]) + convertVoltsSqToDbm;
            }
        }

        /// <summary>
        /// NativeArray conversion of the standard analyzer's code.
        /// Converts Volts to dBm.
        /// </summary>
        private void ConvertVoltToDBm(SingleArray input, SingleArray output)
        {
            // Squares each volt value in place in the output and then applies the dB formula; 0.1
            // V becomes 0.01 and then -20 plus the offset.
            float convertVoltsSqToDbm = IoUtils.GetVoltsSqToDbmForInputAsFloat();

            for (int i = 0; i < input.Length; i++)
            {
                output[i] = input[i] * input[i];
                output[i] = 10 * (float)Math.Log10(output[i]) + convertVoltsSqToDbm;
            }
        }

        /// <summary>
        /// NativeArray conversion of the standard analyzer's code.
        /// Converts dBm to Watt.
        /// </summary>
        private void ConvertDbmToWatt(SingleArray input, SingleArray output)
        {
            // Inverse of ConvertWattToDBm using the double-precision offset: a value equal to the
            // offset minus 30 gives 1e-3.
            double dConvertVoltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)Math.Pow(10, ((float)(input[i] - dConvertVoltsSqToDbm) / 10.0f));
            }
        }

        /// <summary>
        /// Element-wise square root over the input length; the output must be at least that long,
        /// and negative inputs give NaN.
        /// </summary>
        private void ConvertToSqrRoot(SingleArray input, SingleArray output)
        {
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)Math.Sqrt(input[i]);
            }
        }

        // -----------------------------
        // Debugging utility functions
        // -----------------------------
        public void DebugResetTimers()
        {
            // Resets this class's timer together with the delta generator's and the measurement
            // object's timing.
            _stdGoDuration.Reset();
            _mpResultsGenerator.DebugResetTimers();
            _MacMeas.DebugResetTiming();
        }

        /// <summary>
        /// Passes the same report count to all three timers so their reports line up.
        /// </summary>
        public void DebugSetReportAtCount(long count)
        {
            _stdGoDuration.ReportAtCount = count;
            _mpResultsGenerator.DebugSetReportAtCount(count);
            _MacMeas.DebugReportAtCount = count;
        }

        // Collects the spectrum traces and their names after going all the way through Go().
        private void DebugPrintSpectrumTraces()
        {
            // Runs only when verbose tracing is on, at the end of Go; with averaging on it skips
            // any pass where the counter has not reached the average number.
            bool averageStateIsOn = _averageState.Value;
            if (averageStateIsOn && _averageCounter.Value != _averageNumber.Value)
            {// If average counts are cut off due to aborting the average trace, don't save these results.
                return;
            }

            List<SingleArray> debugTraces = new List<SingleArray>();
            List<string> debugTracesName = new List<string>();
                
            // The _Single properties read the measurement object's live arrays, while the averaged
            // and delta traces come from this class and the delta generator.
            debugTraces.Add(FftData_MagSqrLog_Single);
            debugTracesName.Add("FFT dBm");
            if (averageStateIsOn)
            {
                debugTraces.Add(AveragedFftTrace_dBm);
                debugTracesName.Add("Avg FFT dBm");
            }

            debugTraces.Add(Phase_Rad_Single);
            debugTracesName.Add("FFT Phs");

            if (_mpResultsGenerator.MagPhsDeltaResultsAvailable)
            {
                debugTraces.Add(IQDeltaDbTrace);
                debugTracesName.Add("Delta dB");
                if (averageStateIsOn)
                {
                    debugTraces.Add(AvgIQDeltaDbTrace);
                    debugTracesName.Add("Avg Delta dB");
                }
                debugTraces.Add(IQRelativePhaseTrace);
                debugTracesName.Add("Rel Phs");
                if (averageStateIsOn)
                {
                    debugTraces.Add(AvgIQRelativePhaseTrace);
                    debugTracesName.Add("Avg Rel Phs");
                }
            }
        }
    }
}
