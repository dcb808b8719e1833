/*
 * Ties a single auto X-scale flag for the equalizer impulse response to the per-window XScaleAuto
 * array. FirstChange copies the flag into every element among indices 0 to 5 whose window shows
 * EqImpulseResponse. Adjust turns the flag off when the dependency pass was started by the
 * impulse-response X reference or width dependency, so a manual reference or width edit ends auto
 * scaling.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class XScaleAutoEqImpulseDepInfo : DataObjDepInfo
    {
        #region Constructors
        public XScaleAutoEqImpulseDepInfo(IDataDictionary data,
            string xAutoScale,
            string xScaleRef,
            string xScaleWidth) :
            base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }
        #endregion

        #region Overriden Methods

        public override void FirstChange()
        {
            base.FirstChange();

            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.EqImpulseResponse)
                {
                    _xScaleAutoValues[i].Value = _xAutoScale.Value;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // With no instigator there is nothing to compare, so the flag keeps its value.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instiName = _dependencyResolver.Instigator.Name;

            // Matches on the type's simple name only, so any class sharing that name would match
            // as well.
            if (instiName == typeof(XScaleRefValueEqImpulseDepInfo).Name ||
                instiName == typeof(XScaleWidthEqImpulseDepInfo).Name)
            {
                _xAutoScale.Value = false;
            }
        }
        #endregion

        #region Private Fields

        private IBooleanParameter _xAutoScale;

        private IEnumParameterArray _winTraceData;
        private IEnumParameterArray _winTraceFormat;
        private IBooleanParameterArray _xScaleAutoValues;

        /// <summary>
        /// Both the width and the reference-value EqImpulse dependencies are passed as superiors,
        /// matching the instigator check in Adjust.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(XScaleWidthEqImpulseDepInfo), typeof(XScaleRefValueEqImpulseDepInfo) };

        #endregion
    }
}
