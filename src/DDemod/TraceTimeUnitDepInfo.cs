/*
 * Keeps the per-window XTraceTimeUnit array in step with each window's own X-scale parameters.
 * When one element changes, ElementFirstChanged reads that window's result selection and format.
 * It copies the unit to the trace's time-unit parameter found by DDemodScaleUtils, then rescales
 * the trace's X reference and width between seconds and symbols using SymbolRate. Adjust repeats
 * only the rescale, for indices 0 to 5, when a symbol-rate change started it. IsFixedXScaleUnit
 * filters out traces whose X axis has no time unit.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class TraceTimeUnitDepInfo : ParameterArrayDepInfo
    {
        #region Constructors
        public TraceTimeUnitDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameterArray>("XTraceTimeUnit"), dict, _superiors)
        {
            // _data is assigned before ConnectDataTouchedEvent runs, and every later
            // DDemodScaleUtils lookup receives it.
            _data = dict;
            ConnectDataTouchedEvent();

            // Looked up with 'as', so a missing or differently typed entry leaves the field null,
            // and the first indexing in a change handler then throws.
            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;

            // Explicit cast of the base class's external object, which throws InvalidCastException
            // if that object is not an enum array.
            _traceTimeUnit = (IEnumParameterArray)_externalObj;
        }
        #endregion

        #region Public Methods

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;
            // The unit copy runs before the rescale. UpdateXScaleValues compares the unit's Value
            // with its PreviousValue, so an element whose previous and current units match keeps
            // its reference and width.
            UpdateXScaleTimeUnit(_data, tdt, tft, _traceTimeUnit[indexThatChanged]);
            UpdateXScaleValues(_data, tdt, tft, _traceTimeUnit[indexThatChanged]);
        }

        public override void Adjust()
        {
            base.Adjust();

            // Only a symbol-rate instigator reaches the loop, because the conversions below
            // multiply or divide by SymbolRate. Other instigators end after base.Adjust, and the
            // rescale still happens only for elements whose current and previous units differ.
            if (_dependencyResolver.Instigator is SymbolRateDepInfo)
            {
                for (int i = 0; i < 6; i++)
                {
                    TraceDataType tdt = (TraceDataType)_winTraceData[i].Value;
                    TraceFormatType tft = (TraceFormatType)_winTraceFormat[i].Value;
                    UpdateXScaleValues(_data, tdt, tft, _traceTimeUnit[i]);
                }
            }
        }
        #endregion

        #region Private Methods

        private void UpdateXScaleTimeUnit(IDataDictionary dict, TraceDataType tdt, TraceFormatType tft, IEnumParameter traceTimeUnit)
        {
            if (IsFixedXScaleUnit(tdt, tft))
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.ParameterNotAllowed, " The trace doesn't support Time Unit!");
                return;
            }

            IEnumParameter traceXTimeUnit = DDemodScaleUtils.GetTraceXTimeUnitParam(dict, tdt, tft);
            if (traceXTimeUnit != null)
            {
                traceXTimeUnit.Value = traceTimeUnit.Value;
            }
        }

        private void UpdateXScaleValues(IDataDictionary dict, TraceDataType tdt, TraceFormatType tft, IEnumParameter traceTimeUnit)
        {
            IDoubleParameter traceXRefValue = DDemodScaleUtils.GetTraceXRefValueParam(dict, tdt, tft);
            IDoubleParameter traceXWidth = DDemodScaleUtils.GetTraceXWidthParam(dict, tdt, tft);

            if (IsFixedXScaleUnit(tdt, tft))
            {
                return;
            }

            IFrequencyParameter symRate = dict.SafeGet<IFrequencyParameter>("SymbolRate");
            // Example: with SymbolRate 1e6, a reference of 1e-4 and a width of 2e-4 in seconds,
            // switching to symbols multiplies both, giving 100 and 200. The branch below divides,
            // turning 100 and 200 symbols back into 1e-4 and 2e-4 seconds.
            if ((TraceTimeUnit)traceTimeUnit.Value == TraceTimeUnit.Symbol &&
                (TraceTimeUnit)traceTimeUnit.PreviousValue == TraceTimeUnit.Second)
            {
                //Meter -> Symbol, therefore X-Scale parameters need to be recalulated for every window trace in case it is
                //a Time Domain (Info/Result) type.
                traceXRefValue.Value *= symRate.Value;
                traceXWidth.Value *= symRate.Value;
            }

            if ((TraceTimeUnit)traceTimeUnit.Value == TraceTimeUnit.Second &&
                (TraceTimeUnit)traceTimeUnit.PreviousValue == TraceTimeUnit.Symbol)
            {
                //Symbol -> Meter, therefore X-Scale parameters need to be recalulated for every window trace in case it is
                //a Time Domain (Info/Result) type.
                traceXRefValue.Value /= symRate.Value;
                traceXWidth.Value /= symRate.Value;
            }
        }

        /// <summary>
        /// Returns true for traces whose X axis carries no time unit: the listed data types,
        /// including the enum default, and IqMeasTime or IqRefTime shown in IQ or Const format.
        /// IqMeasTime in any other format returns false and is rescaled.
        /// </summary>
        private bool IsFixedXScaleUnit(TraceDataType tdt, TraceFormatType tft)
        {
            //No need to update the time unit parameters for the traces which does not display a time unit on X-Scale.
            if (tdt == default(TraceDataType) ||
                tdt == TraceDataType.NoData ||
                tdt == TraceDataType.SearchTime ||
                tdt == TraceDataType.Time ||
                tdt == TraceDataType.Spectrum ||
                tdt == TraceDataType.IqMeasSpectrum ||
                tdt == TraceDataType.IqRefSpectrum ||
                tdt == TraceDataType.ErrorVectorSpectrum ||
                tdt == TraceDataType.ChFreqResponse ||
                tdt == TraceDataType.DemodResults ||
                tdt == TraceDataType.DemodBits ||
                tdt == TraceDataType.DecodeResults)
            {
                return true;
            }

            if ((tdt == TraceDataType.IqMeasTime &&
                (tft == TraceFormatType.IQ || tft == TraceFormatType.Const)) ||
                (tdt == TraceDataType.IqRefTime &&
                (tft == TraceFormatType.IQ || tft == TraceFormatType.Const)))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Private Fields
        private IEnumParameterArray _traceTimeUnit;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// SymbolRateDepInfo is passed to the base constructor as the only superior, matching the
        /// instigator check in Adjust.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(SymbolRateDepInfo) };

        #endregion
    }
}
