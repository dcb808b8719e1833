/*
 * Mirrors the scalar TraceMarkerTimeQuery time parameter to and from one slot of the
 * TraceMarkerTimeQueries array. The slot is chosen by element 0 of TraceNumberDisplayTraces. When
 * the scalar itself changed, it overwrites the slot; on any other resolve, the scalar is reloaded
 * from the slot. TraceMarkerTimeQueryDepInfo is its only superior.
 */
using System;

using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    public class TraceMarkerTimeQueryBWCDepInfo : DataObjDepInfo {
        #region Construction
        public TraceMarkerTimeQueryBWCDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TraceMarkerTimeQuery"), data, _superiors) {
            _traceMarkerTimeQuery = _externalObj as ITimeParameter;
            _traceMarkerTimeQueries = data.SafeGet<ITimeParameterArray>("TraceMarkerTimeQueries");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }
        #endregion

        #region Handle dependency calls
        public override void FirstChange() {
            base.FirstChange();

            // Element 0 selects the slot, so a value of 1 pairs the scalar with
            // TraceMarkerTimeQueries[1]; that array needs more elements than this index.
            int spec = _traceNumberDisplayTrace[0].Value;
            _traceMarkerTimeQueries[spec].Value = _traceMarkerTimeQuery.Value;
            _traceMarkerTimeQuery.Value = _traceMarkerTimeQueries[spec].Value;
        }

        public override void Adjust() {
            base.Adjust();

            int spec = _traceNumberDisplayTrace[0].Value;
            // The direction of the copy depends on whether this scalar was the edited value.
            if (ResolveType == BriroDor.Types.DependencyResolveType.WhatsChanged) _traceMarkerTimeQueries[spec].Value = _traceMarkerTimeQuery.Value;
            else _traceMarkerTimeQuery.Value = _traceMarkerTimeQueries[spec].Value;
        }
        #endregion

        #region Private fields
        private static Type[] _superiors = new Type[]{
            typeof(TraceMarkerTimeQueryDepInfo)
        };

        private ITimeParameter _traceMarkerTimeQuery;
        private ITimeParameterArray _traceMarkerTimeQueries;
        private IIntParameterArray _traceNumberDisplayTrace;
        #endregion
    }
}
