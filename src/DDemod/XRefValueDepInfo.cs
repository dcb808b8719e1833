/*
 * Pushes a change to one element of the XRefValue array to the X reference value of the trace in
 * that window. It switches auto X scaling off in the XScaleAuto array element. When the value
 * actually changes, it also switches off the trace's own auto-scale parameter.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XRefValueDepInfo : ParameterArrayDepInfo
    {
        #region Constructors
        public XRefValueDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("XRefValue"), dict, _superiors)
        {
            _data = dict;
            ConnectDataTouchedEvent();

            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            _xAutoValue = dict["XScaleAuto"] as IBooleanParameterArray;

            _xRefValue = (IDoubleParameterArray)_externalObj;
        }
        #endregion

        #region Public Methods

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;

            // Editing the reference by hand ends auto scaling for this window, even when the trace
            // parameter ends up unchanged.
            _xAutoValue[indexThatChanged].Value = false;
            UpdateTraceXRefValue(tdt, tft, _xRefValue[indexThatChanged].Value);
        }
        #endregion

        #region Private Methods
        private void UpdateTraceXRefValue(TraceDataType tdt, TraceFormatType tft, double value)
        {
            IDoubleParameter traceXRefValue = DDemodScaleUtils.GetTraceXRefValueParam(_data, tdt, tft);
            // double.Epsilon is the smallest positive double, so any nonzero difference counts.
            // For example, 0.5 against 0.6 writes, while 0.5 against 0.5 does nothing and leaves
            // the trace's auto flag alone.
            if (traceXRefValue != null && Math.Abs(traceXRefValue.Value - value) > double.Epsilon)
            {
                traceXRefValue.Value = value;
                IBooleanParameter traceXScaleAuto = DDemodScaleUtils.GetTraceXScaleAutoParam(_data, tdt, tft);
                if(traceXScaleAuto != null)
                {
                    traceXScaleAuto.Value = false;
                }
            }
        }
        #endregion

        #region Private Fields
        private IDoubleParameterArray _xRefValue;
        private IBooleanParameterArray _xAutoValue;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        private static Type[] _superiors = new Type[] { };

        #endregion
    }
}
