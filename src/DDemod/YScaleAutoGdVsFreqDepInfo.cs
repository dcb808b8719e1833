/*
 * Holds the auto-scale flag for channel frequency response traces shown as group delay and mirrors
 * it into the per-window "YScaleAuto" array. The base is given the group delay per-division and
 * reference-value classes as superiors. FirstChange copies the flag into each of the first six
 * windows whose data and format match. Adjust turns the flag off when one of those two classes is
 * the instigator, so a manual scale edit ends auto scaling.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoGdVsFreqDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors =
            new Type[] { typeof(YScaleDivGdVsFreqDepInfo), typeof(YScaleRefValueGdVsFreqDepInfo) };
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _yScaleAutoValues;
        private String _yScaleRef = String.Empty;
        private String _yScaleDiv = String.Empty;
        public YScaleAutoGdVsFreqDepInfo(IDataDictionary data, String yAutoScale, String yScaleRef, String yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale),
                   data,
                  _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _yScaleRef = yScaleRef;
            _yScaleDiv = yScaleDiv;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        /// <summary>
        /// To keep track of the initial value of the dependency.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            //now set the value for the group delay vs freq format.
            for (int i = 0; i < 6; i++)
            {
                // Both conditions must hold. For example, a window showing ChFreqResponse in
                // WrapPhase format is skipped here and is left to the phase class.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
                    (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.GroupDelay)
                {
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }

            }
        }

        /// <summary>
        /// To update the state of the data object whenever any of its explicit dependencies change.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // base.Adjust has already run. A missing instigator leaves the flag as it is.
            if (_dependencyResolver.Instigator == null)
                return;
            string instigator = _dependencyResolver.Instigator.Name;
            // Only changes coming from the group delay reference-value or per-division classes
            // clear the flag. Any other instigator leaves it unchanged.
            if (instigator == typeof(YScaleRefValueGdVsFreqDepInfo).Name ||
                instigator == typeof(YScaleDivGdVsFreqDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }
}
