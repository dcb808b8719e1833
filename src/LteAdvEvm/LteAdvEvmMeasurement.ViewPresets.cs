/*
 * Maps named view presets to sets of trace data names and Y formats, and writes them into the
 * measurement's trace parameters in the data dictionary; it can also move every trace to another
 * component carrier. PresetView builds carrier-specific names and passes them to the SetResults
 * overloads. SetResults picks a layout from the name count, resets leftover traces to "No Data",
 * writes the names and, in WPF presentation, keeps the per-trace carrier and name selectors in
 * step; SetFormats then writes Y formats in trace order. ChangeCcForAllTraces reads back every
 * trace's name and format, rewrites the carrier token with ChangeCCForOneTrace, and writes both
 * back without touching the layout. When called from a control change on the current measurement,
 * both entry points turn EnableUpdateTrace off before their writes and back on afterwards, then
 * fire one update.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Hooks;
using BriroDor.Types;
using BriroDor.Vsa.Assets;

using BriroDor.Measurements.Lte;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.LteAdvEvmCommon;

using BriroDor.Plugins;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Vsa;
using Keysight.SA.Hooks;
using Keysight.SA.Data;
	
namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>Register as a measurement</summary>
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx,
        ISAMMeasurement,
        ILteAdvEvmCommon,
        ILteaMeasurementDisplay,
        ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// Resolves a carrier index, builds link-type-specific display names for that carrier
        /// through GetRightName, and then applies the trace set chosen by viewPreset.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")]
        private void PresetView(ViewPresets viewPreset, bool traceControl = false)
        {
            // Every name starts empty and is assigned below before any switch case uses it.
            String RB_POWER_SPECTRUM = "";
            String RB_POWER_TIME = "";
            String RB_ERROR_MAG_SPECTRUM = "";
            String RB_ERROR_MAG_TIME = "";

            String IQ_SPECTRUM = "";
            String IQ_TIME = "";
            String ERROR_VECTOR_TIME = "";
            String ERROR_VECTOR_SPECTRUM = "";

            String DERORATED_IQ_SPECTRUM = "";
            String DERORATED_IQ_TIME = "";
            String DERORATED_IQREF_SPECTRUM = "";
            String DERORATED_IQREF_TIME = "";

            String MIMO_IMPULSE_RESPONSE = "";
            String MIMO_FREQUENCY_RESPONSE = "";
            String MIMO_FREQUENCY_RESPONSE_DIFF = "";
            String MIMO_TRACKING    = "";

            int cc;
            // The carrier index comes from "CcForAllTraces" in WPF presentation and from
            // "LteAdvEvmSelectedComponentCarrier" otherwise; both enum values are cast to int.
            if (Application.MeasurementBase.IsWpfPresentation())
            {
                cc =
                (int)
                ((IEnumParameter)
                 DataDictionary.SafeGet<IEnumParameter>(
                     "CcForAllTraces")).Value;
            }
            else
            {
                cc =
                    (int)
                    ((IEnumParameter)
                     DataDictionary.SafeGet<IEnumParameter>(
                         "LteAdvEvmSelectedComponentCarrier")).Value;
            }

            // Uplink selects the "Layer ..." result names, and every other link type selects the
            // "Demod ..." names.
            if ((LteLinkType)DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.Uplink)
            {
                IQ_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Layer IQ Meas1", cc);
                IQ_TIME = Measurements.Lte.DisplayNames.GetRightName("Layer IQ Meas Time1", cc);
                ERROR_VECTOR_TIME = Measurements.Lte.DisplayNames.GetRightName("Layer Error Vector Time1", cc);
                ERROR_VECTOR_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Layer Error Vector Spectrum1", cc);
                RB_ERROR_MAG_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Layer RB Error Mag Spectrum1", cc);
                RB_ERROR_MAG_TIME = Measurements.Lte.DisplayNames.GetRightName("Layer RB Error Mag Time1", cc);
                RB_POWER_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Layer RB Power Spectrum1", cc);
                RB_POWER_TIME = Measurements.Lte.DisplayNames.GetRightName("Layer RB Power Time1", cc);
            }
            else
            {
                IQ_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Demod IQ Meas1", cc);
                IQ_TIME = Measurements.Lte.DisplayNames.GetRightName("Demod IQ Meas Time1", cc);
                ERROR_VECTOR_TIME = Measurements.Lte.DisplayNames.GetRightName("Demod Error Vector Time1", cc);
                ERROR_VECTOR_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Demod Error Vector Spectrum1", cc);
                RB_ERROR_MAG_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Demod RB Error Mag Spectrum1", cc);
                RB_ERROR_MAG_TIME = Measurements.Lte.DisplayNames.GetRightName("Demod RB Error Mag Time1", cc);
                RB_POWER_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Demod RB Power Spectrum1", cc);
                RB_POWER_TIME = Measurements.Lte.DisplayNames.GetRightName("Demod RB Power Time1", cc);
            }
            // Derotated IQ and MIMO names are the same for both link types.
            DERORATED_IQ_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Demod Derotated IQ Meas1", cc);
            DERORATED_IQ_TIME = Measurements.Lte.DisplayNames.GetRightName("Demod Derotated IQ Meas Time1", cc);
            DERORATED_IQREF_SPECTRUM = Measurements.Lte.DisplayNames.GetRightName("Demod Derotated IQ Ref1", cc);
            DERORATED_IQREF_TIME = Measurements.Lte.DisplayNames.GetRightName("Demod Derotated IQ Ref Time1", cc);
            MIMO_FREQUENCY_RESPONSE = Measurements.Lte.DisplayNames.GetRightName("MIMO Eq Chan Freq Resp1", cc);
            MIMO_FREQUENCY_RESPONSE_DIFF = Measurements.Lte.DisplayNames.GetRightName("MIMO Eq Chan Freq Resp Diff1", cc);
            MIMO_IMPULSE_RESPONSE = Measurements.Lte.DisplayNames.GetRightName("MIMO Eq Impulse Response1", cc);
            MIMO_TRACKING = Measurements.Lte.DisplayNames.GetRightName("MIMO Common Tracking Error1", cc);

            // If this is call from a control change, disable update trace first
            if (traceControl && this.IsCurrentMeas)
            {
                // The flag stays false through every parameter write in the switch and is only
                // restored after it, so a single update is posted at the end.
                EnableUpdateTrace = false;
            }

            // A viewPreset value with no case here leaves the traces unchanged, but the update
            // flag is still cleared and restored.
            switch (viewPreset)
            {
                case ViewPresets.Basic:
                    // Four names but only three formats are passed, so traces 1 to 3 get new Y
                    // formats and trace 4 keeps its current one.
                    this.SetResults(new[] { IQ_SPECTRUM, Measurements.Lte.DisplayNames.GetRightName("Spectrum1", cc), ERROR_VECTOR_SPECTRUM, Measurements.Lte.DisplayNames.GetRightName("Demod Error Summary1", cc) },
                    new[] { YCoordinateType.Const, YCoordinateType.LogMag, YCoordinateType.LinMag });
                    break;
                case ViewPresets.Summary:
                    // Only names are set here, with no formats; two names select the Stack2
                    // layout.
                    this.SetResults(new[] { Measurements.Lte.DisplayNames.GetRightName("Demod Error Summary1", cc), Measurements.Lte.DisplayNames.GetRightName("Demod Frame Summary1", cc) });
                    break;
                case ViewPresets.RBSlot:
                    // Four names select the Grid2x2 layout, with log-magnitude power traces first
                    // and linear error-magnitude traces after them.
                    this.SetResults(new[] { RB_POWER_SPECTRUM, RB_POWER_TIME, RB_ERROR_MAG_SPECTRUM, RB_ERROR_MAG_TIME },
                        new[] { YCoordinateType.LogMag, YCoordinateType.LogMag, YCoordinateType.LinMag, YCoordinateType.LinMag });
                    break;
                case ViewPresets.Subcarrier:
                    this.SetResults(new[] { ERROR_VECTOR_SPECTRUM, ERROR_VECTOR_TIME, IQ_SPECTRUM, IQ_TIME },
                        new[] { YCoordinateType.LinMag, YCoordinateType.LinMag, YCoordinateType.LogMag, YCoordinateType.LogMag });
                    break;
                case ViewPresets.MIMO:
                    // The format array has one element holding the enum's default value, so only
                    // trace 1's Y format is written.
                    this.SetResults(new[] { Measurements.Lte.DisplayNames.GetRightName("MIMO Eq Chan Freq Resp1", cc), Measurements.Lte.DisplayNames.GetRightName("MIMO Info Table1", cc) },
                        new YCoordinateType[1]);
                    break;
                case ViewPresets.CrossCarriers:
                    // One name per carrier plus the summary: for example, numCCs = 3 gives the
                    // summary, then the error summaries for carriers 0, 1 and 2, which is four
                    // names and a Grid2x2 layout.
                    int numCCs = DataDictionary.SafeGetValue<int>("NumComponentCarriers");
                    string[] results = new string[numCCs + 1];
                    // This name does not go through GetRightName, and ChangeCCForOneTrace leaves
                    // names starting with "Cross-CC" unchanged.
                    results[0] = "Cross-CC Summary1";
                    for (int i = 0; i < numCCs; i++)
                    {
                        results[i + 1] = Measurements.Lte.DisplayNames.GetRightName("Demod Error Summary1", i);
                    }

                    this.SetResults(results);
                    break;
                case ViewPresets.DerotatedIQ:
                    // Constellation (Const) and log-magnitude formats alternate, for measured IQ
                    // followed by reference IQ.
                    this.SetResults(new[] { DERORATED_IQ_SPECTRUM, DERORATED_IQ_TIME, DERORATED_IQREF_SPECTRUM, DERORATED_IQREF_TIME },
                        new[] { YCoordinateType.Const, YCoordinateType.LogMag, YCoordinateType.Const, YCoordinateType.LogMag });
                    break;
                case ViewPresets.MIMOInfo:
                    // The tracking-error trace is the only one shown as wrapped phase.
                    this.SetResults(new[] { MIMO_FREQUENCY_RESPONSE, MIMO_FREQUENCY_RESPONSE_DIFF, MIMO_IMPULSE_RESPONSE, MIMO_TRACKING },
                        new[] { YCoordinateType.LogMag, YCoordinateType.LogMag, YCoordinateType.LogMag, YCoordinateType.WrapPhase });
                    break;
            }

            // Restore update trace flag and post a request to update trace based on trace name
            if (traceControl && this.IsCurrentMeas)
            {
                // Runs only when the flag was cleared above, so a call from anywhere other than a
                // control change never fires an update here.
                EnableUpdateTrace = true;
                FireUpdateTraceFromName();
            }
        }

        /// <summary>
        /// Sets the trace names.
        /// </summary>
        /// <param name="results">The names for the trace names.</param>
        /// <param name="formats">The formats for the results.</param>
        protected void SetResults(string[] results, YCoordinateType[] formats)
        {
            // Names are written first, with the layout chosen from their count, and formats are
            // written after them.
            this.SetResults(results);
            this.SetFormats(formats);
        }

        /// <summary>
        /// Sets the trace names.
        /// </summary>
        /// <param name="results">The names for the trace names.</param>
        /// <param name="formats">The formats for the results.</param>
        /// <param name="chooseLayout">Whether to change layout as needed to display requested traces</param>
        protected void SetResults(string[] results, YCoordinateType[] formats, bool chooseLayout)
        {
            // Same as the overload above, except the caller decides whether the layout may change.
            this.SetResults(results, chooseLayout);
            this.SetFormats(formats);
        }

        /// <summary>
        /// Sets the trace names.
        /// </summary>
        /// <param name="results">The names for the trace names.</param>
        protected void SetResults(string[] results)
        {
            // By default the display layout follows the number of names.
            SetResults(results, true);
        }

        /// <summary>
        /// Sets the trace names.
        /// </summary>
        /// <param name="results">The names for the trace names.</param>
        /// <param name="chooseLayout">Whether to change layout as needed to display requested traces</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        protected void SetResults(string[] results, bool chooseLayout)
        {
            // Layout by count: 1 gives Single, 2 gives Stack2, 3 gives Stack3 and 4 gives Grid2x2;
            // any other count, including 0 or 5 and more, gives Grid2x3.
            if (chooseLayout)
            {
                var layoutTrace = this.DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
                switch (results.Length)
                {
                    case 1:
                        layoutTrace.Value = DisplayLayoutType.Single;
                        break;
                    case 2:
                        layoutTrace.Value = DisplayLayoutType.Stack2;
                        break;
                    case 3:
                        layoutTrace.Value = DisplayLayoutType.Stack3;
                        break;
                    case 4:
                        layoutTrace.Value = DisplayLayoutType.Grid2x2;
                        break;
                    default:
                        layoutTrace.Value = DisplayLayoutType.Grid2x3;
                        break;
                }
            }
            {
                // Clear out any traces that are "left over" since we have less traces now.  We're also checking
                // to make sure we don't accidentally "set" a parameter that doesn't have to be reset, for old 
                // scripts that look at "change counts" to work properly.
                int N = (int)this.DataDictionary[NameStringTrace.NumTraces];
                // Example: with N = 6 traces and 4 names, traces 5 and 6 are reset; when
                // results.Length is at least N, the loop body never runs.
                for (int ii = results.Length; ii < N; ++ii)
                {
                    // Trace keys are 1-based, so loop index ii addresses trace ii + 1.
                    var key = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ii + 1, "");
                    var nameParm = this.DataDictionary[key] as IStringParameter;
                    // Do a case-insensitive check to defend against scripts creating names that we would already have defaulted to.
                    if (string.Compare(nameParm.Value, "No Data", ignoreCase: true) != 0)
                    {
                        nameParm.Value = "No Data";
                    }
                }
            }
            // Writes names to traces 1 through results.Length, unconditionally, unlike the
            // clearing loop above.
            for (int ii = 0; ii < results.Length; ++ii)
            {
                var key = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ii + 1, "");
                var nameParm = this.DataDictionary[key] as IStringParameter;
                nameParm.Value = results[ii];

                // In WPF presentation, each written name also drives that trace's carrier selector
                // and its carrier-free name selector.
                if (Application.MeasurementBase.IsWpfPresentation())
                {
                    string newTrace = nameParm.Value;
                    // A value of -1 or greater steers the branches below; for any value below -1,
                    // both selectors keep their values.
                    int cc = TraceNameDepInfo.ParseTraceName(newTrace);

                    IEnumParameter ccForTrace = this.DataDictionary.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[ii]);
                    if (cc > -1)
                    {
                        // The parsed index is cast directly to the LteAdvComponentCarrier enum.
                        ccForTrace.Value = (LteAdvComponentCarrier)cc;
                    }
                    IStringParameter nameForTrace = this.DataDictionary.SafeGet<IStringParameter>(NameStringDisp.SelectNameForTrace[ii]);
                    if (cc > -1)
                    {
                        // Strips the four-character "CCn " token, for example "CC1 Spectrum1"
                        // gives "Spectrum1"; for carrier 5 or above, or when the token is absent,
                        // the full name is kept.
                        int index = newTrace.IndexOf(string.Format("CC{0} ", cc));
                        if (index > -1 && cc < 5)
                        {
                            nameForTrace.Value = newTrace.Remove(index, 4);
                        }
                        else
                        {
                            nameForTrace.Value = newTrace;
                        }
                    }
                    // theses traces should be called with cc = -1
                    else if (cc == -1)
                    {
                        // Names that carry no carrier are copied through unchanged.
                        nameForTrace.Value = newTrace;
                    }

                    // Sync up choices if a token is cross CC token
                    TraceSelectNameDepInfo.SyncUpTraceSelection(this.DataDictionary, ii + 1);
                }
            }

            // The active trace is reset to 1 after every call, whatever number of names was
            // written.
            var traceParm = this.DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
            traceParm.Value = 1;
        }

        /// <summary>
        /// Sets the Y coordinate formats of the traces.
        /// </summary>
        /// <param name="formats">The formats for the results.</param>
        protected void SetFormats(YCoordinateType[] formats)
        {
            // N is pre-incremented, so formats[ii] goes to trace ii + 1; traces beyond
            // formats.Length are not touched.
            int N = 0;
            for (int ii = 0; ii < formats.Length; ++ii)
            {
                var yCoordinate =
                    MeasUtil.StateIndex1(this.DataDictionary, NameStringTrace.YCoordinate, ++N) as IEnumParameter;
                yCoordinate.Value = formats[ii];
            }
        }

        /// <summary>
        /// Change CC for all traces
        /// </summary>
        /// <param name="targetCC"></param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void ChangeCcForAllTraces(LteAdvComponentCarrier targetCC, bool traceControl = false)
        {
            // Snapshots the name and Y format of all N traces, retargets each name, and writes
            // them back in one pass.
            int N = (int)this.DataDictionary[NameStringTrace.NumTraces];
            string[] originalDataName = new string[N];
            string[] newDataName = new string[N];
            YCoordinateType[] yCoordinates = new YCoordinateType[N];
            var YCoordinates = this.DataDictionary.SafeGet<IEnumParameterArray>(NameStringTrace.YCoordinate);

            // If this is call from a control change, disable update trace first
            if (traceControl && this.IsCurrentMeas)
            {
                // Cleared only for control changes on the current measurement, and restored after
                // the write-back.
                EnableUpdateTrace = false;
            }

            for (int ii = 0; ii < N; ++ii)
            {
                // Every trace's carrier selector is set to the target, in any presentation mode.
                this.DataDictionary.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[ii]).Value = targetCC;

                originalDataName[ii] = this.DataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, ii + 1, ""));
                newDataName[ii] = ChangeCCForOneTrace(originalDataName[ii], targetCC);
                // The YCoordinate array is 0-based, while SetFormats writes these values back to
                // 1-based traces 1 through N.
                yCoordinates[ii] = (YCoordinateType)(YCoordinates[ii]).Value;
            }

            // Layout is left as it is, and because N names are written, no trace is reset to "No
            // Data".
            SetResults(newDataName, false);
            SetFormats(yCoordinates);

            // Restore update trace flag and post a request to update trace based on trace name
            if (traceControl && this.IsCurrentMeas)
            {
                EnableUpdateTrace = true;
                FireUpdateTraceFromName();
            }
        }

        protected override void SetRadioDevicePresetValue()
        {
            // Runs the base preset first, then sets the preset for "DemodLTELinkType" through the
            // restriction factory, with Uplink and Downlink as its two values.
            base.SetRadioDevicePresetValue();

            RadioDeviceRestrictDepFactory.SetPresetValue(this, "DemodLTELinkType", LteLinkType.Uplink, LteLinkType.Downlink);
        }

        /// <summary>
        /// Convert the original trace name to one with a new Component Carrier
        /// </summary>
        /// <param name="origianlTraceName">The original trace name</param>
        /// <param name="targetCC">The new CC for the current trace</param>
        /// <returns>A trace name with a new CC</returns>
        private string ChangeCCForOneTrace(string origianlTraceName, LteAdvComponentCarrier targetCC)
        {
            // Cross-carrier names have no single carrier, so they are returned unchanged.
            if (origianlTraceName.StartsWith("Cross-CC"))
            {
                return origianlTraceName;
            }

            // Finds the first "CC" followed by digits; for example, "CC1 Demod IQ Meas1" with a
            // target of carrier 3 becomes "CC3 Demod IQ Meas1".
            Regex rg = new Regex("CC\\d+");
            Match match = rg.Match(origianlTraceName);
            if (match.Value.Length > 0)
            {
                // Drops the "CC" prefix, leaving only the digits for parsing.
                string ccStr = match.Value.ToString().Remove(0, 2);
                int ccIdFromTraceName = 0;
                // If the digits do not fit in an int, TryParse fails and the original name is
                // returned.
                if (Int32.TryParse(ccStr, out ccIdFromTraceName))
                {
                    // Replace changes every occurrence of the matched token text, not just the
                    // first match.
                    return origianlTraceName.Replace(string.Format("CC{0}", ccIdFromTraceName), string.Format("CC{0}", (int)targetCC));
                }
            }

            // Names with no carrier token are returned unchanged.
            return origianlTraceName;
        }

        /// <summary>
        /// Returns dataName only when it exactly matches one of DataNames (case-sensitive); it
        /// returns null when there is no match or when DataNames is null.
        /// </summary>
        public override string ValidateDataName(int index1, string dataName)
        {
            var validNames = this.DataNames;
            if (validNames == null) return null;
            for (int ii = 0; ii < validNames.Length; ++ii)
            {
                if (dataName == validNames[ii]) return dataName;
            }

            return null;
        }

        /// <summary>
        /// Return whether MBSFN subframe is available under duplexMode
        /// </summary>
        /// <param name="index">Subframe index</param>
        /// <param name="duplexMode">Current duplex mode</param>
        /// <returns>True if available, otherwise false</returns>
        public static bool IsMbsfnSubframeAvailable(int index, LteDuplexMode duplexMode)
        {
            bool result = false;
            if (duplexMode == LteDuplexMode.FDD)
            {
                // In FDD, subframes 0, 4, 5 and 9 are excluded; for example, index 3 returns true.
                result = !(index == 0 || index == 4 || index == 5 || index == 9);
            }
            else
            {
                // Any duplex mode other than FDD excludes subframes 0, 1, 2, 5 and 6; indexes
                // outside 0 to 9 are not rejected and return true.
                result = !(index == 0 || index == 1 || index == 2 || index == 5 || index == 6);
            }

            return result;
        }


        /// <summary>
        /// Return Max RBIndex under current bandwidth
        /// </summary>
        /// <param name="bwType">The channel bandwidth</param>
        /// <returns>The highest resource block index</returns>
        public static int GetMaxRbIndex(LteBWType bwType)
        {
            // Returns the highest zero-based resource block index, which is the RB count minus
            // one, for example 100 RBs at 20 MHz gives 99; any bandwidth not listed returns 24.
            switch (bwType)
            {
                case LteBWType.MHz20:
                        return 99;
                case LteBWType.MHz15:
                        return 74;
                case LteBWType.MHz10:
                        return 49;
                case LteBWType.MHz3:
                        return 14;
                case LteBWType.MHz1:
                        return 5;
                default:
                        return 24;
            }
            
        }
    }
}
