/*
 * Copies a window's Y-scale auto flag onto the per-trace auto parameter chosen by that window's
 * current result selection and format.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        /// <summary>
        /// This is the same object the base received as "YScaleAuto", cast back from _externalObj.
        /// </summary>
        private IBooleanParameterArray _yScaleAuto;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        public YScaleAutoDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("YScaleAuto"), dict)
        {
            _data = dict;
            ConnectDataTouchedEvent();
            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            _yScaleAuto = (IBooleanParameterArray)_externalObj;
        }

        /// <summary>
        /// The index selects one entry of each of the three arrays. The selection and format values
        /// at that index are cast to the trace enums used in the lookup.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;
            UpdateTraceYScaleAutoValue(tdt, tft, _yScaleAuto[indexThatChanged].Value);
        }

        private void UpdateTraceYScaleAutoValue(TraceDataType tdt, TraceFormatType tft, bool value)
        {
            // If no auto parameter exists for this data type and format, the lookup returns null
            // and the change is not copied anywhere.
            IBooleanParameter autoParam = DDemodScaleUtils.GetTraceYScaleAutoParam(_data, tdt, tft);
            if (autoParam != null)
            {
                autoParam.Value = value;
            }
        }
    }
}
