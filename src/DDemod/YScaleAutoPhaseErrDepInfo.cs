/*
 * Ties the auto-scale flag of the IQ phase error view to its scale settings. On the first change
 * the flag is copied into each YScaleAuto entry whose window shows IqPhaseError. On later
 * adjustment the flag is cleared if the phase error reference-value or per-division dep-info
 * started the change.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoPhaseErrDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;

        public YScaleAutoPhaseErrDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv) : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleDivPhaseErrDepInfo),
                typeof(YScaleRefValuePhaseErrDepInfo),
        };

        public override void FirstChange()
        {
            base.FirstChange();
            // The loop covers six fixed slots, indices 0 to 5, so both arrays need at least six
            // entries.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqPhaseError)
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

            // Example: a user edit to the phase error scale per division arrives with that
            // dep-info as instigator, and auto-scale becomes false.
            if (instigatorName == typeof(YScaleRefValuePhaseErrDepInfo).Name ||
                instigatorName == typeof(YScaleDivPhaseErrDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }
}
