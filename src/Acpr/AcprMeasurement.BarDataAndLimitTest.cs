/*
 * Builds the bar display data for the adjacent channel power view, resets every result to -999
 * when a measurement becomes invalid, computes offset limit lines, runs per-offset pass/fail tests
 * and serves SCPI fetch data. GetBarDataCollection fills one Hashtable keyed by bar index:
 * upper-side offsets first, then carriers through GetBarDataCollectionForCarriers, then lower-side
 * offsets and, when available, inner offsets. Bar readouts index into result arrays that
 * OnMeasInvalidProcessResults allocates with 12 plus the carrier count entries, so bar indices and
 * array sizes must stay in step. Outer and inner limit lines and limit tests read their own
 * parameter arrays and share private helpers. UpdateMeasReadFetchData returns a single -999 until
 * OnMeasInvalidProcessResults sets m_isScpiResultReady.
 */
using System.Linq;

namespace BriroDor.Measurements.Acpr
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.BackusDsp;
    using BriroDor.GpsaTypes;
    using BriroDor.Instrument.Shared;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.Measurements;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using Keysight.SA.InstConfInterfaces;
    using Math = System.Math;

    /// <summary>
    /// Adjacent channel power measurement.
    /// </summary>
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        /// <summary>
        /// Get Bar DataCollection
        /// </summary>
        /// <param name="numberOfChannel"></param>
        /// <param name="barDataCollection"></param>
        protected virtual void GetBarDataCollection(int numberOfChannel, Hashtable barDataCollection)
        {
            // Decides every offset bar's readout: total-power-reference mode shows averaged
            // relative power in dBc, and any other mode shows relative PSD in dB.
            bool isTPRef = ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef);

            double totalCarrierWidth = 0;
            totalCarrierWidth = CalcTotalCarrierWidth();

            // Both boundaries come from the total carrier width; the lower boundary is where
            // GetBarDataCollectionForCarriers starts laying out carrier bars.
            double upperSideBoundaryFrequency = CalcUpperSideBoundaryFrequency(totalCarrierWidth);
            double lowerSideBoundaryFrequency = CalcLowerSideBoundaryFrequency(totalCarrierWidth);

            double upperSideBaseFrequency = CalcUpperSideBaseFrequency(upperSideBoundaryFrequency);
            double lowerSideBaseFrequency = CalcLowerSideBaseFrequency(lowerSideBoundaryFrequency);

            // Carriers are added first and take keys 6 to 6 + numberOfChannel - 1. Hashtable.Add
            // throws ArgumentException on a duplicate key, so the offset keys below must not
            // overlap this range.
            GetBarDataCollectionForCarriers(numberOfChannel, lowerSideBoundaryFrequency, barDataCollection);

            // Upper Side Calculation
            ResultBarDataHolder upperOffset9MHzAbs = new ResultBarDataHolder();
            // Upper-side bars use OffsetSideSelection.Neg and run from Offset.F at key 0 down to
            // Offset.A at key 5; each bar's readout array index equals its key.
            upperOffset9MHzAbs.Index = 0;
            upperOffset9MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.F, OffsetSideSelection.Neg);
            upperOffset9MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.F].Value;
            // Every outer offset bar uses a margin of 17 except Offset.A, which uses 12; carrier
            // bars use 7.
            upperOffset9MHzAbs.MarginPercent = 17;
            upperOffset9MHzAbs.LimitEnable = m_limitTest.Value;
            // Falls back to 1000.0 when no results holder exists yet for this offset.
            upperOffset9MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.F, OffsetSideSelection.Neg);
            upperOffset9MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[0] : m_relPsdResults[0];
            upperOffset9MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            // A disabled offset still gets its key and readout; only Visible is false, so the key
            // layout does not depend on which offsets are on.
            upperOffset9MHzAbs.Visible = IsOffsetEnable(Offset.F, OffsetSideSelection.Neg);
            barDataCollection.Add(upperOffset9MHzAbs.Index, upperOffset9MHzAbs);

            ResultBarDataHolder upperOffset8MHzAbs = new ResultBarDataHolder();
            upperOffset8MHzAbs.Index = 1;
            upperOffset8MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.E, OffsetSideSelection.Neg);
            upperOffset8MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.E].Value;
            upperOffset8MHzAbs.MarginPercent = 17;
            upperOffset8MHzAbs.LimitEnable = m_limitTest.Value;
            upperOffset8MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.E, OffsetSideSelection.Neg);
            upperOffset8MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[1] : m_relPsdResults[1];
            upperOffset8MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            upperOffset8MHzAbs.Visible = IsOffsetEnable(Offset.E, OffsetSideSelection.Neg);
            barDataCollection.Add(upperOffset8MHzAbs.Index, upperOffset8MHzAbs);

            ResultBarDataHolder upperOffset7MHzAbs = new ResultBarDataHolder();
            upperOffset7MHzAbs.Index = 2;
            upperOffset7MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.D, OffsetSideSelection.Neg);
            upperOffset7MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.D].Value;
            upperOffset7MHzAbs.MarginPercent = 17;
            upperOffset7MHzAbs.LimitEnable = m_limitTest.Value;
            upperOffset7MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.D, OffsetSideSelection.Neg);
            upperOffset7MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[2] : m_relPsdResults[2];
            upperOffset7MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            upperOffset7MHzAbs.Visible = IsOffsetEnable(Offset.D, OffsetSideSelection.Neg);
            barDataCollection.Add(upperOffset7MHzAbs.Index, upperOffset7MHzAbs);

            ResultBarDataHolder upperOffset5MHzAbs = new ResultBarDataHolder();
            upperOffset5MHzAbs.Index = 3;
            upperOffset5MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.C, OffsetSideSelection.Neg);
            upperOffset5MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.C].Value;
            upperOffset5MHzAbs.MarginPercent = 17;
            upperOffset5MHzAbs.LimitEnable = m_limitTest.Value;
            upperOffset5MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.C, OffsetSideSelection.Neg);
            upperOffset5MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[3] : m_relPsdResults[3];
            upperOffset5MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            upperOffset5MHzAbs.Visible = IsOffsetEnable(Offset.C, OffsetSideSelection.Neg);
            barDataCollection.Add(upperOffset5MHzAbs.Index, upperOffset5MHzAbs);

            ResultBarDataHolder upperOffset4MHzAbs = new ResultBarDataHolder();
            upperOffset4MHzAbs.Index = 4;
            upperOffset4MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.B, OffsetSideSelection.Neg);
            upperOffset4MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.B].Value;
            upperOffset4MHzAbs.MarginPercent = 17;
            upperOffset4MHzAbs.LimitEnable = m_limitTest.Value;
            upperOffset4MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.B, OffsetSideSelection.Neg);
            upperOffset4MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[4] : m_relPsdResults[4];
            upperOffset4MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            upperOffset4MHzAbs.Visible = IsOffsetEnable(Offset.B, OffsetSideSelection.Neg);
            barDataCollection.Add(upperOffset4MHzAbs.Index, upperOffset4MHzAbs);

            ResultBarDataHolder upperOffset2MHzAbs = new ResultBarDataHolder();
            upperOffset2MHzAbs.Index = 5;
            upperOffset2MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.A, OffsetSideSelection.Neg);
            upperOffset2MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.A].Value;
            // Offset.A is the only outer offset with the smaller 12 percent margin, on both sides.
            upperOffset2MHzAbs.MarginPercent = 12;
            upperOffset2MHzAbs.LimitEnable = m_limitTest.Value;
            upperOffset2MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.A, OffsetSideSelection.Neg);
            upperOffset2MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[5] : m_relPsdResults[5];
            upperOffset2MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            upperOffset2MHzAbs.Visible = IsOffsetEnable(Offset.A, OffsetSideSelection.Neg);
            barDataCollection.Add(upperOffset2MHzAbs.Index, upperOffset2MHzAbs);

            // Lower Side Calculation

            ResultBarDataHolder lowerOffset2MHzAbs = new ResultBarDataHolder();
            // Lower-side keys start right after the carriers at 6 + numberOfChannel and use
            // OffsetSideSelection.Pos, from Offset.A outward. With 2 carriers they are 8 to 13.
            // The last one, 11 + numberOfChannel, is the final slot of the 12 + numberOfChannel
            // result arrays.
            lowerOffset2MHzAbs.Index = 6 + numberOfChannel;
            lowerOffset2MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.A, OffsetSideSelection.Pos);
            lowerOffset2MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.A].Value;
            lowerOffset2MHzAbs.MarginPercent = 12;
            lowerOffset2MHzAbs.LimitEnable = m_limitTest.Value;
            lowerOffset2MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.A, OffsetSideSelection.Pos);
            lowerOffset2MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[6 + numberOfChannel] : m_relPsdResults[6 + numberOfChannel];
            lowerOffset2MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            lowerOffset2MHzAbs.Visible = IsOffsetEnable(Offset.A, OffsetSideSelection.Pos);
            barDataCollection.Add(lowerOffset2MHzAbs.Index, lowerOffset2MHzAbs);

            ResultBarDataHolder lowerOffset4MHzAbs = new ResultBarDataHolder();
            lowerOffset4MHzAbs.Index = 7 + numberOfChannel;
            lowerOffset4MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.B, OffsetSideSelection.Pos);
            lowerOffset4MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.B].Value;
            lowerOffset4MHzAbs.MarginPercent = 17;
            lowerOffset4MHzAbs.LimitEnable = m_limitTest.Value;
            lowerOffset4MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.B, OffsetSideSelection.Pos);
            lowerOffset4MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[7 + numberOfChannel] : m_relPsdResults[7 + numberOfChannel];
            lowerOffset4MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            lowerOffset4MHzAbs.Visible = IsOffsetEnable(Offset.B, OffsetSideSelection.Pos);
            barDataCollection.Add(lowerOffset4MHzAbs.Index, lowerOffset4MHzAbs);

            ResultBarDataHolder lowerOffset5MHzAbs = new ResultBarDataHolder();
            lowerOffset5MHzAbs.Index = 8 + numberOfChannel;
            lowerOffset5MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.C, OffsetSideSelection.Pos);
            lowerOffset5MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.C].Value;
            lowerOffset5MHzAbs.MarginPercent = 17;
            lowerOffset5MHzAbs.LimitEnable = m_limitTest.Value;
            lowerOffset5MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.C, OffsetSideSelection.Pos);
            lowerOffset5MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[8 + numberOfChannel] : m_relPsdResults[8 + numberOfChannel];
            lowerOffset5MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            lowerOffset5MHzAbs.Visible = IsOffsetEnable(Offset.C, OffsetSideSelection.Pos);
            barDataCollection.Add(lowerOffset5MHzAbs.Index, lowerOffset5MHzAbs);

            ResultBarDataHolder lowerOffset7MHzAbs = new ResultBarDataHolder();
            lowerOffset7MHzAbs.Index = 9 + numberOfChannel;
            lowerOffset7MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.D, OffsetSideSelection.Pos);
            lowerOffset7MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.D].Value;
            lowerOffset7MHzAbs.MarginPercent = 17;
            lowerOffset7MHzAbs.LimitEnable = m_limitTest.Value;
            lowerOffset7MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.D, OffsetSideSelection.Pos);
            lowerOffset7MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[9 + numberOfChannel] : m_relPsdResults[9 + numberOfChannel];
            lowerOffset7MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            lowerOffset7MHzAbs.Visible = IsOffsetEnable(Offset.D, OffsetSideSelection.Pos);
            barDataCollection.Add(lowerOffset7MHzAbs.Index, lowerOffset7MHzAbs);

            ResultBarDataHolder lowerOffset8MHzAbs = new ResultBarDataHolder();
            lowerOffset8MHzAbs.Index = 10 + numberOfChannel;
            lowerOffset8MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.E, OffsetSideSelection.Pos);
            lowerOffset8MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.E].Value;
            lowerOffset8MHzAbs.MarginPercent = 17;
            lowerOffset8MHzAbs.LimitEnable = m_limitTest.Value;
            lowerOffset8MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.E, OffsetSideSelection.Pos);
            lowerOffset8MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[10 + numberOfChannel] : m_relPsdResults[10 + numberOfChannel];
            lowerOffset8MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            lowerOffset8MHzAbs.Visible = IsOffsetEnable(Offset.E, OffsetSideSelection.Pos);
            barDataCollection.Add(lowerOffset8MHzAbs.Index, lowerOffset8MHzAbs);

            ResultBarDataHolder lowerOffset9MHzAbs = new ResultBarDataHolder();
            lowerOffset9MHzAbs.Index = 11 + numberOfChannel;
            lowerOffset9MHzAbs.xPosition = CalculateOffsetCenterFrequency(Offset.F, OffsetSideSelection.Pos);
            lowerOffset9MHzAbs.IntegBw = OffsetIntegrationBandWidth[(int)Offset.F].Value;
            lowerOffset9MHzAbs.MarginPercent = 17;
            lowerOffset9MHzAbs.LimitEnable = m_limitTest.Value;
            lowerOffset9MHzAbs.LimitValue = this.CalculateOuterLimitValueInDbm(Offset.F, OffsetSideSelection.Pos);
            lowerOffset9MHzAbs.ReadoutValue = isTPRef ? m_averagedRelResults[11 + numberOfChannel] : m_relPsdResults[11 + numberOfChannel];
            lowerOffset9MHzAbs.ReadoutUnit = isTPRef ? "dBc" : "dB";
            lowerOffset9MHzAbs.Visible = IsOffsetEnable(Offset.F, OffsetSideSelection.Pos);
            barDataCollection.Add(lowerOffset9MHzAbs.Index, lowerOffset9MHzAbs);

            if (AreInnerOffsetsAvailable())
            {
                // Inner keys start right after the last lower-side key. With 2 carriers the first
                // inner key is 14, so the enum value 3 gets key 17.
                var indexOffset = 11 + numberOfChannel + 1;

                // Enum.GetValues returns every defined InnerResultIndex value. The two maps turn
                // each value into its offset and side, and the numeric value indexes the fixed
                // 12-entry inner result arrays.
                foreach (InnerResultIndex innerOffsetIndex in Enum.GetValues(typeof(InnerResultIndex)))
                {
                    var index = (int)innerOffsetIndex;
                    var offsetSide = InnerResultIndexOffsetSideMap[innerOffsetIndex];
                    var offset = InnerResultIndexOffsetMap[innerOffsetIndex];
                    // Same fields as an outer bar, but built from the inner bandwidth array, the
                    // inner limit helper and the inner enable check. The center frequency call
                    // passes 0 as its third argument.
                    ResultBarDataHolder innerOffset1Abs = new ResultBarDataHolder
                    {
                        Index = indexOffset + index,
                        xPosition = CalculateInnerOffsetCenterFrequency(offset, offsetSide, 0),
                        IntegBw = InnerOffsetIntegrationBandWidth[(int)offset].Value,
                        MarginPercent = 17,
                        LimitEnable = m_limitTest.Value,
                        LimitValue = CalculateInnerLimitValueInDbm(offset, offsetSide),
                        ReadoutValue = isTPRef ? m_averagedRelResultsForInner[index] : m_relPsdResultsForInner[index],
                        ReadoutUnit = isTPRef ? "dBc" : "dB",
                        Visible = IsInnerOffsetEnable(offset, offsetSide)
                    };
                    // Keys are unique only while every inner enum value maps to a distinct number;
                    // a repeated value would make Add throw.
                    barDataCollection.Add(innerOffset1Abs.Index, innerOffset1Abs);
                }
            }
        }

        /// <summary>
        /// Check if any results has offsets that are not a multiple of carrier spacing
        /// </summary>
        /// <returns></returns>
        protected bool CheckIfResultHasInnerOffsets()
        {
            // The inner result count is inferred by subtraction. For example, 14 engine results
            // minus 2 carriers minus 6 active outer sides leaves 6, so the method returns true.
            var numberOfOffsetSides = GetActiveOuterOffsetSideCount();
            var numberOfChannels = CalcNumberOfChannels();

            // The engine table is taken to hold carrier, outer-offset and inner-offset results
            // together; zero or a negative remainder means there are no inner results.
            var acpResultsCount = m_acprEngine.ChannelResultsTable.Count;

            // Number of inner offsets = total results - total carriers - total outer offsets
            var innerOffsetResultsCount = acpResultsCount - numberOfChannels - numberOfOffsetSides;

            // Must have at least 1 non empty result
            return innerOffsetResultsCount > 0;
        }

        /// <summary>
        /// Hashtable each carrier to barDataCollection
        /// </summary>
        /// <param name="numberOfChannel"></param>
        /// <param name="lowerSideBoundaryFrequency"></param>
        /// <param name="barDataCollection"></param>
        protected virtual void GetBarDataCollectionForCarriers(int numberOfChannel, double lowerSideBoundaryFrequency, Hashtable barDataCollection)
        {
            // Each carrier bar is centered in its own spacing slot, and the slots are laid end to
            // end from the lower boundary.
            for (int i = 0; i < numberOfChannel; i++)
            {
                double carrierStartFrequency = lowerSideBoundaryFrequency;
                // Adds the spacings of all earlier carriers. For example, with a boundary at 100
                // MHz and spacings of 5 MHz each, carrier 1 starts at 105 MHz.
                for (int j = 0; j < i; j++)
                {
                    carrierStartFrequency = carrierStartFrequency + CarrierSpacing[j].Value;
                }

                ResultBarDataHolder channelPwr = new ResultBarDataHolder();
                channelPwr.Index = i + 6;
                // Center is the slot start plus half this carrier's own spacing, so carrier 0 in
                // that example sits at 102.5 MHz and carrier 1 at 107.5 MHz.
                channelPwr.xPosition = carrierStartFrequency + CarrierSpacing[i].Value / 2;
                // The bar width is the carrier's measurement noise bandwidth, not its spacing, so
                // bars can be narrower than their slots.
                channelPwr.IntegBw = CarrierMeasurementNoiseBandwidth[i].Value;
                channelPwr.MarginPercent = 7;
                // Carrier bars are never limit tested; the limit value of 0 is only filled in.
                channelPwr.LimitEnable = false;
                channelPwr.LimitValue = 0;
                channelPwr.Visible = true;
                // Carriers marked No show absolute values; any other setting shows values relative
                // to the reference. Results for carrier i sit at array index i + 6, after the six
                // upper-side offsets.
                if ((YesNoType)CarrierPwrPresent[i].Value == YesNoType.No)
                {
                    if ((int)m_measurementType.Value == (int)MeasurementType.TPRef)
                    {
                        channelPwr.ReadoutValue = m_averagedAbsResults[i + 6];
                        channelPwr.ReadoutUnit = "dBm";
                    }
                    else
                    {
                        channelPwr.ReadoutValue = m_absPsdResults[i + 6];
                        // Only DbmInHz gives dBm/Hz; every other PSD unit value is labeled
                        // dBm/MHz.
                        if ((PowerSpectralDensityUnit)m_psdUnit.Value == PowerSpectralDensityUnit.DbmInHz)
                        {
                            channelPwr.ReadoutUnit = "dBm/Hz";
                        }
                        else
                        {
                            channelPwr.ReadoutUnit = "dBm/MHz";
                        }
                    }
                }
                else
                {
                    if ((int)m_measurementType.Value == (int)MeasurementType.TPRef)
                    {
                        // TPRef reads the live relative-power array here, not the averaged array
                        // that the offset bars use.
                        channelPwr.ReadoutValue = m_relPowerResults[i + 6];
                        channelPwr.ReadoutUnit = "dBc";
                    }
                    else
                    {
                        channelPwr.ReadoutValue = m_relPsdResults[i + 6];
                        channelPwr.ReadoutUnit = "dB";
                    }
                }

                barDataCollection.Add(channelPwr.Index, channelPwr);
            }
        }

        /// <summary>
        /// on measurement run
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
            // Every reset below runs under DisplaySyncRoot, so code that takes the same lock never
            // sees a partly reset result set.
            lock (DisplaySyncRoot)
            {
                // The selected device indexes every per-device parameter array below, including
                // the carrier count.
                RadioDevice dLock = DeviceSelectionValue;
                int numberOfChannels = m_numberOfCarriers[(int)dLock].Value;
                // Totals and references go to -999 first, so the holder updates further down copy
                // the not-completed marker.
                this.m_totalCarrierPower = _negative999;
                this.m_referencePower = _negative999;
                this.m_totalCarrierPsd = _negative999;
                this.m_referenceCarrierPsd = _negative999;

                IBooleanParameterArray arr = this.DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
                // The stored power and PSD references are reset only when the reference mode flag
                // for this device is true.
                if (arr[(int)dLock].Value == true)
                {
                    IAmplitudeParameterArray pArr = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
                    // PreventResolve is raised just for the duration of each write and lowered
                    // right after, so each reference dependency sees the flag set only during the
                    // reset.
                    PowerReferenceDepInfo.PreventResolve = true;
                    pArr[(int)dLock].Value = -999;
                    PowerReferenceDepInfo.PreventResolve = false;

                    IDoubleParameterArray psdArr = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
                    PsdReferenceDepInfo.PreventResolve = true;
                    psdArr[(int)dLock].Value = -999;
                    PsdReferenceDepInfo.PreventResolve = false;
                }

                // Twelve offset slots plus one per carrier; GetBarDataCollection indexes these
                // arrays up to 11 + numberOfChannel.
                int numberOfResults = 12 + numberOfChannels;

                m_absPowerResults = new double[numberOfResults];
                m_relPowerResults = new double[numberOfResults];

                m_absPsdResults = new double[numberOfResults];
                m_relPsdResults = new double[numberOfResults];

                // Fresh arrays are created on every call, so readers holding the previous arrays
                // keep the old values.
                for (int i = 0; i < numberOfResults; i++)
                {
                    m_absPowerResults[i] = _negative999;
                    m_relPowerResults[i] = _negative999;

                    m_absPsdResults[i] = _negative999;
                    m_relPsdResults[i] = _negative999;
                }

                // Only do the following for non contiguous
                if (SupportNonContiguous)
                {
                    // Initialize Results and Reference (ref results) for Inner Offsets
                    m_absPowerResultsForInner = new double[12];
                    // The inner arrays have a fixed 12 entries regardless of carrier count,
                    // matching the inner bar loop that indexes them by InnerResultIndex.
                    m_relPowerResultsForInner = new double[12];

                    m_absPsdResultsForInner = new double[12];
                    m_relPsdResultsForInner = new double[12];

                    m_referencePowersInDbmForInner = new double[12];
                    m_referencePsdsInDbmPerHzForInner = new double[12];
                    m_referencePsdsInDbmPerMHzForInner = new double[12];

                    // Fills each listed array with -999, the same not-completed marker used for
                    // the outer results.
                    this.InitializeArrays(_negative999, m_absPowerResultsForInner, m_relPowerResultsForInner, m_absPsdResultsForInner, m_relPsdResultsForInner);
                    this.InitializeArrays(_negative999, m_referencePowersInDbmForInner, m_referencePsdsInDbmPerHzForInner,
                                          m_referencePsdsInDbmPerMHzForInner);

                    // The matrix is sized from the outer result count, not from the 12 inner
                    // slots.
                    ReferenceCarrierIndicesResultsForInner = InitializeMatrixResult(ReferenceCarrierIndicesResultsForInner, numberOfResults);
                }

                // The sweep point count is used only for trace segments that are still empty.
                int points = DataDictionary.SafeGet<IIntParameter>("Sweep Points").Value;

                for (int i = 0; i < m_traceArraySegment.Length; i++)
                {
                    // Only empty segments are resized; a segment that already holds points keeps
                    // its length, even if Sweep Points has changed.
                    if (m_traceArraySegment[i].Length < 1)
                    {
                        m_traceArraySegment[i].Resize(points);
                        TraceResults[i].NumberOfPoints = points;
                        TraceResults[i].ValidNumberOfPoints = points;
                    }

                    // Every trace point is set to -999 and the filled segment is published to the
                    // result trace parameter.
                    ListValueUtil.Fill(m_traceArraySegment[i], (float)-999d);
                    m_resultTraceArray[i].Value = ListValueUtil.GetSAListValue(m_traceArraySegment[i]);
                }

                // These are array reference assignments, so the averaged and live arrays share
                // storage until a later step replaces one of them.
                m_averagedAbsResults = m_absPowerResults;
                m_averagedRelResults = m_relPowerResults;

                // Only written for non contiguous SCPI measurements
                if (SupportNonContiguous)
                {
                    m_averagedAbsResultsForInner = m_absPowerResultsForInner;
                    m_averagedRelResultsForInner = m_relPowerResultsForInner;
                }

                double tempTotalCarrierBandwidth = CalcTotalCarrierWidth();

                // Existing bars keep their positions and limits; only their readouts are cleared.
                if (BarDataResult.BarDataCollection != null)
                {
                    foreach (var item in BarDataResult.BarDataCollection.Values)
                    {
                        var barDataItem = (ResultBarDataHolder)item;
                        barDataItem.ReadoutValue = _negative999;
                    }
                }

                // Indicate measurement not completed
                ListValueUtil.Fill(m_acpResultsHolder.AllPowerResults, _negative999);

                // Carrier and offset holders may not exist yet, so each list is reset only when it
                // is non-null.
                if (m_acpResultsHolder.CarrierResults != null)
                {
                    foreach (var item in m_acpResultsHolder.CarrierResults)
                    {
                        item.ResultPower = _negative999;
                    }
                }

                // Setting Offset Results to -999
                if (m_acpResultsHolder.OffsetResults != null)
                {
                    foreach (var item in m_acpResultsHolder.OffsetResults)
                    {
                        item.LowerRelPsdInDB = _negative999;
                        item.LowerDBc = _negative999;
                        item.LowerDBm = _negative999;
                        item.LowerAbsPsd = _negative999;
                        item.UpperRelPsdInDB = _negative999;
                        item.UpperDBc = _negative999;
                        item.UpperDBm = _negative999;
                        item.UpperAbsPsd = _negative999;
                    }
                }
                    
                // Copies the -999 set at the start of the lock.
                m_acpResultsHolder.TotalCarrierPower = m_totalCarrierPower;

                // Calculates TotalCarrierWidth - next function uses this for limit calculations
                double totalCarrierWidthInHz = 0;

                // Only carriers marked No contribute their noise bandwidth. For example, three
                // carriers of 3.84 MHz with the second marked Yes give 7.68 MHz.
                for (int i = 0; i < m_numberOfCarriers[(int)dLock].Value; i++)
                {
                    if ((YesNoType)CarrierPwrPresent[i].Value == YesNoType.No)
                    {
                        totalCarrierWidthInHz += CarrierMeasurementNoiseBandwidth[i].Value;
                    }
                }

                m_acpResultsHolder.TotalCarrierWidth = totalCarrierWidthInHz;

                this.m_acpResultsHolder.PsdReference = m_referenceCarrierPsd;

                // The cast with as gives null when the entry is missing or is a different type,
                // and the reset is then skipped.
                IBooleanParameter calculateClimitsFail = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
                if (calculateClimitsFail != null)
                {
                    calculateClimitsFail.Value = false;
                }

                // The overall limit result starts as passing for the new run.
                m_limitTestResult.Value = true;

                // Marks the holder and SCPI data as ready even though they hold only -999 values.
                // After this, UpdateMeasReadFetchData takes its switch path instead of returning
                // the single -999.
                m_acpResultsHolder.IsDataReady = true;
                m_isScpiResultReady = true;

                // Clears the dirty marker at the end of the reset.
                _dirtyMarker.Value = false;
            }

            // The base class runs after the lock is released, so it does not run under
            // DisplaySyncRoot from this method.
            base.OnMeasInvalidProcessResults();
        }

        /// <summary>
        /// Calculates the OuterLimit value.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="offsetSideInput">The offset side.</param>
        /// <returns>The outer limit</returns>
        protected double CalculateOuterLimitValueInDbm(Offset offset, OffsetSideSelection offsetSideInput)
        {
            // The offset enum value indexes every outer limit parameter array, so those arrays
            // need an entry for each Offset used.
            var offsetIndex = (int)offset;
            double absLimitInDbm = OffsetAbsLimit[offsetIndex].Value;
            double offsetIntegrationBandWidth = OffsetIntegrationBandWidth[offsetIndex].Value;
            double carRelativeLimit = CarRelativeLimit[offsetIndex].Value;
            double offsetPsdRelLim = OffsetPsdRelLimArray[offsetIndex].Value;
            FailCondition failCondition = (FailCondition)OffsetFailCondition[offsetIndex].Value;
            // Takes the first holder whose Offset matches; the 1000.0 fallback below keeps the bar
            // drawable before any results exist.
            IOffsetResultsHolder thisOffsetResultsHolder = AcpResults.OffsetResults.FirstOrDefault(h => h.Offset == offset);

            if (thisOffsetResultsHolder == null)
            {
                //If null, it hasn't been initialized. Return default value of 1000.
                return 1000.0;
            }

            // Get the right result side from offsetSideInput
            var offsetSide = offsetSideInput == OffsetSideSelection.Neg
                                 ? OffsetAbsAndRelResultExtractor.ResultSide.Lower
                                 : OffsetAbsAndRelResultExtractor.ResultSide.Upper;

            // For outer offsets Neg maps to the Lower result side and Pos to Upper.
            return DoCalculateLimitValueInDbm(absLimitInDbm, failCondition, offsetPsdRelLim, carRelativeLimit, offsetIntegrationBandWidth, thisOffsetResultsHolder, offsetSide);
        }

        /// <summary>
        /// Calculates the inner limit value.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="offsetSideInput">The offset side.</param>
        /// <returns>The inner limit</returns>
        protected double CalculateInnerLimitValueInDbm(Offset offset, OffsetSideSelection offsetSideInput)
        {
            // Same steps as the outer version, but it reads the inner parameter arrays and
            // InnerOffsetResults.
            int offsetIndex = (int)offset;
            double absLimitInDbm = InnerOffsetAbsLimit[offsetIndex].Value;
            double offsetIntegrationBandWidth = InnerOffsetIntegrationBandWidth[offsetIndex].Value;
            double carRelativeLimit = InnerCarRelativeLimit[offsetIndex].Value;
            double offsetPsdRelLim = InnerOffsetPsdRelLimArray[offsetIndex].Value;
            FailCondition failCondition = InnerOffsetFailCondition[offsetIndex].Value;
            // FailCondition is read without a cast here because the inner array already holds
            // FailCondition values.
            IOffsetResultsHolder thisOffsetResultsHolder = AcpResults.InnerOffsetResults.FirstOrDefault(h => h.Offset == offset);

            if (thisOffsetResultsHolder == null)
            {
                //If null, it hasn't been initialized. Return default value of 1000.
                return 1000.0;
            }

            // Get the right result side from offsetSideInput
            var offsetSide = offsetSideInput == OffsetSideSelection.Neg
                                 ? OffsetAbsAndRelResultExtractor.ResultSide.Upper
                                 : OffsetAbsAndRelResultExtractor.ResultSide.Lower;

            // For inner offsets the side mapping is reversed: Neg reads the Upper result and Pos
            // reads the Lower result.
            return DoCalculateLimitValueInDbm(absLimitInDbm, failCondition, offsetPsdRelLim, carRelativeLimit, offsetIntegrationBandWidth, thisOffsetResultsHolder, offsetSide);
        }

        /// <summary>
        /// Calculates the limit value in dBm
        /// </summary>
        /// <param name="absLimitInDbm">The abs limit in dBm.</param>
        /// <param name="failCondition">The fail condition.</param>
        /// <param name="offsetPsdRelLim">The offset PSD rel lim.</param>
        /// <param name="carRelativeLimit">The car relative limit.</param>
        /// <param name="offsetIntegrationBandWidth">Width of the offset integration band.</param>
        /// <param name="thisOffsetResultsHolder">The this offset results holder.</param>
        /// <param name="offsetSide">The offset side.</param>
        /// <returns></returns>
        private double DoCalculateLimitValueInDbm(double absLimitInDbm, FailCondition failCondition, double offsetPsdRelLim, double carRelativeLimit,
                                                   double offsetIntegrationBandWidth, IOffsetResultsHolder thisOffsetResultsHolder,
                                                   OffsetAbsAndRelResultExtractor.ResultSide offsetSide)
        {
            // Only PSDRef counts as PSD; every other measurement type uses the reference result as
            // band power.
            var isPsd = (MeasurementType)m_measurementType.Value == MeasurementType.PSDRef;

            PowerSpectralDensityUnit psdUnit = (PowerSpectralDensityUnit)m_psdUnit.Value;

            var extractor =
                new OffsetAbsAndRelResultExtractor
                    {
                        PsdUnit = psdUnit,
                        IsPsd = isPsd,
                        OffsetResultsHolder = thisOffsetResultsHolder,
                        OffsetSide = offsetSide
                    };

            // The extractor picks the reference from the given holder and side, in the chosen PSD
            // unit when isPsd is true.
            double referenceValue = extractor.GetReferenceResult();

            double adjustedReferenceValue;
            // A PSD reference becomes band power by adding 10·log10 of the integration bandwidth.
            // For example, -70 dBm/Hz over 3.84 MHz gives about -70 + 65.84 = -4.16 dBm. A
            // bandwidth of 0 makes Math.Log10 return negative infinity.
            if (isPsd)
            {
                // Account for Band power to PSD conversion if reference result is actually PSD.
                var adjReferenceVal = referenceValue + 10 * Math.Log10((double)offsetIntegrationBandWidth);

                // A per-MHz density already includes 60 dB of the bandwidth factor (10·log10 of
                // 1e6), so it is subtracted. For example, -10 dBm/MHz + 65.84 - 60 gives the same
                // -4.16 dBm.
                if (psdUnit == PowerSpectralDensityUnit.DbmInMHz)
                {
                    // Adjust for Unit
                    adjReferenceVal = adjReferenceVal - 60.0;
                }
                adjustedReferenceValue = adjReferenceVal;
            }
            else
            {
                adjustedReferenceValue = referenceValue;
            }                               

            double limit = 0;
            // TPRef adds the carrier-relative limit and PSDRef adds the PSD-relative limit; any
            // other type leaves the relative part at 0.
            switch ((MeasurementType)m_measurementType.Value)
            {
                case MeasurementType.TPRef:
                    limit = carRelativeLimit;
                    break;

                case MeasurementType.PSDRef:
                    limit = offsetPsdRelLim;
                    break;
            }

            double limitValue = adjustedReferenceValue + limit;
            // The relative limit line and the absolute limit are combined by AcprUtil according to
            // the fail condition.
            double calculatedLimitValue = AcprUtil.CalcLimitValue(absLimitInDbm, limitValue, failCondition);
            return calculatedLimitValue;
        }

        /// <summary>
        /// Checks against the Outer AcpLimits and updates LimitTest for each one if triggered
        /// </summary>
        /// <param name="offset">Which offset to test</param>
        /// <param name="offsetResults">Result holder for offset</param>
        /// <param name="upperLowerSelection">Which side of offset to use for results</param>
        /// <returns>Pass/fail limit result </returns>
        protected bool DoLimitTestOuter(Offset offset, IOffsetResultsHolder offsetResults, UpperLowerSelection upperLowerSelection)
        {            
            // Collects the outer limits for this offset and hands them to the shared DoLimitTest.
            int o = (int)offset;
            double absPowerLimitInDbm = OffsetAbsLimit[o].Value;
            double relPowerLimitInDb = CarRelativeLimit[o].Value;
            double relPsdLimitInDb = OffsetPsdRelLimArray[o].Value;
            FailCondition failCondition = (FailCondition)OffsetFailCondition[o].Value;

            // The parameter order differs from the local declaration order: relative limits come
            // first and the absolute limit comes last.
            return DoLimitTest(offsetResults, upperLowerSelection, relPowerLimitInDb, relPsdLimitInDb, failCondition, absPowerLimitInDbm);
        }

        /// <summary>
        /// Checks against the Inner AcpLimits and updates LimitTest for each one if triggered
        /// </summary>
        /// <param name="offset">Which offset to test</param>
        /// <param name="offsetResults">Result holder for offset</param>
        /// <param name="upperLowerSelection">Which side of offset to use for results</param>
        /// <returns>Pass/fail limit result </returns>
        protected bool DoLimitTestInner(Offset offset, IOffsetResultsHolder offsetResults, UpperLowerSelection upperLowerSelection)
        {
            int off = (int)offset;
            double absPowerLimitInDbm = InnerOffsetAbsLimit[off].Value;
            double relPowerLimitInDb = InnerCarRelativeLimit[off].Value;
            double relPsdLimitInDb = InnerOffsetPsdRelLimArray[off].Value;
            // Unlike the outer version, this reads the inner limit arrays and needs no cast on the
            // fail condition.
            FailCondition failCondition = InnerOffsetFailCondition[off].Value;

            return DoLimitTest(offsetResults, upperLowerSelection, relPowerLimitInDb, relPsdLimitInDb, failCondition, absPowerLimitInDbm);
        }

        /// <summary>
        /// Do the limit test.
        /// </summary>
        /// <param name="offsetResults"></param>
        /// <param name="upperLowerSelection"></param>
        /// <param name="relPowerLimitInDb"></param>
        /// <param name="relPsdLimitInDb"></param>
        /// <param name="failCondition"></param>
        /// <param name="absPowerLimitInDbm"></param>
        /// <returns></returns>
        private bool DoLimitTest(IOffsetResultsHolder offsetResults, UpperLowerSelection upperLowerSelection, double relPowerLimitInDb, double relPsdLimitInDb, FailCondition failCondition, double absPowerLimitInDbm)
        {
            // The side enum selects which extractor subclass reads the holder.
            OffsetResultExtractor extractor = CreateOffsetResultExtractor(upperLowerSelection);
            extractor.OffsetResultsHolder = offsetResults;

            // A missing result counts as a pass, so offsets without data never fail the test.
            if (!extractor.ResultAvailable)
            {
                return true;
            }

            // The evaluator is told whether total-power mode is active; any other measurement type
            // is passed as false.
            var isTotalPowerMeasurement = (MeasurementType)m_measurementType.Value == MeasurementType.TPRef;

            // Measured absolute power, relative power and relative PSD are paired with the
            // matching limits, and the evaluator's CheckIfTestPass gives the verdict.
            var limitEvaluator = new AcpLimitEvaluator
            {
                AbsPowerInDbm = extractor.AbsPowerDbm,
                RelPowerInDb = extractor.RelPowerDb,
                RelPsdInDb = extractor.RelPsdInbB,

                AbsPowerLimitInDbm = absPowerLimitInDbm,
                RelPowerLimitInDb = relPowerLimitInDb,
                RelPsdLimitInDb = relPsdLimitInDb,

                FailCondition = failCondition,
                IsTotalPower = isTotalPowerMeasurement
            };
            return limitEvaluator.CheckIfTestPass();
        }

        /// <summary>
        /// Lower gives the lower-side extractor; every other value gives the upper-side extractor.
        /// </summary>
        private static OffsetResultExtractor CreateOffsetResultExtractor(UpperLowerSelection offsetSide)
        {
            OffsetResultExtractor extractor = null;
            if (offsetSide == UpperLowerSelection.Lower)
            {
                extractor = new LowerOffsetResultExtractor();
            }
            else
            {
                extractor = new UpperOffsetResultExtractor();
            }
            return extractor;
        }

        /// <summary>
        /// Handeling for UpdateMeasReadFetchData
        /// </summary>
        /// <param name="index">Where it was called from</param>
        /// <returns>The UpdateMeasReadFetchData corresponding to index count</returns>
        internal ListValue UpdateMeasReadFetchData(int index)
        {
            // Before the first invalidation reset, callers get a one-element -999 list instead of
            // real results.
            if (!this.m_isScpiResultReady)
            {
                return new ListValue(new double[] { -999d });
            }

            // Results 1 to 3 and 7 to 10 are wrapped in a new ListValue here, while results 4 to 6
            // are returned as their methods build them.
            switch (index)
            {
                case 1:
                    return new ListValue(ScpiResult1());
                case 2:
                    return new ListValue(ScpiResult2());
                case 3:
                    return new ListValue(ScpiResult3());
                case 4:
                    return ScpiResult4();
                case 5:
                    return ScpiResult5();
                case 6:
                    return ScpiResult6();
                case 7:
                    return new ListValue(ScpiResult7());
                case 8:
                    return new ListValue(ScpiResult8());
                case 9:
                    return new ListValue(ScpiResult9());
                case 10:
                    return new ListValue(ScpiResult10());
                // Any index outside 1 to 10 returns null, so callers must handle a null result.
                default:
                    return null;
            }
        }
    }
}
