/*
 * Pushes a per-window Y reference level from the "YRefLevel" array into the level parameter that
 * matches that window's trace data and format. When an element first changes, ElementFirstChanged
 * reads the window's data type and format at the same index. DDemodScaleUtils resolves the target
 * parameter from that pair. A differing level is written and the matching auto-scale flag is
 * cleared, so a manual reference entry ends auto scaling for that trace.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YRefValueDepInfo : ParameterArrayDepInfo
    {
        private IDoubleParameterArray _yRefValue;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        public YRefValueDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IDoubleParameterArray>("YRefLevel"), dict, new Type[] { }) 
        {
            this._data = dict;
            ConnectDataTouchedEvent();
            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            _yRefValue = (IDoubleParameterArray)_externalObj;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;
            UpdateTraceYRefLevelValue(tdt, tft, _yRefValue[indexThatChanged].Value);
        }

        private void UpdateTraceYRefLevelValue(TraceDataType tdt, TraceFormatType tft, double value)
        {
            IDoubleParameter param = DDemodScaleUtils.GetTraceYRefValueParam(_data, tdt, tft);
            if (param != null)
            {
                // Double.Epsilon makes this an exact inequality test. Re-entering the same level
                // writes nothing.
                if (Math.Abs(param.Value - value) > Double.Epsilon)
                {
                    param.Value = value;
                    // The auto flag is looked up only after a real write, so auto scaling stays on
                    // when an unchanged level arrives.
                    IBooleanParameter yScaleAutoParam = DDemodScaleUtils.GetTraceYScaleAutoParam(_data, tdt, tft);
                    if (yScaleAutoParam != null)
                    {
                        yScaleAutoParam.Value = false;
                    }
                }
            }
        }
    }
}
