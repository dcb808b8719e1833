/*
 * Copies per-view scale settings from an IDataDictionary into seven shared six-slot scale arrays,
 * and finds which single scale parameter governs a trace's x or y axis for its data type and
 * format. Each of the five Preset methods overwrites slots 0–5 of the XRefValue, XWidth, XRefPos,
 * XScaleAuto, YRefLevel, YPerDiv and YRefPos arrays, taking the leading slots from named settings
 * and filling the rest with fixed values, so whichever preset runs last decides what the arrays
 * hold. The GetTrace...Param methods write nothing: they switch on TraceDataType, and for three
 * types also on TraceFormatType, then return the matching parameter object or null. Two list
 * builders return fixed sets of x-axis parameters, and two string helpers scale a number and add a
 * prefix for display.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;

using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// This class assists in the management of digital demod screen scaling and scaling labels.
    /// </summary>
    public class DDemodScaleUtils
    {
        /// <summary>
        /// Pre-sets graph x and y-axis scaling to "normal" values based on the Scale General Settings.
        /// </summary>
        /// <param name="data">The data to use for setting the scaling.</param>
        public static void PresetNormalViewScales(IDataDictionary data)
        {
            // The arrays are fetched from the same dictionary that holds the per-view settings, so
            // writing into an element's Value changes the shared array in place. Nothing is
            // returned; the effect of the method is entirely these writes.
            IDoubleParameterArray xRefArray = data.SafeGet<IDoubleParameterArray>("XRefValue");
            // Slot 0 takes the IqMeasConstln setting, which is the same key GetTraceXRefValueParam
            // returns for IqMeasTime traces in IQ or Const format. The Normal view therefore shows
            // the constellation first, the raw envelope second and the instantaneous spectrum
            // third.
            xRefArray[0].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefIqMeasConstln").Value;
            // Slot 1 mirrors the RawMainTime case of the getter, and slot 2 below mirrors the
            // Spectrum case, so the order of these three reads fixes which graph slot each view
            // maps to.
            xRefArray[1].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefIqRawEnvelope").Value;
            xRefArray[2].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefInstSpectrum").Value;
            // Slots 3 to 5 have no view of their own here and receive the fixed value -999. The
            // same pattern of filling unused slots with fixed values repeats in all seven arrays,
            // so every slot ends up overwritten.
            xRefArray[3].Value = -999d;
            xRefArray[4].Value = -999d;
            xRefArray[5].Value = -999d;

            // Widths are copied slot for slot in the same order as the reference values above:
            // constellation, raw envelope, instantaneous spectrum. A slot's reference and width
            // must come from the same view, or the axis would mix two graphs' settings.
            IDoubleParameterArray xWidthArray = data.SafeGet<IDoubleParameterArray>("XWidth");
            xWidthArray[0].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthIqMeasConstln").Value;
            xWidthArray[1].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthIqRawEnvelope").Value;
            xWidthArray[2].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthInstSpectrum").Value;
            xWidthArray[3].Value = -999d;
            xWidthArray[4].Value = -999d;
            xWidthArray[5].Value = -999d;

            // Reference positions are enum parameters, so the copied Value is an enum value rather
            // than a double. Slots 0–2 follow the same view order as the double arrays.
            IEnumParameterArray xRefPosArray = data.SafeGet<IEnumParameterArray>("XRefPos");
            xRefPosArray[0].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosIqMeasConstln").Value;
            xRefPosArray[1].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosIqRawEnvelope").Value;
            xRefPosArray[2].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosInstSpectrum").Value;
            // Unused x reference positions are set to XRefPosition.Left, the enum counterpart of
            // the -999 filler in the double arrays.
            xRefPosArray[3].Value = XRefPosition.Left;
            xRefPosArray[4].Value = XRefPosition.Left;
            xRefPosArray[5].Value = XRefPosition.Left;

            // Only the x axis has an auto-scale array among the seven arrays written here; the y
            // auto-scale settings returned by GetTraceYScaleAutoParam are never copied by any
            // preset.
            IBooleanParameterArray xScaleAutoArray = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
            xScaleAutoArray[0].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoIqMeasConstln").Value;
            xScaleAutoArray[1].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoIqRawEnvelope").Value;
            xScaleAutoArray[2].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoInstSpectrum").Value;
            // Auto-scale is switched off for the three slots that have no view, so they cannot
            // take on a value from auto-scaling.
            xScaleAutoArray[3].Value = false;
            xScaleAutoArray[4].Value = false;
            xScaleAutoArray[5].Value = false;

            // The y-axis arrays follow the same slot order as the x-axis arrays, so slot n of all
            // seven arrays describes one graph.
            IDoubleParameterArray yRefLevelArray = data.SafeGet<IDoubleParameterArray>("YRefLevel");
            yRefLevelArray[0].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefIqMeasConstln").Value;
            yRefLevelArray[1].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefIqRawEnvelope").Value;
            yRefLevelArray[2].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefInstSpectrum").Value;
            yRefLevelArray[3].Value = -999d;
            yRefLevelArray[4].Value = -999d;
            yRefLevelArray[5].Value = -999d;

            // Per-division values go into the YPerDiv array; for example, if YScaleDivInstSpectrum
            // holds 10, slot 2 of YPerDiv becomes 10 after this preset.
            IDoubleParameterArray yLevelPerDivArray = data.SafeGet<IDoubleParameterArray>("YPerDiv");
            yLevelPerDivArray[0].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivIqMeasConstln").Value;
            yLevelPerDivArray[1].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivIqRawEnvelope").Value;
            yLevelPerDivArray[2].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivInstSpectrum").Value;
            yLevelPerDivArray[3].Value = -999d;
            yLevelPerDivArray[4].Value = -999d;
            yLevelPerDivArray[5].Value = -999d;

            // Y reference positions copy the matching per-view enum settings for slots 0–2; slots
            // 3–5 take YRefPosition.Bottom.
            IEnumParameterArray yRefPosLevelArray = data.SafeGet<IEnumParameterArray>("YRefPos");
            yRefPosLevelArray[0].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosIqMeasConstln").Value;
            yRefPosLevelArray[1].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosIqRawEnvelope").Value;
            yRefPosLevelArray[2].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosInstSpectrum").Value;
            // Bottom is the fixed y position for every slot without a view, matching the Left
            // default used for x.
            yRefPosLevelArray[3].Value = YRefPosition.Bottom;
            yRefPosLevelArray[4].Value = YRefPosition.Bottom;
            yRefPosLevelArray[5].Value = YRefPosition.Bottom;
        }

        /// <summary>
        /// Pre-sets graph x and y-axis scaling to "demod trace" values based on the Scale General Settings.
        /// </summary>
        /// <param name="data">The data to use for setting the scaling.</param>
        public static void PresetDemodTraceViewScales(IDataDictionary data)
        {
            // The demod trace layout uses only two graphs: slot 0 takes the IQ measured spectrum
            // settings and slot 1 the IQ measured time settings.
            IDoubleParameterArray xRefArray = data.SafeGet<IDoubleParameterArray>("XRefValue");
            xRefArray[0].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefIqMeasSpectrum").Value;
            // XScaleRefIqMeasTime is the key the getters return for IqMeasTime traces in Real or
            // Imag format, so slot 1 corresponds to those formats and not to the constellation
            // used in the Normal view.
            xRefArray[1].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefIqMeasTime").Value;
            // Here the filler starts at slot 2 rather than slot 3, because only two views are
            // defined; slots 2 to 5 all get -999.
            xRefArray[2].Value = -999d;
            xRefArray[3].Value = -999d;
            xRefArray[4].Value = -999d;
            xRefArray[5].Value = -999d;

            // Widths follow the same two-slot order as the reference values: spectrum in slot 0,
            // time in slot 1.
            IDoubleParameterArray xWidthArray = data.SafeGet<IDoubleParameterArray>("XWidth");
            xWidthArray[0].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthIqMeasSpectrum").Value;
            xWidthArray[1].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthIqMeasTime").Value;
            xWidthArray[2].Value = -999d;
            xWidthArray[3].Value = -999d;
            xWidthArray[4].Value = -999d;
            xWidthArray[5].Value = -999d;

            // Reference positions for the two demod trace views are copied from their own
            // settings; the remaining four slots default to Left below.
            IEnumParameterArray xRefPosArray = data.SafeGet<IEnumParameterArray>("XRefPos");
            xRefPosArray[0].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosIqMeasSpectrum").Value;
            xRefPosArray[1].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosIqMeasTime").Value;
            // Slot 2 receives the Left default in this preset, while the Normal preset copies the
            // instantaneous spectrum setting into it, so the result depends on which preset ran
            // last.
            xRefPosArray[2].Value = XRefPosition.Left;
            xRefPosArray[3].Value = XRefPosition.Left;
            xRefPosArray[4].Value = XRefPosition.Left;
            xRefPosArray[5].Value = XRefPosition.Left;

            // The two auto-scale flags are copied from the spectrum and time settings; every other
            // slot is forced to false.
            IBooleanParameterArray xScaleAutoArray = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
            xScaleAutoArray[0].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoIqMeasSpectrum").Value;
            xScaleAutoArray[1].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoIqMeasTime").Value;
            xScaleAutoArray[2].Value = false;
            xScaleAutoArray[3].Value = false;
            xScaleAutoArray[4].Value = false;
            xScaleAutoArray[5].Value = false;

            // Y reference levels come from the YScaleRef...IqMeasSpectrum and ...IqMeasTime
            // settings in the same slot order as x.
            IDoubleParameterArray yRefLevelArray = data.SafeGet<IDoubleParameterArray>("YRefLevel");
            yRefLevelArray[0].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefIqMeasSpectrum").Value;
            yRefLevelArray[1].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefIqMeasTime").Value;
            yRefLevelArray[2].Value = -999d;
            yRefLevelArray[3].Value = -999d;
            yRefLevelArray[4].Value = -999d;
            yRefLevelArray[5].Value = -999d;

            // Per-division values for the two views; slots 2–5 get -999.
            IDoubleParameterArray yLevelPerDivArray = data.SafeGet<IDoubleParameterArray>("YPerDiv");
            yLevelPerDivArray[0].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivIqMeasSpectrum").Value;
            yLevelPerDivArray[1].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivIqMeasTime").Value;
            yLevelPerDivArray[2].Value = -999d;
            yLevelPerDivArray[3].Value = -999d;
            yLevelPerDivArray[4].Value = -999d;
            yLevelPerDivArray[5].Value = -999d;

            // Y reference positions for the two views; the rest become Bottom.
            IEnumParameterArray yRefPosLevelArray = data.SafeGet<IEnumParameterArray>("YRefPos");
            yRefPosLevelArray[0].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosIqMeasSpectrum").Value;
            yRefPosLevelArray[1].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosIqMeasTime").Value;
            // Four trailing slots take the Bottom default here, compared with three in the
            // three-view presets.
            yRefPosLevelArray[2].Value = YRefPosition.Bottom;
            yRefPosLevelArray[3].Value = YRefPosition.Bottom;
            yRefPosLevelArray[4].Value = YRefPosition.Bottom;
            yRefPosLevelArray[5].Value = YRefPosition.Bottom;
        }

        /// <summary>
        /// Pre-sets graph x and y-axis scaling to "demod error" values based on the Scale General Settings.
        /// </summary>
        /// <param name="data">The data to use for setting the scaling.</param>
        public static void PresetDemodErrorViewScales(IDataDictionary data)
        {
            // The error view uses three graphs in the order magnitude error, phase error, EVM,
            // matching the IqMagError, IqPhaseError and ErrorVectorTime cases of the getters.
            IDoubleParameterArray xRefArray = data.SafeGet<IDoubleParameterArray>("XRefValue");
            xRefArray[0].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefMagErr").Value;
            xRefArray[1].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefPhaseErr").Value;
            xRefArray[2].Value = data.SafeGet<IDoubleParameter>(
                "XScaleRefEvm").Value;
            // Slots 3–5 receive the -999 filler just as in the Normal preset.
            xRefArray[3].Value = -999d;
            xRefArray[4].Value = -999d;
            xRefArray[5].Value = -999d;

            // Width settings use the same MagErr, PhaseErr, Evm order as the reference values.
            IDoubleParameterArray xWidthArray = data.SafeGet<IDoubleParameterArray>("XWidth");
            xWidthArray[0].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthMagErr").Value;
            xWidthArray[1].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthPhaseErr").Value;
            xWidthArray[2].Value = data.SafeGet<IDoubleParameter>(
                "XScaleWidthEvm").Value;
            xWidthArray[3].Value = -999d;
            xWidthArray[4].Value = -999d;
            xWidthArray[5].Value = -999d;

            // X reference positions for the three error graphs are copied; slots 3–5 take Left.
            IEnumParameterArray xRefPosArray = data.SafeGet<IEnumParameterArray>("XRefPos");
            xRefPosArray[0].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosMagErr").Value;
            xRefPosArray[1].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosPhaseErr").Value;
            xRefPosArray[2].Value = data.SafeGet<IEnumParameter>(
                "XScaleRefPosEvm").Value;
            xRefPosArray[3].Value = XRefPosition.Left;
            xRefPosArray[4].Value = XRefPosition.Left;
            xRefPosArray[5].Value = XRefPosition.Left;

            // X auto-scale flags for the three error graphs are copied from their settings; the
            // three remaining slots are forced off.
            IBooleanParameterArray xScaleAutoArray = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
            xScaleAutoArray[0].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoMagErr").Value;
            xScaleAutoArray[1].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoPhaseErr").Value;
            xScaleAutoArray[2].Value = data.SafeGet<IBooleanParameter>(
                "XScaleAutoEvm").Value;
            xScaleAutoArray[3].Value = false;
            xScaleAutoArray[4].Value = false;
            xScaleAutoArray[5].Value = false;

            // The y keys drop the Err suffix (YScaleRefMag, YScaleRefPhase) while the x keys keep
            // it; these are the same keys the Y getters return for IqMagError and IqPhaseError, so
            // the two sides stay consistent.
            IDoubleParameterArray yRefLevelArray = data.SafeGet<IDoubleParameterArray>("YRefLevel");
            yRefLevelArray[0].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefMag").Value;
            yRefLevelArray[1].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefPhase").Value;
            yRefLevelArray[2].Value = data.SafeGet<IDoubleParameter>(
                "YScaleRefEvm").Value;
            yRefLevelArray[3].Value = -999d;
            yRefLevelArray[4].Value = -999d;
            yRefLevelArray[5].Value = -999d;

            // Per-division values use the YScaleDivMag, YScaleDivPhase and YScaleDivEvm keys,
            // again matching GetTraceYPerDivParam.
            IDoubleParameterArray yLevelPerDivArray = data.SafeGet<IDoubleParameterArray>("YPerDiv");
            yLevelPerDivArray[0].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivMag").Value;
            yLevelPerDivArray[1].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivPhase").Value;
            yLevelPerDivArray[2].Value = data.SafeGet<IDoubleParameter>(
                "YScaleDivEvm").Value;
            yLevelPerDivArray[3].Value = -999d;
            yLevelPerDivArray[4].Value = -999d;
            yLevelPerDivArray[5].Value = -999d;

            // Y reference positions for magnitude, phase and EVM come from their own settings.
            IEnumParameterArray yRefPosLevelArray = data.SafeGet<IEnumParameterArray>("YRefPos");
            yRefPosLevelArray[0].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosMag").Value;
            yRefPosLevelArray[1].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosPhase").Value;
            yRefPosLevelArray[2].Value = data.SafeGet<IEnumParameter>(
                "YScaleRefPosEvm").Value;
            // Trailing y positions default to Bottom like the other presets.
            yRefPosLevelArray[3].Value = YRefPosition.Bottom;
            yRefPosLevelArray[4].Value = YRefPosition.Bottom;
            yRefPosLevelArray[5].Value = YRefPosition.Bottom;
        }

        /// <summary>
        /// Pre-sets graph x and y-axis scaling to "decode results" values based
        /// on the Scale General Settings.
        /// </summary>
        /// <param name="data">The data to use for setting the scaling.</param>
        public static void PresetDecodeViewScales(IDataDictionary data)
        {
            // The decode layout reads no settings at all: every slot of every array gets a fixed
            // value, so the call only clears out whatever an earlier preset wrote.
            IDoubleParameterArray xRefArray = data.SafeGet<IDoubleParameterArray>("XRefValue");
            xRefArray[0].Value = -999d;
            xRefArray[1].Value = -999d;
            xRefArray[2].Value = -999d;
            xRefArray[3].Value = -999d;
            xRefArray[4].Value = -999d;
            xRefArray[5].Value = -999d;

            // All six widths are set to -999, the same value used for every reference level in
            // this preset.
            IDoubleParameterArray xWidthArray = data.SafeGet<IDoubleParameterArray>("XWidth");
            xWidthArray[0].Value = -999d;
            xWidthArray[1].Value = -999d;
            xWidthArray[2].Value = -999d;
            xWidthArray[3].Value = -999d;
            xWidthArray[4].Value = -999d;
            xWidthArray[5].Value = -999d;

            // All x reference positions become Left.
            IEnumParameterArray xRefPosArray = data.SafeGet<IEnumParameterArray>("XRefPos");
            xRefPosArray[0].Value = XRefPosition.Left;
            xRefPosArray[1].Value = XRefPosition.Left;
            xRefPosArray[2].Value = XRefPosition.Left;
            xRefPosArray[3].Value = XRefPosition.Left;
            xRefPosArray[4].Value = XRefPosition.Left;
            xRefPosArray[5].Value = XRefPosition.Left;

            // Auto-scale is turned off in all six slots, so no graph in this layout will
            // auto-scale its x axis from these arrays.
            IBooleanParameterArray xScaleAutoArray = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
            xScaleAutoArray[0].Value = false;
            xScaleAutoArray[1].Value = false;
            xScaleAutoArray[2].Value = false;
            xScaleAutoArray[3].Value = false;
            xScaleAutoArray[4].Value = false;
            xScaleAutoArray[5].Value = false;

            // Y reference levels are all set to -999.
            IDoubleParameterArray yRefLevelArray = data.SafeGet<IDoubleParameterArray>("YRefLevel");
            yRefLevelArray[0].Value = -999d;
            yRefLevelArray[1].Value = -999d;
            yRefLevelArray[2].Value = -999d;
            yRefLevelArray[3].Value = -999d;
            yRefLevelArray[4].Value = -999d;
            yRefLevelArray[5].Value = -999d;

            // Y per-division values are all set to -999.
            IDoubleParameterArray yLevelPerDivArray = data.SafeGet<IDoubleParameterArray>("YPerDiv");
            yLevelPerDivArray[0].Value = -999d;
            yLevelPerDivArray[1].Value = -999d;
            yLevelPerDivArray[2].Value = -999d;
            yLevelPerDivArray[3].Value = -999d;
            yLevelPerDivArray[4].Value = -999d;
            yLevelPerDivArray[5].Value = -999d;

            // All y reference positions become Bottom, completing a full reset of the seven
            // arrays.
            IEnumParameterArray yRefPosLevelArray = data.SafeGet<IEnumParameterArray>("YRefPos");
            yRefPosLevelArray[0].Value = YRefPosition.Bottom;
            yRefPosLevelArray[1].Value = YRefPosition.Bottom;
            yRefPosLevelArray[2].Value = YRefPosition.Bottom;
            yRefPosLevelArray[3].Value = YRefPosition.Bottom;
            yRefPosLevelArray[4].Value = YRefPosition.Bottom;
            yRefPosLevelArray[5].Value = YRefPosition.Bottom;
        }

        /// <summary>
        /// Pre-sets graph x and y-axis scaling to "numeric result" values based
        /// on the Scale General Settings.
        /// </summary>
        /// <param name="data">The data to use for setting the scaling.</param>
        public static void PresetNumericResultViewScales(IDataDictionary data)
        {
            // The numeric result preset writes exactly the same fixed values as
            // PresetDecodeViewScales, so after either call the seven arrays hold identical
            // contents.
            IDoubleParameterArray xRefArray = data.SafeGet<IDoubleParameterArray>("XRefValue");
            xRefArray[0].Value = -999d;
            xRefArray[1].Value = -999d;
            xRefArray[2].Value = -999d;
            xRefArray[3].Value = -999d;
            xRefArray[4].Value = -999d;
            xRefArray[5].Value = -999d;

            // Every width slot is set to -999.
            IDoubleParameterArray xWidthArray = data.SafeGet<IDoubleParameterArray>("XWidth");
            xWidthArray[0].Value = -999d;
            xWidthArray[1].Value = -999d;
            xWidthArray[2].Value = -999d;
            xWidthArray[3].Value = -999d;
            xWidthArray[4].Value = -999d;
            xWidthArray[5].Value = -999d;

            // Every x reference position is set to Left.
            IEnumParameterArray xRefPosArray = data.SafeGet<IEnumParameterArray>("XRefPos");
            xRefPosArray[0].Value = XRefPosition.Left;
            xRefPosArray[1].Value = XRefPosition.Left;
            xRefPosArray[2].Value = XRefPosition.Left;
            xRefPosArray[3].Value = XRefPosition.Left;
            xRefPosArray[4].Value = XRefPosition.Left;
            xRefPosArray[5].Value = XRefPosition.Left;

            // X auto-scale is cleared in every slot.
            IBooleanParameterArray xScaleAutoArray = data.SafeGet<IBooleanParameterArray>("XScaleAuto");
            xScaleAutoArray[0].Value = false;
            xScaleAutoArray[1].Value = false;
            xScaleAutoArray[2].Value = false;
            xScaleAutoArray[3].Value = false;
            xScaleAutoArray[4].Value = false;
            xScaleAutoArray[5].Value = false;

            // Every y reference level is set to -999.
            IDoubleParameterArray yRefLevelArray = data.SafeGet<IDoubleParameterArray>("YRefLevel");
            yRefLevelArray[0].Value = -999d;
            yRefLevelArray[1].Value = -999d;
            yRefLevelArray[2].Value = -999d;
            yRefLevelArray[3].Value = -999d;
            yRefLevelArray[4].Value = -999d;
            yRefLevelArray[5].Value = -999d;

            // Every y per-division slot is set to -999.
            IDoubleParameterArray yLevelPerDivArray = data.SafeGet<IDoubleParameterArray>("YPerDiv");
            yLevelPerDivArray[0].Value = -999d;
            yLevelPerDivArray[1].Value = -999d;
            yLevelPerDivArray[2].Value = -999d;
            yLevelPerDivArray[3].Value = -999d;
            yLevelPerDivArray[4].Value = -999d;
            yLevelPerDivArray[5].Value = -999d;

            // Every y reference position is set to Bottom.
            IEnumParameterArray yRefPosLevelArray = data.SafeGet<IEnumParameterArray>("YRefPos");
            yRefPosLevelArray[0].Value = YRefPosition.Bottom;
            yRefPosLevelArray[1].Value = YRefPosition.Bottom;
            yRefPosLevelArray[2].Value = YRefPosition.Bottom;
            yRefPosLevelArray[3].Value = YRefPosition.Bottom;
            yRefPosLevelArray[4].Value = YRefPosition.Bottom;
            yRefPosLevelArray[5].Value = YRefPosition.Bottom;
        }

        /// <summary>
        /// Get the current x-axis ref value param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IDoubleParameter GetTraceXRefValueParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // The lookup is two-level: the data type picks the parameter, and for IqMeasTime,
            // IqRefTime and ChFreqResponse the format type decides further. For every other data
            // type tft is ignored, so (Spectrum, any format) returns XScaleRefInstSpectrum.
            switch (tdt)
            {
                // Each single-level case returns the dictionary's parameter object directly, so a
                // caller that sets its Value changes the stored setting.
                case TraceDataType.Spectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleRefInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IDoubleParameter>("XScaleRefIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IDoubleParameter>("XScaleRefIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IDoubleParameter>("XScaleRefIqTimeEnvelope");
                // Time-domain IQ data is shown in several formats that need different axes, so the
                // format is checked before a key is chosen.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        // IQ and Const fall through to one shared key; both are drawn as
                        // constellations.
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("XScaleRefIqMeasConstln");
                        // Real and Imag each return the same IqMeasTime key, so both parts of the
                        // signal share one x-axis setting.
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime");
                        // EyeI and EyeQ both resolve to the single EyeDiagram parameter, and
                        // IqRefTime below uses that same key, so measured and reference eye
                        // diagrams share one x scale.
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram");
                    }
                    // Reached when tft is any format not listed above, for example (IqMeasTime,
                    // LogMag); callers must handle a null parameter.
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleRefIqMeasSpectrum");
                // Reference time data mirrors the measured branch but uses the IqRef... keys,
                // except for the eye diagram key, which is shared.
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("XScaleRefIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram");
                    }
                    // Same null result for an unlisted format on reference time data.
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleRefIqRefSpectrum");
                // ErrorVectorTime maps to the Evm settings that PresetDemodErrorViewScales copies
                // into slot 2.
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IDoubleParameter>("XScaleRefEvm");
                case TraceDataType.IqMagError:
                    return data.SafeGet<IDoubleParameter>("XScaleRefMagErr");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IDoubleParameter>("XScaleRefPhaseErr");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleRefEvmSpectrum");
                // Channel frequency response has three formats, each with its own parameter: log
                // magnitude, wrapped phase and group delay.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IDoubleParameter>("XScaleRefAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IDoubleParameter>("XScaleRefPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IDoubleParameter>("XScaleRefGroupDelayVsFreq");
                    }
                    // Any other format for ChFreqResponse, such as IQ, gives null.
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IDoubleParameter>("XScaleRefEqImpulse");
                // The default label comes before NoData here, but both labels share one body, so
                // any enum value without a case, or NoData, returns null.
                default:
                case TraceDataType.NoData:
                    return null;
            }
        }

        /// <summary>
        /// Get the current x-axis width param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IDoubleParameter GetTraceXWidthParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Has the same case structure as GetTraceXRefValueParam with XScaleWidth... keys, so a
            // data type/format pair that yields a reference parameter there yields the width
            // parameter of the same view here.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthIqTimeEnvelope");
                // The IqMeasTime format split matches the ref value getter: IQ/Const give Constln,
                // Real/Imag give IqMeasTime, EyeI/EyeQ give EyeDiagram.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram");
                    }
                    // An unlisted format returns null, as in the other getters.
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthEvm");
                case TraceDataType.IqMagError:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthMagErr");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthPhaseErr");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthEvmSpectrum");
                // The three channel response formats each map to their own width key.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IDoubleParameter>("XScaleWidthGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IDoubleParameter>("XScaleWidthEqImpulse");
                // NoData and unknown data types return null.
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the current x-axis ref position param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IEnumParameter GetTraceXRefPosParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Returns the enum reference-position parameter with the same data type/format mapping
            // as the double getters, using XScaleRefPos... keys.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosIqTimeEnvelope");
                // IQ/Const, Real/Imag and EyeI/EyeQ pairs each share a key, as in the other
                // getters.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram");
                    }
                    // A format not handled for IqMeasTime yields null.
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
                case TraceDataType.IqMagError:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosMagErr");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosPhaseErr");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosEvmSpectrum");
                // Log magnitude, wrapped phase and group delay each have a separate
                // reference-position parameter.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IEnumParameter>("XScaleRefPosGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IEnumParameter>("XScaleRefPosEqImpulse");
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the current x-axis auto-scale param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IBooleanParameter GetTraceXScaleAutoParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Finds the boolean x auto-scale parameter for a trace; the mapping follows the same
            // case structure as the other x getters.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoIqTimeEnvelope");
                // Real and Imag share XScaleAutoIqMeasTime, so turning auto-scale on for one also
                // turns it on for the other.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
                case TraceDataType.IqMagError:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoMagErr");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoPhaseErr");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoEvmSpectrum");
                // Channel response formats each keep their own auto-scale flag.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IBooleanParameter>("XScaleAutoGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IBooleanParameter>("XScaleAutoEqImpulse");
                // NoData and any data type without a case return null.
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the current y-axis ref value param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IDoubleParameter GetTraceYRefValueParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Y reference values use YScaleRef... keys with the same data type/format split as the
            // x getters.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleRefInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IDoubleParameter>("YScaleRefIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IDoubleParameter>("YScaleRefIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IDoubleParameter>("YScaleRefIqTimeEnvelope");
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("YScaleRefIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("YScaleRefIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("YScaleRefIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleRefIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("YScaleRefIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("YScaleRefIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("YScaleRefIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("YScaleRefEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleRefIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                // For the error traces the y keys have no Err suffix: IqMagError maps to
                // YScaleRefMag and IqPhaseError to YScaleRefPhase, the keys that
                // PresetDemodErrorViewScales reads.
                case TraceDataType.IqMagError:
                    return data.SafeGet<IDoubleParameter>("YScaleRefMag");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleRefEvmSpectrum");
                // The three channel response formats each have their own y reference value.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IDoubleParameter>("YScaleRefAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IDoubleParameter>("YScaleRefGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IDoubleParameter>("YScaleRefEqImpulse");
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the current y-axis per division param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IDoubleParameter GetTraceYPerDivParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Y per-division lookup follows the same structure, using YScaleDiv... keys.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleDivInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IDoubleParameter>("YScaleDivIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IDoubleParameter>("YScaleDivIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IDoubleParameter>("YScaleDivIqTimeEnvelope");
                // Format split for measured time data: constellation, real/imaginary time, or eye
                // diagram.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("YScaleDivIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("YScaleDivIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("YScaleDivIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleDivIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IDoubleParameter>("YScaleDivIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IDoubleParameter>("YScaleDivIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IDoubleParameter>("YScaleDivIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IDoubleParameter>("YScaleDivEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleDivIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                // Magnitude and phase error use YScaleDivMag and YScaleDivPhase, the same keys
                // read by the error preset.
                case TraceDataType.IqMagError:
                    return data.SafeGet<IDoubleParameter>("YScaleDivMag");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IDoubleParameter>("YScaleDivPhase");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IDoubleParameter>("YScaleDivEvmSpectrum");
                // Each channel response format has a separate per-division parameter.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IDoubleParameter>("YScaleDivAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IDoubleParameter>("YScaleDivGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IDoubleParameter>("YScaleDivEqImpulse");
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the current y-axis ref position param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IEnumParameter GetTraceYRefPosParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Y reference-position lookup using YScaleRefPos... keys, with the same structure as
            // the other y getters.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosIqTimeEnvelope");
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                // Magnitude and phase error map to the YScaleRefPosMag and YScaleRefPosPhase keys.
                case TraceDataType.IqMagError:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosMag");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosEvmSpectrum");
                // The three channel response formats resolve to separate position parameters.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IEnumParameter>("YScaleRefPosGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IEnumParameter>("YScaleRefPosEqImpulse");
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the current y-axis auto-scale param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IBooleanParameter GetTraceYScaleAutoParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Y auto-scale flags have no shared array and no preset writes them, so this getter is
            // how a caller reaches the per-view y auto setting.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoIqTimeEnvelope");
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
                case TraceDataType.IqMagError:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoMag");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoEvmSpectrum");
                // Channel response auto-scale flags are kept per format.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IBooleanParameter>("YScaleAutoGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IBooleanParameter>("YScaleAutoEqImpulse");
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get a list of all x-axis ref value parameters that could potentially end up switched to scientific
        /// notation based on the measurement type (not trace data type/format).
        /// </summary>
        /// <param name="data">The dictionary to get the parameters from.</param>
        /// <returns>The list of parameters.</returns>
        public static List<IDoubleParameter> GetSwitchableXRefValueParamList(IDataDictionary data)
        {
            // A new list is built on each call, so callers may change it freely; the parameter
            // objects inside are still the dictionary's own.
            List<IDoubleParameter> list = new List<IDoubleParameter>();

            // Seven x reference parameters in a fixed order: measured time, eye diagram, reference
            // time, EVM, magnitude error, phase error, equalizer impulse. These are the time-axis
            // cases of GetTraceXRefValueParam; spectrum and channel response parameters are not
            // included.
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefIqMeasTime"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefEyeDiagram"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefIqRefTime"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefEvm"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefMagErr"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefPhaseErr"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleRefEqImpulse"));

            // The list always has seven entries, whatever trace is shown, because the set depends
            // on no argument but the dictionary.
            return list;
        }

        /// <summary>
        /// Get a list of all x-axis width parameters that could potentially end up switched to scientific
        /// notation based on the measurement type (not trace data type/format).
        /// </summary>
        /// <param name="data">The dictionary to get the parameters from.</param>
        /// <returns>The list of parameters.</returns>
        public static List<IDoubleParameter> GetSwitchableXWidthParamList(IDataDictionary data)
        {
            // Same seven views in the same order as GetSwitchableXRefValueParamList, so index n in
            // both lists refers to the same view.
            List<IDoubleParameter> list = new List<IDoubleParameter>();

            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthIqMeasTime"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthIqRefTime"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthEvm"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthMagErr"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthPhaseErr"));
            list.Add(data.SafeGet<IDoubleParameter>("XScaleWidthEqImpulse"));

            // Returns seven width parameters; callers can pair them by index with the reference
            // list.
            return list;
        }

        /// <summary>
        /// Get the current x-axis time unit param for the specified trace data type/format.
        /// </summary>
        /// <param name="data">The data to get the parameter from.</param>
        /// <param name="tdt">The data type.</param>
        /// <param name="tft">The format type.</param>
        /// <returns>The current parameter value.</returns>
        public static IEnumParameter GetTraceXTimeUnitParam(IDataDictionary data, TraceDataType tdt, TraceFormatType tft)
        {
            // Time-unit lookup follows the same data type/format structure as the x getters and
            // returns enum parameters with XScaleTimeUnit... keys.
            switch (tdt)
            {
                case TraceDataType.Spectrum:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitInstSpectrum");
                case TraceDataType.RawMainTime:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqRawEnvelope");
                case TraceDataType.SearchTime:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqSearchTimeEnvelope");
                case TraceDataType.Time:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqTimeEnvelope");
                // Measured time data again splits by format: constellation, real/imaginary time,
                // or eye diagram.
                case TraceDataType.IqMeasTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqMeasConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqMeasTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqMeasTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqMeasSpectrum:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqMeasSpectrum");
                case TraceDataType.IqRefTime:
                    switch (tft)
                    {
                        case TraceFormatType.IQ:
                        case TraceFormatType.Const:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqRefConstln");
                        case TraceFormatType.Real:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqRefTime");
                        case TraceFormatType.Imag:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqRefTime");
                        case TraceFormatType.EyeI:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitEyeDiagram");
                        case TraceFormatType.EyeQ:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitEyeDiagram");
                    }
                    return null;
                case TraceDataType.IqRefSpectrum:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitIqRefSpectrum");
                case TraceDataType.ErrorVectorTime:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitEvm");
                // Magnitude and phase error use the XScaleTimeUnitMag and XScaleTimeUnitPhase
                // keys.
                case TraceDataType.IqMagError:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitMag");
                case TraceDataType.IqPhaseError:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitPhase");
                case TraceDataType.ErrorVectorSpectrum:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitEvmSpectrum");
                // Channel response formats each have their own time-unit parameter.
                case TraceDataType.ChFreqResponse:
                    switch (tft)
                    {
                        case TraceFormatType.LogMag:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitAmptdVsFreq");
                        case TraceFormatType.WrapPhase:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitPhaseVsFreq");
                        case TraceFormatType.GroupDelay:
                            return data.SafeGet<IEnumParameter>("XScaleTimeUnitGroupDelayVsFreq");
                    }
                    return null;
                case TraceDataType.EqImpulseResponse:
                    return data.SafeGet<IEnumParameter>("XScaleTimeUnitEqImpulse");
                // NoData and unknown data types return null, as in the other getters.
                case TraceDataType.NoData:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adjusts the specified time value for formatting display output, appending the scaled unit.
        /// </summary>
        /// <param name="getVal">The value.</param>
        /// <returns>The value we should actually display.</returns>
        public static string AdjustTimeUnit(double getVal)
        {
            // The seconds label is the starting value, so any value that matches none of the
            // ranges below (magnitude under 1e-9, zero, or NaN) is printed unscaled with " s"; for
            // example 0 gives "0.000 s" and 5e-10 gives "0.000 s".
            string unit = " s";
            // Ranges are checked from largest to smallest on the absolute value, so negative times
            // take the same prefix as positive ones: -0.0025 gives "-2.500 ms".
            if (Math.Abs(getVal) >= 1000)
            {
                // Anything at or above 1000 s becomes kiloseconds, with no larger prefix: 1500
                // gives "1.500 ks" and 2e6 gives "2000.000 ks".
                unit = " ks";
                getVal *= 0.001;
            }
            else if (Math.Abs(getVal) >= 1 && Math.Abs(getVal) < 1000)
            {
                unit = " s";
                // Multiplying by 1 keeps the value as it is; 12.5 gives "12.500 s". A value just
                // below 1000, such as 999.9996, takes this branch and rounds to "1000.000 s" under
                // F3.
                getVal *= 1;
            }
            else if (Math.Abs(getVal) >= 1e-3 && Math.Abs(getVal) < 1)
            {
                // Milliseconds range: 0.0025 is at least 1e-3 and below 1, so it is multiplied by
                // 1e3 to 2.5 and printed as "2.500 ms".
                unit = " ms";
                getVal *= 1e3;
            }
            else if (Math.Abs(getVal) >= 1e-6 && Math.Abs(getVal) < 1e-3)
            {
                // Microseconds range: 4.7e-5 becomes 47 and prints as "47.000 µs".
                unit = " µs";
                getVal *= 1e6;
            }
            else if (Math.Abs(getVal) >= 1e-9 && Math.Abs(getVal) < 1e-6)
            {
                // Nanoseconds is the smallest prefix: 3.2e-9 becomes 3.2 and prints as "3.200 ns".
                unit = " ns";
                getVal *= 1e9;
            }
            // F3 always prints three decimals, and the decimal separator comes from the current
            // culture, since ToString is called without an IFormatProvider.
            return (getVal.ToString("F3") + unit);
        }

        /// <summary>
        /// Adjusts the specified value for formatting display output, appending the scaled multiplier.
        /// </summary>
        /// <param name="getVal">The value.</param>
        /// <param name="format">How we want to format the adjusted output.</param>
        /// <returns>The value we should actually display.</returns>
        public static string AdjustTimeValue(double getVal, string format = "F3")
        {
            // Works like AdjustTimeUnit, but appends only the SI prefix with no "s", leaving the
            // caller to add the unit. The default is a lone space, so values in 1–1000 and values
            // matching no range end with a trailing space.
            string unit = " ";
            // Magnitudes of 1000 and above are divided by 1000 and given " k"; 1500 gives "1.500
            // k" with the default format.
            if (Math.Abs(getVal) >= 1000)
            {
                unit = " k";
                getVal *= 0.001;
            }
            else if (Math.Abs(getVal) >= 1 && Math.Abs(getVal) < 1000)
            {
                // In the base range the suffix stays a single space, so 12.5 gives "12.500 " with
                // a trailing space.
                unit = " ";
                getVal *= 1;
            }
            else if (Math.Abs(getVal) >= 1e-3 && Math.Abs(getVal) < 1)
            {
                // Milli range: 0.0025 becomes 2.5 with " m", giving "2.500 m".
                unit = " m";
                getVal *= 1e3;
            }
            else if (Math.Abs(getVal) >= 1e-6 && Math.Abs(getVal) < 1e-3)
            {
                // Micro range: 4.7e-5 becomes 47 with " µ".
                unit = " µ";
                getVal *= 1e6;
            }
            else if (Math.Abs(getVal) >= 1e-9 && Math.Abs(getVal) < 1e-6)
            {
                // Nano range: 3.2e-9 becomes 3.2 with " n". Below 1e-9 no branch matches and the
                // value is printed unscaled with " ".
                unit = " n";
                getVal *= 1e9;
            }
            // The caller's format string replaces F3, so "F1" on 0.0025 gives "2.5 m". Any .NET
            // numeric format string is accepted, and formatting uses the current culture.
            return (getVal.ToString(format) + unit);
        }
    }
}
