/*
 * Forwards a change to one element of the XRefPos array to the X reference position parameter of
 * the trace shown in that window. ElementFirstChanged reads the window's result selection and
 * format, and DDemodScaleUtils uses them to find the trace parameter.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XRefPosDepInfo : ParameterArrayDepInfo
    {
        #region Constructors
        public XRefPosDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameterArray>("XRefPos"), dict, _superiors)
        {
            _data = dict;
            ConnectDataTouchedEvent();

            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;

            _xRefPos = (IEnumParameterArray)_externalObj;
        }
        #endregion

        #region Public Methods

        public override void ElementFirstChanged(int indexThatChanged)
        {
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;
            TraceFormatType tft = (TraceFormatType)_winTraceFormat[indexThatChanged].Value;

            UpdateTraceXRefPosValue(tdt, tft, (XRefPosition)_xRefPos[indexThatChanged].Value);
        }
        #endregion

        #region Private Methods
        private void UpdateTraceXRefPosValue(TraceDataType tdt, TraceFormatType tft, XRefPosition value)
        {
            IEnumParameter traceXRefPos = DDemodScaleUtils.GetTraceXRefPosParam(_data, tdt, tft);
            // Nothing is written when no trace parameter exists for that data type and format, or
            // when the parameter already holds the value, so an unchanged position is not set
            // again.
            if (traceXRefPos != null && (XRefPosition)traceXRefPos.Value != value)
            {
                traceXRefPos.Value = value;
            }
        }
        #endregion

        #region Private Fields
        private IEnumParameterArray _xRefPos;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// Empty, so no superior types are given to the base.
        /// </summary>
        private static Type[] _superiors = new Type[] { };
        #endregion
    }
}
