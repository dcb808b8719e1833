/*
 * Keeps the shared X-axis auto-scale flag for IQ reference-time traces in step with the per-window
 * auto flags. It also switches that flag off when the reference value or the width resolver starts
 * a change. The constructor looks up the shared boolean and the window selection, format and auto
 * arrays by name. It registers the width and reference-value resolvers as superiors. FirstChange
 * copies the flag into each matching window, and Adjust inspects the instigator of the current
 * pass.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency Resolver for XScaleAuto, and XScaleAutos[]
    /// against XScaleAuto
    /// </summary>
    public class XScaleAutoIqRefTimeDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// Passed to the base as superiors; Adjust compares the instigator against these same two
        /// types by name.
        /// </summary>
        private static Type[] _superiors = new Type[] { 
            typeof(XScaleWidthIqRefTimeDepInfo), 
            typeof(XScaleRefValueIqRefTimeDepInfo) };

        public XScaleAutoIqRefTimeDepInfo(IDataDictionary data, string xAutoScale,
            string xScaleRef, string xScaleWidth)
            : base(data.SafeGet<IBooleanParameter>(xAutoScale), data, _superiors)
        {
            _xAutoScale = data.SafeGet<IBooleanParameter>(xAutoScale);
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _xScaleAutoValues = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
        }
        #endregion

        #region Dependency Resolver
        IBooleanParameter _xAutoScale;
        IEnumParameterArray _winTraceData;
        IEnumParameterArray _winTraceFormat;
        IBooleanParameterArray _xScaleAutoValues;

        public override void FirstChange()
        {
            base.FirstChange();

            // Only windows showing IQ reference time in Real or Imag format take the shared flag.
            // The loop covers six windows, so the arrays must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqRefTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Real ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.Imag)
                    {
                        _xScaleAutoValues[i].Value = _xAutoScale.Value;
                    }
                }
            }
        }


        public override void Adjust()
        {
            base.Adjust();

            if (_dependencyResolver.Instigator == null) return;

            // Returns early when nothing instigated the pass. Otherwise the comparison is by type
            // name, so only these two resolver classes clear auto.
            var instigator = _dependencyResolver.Instigator.Name;
            if (instigator == typeof(XScaleRefValueIqRefTimeDepInfo).Name || instigator == typeof(XScaleWidthIqRefTimeDepInfo).Name)
            {
                // With auto off, a reference or width entered by hand is no longer replaced by the
                // values those resolvers compute.
                _xAutoScale.Value = false;
            }
        }
        #endregion
    }
}
