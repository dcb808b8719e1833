/*
 * Builds per-point IQ magnitude-difference (dB) and relative-phase traces from the MAC
 * ComplexSpectrum measurement, keeps a current and an averaged copy of each, and publishes all
 * four into data-dictionary list parameters. The constructor looks up those list parameters and
 * the averaging settings by name. PrepareResources must allocate the native arrays before Go or
 * FillWithInvalidValues, and ReleaseResources frees them. Each Go with data copies the new traces,
 * resizes everything to their length, then averages or copies into the averaged traces according
 * to Average State and Average Type. Without data, the traces shrink to one point of -999, done
 * once until data returns.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Agilent.Common.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class MagPhsDeltaResultsGenerator
	{
        /// <summary>
        /// Reflects only the most recent Go call: true if it found data, false otherwise.
        /// </summary>
        public bool MagPhsDeltaResultsAvailable
        {
            get { return _MagPhsDeltaResultsAvailable; }
        }

        public SingleArray IQDeltaDbTrace
	    {
            get { return _Delta_dB; }
	    }

        public SingleArray IQRelativePhaseTrace
	    {
            get { return _Delta_Phase; }
	    }

        public SingleArray AvgIQDeltaDbTrace
	    {
            get { return _Averaged_Delta_dB; }
	    }

        public SingleArray AvgIQRelativePhaseTrace
	    {
            get { return _Averaged_Delta_Phase; }
	    }

	    /// <summary>
	    /// Parameter references are fetched once during construction and reused by every later Go.
	    /// </summary>
	    public MagPhsDeltaResultsGenerator(BriroDor.MAC.ComplexSpectrum macMeas, IDataDictionary data)
	    {
	        _MacMeas = macMeas;
	        _data = data;
	        Initialize();
	    }

	    private void Initialize()
	    {
	        // These four names must match the dictionary entries that receive the published
	        // traces.
	        _List_Delta_dB = _data.SafeGet<NativeSingleListParameter>("SPEC_IQDeltaDbTrace");
	        _List_Delta_Phase = _data.SafeGet<NativeSingleListParameter>("SPEC_PhaseDifferenceTrace");

	        _List_Averaged_Delta_dB = _data.SafeGet<NativeSingleListParameter>("SPEC_AvgIQDeltaDbTrace");
	        _List_Averaged_Delta_Phase = _data.SafeGet<NativeSingleListParameter>("SPEC_AvgPhaseDifferenceTrace");

            _AverageType = _data.SafeGet<IEnumParameter>("Average Type");
            _averageMode = _data.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageNumber = _data.SafeGet<IIntParameter>("Average Number");
            _averageState = _data.SafeGet<IBooleanParameter>("Average State");
            _averageCounter = _data.SafeGet<IIntParameter>("Average Counter");
	    }

        /// <summary>
        /// Each trace starts with one point; Go resizes them to the measurement's length.
        /// </summary>
        public void PrepareResources()
        {
            _Averaged_Delta_dB = ArrayUtil.Allocate(_Averaged_Delta_dB, 1);
            _Averaged_Delta_Phase = ArrayUtil.Allocate(_Averaged_Delta_Phase, 1);

            _Delta_dB = ArrayUtil.Allocate(_Delta_dB, 1);
            _Delta_Phase = ArrayUtil.Allocate(_Delta_Phase, 1);
        }

        /// <summary>
        /// After this, PrepareResources must run again before the next Go.
        /// </summary>
        public void ReleaseResources()
        {
            ArrayUtil.Release(ref _Averaged_Delta_dB);
            ArrayUtil.Release(ref _Averaged_Delta_Phase);

            ArrayUtil.Release(ref _Delta_dB);
            ArrayUtil.Release(ref _Delta_Phase);
        }

	    public void Go()
	    {
            // No data flag, a null dB trace or an empty one all count as no results.
            if (!_MacMeas.MpData_Available || _MacMeas.MpData_IQDeltaDb == null || _MacMeas.MpData_IQDeltaDb.Length == 0)
            {
                _MagPhsDeltaResultsAvailable = false;
                SetToNoResultsValues();
                return;
            }

            // Only the data path is timed; the early return above happens before Start.
            _mpGoDuration.Start();
            // Clearing this flag lets a later call without data refill the traces with -999.
            _ResultsSetToNoResultValues = false;
            _MagPhsDeltaResultsAvailable = true;

            // generate IQ delta db and relative phase traces and place them into a list
            ResizeTraces(_MacMeas.MpData_IQDeltaDb.Length);
            // The phase trace is copied into an array sized by the dB trace's length.
            NativeArray.CopyTo(_MacMeas.MpData_IQDeltaDb, _Delta_dB);
            NativeArray.CopyTo(_MacMeas.MpData_IQDeltaPhase, _Delta_Phase);

            // With averaging off, the averaged traces mirror the current ones so readers of the
            // averaged lists still get the latest trace.
            if (_averageState.Value)
            {
                // do averaging
                DoAveraging();
            }
            else
            {
                NativeArray.CopyTo(_Delta_dB, _Averaged_Delta_dB);
                NativeArray.CopyTo(_Delta_Phase, _Averaged_Delta_Phase);
            }

            // New list values are built on every call so each parameter holds this Go's data.
            _List_Delta_dB.Value = new NativeSingleListValue(_Delta_dB);
            _List_Delta_Phase.Value = new NativeSingleListValue(_Delta_Phase);

            _List_Averaged_Delta_dB.Value = new NativeSingleListValue(_Averaged_Delta_dB);
            _List_Averaged_Delta_Phase.Value = new NativeSingleListValue(_Averaged_Delta_Phase);

            _mpGoDuration.Stop();
	    }

        /// <summary>
        /// -999 marks an unavailable point; all four traces are filled and republished at their
        /// current length, which SetToNoResultsValues first reduces to one.
        /// </summary>
        public void FillWithInvalidValues()
        {
            NativeArray.Fill(_Delta_dB, -999f);
            _List_Delta_dB.Value = new NativeSingleListValue(_Delta_dB);

            NativeArray.Fill(_Delta_Phase, -999f);
            _List_Delta_Phase.Value = new NativeSingleListValue(_Delta_Phase);

            NativeArray.Fill(_Averaged_Delta_dB, -999f);
            _List_Averaged_Delta_dB.Value = new NativeSingleListValue(_Averaged_Delta_dB);

            NativeArray.Fill(_Averaged_Delta_Phase, -999f);
            _List_Averaged_Delta_Phase.Value = new NativeSingleListValue(_Averaged_Delta_Phase);
        }

        #region Averaging

        /// <summary>
        /// An Average Counter below 2 seeds the averaged traces with the current data, so later
        /// averaging starts from a real trace instead of stale values.
        /// </summary>
        private void DoAveraging()
	    {
	        // ignore repeat
            // do average    
	        if (_averageCounter.Value < 2)
	        {
                NativeArray.CopyTo(_Delta_dB, _Averaged_Delta_dB);
                NativeArray.CopyTo(_Delta_Phase, _Averaged_Delta_Phase);
	            return;
	        }

	        // The enum parameter's value is cast straight to AverageType, so the numeric values of
	        // both must line up.
	        var avgType = (AverageStateFactory.AverageType) _AverageType.Value;

	        // ignore clear/write
            // do MAG Average
	        DoMagDeltaAverage(_Delta_dB, _Averaged_Delta_dB, _averageCounter.Value, avgType);

            // do Phase Average
            DoPhaseAverage(_Delta_Phase, _Averaged_Delta_Phase, _averageCounter.Value, avgType);
	    }

        /// <summary>
        /// A size of 0 is ignored, leaving the traces at their previous length.
        /// </summary>
        private void ResizeTraces(int newSize)
        {
            if (newSize != 0)
            {
                _Averaged_Delta_dB.Resize(newSize);
                _Averaged_Delta_Phase.Resize(newSize);

                _Delta_dB.Resize(newSize);
                _Delta_Phase.Resize(newSize);
            }
            _ResultsSetToNoResultValues = false;
        }

        /// <summary>
        /// Maximum and Minimum keep, per point, whichever of the stored and new value has the
        /// larger or smaller absolute value, with that value's sign; under Maximum, stored -3 dB
        /// and new 2 dB keeps -3. Any other type goes to Averaging.DoAverage with the current
        /// counter.
        /// </summary>
        private unsafe void DoMagDeltaAverage(SingleArray input, SingleArray averaged, int count, AverageStateFactory.AverageType avgType)
        {
            //ASSERTS: input and average must be the same length
            AssertUtil.DebugAssert("Input and average arrays must be of the same length", input != null && 
                averaged != null && input.Length == averaged.Length);

            var avgValue = 0.0f;
            var inputValue = 0.0f;

            var pInput = input.AsPointer();
            var pAverage = averaged.AsPointer();

            switch (avgType)
            {
                case AverageStateFactory.AverageType.Maximum:
                    // max hold
                    for (var i = 0; i < input.Length; i++)
                    {
                        avgValue = pAverage[i];
                        inputValue = pInput[i];

                        if (Math.Abs(avgValue) < Math.Abs(inputValue))
                        {
                            pAverage[i] = inputValue;
                        }
                    }
                    break;

                case AverageStateFactory.AverageType.Minimum:
                    // min hold
                    for (var i = 0; i < input.Length; i++)
                    {
                        avgValue = pAverage[i];
                        inputValue = pInput[i];

                        if (Math.Abs(avgValue) > Math.Abs(inputValue))
                        {
                            pAverage[i] = inputValue;
                        }
                    }
                    break;

                default:
                    Averaging.DoAverage(_Delta_dB, _Averaged_Delta_dB, _averageCounter.Value);
                    break;
            }
        }

        /// <summary>
        /// Maximum and Minimum compare absolute phase as in DoMagDeltaAverage; the default path is
        /// a running mean that unwraps jumps across the ±π boundary before averaging and rewraps
        /// the result.
        /// </summary>
        private unsafe void DoPhaseAverage(SingleArray input, SingleArray averaged, int count, AverageStateFactory.AverageType avgType)
        {
            //ASSERTS: input and average must be the same length
            AssertUtil.DebugAssert("Input and average arrays must be of the same length", input != null && 
                averaged != null && input.Length == averaged.Length);

            var avgValue = 0.0f;
            var inputValue = 0.0f;
            var diffValue = 0.0f;
            const float PI = (float) Math.PI;
            const float PI_MINUS = -PI;
            const float PI_2 = (float) (Math.PI*2.0);
            const float SEVENPI_4 = (float) (Math.PI*1.5);
            const float SEVENPI_4_MINUS = -SEVENPI_4;

            var pInput = input.AsPointer();
            var pAverage = averaged.AsPointer();
            switch (avgType)
            {
                case AverageStateFactory.AverageType.Maximum:
                    // max hold
                    for (var i = 0; i < input.Length; i++)
                    {
                        avgValue = pAverage[i];
                        inputValue = pInput[i];

                        if (Math.Abs(avgValue) < Math.Abs(inputValue))
                        {
                            pAverage[i] = inputValue;
                        }
                    }
                    break;

                case AverageStateFactory.AverageType.Minimum:
                    // min hold
                    for (var i = 0; i < input.Length; i++)
                    {
                        avgValue = pAverage[i];
                        inputValue = pInput[i];

                        if (Math.Abs(avgValue) > Math.Abs(inputValue))
                        {
                            pAverage[i] = inputValue;
                        }
                    }
                    break;

                default:
                    // jump correction
                    for (var i = 0; i < input.Length; i++)
                    {
                        avgValue = pAverage[i];
                        inputValue = pInput[i];

                        // A gap wider than 1.5π (about 4.712 rad) is taken as a wrap, so the input
                        // is moved by 2π toward the stored average; stored 3.0 and input -2.9 give
                        // diff 5.9, so input becomes 3.383.
                        diffValue = avgValue - inputValue;
                        if (diffValue < SEVENPI_4_MINUS)
                        {
                            // looking back at avg value: jump > 3pi/2 thus place other half of jump
                            inputValue -= PI_2;
                        }
                        else if (diffValue > SEVENPI_4)
                        {
                            // looking back at avg value: jump < -3pi/2 thus place other half of jump
                            inputValue += PI_2;
                        }

                        // multi-HOP average
                        avgValue = ((count - 1)*avgValue + inputValue)/count;

                        // MOP correction: NOT needed for averaged data

                        // apply correction
                        if (avgValue < PI_MINUS)
                        {
                            // The stored value counts as count-1 earlier samples and the input as
                            // one, so count must be at least 2 here, which DoAveraging ensures.
                            avgValue = avgValue + PI_2; // avg & inpVal need mod 2pi for jump correct
                        }
                        else if (avgValue > PI)
                        {
                            // Continuing the example with count 2: (3.0 + 3.383)/2 = 3.192 exceeds
                            // π, so it becomes -3.092, keeping stored phases within ±π for the
                            // next comparison.
                            avgValue = avgValue - PI_2;
                        }

                        pAverage[i] = avgValue;
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The resize and -999 fill run once per stretch of missing data; the next Go that finds
        /// data clears the flag.
        /// </summary>
        private void SetToNoResultsValues()
        {
            if (_ResultsSetToNoResultValues)
                return;

            ResizeTraces(1);
            FillWithInvalidValues();

            _ResultsSetToNoResultValues = true;
        }
        
        /// <summary>
        /// Debug helpers that only act on the Go timer.
        /// </summary>
        public void DebugResetTimers()
        {
            _mpGoDuration.Reset();
        }

        public void DebugSetReportAtCount(long count)
        {
            _mpGoDuration.ReportAtCount = count;
        }

        private BriroDor.MAC.ComplexSpectrum _MacMeas;
        private readonly IDataDictionary _data;

        private IEnumParameter _AverageType;
        private IExpRepeatParameter _averageMode;
        private IBooleanParameter _averageState;
        private IIntParameter _averageNumber;
        private IIntParameter _averageCounter;

        private bool _MagPhsDeltaResultsAvailable;
        private bool _ResultsSetToNoResultValues;

        /// <summary>
        /// Averaged traces carry state between Go calls; they are overwritten, never cleared, which
        /// lets the running mean and hold modes accumulate.
        /// </summary>
        private SingleArray _Averaged_Delta_dB;
        private SingleArray _Averaged_Delta_Phase;

        private SingleArray _Delta_dB;
        private SingleArray _Delta_Phase;

        private NativeSingleListParameter _List_Delta_dB;
        private NativeSingleListParameter _List_Delta_Phase;

        private NativeSingleListParameter _List_Averaged_Delta_dB;
        private NativeSingleListParameter _List_Averaged_Delta_Phase;

        #region Debug CodeSectionTimer

        /// <summary>
        /// Measures Go's data path between Start and Stop; the two debug methods reset it or set
        /// its report count.
        /// </summary>
        private readonly CodeTimer.CodeSectionTimer _mpGoDuration = new CodeTimer.CodeSectionTimer("SPEC UI MP Results", BriroDor.MAC.ComplexSpectrum.DebugSwitch);
        
        #endregion
    }
}
