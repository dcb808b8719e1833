/*
 * Holds Rho dependency rules for a dependency resolver; each DepInfo class reacts when its own
 * parameter or an instigating DepInfo changes. The marker classes convert between a marker's
 * absolute X and a trace point index. X is doubled on the trace at zero-based index 8 for a mobile
 * device, and on every other trace for an IS-95 mobile setup; markers on the trace at index 5 are
 * mostly skipped. Other classes keep IQ chips plus chip offset within 1536, clear an auto flag,
 * set X step sizes and recompute X scale divisions.
 */
using System;
using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.UI;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;
using Agilent.Physics;
using Keysight.Ccl.Api.UI;
using BriroDor.PlatformDatabase;
using Agilent.TMFramework.InstrumentIO;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Common;

namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Integer forms of the MarkerType members, with Off standing for MarkerType.None.
    /// </summary>
    public class MarkerTypeNum
    {
        public static readonly int Normal = (int)MarkerType.Normal;
        public static readonly int Delta = (int)MarkerType.Delta;
        public static readonly int Off = (int)MarkerType.None;
    
    }

    /// <summary>
    /// Marker Y readout for Rho traces; it holds the radio device and radio config so it can
    /// rescale a marker's X into a trace point index before sampling.
    /// </summary>
    public class RhoMarkerYDepInfo : MarkerYDepInfo
    {
        private IEnumParameter m_radioDevice;
        private IEnumParameter m_rc1Rc2;

        public RhoMarkerYDepInfo(SAListParameterArray<float> resultTrace, IDoubleParameterArray markerYArray, IDoubleParameterArray markerAbsXArray,
            IIntParameterArray markerTraceArray, IBooleanParameterArray markerStateArray, IEnumParameterArray markerTypeArray, 
            IIntParameterArray relativeToArray, IBooleanParameterArray isMarkerFctnOnArray, IBooleanParameter isAnyMarkerOn, 
            IDoubleParameter centerFreq, IDoubleParameter span,IEnumParameter  radioDevice,  IEnumParameter rc1Rc2):
            base(resultTrace, markerYArray, markerAbsXArray,markerTraceArray, markerStateArray, markerTypeArray, 
                relativeToArray, isMarkerFctnOnArray, isAnyMarkerOn, centerFreq, span)
        {
            // The name is set to the base class's name, so any comparison on Name treats this
            // object like a MarkerYDepInfo.
            _name = typeof(MarkerYDepInfo).Name;
            m_radioDevice = radioDevice;
            m_rc1Rc2 = rc1Rc2;

        }

        /// <summary>
        /// Sets _markerYArray[index] as follows. An empty trace or an X outside the trace gives
        /// NaN. A Normal marker gets the sampled value, and a Delta marker gets its difference from
        /// the reference marker's sample. Markers on the trace at index 5, and markers of other
        /// types, are left unchanged.
        /// </summary>
        protected override void CalculateMarkerY(int index, ListValue trace)
        {
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = double.NaN;
                return;
            }
            // Trace numbers are one-based, so trace 9 becomes case 8 and trace 6 becomes case 5.
            int markerTraceIndex = (_markerTraceArray[index].Value - 1);
            switch (markerTraceIndex)
            {
                case 5:
                    break;
                default:
                    double x;

                    // X is doubled into a point index for a mobile device on trace index 8, or for
                    // an IS-95 mobile on any other trace, so an X of 2.5 reads point 5.
                    switch (markerTraceIndex)
                    {
                        case 8:
                            if ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                                x = _markerAbsXArray[index].Value * 2;
                            else
                                x = _markerAbsXArray[index].Value;
                            break;
                        default:
                            if (((RadioConfig)m_rc1Rc2.Value == RadioConfig.IS95) && ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile))
                                x = _markerAbsXArray[index].Value * 2;
                            else
                                x = _markerAbsXArray[index].Value;
                            break;
                    }

                    if (_markerTypeArray[index].Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal))
                    {
                        // The cast truncates, so an X of 4.6 reads point 4; anything below 0 or
                        // past the last point gives NaN.
                        if (x >= 0 && x <= trace.Length - 1)
                        {
                            float YVal = (float)trace[(int)x];
                            _markerYArray[index].Value = (double)YVal;
                        }
                        else
                            _markerYArray[index].Value = double.NaN;
                    }
                    else if (_markerTypeArray[index].Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta))
                    {
                        // The relative-to value is one-based too, so a value of 1 names the marker
                        // at index 0.
                        int relTo = _relativeToArray[index].Value - 1;

                        int relToXValue;
                        // The reference marker's X is scaled by the reference's own trace. The
                        // value is doubled before the cast to int, so a reference X of 3.5 becomes
                        // index 7.
                        switch (_markerTraceArray[relTo].Value - 1)
                        {
                            case 8:
                                if ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                                    relToXValue = (int)(_markerAbsXArray[relTo].Value * 2);
                                else
                                    relToXValue = (int)_markerAbsXArray[relTo].Value;
                                break;
                            default:
                                if (((RadioConfig)m_rc1Rc2.Value == RadioConfig.IS95) && ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile))
                                    relToXValue = (int)(_markerAbsXArray[relTo].Value * 2);
                                else
                                    relToXValue = (int)_markerAbsXArray[relTo].Value;
                                break;
                        }
                        // When both markers share a trace, the trace already passed in is reused;
                        // otherwise the reference marker's own trace is taken from _traceArray.
                        ListValue refTrace = null;
                        if (_markerTraceArray[index].Value == _markerTraceArray[relTo].Value)
                        {
                            refTrace = trace;
                        }
                        else
                        {
                            refTrace = _traceArray[_markerTraceArray[relTo].Value - 1].Value;
                        }
                        // Both points must lie within their own traces; if either is outside, the
                        // delta is NaN.
                        if (x >= 0 && x <= trace.Length - 1 && relToXValue >= 0 && relToXValue <= (refTrace.Length - 1))
                        {
                            float Y1 = (float)trace[(int)x];
                            float Y2 = (float)refTrace[relToXValue];
                            // Example: a Y1 of -10 and a Y2 of -14 give a delta of 4.
                            _markerYArray[index].Value = (double)(Y1) - (double)(Y2);
                        }
                        else
                            _markerYArray[index].Value = double.NaN;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Mirrors the enum marker trace array into an integer array and resets the X step sizes
    /// whenever a marker's trace first changes.
    /// </summary>
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_fakeMarkerTraceArray;
        private IDoubleParameterArray m_markerXArray;
        private IEnumParameter m_radioDevice;
        /// <summary>
        /// The enum trace array is the parameter passed to the base, so this rule responds to
        /// changes in a marker's trace.
        /// </summary>
        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray, IIntParameterArray fakeMarkerTraceArray, IDoubleParameterArray markerXArray, IEnumParameter radioDevice) :
            base(markerTraceArray, null, null)
        {
            m_markerTraceArray = markerTraceArray;
            m_fakeMarkerTraceArray = fakeMarkerTraceArray;
            m_markerXArray=markerXArray;
            m_radioDevice = radioDevice;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // The integer copy is one higher than the enum value, so enum value 0 is stored as 1.
            int traceValue = (int)m_markerTraceArray[indexThatChanged].Value + 1;
            m_fakeMarkerTraceArray[indexThatChanged].Value = traceValue;
            // All 12 markers are revisited, not only the changed one, so each marker's step
            // matches its current trace and the radio device.
            int arraySize = 12;
            double stepValue;
            for (int i = 0; i < arraySize; i++)
            {
                // A Cdp trace on a mobile device moves in steps of 0.5; every other case moves in
                // whole steps.
                if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Cdp
                    && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                {
                    stepValue = 0.5;
                }
                else
                {
                    stepValue = 1;
                    // Whole steps need a whole X, so X is truncated toward zero (3.7 becomes 3,
                    // -1.5 becomes -1); NaN is skipped so that an unset X stays NaN.
                    if (!double.IsNaN(m_markerXArray[i].Value))
                        m_markerXArray[i].Value = (int)m_markerXArray[i].Value;
                }

                // The same constant step is used by both the step provider and the Rpg provider.
                m_markerXArray[i].StepProvider = new ConstantStepProvider(stepValue);
                m_markerXArray[i].RpgProvider = new ConstantStepProvider(stepValue);
               
            }
        }
    }
    /// <summary>
    /// Reverses the index scaling, turning a marker's point index back into its absolute X.
    /// </summary>
    public class RhoMarkerAbsXArrayDepInfo : MarkerAbsXArrayDepInfo
    {
        private IEnumParameter m_radioDevice;
        private IEnumParameter m_rc1Rc2;

        public RhoMarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, 
            IDoubleParameterArray markerXIndexArray, IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray, 
            IEnumParameterArray markerTypeArray, SAListParameterArray<float> traceArray, IIntParameterArray markerRefArray,
            IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice, IEnumParameter rc1Rc2):
            base(markerAbsXArray, markerXArray, markerXIndexArray, markerStateArray, markerTraceArray, 
                markerTypeArray, traceArray, markerRefArray, centerFrequency, span)
        {
            _name = typeof(MarkerAbsXArrayDepInfo).Name;
            m_radioDevice = radioDevice;
            m_rc1Rc2 = rc1Rc2;
        }

        public override void Adjust()
        {
            // Nothing is done when the instigator is not an array DepInfo, or when it has the
            // ResultTraceDepInfo name, so new trace data does not move an absolute X.
            ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (depInfo == null || depInfo.Name == typeof(ResultTraceDepInfo).Name)
                return;

            // Only the changed marker is updated, and only while it is on; a marker that is off
            // keeps its absolute X.
            int i = depInfo.ChangedIndex;
            int markerTraceIndex =_markerTraceArray[i].Value - 1;
            if(_markerStateArray[i].Value)
            {
                double xIndex = _markerXIndexArray[i].Value;
                // Halving undoes the doubling used for Y and the point index, so on a mobile trace
                // at index 8, point 7 gives an X of 3.5.
                switch (markerTraceIndex)
                {
                    case 8:
                        if ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                            _markerAbsXArray[i].Value = xIndex / 2.0;
                        else
                            _markerAbsXArray[i].Value = xIndex;
                        break;
                    default:
                        if (((RadioConfig)m_rc1Rc2.Value == RadioConfig.IS95) && ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile))
                            _markerAbsXArray[i].Value = xIndex / 2.0;
                        else
                            _markerAbsXArray[i].Value = xIndex;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Keeps each marker's point index in step with its absolute X, using the same doubling rules
    /// as the Y readout.
    /// </summary>
    public class RhoMarkerXIndexArrayDepInfo : MarkerXIndexArrayDepInfo
    {
        private IEnumParameter m_radioDevice;
        private IEnumParameter m_rc1Rc2;

        public RhoMarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray, IDoubleParameterArray markerAbsXArray, IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray, SAListParameterArray<float> traceArray, IBooleanParameter isAnyMarkerOn,
            IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice, IEnumParameter rc1Rc2):
            base(markerXIndexArray, markerAbsXArray, markerStateArray, markerTraceArray, traceArray, isAnyMarkerOn, 
                centerFrequency, span)
        {
            _name = typeof(MarkerXIndexArrayDepInfo).Name;
            m_radioDevice = radioDevice;
            m_rc1Rc2 = rc1Rc2;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (depInfo == null)
                return;
            // After new trace data, only markers on the trace whose zero-based index equals the
            // changed index are recalculated; nothing happens while no marker is on.
            if (depInfo is ResultTraceDepInfo)
            {
                if (_isAnyMarkerOn.Value)
                {

                    for (int i = 0; i < _markerXIndexArray.Size; i++)
                    {
                        int markerTraceIndex = _markerTraceArray[i].Value - 1;
                        switch (markerTraceIndex)
                        {
                            case 5:
                                break;
                            default:
                                if (depInfo.ChangedIndex == markerTraceIndex)
                                    CalcMarkerXIndex(i);

                                break;
                        }
                    }
                }
            }
                
            else if(depInfo is FakeMarkerTraceArrayDepInfo)
            {
                // Reached when the trace mapping changes: the marker's point index is reset to 0,
                // except on trace index 5.
                int markerTraceIndex = _markerTraceArray[depInfo.ChangedIndex].Value - 1;
                switch (markerTraceIndex)
                {
                    case 5:
                        break;
                    default:
                        _markerXIndexArray[depInfo.ChangedIndex].Value = 0;
                        break;
                }
            }
            else
            {
                // Any other array instigator recalculates only the marker at the changed index.
                int markerTraceIndex = _markerTraceArray[depInfo.ChangedIndex].Value - 1;
                switch (markerTraceIndex)
                {
                    case 5:
                        break;
                    default:
                        CalcMarkerXIndex(depInfo.ChangedIndex);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets _markerXIndexArray[index] from the absolute X. The result is NaN when the marker is
        /// off or the scaled X is outside the trace, and 0 for a one-point trace; otherwise it is
        /// the scaled X itself, without rounding.
        /// </summary>
        public override void CalcMarkerXIndex(int index)
        {
            if (_markerStateArray[index].Value)
            {
                int markerTraceIndex = _markerTraceArray[index].Value - 1;
                double xVal;
                switch (markerTraceIndex)
                {
                    case 8:
                        if ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                            xVal = _markerAbsXArray[index].Value * 2.0;
                        else
                            xVal = _markerAbsXArray[index].Value;
                        break;
                    default:
                        if (((RadioConfig)m_rc1Rc2.Value == RadioConfig.IS95) && ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile))
                            xVal = _markerAbsXArray[index].Value * 2.0;
                        else
                            xVal = _markerAbsXArray[index].Value;
                        break;
                }
                

                // The point count comes from the marker's own trace, found by its one-based number
                // minus one.
                int numPoints = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
                if (numPoints == 1)//Marker opn trace-6
                {
                    _markerXIndexArray[index].Value = 0;
                    return;
                }
                // Example: on a mobile trace at index 8 with 10 points, an X of 4.5 gives index 9,
                // while an X of 5 gives 10, which is past the end and yields NaN.
                if (xVal >= 0 && xVal <= numPoints - 1)
                {
                    _markerXIndexArray[index].Value = xVal;
                }
                else
                {
                    _markerXIndexArray[index].Value = double.NaN;
                }
            }
            else
            {
                _markerXIndexArray[index].Value = double.NaN;
            }
        }
    }

	/// <summary>
	/// Resets a marker's in-chip value to 0 when a trace change puts the marker on trace index 5.
	/// </summary>
	public class MarkerInChipDepInfo : ParameterArrayDepInfo
	{
		private IDoubleParameterArray m_markerInChipArray;
        private IIntParameterArray m_markerTraceArray;
        public MarkerInChipDepInfo(IDoubleParameterArray markerInChip,IIntParameterArray markerTraceArray) :
			base(markerInChip, null, new Type[] { typeof(MarkerTraceArrayDepInfo) })
		{
			m_markerInChipArray = markerInChip;
            m_markerTraceArray = markerTraceArray;
        }

		public override void Adjust()
		{
			ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (depInfo == null)
				return;
			// Only a FakeMarkerTraceArrayDepInfo instigator is acted on; any other change leaves
			// the in-chip values alone.
			if(depInfo is FakeMarkerTraceArrayDepInfo)
			{
                int markerTraceIndex = m_markerTraceArray[depInfo.ChangedIndex].Value - 1;
                switch (markerTraceIndex)
                {
                    case 5:
                        m_markerInChipArray[depInfo.ChangedIndex].Value = 0;
                        break;
                    default:
                        break;
                }         
            }
		}
	}

    /// <summary>
    /// Step provider for marker X that moves by exactly 1 per call; only the sign of stepCount
    /// matters, and zero counts as upward.
    /// </summary>
    public class RhoMarkerXStepProvider : INumericStepProvider
    {

        public RhoMarkerXStepProvider()
        {
        }

        public double GetNextValue(double curVal, int stepCount)
        {

            // A NaN X is returned as it is and is never turned into a number.
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            double stepVal = 1;
            if (stepCount < 0)
                return curVal - stepVal;
            else
                return curVal + stepVal;
        }
    }

    /// <summary>
    /// Moves X by one unit per raw tick, so 4 with -3 ticks gives 1; a NaN X is returned unchanged.
    /// </summary>
    public class RhoMarkerXRpgProvider : INumericStepProvider
    {

        public RhoMarkerXRpgProvider()
        {
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            double stepVal = 1;
            return curVal + rawTicks * stepVal;
        }
    }
	   
	 
	  /// <summary>
	  /// Marker type rule that ignores changes while the marker's trace enum value is 5 and its
	  /// type is Delta, and otherwise runs MarkerTypeChanged once per change.
	  /// </summary>
	  public class RhoMarkerTypeArrayDepInfo : MarkerTypeArrayDepInfo
    {

        private IEnumParameterArray m_markerTraceArray;

        public RhoMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
            IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency,
            IEnumParameterArray markerTraceArray) :
            base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray, markerStateArray, isMarkerCoupling, centerFrequency)
        {
            _name = typeof(MarkerTypeArrayDepInfo).Name;
            m_markerTraceArray = markerTraceArray;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            int traceNum = (int)m_markerTraceArray[indexThatChanged].Value;
            MarkerType type = (BriroDor.Measurements.MarkerDepInfos.MarkerType)_markerTypeArray[indexThatChanged].Value;
            // In the ignored case _isFirstChanged is not touched, so it keeps the value left by an
            // earlier change.
            if (!((traceNum == 5) && (type == MarkerType.Delta)))
            {
                _isFirstChanged = true;
                MarkerTypeChanged(indexThatChanged);
            }

        }
        public override void ElementChanged(int indexThatChanged)
        {

            int traceNum = (int)m_markerTraceArray[indexThatChanged].Value;
            MarkerType type = (BriroDor.Measurements.MarkerDepInfos.MarkerType)_markerTypeArray[indexThatChanged].Value;
            if (!((traceNum == 5) && (type == MarkerType.Delta)))
            {
                // When ElementFirstChanged has already handled this change, the flag stops a
                // second MarkerTypeChanged call and is then cleared; a change that arrives only
                // here is handled here.
                if (!_isFirstChanged)
                {
                    MarkerTypeChanged(indexThatChanged);
                }
                _isFirstChanged = false;
            }

        }

        /// <summary>
        /// Absolute X is reset to 0 only when the previous type was None; a switch between Normal
        /// and Delta keeps the current X.
        /// </summary>
        protected override void InitMarkerXValue(int index)
        {
            if (_markerTypeArray[index].PreviousValue.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.None))
            {
                _markerAbsXArray[index].Value = 0;
            }
        }
    }

    /// <summary>
    /// Keeps IQ chips plus chip offset at or below 1536 by shrinking the IQ chips when the sum is
    /// larger.
    /// </summary>
    public class RhoIqChipsDepInfo : DataObjDepInfo
    {
        private Keysight.SA.Data.IIntParameter m_IqChips;
        private Keysight.SA.Data.IIntParameter m_ChipOffset;
        private const int OneSlotIqChips = 1536;

        public RhoIqChipsDepInfo(IIntParameter chipOffset, IIntParameter iqChips, Type[] superiors)
            : base(iqChips, superiors)
		{
            m_IqChips = iqChips;
            m_ChipOffset = chipOffset;
		}

        /// <summary>
        /// The base handling runs first, and then the limit is applied.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            AdjustMaxValue();
        }

        public override void Adjust()
        {
            AdjustMaxValue();
        }

        private void AdjustMaxValue()
        {
            // Example: an offset of 600 with 1000 chips sums to 1600, so the chips become 936; a
            // sum of exactly 1536 is kept.
            if (OneSlotIqChips < (m_IqChips.Value + m_ChipOffset.Value))
            {
                int maxSpanOffset = m_ChipOffset.Value;
                int correctedFftSpan = m_IqChips.Value;
                correctedFftSpan = OneSlotIqChips - maxSpanOffset;
                m_IqChips.Value = correctedFftSpan;
            }
        }
    }

    /// <summary>
    /// Applies the same 1536 limit as RhoIqChipsDepInfo, but trims the chip offset, which is the
    /// parameter this rule wraps.
    /// </summary>
    public class RhoChipOffsetDepInfo : DataObjDepInfo
    {
        private Keysight.SA.Data.IIntParameter m_IqChips;
        private Keysight.SA.Data.IIntParameter m_ChipOffset;
        private const int OneSlotIqChips = 1536;

        public RhoChipOffsetDepInfo(IIntParameter chipOffset, IIntParameter iqChips, Type[] superiors)
            : base(chipOffset, superiors)
        {
            m_IqChips = iqChips;
            m_ChipOffset = chipOffset;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            AdjustMaxValue();
        }

        public override void Adjust()
        {
            AdjustMaxValue();
        }

        private void AdjustMaxValue()
        {
            // Example: 1000 chips with an offset of 600 sums to 1600, so the offset becomes 536.
            if (OneSlotIqChips < (m_IqChips.Value + m_ChipOffset.Value))
            {
                int maxSpanOffset = m_ChipOffset.Value;
                int correctedFftSpan = m_IqChips.Value;
                maxSpanOffset = OneSlotIqChips - correctedFftSpan;
                m_ChipOffset.Value = maxSpanOffset;
            }
        }
    }

    /// <summary>
    /// ADC dither state rule built from the dictionary's dither, IF bandwidth and IF gain
    /// parameters and the input port, with IfGainStateDepInfo and SignalInputPortDepInfo as its
    /// listed types.
    /// </summary>
    public class RhoAdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        public RhoAdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState), data, false, null,
            data.SafeGet<IFrequencyParameter>(NameStrings.IfBw), data.SafeGet<IBooleanParameter>("IFGain"),
            IoUtils.InputPort,
            new Type[] { typeof(IfGainStateDepInfo), typeof(SignalInputPortDepInfo) })
        {

        }


    }
    /// <summary>
    /// A change to the active set threshold itself turns its auto mode off.
    /// </summary>
    public class ActiveSetThresholdDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_ActiveSetThresholdAuto;

        public ActiveSetThresholdDepInfo(IDataDictionary data)
            : base((IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "Active Set Threshold"), typeof(ActiveSetThresholdAutoDepInfo))
        {
            m_ActiveSetThresholdAuto = data.SafeGet<IBooleanParameter>("Active Set Threshold Auto");
        }

        public override void FirstChange()
        {
            // FirstChange does nothing except clear the auto flag.
            m_ActiveSetThresholdAuto.Value = false;
        }
    }


    /// <summary>
    /// Wraps the active set threshold auto flag and uses the default base behaviour.
    /// </summary>
    public class ActiveSetThresholdAutoDepInfo : DataObjDepInfo
    {

        public ActiveSetThresholdAutoDepInfo(IDataDictionary data)
            : base((IBooleanParameter)DDUtil.NullCheck(data, "Active Set Threshold Auto"))
        {
        }
    }
    #region autoscaling dependency info

    /// <summary>
    /// Auto-scale switch for the magnitude-error X axis, tied to that axis's scale division and
    /// reference DepInfos.
    /// </summary>
    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Being static, this array is shared by every instance.
        /// </summary>
        private static readonly Type[] m_sups = new Type[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) };
        public XAutoScalingMagErrorDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["XScaleAutoMag"], m_sups)
        {
        }
    }

    /// <summary>
    /// Auto-scale switch for the phase-error X axis, tied to its scale division and reference
    /// DepInfos.
    /// </summary>
    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        private static readonly Type[] m_sups = new Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) };
        public XAutoScalingPhaseErrorDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["XScaleAutoPhase"], m_sups)
        {
        }
    }
    /// <summary>
    /// Auto-scale switch for the EVM X axis, tied to its scale division and reference DepInfos.
    /// </summary>
    public class XAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        private static readonly Type[] m_sups = new Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) };
        public XAutoScalingEvmDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["XScaleAutoEvm"], m_sups)
        {
        }
    }

    /// <summary>
    /// Recomputes the magnitude-error X scale division through XScaleUtilities.SetScaleDivValue
    /// when its auto switch or the trace update changes.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;
        private static readonly Type[] m_sups = new Type[] { typeof(XAutoScalingMagErrorDepInfo), typeof(TraceUpdatedDepInfo) };
        public XScaleDivMagErrorDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info["XScaleDivMag"], info, m_sups)
        {
            // The division parameter is the one handed to the base, read back from _externalObj.
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_MeasInterval = info.SafeGet<IIntParameter>("MeasInterval");
        }

        public override void Adjust()
        {
            // Adjust does nothing when no instigator is set.
            if (_dependencyResolver.Instigator == null)
                return;
            // The IS-95 reverse flag is read from the data dictionary on each call, so a new radio
            // device or config takes effect at the next adjustment.
            bool isIs95Reverse = RhoCommon.IsIs95Reverse(_data);
            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv,isIs95Reverse);
        }
    }
    /// <summary>
    /// Phase-error counterpart of XScaleDivMagErrorDepInfo, built on the XScaleDivPhase,
    /// XScaleAutoPhase and MeasInterval parameters.
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;
        private static readonly Type[] m_sups = new Type[] { typeof(XAutoScalingPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) };
        public XScaleDivPhaseErrorDepInfo(IDataDictionary info)
            : base((IDoubleParameter)info["XScaleDivPhase"], info, m_sups)
        {
            m_xScaleDiv = (IDoubleParameter)_externalObj;
            m_xAutoScaling = info.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_MeasInterval = info.SafeGet<IIntParameter>("MeasInterval");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;
            bool isIs95Reverse = RhoCommon.IsIs95Reverse(_data);
            XScaleUtilities.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv,isIs95Reverse);
        }
    }
    #endregion
}
