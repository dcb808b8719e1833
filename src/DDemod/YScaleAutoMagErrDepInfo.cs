/*
 * Ties the auto-scale flag of the IQ magnitude error view to its scale settings, for the window
 * slots whose result selection is IqMagError. FirstChange pushes the single flag into the matching
 * entries of the YScaleAuto array. Adjust switches the flag off when the change came from the
 * magnitude error reference-value or per-division dep-info, which are both listed here as
 * superiors.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class YScaleAutoMagErrDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _yAutoScale;
        private IEnumParameterArray _winTraceData;
        private IBooleanParameterArray _yScaleAutoValues;

        public YScaleAutoMagErrDepInfo(IDataDictionary data, string yAutoScale, string yScaleRef, string yScaleDiv) : base(data.SafeGet<IBooleanParameter>(yAutoScale), data, _superiors)
        {
            _yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
        }

        static private System.Type[] _superiors = new System.Type[]
        {
                typeof(YScaleDivMagErrDepInfo),
                typeof(YScaleRefValueMagErrDepInfo)
        };

        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMagError)
                {
                    _yScaleAutoValues[i].Value = _yAutoScale.Value;
                }
            }
        }
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator there is no source to check, so the flag keeps its value.
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            // Matching uses the simple type name only.
            if (instigatorName == typeof(YScaleRefValueMagErrDepInfo).Name ||
                instigatorName == typeof(YScaleDivMagErrDepInfo).Name)
            {
                _yAutoScale.Value = false;
            }
        }
    }
}
