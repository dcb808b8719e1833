using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// Marker handler for a twelve-marker measurement whose positions live in the base class as
    /// absolute sample indexes; every method here reads or writes that index.
    /// </summary>
    public class TdscdmaEvmMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Points per chip on the Chip trace when interpolation is on; positions on other traces
        /// are always one index per chip.
        /// </summary>
        const int PointsPerChip    = 8;
        /// <summary>
        /// Passed to the base constructor as the number of markers, so marker indexes run 0 to 11.
        /// </summary>
        const int MarkerNum        = 12;
        IDoubleParameterArray m_markerXChipDataArray;
        IDoubleParameterArray m_markerXDisplayDataArray;
        /// <summary>
        /// Per-marker time X inputs for the CADeviation trace, converted to sample indexes through
        /// the sample interval.
        /// </summary>
        ITimeParameterArray m_markerXTimeDisplayDataArray;
        SAListParameterArray<double> m_resultTraceArray;
        IBooleanParameter m_normalize;
        /// <summary>
        /// Seconds-per-sample style factor that converts between CADeviation sample indexes and
        /// time values in both directions.
        /// </summary>
        IDoubleParameter m_sampleInterval;
        IIntParameter m_iqChips;
        /// <summary>
        /// First chip of the accepted chip window; IqChips gives its width.
        /// </summary>
        IIntParameter m_chipOffset;
        IBooleanParameter m_interpolation;

        /// <summary>
        /// All state comes from the data dictionary; nothing is read until InitializeLocal runs.
        /// </summary>
        public TdscdmaEvmMarkerDataHandler(IDataDictionary dic)
            : base(MarkerNum, dic)
        {
        }

        /// <summary>
        /// Fills the fields by name lookup after the base has set up its marker arrays; each key
        /// string must match the dictionary entry exactly as written.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal(); // handles markers

            // The chip, display and time arrays hold one entry per marker; the handlers locate the
            // sender in them to get the marker index.
            m_markerXChipDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerChip");
            m_markerXDisplayDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStringMarkerDisplay.MarkerXDisplayValue);
            m_markerXTimeDisplayDataArray = _dataDictionary.SafeGet<ITimeParameterArray>(NameStringMarkerDisplay.MarkerXTimeDisplayValue);
            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
            m_normalize = _dataDictionary.SafeGet<IBooleanParameter>("Normalize");
            m_sampleInterval = _dataDictionary.SafeGet<IDoubleParameter>("Actural Sample Interval");
            m_iqChips = _dataDictionary.SafeGet<IIntParameter>("IqChips");
            m_chipOffset = _dataDictionary.SafeGet<IIntParameter>("ChipOffset");
            m_interpolation = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation");
        }

        /// <summary>
        /// Each new array is registered through both Add and AddToDataTouched, so one handler
        /// serves both change and touch; it relies on the fields filled by InitializeLocal.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents(); // handles marker events

            _eventConnectionManager.Add(m_markerXChipDataArray, MarkerXChipDataTouchedOrChanged);
            _eventConnectionManager.Add(m_markerXDisplayDataArray, MarkerXDisplayDataTouchedOrChanged);
            _eventConnectionManager.Add(m_markerXTimeDisplayDataArray, MarkerXDisplayTimeDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_markerXChipDataArray, MarkerXChipDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_markerXDisplayDataArray, MarkerXDisplayDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_markerXTimeDisplayDataArray, MarkerXDisplayTimeDataTouchedOrChanged);
        }

        /// <summary>
        /// Sets the absolute position from the generic X array for every trace except Chip, which
        /// is positioned only through the chip array handler.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = MarkerXDataArray.FindIndex(sender);

            // Markers that are off or on the chip trace are not positioned here
            if (!GetMarkerState(index) || GetMarkerTrace(index) == (int)MarkerTrace.Chip)
            {
                return;
            }

            // If the marker is a delta marker
            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                if (GetMarkerTrace(index) != (int)MarkerTrace.CADeviation)
                {
                    // Delta markers store an absolute position: the reference marker's position
                    // plus this marker's offset.
                    this.SetMarkerAbsXPosition(index, this.GetMarkerAbsXPosition(GetMarkerReference(index) - 1) + MarkerXDataArray[index].Value);
                }
                else
                {
                    // CADeviation X values are times; dividing by the sample interval and
                    // truncating gives a sample index, e.g. 2.7 with interval 0.5 gives 5.4,
                    // stored as 5.
                    int indexTime = (int)(MarkerXDataArray[index].Value / m_sampleInterval.Value);
                    this.SetMarkerAbsXPosition(index, this.GetMarkerAbsXPosition(GetMarkerReference(index) - 1) + indexTime);
                }
            }
            else
            {
                if (GetMarkerTrace(index) != (int)MarkerTrace.CADeviation)
                {
                    // For other traces the X value already is a sample index and is stored
                    // unchanged.
                    this.SetMarkerAbsXPosition(index, MarkerXDataArray[index].Value);
                }
                else
                {
                    int indexTime = (int)(MarkerXDataArray[index].Value / m_sampleInterval.Value);
                    this.SetMarkerAbsXPosition(index, indexTime);
                }
            }
        }

        /// <summary>
        /// Index input needs no unit conversion, so it applies to any trace, including Chip, with
        /// only the delta offset added.
        /// </summary>
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = MarkerXIndexDataArray.FindIndex(sender);

            // If any marker is not in use, do nothing
            if (!GetMarkerState(index))
            {
                return;
            }

            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                this.SetMarkerAbsXPosition(index, this.GetMarkerAbsXPosition(GetMarkerReference(index) - 1) + MarkerXIndexDataArray[index].Value);
            }
            else
            {
                this.SetMarkerAbsXPosition(index, MarkerXIndexDataArray[index].Value);
            }
        }

        /// <summary>
        /// After the base handling, a marker that is off gets a default trace chosen from the
        /// current view when its type is Normal or Delta; other types and markers that are on are
        /// left alone.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);

            int index = MarkerXIndexDataArray.FindIndex(sender);
            // Returns when the marker is on, so the trace is reassigned only while the marker is
            // off.
            if (GetMarkerState(index))
            {
                return;
            }

            switch (GetMarkerType(index))
            {
                case BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal:
                case BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta:
                    {
                        IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

                        // View to trace mapping: IQPolar to Polar, CDPView to CDPower, Summary to
                        // RFEnvelope, and any other view to Evm.
                        switch ((ViewSelect)viewSwitch.Value)
                        {
                            case ViewSelect.IQPolar:
                                MarkerTraceDataArray[index].Value = MarkerTrace.Polar;
                                break;
                            case ViewSelect.CDPView:
                                MarkerTraceDataArray[index].Value = MarkerTrace.CDPower;
                                break;
                            case ViewSelect.Summary:
                                MarkerTraceDataArray[index].Value = MarkerTrace.RFEnvelope;
                                break;
                            default:
                                MarkerTraceDataArray[index].Value = MarkerTrace.Evm;
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// When a marker is switched on, assigns its trace from the current view with the same
        /// mapping as MarkerTypeValueChanged; switching off changes nothing here.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            base.MarkerStateValueChanged(sender, args);

            int index = MarkerXIndexDataArray.FindIndex(sender);

            if (!GetMarkerState(index))
            {
                return;
            }

            // The view switch is read on each call, so the trace follows whichever view is active
            // when the marker is turned on.
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            switch ((ViewSelect)viewSwitch.Value)
            {
                case ViewSelect.IQPolar:
                    MarkerTraceDataArray[index].Value = MarkerTrace.Polar;
                    break;
                case ViewSelect.CDPView:
                    MarkerTraceDataArray[index].Value = MarkerTrace.CDPower;
                    break;
                case ViewSelect.Summary:
                    MarkerTraceDataArray[index].Value = MarkerTrace.RFEnvelope;
                    break;
                default:
                    MarkerTraceDataArray[index].Value = MarkerTrace.Evm;
                    break;
            }
        }

        #region TdscdmaEvmMarkerDataHandler Event Handlers

        private void MarkerXChipDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_markerXChipDataArray.FindIndex(sender);

            // Chip inputs are ignored for other traces, whose X arrives through the display or
            // time arrays instead.
            if (GetMarkerTrace(index) != (int)MarkerTrace.Chip
                && GetMarkerTrace(index) != (int)MarkerTrace.IqMag
                && GetMarkerTrace(index) != (int)MarkerTrace.Evm
                && GetMarkerTrace(index) != (int)MarkerTrace.I)
            {
                return;
            }

            // If any marker is not in use, do nothing
            if (!GetMarkerState(index))
            {
                return;
            }

            // If the marker is a delta marker
            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                // Data value-coupled with Abs X Pos
                double markerXPos = GetMarkerAbsXPosition(GetMarkerReference(index) - 1) / ChipScale(GetMarkerReference(index) - 1)
                                    + m_markerXChipDataArray[index].Value;
                if (GetMarkerTrace(index) == (int)MarkerTrace.Chip && m_interpolation.Value)
                {
                    // With interpolation on, the chip value is scaled by 8 to get a sample index.
                    // Example: reference at chip 2 plus delta 1.5 gives index 28. The reference
                    // position is first converted to chips according to its own trace.
                    SetMarkerAbsXPosition(index, markerXPos * PointsPerChip);
                }
                else
                {
                    // Without the Chip-with-interpolation case one index equals one chip, so the
                    // chip sum is stored as is.
                    SetMarkerAbsXPosition(index, markerXPos);
                }
            }
            else
            {
                // Data value-coupled with Abs X Pos
                if (GetMarkerTrace(index) == (int)MarkerTrace.Chip && m_interpolation.Value)
                {
                    // E.g. chip 3.25 with interpolation on is stored as index 26.
                    SetMarkerAbsXPosition(index, m_markerXChipDataArray[index].Value * PointsPerChip);
                }
                else
                {
                    SetMarkerAbsXPosition(index, m_markerXChipDataArray[index].Value);
                }
            }
        }

        /// <summary>
        /// Positions a Summary-trace marker from the display array; display values are used
        /// directly as positions with no unit conversion.
        /// </summary>
        private void MarkerXDisplayDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_markerXDisplayDataArray.FindIndex(sender);

            if (GetMarkerTrace(index) != (int)MarkerTrace.Summary)
            {
                return;
            }

            // If any marker is not in use, do nothing
            if (!GetMarkerState(index))
            {
                return;
            }

            // If the marker is a delta marker
            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                // Data value-coupled with Abs X Pos
                double markerXPos = GetMarkerAbsXPosition(GetMarkerReference(index) - 1) +
                                    m_markerXDisplayDataArray[index].Value;
                // The reference position is added unconverted, whatever trace the reference is on.
                SetMarkerAbsXPosition(index, markerXPos);
            }
            else
            {
                // Data value-coupled with Abs X Pos
                SetMarkerAbsXPosition(index, m_markerXDisplayDataArray[index].Value);
            }
        }

        /// <summary>
        /// Positions a CADeviation-trace marker from a time value, truncating time divided by the
        /// sample interval to a whole sample index.
        /// </summary>
        private void MarkerXDisplayTimeDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_markerXTimeDisplayDataArray.FindIndex(sender);

            if (GetMarkerTrace(index) != (int)MarkerTrace.CADeviation)
            {
                return;
            }

            // If any marker is not in use, do nothing
            if (!GetMarkerState(index))
            {
                return;
            }

            // If the marker is a delta marker
            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                // Data value-coupled with Abs X Pos
                int timeindex = (int)(m_markerXTimeDisplayDataArray[index].Value / m_sampleInterval.Value);
                // E.g. reference at index 40 and a delta of 2.7 with interval 0.5 store index 45.
                double markerXPos = GetMarkerAbsXPosition(GetMarkerReference(index) - 1) +
                                    timeindex;
                SetMarkerAbsXPosition(index, markerXPos);
            }
            else
            {
                // Data value-coupled with Abs X Pos
                int timeindex = (int)(m_markerXTimeDisplayDataArray[index].Value / m_sampleInterval.Value);
                SetMarkerAbsXPosition(index, timeindex);
            }
        }

        #endregion

        // Get only the CHIP number of marker on CHIPx1 mode
        public double GetMarkerChipIndex(int index)
        {
            // Only valid for chip trace
            if (GetMarkerTrace(index) != (int)MarkerTrace.Chip
                && GetMarkerTrace(index) != (int)MarkerTrace.IqMag
                && GetMarkerTrace(index) != (int)MarkerTrace.Evm
                && GetMarkerTrace(index) != (int)MarkerTrace.I)
            {
                // NaN signals that the marker is not on a chip-based trace.
                return double.NaN;
            }

            // A marker that is off also yields NaN.
            if (GetMarkerState(index))
            {
                double markerXPos = GetMarkerAbsXPosition(index);
                if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
                {
                    // Only the interpolated Chip trace divides by eight, e.g. index 20 gives chip
                    // 2.5.
                    double count = m_interpolation.Value ? PointsPerChip : 1.0;
                    double result = markerXPos / count;
                    return result;
                }
                return markerXPos; // No need change for the other traces, because for these traces, one int on indexes means one chip
            }
            else
                return double.NaN;
        }

        #region Marker Display

        /// <summary>
        /// Reads the trace value at the marker's rounded position from the result trace of the
        /// marker's own trace, or NaN when that is not possible.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            ListValue array;

            int trace = GetMarkerTrace(index);
            // The marker's trace value doubles as the index into the result array; the array is
            // read before the Chip test, although Chip markers always get NaN.
            array = m_resultTraceArray[trace].Value;
            if (trace == (int)MarkerTrace.Chip)
                return double.NaN; 

            // Off markers and empty traces give NaN before the position is examined.
            if (!GetMarkerState(index) || array.Length == 0)
            {
                return double.NaN;
            }

            double markerXPos = GetMarkerAbsXPosition(index);

            // Non-finite positions are rejected before rounding, since they cannot become a valid
            // point index.
            if (double.IsNaN(markerXPos) || double.IsNegativeInfinity(markerXPos) ||
                double.IsPositiveInfinity(markerXPos))
            {
                return double.NaN;
            }

            // The rounded position is range-checked, so it never lands past the last point.
            if (markerXPos < 0 || System.Math.Round(markerXPos) >= array.Length)
            {
                // The negative test uses the unrounded value, so -0.3 gives NaN even though it
                // would round to 0.
                return double.NaN;
            }

            // Math.Round rounds half to even, so 4.6 reads point 5 and 2.5 reads point 2.
            return (double)array[(int)System.Math.Round(markerXPos)];
        }

        /// <summary>
        /// SCPI Y value: for Chip markers the Q value at the marker, for other traces the trace
        /// value; delta markers subtract the reference's value when IsDeltaYAchievable allows the
        /// pairing.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            // Absolute type marker gets its data based on a data point index in a particular 'Format'
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
                    return GetMarkerComplexImag(index);

                return GetMarkerAbsYPosition(index);
            }
            // Delta type marker gets its data based both on a reference marker data point index
            // and an absolute workspace's point index in a particular trace 'Format'
            // NOTE: This assumes a connected reference marker
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int refIndex = GetMarkerReference(index) - 1;
                // Pairs that are not achievable, including mismatched traces, return NaN instead
                // of a difference.
                if (IsDeltaYAchievable(index, refIndex))
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
                        return GetMarkerComplexImag(index) - GetMarkerComplexImag(refIndex);

                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refIndex);
                }
                else
                    return double.NaN;
            }
            else // This shouldn't happen
                return double.NaN;
        }

        public override double GetMarkerScpiX(int index)
        {
            // Absolute type marker gets its data based on a data point index in a particular 'Format'
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
                    return GetMarkerComplexReal(index);

                double markerXPos = GetMarkerAbsXPosition(index);                
                if (GetMarkerTrace(index) == (int)MarkerTrace.CADeviation)
                {
                    // E.g. index 250 with interval 0.5 reports 125.
                    double markerScpiX = m_sampleInterval.Value * markerXPos;
                    return markerScpiX;
                }
                return markerXPos;
            }
            // Delta type marker gets its data based both on a reference marker data point index
            // and an absolute workspace's point index in a particular trace 'Format'
            // NOTE: This assumes a connected reference marker
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int refIndex = GetMarkerReference(index) - 1;
                if (IsDeltaXAchievable(index, refIndex))
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
                        return GetMarkerComplexReal(index) - GetMarkerComplexReal(refIndex);

                    // Differences are taken in index space first, then scaled to time for
                    // CADeviation.
                    double markerXDelta = GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
                    if (GetMarkerTrace(index) == (int)MarkerTrace.CADeviation)
                    {
                        double markerScpiX = m_sampleInterval.Value * markerXDelta;
                        return markerScpiX;
                    }
                    return markerXDelta;
                }
                else
                    return double.NaN;
            }
            else // This shouldn't happen
                return double.NaN;
        }

        /// <summary>
        /// Returns the unrounded absolute position, or NaN when the marker is off or outside 0 to
        /// length-1 of its trace; an empty trace therefore always gives NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            double xLength = (m_resultTraceArray[GetMarkerTrace(index)].Value).Length;
            double xPos = GetMarkerAbsXPosition(index);
            if (xPos > xLength - 1 || xPos < 0)
            {
                return double.NaN;
            }
            return xPos;
        }

        /// <summary>
        /// Chip-unit X readback: the position divided by the Chip interpolation factor, and for
        /// non-Normal types the difference from a reference that must also be on a chip-based
        /// trace.
        /// </summary>
        public double GetMarkerScpiXChip(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            if (GetMarkerTrace(index) != (int)MarkerTrace.Chip
                && GetMarkerTrace(index) != (int)MarkerTrace.IqMag
                && GetMarkerTrace(index) != (int)MarkerTrace.Evm
                && GetMarkerTrace(index) != (int)MarkerTrace.I)
            {
                return double.NaN;
            }

            // Data value-coupled with Abs X Pos
            double markerXPos = GetMarkerAbsXPosition(index);
            // Eight for the interpolated Chip trace, one for all others, so the result is always
            // in chips.
            double count = GetMarkerTrace(index) == (int)MarkerTrace.Chip && m_interpolation.Value ? PointsPerChip : 1.0;
            double markerScpiX = markerXPos / count;

            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return markerScpiX;
            }

            // Any type other than Normal is treated as a delta and needs a valid reference.
            int refIndex = GetMarkerReference(index) - 1;
            if (GetMarkerTrace(refIndex) != (int)MarkerTrace.Chip
                && GetMarkerTrace(refIndex) != (int)MarkerTrace.IqMag
                && GetMarkerTrace(refIndex) != (int)MarkerTrace.Evm
                && GetMarkerTrace(refIndex) != (int)MarkerTrace.I)
            {
                return double.NaN;
            }
            double markerXRef = GetMarkerAbsXPosition(refIndex);
            // The reference uses its own divisor, chosen from the reference's own trace and the
            // interpolation flag.
            double markerRefScpiX = markerXRef / ChipScale(refIndex);
            // E.g. a Chip marker at index 40 with interpolation gives 5 chips; a reference on Evm
            // at index 3 gives 3; the result is 2.
            return markerScpiX - markerRefScpiX;
        }

        /// <summary>
        /// Display-unit X readback for Summary-trace markers: the stored position, or its
        /// difference from the reference for non-Normal types.
        /// </summary>
        public double GetMarkerDisplayScpiXData(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            if (GetMarkerTrace(index) != (int)MarkerTrace.Summary)
            {
                return double.NaN;
            }

            // Data value-coupled with Abs X Pos
            double markerScpiX = GetMarkerAbsXPosition(index);

            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return markerScpiX;
            }

            int refIndex = GetMarkerReference(index) - 1;
            // The reference's trace is not checked here, unlike the chip readback.
            double markerRefScpiX = GetMarkerAbsXPosition(refIndex);
            return markerScpiX - markerRefScpiX;
        }

        /// <summary>
        /// Time X readback for CADeviation markers: position times the sample interval, or for
        /// non-Normal types the index difference from the reference times the interval.
        /// </summary>
        public double GetMarkerTimeDisplayScpiXData(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            if (GetMarkerTrace(index) != (int)MarkerTrace.CADeviation)
            {
                return double.NaN;
            }

            // Data value-coupled with Abs X Pos
            double markerXPos = GetMarkerAbsXPosition(index);
            double markerScpiX = markerXPos * m_sampleInterval.Value;

            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return markerScpiX;
            }

            int refIndex = GetMarkerReference(index) - 1;
            double markerRefScpiX = GetMarkerAbsXPosition(refIndex);
            // E.g. index 250, reference 50 and interval 0.5 give 100.
            return (markerXPos - markerRefScpiX) * m_sampleInterval.Value;
        }

        #endregion

        #region Supporting Methods

        private bool IsDeltaYAchievable(int index, int refIndex)
        {
            if (GetMarkerTrace(index) == GetMarkerTrace(refIndex))
            {
                return true;
            }
            if (GetMarkerTrace(index) == (int)MarkerTrace.IqMag || GetMarkerTrace(index) == (int)MarkerTrace.Evm)
            {
                // EVM and Magnitude are mutually achievable
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.Evm || GetMarkerTrace(refIndex) == (int)MarkerTrace.IqMag)
                {
                    return true;
                }
            }
            // The Chip rule holds only with Chip as the delta marker; an IqMag marker with a Chip
            // reference returns false.
            if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
            {
                // Chip and EVM, Magnitude are mutually achievable
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.IqMag || GetMarkerTrace(refIndex) == (int)MarkerTrace.Evm ||
                    GetMarkerTrace(refIndex) == (int)MarkerTrace.I)
                {
                    return true;
                }
            }
            if (GetMarkerTrace(index) == (int)MarkerTrace.CADeviation || GetMarkerTrace(index) == (int)MarkerTrace.Summary)
            {
                // CADeviation and Summary are mutually achievable when not in normalize mode
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.CADeviation || GetMarkerTrace(refIndex) == (int)MarkerTrace.Summary)
                {
                    // With normalize on, CADeviation and Summary are only compatible with the same
                    // trace, which the first test already covered.
                    if (!m_normalize.Value)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// X counterpart of the Y check: same trace, any mix of IqMag, Evm and I, and Chip against
        /// those three as reference; CADeviation and Summary pair only with themselves.
        /// </summary>
        private bool IsDeltaXAchievable(int index, int refIndex)
        {
            if (GetMarkerTrace(index) == GetMarkerTrace(refIndex))
            {
                return true;
            }
            if (GetMarkerTrace(index) == (int)MarkerTrace.IqMag || GetMarkerTrace(index) == (int)MarkerTrace.Evm ||
                GetMarkerTrace(index) == (int)MarkerTrace.I)
            {
                // EVM, Magnitude and I are mutually achievable
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.Evm || GetMarkerTrace(refIndex) == (int)MarkerTrace.IqMag ||
                    GetMarkerTrace(refIndex) == (int)MarkerTrace.I)
                {
                    return true;
                }
            }
            if (GetMarkerTrace(index) == (int)MarkerTrace.Chip)
            {
                // Chip and EVM, Magnitude are mutually achievable
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.IqMag || GetMarkerTrace(refIndex) == (int)MarkerTrace.Evm ||
                    GetMarkerTrace(refIndex) == (int)MarkerTrace.I)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Divisor that turns a marker's stored index into chips: eight for the Chip trace with
        /// interpolation on, otherwise one.
        /// </summary>
        private double ChipScale(int index)
        {
            return GetMarkerTrace(index) == (int)MarkerTrace.Chip && m_interpolation.Value ? PointsPerChip : 1.0;
        }

        /// <summary>
        /// Returns the Chip-trace (I) value at the marker's chip position, or NaN outside the chip
        /// window or the array bounds.
        /// </summary>
        public double GetMarkerComplexReal(int index)
        {
            // Converts by the marker's own trace, so markers on non-Chip traces are already in
            // chips.
            double markerXPos = GetMarkerAbsXPosition(index) / ChipScale(index);

            // The X position, converted to chips, is compared against the chip window from ChipOffset to ChipOffset
            // + IqChips - 1, so this window is in chips, not in interpolated points. Example:
            // offset 10 and 864 chips accept positions 10 through 873.
            if (m_chipOffset.Value > markerXPos || m_chipOffset.Value + m_iqChips.Value -1 < markerXPos)
            {
                return double.NaN;
            }

            ListValue array = m_resultTraceArray[(int)MarkerTrace.Chip].Value;
            // This factor depends only on interpolation, turning chips back into Chip-array
            // points; e.g. an Evm marker at 12 with interpolation on reads point 96.
            double count = m_interpolation.Value ? PointsPerChip : 1.0;
            int index2 = (int)System.Math.Round(markerXPos * count);
            // Rounding can still land past the array end when the window is larger than the stored
            // trace, hence this second check.
            if (index2 < 0 || index2 >= array.Length)
            {
                return double.NaN;
            }

            return (double)array[index2];
        }

        /// <summary>
        /// Imaginary counterpart of GetMarkerComplexReal, using the same chip window and point
        /// mapping but reading the Q trace.
        /// </summary>
        public double GetMarkerComplexImag(int index)
        {
            double markerXPos = GetMarkerAbsXPosition(index) / ChipScale(index);

            if (m_chipOffset.Value > markerXPos || m_chipOffset.Value + m_iqChips.Value - 1 < markerXPos)
            {
                return double.NaN;
            }

            // Reads the Q trace, so the Chip marker's X and Y together give one constellation
            // point.
            ListValue array = m_resultTraceArray[(int)MarkerTrace.Q].Value;
            double count = m_interpolation.Value ? PointsPerChip : 1.0;
            int index2 = (int)System.Math.Round(markerXPos * count);
            if (index2 < 0 || index2 >= array.Length)
            {
                return double.NaN;
            }

            return (double)array[index2];
        }
        
        #endregion
    }

    /// <summary>
    /// Dictionary keys for the per-marker display and time X arrays that InitializeLocal looks up.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringMarkerDisplay
    {
        public const string MarkerXDisplayValue = "MarkerXDisplayValue";
        public const string MarkerXTimeDisplayValue = "MarkerXTimeDisplayValue";
    }
}
