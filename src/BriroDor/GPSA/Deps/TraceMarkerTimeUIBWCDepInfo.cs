/*
 * Mirrors the scalar TraceMarkerTimeUI time parameter to and from one slot of the
 * TraceMarkerTimeUIs array. The slot is chosen by element 0 of TraceNumberDisplayTraces. When the
 * scalar itself changed, it overwrites the slot; on any other resolve, the scalar is reloaded from
 * the slot. TraceMarkerTimeUIsDepInfo is its only superior.
 */
using System;

using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.GPSA.Deps {
    public class TraceMarkerTimeUIBWCDepInfo : DataObjDepInfo {
        #region Construction
        public TraceMarkerTimeUIBWCDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TraceMarkerTimeUI"), data, _superiors) {
            _traceMarkerTimeUI = _externalObj as ITimeParameter;
            _traceMarkerTimeUIs = data.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");
            _traceNumberDisplayTrace = data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }
        #endregion

        #region Handle dependency calls
        public override void FirstChange() {
            base.FirstChange();

            // Element 0 selects the slot, so a value of 3 pairs the scalar with
            // TraceMarkerTimeUIs[3].
            int spec = _traceNumberDisplayTrace[0].Value;
            _traceMarkerTimeUIs[spec].Value = _traceMarkerTimeUI.Value;
            _traceMarkerTimeUI.Value = _traceMarkerTimeUIs[spec].Value;
        }

        public override void Adjust() {
            base.Adjust();

            int spec = _traceNumberDisplayTrace[0].Value;
            // A WhatsChanged resolve pushes the scalar into the array; every other resolve pulls
            // the array slot into the scalar.
            if (ResolveType == BriroDor.Types.DependencyResolveType.WhatsChanged) _traceMarkerTimeUIs[spec].Value = _traceMarkerTimeUI.Value;
            else _traceMarkerTimeUI.Value = _traceMarkerTimeUIs[spec].Value;
        }
        #endregion

        #region Private fields
        private static Type[] _superiors = new Type[]{
            typeof(TraceMarkerTimeUIsDepInfo)
        };

        private ITimeParameter _traceMarkerTimeUI;
        private ITimeParameterArray _traceMarkerTimeUIs;
        private IIntParameterArray _traceNumberDisplayTrace;
        #endregion
    }
}
