/*
 * Pushes a per-window Y-per-division value into the scale parameter that matches that window's
 * trace data and format. When an element of the "YPerDiv" array first changes, ElementFirstChanged
 * reads the same index of the "WindowResultSelection" and "WindowResultFormat" arrays.
 * DDemodScaleUtils then picks the target parameter for that data and format pair. A differing
 * value is written and the matching auto-scale flag is switched off, so a manual per-division
 * entry ends auto scaling for that kind of trace.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YPerDivDepInfo : ParameterArrayDepInfo
    {
        private IDoubleParameterArray _yPerDiv;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        public YPerDivDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IDoubleParameterArray>("YPerDiv"), dict, new Type[] { })
        {
            this._data = dict;
            ConnectDataTouchedEvent();
            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            // Takes the object held by the base class as the per-window array that
            // ElementFirstChanged indexes.
            _yPerDiv = (IDoubleParameterArray)_externalObj;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;
            UpdateTraceYPerDivValue(tdt, tft, _yPerDiv[indexThatChanged].Value);
        }

        private void UpdateTraceYPerDivValue(TraceDataType tdt, TraceFormatType tft, double value)
        {
            IDoubleParameter param = DDemodScaleUtils.GetTraceYPerDivParam(_data, tdt, tft);
            if (param != null)
            {
                // Double.Epsilon is the smallest positive double, so any difference at all
                // triggers the write. Equal values leave both the parameter and its auto flag
                // untouched.
                if (Math.Abs(param.Value - value) > Double.Epsilon)
                {
                    param.Value = value;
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
