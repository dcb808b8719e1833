/*
 * Keeps the shared X-axis auto-scale flag for eye-diagram views of measured IQ time in step with
 * the per-window auto flags. It also switches that flag off when the reference value or the width
 * resolver starts a change. The constructor looks up the shared boolean and three per-window
 * arrays in the data dictionary by name. It registers the width and reference-value resolvers as
 * superiors. FirstChange pushes the shared flag into each matching window, and Adjust reacts to
 * whichever resolver started the current pass.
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
    public class XScaleAutoIqMeasEyeDiagramDepInfo : DataObjDepInfo
    {
        #region Init

        /// <summary>
        /// Passed to the base as superiors; Adjust checks the instigator against these same two
        /// types.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(XScaleWidthIqMeasEyeDiagramDepInfo), 
            typeof(XScaleRefValueIqMeasEyeDiagramDepInfo) };

        public XScaleAutoIqMeasEyeDiagramDepInfo(IDataDictionary data, string xAutoScale,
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

            // Only windows showing measured IQ time in EyeI or EyeQ format take the shared flag;
            // the rest keep their own. The index runs over six windows, so each per-window array
            // must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == TraceDataType.IqMeasTime)
                {
                    if ((TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeI ||
                        (TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.EyeQ)
                    {
                        _xScaleAutoValues[i].Value = _xAutoScale.Value;
                    }
                }
            }
        }


        public override void Adjust()
        {
            base.Adjust();

            //when xscale ref of width changes turn off auto
            if (_dependencyResolver.Instigator == null) return;

            // The instigator is matched by its type name. A resolver class renamed to something
            // other than these two would no longer switch auto off.
            var instigator = _dependencyResolver.Instigator.Name;
            if (instigator == typeof(XScaleRefValueIqMeasEyeDiagramDepInfo).Name || instigator == typeof(XScaleWidthIqMeasEyeDiagramDepInfo).Name)
            {
                // Clearing auto keeps a reference or width set by hand. The RefValue and Width
                // resolvers overwrite those values in Adjust while auto is on.
                _xAutoScale.Value = false;
            }
        }
        #endregion
    }
}
