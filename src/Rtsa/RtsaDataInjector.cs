/*
 * Overrides GPSA data-injection hooks so the trace range splits at RtsaCommon.GetPvtStartIndex
 * into a regular block and a PVT block, and sweep time and sweep points are read from different
 * dictionary keys on each side of that boundary. When a PVT window is active, the start and end
 * trace hooks narrow the range GPSA reads to the PVT block. The other hooks enforce RTSA rules for
 * view changes, spectrogram detection, span limits, spectrogram markers, trace 1 mode and
 * full-span frequencies. No fields are kept; every hook works only on the IDataDictionary passed
 * to it.
 */
using System;
using System.Collections;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Rtsa
{
    public class RtsaDataInjector : GpsaDataInjector
    {
        /// <summary>
        /// Trace indices below the PVT start index read "Sweep Time", and indices at or above it
        /// read "PvtSweepTime"; with a start index of 4, trace 3 gets the regular sweep time and
        /// trace 4 the PVT one.
        /// </summary>
        public override ITimeParameter GetSweepTime(IDataDictionary data, int traceIndex)
        {
            int pvtStart = RtsaCommon.GetPvtStartIndex();

            ITimeParameter st = null;
            if (traceIndex < pvtStart)
            {
                st = data.SafeGet<ITimeParameter>("Sweep Time");
            }
            else
            {
                st = data.SafeGet<ITimeParameter>("PvtSweepTime");
            }
            // Flags the case where the chosen key gave no time parameter.
            AssertUtil.DebugAssert("RtsaDataInjector", (object)st != null, "", "", null);
            return st;
        }

        /// <summary>
        /// Uses the same boundary as GetSweepTime, choosing between "Sweep Points" and "PvtPoints"
        /// for a zero-based trace index.
        /// </summary>
        public override IIntParameter GetSweepPoints(IDataDictionary data, int traceIndexZero)
        {
            int pvtStart = RtsaCommon.GetPvtStartIndex();
            IIntParameter ip = null;
            if (traceIndexZero < pvtStart)
            {
                ip = data.SafeGet<IIntParameter>("Sweep Points");
            }
            else
            {
                ip = data.SafeGet<IIntParameter>("PvtPoints");
            }
            AssertUtil.DebugAssert("RtsaDataInjector", (object)ip != null, "", "", null);

            return ip;
        }
        /// <summary>
        /// This hook should return the starting trace index (0-based).  This tells the GPSA
        /// which index to start pulling data out of.
        /// </summary>
        /// <returns>Zero-based starting index for traces</returns>
        public override int GetStartTraceIndex(IDataDictionary data)
        {
            int startIndex = 0;

            // Outside a PVT window the range starts at trace 0; inside one it starts at the first
            // PVT trace.
            if (RtsaCommon.IsPvtWindow(data))
                startIndex = RtsaCommon.GetPvtStartIndex();

            return startIndex;
        }

        /// <summary>
        /// Keeps the base end index unless a PVT window is active, in which case the end moves to
        /// the last PVT trace, so that with GetStartTraceIndex only PVT traces are read.
        /// </summary>
        public override int GetEndTraceIndex(IDataDictionary data)
        {
            int endIndex = base.GetEndTraceIndex(data);

            if (RtsaCommon.IsPvtWindow(data))
                endIndex = RtsaCommon.GetPvtEndIndex();

            return endIndex;
        }

        /// <summary>
        /// Compares the previous and new view types when the view type changes. Leaving a PVT view
        /// for Time with the marker table off, or for Spectrum with the peak table off, turns the
        /// swept measurement view off, puts the old view type back and reports a change. Leaving a
        /// histogram view the same way turns histogram on instead, keeps the new view type and
        /// reports no change.
        /// </summary>
        public override bool ViewTypeDepInfo_AdjustHook(IDataDictionary data)
        {
            bool changed = false;

            IEnumParameter et = data.SafeGet<IEnumParameter>("ViewType");
            GpsaViewType oldViewType = (GpsaViewType)et.PreviousValue;
            GpsaViewType newViewType = (GpsaViewType)et.Value;

            IBooleanParameter boolMarkerTable = data.SafeGet<IBooleanParameter>("MarkerTableState");
            IBooleanParameter boolPeakTable = data.SafeGet<IBooleanParameter>("PeakTableOn");

            // Both branches below act only when the new view's table is off; with the table on,
            // nothing is touched and false is returned.
            if ((newViewType == GpsaViewType.Time && boolMarkerTable.Value == false) ||
                (newViewType == GpsaViewType.Spectrum && boolPeakTable.Value == false))
            {
                if (RtsaCommon.IsPvtView(oldViewType))
                {
                    IBooleanParameter boolSweptMeas = data.SafeGet<IBooleanParameter>("SweptMeasViewOn");
                    boolSweptMeas.Value = false;
                    // Reverting to the old view type is the only path that returns true.
                    et.Value = oldViewType;

                    changed = true;
                }
                else if (RtsaCommon.IsHistogramView(oldViewType))
                {
                    IBooleanParameter boolSweptMeas = data.SafeGet<IBooleanParameter>("SweptMeasViewOn");
                    boolSweptMeas.Value = false;
                    IBooleanParameter boolHisto = data.SafeGet<IBooleanParameter>("HistogramOn");
                    // This branch does not restore the view type and leaves changed false.
                    boolHisto.Value = true;
                }                
            }

            return changed;
        }

        /// <summary>
        /// Returns true for Spectrogram, the three Rtf views and DensityFluxView, and false for
        /// every other view type.
        /// </summary>
        public override bool SpectrogramViewDepInfo_AdjustHook(IDataDictionary data)
        {
            IEnumParameter et = data.SafeGet<IEnumParameter>("ViewType");
            GpsaViewType newViewType = (GpsaViewType)et.Value;

            switch(newViewType)
            {
                case GpsaViewType.Spectrogram:
                case GpsaViewType.RtfColor:
                case GpsaViewType.RtfMono:
                case GpsaViewType.RtfPersist:
                    return true; 
            }

            return newViewType == GpsaViewType.DensityFluxView;
        }

        /// <summary>
        /// Builds the maximum allowed span and then applies caps. With the density result on, the
        /// start value is "SpanMaxCurrent"; otherwise it is the platform "RtsaSpanMax". A
        /// PVT-related result caps it at "MaxTimeDomainIFBW", and a wideband digital bus caps it at
        /// "RtsaMaxStepWhileStreaming". Example: a start of 100e6 with a PVT cap of 40e6 gives
        /// 40e6, and a streaming limit of 25e6 then gives 25e6.
        /// </summary>
        public override void SpanDepInfo_AdjustHook(IDataDictionary data)
        {
            double curMax;
            Hashtable pd = data.SafeGet<Hashtable>("PlatformDatabase");
            double pvtMaxSpan = pd.SafeGet<double>("MaxTimeDomainIFBW");
            if (RtsaCommon.IsDensityResultOn(data))
            {
                // Without "SpanMaxCurrent" the hook exits before any cap is applied, so the span
                // maximum keeps its earlier value.
                if (!data.Contains("SpanMaxCurrent")) { return; }

                curMax = (double)data["SpanMaxCurrent"];
            }
            else
            {
                curMax = (double)pd["RtsaSpanMax"];
            }
            
            IFrequencyParameter span = data.SafeGet<IFrequencyParameter>("Span");
            if (RtsaCommon.IsPvtRelatedResultOn(data))
            {
                curMax = (curMax > pvtMaxSpan) ? pvtMaxSpan : curMax;
            }

            bool digitalBusWideband = data.SafeGetValue<bool>("Digital Bus Wideband");

            if (digitalBusWideband)
            {
                curMax = System.Math.Min(curMax, (double)pd["RtsaMaxStepWhileStreaming"]);
            }

            // Span.MaxValue is written only when the computed maximum differs from the current
            // one.
            if(span.MaxValue != curMax)
            {
                span.MaxValue = curMax;
            }
        }

        /// <summary>
        /// SelectedMarker is one-based, so marker 1 reads element 0 of MarkerTraceNum. A marker on
        /// any trace inside the PVT range, both ends included, never gets spectrogram markers.
        /// Otherwise a null display name gives false, "PvtDisplay" gives false, and any other
        /// display defers to the base.
        /// </summary>
        public override bool DoSpectrogramMarkers(IDataDictionary data, string displayName)
        {
            bool doSmkrs = false;

            IIntParameter selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            int zeroBasedIndex = selectedMarker.Value - 1;
            IIntParameterArray traceNums = data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            int traceNum = traceNums[zeroBasedIndex].Value;

            int st = RtsaCommon.GetPvtStartIndex();
            int en = RtsaCommon.GetPvtEndIndex();

            if (traceNum >= st && traceNum <= en)
            {
                return false;
            }

            if (displayName != null)
            {
                // Because the comparison comes first, the base is never asked about "PvtDisplay".
                doSmkrs = (displayName != "PvtDisplay") && 
                          base.DoSpectrogramMarkers(data, displayName);
            }

            return doSmkrs;
        }

        public override bool IsEnhancedDisplayAlwaysAvailable()
        {
            return true;
        }

        /// <summary>
        /// Trace 1 is limited to clear-write while the spectrogram result state is on or a PVT view
        /// is active; in all other cases it is not.
        /// </summary>
        public override bool IsTrace1ClearwriteOnly(IDataDictionary data)
        {
            bool clearwriteOnly = false;

            IBooleanParameter boolSpectrogram = data.SafeGet<IBooleanParameter>("SpectrogramResultState");
            bool isSpectrogram = boolSpectrogram.Value;

            if (isSpectrogram || RtsaCommon.IsPvtView(data))
            {
                clearwriteOnly = true;
            }

            return clearwriteOnly;
        }

        /// <summary>
        /// The minimum span comes straight from the platform database entry "RtsaSpanMin".
        /// </summary>
        public override double GetMinSpan(IDataDictionary data)
        {
            Hashtable pd = data.SafeGet<Hashtable>("PlatformDatabase");
            return (double)pd["RtsaSpanMin"];
        }

        /// <summary>
        /// Returns the current span raised to at least the minimum span, without writing it back.
        /// Example: a span of 0 with a minimum of 10 returns 10, while a span of 50 returns 50.
        /// </summary>
        public override double CheckZeroSpanAllowed(IDataDictionary data)
        {
            double minSpan = GetMinSpan(data);

            IFrequencyParameter span = data.SafeGet<IFrequencyParameter>("Span");
            double curSpan = span.Value;
            if (curSpan < minSpan)
            {
                curSpan = minSpan;
            }
            return curSpan;
        }

        /// <summary>
        /// Centres the Span default on the current centre frequency, floors both edges, and shifts
        /// the window back inside the frequency limits. Example: centre 1000 and default span 500
        /// give 750 to 1250. If the start minimum is 800, the edges become 800 to 1300 and the
        /// centre becomes 1050.
        /// </summary>
        public override void FullSpanFreqPrep(IDataDictionary data)
        {
            IFrequencyParameter cf = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter lof = data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter hif = data.SafeGet<IFrequencyParameter>("Stop Frequency");
            IFrequencyParameter s = data.SafeGet<IFrequencyParameter>("Span");

            double ds = s.DefaultValue;
            // dcf holds the lower edge and dhif the upper edge.
            double dcf = System.Math.Floor(cf.Value - ds / 2);
            double dhif = System.Math.Floor(cf.Value + ds / 2);

            // Only one edge is corrected: the lower-limit check runs first, and the upper limit is
            // checked only when the lower edge is within range.
            if (dcf < lof.MinValue)
            {
                dcf = lof.MinValue;
                dhif = dcf + ds;
            }
            else if (dhif > hif.MaxValue)
            {
                dhif = hif.MaxValue;
                dcf = dhif - ds;
            }

            // The centre is recomputed from the final edges so that it stays their midpoint after
            // flooring or shifting.
            cf.Value = (dhif + dcf) / 2;
            lof.Value = dcf;
            hif.Value = dhif;
        }
    }
}
