/*
 * Mirrors the scalar TraceNumberDisplayTrace parameter to and from element 0 of the
 * TraceNumberDisplayTraces array. The other marker mirrors read that same element to choose their
 * slots. When the scalar itself changed, it overwrites element 0; on any other resolve, the scalar
 * is reloaded from it. TraceNumberDisplayTraceDepInfo is its superior.
 */
using System;

using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    public class TraceNumberDisplayTraceBWCDepInfo : DataObjDepInfo {
        #region Construction
        public TraceNumberDisplayTraceBWCDepInfo(BriroDor.InstInterfaces.IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("TraceNumberDisplayTrace"), data, _superiors) {
            _traceMarkerDisplayTrace = _externalObj as IIntParameter;
            _traceMarkerDisplayTraces = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }
        #endregion

        #region Handle dependency calls
        public override void FirstChange() {
            base.FirstChange();

            // The index is fixed at 0, unlike the other mirrors, which read their slot from this
            // array.
            int spec = 0;
            _traceMarkerDisplayTraces[spec].Value = _traceMarkerDisplayTrace.Value;
            _traceMarkerDisplayTrace.Value = _traceMarkerDisplayTraces[spec].Value;
        }

        public override void Adjust() {
            base.Adjust();

            int spec = 0;
            // A WhatsChanged resolve writes the scalar into element 0; otherwise the scalar is
            // refreshed from element 0.
            if (ResolveType == BriroDor.Types.DependencyResolveType.WhatsChanged) _traceMarkerDisplayTraces[spec].Value = _traceMarkerDisplayTrace.Value;
            else _traceMarkerDisplayTrace.Value = _traceMarkerDisplayTraces[spec].Value;
        }
        #endregion

        #region Private fields
        private static Type[] _superiors = new Type[]{
            typeof(TraceNumberDisplayTraceDepInfo)
        };

        private IIntParameter _traceMarkerDisplayTrace;
        private IIntParameterArray _traceMarkerDisplayTraces;
        #endregion
    }
}
