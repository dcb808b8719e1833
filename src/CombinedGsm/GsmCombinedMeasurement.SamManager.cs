/*
 * Builds the catalogue of results and commands for the combined GSM measurement. CreateSamManager
 * replaces m_manager with a new SAMManager over DataDictionary and fills it. For each of eight
 * slots it registers phase/frequency error, Edge EVM, output RF spectrum and power-vs-time results
 * through GetMeasurementInfo. Each of these gets a per-slot category flag, a per-result enable
 * flag, display-text handlers and an appendix array that the handlers receive. Marker and harmonic
 * Y-value results follow, built directly as MeasurementInfo objects with inline handlers. Then
 * come immediate SCPI commands routed to m_markerDataHandler and FirePresetMask, the SCPI
 * extender, and the list of marker names updated by timer.
 */
using Keysight.SA.Data;
using System;
using System.Text.RegularExpressions;
using System.Drawing;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.Measurements.CombinedGsm;

namespace BriroDor.Measurements.CombinedGsm
{
    public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {
        
        /// <summary>
        /// Each slot registers 13 phase/frequency entries, 21 EVM, 85 modulation ORFS, 85 switching
        /// ORFS and 98 PvT entries, which is 302 per slot. That makes 2416 over eight slots, and
        /// with one marker and ten harmonic entries, 2427 results in all. The indexes used below
        /// reach 89 in each ORFS enable array and 95 in ViewPvtEnableArray, so those arrays are
        /// read up to those positions.
        /// </summary>
        private void CreateSamManager()
        {
            // The manager is rebuilt from scratch on each call. Everything registered earlier on a
            // previous instance is not carried over.
            m_manager = new SAMManager(DataDictionary);

            // Every registration below depends on its position. streamIdx and streamIdxEvm count
            // up by one per AddMeasInfo call and select the entry in PferMeasSelArray or
            // EdgeMeasSelArray. Inserting, removing or reordering a call shifts every later result
            // onto another selection flag.
            for (int idx = 0; idx < 8; idx++)
            {
                // The slot number as text is appended to per-slot parameter names. For example,
                // slot idx 3 reads "ORFS ModResBwArray_3". The category titles use idx + 1, so
                // that slot is shown as "... 4".
                string slotIdx = idx.ToString();
                string categoryName;
                // streamIdx restarts at 0 for every slot, so all eight slots read the same
                // PferMeasSelArray elements 0..12. One selection flag turns a result type on in
                // every slot at once, while ViewPferCatEnableArray[idx] hides or shows one slot as
                // a whole. With 13 registrations the counter ends at 13, so PferMeasSelArray is
                // read at 13 positions.
                int streamIdx = 0;
                #region Phase and Frequency Errors
                // Category names must be unique per slot. All results with the same name are
                // grouped and enabled by the same ViewPferCatEnableArray[idx] flag.
                categoryName = "Phase and Frequency Errors " + (idx + 1).ToString();
                #region -- Phase and Freq Error Streams --
                // Arguments run in this order: category, label, category flag, result flag, name
                // handler, result handler, parameter names, appendix. A null name handler leaves
                // the label as registered. The appendix carries the result key, the slot index idx
                // and a unit string, and it is what UDTH_OneDimArray is given for this entry.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Average RMS Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Average RMS Phase Error", idx, "° rms" }));
                // Average and Maximum entries come in adjacent pairs, so each pair takes
                // consecutive flags. Here the post-increment hands this call PferMeasSelArray[1],
                // after the previous call took [0].
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Maximum RMS Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Maximum RMS Phase Error", idx, "° rms" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Average Peak Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Average Peak Phase Error", idx, "° pk" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Maximum Peak Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Maximum Peak Phase Error", idx, "° pk" }));
                // The label drops "Average" but the appendix key keeps it, so the label and the
                // key are different strings here. The key in the appendix is what the handler
                // receives.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Peak Phase Error Symbol Position",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Average Peak Phase Error Symbol Position", idx, "bit" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Maximum Peak Phase Error Symbol Position",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Maximum Peak Phase Error Symbol Position", idx, "bit" }));
                // The frequency error appendices are four elements long: key, slot, an empty unit
                // and -9.99e9. The phase and offset entries above stop at three elements.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Average Frequency Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Average Frequency Error", idx, "", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Maximum Frequency Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Maximum Frequency Error", idx, "", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Average I/Q Origin Offset",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Average I/Q Origin Offset", idx, "dBc" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Maximum I/Q Origin Offset",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Maximum I/Q Origin Offset", idx, "dBc" }));
                // The T0 offset appendices hold only key and slot, with no unit element, so
                // appendices in this category are two, three or four elements long.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Average T0 Offset",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Average T0 Offset", idx }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "Maximum T0 Offset",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "Maximum T0 Offset", idx }));
                // TSC is the thirteenth entry and takes PferMeasSelArray[12]. Its key,
                // "TscAutoDetected", does not match its label, unlike most keys above.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryName,
                    "TSC",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewPferCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("PferMeasSelArray")[streamIdx++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "TscAutoDetected", idx }));
                #endregion
                #endregion
                #region Error Vector Magnitude (EVM)
                // The EVM counter restarts at 0 for each slot so that every slot maps onto the
                // same EdgeMeasSelArray elements.
                string categoryNameEvm = "Edge EVM " + (idx + 1).ToString();
                int streamIdxEvm = 0;
                #region -- EVM Streams --
                // EVM entries are gated by ViewEdgeCatEnableArray[idx] and
                // EdgeMeasSelArray[streamIdxEvm]. Their appendix keys are short "Edge..." names
                // rather than the label text that the phase/frequency section mostly uses.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "RMS 95th Percentile EVM",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeEvm95th", idx, "% rms" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average RMS EVM",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeEvmRms", idx, "% rms" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum RMS EVM",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeEvmRmsMax", idx, "% rms" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average of the Peak EVM",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeEvmPeak", idx, "% pk" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum of the Peak EVM",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeEvmPeakMax", idx, "% pk" }));
                // The symbol position here carries the unit "sym", where the phase/frequency
                // section's symbol positions use "bit".
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Symbol Position of the Peak EVM",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeEvmPeakSym", idx, "sym" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average RMS Magnitude Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeMagErr", idx, "%" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum RMS Magnitude Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeMagErrMax", idx, "%" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average Absolute Peak Magnitude Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeMagPeak", idx, "%" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum Absolute Peak Magnitude Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeMagPeakMax", idx, "%" }));
                // From here through the frequency errors, EVM appendices carry the same fourth
                // element, -9.99e9, that the phase/frequency frequency entries use. The EVM phase
                // entries have it too, which the phase/frequency phase entries do not.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average RMS Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgePhaseErr", idx, "°", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum RMS Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgePhaseErrMax", idx, "°", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average Absolute Peak Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgePhasePeak", idx, "°", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum Absolute Peak Phase Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgePhasePeakMax", idx, "°", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Average Frequency Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeFreqErr", idx, "", -9.99e9 }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Maximum Frequency Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeFreqErrMax", idx, "", -9.99e9 }));
                // From here on the EVM results are single values rather than Average/Maximum
                // pairs, so each takes one flag.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "I/Q Origin Offset",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeIqOffset", idx, "dBc" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Amplitude Droop Error",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeAmpDroop", idx, "dB" }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "T0 Offset",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeT0Offset", idx }));
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "Timing Offset of AM/PM Path",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeAMPMOffset", idx }));
                // TSC is the twenty-first EVM entry and takes EdgeMeasSelArray[20], leaving
                // streamIdxEvm at 21 when the section ends.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameEvm,
                    "TSC",
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray")[streamIdxEvm++],
                    null,
                    new UpdateDisplayTextHandler(this.UDTH_OneDimArray),
                    null,
                    new object[] { "EdgeTsc", idx }));
                #endregion
                #endregion
                #region Output RF Spectrum
                // Mod and switching-transient entries share this one category per slot, and both
                // are gated by ViewOrfsCatEnableArray[idx].
                string categoryNameOrfs = "Output RF Spectrum " + (idx + 1).ToString();
                #region -- Mod ORFS Streams -- 

                // The reference label is formatted once, from RBW element 0's FormattedValue, and
                // UDTH_OrfsRefMeasName is registered to produce it again later. The parameter list
                // names only the RBW array because the reference has no offset, which is also why
                // the offset-array slot in the appendix is null. The appendix repeats the label's
                // format string, so keep it matching the one used here. The reference is enabled
                // by element 1 of ViewOrfsModEnableArray_N, and it reports through the lower
                // absolute result prefix at offset index 0.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameOrfs,
                    string.Format("Mod, Ref, RBW:{0}, Abs", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[0].FormattedValue),
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[1],
                    new UpdateDisplayTextHandler(this.UDTH_OrfsRefMeasName),
                    new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                    new string[] { "ORFS ModResBwArray_" + slotIdx },
                    new object[] { "MultiOffsetModLowerAbsResults_", null, "ORFS ModResBwArray_",
                    "Mod, Ref, RBW:{0}, Abs", idx, 0 }));
                // Offset index 1..14 reads element i of the offset and RBW arrays, with element 0
                // being the reference. The label shows i + 1, so array element 1 appears as
                // "Offs2" and the reference counts as the first offset.
                for (int i = 1; i < 15; i++)
                {
                    // For i = 1 the prefix is "Mod, Offs2:", and the call below turns it into
                    // "Mod, Offs2:-<offset>, RBW:<rbw>, Low Rel". The offset text comes from
                    // ModFreqOffsArray element 1, and lower entries carry a minus sign before it.
                    var orfsName = "Mod, Offs" + (i + 1).ToString() + ":";
                    #region - Low -
                    // Each offset owns six consecutive flags at i * 6 + 0..5, in the order Low
                    // Rel, Low Abs, Low Delta, Upp Rel, Upp Abs, Upp Delta. Offset 1 uses elements
                    // 6..11 and offset 14 uses 84..89. Of elements 0..5, only element 1 is read in
                    // this method, by the reference entry.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "-{0}, RBW:{1}, Low Rel", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[i * 6],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS ModFreqOffsArray_" + slotIdx, "ORFS ModResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetModLowerRelResults_", "ORFS ModFreqOffsArray_", "ORFS ModResBwArray_",
                        "Mod, Offs{0}:-{1}, RBW:{2}, Low Rel", idx, i }));

                    // Low Abs takes i * 6 + 1. For i = 3 that is element 19, with the label "Mod,
                    // Offs4:-<offset>, RBW:<rbw>, Low Abs".
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "-{0}, RBW:{1}, Low Abs", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[i * 6 + 1],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS ModFreqOffsArray_" + slotIdx, "ORFS ModResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetModLowerAbsResults_", "ORFS ModFreqOffsArray_", "ORFS ModResBwArray_", 
                        "Mod, Offs{0}:-{1}, RBW:{2}, Low Abs", idx, i }));

                    // Low Delta takes i * 6 + 2 and the MultiOffsetModLowerDeltaResults_ prefix,
                    // completing the three lower-side entries for this offset.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "-{0}, RBW:{1}, Low Delta", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[i * 6 + 2],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS ModFreqOffsArray_" + slotIdx, "ORFS ModResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetModLowerDeltaResults_", "ORFS ModFreqOffsArray_", "ORFS ModResBwArray_", 
                        "Mod, Offs{0}:-{1}, RBW:{2}, Low Delta", idx, i }));
                    #endregion

                    #region - Upp -
                    // The upper side repeats the three lower entries with a "+" before the offset
                    // text, the Upper result prefixes and flags i * 6 + 3..5. For example, offset
                    // 2's Upp Rel takes element 15.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "+{0}, RBW:{1}, Upp Rel", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[i * 6 + 3],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS ModFreqOffsArray_" + slotIdx, "ORFS ModResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetModUpperRelResults_", "ORFS ModFreqOffsArray_", "ORFS ModResBwArray_", 
                        "Mod, Offs{0}:+{1}, RBW:{2}, Upp Rel", idx, i }));

                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "+{0}, RBW:{1}, Upp Abs", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[i * 6 + 4],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS ModFreqOffsArray_" + slotIdx, "ORFS ModResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetModUpperAbsResults_", "ORFS ModFreqOffsArray_", "ORFS ModResBwArray_",
                        "Mod, Offs{0}:+{1}, RBW:{2}, Upp Abs", idx, i }));

                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "+{0}, RBW:{1}, Upp Delta", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS ModResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsModEnableArray_" + slotIdx)[i * 6 + 5],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS ModFreqOffsArray_" + slotIdx, "ORFS ModResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetModUpperDeltaResults_", "ORFS ModFreqOffsArray_", "ORFS ModResBwArray_",
                        "Mod, Offs{0}:+{1}, RBW:{2}, Upp Delta", idx, i }));
                    #endregion
                }

                #endregion
                #region -- Trans ORFS Streams -- 
                // The switching reference mirrors the modulation reference but reads the Trans
                // arrays and ViewOrfsOransEnableArray_N[1], and its labels start with "Swt". It
                // shares categoryNameOrfs and the slot's ORFS category flag with the modulation
                // entries.
                m_manager.AddMeasInfo(GetMeasurementInfo(
                    categoryNameOrfs,
                    string.Format("Swt, Ref, RBW:{0}, Abs", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[0].FormattedValue),
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                    DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[1],
                    new UpdateDisplayTextHandler(this.UDTH_OrfsRefMeasName),
                    new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                    new string[] { "ORFS TransResBwArray_" + slotIdx },
                    new object[] { "MultiOffsetTransLowerAbsResults_", null, "ORFS TransResBwArray_",
                    "Swt, Ref, RBW:{0}, Abs", idx, 0 }));

                // Same 1..14 range and same i + 1 label numbering as the mod loop. The transient
                // offset and RBW arrays must also hold at least 15 elements.
                for (int i = 1; i < 15; i++)
                {
                    // The "Swt" prefix is the only thing in the label that tells a switching entry
                    // from a modulation entry with the same offset, since both sit in the same
                    // category.
                    var orfsName = "Swt, Offs" + (i + 1).ToString() + ":";
                    #region - Low -
                    // The six-flag layout per offset is the same as for modulation, but it lives
                    // in ViewOrfsOransEnableArray_N. So the switching entries 6..89 are switched
                    // on and off independently of the modulation ones.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "-{0}, RBW:{1}, Low Rel", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[i * 6],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS TransFreqOffsArray_" + slotIdx, "ORFS TransResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetTransLowerRelResults_", "ORFS TransFreqOffsArray_", "ORFS TransResBwArray_", 
                        "Swt, Offs{0}:-{1}, RBW:{2}, Low Rel", idx, i }));

                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "-{0}, RBW:{1}, Low Abs", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[i * 6 + 1],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS TransFreqOffsArray_" + slotIdx, "ORFS TransResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetTransLowerAbsResults_", "ORFS TransFreqOffsArray_", "ORFS TransResBwArray_",
                        "Swt, Offs{0}:-{1}, RBW:{2}, Low Abs", idx, i }));

                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "-{0}, RBW:{1}, Low Delta", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[i * 6 + 2],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS TransFreqOffsArray_" + slotIdx, "ORFS TransResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetTransLowerDeltaResults_", "ORFS TransFreqOffsArray_", "ORFS TransResBwArray_", 
                        "Swt, Offs{0}:-{1}, RBW:{2}, Low Delta", idx, i }));
                    #endregion

                    #region - Upp -
                    // Upp Rel for switching takes i * 6 + 3. For i = 14 that is element 87.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "+{0}, RBW:{1}, Upp Rel", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[i * 6 + 3],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS TransFreqOffsArray_" + slotIdx, "ORFS TransResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetTransUpperRelResults_", "ORFS TransFreqOffsArray_", "ORFS TransResBwArray_", 
                        "Swt, Offs{0}:+{1}, RBW:{2}, Upp Rel", idx, i }));

                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "+{0}, RBW:{1}, Upp Abs", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[i * 6 + 4],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS TransFreqOffsArray_" + slotIdx, "ORFS TransResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetTransUpperAbsResults_", "ORFS TransFreqOffsArray_", "ORFS TransResBwArray_",  
                        "Swt, Offs{0}:+{1}, RBW:{2}, Upp Abs", idx, i }));

                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNameOrfs,
                        string.Format(orfsName + "+{0}, RBW:{1}, Upp Delta", DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransFreqOffsArray_" + slotIdx)[i].FormattedValue, DataDictionary.SafeGet<IFrequencyParameterArray>("ORFS TransResBwArray_" + slotIdx)[i].FormattedValue),
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewOrfsOransEnableArray_" + slotIdx)[i * 6 + 5],
                        new UpdateDisplayTextHandler(this.UDTH_OrfsMeasName),
                        new UpdateDisplayTextHandler(this.UDTH_OrfsResult),
                        new string[] { "ORFS TransFreqOffsArray_" + slotIdx, "ORFS TransResBwArray_" + slotIdx },
                        new object[] { "MultiOffsetTransUpperDeltaResults_", "ORFS TransFreqOffsArray_", "ORFS TransResBwArray_", 
                        "Swt, Offs{0}:+{1}, RBW:{2}, Upp Delta", idx, i }));
                    #endregion
                }
                #endregion

                #endregion
                #region Power vs Time
                // PvT entries register groups first, then bursts. Entries in this category are
                // gated by ViewPvtCatEnableArray[idx].
                string categoryNamePvt = "Power vs. Time " + (idx + 1).ToString();
                #region -- Group Pass/Fail (2 streams) --
                // The two group entries are registered before the 96 burst entries, so each slot's
                // PvT category lists Group1 and Group2 first. The appendix passes the 0-based
                // group index i alongside the slot.
                for (int i = 0; i < 2; i++)
                {
                    string groupIdx = "Group" + (i + 1).ToString() + ", ";
                    IBooleanParameter refState;
                    // Group 1 gets a fresh parameter set to true and held by nothing else, so its
                    // result is only gated by the slot's PvT category flag. Group 2 follows
                    // PvtSecondaryState and can be switched off on its own.
                    if (i == 0)
                    {
                        // A separate BooleanParameter is created for every slot, so the eight
                        // group 1 entries each hold their own object. Its value is set once here
                        // and is not changed anywhere in this method.
                        refState = new BooleanParameter();
                        refState.Value = true;
                    }
                    else
                    {
                        // PvtSecondaryState is looked up once here and the same object is reused
                        // for every slot's group 2 entry.
                        refState = DataDictionary.SafeGet<IBooleanParameter>("PvtSecondaryState");
                    }
                    // Group results use UDTH_PvtGroup with no name handler, so their labels stay
                    // fixed.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        groupIdx + "Pass/Fail Result",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        refState,
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_PvtGroup),
                        null,
                        new object[] { idx, i }));
                }
                #endregion
                #region -- Burst Pass/Fail (16 loop streams) --
                // ViewPvtEnableArray is not per slot. All eight slots share it, with six flags per
                // burst at i * 6 + 0..5 in the order pass/fail, amplitude, maximum, minimum, first
                // error point, first error time. For example, burst 3's minimum amplitude is 2 * 6
                // + 3 = 15, and 16 bursts need 96 elements.
                for (int i = 0; i < 16; i++)
                {
                    // Burst pass/fail is shown through UDTH_PvtPassFail. Its appendix is only
                    // {slot, burst}, with no result key, unlike the amplitude entries below.
                    string burstIdx = "Burst" + (i + 1).ToString() + ", ";
                    // Burst labels are numbered 1..16 while the appendix carries the 0-based burst
                    // index i.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        burstIdx + "Pass/Fail Result",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtEnableArray")[i * 6],
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_PvtPassFail),
                        null,
                        new object[] { idx, i }));
                    // The UDTH_TwoDimArray appendices carry a result prefix, the slot index and
                    // the burst index. So each value is addressed by two indices, where the
                    // phase/frequency and EVM entries use one.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        burstIdx + "Burst Amplitude",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtEnableArray")[i * 6 + 1],
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_TwoDimArray),
                        null,
                        new object[] { "AveragedPwr_", idx, i }));
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        burstIdx + "Maximum Amplitude",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtEnableArray")[i * 6 + 2],
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_TwoDimArray),
                        null,
                        new object[] { "CurrentMaxPwr_", idx, i }));
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        burstIdx + "Minimum Amplitude",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtEnableArray")[i * 6 + 3],
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_TwoDimArray),
                        null,
                        new object[] { "CurrentMinPwr_", idx, i }));
                    // The first error point and first error time take flags i * 6 + 4 and + 5. For
                    // burst 16 (i = 15) these are elements 94 and 95, the last ones read from
                    // ViewPvtEnableArray.
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        burstIdx + "1st Error Point of the Burst",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtEnableArray")[i * 6 + 4],
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_TwoDimArray),
                        null,
                        new object[] { "FirstErrorPoint_", idx, i }));
                    m_manager.AddMeasInfo(GetMeasurementInfo(
                        categoryNamePvt,
                        burstIdx + "1st Error Time of the Burst",
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtCatEnableArray")[idx],
                        DataDictionary.SafeGet<IBooleanParameterArray>("ViewPvtEnableArray")[i * 6 + 5],
                        null,
                        new UpdateDisplayTextHandler(this.UDTH_TwoDimArray),
                        null,
                        new object[] { "FirstErrorTime_", idx, i }));
                }
                #endregion
                #endregion
            }
            #region Other measurements
            #region -- Marker Meas --
            // Marker results are only offered in zero span, since ZeroSpanState is the category
            // flag. Only marker 1 (element 0) is registered, although twelve markers get
            // peak-search commands below.
            var markerMeasInfo = new MeasurementInfo("Marker Meas", "Marker1 Y Value");
            // This entry is built without GetMeasurementInfo, so it gets no name handler, no
            // parameter list and no appendix. Its label stays as given here.
            markerMeasInfo.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>("ZeroSpanState");
            // MarkerState element 0 is the marker 1 flag, and it gates the only marker result
            // registered.
            markerMeasInfo.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState")[0];
            // The handler reads the marker's Y value at display time, not at registration, and
            // returns it as formatted text prefixed with "Y = ".
            markerMeasInfo.UpdateResultHandler = (info) => { return "Y = " + DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue")[0].FormattedValue; };
            m_manager.AddMeasInfo(markerMeasInfo);
            #endregion
            #region -- Harmonics --
            // Ten harmonic entries share one category flag, HarmonicsState. Each is shown only
            // when its own element of EnabledHarmonics (0..9) is set, and the label numbers them
            // from 1.
            for (int i = 0; i < 10; i++)
            {
                // Labels run from "Marker1 Y Value for Harmonics1" to "...Harmonics10", with no
                // space before the number.
                var harmonicsMeasInfo = new MeasurementInfo("Harmonics", "Marker1 Y Value for Harmonics" + (i + 1).ToString());
                // The HarmonicsState lookup repeats on every pass and reaches the same parameter,
                // so all ten entries share one category flag.
                harmonicsMeasInfo.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>("HarmonicsState");
                harmonicsMeasInfo.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>("EnabledHarmonics")[i];
                // The handler unboxes Appendix with (int). If it were stored as any other type,
                // such as long, the cast would throw when the handler runs.
                harmonicsMeasInfo.Appendix = i;
                // The harmonic index is read back from info.Appendix rather than captured from i.
                // The for-loop variable is a single variable shared by every lambda, so capturing
                // it would make all ten handlers see its final value, 10.
                harmonicsMeasInfo.UpdateResultHandler = (info) => { int harmIdx = (int)info.Appendix; return "Y = " + DataDictionary.SafeGet<IDoubleParameterArray>("HarmonicsResults")[harmIdx].FormattedValue; };
                m_manager.AddMeasInfo(harmonicsMeasInfo);
            }
            #endregion
            #endregion

            #region ZeroSpan Commands
            // The command clears every marker in one call and takes no argument, hence the null.
            m_manager.AddImmediateCommandScpi(
                "Marker All Off",
                ":CALCulate:CGSM:ZSPan" + ":MARKer:AOFF",
                new Action(m_markerDataHandler.MarkerAllOff),
                null);
            #endregion

            #region IQ MeasurementResults
            // Markers are numbered 1..12 inclusive, and the same 1-based number is placed in the
            // SCPI header and passed to MarkerPeakSearch. It is not a 0-based array index.
            for (int i = 1; i <= 12; i++)
            {
                // For i = 3 this registers "Marker3 Peak Search" with the header
                // ":CALCulate:CGSM:ZSPan:MARKer3:MAXimum" and passes 3 as the argument. The value
                // is handed over as an argument at registration, not captured by a lambda, so each
                // command keeps its own marker number.
                m_manager.AddImmediateCommandScpi(
                    string.Format("Marker{0} Peak Search", i.ToString()),
                    string.Format(":CALCulate:CGSM:ZSPan:MARKer{0}:MAXimum", i.ToString()),
                    new MarkerPeakSearchDelegate(m_markerDataHandler.MarkerPeakSearch),
                    i);
            }
            #endregion

            #region PowerVsTime
            // The preset-mask command calls this class's FirePresetMask, not the marker handler,
            // and takes no argument.
            m_manager.AddImmediateCommandScpi(
                "Load PVT Preset Mask",
                ":CALCulate:CGSM:PVTime:MASK:PRESet",
                new Action(this.FirePresetMask),
                null);
            #endregion

            // The SCPI extender is registered after every result and immediate command above has
            // been added to the manager.
            m_manager.AddScpiCommands(DataDictionary, this.ScpiExtender);

            // These marker parameter names are handed to the manager for timer-driven name
            // updates. A name not listed here is not included, so add any new marker readout
            // parameter to this list.
            m_manager.SetParamNameUpdatedByTimer(new string[] { "MarkerXValue","MarkerYValue","MarkerXPosition","MarkerBandLeft","MarkerBandRight"});
        }
    }
}
