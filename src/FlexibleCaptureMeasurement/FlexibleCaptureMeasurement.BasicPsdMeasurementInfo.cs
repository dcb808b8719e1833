/*
 * Registers the display rows for the Basic PSD results of one acquisition and one analysis step.
 * Each row is built with GetMeasurementInfo and handed to m_SAMManager.AddMeasInfo. The method
 * first reads a list of per-offset on/off flags from DataDictionary. It then adds three fixed
 * rows, and for each enabled offset from A to F, in that order, six lower-side rows followed by
 * six upper-side rows. Every row joins a resource label to the GetMeasurementResult text handler,
 * and the overall and limit rows also to GetPassFailResult. Each row also carries a context array
 * naming a result location and the zero-based acquisition and step indices.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;

#region Keysight Namespaces

using Keysight.Dca.Hooks;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Hooks;

#endregion
using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.DataVisualization;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.BackusDsp;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.Measurements.FlexibleCaptureMeasurement;
using BriroDor.InternalSource;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Keysight.SA.Physics30.Measurement;
using Keysight.SAPhysics.Interfaces30;
using Keysight.SA.Data;
using Keysight.SAPhysics;
using BriroDor.Instrument;
using BriroDor.Graph;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using MeasurementNS = Keysight.SA.Physics30.Measurement;
using DataAnalysisNS = Keysight.SA.Physics30.Measurement.AnalysisSteps;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Returns nothing; its only effect is the rows it passes to m_SAMManager. Both indices are
        /// taken as zero-based and are not range-checked or compared with anything here, so a
        /// caller naming a step that does not exist still gets a full set of rows. Nothing is
        /// caught. If a lookup, cast or AddMeasInfo call throws partway, the rows already added
        /// stay registered. For example, a flag array too short for offset D throws only after the
        /// fixed rows and any enabled A to C rows have been added.
        /// </summary>
        private void AddBasicPSDMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // Every row added by this method carries this same bit as the first element of its
            // context array. Changing the value here moves all Basic PSD rows for the step at
            // once, including the fixed rows and the per-offset rows.
            const ListSequencerMeasBitMap MeasResultsBit = (ListSequencerMeasBitMap)0x100000;

            // The header gets one-based numbers, while the context arrays below keep the raw
            // zero-based indices. Putting the shifted values into the arrays would point each row
            // at the next acquisition or step. Every row from this call shares this one header
            // string. Nothing here checks whether rows for this acquisition and step were already
            // added, so each call adds the full set again.
            string MeasHeaderStr = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Basic_PSD");
            // The parameter is not checked before .Value is read on the next line, so the Basic
            // PSD Offset State List entry must already exist in DataDictionary when this method
            // runs.
            IListParameter basicPSDStateParam = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset State List");
            // The cast through object turns this into a runtime check: it succeeds only when
            // ToArray really returns a bool array, and otherwise throws InvalidCastException. The
            // array is then indexed by BasicPSD_Offsets values, so it must hold an entry for every
            // offset tested below, or that lookup throws IndexOutOfRangeException.
            bool[] EnabledOffsets = (bool[])(object)basicPSDStateParam.Value.ToArray();

            // Every context array in this method has the same layout: bit, first result location,
            // second result location or null, acquisition index, step index. This overall row
            // names OverallPassFail in both location slots, so its value and its pass/fail verdict
            // come from the same result. The first two flags are true on every row here. In this
            // method the third flag is true exactly on the rows that also get a GetPassFailResult
            // handler and a non-null second location, so change these three together.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                           m_ResourceManager.GetString("Overall_Pass_Fail"),
                           m_TrueParameter,
                           m_TrueParameter,
                           m_TrueParameter,
                           null,
                           new UpdateDisplayTextHandler(GetMeasurementResult),
                           new UpdateDisplayPassFailHandler(GetPassFailResult),
                           null,
                           new object[] { MeasResultsBit,
                                          (ListSequencerBasicPSDResults)ResultLoc.OverallPassFail,
                                          (ListSequencerBasicPSDResults)ResultLoc.OverallPassFail,
                                          AcquisitionIndex,
                                          AnalysisStepIndex }));

            // The two reference rows are added whatever the offset states are, so they are present
            // even when every offset is off. They only show a value: false third flag, no
            // pass/fail handler, null second location.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("PSD_Ref"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.PSD_Ref,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            // The location name is Peak_FreqRef, not the Peak_Freq_Ref spelling of the label key.
            // Search by the exact enum member when tracing this row.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                     m_ResourceManager.GetString("Peak_Freq_Ref"),
                     m_TrueParameter,
                     m_TrueParameter,
                     m_FalseParameter,
                     null,
                     new UpdateDisplayTextHandler(GetMeasurementResult),
                     null,
                     null,
                     new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.Peak_FreqRef,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            // A disabled offset adds no rows, and an enabled one adds exactly twelve: six for the
            // lower side, then six for the upper side. With the three fixed rows, the total is 3 +
            // 12 × enabled offsets. Offsets A and C on gives 3 + 24 = 27 rows, all six on gives
            // 75, and none on gives only the 3 fixed rows.
            if(EnabledOffsets[(int)BasicPSD_Offsets.OffsetA])
            {
                // Label keys are looked up by exact name, and ResourceManager.GetString returns
                // null for a name it cannot find. The keys in this method are not spelled
                // uniformly. This one is Lower_Offset_A_Abs_Pwr, while offsets D to F use the
                // Lower_OffsetD_Abs_Int_Pwr form. Any renaming must be matched in the resource
                // file entry by entry.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_Offset_A_Abs_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This row and the three after it are value only and have the same shape as the
                // absolute-power row: false third flag, no pass/fail handler, null second
                // location. Only the label key and the first location change from row to row.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetA_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third lower-side row of offset A. Its label key ends in
                // Abs_Peak_Pwr, but its location member is LowerOffsetA_Peak_Ref_Power, so a text
                // search for one name will not find the other. When offset A is enabled, this is
                // always the sixth row the call adds: three fixed rows, then LowerOffsetA_RefPwr
                // and LowerOffsetA_Rel_Int_PSDPwr, then this one. That position does not depend on
                // offsets B to F, because the A block is always tested first.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetA_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth lower-side row of offset A, and the seventh row overall when
                // A is on. Its label key ends in Rel_Peak_Pwr, while its location ends in
                // Rel_Peak_PSDPwr. The Rel_Int pair two rows up follows the same pattern: a label
                // without PSD and a location with it. Nothing ties a key to its location except
                // that they sit in the same call, so a copied row that keeps the wrong member
                // still compiles and runs.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetA_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth lower-side row of offset A, the eighth row overall when A is
                // on, and the last value-only row before the lower limit row. Here the label key
                // and the location share the Peak_Freq ending, unlike the power rows above it. The
                // row has no pass/fail handler, even though the limit row directly after it has
                // one.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetA_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // Limit rows are the only per-offset rows with a pass/fail handler and a second
                // location. The upper-limit location goes in the first slot and the lower-limit
                // location in the second. Every limit row in this method keeps that order, so keep
                // it when adding or editing offsets. Unlike the overall row, the two slots here
                // name different results.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetA_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetA_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));

                // The upper side starts here, after all six lower-side rows. The label key says
                // integrated absolute power, while the location is UpperOffsetA_RefPwr. The lower
                // side pairs its RefPwr location with an absolute-power label in the same way.
                // Match rows to results by the location value, not by the label key.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetA_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second upper-side row of offset A, and the eleventh row overall when
                // A is on. The upper side starts at row ten, after the three fixed rows and the
                // six lower-side rows. The key Upper_OffsetA_Rel_Int_Pwr is the lower-side key
                // with Upper in place of Lower, and the location UpperOffsetA_Rel_Int_PSDPwr
                // likewise changes only the side prefix. Keep the two sides in step when renaming
                // either one.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetA_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is row twelve when offset A is on. As on the lower side, an Abs_Peak_Pwr
                // label is bound to a Peak_Ref_Power location, here UpperOffsetA_Peak_Ref_Power.
                // The upper side repeats the lower side's six rows in the same order, so the nth
                // upper row of any block reports the same kind of result as the nth lower row, six
                // rows earlier.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetA_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is row thirteen when offset A is on, and the fourth upper-side value row,
                // bound to UpperOffsetA_Rel_Peak_PSDPwr. The sixth and ninth arguments to
                // GetMeasurementInfo are null on every row in this method, the limit and overall
                // rows included. Only the fifth argument, the eighth argument and the second
                // context slot change between value rows and pass/fail rows.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetA_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is row fourteen when offset A is on, and the last value-only row of offset
                // A. The upper limit row that follows makes fifteen, so offset A alone fills rows
                // four to fifteen. If offset B is also on, its first row is sixteen.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetA_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the last offset A row. Its pair is UpperOffsetA_RelInt_UpperLimit then
                // UpperOffsetA_RelInt_LowerLimit, the same upper-then-lower order as the
                // lower-side limit row.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetA_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetA_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            }
            // Each offset flag is tested on its own, so any subset can be enabled, and offset B
            // needs nothing else switched on. The block repeats the twelve offset A rows in the
            // same order, with every location taken from the B members. Each label key and its
            // location must name the same offset.
            if (EnabledOffsets[(int)BasicPSD_Offsets.OffsetB])
            {
                // This key follows the offset A spelling, Lower_Offset_B_Abs_Pwr, not the
                // Abs_Int_Pwr form used from offset D on. The resource entry must carry exactly
                // this name.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_Offset_B_Abs_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second offset B row. Where the B block starts depends on A. With A
                // off, B's first row is row four and this is row five. With A on, they are rows
                // sixteen and seventeen. The key Lower_OffsetB_Rel_Int_Pwr has no underscore
                // between Offset and B, unlike the Lower_Offset_B_Abs_Pwr key just above, so both
                // spellings appear within this one block.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetB_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third lower-side row of offset B, bound to
                // LowerOffsetB_Peak_Ref_Power. The offset letter appears both in the key and in
                // the enum member. A row copied from the A block therefore needs two edits, the
                // key and the member. Changing only one leaves the label naming one offset and the
                // location naming another.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetB_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth lower-side row of offset B, bound to
                // LowerOffsetB_Rel_Peak_PSDPwr. Every row in this block passes the same
                // MeasHeaderStr as the fixed rows and the other offsets. Nothing in the header
                // tells offsets apart; only the label key and the location do.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetB_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth lower-side row of offset B, bound to LowerOffsetB_Peak_Freq.
                // With A and B both on, the B lower side spans rows sixteen to twenty-one, and
                // this is row twenty. With A off, it is row eight.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetB_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the offset B lower limit row: LowerOffsetB_RelInt_UpperLimit first,
                // LowerOffsetB_RelInt_LowerLimit second, with the pass/fail handler and a true
                // third flag.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetB_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetB_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));

                // The offset B upper side begins here. As with A, the Abs_Int_Pwr label shows the
                // RefPwr location.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetB_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second upper-side row of offset B, bound to
                // UpperOffsetB_Rel_Int_PSDPwr. In every block, this row sits seven rows after the
                // block's first row. With A on, this is row 16 + 7 = 23. With A off, it is row 4 +
                // 7 = 11.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetB_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third upper-side row of offset B, bound to
                // UpperOffsetB_Peak_Ref_Power under the Abs_Peak_Pwr label. The label result goes
                // straight to GetMeasurementInfo with no null test, here as everywhere in the
                // method. How a missing Upper_OffsetB_Abs_Peak_Pwr entry shows up therefore
                // depends on GetMeasurementInfo.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetB_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth upper-side row of offset B, bound to
                // UpperOffsetB_Rel_Peak_PSDPwr. The first context element is MeasResultsBit, as in
                // every row, and the fourth and fifth are the raw AcquisitionIndex and
                // AnalysisStepIndex. Two calls for different steps therefore produce rows that
                // differ only in those two indices and in the header string.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetB_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth upper-side row of offset B, bound to UpperOffsetB_Peak_Freq.
                // Offset B always contributes either all twelve rows or none. No setting here adds
                // only its lower side or only its upper side, because a single flag guards the
                // whole block.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetB_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This upper limit row closes offset B. It is the only upper-side B row that
                // reports pass/fail.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetB_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetB_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            }
            // The offset C block has the same twelve-row shape. Because blocks run from A to F in
            // order, C rows always follow any enabled A and B rows and come before D, E and F
            // rows.
            if(EnabledOffsets[(int)BasicPSD_Offsets.OffsetC])
            {
                // This key keeps the Lower_Offset_C_Abs_Pwr spelling, the last block to do so.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_Offset_C_Abs_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second offset C row, bound to LowerOffsetC_Rel_Int_PSDPwr. The C
                // block starts at row 4 + 12 × (the number of A and B that are enabled): row 4
                // with neither, row 16 with one, and row 28 with both. This row comes one after
                // that start, so it is row 5, 17 or 29.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetC_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third lower-side row of offset C, bound to
                // LowerOffsetC_Peak_Ref_Power. The resource key changes here from the
                // Lower_Offset_C_ form of the block's first row to Lower_OffsetC_. The OffsetC_
                // form is used by the rest of this block and by every later block.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetC_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth lower-side row of offset C, bound to
                // LowerOffsetC_Rel_Peak_PSDPwr. Every row builds a new context array and new
                // delegate instances, so no two rows share an array. The only objects passed to
                // many rows are MeasHeaderStr, m_TrueParameter and m_FalseParameter.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetC_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth lower-side row of offset C, bound to LowerOffsetC_Peak_Freq.
                // Its second context slot is null, as on every value row. The limit row that
                // follows is the only lower-side C row that carries a second location.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetC_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the offset C lower limit row, which pairs the C upper-limit and
                // lower-limit locations in that order.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetC_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetC_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));

                // The offset C upper side begins here. It again pairs the Abs_Int_Pwr label with
                // the RefPwr location.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetC_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second upper-side row of offset C, bound to
                // UpperOffsetC_Rel_Int_PSDPwr. With A, B and C all on, the C upper side runs from
                // row 34 to row 39, and this is row 35.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetC_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third upper-side row of offset C, bound to
                // UpperOffsetC_Peak_Ref_Power under the Upper_OffsetC_Abs_Peak_Pwr key. All
                // upper-side keys in the C block use the OffsetC_ form. The Offset_C_ form appears
                // only in the block's first, lower-side key.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetC_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth upper-side row of offset C, bound to
                // UpperOffsetC_Rel_Peak_PSDPwr. Each location is cast from ResultLoc to
                // ListSequencerBasicPSDResults before it goes into the array. The context array
                // holds every location slot in this method as a ListSequencerBasicPSDResults,
                // never as a ResultLoc.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetC_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth upper-side row of offset C, bound to UpperOffsetC_Peak_Freq.
                // With only C enabled, this is row 14, and the limit row after it ends the call at
                // row 15. With all offsets on, it is row 38.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetC_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This upper limit row closes offset C.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetC_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetC_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            }
            // From offset D on, the first lower-side key is Lower_OffsetD_Abs_Int_Pwr. The
            // location is still LowerOffsetD_RefPwr, the same member kind the Abs_Pwr keys of A to
            // C point at.
            if (EnabledOffsets[(int)BasicPSD_Offsets.OffsetD])
            {
                // This is the first offset D row, bound to LowerOffsetD_RefPwr. The D block starts
                // at row 4 + 12 × (the number enabled among A, B and C), so anywhere from row 4 to
                // row 40. With A and C on, for example, it starts at row 4 + 24 = 28.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetD_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second lower-side row of offset D, bound to
                // LowerOffsetD_Rel_Int_PSDPwr. Apart from the first lower-side key, each block's
                // keys differ from the A block's only by the offset letter. This key has exactly
                // the shape of Lower_OffsetA_Rel_Int_Pwr.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetD_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third lower-side row of offset D, bound to
                // LowerOffsetD_Peak_Ref_Power. Rows are handed to AddMeasInfo in the order they
                // are written, and nothing here reorders them afterwards. Moving a row within a
                // block therefore changes the order in which m_SAMManager receives it.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetD_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth lower-side row of offset D, bound to
                // LowerOffsetD_Rel_Peak_PSDPwr. Both relative rows on a side, Rel_Int two rows up
                // and Rel_Peak here, are value-only. The only per-offset rows with a pass/fail
                // handler are the limit rows, whose locations are the RelInt limits. No row in
                // this method pairs the peak-relative result with limit locations.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetD_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth lower-side row of offset D, bound to LowerOffsetD_Peak_Freq.
                // With A to D all on, the D lower side spans rows 40 to 45, and this is row 44.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetD_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the offset D lower limit row, with locations in upper-limit then
                // lower-limit order.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetD_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetD_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));

                // The offset D upper side begins here. The label and location pairing is as on the
                // earlier offsets.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetD_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second upper-side row of offset D, bound to
                // UpperOffsetD_Rel_Int_PSDPwr. Every upper-side key, from A to F, matches the A
                // block's key letter for letter except for the offset letter. Only the lower
                // side's first key has two spellings.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetD_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third upper-side row of offset D, bound to
                // UpperOffsetD_Peak_Ref_Power. Every absolute peak row pairs a label ending in
                // Abs_Peak_Pwr with a location ending in Peak_Ref_Power. No location name in this
                // method contains Abs, so search by the member, not by the label.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetD_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth upper-side row of offset D, bound to
                // UpperOffsetD_Rel_Peak_PSDPwr. With only D on, the block's first row is row four,
                // so this is row 4 + 9 = 13.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetD_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth upper-side row of offset D, bound to UpperOffsetD_Peak_Freq.
                // With all offsets on, it is row 50. The limit row after it ends the D block at
                // row 51, and offset E would start at row 52.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetD_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This upper limit row closes offset D.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetD_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetD_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            }
            // The offset E block is twelve rows, shaped exactly like offset D, including the
            // Abs_Int_Pwr spelling on both sides.
            if (EnabledOffsets[(int)BasicPSD_Offsets.OffsetE])
            {
                // This is the first offset E row, bound to LowerOffsetE_RefPwr. The E block starts
                // at row 4 + 12 × (the number enabled among A to D). That is row 52 when all four
                // are on and row 4 when none are.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetE_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second lower-side row of offset E, bound to
                // LowerOffsetE_Rel_Int_PSDPwr. Each block is guarded only by its own flag. Turning
                // E off removes exactly these twelve rows and moves every enabled F row up by
                // twelve positions, while the A to D rows keep their places.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetE_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third lower-side row of offset E, bound to
                // LowerOffsetE_Peak_Ref_Power. The key and the member both carry the letter E. A
                // mismatch between them would not be noticed anywhere in this method, because the
                // key is only a resource name and the member is only a context value.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetE_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth lower-side row of offset E, bound to
                // LowerOffsetE_Rel_Peak_PSDPwr. Each row makes one GetString lookup and one
                // AddMeasInfo call. With all six offsets on, the method makes 3 + 72 = 75 of each.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetE_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth lower-side row of offset E, bound to LowerOffsetE_Peak_Freq.
                // With all offsets on, it is row 56, and the lower limit row at row 57 ends the E
                // lower side.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetE_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the offset E lower limit row, with locations in upper-limit then
                // lower-limit order.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetE_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetE_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));

                // The offset E upper side begins here.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetE_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second upper-side row of offset E, bound to
                // UpperOffsetE_Rel_Int_PSDPwr. With all offsets on, it is row 59, right after the
                // Abs_Int_Pwr row at row 58.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetE_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third upper-side row of offset E, bound to
                // UpperOffsetE_Peak_Ref_Power. Upper-side locations differ from lower-side ones
                // only by the Upper prefix. Changing Lower to Upper in a member while leaving the
                // key alone would put one side's location under the other side's label.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetE_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth upper-side row of offset E, bound to
                // UpperOffsetE_Rel_Peak_PSDPwr. With only E and F on, E fills rows 4 to 15 and
                // this is row 13. The F block then follows at row 16.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetE_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth upper-side row of offset E, bound to UpperOffsetE_Peak_Freq.
                // It is the last value-only E row before the E upper limit row. With all offsets
                // on, it is row 62.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetE_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This upper limit row closes offset E.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetE_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetE_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            }
            // Offset F is tested last, so its rows always come after those of every other enabled
            // offset. With only F on, the call adds 3 + 12 = 15 rows, and the F rows directly
            // follow the three fixed rows.
            if (EnabledOffsets[(int)BasicPSD_Offsets.OffsetF])
            {
                // This is the first offset F row, bound to LowerOffsetF_RefPwr. The F block starts
                // at row 4 + 12 × (the number enabled among A to E), so anywhere from row 4 to row
                // 64. With B and D on, for example, it starts at row 28.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetF_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second lower-side row of offset F, bound to
                // LowerOffsetF_Rel_Int_PSDPwr. With all offsets on, the F rows are 64 to 75, and
                // this is row 65.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetF_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third lower-side row of offset F, bound to
                // LowerOffsetF_Peak_Ref_Power under the Lower_OffsetF_Abs_Peak_Pwr key. With all
                // offsets on, it is row 66. With only F on, it is row 6.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetF_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth lower-side row of offset F, bound to
                // LowerOffsetF_Rel_Peak_PSDPwr. With only F on, the block starts at row four, so
                // this is row 4 + 3 = 7.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetF_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth lower-side row of offset F, bound to LowerOffsetF_Peak_Freq.
                // It is row 68 with all offsets on and row 8 with only F on.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetF_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the offset F lower limit row, with locations in upper-limit then
                // lower-limit order.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Lower_OffsetF_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.LowerOffsetF_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));

                // The offset F upper side begins here.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetF_Abs_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_RefPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the second upper-side row of offset F, bound to
                // UpperOffsetF_Rel_Int_PSDPwr. It is row 71 with all offsets on and row 11 with
                // only F on.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetF_Rel_Int_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_Rel_Int_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the third upper-side row of offset F, bound to
                // UpperOffsetF_Peak_Ref_Power. It is row 72 with all offsets on and row 12 with
                // only F on.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetF_Abs_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_Peak_Ref_Power,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fourth upper-side row of offset F, bound to
                // UpperOffsetF_Rel_Peak_PSDPwr. It is row 73 with all offsets on and row 13 with
                // only F on.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetF_Rel_Peak_Pwr"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_Rel_Peak_PSDPwr,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // This is the fifth upper-side row of offset F and the last value-only row the
                // method adds, bound to UpperOffsetF_Peak_Freq. With all offsets on, it is row 74.
                // The limit row after it is then row 75, the highest count the method can reach.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetF_Peak_Freq"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_FalseParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 null,
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_Peak_Freq,
                                           null,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
                // When offset F is enabled, this is the last row the method adds. It keeps the
                // same upper-then-lower location pair as every other limit row.
                m_SAMManager.AddMeasInfo(GetMeasurementInfo(MeasHeaderStr,
                                 m_ResourceManager.GetString("Upper_OffsetF_Limit_Delta"),
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 m_TrueParameter,
                                 null,
                                 new UpdateDisplayTextHandler(GetMeasurementResult),
                                 new UpdateDisplayPassFailHandler(GetPassFailResult),
                                 null,
                                 new object[] { MeasResultsBit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_RelInt_UpperLimit,
                                           (ListSequencerBasicPSDResults)ResultLoc.UpperOffsetF_RelInt_LowerLimit,
                                           AcquisitionIndex,
                                           AnalysisStepIndex }));
            }
        }
    }
}
