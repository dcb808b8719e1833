/*
 * Ties the auto-scale flag of the RF spectrum view to its scale settings. FirstChange copies the
 * flag into every window slot whose result selection is Spectrum. Adjust clears the flag when the
 * RF spectrum reference-value or per-division dep-info instigated the change. The base is built
 * from the same auto-scale parameter and from the static superior list, which names those two
 * types.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoRfSpecDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;
        string _yScaleRef = string.Empty;
        string _yScaleDiv = string.Empty;

        public YScaleAutoRfSpecDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv) : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _yScaleRef = yScaleRef;
            _yScaleDiv = yScaleDiv;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleDivRfSpecDepInfo),
                typeof(YScaleRefValueRfSpecDepInfo),
        };

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                // Slots showing any other trace type keep their own YScaleAuto value.
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.Spectrum)
                {
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            // base.Adjust runs before the instigator check, so it runs even when nothing
            // instigated the change.
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            if (instigatorName == typeof(YScaleRefValueRfSpecDepInfo).Name ||
                instigatorName == typeof(YScaleDivRfSpecDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }
}
