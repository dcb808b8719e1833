/*
 * Copies a change to one element of the XScaleAuto array into the auto-scale parameter of the
 * trace shown in that window. DDemodScaleUtils locates that parameter from the window's result
 * selection and format.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleAutoDepInfo : ParameterArrayDepInfo
    {
        #region Constructors
        public XScaleAutoDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("XScaleAuto"), dict, _superiors)
        {
            _data = dict;
            ConnectDataTouchedEvent();

            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;

            _xScaleAuto = (IBooleanParameterArray)_externalObj;
        }
        #endregion

        #region Public Methods

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;

            UpdateTraceXScaleAutoValue(tdt, tft, _xScaleAuto[indexThatChanged].Value);
        }
        #endregion

        #region Private Methods
        private void UpdateTraceXScaleAutoValue(TraceDataType tdt, TraceFormatType tft, bool value)
        {
            IBooleanParameter traceXScaleAuto = DDemodScaleUtils.GetTraceXScaleAutoParam(_data, tdt, tft);
            // Unlike the reference and width handlers, this writes without comparing against the
            // current value. A null lookup skips the write.
            if (traceXScaleAuto != null)
            {
                traceXScaleAuto.Value = value;
            }
        }
        #endregion

        #region Private Fields
        private IBooleanParameterArray _xScaleAuto;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// Empty, so no superior types are given to the base.
        /// </summary>
        private static Type[] _superiors = new Type[] { };
        #endregion
    }
}
