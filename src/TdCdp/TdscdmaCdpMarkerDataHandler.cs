/*
 * Keeps the twelve TD-SCDMA code-domain markers consistent across several ways of entering X, and
 * computes their X and Y readouts from the measurement's result traces. InitializeEvents attaches
 * handlers to the chip and display arrays that InitializeLocal fetches, so it depends on
 * InitializeLocal having run first. Entries in the index, chip and display arrays each reach a
 * handler that turns the entry into the single absolute X position the marker keeps. A delta
 * marker adds its reference marker's absolute position to the entry. The readout methods convert
 * that absolute position back into chip, display or SCPI values and look it up in the trace
 * selected by the marker's trace number. They return NaN when the marker is off, is on an
 * unsuitable trace, or is out of range.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdCdp
{
    public class TdscdmaCdpMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Samples per chip on the ComplexIQ trace when Interpolation is on, so chip 3 maps to
        /// absolute position 24.
        /// </summary>
        private const int PointsPerChip = 8;
        /// <summary>
        /// Marker count handed to the base handler; it equals the twelve-element size of the
        /// factory's marker arrays.
        /// </summary>
        private const int MarkerNum = 12;
        /// <summary>
        /// Per-marker X entered in chips, fetched under the MarkerChip key that the factory gives
        /// its chip array; the handler applies it only for ComplexIQ and symbol-domain traces.
        /// </summary>
        private IDoubleParameterArray _markerXChipDataArray;
        /// <summary>
        /// Per-marker X used by the CDPower and CDError views, fetched under the same key as the
        /// factory's display array.
        /// </summary>
        private IDoubleParameterArray _markerXDisplayDataArray;
        /// <summary>
        /// Result traces indexed by a MarkerTrace value cast to int; each entry's Value is the
        /// array of Y points that the readouts index.
        /// </summary>
        private SAListParameterArray<double> _resultTraceArray;
        /// <summary>
        /// While true, IsDeltaYAchievable refuses Y deltas that pair CDEfull with CDPower or
        /// CDError.
        /// </summary>
        private IBooleanParameter _normalize;
        /// <summary>
        /// Together with _chipOffset, bounds the positions where complex values are read: from
        /// ChipOffset to ChipOffset + IqChips − 1.
        /// </summary>
        private IIntParameter _iqChips;
        private IIntParameter _chipOffset;
        /// <summary>
        /// Decides whether ComplexIQ positions are scaled by PointsPerChip.
        /// </summary>
        private IBooleanParameter _interpolation;

        public TdscdmaCdpMarkerDataHandler(IDataDictionary dic)
            : base(MarkerNum, dic)
        {
        }

        /// <summary>
        /// Fetches every parameter this handler reads later; the chip and display keys are the ones
        /// the factory assigns to its arrays.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            _markerXChipDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerChip");
            _markerXDisplayDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXDisplayValue");

            _resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");

            _normalize = _dataDictionary.SafeGet<IBooleanParameter>("Normalize");
            _iqChips = _dataDictionary.SafeGet<IIntParameter>("IqChips");
            _chipOffset = _dataDictionary.SafeGet<IIntParameter>("ChipOffset");
            _interpolation = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation");
        }

        /// <summary>
        /// Registers both the changed and the touched notifications of the chip and display arrays
        /// to the same handlers, so the handlers run on a touch as well as on a change in value.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventConnectionManager.Add(_markerXChipDataArray,
                                        MarkerXChipDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(_markerXChipDataArray,
                                                     MarkerXChipDataTouchedOrChanged);

            _eventConnectionManager.Add(_markerXDisplayDataArray, MarkerXDisplayDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(_markerXDisplayDataArray,
                                                     MarkerXDisplayDataTouchedOrChanged);
        }
 
        /// <summary>
        /// Turns an index entry into the marker's absolute X. For a delta marker the entry is an
        /// offset: a reference at 40 and an entry of 5 give 45. An absolute marker takes the entry
        /// as it is. The method does nothing while the marker is off.
        /// </summary>
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            // FindIndex maps the element that raised the event back to its marker slot.
            int index = MarkerXIndexDataArray.FindIndex(sender);

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    // GetMarkerReference is treated as one-based; subtracting one gives the
                    // reference marker's array slot.
                    int referenceIndex = GetMarkerReference(index) - 1;
                    SetMarkerAbsXPosition(index,
                                          GetMarkerAbsXPosition(referenceIndex) +
                                          MarkerXIndexDataArray[index].Value);
                }
                else
                {
                    SetMarkerAbsXPosition(index, MarkerXIndexDataArray[index].Value);
                }
            }
        }

        /// <summary>
        /// After the base handler records the new type, this chooses the marker's trace from the
        /// current ViewSwitch view. It does so only while the marker is off and only for Absolute
        /// or Delta types; any other type leaves the trace unchanged.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            int index = MarkerXIndexDataArray.FindIndex(sender);

            if (GetMarkerState(index))
            {
                return;
            }

            object value;
            MarkerDepInfos.MarkerType markerType = GetMarkerType(index);

            switch (markerType)
            {
                case MarkerDepInfos.MarkerType.Absolute:
                case MarkerDepInfos.MarkerType.Delta:
                    IEnumParameter viewSwitch = (IEnumParameter)_dataDictionary.SafeGet("ViewSwitch");
                    // The CDP view maps to CDPower, the CDE view to CDError, CodeDomain to
                    // SymbolPower, and every other view to Evm.
                    switch ((ViewSelect)viewSwitch.Value)
                    {
                        case ViewSelect.CDPView:
                            MarkerTraceDataArray[index].Value = MarkerTrace.CDPower;
                            break;
                        case ViewSelect.CDEView:
                            MarkerTraceDataArray[index].Value = MarkerTrace.CDError;
                            break;
                        case ViewSelect.CodeDomain:
                            MarkerTraceDataArray[index].Value = MarkerTrace.SymbolPower;
                            break;
                        default:
                            MarkerTraceDataArray[index].Value = MarkerTrace.Evm;
                            break;
                    }
                    break;
            }

        }

        /// <summary>
        /// When a marker turns on, binds it to the current view's trace using the same mapping as
        /// MarkerTypeValueChanged; turning a marker off leaves its trace as it was.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            base.MarkerStateValueChanged(sender, args);
            int index = MarkerXIndexDataArray.FindIndex(sender);

            if (!GetMarkerState(index))
            {
                return;
            }
         
            IEnumParameter viewSwitch = (IEnumParameter)_dataDictionary.SafeGet("ViewSwitch");
            switch ((ViewSelect)viewSwitch.Value)
            {
                case ViewSelect.CDPView:
                    MarkerTraceDataArray[index].Value = MarkerTrace.CDPower;
                    break;
                case ViewSelect.CDEView:
                    MarkerTraceDataArray[index].Value = MarkerTrace.CDError;
                    break;
                case ViewSelect.CodeDomain:
                    MarkerTraceDataArray[index].Value = MarkerTrace.SymbolPower;
                    break;
                default:
                    MarkerTraceDataArray[index].Value = MarkerTrace.Evm;
                    break;
            }
        }

        /// <summary>
        /// Skips the base X handling for ComplexIQ markers, whose position is applied through the
        /// chip array handler.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = MarkerXDataArray.FindIndex(sender);
  
            if (GetMarkerTrace(index) != (int)MarkerTrace.ComplexIQ)
            {
                base.MarkerXDataTouchedOrChanged(sender, args);
            }
        }

        /// <summary>
        /// Applies a chip entry only to markers that are on and sit on ComplexIQ, SymbolPower,
        /// Symbols, EVMSymbol or CDEfull; chip entries for markers on other traces are ignored.
        /// </summary>
        protected void MarkerXChipDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = _markerXChipDataArray.FindIndex(sender);

            if (GetMarkerTrace(index) != (int)MarkerTrace.ComplexIQ
                && GetMarkerTrace(index) != (int)MarkerTrace.SymbolPower
                && GetMarkerTrace(index) != (int)MarkerTrace.Symbols
                && GetMarkerTrace(index) != (int)MarkerTrace.EVMSymbol
                && GetMarkerTrace(index) != (int)MarkerTrace.CDEfull)
            {
                return;
            }

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int referenceIndex = GetMarkerReference(index) - 1;
                    double tempXPos = GetMarkerAbsXPosition(referenceIndex) + _markerXChipDataArray[index].Value;
                    // With interpolation, a ComplexIQ chip offset is scaled to samples: a
                    // reference at 16 and an offset of 2 give 16 + 2 × 8 = 32. Other traces add
                    // the chip value unscaled.
                    if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ && _interpolation.Value)
                    {
                        SetMarkerAbsXPosition(index, GetMarkerAbsXPosition(referenceIndex) + _markerXChipDataArray[index].Value * PointsPerChip);
                    }
                    else
                    {
                        SetMarkerAbsXPosition(index, (tempXPos));
                    }
                }
                else
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ && _interpolation.Value)
                    {
                        // Absolute chip 5 on an interpolated ComplexIQ trace becomes position 40.
                        SetMarkerAbsXPosition(index, (_markerXChipDataArray[index].Value) * PointsPerChip);
                    }
                    else
                    {
                        SetMarkerAbsXPosition(index, (_markerXChipDataArray[index].Value));
                    }
                }
            }
        }

        /// <summary>
        /// Applies a display entry only to CDPower and CDError markers that are on, either as the
        /// absolute position or as an offset from the reference marker.
        /// </summary>
        protected void MarkerXDisplayDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = _markerXDisplayDataArray.FindIndex(sender);

            if (GetMarkerTrace(index) != (int)MarkerTrace.CDPower
                && GetMarkerTrace(index) != (int)MarkerTrace.CDError)
            {
                return;
            }

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int referenceIndex = GetMarkerReference(index) - 1;
                    double tempXPos = GetMarkerAbsXPosition(referenceIndex) + _markerXDisplayDataArray[index].Value;
                    SetMarkerAbsXPosition(index, tempXPos);
                }
                else
                {
                    SetMarkerAbsXPosition(index, _markerXDisplayDataArray[index].Value);
                }
            }
        }

        /// <summary>
        /// Converts the absolute position back to chips by dividing by PointsPerChip for an
        /// interpolated ComplexIQ marker, so position 40 reads as chip 5; other accepted traces
        /// return the position unchanged.
        /// </summary>
        public double GetMarkerChipIndex(int index)
        {
            //only valid if the trace is iq or symbol and the state is on; otherwise return NaN
            if (GetMarkerTrace(index) != (int)MarkerTrace.ComplexIQ
                && GetMarkerTrace(index) != (int)MarkerTrace.SymbolPower
                && GetMarkerTrace(index) != (int)MarkerTrace.Symbols
                && GetMarkerTrace(index) != (int)MarkerTrace.EVMSymbol
                && GetMarkerTrace(index) != (int)MarkerTrace.CDEfull)
            {
                return Double.NaN;
            }

            if (GetMarkerState(index))
            {
                double xPosition = GetMarkerAbsXPosition(index);
                if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
                {
                    double ratio = _interpolation.Value ? PointsPerChip : 1;
                    return xPosition / ratio;
                }
                else
                {
                    return (xPosition);
                }
            }

            return Double.NaN;
        }

        /// <summary>
        /// Reads the Y point nearest the marker's X on the marker's own trace. It returns NaN for
        /// ComplexIQ markers, for markers that are off, for an empty trace, and for a NaN or
        /// infinite position.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            var absYValueArray = _resultTraceArray[GetMarkerTrace(index)].Value;

            if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
            {
                return Double.NaN;
            }

            if (!GetMarkerState(index) || absYValueArray.Length == 0)
            {
                return Double.NaN;
            }

            double absXPos = GetMarkerAbsXPosition(index);

            if (Double.IsNaN(absXPos) || Double.IsNegativeInfinity(absXPos) || Double.IsPositiveInfinity(absXPos))
            {
                return Double.NaN;
            }

            // Checking the rounded position keeps the index in range: 4.6 on a 5-point
            // trace is rejected, since rounding gives 5.
            if (absXPos < 0 || Math.Round(absXPos) >= absYValueArray.Length)
            {
                return Double.NaN;
            }

            return (double)absYValueArray[(int)Math.Round(absXPos)];
        }

        /// <summary>
        /// Produces the SCPI Y readout. An absolute ComplexIQ marker reports the imaginary part,
        /// and other traces report their Y value. A delta marker reports its difference from the
        /// reference only when IsDeltaYAchievable accepts the pair of traces. Any other marker type
        /// reads NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Absolute))
            {
                if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
                {
                    return GetMarkerComplexImag(index);
                }
                else
                {
                    return GetMarkerAbsYPosition(index);
                }
            }
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
            {
                int referenceIndex = GetMarkerReference(index) - 1;
                if (IsDeltaYAchievable(index, referenceIndex))
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
                    {
                        return GetMarkerComplexImag(index) - GetMarkerComplexImag(referenceIndex);
                    }
                    else
                    {
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(referenceIndex);
                    }
                }
                return Double.NaN;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Produces the SCPI X readout in the same pattern as GetMarkerScpiY. A ComplexIQ marker
        /// reports the real part, so its X and Y readouts form a real and imaginary pair. Deltas
        /// are subject to IsDeltaXAchievable.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Absolute)
            {
                if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
                {
                    return GetMarkerComplexReal(index);
                }
                else
                {
                    return GetMarkerAbsXPosition(index);
                }
            }
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
            {
                int refIndex = GetMarkerReference(index) - 1;
                if (IsDeltaXAchievable(index, refIndex))
                {
                    if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
                    {
                        return GetMarkerComplexReal(index) - GetMarkerComplexReal(refIndex);
                    }
                    else
                    {
                        return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
                    }
                }
                return Double.NaN;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Returns the absolute position without rounding. It gives NaN when the marker is off or
        /// the position lies outside 0 to length − 1: on a 5-point trace, 4.0 passes but 4.6 does
        /// not.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
            {

                return Double.NaN;
            }

            double numberOfXIndecies = _resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double xPos = GetMarkerAbsXPosition(index);

            //Return NaN whenever the provided X index exceeds the total number of x indicies for the provided ytrace.
            if ((xPos > numberOfXIndecies - 1) || (xPos < 0))
            {
                return Double.NaN;
            }

            return xPos;
        }

        /// <summary>
        /// Supplies the readout for the factory's MarkerChip array. An absolute marker reports its
        /// position in chips. A delta marker reports the chip difference from its reference, which
        /// must be on ComplexIQ, SymbolPower, Symbols or EVMSymbol. For example, interpolated
        /// ComplexIQ markers at 48 and 16 give 6 − 2 = 4 chips.
        /// </summary>
        public double GetMarkerScpiXChip(int index)
        {
            if (!GetMarkerState(index))
            {
                return Double.NaN;
            }

            if (GetMarkerTrace(index) != (int)MarkerTrace.ComplexIQ
                && GetMarkerTrace(index) != (int)MarkerTrace.SymbolPower
                && GetMarkerTrace(index) != (int)MarkerTrace.Symbols
                && GetMarkerTrace(index) != (int)MarkerTrace.EVMSymbol
                && GetMarkerTrace(index) != (int)MarkerTrace.CDEfull)
            {
                return Double.NaN;
            }

            double numberOfXindicies = _resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double xPos = GetMarkerAbsXPosition(index);
            // The divisor comes from this marker's trace and is also applied to the reference
            // position below.
            double ratio = GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ && _interpolation.Value ? PointsPerChip : 1;

            var xPosition = xPos / ratio;
            numberOfXindicies = numberOfXindicies / ratio;
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Absolute)
            {
                return xPosition;
            }

            var referenceIndex = GetMarkerReference(index) - 1;
            if (GetMarkerTrace(referenceIndex) != (int) MarkerTrace.ComplexIQ 
                && GetMarkerTrace(referenceIndex) != (int) MarkerTrace.SymbolPower
                && GetMarkerTrace(referenceIndex) != (int) MarkerTrace.Symbols 
                && GetMarkerTrace(referenceIndex) != (int) MarkerTrace.EVMSymbol)
            {
                return Double.NaN;
            }

            var tempxPos = GetMarkerAbsXPosition(referenceIndex);
            var tempxPosition = tempxPos / ratio;
            return xPosition - tempxPosition;
        }

        /// <summary>
        /// Supplies the readout for the factory's MarkerXDisplayValue array, for CDPower and
        /// CDError markers only. It returns the absolute position, or for a delta marker the
        /// difference from the reference position, without checking the reference marker's trace.
        /// </summary>
        public double GetMarkerDisplayScpiXData(int index)
        {
            if (!GetMarkerState(index))
            {
                return Double.NaN;
            }

            if (GetMarkerTrace(index) != (int)MarkerTrace.CDPower && GetMarkerTrace(index) != (int)MarkerTrace.CDError)
            {
                return Double.NaN;
            }

            double numberOfXindicies = _resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double xPos = GetMarkerAbsXPosition(index);

            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Absolute)
            {
                return xPos;
            }

            var refIndex = GetMarkerReference(index) - 1;

            var tempxPos = GetMarkerAbsXPosition(refIndex);

            return xPos - tempxPos;
        }

        /// <summary>
        /// Reads the CDError point nearest xPos, applying the same NaN, infinity and rounded-range
        /// checks as GetMarkerAbsYPosition.
        /// </summary>
        public double GetCDEValue(double xPos)
        {
            var cdeValues = _resultTraceArray[(int)MarkerTrace.CDError].Value;
            if (Double.IsNaN(xPos) || Double.IsNegativeInfinity(xPos) || Double.IsPositiveInfinity(xPos))
            {
                return Double.NaN;
            }

            if (xPos < 0 || Math.Round(xPos) >= cdeValues.Length)
            {
                return Double.NaN;
            }

            return (double)cdeValues[(int)Math.Round(xPos)];
        }

        /// <summary>
        /// Reads the CDPower point nearest xPos, applying the same checks as GetCDEValue.
        /// </summary>
        public double GetCDPValue(double xPos)
        {
            var cdpValues = _resultTraceArray[(int)MarkerTrace.CDPower].Value;

            if (Double.IsNaN(xPos) || Double.IsNegativeInfinity(xPos) || Double.IsPositiveInfinity(xPos))
            {
                return Double.NaN;
            }

            if (xPos < 0 || Math.Round(xPos) >= cdpValues.Length)
            {
                return Double.NaN;
            }

            return (double)cdpValues[(int)Math.Round(xPos)];
        }

        /// <summary>
        /// Decides whether two markers' Y values may be subtracted. It accepts identical traces,
        /// Symbols with SymbolPower, a ComplexIQ marker against a symbol-domain reference, and
        /// CDError with CDPower.
        /// </summary>
        private bool IsDeltaYAchievable(int index, int refIndex)
        {
            if (GetMarkerTrace(index) == GetMarkerTrace(refIndex))
            {
                return true;
            }

            if (GetMarkerTrace(index) == (int)MarkerTrace.Symbols || GetMarkerTrace(index) == (int)MarkerTrace.SymbolPower)
            {
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.SymbolPower ||
                    GetMarkerTrace(refIndex) == (int)MarkerTrace.Symbols)
                {
                    return true;
                }
            }
            
            if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
            {
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.Symbols
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.SymbolPower
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.EVMSymbol
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.CDEfull)
                {
                    return true;
                }
            }
            

            if (GetMarkerTrace(index) == (int)MarkerTrace.CDError || GetMarkerTrace(index) == (int)MarkerTrace.CDPower)
            {
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.CDError
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.CDPower)
                {
                    return true;
                }
            }

            // Identical traces and CDPower/CDError pairs have already returned true above, so this
            // block only adds CDEfull paired with CDPower or CDError, and only while Normalize is
            // off.
            if ((GetMarkerTrace(index) == (int)MarkerTrace.CDPower
                 || GetMarkerTrace(index) == (int)MarkerTrace.CDError
                 || GetMarkerTrace(index) == (int)MarkerTrace.CDEfull))
            {
                if ((GetMarkerTrace(refIndex) == (int)MarkerTrace.CDPower
                     || GetMarkerTrace(refIndex) == (int)MarkerTrace.CDError
                     || GetMarkerTrace(refIndex) == (int)MarkerTrace.CDEfull))
                {
                    if (!_normalize.Value)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// X counterpart of IsDeltaYAchievable, without the Normalize rule. It accepts identical
        /// traces, any two of Symbols, SymbolPower, EVMSymbol and CDEfull, a ComplexIQ marker
        /// against one of those four, and CDError with CDPower.
        /// </summary>
        private bool IsDeltaXAchievable(int index, int refIndex)
        {
            if (GetMarkerTrace(index) == GetMarkerTrace(refIndex))
            {
                return true;
            }

            if ((GetMarkerTrace(index) == (int)MarkerTrace.Symbols
                 || GetMarkerTrace(index) == (int)MarkerTrace.SymbolPower
                 || GetMarkerTrace(index) == (int)MarkerTrace.EVMSymbol
                 || GetMarkerTrace(index) == (int)MarkerTrace.CDEfull) && 
                 ((GetMarkerTrace(refIndex) == (int) MarkerTrace.SymbolPower 
                  || GetMarkerTrace(refIndex) == (int) MarkerTrace.Symbols)
                 ||
                 (GetMarkerTrace(refIndex) == (int) MarkerTrace.EVMSymbol 
                  || GetMarkerTrace(refIndex) == (int) MarkerTrace.CDEfull)))
            {
                return true;
            }

            if (GetMarkerTrace(index) == (int)MarkerTrace.ComplexIQ)
            {
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.Symbols
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.SymbolPower
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.EVMSymbol
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.CDEfull)
                {
                    return true;
                }
            }

            if (GetMarkerTrace(index) == (int)MarkerTrace.CDError || GetMarkerTrace(index) == (int)MarkerTrace.CDPower)
            {
                if (GetMarkerTrace(refIndex) == (int)MarkerTrace.CDError
                    || GetMarkerTrace(refIndex) == (int)MarkerTrace.CDPower)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the real part at the marker. The position must lie between ChipOffset and
        /// ChipOffset + IqChips − 1; it is then scaled by PointsPerChip when interpolating and
        /// rounded. With offset 0, 64 chips and interpolation on, position 3.4 passes and reads
        /// sample 27.
        /// </summary>
        public double GetMarkerComplexReal(int index)
        {
            var markerXPos = GetMarkerAbsXPosition(index);

            if (_chipOffset.Value > markerXPos || _chipOffset.Value + _iqChips.Value - 1 < markerXPos)
            {
                return Double.NaN;
            }
            var complexIQTraceReal = _resultTraceArray[(int)MarkerTrace.ComplexIQ].Value;
            double ratio = _interpolation.Value ? PointsPerChip : 1;
            var complexRealIndex = (int)Math.Round(markerXPos * ratio);
            
            if (complexRealIndex < 0 || complexRealIndex >= complexIQTraceReal.Length)
            {
                return Double.NaN;
            }

            return (double)complexIQTraceReal[complexRealIndex];
        }

        /// <summary>
        /// Works like GetMarkerComplexReal, but reads the ComplexQ trace to get the imaginary part.
        /// </summary>
        public double GetMarkerComplexImag(int index)
        {
            var markerXPos = GetMarkerAbsXPosition(index);

            if (_chipOffset.Value > markerXPos || _chipOffset.Value + _iqChips.Value - 1 < markerXPos)
            {
                return Double.NaN;
            }
            var complexIQTraceImag = _resultTraceArray[(int)MarkerTrace.ComplexQ].Value;
            double ratio = _interpolation.Value ? PointsPerChip : 1;
            var complexImagIndex = (int) Math.Round(markerXPos * ratio);

            if (complexImagIndex < 0 || complexImagIndex >= complexIQTraceImag.Length)
            {
                return Double.NaN;
            }

            return (double)complexIQTraceImag[complexImagIndex];
        }
    }

    /// <summary>
    /// Holds the display array's key, the same string InitializeLocal uses to fetch that array.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringMarkerDisplay
    {
        public const string MarkerXDisplayValue = "MarkerXDisplayValue";
    }
}
