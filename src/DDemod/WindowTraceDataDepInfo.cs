/*
 * Keeps what each of six result windows shows consistent with its display format and axis scales.
 * When one window's element of the "WindowResultSelection" array changes, ElementFirstChanged
 * collects the formats of the new data type that no other window showing the same data already
 * uses. If none are left, it puts the old data type back and posts a settings-conflict warning.
 * Otherwise it writes the first free format into that window's element of "WindowResultFormat",
 * and UpdateXYScales copies seven X/Y scale settings, picked by data type and for some types by
 * format, into that window's per-window scale elements. All state is read from and written to the
 * shared data dictionary.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Dependency handler built on the window result selection array. It overrides
    /// ElementFirstChanged to react when one window's element of that array changes, and it reads
    /// and writes the per-window format and scale arrays held in the same dictionary.
    /// </summary>
    public class WindowTraceDataDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Per-window trace data types, indexed by window number. The loops below read indices 0
        /// through 5, so the array needs at least six elements.
        /// </summary>
        IEnumParameterArray _winTraceData;
        /// <summary>
        /// Per-window trace formats, indexed the same way as _winTraceData. Two windows with the
        /// same data type are kept on different formats.
        /// </summary>
        IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// The "WindowResultSelection" entry is fetched with SafeGet and passed to the base as the
        /// array this handler is attached to.
        /// </summary>
        public WindowTraceDataDepInfo(IDataDictionary dict) :
            base((IParameterArray)dict.SafeGet<IEnumParameterArray>("WindowResultSelection"), dict)
        {
            // _data is set before ConnectDataTouchedEvent runs. UpdateXYScales later looks up
            // every scale parameter by name through _data.
            _data = dict;
            ConnectDataTouchedEvent();

            // The "as" cast gives null if the dictionary entry is not an IEnumParameterArray.
            // Every later index read of _winTraceFormat depends on this entry being present with
            // that type.
            _winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;
            // Takes the selection array from the base's _externalObj and casts it back to the enum
            // array type, so elements can be read as TraceDataType.
            _winTraceData = (IEnumParameterArray)_externalObj;
        }

        /// <summary>
        /// Runs for one changed window index. It rejects a data type that has no format left for
        /// this window, or assigns a format not used by another window with the same data type. It
        /// then reloads that window's axis scales through UpdateXYScales.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // PreviousValue is the value before the change. It is kept so the change can be undone
            // when no format is free.
            TraceDataType preTdt = (TraceDataType)_winTraceData[indexThatChanged].PreviousValue;
            TraceDataType tdt = (TraceDataType)_winTraceData[indexThatChanged].Value;

            // If the value did not really change, nothing is checked or written, and the format
            // and scales stay as they are.
            if (preTdt == tdt) return;
            bool isOK = true;
            // Candidate formats for the new data type. Each other window showing the same type
            // removes its own format from this list below.
            List<TraceFormatType> availableFormats = DDemodResultUtils.GetAvailableFormats((TraceDataType)_winTraceData[indexThatChanged].Value);
            // Scans all six windows. The changed window itself is skipped by the index test, so
            // its old format never blocks its own choice.
            for (int i = 0; i < 6; i++)
            {
                if ((TraceDataType)_winTraceData[i].Value == tdt && i != indexThatChanged)
                {
                    // List.Remove drops only the first matching entry. It does nothing when that
                    // window's format is not in the list.
                    availableFormats.Remove((TraceFormatType)_winTraceFormat[i].Value);
                }
            }
            // Example: if GetAvailableFormats gave [A, B], and windows 0 and 1 already show the
            // same type with formats A and B, both are removed and the count is 0. The change to
            // window 2 is then refused.
            if (availableFormats.Count < 1)
            {
                // Writes the old data type back, so the selection array again shows what this
                // window had before the rejected change.
                _winTraceData[indexThatChanged].Value = preTdt;
                IMessageService m = InstrumentServiceProvider.GetService<IMessageService>();
                // Posts a warning with the SCPI settings-conflict status number. The window's
                // format and scales are left untouched.
                m.PostWarningMsg((Enum)Keysight.Ccl.Api.ScpiStatusNumber.SETTINGS_CONFLICT, "The Trace Data is already existed!");
                isOK = false;
            }
            // isOK is cleared only in the conflict branch above. Reaching here means at least one
            // format was free.
            if (isOK)
            {
                // Repeats the scan of the six windows, this time keeping the indices of other
                // windows that show the same data type.
                List<int> resultWindowsTDTExisted = new List<int>();
                for (int i = 0; i < 6; i++)
                {
                    if ((TraceDataType)_winTraceData[i].Value == tdt && i != indexThatChanged)
                    {
                        resultWindowsTDTExisted.Add(i);
                    }
                }
                // Asks again for the formats of tdt, the same data type as the first query. The
                // pruning below repeats the removals done above.
                List<TraceFormatType> retailableFormats = DDemodResultUtils.GetAvailableFormats(tdt);
                // No other window shows this data type, so nothing is excluded and the first
                // listed format is used. Example: with [A, B], the window gets A.
                if (resultWindowsTDTExisted.Count < 1)
                {
                    // The earlier count check passed with nothing removed, so this list has at
                    // least one entry for the same data type.
                    _winTraceFormat[indexThatChanged].Value = retailableFormats[0];
                }
                else
                {
                    // Removes each format already in use by another window with the same data
                    // type. Example: with [A, B] and another window on A, only B remains.
                    foreach (var item in resultWindowsTDTExisted)
                    {
                        retailableFormats.Remove((TraceFormatType)_winTraceFormat[item].Value);
                    }
                    // This guard matches the earlier check. If the list were empty, the window's
                    // format element would keep its previous value.
                    if (retailableFormats.Count > 0)
                    {
                        _winTraceFormat[indexThatChanged].Value = retailableFormats[0];
                    }
                }
                // The format is read back from the array rather than taken from the list.
                // UpdateXYScales therefore gets exactly what is now stored for this window, newly
                // written or unchanged.
                UpdateXYScales(tdt, (TraceFormatType)_winTraceFormat[indexThatChanged].Value, indexThatChanged);
            }
        }

        /// <summary>
        /// Returns true when the given data type offers at least one format other than the one
        /// window indexThatExisted currently uses. Example: [A, B] with that window on A leaves
        /// [B], so it returns true.
        /// </summary>
        bool IsAvailableFormatExist(TraceDataType traceDataType, int indexThatExisted)
        {
            List<TraceFormatType> availableFormats = DDemodResultUtils.GetAvailableFormats(traceDataType);
            // If the window's format is not among the listed formats, nothing is removed and the
            // result depends only on whether the list was non-empty.
            availableFormats.Remove((TraceFormatType)_winTraceFormat[indexThatExisted].Value);
            if (availableFormats.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads axis settings for one window from stored per-result scale parameters. The data
        /// type selects the parameter set, and for IqMeasTime, IqRefTime and ChFreqResponse the
        /// format narrows it further. Cases not handled here leave the window's scales as they
        /// were.
        /// </summary>
        void UpdateXYScales(TraceDataType tdt, TraceFormatType tft, int indexThatChanged)
        {
            // Looks up the element for this window in each of the seven per-window scale arrays,
            // before the switch. These lookups happen even for data types that write nothing.
            IDoubleParameter xScaleRef = _data.SafeGet<IDoubleParameterArray>("XRefValue")[indexThatChanged];
            IDoubleParameter xScaleWidth = _data.SafeGet<IDoubleParameterArray>("XWidth")[indexThatChanged];
            IEnumParameter xCoupling = _data.SafeGet<IEnumParameterArray>("XRefPos")[indexThatChanged];
            IBooleanParameter xAuto = _data.SafeGet<IBooleanParameterArray>("XScaleAuto")[indexThatChanged];
            IDoubleParameter yScaleRef = _data.SafeGet<IDoubleParameterArray>("YRefLevel")[indexThatChanged];
            IDoubleParameter yScaleDiv = _data.SafeGet<IDoubleParameterArray>("YPerDiv")[indexThatChanged];
            IEnumParameter yCoupling = _data.SafeGet<IEnumParameterArray>("YRefPos")[indexThatChanged];

            // Each case copies seven values in the same order: X reference, X width, X reference
            // position, X auto flag, then Y reference, Y per-division and Y reference position.
            // The sources are scalar parameters named after the result kind.
            switch (tdt)
            {
                // Spectrum uses the "InstSpectrum" scale set.
                case TraceDataType.Spectrum:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefInstSpectrum").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthInstSpectrum").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosInstSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoInstSpectrum").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefInstSpectrum").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivInstSpectrum").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosInstSpectrum").Value;
                    break;

                // RawMainTime uses the "IqRawEnvelope" set, and SearchTime below uses its own
                // "IqSearchTimeEnvelope" set.
                case TraceDataType.RawMainTime:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRawEnvelope").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRawEnvelope").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRawEnvelope").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRawEnvelope").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRawEnvelope").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRawEnvelope").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRawEnvelope").Value;
                    break;

                case TraceDataType.SearchTime:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqSearchTimeEnvelope").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqSearchTimeEnvelope").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqSearchTimeEnvelope").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqSearchTimeEnvelope").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqSearchTimeEnvelope").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqSearchTimeEnvelope").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqSearchTimeEnvelope").Value;
                    break;

                // Time uses the "IqTimeEnvelope" set, which is separate from the raw and search
                // time sets.
                case TraceDataType.Time:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqTimeEnvelope").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqTimeEnvelope").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqTimeEnvelope").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqTimeEnvelope").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqTimeEnvelope").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqTimeEnvelope").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqTimeEnvelope").Value;
                    break;

                // For IqMeasTime the format decides the set. A format not listed in the inner
                // switch writes nothing, and the outer break still ends the method.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        // IQ and Const share one case, so both load the "IqMeasConstln"
                        // constellation set.
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasConstln").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasConstln").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasConstln").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasConstln").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasConstln").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasConstln").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasConstln").Value;
                            break;
                        // Real and Imag load the same "IqMeasTime" set, so switching between them
                        // gives identical scales.
                        case TraceFormatType.Real:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasTime").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasTime").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasTime").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasTime").Value;
                            break;
                        case TraceFormatType.Imag:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasTime").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasTime").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasTime").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasTime").Value;
                            break;
                        // EyeI and EyeQ load the "EyeDiagram" set. The IqRefTime cases below load
                        // this same set, so measured and reference eye views share one group of
                        // stored scales.
                        case TraceFormatType.EyeI:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                        case TraceFormatType.EyeQ:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                    }
                    break;

                // IqMeasSpectrum uses its own "IqMeasSpectrum" set, with no dependence on format.
                case TraceDataType.IqMeasSpectrum:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqMeasSpectrum").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasSpectrum").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasSpectrum").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqMeasSpectrum").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqMeasSpectrum").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasSpectrum").Value;
                    break;

                // IqRefTime follows the same format mapping as IqMeasTime, but with the
                // "IqRefConstln" and "IqRefTime" sets for constellation and real/imag formats.
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefConstln").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefConstln").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefConstln").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefConstln").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefConstln").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefConstln").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefConstln").Value;
                            break;
                        case TraceFormatType.Real:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefTime").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefTime").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefTime").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefTime").Value;
                            break;
                        case TraceFormatType.Imag:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefTime").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefTime").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefTime").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefTime").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefTime").Value;
                            break;
                        // Eye formats here read the shared "EyeDiagram" set, the same names used
                        // under IqMeasTime.
                        case TraceFormatType.EyeI:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                        case TraceFormatType.EyeQ:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram").Value;
                            break;
                    }
                    break;

                // IqRefSpectrum uses the "IqRefSpectrum" set.
                case TraceDataType.IqRefSpectrum:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefIqRefSpectrum").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthIqRefSpectrum").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosIqRefSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoIqRefSpectrum").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefIqRefSpectrum").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivIqRefSpectrum").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosIqRefSpectrum").Value;
                    break;

                // ErrorVectorTime uses the "Evm" set, and ErrorVectorSpectrum further down uses
                // "EvmSpectrum".
                case TraceDataType.ErrorVectorTime:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEvm").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEvm").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEvm").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEvm").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEvm").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEvm").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEvm").Value;
                    break;

                // The X values come from the "MagErr" names while the Y values come from the "Mag"
                // names. The two axes read differently named parameters.
                case TraceDataType.IqMagError:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefMagErr").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthMagErr").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosMagErr").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoMagErr").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefMag").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivMag").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosMag").Value;
                    break;

                // Same split as the magnitude case: X from the "PhaseErr" names, Y from the
                // "Phase" names.
                case TraceDataType.IqPhaseError:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefPhaseErr").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthPhaseErr").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosPhaseErr").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoPhaseErr").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefPhase").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivPhase").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosPhase").Value;
                    break;

                case TraceDataType.ErrorVectorSpectrum:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEvmSpectrum").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEvmSpectrum").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEvmSpectrum").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEvmSpectrum").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEvmSpectrum").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEvmSpectrum").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEvmSpectrum").Value;
                    break;

                // ChFreqResponse picks its set by format. LogMag, WrapPhase and GroupDelay each
                // have their own set, and any other format writes nothing.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefAmptdVsFreq").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthAmptdVsFreq").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosAmptdVsFreq").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoAmptdVsFreq").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefAmptdVsFreq").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivAmptdVsFreq").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosAmptdVsFreq").Value;
                            break;
                        case TraceFormatType.WrapPhase:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefPhaseVsFreq").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthPhaseVsFreq").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq").Value;
                            break;
                        case TraceFormatType.GroupDelay:
                            xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefGroupDelayVsFreq").Value;
                            xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthGroupDelayVsFreq").Value;
                            xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosGroupDelayVsFreq").Value;
                            xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoGroupDelayVsFreq").Value;
                            yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefGroupDelayVsFreq").Value;
                            yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivGroupDelayVsFreq").Value;
                            yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosGroupDelayVsFreq").Value;
                            break;
                    }
                    break;

                // EqImpulseResponse uses the "EqImpulse" set, with no dependence on format.
                case TraceDataType.EqImpulseResponse:
                    xScaleRef.Value = _data.SafeGet<IDoubleParameter>("XScaleRefEqImpulse").Value;
                    xScaleWidth.Value = _data.SafeGet<IDoubleParameter>("XScaleWidthEqImpulse").Value;
                    xCoupling.Value = _data.SafeGet<IEnumParameter>("XScaleRefPosEqImpulse").Value;
                    xAuto.Value = _data.SafeGet<IBooleanParameter>("XScaleAutoEqImpulse").Value;
                    yScaleRef.Value = _data.SafeGet<IDoubleParameter>("YScaleRefEqImpulse").Value;
                    yScaleDiv.Value = _data.SafeGet<IDoubleParameter>("YScaleDivEqImpulse").Value;
                    yCoupling.Value = _data.SafeGet<IEnumParameter>("YScaleRefPosEqImpulse").Value;
                    break;
                // These data types have no axis sets here, so the window's scale elements keep
                // their current values.
                case TraceDataType.DemodResults:
                case TraceDataType.DemodBits:
                case TraceDataType.DecodeResults:
                case TraceDataType.NoData:
                    break;
            }
        }
    }
}
