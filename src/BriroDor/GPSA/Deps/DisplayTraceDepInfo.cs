/*
 * Keeps the DisplayTrace double array in step with the TraceMarkers integer array. On an
 * Initialize resolve, each element goes back to its default value. On any other resolve, each
 * element takes the marker position at the same index, converted to double. TraceMarkerDepInfo and
 * CoupleTracePositionDepInfo are listed as its superiors.
 */
using System;

using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.Rtsa;

namespace BriroDor.GPSA.Deps {

    /// <summary>
    /// Sets display trace to default values on entry
    /// </summary>
    public class DisplayTraceDepInfo : ParameterArrayDepInfo {
        #region Construction
        public DisplayTraceDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("DisplayTrace"), dict, _superiors) {

            _displayTrace = _externalObj as IDoubleParameterArray;
            _traceMarker = dict.SafeGet<IIntParameterArray>("TraceMarkers");
        }
        #endregion

        #region Handle dependency calls
        public override void Adjust() {
            // TraceMarkers is read with the same index, so it needs at least _displayTrace.Size
            // elements.
            for (int i = 0; i < _displayTrace.Size; i++) {
                if (ResolveType == BriroDor.Types.DependencyResolveType.Initialize) {
                    _displayTrace[i].Value = _displayTrace[i].DefaultValue;
                }
                else {
                    // Widens the integer marker position, so a marker at 12 gives a display value
                    // of 12.0.
                    _displayTrace[i].Value = Convert.ToDouble(_traceMarker[i].Value);
                }
            }
        }
        #endregion

        #region Private fields
        private static Type[] _superiors = new Type[] {
            typeof(TraceMarkerDepInfo),
            typeof(CoupleTracePositionDepInfo)
        };

        private IDoubleParameterArray _displayTrace;
        private IIntParameterArray _traceMarker;
        #endregion
    }
}
