/*
 * Holds the auto-scale flag for equalizer impulse response traces and keeps the per-window
 * "YScaleAuto" array in step with it. The base is given the per-division and reference-value
 * classes for the same trace as superiors. FirstChange copies the flag into each of the first six
 * windows that show EqImpulseResponse. Adjust clears the flag when the resolver names one of those
 * two classes as the instigator, so editing either value by hand ends auto scaling.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoEqImpulseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Adjust compares the instigator's name against exactly these two types.
        /// </summary>
        private static Type[] _superiors =
            new Type[] { typeof(YScaleDivEqImpulseDepInfo), typeof(YScaleRefValueEqImpulseDepInfo) };
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _yScaleAutoValues;
        public YScaleAutoEqImpulseDepInfo(IDataDictionary data, String yAutoScale, String yScaleRef, String yScaleDiv)
            : base(data.SafeGet<IBooleanParameter>(yAutoScale),
                   data,
                  _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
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
            //now set the value for the equalizer impulse response.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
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
            // With no instigator there is nothing to compare against, and the flag keeps its
            // value. base.Adjust has already run at this point.
            if (_dependencyResolver.Instigator == null)
                return;
            string instigator = _dependencyResolver.Instigator.Name;
            if (instigator == typeof(YScaleRefValueEqImpulseDepInfo).Name ||
                instigator == typeof(YScaleDivEqImpulseDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }
}
