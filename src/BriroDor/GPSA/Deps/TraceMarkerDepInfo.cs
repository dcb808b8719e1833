/*
 * Maintains the TraceMarkers integer array of marker positions, and keeps the upper bound of every
 * element and of four scalar marker parameters equal to TraceStorageDepth. An element edited after
 * startup is restored to its previous value and reported as out of range, unless the spectrogram
 * or powergram state is on. Adjust then resets elements, copies them from DisplayTrace or keeps
 * them, depending on the resolve type and the instigator. Superiors passed by the caller are
 * merged with the fixed list.
 */
using System;

using Keysight.SA.Data;

using Common;
using Common.DR;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Measurements.Rtsa;

namespace BriroDor.GPSA.Deps {

    /// <summary>
    /// Check for range validity states and the spectrogram view
    /// Observances: SpectrogramViewDepInfo and StorageDepthDepInfo 
    ///              should pick the appropriate default values, then this should be adjusted appropriately
    /// </summary>
    public class TraceMarkerDepInfo : ParameterArrayDepInfo {
        #region Construction
        /// <summary>
        /// Extra superiors given by the caller are merged with the static list.
        /// </summary>
        public TraceMarkerDepInfo(IDataDictionary dict, params Type[] superiors)
            : base(dict.SafeGet<IIntParameterArray>("TraceMarkers"),
                    dict, DependencyInfo.GenerateMergedSuperiors(_superiors, superiors)) {

            _traceMarker = _externalObj as IIntParameterArray;
            _spectrogramOn = dict.SafeGet<IBooleanParameter>("SpectrogramResultState");
            _traceSelectionAxisType = dict.SafeGet<IEnumParameter>("TraceSelectionAxisType");
            _storageDepth = dict.SafeGet<IIntParameter>("TraceStorageDepth");
            _displayTrace = dict.SafeGet<IDoubleParameterArray>("DisplayTrace");
            _traceNumberDisplayTrace = dict.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            _powergramOn = dict.SafeGet<IBooleanParameter>("PvtPowergram");
            _traceMarkerBWC = dict.SafeGet<IIntParameter>("TraceMarker");
            _traceMarkerPgram = dict.SafeGet<IIntParameter>("TraceMarkerPgram");
            _traceMarkerRt = dict.SafeGet<IIntParameter>("TraceMarkerRt");
            _traceMarkerRtPgram = dict.SafeGet<IIntParameter>("TraceMarkerRtPgram");
        }
        #endregion

        #region Handle dependency calls
        /// <summary>
        /// Issue error message and put marker position back into range if out of range
        /// </summary>
        /// <param name="indexThatChanged"></param>
        public override void ElementFirstChanged(int indexThatChanged) {
            base.ElementFirstChanged(indexThatChanged);

            if (_dependencyResolver.Instigator != null) { // don't check at start up
                if (!_spectrogramOn.Value &&
                    !_powergramOn.Value) {
                    // Rolls back to PreviousValue so the element keeps the position it had before
                    // this edit, then posts a SettingsConflict error.
                    _traceMarker[indexThatChanged].Value = _traceMarker[indexThatChanged].PreviousValue;
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, CommonResources.ERR_OUTOFRANGE);
                }
            }
        }

        public override void Adjust() {
            // Elements 0 and 1 of TraceNumberDisplayTraces name the marker slots tied to the
            // spectrogram and powergram states; values 0 and 3 tie TraceMarkers[0] and
            // TraceMarkers[3].
            int spec = _traceNumberDisplayTrace[0].Value;
            int pgram = _traceNumberDisplayTrace[1].Value;

            for (int i = 0; i < _traceMarker.Size; i++)
            {
                // When this array itself changed, the spectrogram slot is reset only if the
                // spectrogram state is off, and the powergram slot only if the powergram state is
                // off; other elements keep their edited values. If both indices are equal, either
                // state being off resets that slot.
                if (ResolveType == DependencyResolveType.WhatsChanged) {
                    if (!_spectrogramOn.Value && i == spec)
                        _traceMarker[i].Value = _traceMarker[i].DefaultValue;
                    if (!_powergramOn.Value && i == pgram)
                        _traceMarker[i].Value = _traceMarker[i].DefaultValue;
                }
                else {
                    // On other resolves, every element is rewritten: from DisplayTrace when
                    // DisplayTraceDepInfo or CoupleTracePositionDepInfo started the chain, and
                    // from its default otherwise, including when there is no instigator.
                    if (_dependencyResolver.Instigator != null) {
                        // Convert.ToInt32 rounds to the nearest integer with ties to even, so 4.5
                        // becomes 4 and 5.5 becomes 6.
                        if ((_dependencyResolver.Instigator is DisplayTraceDepInfo) ||
                            (_dependencyResolver.Instigator is CoupleTracePositionDepInfo))
                            _traceMarker[i].Value = Convert.ToInt32(_displayTrace[i].Value);
                        else
                            _traceMarker[i].Value = _traceMarker[i].DefaultValue;
                    }
                    else
                        _traceMarker[i].Value = _traceMarker[i].DefaultValue;
                }

                // Update the trace's max value based upon storage depth.
                _traceMarker[i].MaxValue = _storageDepth.Value;
            }

            // The four scalar markers get the same bound after the loop, so a storage depth of 100
            // caps each array element and each scalar at 100.
            _traceMarkerBWC.MaxValue = _storageDepth.Value;
            _traceMarkerPgram.MaxValue = _storageDepth.Value;
            _traceMarkerRt.MaxValue = _storageDepth.Value;
            _traceMarkerRtPgram.MaxValue = _storageDepth.Value;
        }
        #endregion

        #region Private fields
        /// <summary>
        /// These are listed ahead of this dependency, storage depth among them, so MaxValue is set
        /// from the depth after TraceStorageDepthDepInfo adjusts.
        /// </summary>
        private static Type[] _superiors = new Type[] {
            typeof(SpectrogramViewDepInfo),
            typeof(TraceStorageDepthDepInfo),
            typeof(DisplayTraceDepInfo),
            typeof(SpectrogramResultDepInfo)
        };

        private IIntParameterArray _traceMarker;
        private IBooleanParameter _spectrogramOn;
        private IBooleanParameter _powergramOn;
        private IEnumParameter _traceSelectionAxisType;
        private IIntParameter  _storageDepth;
        private IDoubleParameterArray _displayTrace;
        private IIntParameterArray _traceNumberDisplayTrace;
        private IIntParameter _traceMarkerBWC;
        private IIntParameter _traceMarkerPgram;
        private IIntParameter _traceMarkerRt;
        private IIntParameter _traceMarkerRtPgram;
        #endregion
    }
}
