/*
 * Pushes a change to one element of the XWidth array to the X width of the trace in that window.
 * It turns auto X scaling off in the XScaleAuto array element. When the width really changes, it
 * also turns off the trace's own auto-scale parameter.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XWidthDepInfo : ParameterArrayDepInfo
    {
        #region Constructors
        public XWidthDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("XWidth"), dict, _superiors)
        {
            _data = dict;
            ConnectDataTouchedEvent();

            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            _xAutoValue = dict["XScaleAuto"] as IBooleanParameterArray;

            _xWidth = (IDoubleParameterArray)_externalObj;
        }
        #endregion

        #region Public Methods

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;

            // A width edit by hand ends auto scaling for this window before the trace parameter is
            // compared.
            _xAutoValue[indexThatChanged].Value = false;
            UpdateTraceXWidthValue(tdt, tft, _xWidth[indexThatChanged].Value);
        }
        #endregion

        #region Private Methods
        private void UpdateTraceXWidthValue(TraceDataType tdt, TraceFormatType tft, double value)
        {
            IDoubleParameter traceXWidth = DDemodScaleUtils.GetTraceXWidthParam(_data, tdt, tft);
            // Any nonzero difference writes, because double.Epsilon is the smallest positive
            // double. For example, a width of 2e-4 against 3e-4 writes and clears the trace's auto
            // flag, while equal values write nothing.
            if (traceXWidth != null && Math.Abs(traceXWidth.Value - value) > double.Epsilon)
            {
                traceXWidth.Value = value;
                // Looked up only after a write, using the same data type and format as the width
                // parameter.
                IBooleanParameter traceXScaleAuto = DDemodScaleUtils.GetTraceXScaleAutoParam(_data, tdt, tft);
                if (traceXScaleAuto != null)
                {
                    traceXScaleAuto.Value = false;
                }
            }
        }
        #endregion

        #region Private Fields
        private IDoubleParameterArray _xWidth;
        private IBooleanParameterArray _xAutoValue;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        private static Type[] _superiors = new Type[] { };

        #endregion
    }
}
