/*
 * Ties the auto-scale flag of the IQ measurement spectrum view to its scale settings. FirstChange
 * copies the flag into each of the six window slots whose result selection is IqMeasSpectrum.
 * Adjust clears the flag when the change was set off by the reference-value or per-division
 * dep-info of the same view. Those two types are this type's superiors, and each of them names
 * this type as a superior in turn.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoIqMeasSpecDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;
        string _yScaleRef = string.Empty;
        string _yScaleDiv = string.Empty;

        public YScaleAutoIqMeasSpecDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv) : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _yScaleRef = yScaleRef;
            _yScaleDiv = yScaleDiv;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleDivIqMeasSpecDepInfo),
                typeof(YScaleRefValueIqMeasSpecDepInfo),
        };

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasSpectrum)
                {
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            // A manual reference or division change turns auto-scale off. Their own Adjust methods
            // then stop recomputing and keep the value that was entered.
            if (instigatorName == typeof(YScaleRefValueIqMeasSpecDepInfo).Name || 
                instigatorName == typeof(YScaleDivIqMeasSpecDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }
}
