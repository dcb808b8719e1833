/*
 * Copies a per-window Y reference position into the reference-position parameter chosen by that
 * window's trace data and format. ElementFirstChanged reads the same index of the "YRefPos",
 * "WindowResultSelection" and "WindowResultFormat" arrays. It passes the data and format pair to
 * DDemodScaleUtils for the lookup. Unlike the per-division and reference-level versions, it never
 * touches the auto-scale flag.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.Measurements.DDemod
{
    public class YRefPosDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray _yRefPos;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        public YRefPosDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameterArray>("YRefPos"), dict, new Type[] { })
        {
            this._data = dict;
            ConnectDataTouchedEvent();
            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            _yRefPos = (IEnumParameterArray)_externalObj;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;
            UpdateTraceYRefPosValue(tdt, tft, (YRefPosition)_yRefPos[indexThatChanged].Value);
        }

        private void UpdateTraceYRefPosValue(TraceDataType tdt, TraceFormatType tft, YRefPosition value)
        {
            IEnumParameter param = DDemodScaleUtils.GetTraceYRefPosParam(_data, tdt, tft);
            if (param != null)
            {
                // The value is written only when the positions differ. A null lookup result skips
                // the window entirely.
                if ((YRefPosition)param.Value != value)
                {
                    param.Value = value;
                }
            }
        }
    }
}
