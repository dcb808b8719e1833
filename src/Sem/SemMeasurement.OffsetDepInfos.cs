using System.Collections.Generic;
using System.Linq;
using BriroDor.Vsa;

using Common;
using Common.DR;

using MeasDSP = BriroDor.BackusDsp.MeasDsp;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.BackusDsp;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Agilent.Vsa.Steps.Interop;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using Keysight.SA.Data;
using System.Windows.Forms;

namespace BriroDor.Measurements.Sem
{
	public partial class SemMeasurement : MeasurementBase
	{
        /// <summary>
        /// Each of the sixteen arrays is written at indices 0 to NUM_OF_OFFSETS - 1, so each needs
        /// at least NUM_OF_OFFSETS elements or the loop throws IndexOutOfRangeException. After the
        /// call, element i holds the dep-info name for segment i, for example
        /// "RbwDepInfo_BtsOffset3" for outer offsets or "InnerRbwDepInfo_BtsOffset3" for inner
        /// ones. isInner sets the name and parameter prefix, selects the inner filter-type dep
        /// infos, and shifts how sweep-point parameters are indexed.
        /// </summary>
        private void CreateOffsetSingleParameterDepInfo(
            string[] OffsetRbwListParamDepInfoSuperiorsBTS, string[] OffsetRbwListParamDepInfoSuperiorsMS,
            string[] OffsetRbwAutoListParamDepInfoSuperiorsBTS, string[] OffsetRbwAutoListParamDepInfoSuperiorsMS,
            string[] OffsetVbwListParamDepInfoSuperiorsBTS, string[] OffsetVbwListParamDepInfoSuperiorsMS,
            string[] OffsetVbwAutoListParamDepInfoSuperiorsBTS, string[] OffsetVbwAutoListParamDepInfoSuperiorsMS,
            string[] OffsetVbwRbwRatioListParamDepInfoSuperiorsBTS, string[] OffsetVbwRbwRatioListParamDepInfoSuperiorsMS,
            string[] OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsBTS, string[] OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsMS,
            string[] OffsetSweepTimeListParamDepInfoSuperiorsBTS, string[] OffsetSweepTimeListParamDepInfoSuperiorsMS,
            string[] OffsetSweepTimeAutoListParamDepInfoSuperiorsBTS, string[] OffsetSweepTimeAutoListParamDepInfoSuperiorsMS,
            bool isInner)
        {
            // These arrays are reassigned with a fresh instance before each use, once for the BTS
            // side and once for the MS side. Each dep info therefore gets its own superiors array,
            // and the MS assignment never changes what the BTS dep info was given.
            string[] superiorsoffsetStart;
            string[] superiorsoffsetState;
            string[] superiorsOffsetMeasBW;

            // These collect, in segment order, the per-segment start and stop dep-info names.
            // After the loop they become the member lists of the four integrated instigators, so
            // the list order matches the segment index.
            List<string> depInfoOffsetStartBTS = new List<string>(NUM_OF_OFFSETS);
            List<string> depInfoOffsetStartMS = new List<string>(NUM_OF_OFFSETS);
            List<string> depInfoOffsetStopBTS = new List<string>(NUM_OF_OFFSETS);
            List<string> depInfoOffsetStopMS = new List<string>(NUM_OF_OFFSETS);
            // modStr prefixes every DataDictionary key and almost every dep-info name, so inner
            // and outer offsets use separate parameters and names. With isInner false it stays
            // empty, and the keys read as "OffsetStartFrequencyBTS"; with it true they read as
            // "InnerOffsetStartFrequencyBTS".
            string modStr = "";

            if(isInner)
            {
                modStr = "Inner";
            }

            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                // Start names use "Freq" and stop names use "Frequency". These exact strings
                // become both the registered names of the start/stop dep infos further down and
                // entries in other dep infos' superiors, so changing one spelling breaks the link.
                // For inner segment 2, the BTS start name is "InnerOffsetStartFreqDepInfo_BTS2".
                string offsetStartBts = modStr + "OffsetStartFreqDepInfo_BTS" + i;
                string offsetStopBts = modStr + "OffsetStopFrequencyDepInfo_BTS" + i;
                string offsetStartMs = modStr + "OffsetStartFreqDepInfo_MS" + i;
                string offsetStopMs = modStr + "OffsetStopFrequencyDepInfo_MS" + i;

                // These writes fill the caller's arrays at index i. The loop then reads the same
                // elements back, both as the name each dep info is registered under and as
                // superiors of later dep infos, so they must be written before those reads.
                OffsetRbwListParamDepInfoSuperiorsBTS[i] = modStr + "RbwDepInfo_BtsOffset" + i;
                OffsetRbwListParamDepInfoSuperiorsMS[i] = modStr + "RbwDepInfo_MsOffset" + i;

                OffsetRbwAutoListParamDepInfoSuperiorsBTS[i] = modStr + "RbwAutoDepInfo_BtsOffset" + i;
                OffsetRbwAutoListParamDepInfoSuperiorsMS[i] = modStr + "RbwAutoDepInfo_MsOffset" + i;

                OffsetVbwListParamDepInfoSuperiorsBTS[i] = modStr + "VbwDepInfo_BtsOffset" + i;
                OffsetVbwListParamDepInfoSuperiorsMS[i] = modStr + "VbwDepInfo_MsOffset" + i;

                OffsetVbwAutoListParamDepInfoSuperiorsBTS[i] = modStr + "VbwAutoDepInfo_BtsOffset" + i;
                OffsetVbwAutoListParamDepInfoSuperiorsMS[i] = modStr + "VbwAutoDepInfo_MsOffset" + i;

                OffsetVbwRbwRatioListParamDepInfoSuperiorsBTS[i] = modStr + "VbwRbwRatioDepInfo_BtsOffset" + i;
                OffsetVbwRbwRatioListParamDepInfoSuperiorsMS[i] = modStr + "VbwRbwRatioDepInfo_MsOffset" + i;

                OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsBTS[i] = modStr + "VbwRbwRatioAutoDepInfo_BtsOffset" + i;
                OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsMS[i] = modStr + "VbwRbwRatioAutoDepInfo_MsOffset" + i;

                OffsetSweepTimeListParamDepInfoSuperiorsBTS[i] = modStr + "SweepTimeDepInfo_BtsOffset" + i;
                OffsetSweepTimeListParamDepInfoSuperiorsMS[i] = modStr + "SweepTimeDepInfo_MsOffset" + i;

                OffsetSweepTimeAutoListParamDepInfoSuperiorsBTS[i] = modStr + "SweepTimeAutoDepInfo_BtsOffset" + i;
                OffsetSweepTimeAutoListParamDepInfoSuperiorsMS[i] = modStr + "SweepTimeAutoDepInfo_MsOffset" + i;

                // Unlike the names above, the sweep-type names are locals and are not returned to
                // the caller. They are reused further down as superiors of the uncal dep infos and
                // as the registered names of the sweep-type dep infos.
                string OffsetSweepTypeListParamDepInfoSuperiorsBTS = modStr + "SweepTypeDepInfo_BtsOffset" + i;
                string OffsetSweepTypeListParamDepInfoSuperiorsMS = modStr + "SweepTypeDepInfo_MsOffset" + i;

                string OffsetSweepTypeAutoListParamDepInfoSuperiorsBTS = modStr + "SweepTypeAutoDepInfo_BtsOffset" + i;
                string OffsetSweepTypeAutoListParamDepInfoSuperiorsMS = modStr + "SweepTypeAutoDepInfo_MsOffset" + i;

                // The ratio auto dep info and the ratio dep info both read element i of the same
                // ratio value array and auto-flag array. The ratio dep info is also given a
                // one-element array holding the auto dep info's name, which is what links the two.
                VbwRbwRatioAutoDepInfo OffsetVbwRbwRatioAutoDepInfoBts = new VbwRbwRatioAutoDepInfo(DataDictionary.SafeGet<IDoubleParameterArray>(modStr + "OffsetVbwRbwRatioBTS")[i], DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVbwRbwRatioAutoBTS")[i], OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsBTS[i]);
                DependencyResolver.Add(OffsetVbwRbwRatioAutoDepInfoBts);
                string[] OffsetVbwRbwRatioListParamDepInfoInferiorsBTS = new string[] { OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsBTS[i] };
                VbwRbwRatioDepInfo OffsetVbwRbwRatioDepInfoBts = new VbwRbwRatioDepInfo(DataDictionary.SafeGet<IDoubleParameterArray>(modStr + "OffsetVbwRbwRatioBTS")[i], DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVbwRbwRatioAutoBTS")[i], OffsetVbwRbwRatioListParamDepInfoInferiorsBTS, OffsetVbwRbwRatioListParamDepInfoSuperiorsBTS[i]);
                DependencyResolver.Add(OffsetVbwRbwRatioDepInfoBts);

                // Same pairing for the MS side, using the "...MS" ratio parameters and MS names so
                // the two sides never share a dep info.
                VbwRbwRatioAutoDepInfo OffsetVbwRbwRatioAutoDepInfoMs = new VbwRbwRatioAutoDepInfo(DataDictionary.SafeGet<IDoubleParameterArray>(modStr + "OffsetVbwRbwRatioMS")[i], DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVbwRbwRatioAutoMS")[i], OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsMS[i]);
                DependencyResolver.Add(OffsetVbwRbwRatioAutoDepInfoMs);
                string[] OffsetVbwRbwRatioListParamDepInfoInferiorsMS = new string[] { OffsetVbwRbwRatioAutoListParamDepInfoSuperiorsMS[i] };
                VbwRbwRatioDepInfo OffsetVbwRbwRatioDepInfoMs = new VbwRbwRatioDepInfo(DataDictionary.SafeGet<IDoubleParameterArray>(modStr + "OffsetVbwRbwRatioMS")[i], DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVbwRbwRatioAutoMS")[i], OffsetVbwRbwRatioListParamDepInfoInferiorsMS, OffsetVbwRbwRatioListParamDepInfoSuperiorsMS[i]);
                DependencyResolver.Add(OffsetVbwRbwRatioDepInfoMs);

                // The RBW dep info lists as superiors the segment's start and stop dep infos, the
                // RBW auto dep info and the filter-type dep info, together with m_SpanRbwRatio and
                // the RBW auto flag. The filter-type dep info with that name is only added later
                // in this same loop pass.
                RbwAutoDepInfo OffsetResolutionBWAutoDepInfoBTS = new RbwAutoDepInfo(DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetResolutionBWAutoBTS")[i], OffsetRbwAutoListParamDepInfoSuperiorsBTS[i]);
                DependencyResolver.Add(OffsetResolutionBWAutoDepInfoBTS);
                superiorsoffsetStart = new string[] { offsetStartBts, offsetStopBts, OffsetRbwAutoListParamDepInfoSuperiorsBTS[i], modStr + "OffsetRbwFilterTypeDepInfo_BTS" + i };
                RbwDepInfo OffsetRbwListParamDepInfoBTS = new RbwDepInfo(DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWBTS")[i], DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStartFrequencyBTS")[i], DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStopFrequencyBTS")[i], m_SpanRbwRatio, DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetResolutionBWAutoBTS")[i], superiorsoffsetStart, OffsetRbwListParamDepInfoSuperiorsBTS[i], DataDictionary);
                DependencyResolver.Add(OffsetRbwListParamDepInfoBTS);

                // MS mirror of the BTS RBW pair. The superiors array is a new instance here, so
                // the BTS RBW dep info keeps its own list.
                RbwAutoDepInfo OffsetResolutionBWAutoDepInfoMS = new RbwAutoDepInfo(DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetResolutionBWAutoMS")[i], OffsetRbwAutoListParamDepInfoSuperiorsMS[i]);
                DependencyResolver.Add(OffsetResolutionBWAutoDepInfoMS);
                superiorsoffsetStart = new string[] { offsetStartMs, offsetStopMs, OffsetRbwAutoListParamDepInfoSuperiorsMS[i], modStr + "OffsetRbwFilterTypeDepInfo_MS" + i };
                RbwDepInfo OffsetRbwListParamDepInfoMS = new RbwDepInfo(DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWMS")[i], DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStartFrequencyMS")[i], DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStopFrequencyMS")[i], m_SpanRbwRatio, DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetResolutionBWAutoMS")[i], superiorsoffsetStart, OffsetRbwListParamDepInfoSuperiorsMS[i], DataDictionary);
                DependencyResolver.Add(OffsetRbwListParamDepInfoMS);

                // Outer offsets get filter-type dep infos built from member parameter arrays. On
                // the m_ChanIntegBW, m_ChanSpan and m_OffsetFreqDefineArray arrays, index 0 is
                // used for the BTS side and index 1 for the MS side. Inner offsets instead get dep
                // infos that receive only DataDictionary, the side flag and the segment index.
                if (!isInner)
                {
                    // This branch runs only for outer offsets, where modStr is empty, so the
                    // modStr parts add nothing here. The first entry is the class name string
                    // "FilterTypeDepInfo", taken via typeof so it follows the type's name. The
                    // final literal carries no prefix.
                    string[] superiorsFilterTypeBts = { typeof(FilterTypeDepInfo).Name, modStr + "ChanIntegBWBTSDepInfo", modStr + "AcquisitionSpanDepInfo_BtsRefCh", offsetStartBts, OffsetRbwListParamDepInfoSuperiorsBTS[i], modStr + "OffsetMeasBwDepInfo_BTS", modStr + "OffsetFreqDefineArrayDepInfo", "OffsetResolutionBWFilterTypeAutoSenseToGaussian" };
                    // The mode value is read and cast again at each check. Only TDDLTEADV and
                    // FDDLTEADV choose the Mc variant; every other mode, MSR included, uses the
                    // plain variant.
                    if ((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV || (MeasMode)m_measMode.Value == MeasMode.FDDLTEADV)
                    {
                        // The name here is built without modStr. It still equals the name listed
                        // in the RBW superiors above, because this branch runs only when modStr is
                        // empty.
                        OffsetRbwFilterTypeDepInfoMc OffsetRbwFilterTypeDepInfoBts = new OffsetRbwFilterTypeDepInfoMc(m_OffsetRbwFilterTypeBTS[i], m_ChanIntegBW[0], m_ChanSpan[0], m_OffsetStartFrequencyArrayBTS[i], m_OffsetResolutionBWArrayBTS[i], m_OffsetMeasBWArrayBTS[i], m_OffsetFreqDefineArray[0],
                          DataDictionary, superiorsFilterTypeBts, "OffsetRbwFilterTypeDepInfo_BTS" + i);
                        DependencyResolver.Add(OffsetRbwFilterTypeDepInfoBts);
                    }
                    else
                    {
                        // The plain variant also gets a flag that is true only when the mode is
                        // MSR; this flag is the only constructor difference from the Mc variant
                        // apart from the type.
                        OffsetRbwFilterTypeDepInfo OffsetRbwFilterTypeDepInfoBts = new OffsetRbwFilterTypeDepInfo(m_OffsetRbwFilterTypeBTS[i], m_ChanIntegBW[0], m_ChanSpan[0], m_OffsetStartFrequencyArrayBTS[i],
                          m_OffsetResolutionBWArrayBTS[i], m_OffsetMeasBWArrayBTS[i], m_OffsetFreqDefineArray[0], (MeasMode)m_measMode.Value == MeasMode.MSR, DataDictionary, superiorsFilterTypeBts, "OffsetRbwFilterTypeDepInfo_BTS" + i);
                        DependencyResolver.Add(OffsetRbwFilterTypeDepInfoBts);
                    }

                    // MS superiors mirror the BTS list, but with MS names and the MS
                    // channel-integration and reference-channel span names.
                    string[] superiorsFilterTypeMS = { typeof(FilterTypeDepInfo).Name, modStr + "ChanIntegBWMSDepInfo", modStr + "AcquisitionSpanDepInfo_MsRefCh", offsetStartMs, OffsetRbwListParamDepInfoSuperiorsMS[i], modStr + "OffsetMeasBwDepInfo_MS", modStr + "OffsetFreqDefineArrayDepInfo", "OffsetResolutionBWFilterTypeAutoSenseToGaussian" };
                    if ((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV || (MeasMode)m_measMode.Value == MeasMode.FDDLTEADV)
                    {
                        OffsetRbwFilterTypeDepInfoMc OffsetRbwFilterTypeDepInfoMs = new OffsetRbwFilterTypeDepInfoMc(m_OffsetRbwFilterTypeMS[i], m_ChanIntegBW[1], m_ChanSpan[1], m_OffsetStartFrequencyArrayMS[i], m_OffsetResolutionBWArrayMS[i], m_OffsetMeasBWArrayMS[i], m_OffsetFreqDefineArray[1],
                          DataDictionary, superiorsFilterTypeMS, "OffsetRbwFilterTypeDepInfo_MS" + i);
                        DependencyResolver.Add(OffsetRbwFilterTypeDepInfoMs);
                    }
                    else
                    {
                        OffsetRbwFilterTypeDepInfo OffsetRbwFilterTypeDepInfoMs = new OffsetRbwFilterTypeDepInfo(m_OffsetRbwFilterTypeMS[i], m_ChanIntegBW[1], m_ChanSpan[1], m_OffsetStartFrequencyArrayMS[i],
                          m_OffsetResolutionBWArrayMS[i], m_OffsetMeasBWArrayMS[i], m_OffsetFreqDefineArray[1], (MeasMode)m_measMode.Value == MeasMode.MSR, DataDictionary, superiorsFilterTypeMS, "OffsetRbwFilterTypeDepInfo_MS" + i);
                        DependencyResolver.Add(OffsetRbwFilterTypeDepInfoMs);
                    }
                }
                else
                {
                    // Each call builds one dep info for the BTS side (true) and one for the MS
                    // side (false), using the prefixed names that the inner RBW dep infos list as
                    // superiors. As in the outer branch, only the two LTE-Advanced modes choose
                    // the Mc type.
                    if ((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV || (MeasMode)m_measMode.Value == MeasMode.FDDLTEADV)
                    {
                        DependencyResolver.Add(new McInnerOffsetRbwFilterTypeDepInfo(DataDictionary, true, i, modStr + "OffsetRbwFilterTypeDepInfo_BTS" + i));
                        DependencyResolver.Add(new McInnerOffsetRbwFilterTypeDepInfo(DataDictionary, false, i, modStr + "OffsetRbwFilterTypeDepInfo_MS" + i));
                    }
                    else
                    {
                        DependencyResolver.Add(new MsrInnerOffsetRbwFilterTypeDepInfo(DataDictionary, true, i, modStr + "OffsetRbwFilterTypeDepInfo_BTS" + i));
                        DependencyResolver.Add(new MsrInnerOffsetRbwFilterTypeDepInfo(DataDictionary, false, i, modStr + "OffsetRbwFilterTypeDepInfo_MS" + i));
                    }
                }

                // The VBW dep info reads the segment's VBW, ratio, RBW and VBW auto values. It
                // lists the RBW, ratio and VBW auto dep-info names as superiors, so all three must
                // already have their names set at index i.
                VbwAutoDepInfo OffsetVideoBWAutoDepInfoBTS = new VbwAutoDepInfo(DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVideoBWAutoBTS")[i],
                  OffsetVbwAutoListParamDepInfoSuperiorsBTS[i]);
                DependencyResolver.Add(OffsetVideoBWAutoDepInfoBTS);
                superiorsOffsetMeasBW = new string[] { OffsetRbwListParamDepInfoSuperiorsBTS[i], OffsetVbwRbwRatioListParamDepInfoSuperiorsBTS[i], OffsetVbwAutoListParamDepInfoSuperiorsBTS[i] };
                VbwDepInfo OffsetVbwListParamDepInfoBTS = new VbwDepInfo(DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetVideoBWBTS")[i],
                  DataDictionary.SafeGet<IDoubleParameterArray>(modStr + "OffsetVbwRbwRatioBTS")[i],
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWBTS")[i],
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVideoBWAutoBTS")[i],
                  superiorsOffsetMeasBW, OffsetVbwListParamDepInfoSuperiorsBTS[i]);
                DependencyResolver.Add(OffsetVbwListParamDepInfoBTS);

                // MS mirror of the BTS VBW registration, built from the MS parameters and MS names
                // only.
                VbwAutoDepInfo OffsetVideoBWAutoDepInfoMS = new VbwAutoDepInfo(DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVideoBWAutoMS")[i], OffsetVbwAutoListParamDepInfoSuperiorsMS[i]);
                DependencyResolver.Add(OffsetVideoBWAutoDepInfoMS);
                superiorsOffsetMeasBW = new string[] { OffsetRbwListParamDepInfoSuperiorsMS[i], OffsetVbwRbwRatioListParamDepInfoSuperiorsMS[i], OffsetVbwAutoListParamDepInfoSuperiorsMS[i] };
                VbwDepInfo OffsetVbwListParamDepInfoMS = new VbwDepInfo(DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetVideoBWMS")[i],
                  DataDictionary.SafeGet<IDoubleParameterArray>(modStr + "OffsetVbwRbwRatioMS")[i],
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWMS")[i],
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetVideoBWAutoMS")[i],
                  superiorsOffsetMeasBW, OffsetVbwListParamDepInfoSuperiorsMS[i]);
                DependencyResolver.Add(OffsetVbwListParamDepInfoMS);

                // The sweep-points superiors mix per-segment names (start, stop, RBW) with the
                // state and measurement-bandwidth dep-info names, which carry no segment index and
                // so are shared by every segment.
                superiorsoffsetState = new string[] { offsetStartBts, offsetStopBts, modStr + "OffsetStateDepInfo_BTS", modStr + "OffsetMeasBwDepInfo_BTS", OffsetRbwListParamDepInfoSuperiorsBTS[i] };
                string offsetSweepPointsBts = modStr + "SweepPointsDepInfo_BtsOffset" + i;
                // segmentPlus1 is the index into the sweep-points arrays and is also passed to
                // SemSweepPointsDepInfo. Outer offsets use i + 1, so segment 0 reads
                // m_sweepPointsBts[1], and those arrays need at least NUM_OF_OFFSETS + 1 elements.
                // Inner offsets use i directly, so segment 0 reads m_sweepPointsInnerBts[0].
                int segmentPlus1;
                IIntParameter sweepPointsBts;
                IIntParameter sweepPointsMs;
                if (isInner)
                {
                    segmentPlus1 = i;
                    sweepPointsBts = m_sweepPointsInnerBts[segmentPlus1];
                    sweepPointsMs = m_sweepPointsInnerMs[segmentPlus1];
                }
                else
                {
                    segmentPlus1 = i + 1;
                    sweepPointsBts = m_sweepPointsBts[segmentPlus1];
                    sweepPointsMs = m_sweepPointsMs[segmentPlus1];
                }

                // This constructor gets the whole start, stop, state, RBW and
                // measurement-bandwidth arrays rather than element i, together with segmentPlus1
                // and the BTS channel span m_ChanSpan[0].
                SemSweepPointsDepInfo SemOffsetSweepPointsBtsDepInfo = new SemSweepPointsDepInfo(
                  sweepPointsBts,
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStartFrequencyBTS"),
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStopFrequencyBTS"),
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetStateBTS"),
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWBTS"),
                  DataDictionary.SafeGet<IIntParameterArray>(modStr + "OffsetMeasBWBTS"),
                  m_ChanSpan[0], 2001, segmentPlus1, superiorsoffsetState, offsetSweepPointsBts);
                DependencyResolver.Add(SemOffsetSweepPointsBtsDepInfo);

                superiorsoffsetState = new string[] { offsetStartMs, offsetStopMs, modStr + "OffsetStateDepInfo_MS", modStr + "OffsetMeasBwDepInfo_MS", OffsetRbwListParamDepInfoSuperiorsMS[i] };
                string offsetSweepPointsMs = modStr + "SweepPointsDepInfo_MsOffset" + i;
                // MS mirror, using the MS arrays, the MS sweep-points parameter and the MS channel
                // span m_ChanSpan[1]; segmentPlus1 is the same value as on the BTS side.
                SemSweepPointsDepInfo SemOffsetSweepPointsMsDepInfo = new SemSweepPointsDepInfo(
                  sweepPointsMs,
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStartFrequencyMS"),
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStopFrequencyMS"),
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetStateMS"),
                  DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWMS"),
                  DataDictionary.SafeGet<IIntParameterArray>(modStr + "OffsetMeasBWMS"),
                  m_ChanSpan[1], 2001, segmentPlus1, superiorsoffsetState, offsetSweepPointsMs);
                DependencyResolver.Add(SemOffsetSweepPointsMsDepInfo);

                // The sweep-time auto dep info is registered under the name the caller gets back.
                // The helper call that follows receives the sweep-time, RBW, VBW, sweep-points and
                // auto names for this segment, along with two new limit names.
                SweepTimeAutoDepInfo OffsetSweepTimeAutoDepInfoBTS = new SweepTimeAutoDepInfo(
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTimeAutoBTS")[i],
                  OffsetSweepTimeAutoListParamDepInfoSuperiorsBTS[i]);
                DependencyResolver.Add(OffsetSweepTimeAutoDepInfoBTS);

                // The two limit names built here go to the helper and are reused below as
                // superiors of the uncal dep info and the sweep-type dep info, which link them to
                // the same names.
                string offsetSweepTimeLimitBTS = modStr + "SweepTimeLimitDepInfo_BtsOffset" + i;
                string offsetFftTimeLimitBTS = modStr + "FftTimeLimitDepInfo_BtsOffset" + i;
                AddOffsetBtsSweepTimeDependencyInfo(i, OffsetSweepTimeListParamDepInfoSuperiorsBTS[i], offsetSweepTimeLimitBTS, offsetFftTimeLimitBTS, OffsetRbwListParamDepInfoSuperiorsBTS[i], OffsetVbwListParamDepInfoSuperiorsBTS[i], offsetSweepPointsBts, OffsetSweepTimeAutoListParamDepInfoSuperiorsBTS[i], isInner);

                // Only the uncal flag element is taken at i + 1, while the sweep-time, limit and
                // sweep-type elements are taken at i. For i = 0, the name is
                // "OffsetMeasUncalArrayBTS1", the flag is element 1, and the times are element 0,
                // so the uncal array needs NUM_OF_OFFSETS + 1 elements.
                string offsetMeasUncalArrayBts = modStr + "OffsetMeasUncalArrayBTS" + (i + 1);  // the segment number starts at 1
                MeasUncalSegmentDepInfo MeasUncalOffsetSegmentBTSDepInfo = new MeasUncalSegmentDepInfo(
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetMeasUncalArrayBTS")[i + 1],
                  DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetSweepTimeLimitBTS")[i],
                  DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetFftTimeLimitBTS")[i],
                  DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetSweepTimeBTS")[i],
                  DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetSweepTypeBTS")[i],
                  new string[] { offsetSweepTimeLimitBTS, offsetFftTimeLimitBTS, OffsetSweepTimeListParamDepInfoSuperiorsBTS[i], OffsetSweepTypeListParamDepInfoSuperiorsBTS },
                  offsetMeasUncalArrayBts,
                  _loCanSweep);
                DependencyResolver.Add(MeasUncalOffsetSegmentBTSDepInfo);

                // MS sweep-time auto, registered in the same order as on the BTS side: auto first,
                // then the helper, then uncal.
                SweepTimeAutoDepInfo OffsetSweepTimeAutoDepInfoMS = new SweepTimeAutoDepInfo(
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTimeAutoMS")[i],
                  OffsetSweepTimeAutoListParamDepInfoSuperiorsMS[i]);
                DependencyResolver.Add(OffsetSweepTimeAutoDepInfoMS);

                string offsetSweepTimeLimitMS = modStr + "SweepTimeLimitDepInfo_MsOffset" + i;
                string offsetFftTimeLimitMS = modStr + "FftTimeLimitDepInfo_MsOffset" + i;
                AddOffsetMsSweepTimeDependencyInfo(i, OffsetSweepTimeListParamDepInfoSuperiorsMS[i], offsetSweepTimeLimitMS, offsetFftTimeLimitMS, OffsetRbwListParamDepInfoSuperiorsMS[i], OffsetVbwListParamDepInfoSuperiorsMS[i], offsetSweepPointsMs, OffsetSweepTimeAutoListParamDepInfoSuperiorsMS[i], isInner);

                // Same i + 1 shift as the BTS uncal: segment i writes uncal element i + 1 but
                // reads time elements i.
                string offsetMeasUncalArrayMs = modStr + "OffsetMeasUncalArrayMS" + (i + 1)  ; // the segment number starts at 1
                MeasUncalSegmentDepInfo MeasUncalOffsetSegmentMSDepInfo = new MeasUncalSegmentDepInfo(
                  DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetMeasUncalArrayMS")[i + 1],
                  DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetSweepTimeLimitMS")[i],
                  DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetFftTimeLimitMS")[i],
                  DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetSweepTimeMS")[i],
                  DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetSweepTypeMS")[i],
                  new string[] { offsetSweepTimeLimitMS, offsetFftTimeLimitMS, OffsetSweepTimeListParamDepInfoSuperiorsMS[i], OffsetSweepTypeListParamDepInfoSuperiorsMS },
                  offsetMeasUncalArrayMs,
                  _loCanSweep);
                DependencyResolver.Add(MeasUncalOffsetSegmentMSDepInfo);

                // for integrated param of off start freq defines
                depInfoOffsetStartBTS.Add(offsetStartBts);
                IFrequencyParameter startFrequencyOffsetBTS = DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStartFrequencyBTS")[i]; // segment i
                IFrequencyParameter stopFrequencyOffsetBTS = DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStopFrequencyBTS")[i];   // segment i
                // The start and stop dep infos for a segment are each given both that segment's
                // start and stop parameters. The start name is added to its list just before the
                // start dep info is built, and the stop name just before the stop dep info, so
                // list order follows segment order.
                OffsetStartFrequencyDepInfo OffsetStartFreqDepInfoBTS = new OffsetStartFrequencyDepInfo(DataDictionary, startFrequencyOffsetBTS, stopFrequencyOffsetBTS, offsetStartBts);
                DependencyResolver.Add(OffsetStartFreqDepInfoBTS);
                depInfoOffsetStopBTS.Add(offsetStopBts);
                OffsetStopFrequencyDepInfo OffsetStopFrequencyDepInfoBTS = new OffsetStopFrequencyDepInfo(DataDictionary, startFrequencyOffsetBTS, stopFrequencyOffsetBTS, offsetStopBts);
                DependencyResolver.Add(OffsetStopFrequencyDepInfoBTS);

                depInfoOffsetStartMS.Add(offsetStartMs);
                // The MS start and stop parameters are kept in locals because the MS sweep-type
                // dep info below reuses them.
                IFrequencyParameter startFrequencyOffsetMS = DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStartFrequencyMS")[i]; // segment i
                IFrequencyParameter stopFrequencyOffsetMS = DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetStopFrequencyMS")[i];   // segment i
                OffsetStartFrequencyDepInfo OffsetStartFreqDepInfoMS = new OffsetStartFrequencyDepInfo(DataDictionary, startFrequencyOffsetMS, stopFrequencyOffsetMS, offsetStartMs);
                DependencyResolver.Add(OffsetStartFreqDepInfoMS);
                depInfoOffsetStopMS.Add(offsetStopMs);
                OffsetStopFrequencyDepInfo OffsetStopFrequencyDepInfoMS = new OffsetStopFrequencyDepInfo(DataDictionary, startFrequencyOffsetMS, stopFrequencyOffsetMS, offsetStopMs);
                DependencyResolver.Add(OffsetStopFrequencyDepInfoMS);

                // The BTS sweep-type auto dep info is a plain instigator on the auto flag. The MS
                // side further down instead uses a copying instigator that also receives the BTS
                // flag.
                InstigationDepInfo OffsetSweepTypeAutoDepInfoBTS = new InstigationDepInfo(
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTypeAutoBTS")[i],
                    OffsetSweepTypeAutoListParamDepInfoSuperiorsBTS);
                DependencyResolver.Add(OffsetSweepTypeAutoDepInfoBTS);
                // The sweep-type superiors include "OffsetDetectorDepInfo" and
                // "SweepTypeRuleDepInfo" without modStr, so inner and outer offsets depend on the
                // same detector and rule dep infos. m_OffsetDetector and _SweepTypeRule are
                // likewise shared by every segment.
                OffsetSweepTypeDepInfo offsetSweepTypeBTS = new OffsetSweepTypeDepInfo(
                    DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetSweepTypeBTS")[i],
                    DataDictionary,
                    startFrequencyOffsetBTS,
                    stopFrequencyOffsetBTS,
                    DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetResolutionBWFilterTypeBTS")[i],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTypeAutoBTS")[i],
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTimeAutoBTS")[i],
                    _SweepTypeRule,
                    DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetSweepTimeLimitBTS")[i],
                    DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetEstimatedFftTimeBTS")[i],
                    new string[] {
                        offsetStartBts,
                        offsetStopBts,
                        OffsetRbwListParamDepInfoSuperiorsBTS[i],
                        modStr + "OffsetRbwFilterTypeDepInfo_BTS" + i,
                        "OffsetDetectorDepInfo",
                        OffsetSweepTypeAutoListParamDepInfoSuperiorsBTS,
                        "SweepTypeRuleDepInfo",
                        offsetSweepTimeLimitBTS,
                        offsetFftTimeLimitBTS,
                        OffsetSweepTimeAutoListParamDepInfoSuperiorsBTS[i]},
                    OffsetSweepTypeListParamDepInfoSuperiorsBTS);
                DependencyResolver.Add(offsetSweepTypeBTS);

                // The MS auto dep info receives both the MS and the BTS sweep-type auto flags,
                // plus IsRadioDeviceBtsOnly.
                InstigatorWithCopyDepInfo OffsetSweepTypeAutoDepInfoMS = new InstigatorWithCopyDepInfo(DataDictionary,
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTypeAutoMS")[i],
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTypeAutoBTS")[i],
                    OffsetSweepTypeAutoListParamDepInfoSuperiorsMS,
                    IsRadioDeviceBtsOnly);
                DependencyResolver.Add(OffsetSweepTypeAutoDepInfoMS);
                // Besides the MS parameters, the MS sweep-type dep info also receives the BTS
                // sweep type and BTS auto flag for the same segment. _copyMsToBts is passed only
                // when IsRadioDeviceBtsOnly is true; otherwise null is passed.
                OffsetSingleSubopSweepTypeDepInfo offsetSweepTypeMS = new OffsetSingleSubopSweepTypeDepInfo(
                    DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetSweepTypeMS")[i],
                    DataDictionary,
                    startFrequencyOffsetMS,
                    stopFrequencyOffsetMS,
                    DataDictionary.SafeGet<IFrequencyParameterArray>(modStr + "OffsetResolutionBWMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetResolutionBWFilterTypeMS")[i],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTypeAutoMS")[i],
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTimeAutoMS")[i],
                    _SweepTypeRule,
                    DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetSweepTimeLimitMS")[i],
                    DataDictionary.SafeGet<ITimeParameterArray>(modStr + "OffsetEstimatedFftTimeMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>(modStr + "OffsetSweepTypeBTS")[i],
                    DataDictionary.SafeGet<IBooleanParameterArray>(modStr + "OffsetSweepTypeAutoBTS")[i],
                    IsRadioDeviceBtsOnly ? _copyMsToBts : null,
                    new string[] {
                        offsetStartMs,
                        offsetStopMs,
                        OffsetRbwListParamDepInfoSuperiorsMS[i],
                        modStr + "OffsetRbwFilterTypeDepInfo_MS" + i,
                        "OffsetDetectorDepInfo",
                        OffsetSweepTypeAutoListParamDepInfoSuperiorsMS,
                        "SweepTypeRuleDepInfo",
                        offsetSweepTimeLimitMS,
                        offsetFftTimeLimitMS,
                        OffsetSweepTimeAutoListParamDepInfoSuperiorsMS[i]},
                    OffsetSweepTypeListParamDepInfoSuperiorsMS);
                DependencyResolver.Add(offsetSweepTypeMS);
            }

            // Each integrated instigator is registered under the unindexed form of a per-segment
            // name and gets the names collected in the loop; for example
            // "OffsetStartFreqDepInfo_BTS" groups "OffsetStartFreqDepInfo_BTS0" up to the last
            // segment. If NUM_OF_OFFSETS is zero, each gets an empty array.
            Instigator offsetStartbtsInstigator = new IntegratedParamArrayInstigatorDepInfo(depInfoOffsetStartBTS.ToArray(), modStr + "OffsetStartFreqDepInfo_BTS");
            DependencyResolver.Add(offsetStartbtsInstigator);

            Instigator offsetStartMsInstigator = new IntegratedParamArrayInstigatorDepInfo(depInfoOffsetStartMS.ToArray(), modStr + "OffsetStartFreqDepInfo_MS");
            DependencyResolver.Add(offsetStartMsInstigator);

            Instigator offsetStopbtsInstigator = new IntegratedParamArrayInstigatorDepInfo(depInfoOffsetStopBTS.ToArray(), modStr + "OffsetStopFrequencyDepInfo_BTS");
            DependencyResolver.Add(offsetStopbtsInstigator);

            Instigator offsetStopMsInstigator = new IntegratedParamArrayInstigatorDepInfo(depInfoOffsetStopMS.ToArray(), modStr + "OffsetStopFrequencyDepInfo_MS");
            DependencyResolver.Add(offsetStopMsInstigator);

            // The name registered here is the frequency-define dep-info name listed as a superior
            // by the outer filter-type dep infos. The SA-mode variant is chosen only for outer
            // offsets on a BTS-only radio device; inner offsets always get the plain array
            // instigator.
            if (isInner || !IsRadioDeviceBtsOnly)
            {
                DependencyResolver.Add(new ParamArrayInstigatorDepInfo(DataDictionary, modStr + "OffsetFreqDefineArray", modStr + "OffsetFreqDefineArrayDepInfo"));
            }
            else
            {
                DependencyResolver.Add(new SaModeOffsetFreqDefineArrayDepInfo(DataDictionary, modStr + "OffsetFreqDefineArray", modStr + "OffsetFreqDefineArrayDepInfo"));
            }

            // The cumulate-mask instigators use fixed names that already include "Inner". They are
            // added only on the inner call, so each is registered once even when the method also
            // runs for outer offsets.
            if (isInner)
            {
                Instigator innerCumulateMaskEnableDepInfo = new ParamArrayInstigatorDepInfo(DataDictionary, "InnerCumulateMaskEnable", "InnerCumulateMaskEnableDepInfo");
                DependencyResolver.Add(innerCumulateMaskEnableDepInfo);
                Instigator innerCumulateMaskStopFreqDepInfo = new ParamArrayInstigatorDepInfo(DataDictionary, "InnerCumulateMaskStopFreq", "InnerCumulateMaskStopFreqDepInfo");
                DependencyResolver.Add(innerCumulateMaskStopFreqDepInfo);
            }
        }
	}
}
