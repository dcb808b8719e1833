/*
 * Keeps the per-window trace format array consistent when one window's format changes, and loads
 * matching display scales for that window. When a format element first changes, the handler reads
 * its new and previous values. It starts from the formats offered for that window's data type and
 * removes any already used by other windows of the same data type. If the new format is not in
 * what remains, the change is reverted with a warning; otherwise a stored set of seven X and Y
 * scale settings is copied into that window's entries of the per-window scale arrays. The data
 * type can narrow the choice of preset further by format. Both arrays and every scale parameter
 * are looked up by name in the dictionary passed to the constructor.
 */
using BriroDor.InstInterfaces;
using Common;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency handler built around the window format array, which is handed to the base class.
    /// All of this class's own rules run from the element-change override below.
    /// </summary>
    public class WindowTraceFormatDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Per-window data type selections read from WindowResultSelection. Index i here and index
        /// i in the format array both describe window i.
        /// </summary>
        private IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window format array. The element at the changed index is read for its previous and
        /// new values, and it is written back when a change is rejected.
        /// </summary>
        private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// The format array is passed to the base and also kept here. The selection array is
        /// fetched from the same dictionary by its key.
        /// </summary>
        public WindowTraceFormatDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameterArray>("WindowResultFormat"), dict)
        {
            // Kept so UpdateXYScales can later look up the per-window scale arrays and the stored
            // per-type scale parameters by name.
            _data = dict;
            ConnectDataTouchedEvent();
            // The 'as' cast yields null if this entry is not an IEnumParameterArray. In that case
            // nothing fails here, but ElementFirstChanged fails on its first read of the selection
            // array.
            _winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
            // A direct cast, so an object that is not an IEnumParameterArray throws
            // InvalidCastException at construction instead of during a change.
            _winTraceFormat = (IEnumParameterArray)_externalObj;
        }

        /// <summary>
        /// Receives the index of the window whose format changed. It validates the new format
        /// against the other windows, then either reverts it or updates that window's scales.
        /// Example: windows 0 and 3 both show the same data type, and window 3 already uses Const.
        /// Setting window 0 to Const removes Const from the free list, so the Contains check fails.
        /// Window 0 is set back to its previous format and a warning is posted.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
			// Both values are read as objects through IDataObject and cast to TraceFormatType.
			// PreviousValue is what a rejected change is restored to.
			var prevValue = (TraceFormatType)(((IDataObject)_winTraceFormat[indexThatChanged]).PreviousValue);
			var currValue = (TraceFormatType)(((IDataObject)_winTraceFormat[indexThatChanged]).Value);
			// An unchanged value returns before any duplicate check, so no warning is posted and
			// no scales are rewritten.
			if (currValue == prevValue) // never mind if it isn't really changing (happens to be an artifact of "first" change mechanism)
				return;

			// Cleared when the change is rejected, which stops the scale update below.
			bool checkForDuplicates = true;
            // The changed window's data type decides both which formats are allowed and which
            // scale preset is applied.
            var tDataType = (TraceDataType)((IDataObject)_winTraceData[indexThatChanged]).Value;
            // Starts from the formats offered for this data type. The loop takes out the ones
            // already in use, so what remains is what this window may show.
            var fmtsForData = DDemodResultUtils.GetAvailableFormats(tDataType);
            // The window count is fixed at six, so indices 0 to 5 are read from both arrays. The
            // changed window is skipped so that its own new value does not count as a duplicate of
            // itself.
            for (int i = 0; i < 6; i++)
            {
                // Only windows with the same data type compete for formats. Two windows may show
                // the same format if their data types differ, and a format used only by windows of
                // other data types stays in the list.
                if (((TraceDataType)((IDataObject)_winTraceData[i]).Value == tDataType) && i != indexThatChanged)
                    fmtsForData.Remove((TraceFormatType)((IDataObject)_winTraceFormat[i]).Value);
            }
            // Rejects when no format is left, or when the new value is not in the list. The value
            // is missing either because another window of the same data type already shows it, or
            // because it is not offered for this data type at all.
            if (fmtsForData.Count < 1 || !fmtsForData.Contains(currValue))
            {
                ((IDataObject)_winTraceFormat[indexThatChanged]).Value = prevValue;
                // skip remainder of function in this case; no xy adjustment when no format change occurs at all.
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                // The warning goes through the instrument message service under the
                // duplicate-trace status number, and the window keeps its previous format.
                msgService.PostWarningMsg(ScpiStatusNumber.DuplicateTraceNotAllowed_221, "The trace with the requested Format is already existed!");
                // With the flag cleared, the window's scales keep the values they had for its
                // previous format.
                checkForDuplicates = false;
            }

            // Only an accepted change gets here, so a scale preset is applied only for the format
            // the window actually ends up with.
            if (checkForDuplicates)
				UpdateXYScales(tDataType, currValue, indexThatChanged);
        }

        /// <summary>
        /// Copies one stored scale preset into the changed window's scale entries. The preset is
        /// chosen by data type; for IqMeasTime, IqRefTime and ChFreqResponse it also depends on the
        /// format. Any combination without a matching case leaves the window's scales as they were.
        /// </summary>
        private void UpdateXYScales(TraceDataType tdt, TraceFormatType tft, int indexThatChanged)
        {
            // Each local is the single element at this window's index in a per-window scale array,
            // so setting its Value changes only this window. All seven are fetched before the
            // switch, even for data types that then write nothing.
            var xRef = _data.SafeGet<IDoubleParameterArray>("XRefValue")[indexThatChanged];
            var xWidth = _data.SafeGet<IDoubleParameterArray>("XWidth")[indexThatChanged];
            var xRefPos = _data.SafeGet<IEnumParameterArray>("XRefPos")[indexThatChanged];
            var xAuto = _data.SafeGet<IBooleanParameterArray>("XScaleAuto")[indexThatChanged];
            var yRef = _data.SafeGet<IDoubleParameterArray>("YRefLevel")[indexThatChanged];
            var yDiv = _data.SafeGet<IDoubleParameterArray>("YPerDiv")[indexThatChanged];
            var yRefPos = _data.SafeGet<IEnumParameterArray>("YRefPos")[indexThatChanged];
            // Every case that writes does so in the same order: X reference, X width, X reference
            // position, X auto flag, Y reference, Y per division, then Y reference position.
            switch (tdt)
            {
                // Data types without a nested switch, like this one, get a single preset
                // regardless of the format chosen.
                case TraceDataType.Spectrum:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefInstSpectrum").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthInstSpectrum").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosInstSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoInstSpectrum").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefInstSpectrum").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivInstSpectrum").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosInstSpectrum").Value;
                    break;
                // Raw main time data reads the IqRawEnvelope preset.
                case TraceDataType.RawMainTime:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRawEnvelope").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRawEnvelope").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRawEnvelope").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRawEnvelope").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRawEnvelope").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRawEnvelope").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRawEnvelope").Value;
                    break;
                // Search time data has its own envelope preset, separate from plain time data.
                case TraceDataType.SearchTime:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqSearchTimeEnvelope").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqSearchTimeEnvelope").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqSearchTimeEnvelope").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqSearchTimeEnvelope").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqSearchTimeEnvelope").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqSearchTimeEnvelope").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqSearchTimeEnvelope").Value;
                    break;
                // Plain time data reads the IqTimeEnvelope preset.
                case TraceDataType.Time:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqTimeEnvelope").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqTimeEnvelope").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqTimeEnvelope").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqTimeEnvelope").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqTimeEnvelope").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqTimeEnvelope").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqTimeEnvelope").Value;
                    break;
                // Measured I/Q time data chooses its preset by format. Formats not listed below
                // leave the scales unchanged.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        // IQ and Const fall through to one case and share the measured
                        // constellation preset.
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasConstln").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasConstln").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasConstln").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasConstln").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasConstln").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasConstln").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasConstln").Value;
                            break;
                        // Real and Imag both read the same IqMeasTime preset, so switching between
                        // them writes identical values.
                        case TraceFormatType.Real:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasTime").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasTime").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasTime").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasTime").Value;
                            break;
                        // Same parameter names as the Real case above.
                        case TraceFormatType.Imag:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasTime").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasTime").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasTime").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasTime").Value;
                            break;
                        // EyeI and EyeQ share one EyeDiagram preset, which IqRefTime below also
                        // uses.
                        case TraceFormatType.EyeI:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                        // Same parameter names as the EyeI case above.
                        case TraceFormatType.EyeQ:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                    }
                    break;
                // Measured I/Q spectrum data reads a single spectrum preset, whatever the format.
                case TraceDataType.IqMeasSpectrum:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasSpectrum").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasSpectrum").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasSpectrum").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasSpectrum").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasSpectrum").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasSpectrum").Value;
                    break;
                // Reference I/Q time data follows the IqMeasTime layout. It has its own
                // constellation and time presets but uses the same eye diagram preset.
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        // IQ and Const share the reference constellation preset.
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefConstln").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefConstln").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefConstln").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefConstln").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefConstln").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefConstln").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefConstln").Value;
                            break;
                        // Real and Imag both read the IqRefTime preset.
                        case TraceFormatType.Real:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefTime").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefTime").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefTime").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefTime").Value;
                            break;
                        case TraceFormatType.Imag:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefTime").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefTime").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefTime").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefTime").Value;
                            break;
                        // EyeI and EyeQ read the same EyeDiagram parameters used under IqMeasTime,
                        // so changing that preset affects both data types.
                        case TraceFormatType.EyeI:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                        case TraceFormatType.EyeQ:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                    }
                    break;
                // Reference I/Q spectrum data reads its own spectrum preset.
                case TraceDataType.IqRefSpectrum:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefSpectrum").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefSpectrum").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefSpectrum").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefSpectrum").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefSpectrum").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefSpectrum").Value;
                    break;
                // Error vector time data reads the Evm preset.
                case TraceDataType.ErrorVectorTime:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEvm").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEvm").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEvm").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEvm").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEvm").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEvm").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEvm").Value;
                    break;
                // X settings are read from the MagErr parameters and Y settings from the Mag
                // parameters.
                case TraceDataType.IqMagError:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefMagErr").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthMagErr").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosMagErr").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoMagErr").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefMag").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivMag").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosMag").Value;
                    break;
                // X settings are read from the PhaseErr parameters and Y settings from the Phase
                // parameters.
                case TraceDataType.IqPhaseError:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefPhaseErr").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthPhaseErr").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosPhaseErr").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoPhaseErr").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefPhase").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivPhase").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosPhase").Value;
                    break;
                // Error vector spectrum data reads its own EvmSpectrum preset, separate from the
                // time-domain Evm preset.
                case TraceDataType.ErrorVectorSpectrum:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEvmSpectrum").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEvmSpectrum").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEvmSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEvmSpectrum").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEvmSpectrum").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEvmSpectrum").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEvmSpectrum").Value;
                    break;
                // Channel frequency response chooses its preset by format. Only LogMag, WrapPhase
                // and GroupDelay have one; any other format leaves the window's scales unchanged.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        // Log magnitude reads the amplitude-versus-frequency preset.
                        case TraceFormatType.LogMag:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefAmptdVsFreq").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthAmptdVsFreq").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosAmptdVsFreq").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoAmptdVsFreq").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefAmptdVsFreq").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivAmptdVsFreq").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosAmptdVsFreq").Value;
                            break;
                        // Wrapped phase reads the phase-versus-frequency preset.
                        case TraceFormatType.WrapPhase:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefPhaseVsFreq").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthPhaseVsFreq").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq").Value;
                            break;
                        // Group delay reads the group-delay-versus-frequency preset.
                        case TraceFormatType.GroupDelay:
                            xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefGroupDelayVsFreq").Value;
                            xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthGroupDelayVsFreq").Value;
                            xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosGroupDelayVsFreq").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoGroupDelayVsFreq").Value;
                            yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefGroupDelayVsFreq").Value;
                            yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivGroupDelayVsFreq").Value;
                            yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosGroupDelayVsFreq").Value;
                            break;
                    }
                    break;
                // Equalizer impulse response data reads its own preset.
                case TraceDataType.EqImpulseResponse:
                    xRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEqImpulse").Value;
                    xWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEqImpulse").Value;
                    xRefPos.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEqImpulse").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEqImpulse").Value;
                    yRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEqImpulse").Value;
                    yDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEqImpulse").Value;
                    yRefPos.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEqImpulse").Value;
                    break;
                // These data types, and any not listed above, have no scale preset. The format
                // change still stands, but the window's scales stay as they were.
                case TraceDataType.DemodResults:
                case TraceDataType.DemodBits:
                case TraceDataType.DecodeResults:
                default:
                    break;
            }
        }
    }
}
