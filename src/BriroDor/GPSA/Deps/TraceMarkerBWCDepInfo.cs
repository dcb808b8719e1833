/*
 * Mirrors the scalar TraceMarker parameter to and from one slot of the TraceMarkers array. The
 * slot is chosen by element 0 of TraceNumberDisplayTraces. When the scalar itself changed, its
 * value is written into the slot; on any other resolve, the scalar is reloaded from the slot.
 * TraceMarkerDepInfo is its superior, so that class's adjustment of the array is listed as coming
 * first.
 */
using System;

using BriroDor.Types;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    public class TraceMarkerBWCDepInfo : DataObjDepInfo {
        #region Construction
        public TraceMarkerBWCDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TraceMarker"), data, _superiors) {
            _traceMarker = _externalObj as IIntParameter;
            _traceMarkers = data.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }
        #endregion

        #region Handle dependency calls
        public override void FirstChange() {
            base.FirstChange();

            // Element 0 selects the slot, so a value of 2 ties the scalar to TraceMarkers[2].
            int spec = _traceNumberDisplayTrace[0].Value;
            _traceMarkers[spec].Value = _traceMarker.Value;
            _traceMarker.Value = _traceMarkers[spec].Value;

        }

        public override void Adjust() {
            base.Adjust();

            int spec = _traceNumberDisplayTrace[0].Value;
            // WhatsChanged means this scalar was edited, so the edit flows into the array;
            // otherwise the array is the source.
            if (ResolveType == DependencyResolveType.WhatsChanged) _traceMarkers[spec].Value = _traceMarker.Value;
            else _traceMarker.Value = _traceMarkers[spec].Value;
        }
        #endregion

        #region Private fields
        private static Type[] _superiors = new Type[]{
            typeof(TraceMarkerDepInfo)
        };

        private IIntParameter _traceMarker;
        private IIntParameterArray _traceMarkers;
        private IIntParameterArray _traceNumberDisplayTrace;
        #endregion
    }
}
