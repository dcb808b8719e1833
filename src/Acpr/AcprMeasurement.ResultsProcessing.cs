/*
 * Moves per-channel results from the ACP engine's results table into fixed-position arrays,
 * converts PSD units, counts active offsets and fills the results holder that carries carrier
 * summaries and the combined power array. The outer arrays use one layout throughout: six lower
 * offsets (F down to A) at indices 0–5, then one slot per carrier from index 6, then upper offsets
 * A to F right after the carriers. With n carriers that is 12 + n slots. When non-contiguous inner
 * offsets are available, they are kept in separate "ForInner" arrays, indexed through
 * InnerOffsetNameDictionary and appended after the outer results in the holder. The holder's power
 * array must be sized by InitializeAcpResultsHolder before CopyAvgAbsResultsToAcpResultsHolder
 * writes into it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using BriroDor.MAC;
using BriroDor.Types;
using System.Collections;
using BriroDor.Hooks;
using BriroDor.Instrument.Shared;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Adjacent Channel Power measurement
    /// </summary>
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        /// <summary>
        /// Converts the stored PSD results from dBm/Hz to dBm/MHz by adding 60 dB (10·log10 of
        /// 10^6) when the selected unit is dBm_MHz. The fields are changed in place, so each call
        /// adds 60 again; it should run once per result set. For example, -120 dBm/Hz becomes -60
        /// dBm/MHz.
        /// </summary>
        private void OnProcessResultsConvertPsdUnit()
        {
            if ((BriroDor.Types.PowerSpectralDensityUnit)m_psdUnit.Value == BriroDor.Types.PowerSpectralDensityUnit.dBm_MHz)
            {
                int offsetForConvert = 60;
                m_totalCarrierPsd += offsetForConvert;
                m_referenceCarrierPsd += offsetForConvert;
                for (int i = 0; i < m_absPsdResults.Length; i++)
                {
                    // Values at or below -900 are left as they are, so a placeholder such as -999
                    // is not shifted to -939 and still reads as "no result".
                    if (m_absPsdResults[i] > -900.0)
                    {
                        m_absPsdResults[i] += offsetForConvert;
                    }
                }
                // The inner PSD array may be null when no inner offsets were set up, so it is
                // shifted only when it exists.
                if (m_absPsdResultsForInner!=null)
                {
                    for (int i = 0; i < m_absPsdResultsForInner.Length; i++)
                    {
                        if (m_absPsdResultsForInner[i] > -900.0)
                        {
                            m_absPsdResultsForInner[i] += offsetForConvert;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list with exactly length entries, where every element of every inner list is
        /// -999. A null input becomes length new {0,0} pairs, and a short list is padded with
        /// pairs. A long list is cut with Take, which builds a new list and leaves the caller's
        /// list at its old size, so callers must use the return value. Otherwise the same list
        /// instance is changed and returned.
        /// </summary>
        private static IList<IList<int>> InitializeMatrixResult(IList<IList<int>> matrixResutlt, int length)
        {
            if (matrixResutlt == null)
            {
                // Select runs the lambda once per element, so each entry is its own List instance
                // and filling one later does not affect the others.
                var list = Enumerable.Repeat(0, length).Select<int, IList<int>>(a => new List<int>() { 0, 0 }).ToList();
                matrixResutlt = list;
            }
            while (matrixResutlt.Count < length)
            {
                matrixResutlt.Add(new List<int>() { 0, 0 });
            }
            if (matrixResutlt.Count > length)
            {
                // Example: with length 3 and a five-entry input, the first three entries are kept
                // in a new list and the last two are dropped.
                matrixResutlt = matrixResutlt.Take(length).ToList();
            }
            foreach (var result in matrixResutlt)
            {
                for (int index = 0; index < result.Count; ++index)
                {
                    // Every inner list is overwritten whatever its count, so inner lists that did
                    // not come from this method keep their own length but still end up all -999.
                    result[index] = -999;
                }
            }
            return matrixResutlt;
        }

        /// <summary>
        /// Records where each outer offset sits in the result arrays, using the same layout that
        /// GetOffsetResults writes. Lower F..A take 0..5, and upper A..F start after the n carrier
        /// slots. For n = 2, the carriers are at 6 and 7, AUpper is at 8 and FUpper at 13.
        /// </summary>
        private void CreateOuterResultIndexMap(int numberOfChannels)
        {
            OuterResultIndexMap[OuterResultIndex.OffsetFLower] = 0;
            OuterResultIndexMap[OuterResultIndex.OffsetELower] = 1;
            OuterResultIndexMap[OuterResultIndex.OffsetDLower] = 2;
            OuterResultIndexMap[OuterResultIndex.OffsetCLower] = 3;
            OuterResultIndexMap[OuterResultIndex.OffsetBLower] = 4;
            OuterResultIndexMap[OuterResultIndex.OffsetALower] = 5;
            OuterResultIndexMap[OuterResultIndex.OffsetAUpper] = 6 + numberOfChannels + 0;
            OuterResultIndexMap[OuterResultIndex.OffsetBUpper] = 6 + numberOfChannels + 1;
            OuterResultIndexMap[OuterResultIndex.OffsetCUpper] = 6 + numberOfChannels + 2;
            OuterResultIndexMap[OuterResultIndex.OffsetDUpper] = 6 + numberOfChannels + 3;
            OuterResultIndexMap[OuterResultIndex.OffsetEUpper] = 6 + numberOfChannels + 4;
            OuterResultIndexMap[OuterResultIndex.OffsetFUpper] = 6 + numberOfChannels + 5;
        }

        /// <summary>
        /// Counts enabled offset pairs. A pair counts once whether one side or both sides are
        /// measured, and only the first six state flags are read.
        /// </summary>
        private int GetActiveOffsetCount()
        {
            var numberOfActiveOffsetPairs = 0;
            numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopy[0] ? 1 : 0;
            numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopy[1] ? 1 : 0;
            numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopy[2] ? 1 : 0;
            numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopy[3] ? 1 : 0;
            numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopy[4] ? 1 : 0;
            numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopy[5] ? 1 : 0;

            return numberOfActiveOffsetPairs;
        }

        /// <summary>
        /// Returns zero without reading the inner state array when inner offsets are not available.
        /// Otherwise it counts enabled inner offsets.
        /// </summary>
        private int GetActiveInnerOffsetCount()
        {
            if (!AreInnerOffsetsAvailable())
            {
                return 0;
            }
            var numberOfActiveOffsetPairs = 0;
            // Each Offset enum value is used directly as an array index, so the enum values must
            // be valid indices into m_offsetFrequencyStateArrayCopyForInner.
            foreach (int item in System.Enum.GetValues(typeof(Offset)))
            {
                numberOfActiveOffsetPairs += m_offsetFrequencyStateArrayCopyForInner[item] ? 1 : 0;
            }
            return numberOfActiveOffsetPairs;
        }

        /// <summary>
        /// Inner offsets need both non-contiguous support and a result that actually contains inner
        /// offsets. Every inner-array path in this class is gated by this check.
        /// </summary>
        private bool AreInnerOffsetsAvailable()
        {
            return SupportNonContiguous && CheckIfResultHasInnerOffsets();
        }

        private int GetActiveOuterOffsetSideCount()
        {
            var offsetStates = m_offsetFrequencyStateArrayCopy;
            var offsetSides = m_offsetSideArrayCopy; 
            return GetActiveOffsetSideCount(offsetSides, offsetStates);
        }

        private int GetActiveInnerOffsetSideCount()
        {
            var offsetStates = m_offsetFrequencyStateArrayCopyForInner;
            var offsetSides = m_offsetSideArrayCopyForInner;
            return GetActiveOffsetSideCount(offsetSides, offsetStates);
        }

        /// <summary>
        /// Counts measured sides rather than pairs. An enabled offset adds 2 when its side
        /// selection is Both and 1 otherwise, and disabled offsets add nothing. For example, A on
        /// Both, B on one side and the rest off gives 3.
        /// </summary>
        private static int GetActiveOffsetSideCount(OffsetSideSelection[] offsetSides, bool[] offsetStates)
        {
            var numberOfActiveOffsetSides = 0;
            foreach (int item in System.Enum.GetValues(typeof(Offset)))
            {
                if (offsetStates[item])
                {
                    numberOfActiveOffsetSides += (offsetSides[item] == OffsetSideSelection.Both ? 2 : 1);
                }
            }
            return numberOfActiveOffsetSides;
        }

        /// <summary>
        /// Fills AllPowerResults with the averaged absolute outer results first and then the inner
        /// results directly after them. The target array must already be at least
        /// GetLengthOfAllResutls() long, which InitializeAcpResultsHolder guarantees.
        /// </summary>
        private void CopyAvgAbsResultsToAcpResultsHolder()
        {
            Array.Copy(m_averagedAbsResults, m_acpResultsHolder.AllPowerResults, m_averagedAbsResults.Length);
            if (AreInnerOffsetsAvailable())
            {
                // The inner block starts at the outer array's length, so with 14 outer values the
                // inner values go to index 14 onward.
                Array.Copy(m_averagedAbsResultsForInner, 0, m_acpResultsHolder.AllPowerResults, m_averagedAbsResults.Length, m_averagedAbsResultsForInner.Length);
            }
        }

        /// <summary>
        /// Allocates a new power array only when there is none or its length no longer matches.
        /// Otherwise the existing array is reused, and its old values stay until the copy
        /// overwrites them.
        /// </summary>
        private void InitializeAcpResultsHolder()
        {
            var lengthOfResults = GetLengthOfAllResutls();
            if (m_acpResultsHolder.AllPowerResults == null || m_acpResultsHolder.AllPowerResults.Length != lengthOfResults)
            {
                m_acpResultsHolder.AllPowerResults = new double[lengthOfResults];
            }
        }

        /// <summary>
        /// The combined length is the outer averaged result count, plus the inner count only when
        /// inner offsets are available. This keeps it consistent with the copy step.
        /// </summary>
        private int GetLengthOfAllResutls()
        {
            var lengthOfResults = m_averagedAbsResults.Length;
            if (AreInnerOffsetsAvailable())
                lengthOfResults += m_averagedAbsResultsForInner.Length;
            return lengthOfResults;
        }

        /// <summary>
        /// Copies each named offset result from the engine table into the outer arrays, at the
        /// index given by the fixed layout. It also copies into the inner arrays when the name is a
        /// known inner offset. A null table changes nothing, and names that match no case (such as
        /// carrier entries) are skipped by the switch. A name found in both the switch and
        /// InnerOffsetNameDictionary is written to both sets of arrays.
        /// </summary>
        private void GetOffsetResults(int numberOfChannels, System.Collections.ArrayList resultsTable)
        {
            if (resultsTable != null)
            {
                for (int i = 0; i < resultsTable.Count; i++)
                {
                    AcpChannelResults channelResult = (AcpChannelResults)(resultsTable[i]);
                    // Each result gets its own new list. When the engine gives no reference
                    // carrier indices, the stored value is a single -999 entry rather than null.
                    IList<int> currentResutlReferencedCarriers = new List<int> { -999 };
                    if (channelResult.ReferenceCarrierIndices!=null)
                    {
                        // Cast<int> unboxes each element of the non-generic collection into a
                        // fresh list.
                        currentResutlReferencedCarriers = channelResult.ReferenceCarrierIndices.Cast<int>().ToList();
                    }
                    // The cases map F..A Lower to indices 0..5, matching
                    // CreateOuterResultIndexMap.
                    switch (channelResult.Name)
                    {
                        case ("ChannelF_Lower"):
                            m_absPowerResults[0] = channelResult.AbsolutePower;
                            m_relPowerResults[0] = channelResult.RelativePower;
                            m_absPsdResults[0] = channelResult.AbsolutePsd;
                            m_relPsdResults[0] = channelResult.RelativePsd;
                            m_referencePowersInDbm[0] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[0] = channelResult.ReferencePsdInDbmPerHz;
                            // The per-MHz reference PSD is derived from the per-Hz value by adding
                            // 60 dB, the same shift OnProcessResultsConvertPsdUnit applies.
                            m_referencePsdsInDbmPerMHz[0] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[0] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelE_Lower"):
                            m_absPowerResults[1] = channelResult.AbsolutePower;
                            m_relPowerResults[1] = channelResult.RelativePower;
                            m_absPsdResults[1] = channelResult.AbsolutePsd;
                            m_relPsdResults[1] = channelResult.RelativePsd;
                            m_referencePowersInDbm[1] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[1] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[1] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[1] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelD_Lower"):
                            m_absPowerResults[2] = channelResult.AbsolutePower;
                            m_relPowerResults[2] = channelResult.RelativePower;
                            m_absPsdResults[2] = channelResult.AbsolutePsd;
                            m_relPsdResults[2] = channelResult.RelativePsd;
                            m_referencePowersInDbm[2] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[2] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[2] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[2] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelC_Lower"):
                            m_absPowerResults[3] = channelResult.AbsolutePower;
                            m_relPowerResults[3] = channelResult.RelativePower;
                            m_absPsdResults[3] = channelResult.AbsolutePsd;
                            m_relPsdResults[3] = channelResult.RelativePsd;
                            m_referencePowersInDbm[3] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[3] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[3] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[3] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelB_Lower"):
                            m_absPowerResults[4] = channelResult.AbsolutePower;
                            m_relPowerResults[4] = channelResult.RelativePower;
                            m_absPsdResults[4] = channelResult.AbsolutePsd;
                            m_relPsdResults[4] = channelResult.RelativePsd;
                            m_referencePowersInDbm[4] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[4] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[4] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[4] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelA_Lower"):
                            m_absPowerResults[5] = channelResult.AbsolutePower;
                            m_relPowerResults[5] = channelResult.RelativePower;
                            m_absPsdResults[5] = channelResult.AbsolutePsd;
                            m_relPsdResults[5] = channelResult.RelativePsd;
                            m_referencePowersInDbm[5] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[5] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[5] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[5] = currentResutlReferencedCarriers;
                            break;
                        // Upper offsets come after the carrier slots, so their index depends on
                        // numberOfChannels. With 3 carriers, ChannelA_Upper goes to 9 and
                        // ChannelF_Upper to 14.
                        case ("ChannelA_Upper"):
                            m_absPowerResults[6 + numberOfChannels] = channelResult.AbsolutePower;
                            m_relPowerResults[6 + numberOfChannels] = channelResult.RelativePower;
                            m_absPsdResults[6 + numberOfChannels] = channelResult.AbsolutePsd;
                            m_relPsdResults[6 + numberOfChannels] = channelResult.RelativePsd;
                            m_referencePowersInDbm[6 + numberOfChannels] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[6 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[6 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[6 + numberOfChannels] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelB_Upper"):
                            m_absPowerResults[7 + numberOfChannels] = channelResult.AbsolutePower;
                            m_relPowerResults[7 + numberOfChannels] = channelResult.RelativePower;
                            m_absPsdResults[7 + numberOfChannels] = channelResult.AbsolutePsd;
                            m_relPsdResults[7 + numberOfChannels] = channelResult.RelativePsd;
                            m_referencePowersInDbm[7 + numberOfChannels] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[7 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[7 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[7 + numberOfChannels] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelC_Upper"):
                            m_absPowerResults[8 + numberOfChannels] = channelResult.AbsolutePower;
                            m_relPowerResults[8 + numberOfChannels] = channelResult.RelativePower;
                            m_absPsdResults[8 + numberOfChannels] = channelResult.AbsolutePsd;
                            m_relPsdResults[8 + numberOfChannels] = channelResult.RelativePsd;
                            m_referencePowersInDbm[8 + numberOfChannels] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[8 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[8 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[8 + numberOfChannels] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelD_Upper"):
                            m_absPowerResults[9 + numberOfChannels] = channelResult.AbsolutePower;
                            m_relPowerResults[9 + numberOfChannels] = channelResult.RelativePower;
                            m_absPsdResults[9 + numberOfChannels] = channelResult.AbsolutePsd;
                            m_relPsdResults[9 + numberOfChannels] = channelResult.RelativePsd;
                            m_referencePowersInDbm[9 + numberOfChannels] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[9 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[9 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[9 + numberOfChannels] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelE_Upper"):
                            m_absPowerResults[10 + numberOfChannels] = channelResult.AbsolutePower;
                            m_relPowerResults[10 + numberOfChannels] = channelResult.RelativePower;
                            m_absPsdResults[10 + numberOfChannels] = channelResult.AbsolutePsd;
                            m_relPsdResults[10 + numberOfChannels] = channelResult.RelativePsd;
                            m_referencePowersInDbm[10 + numberOfChannels] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[10 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[10 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[10 + numberOfChannels] = currentResutlReferencedCarriers;
                            break;
                        case ("ChannelF_Upper"):
                            m_absPowerResults[11 + numberOfChannels] = channelResult.AbsolutePower;
                            m_relPowerResults[11 + numberOfChannels] = channelResult.RelativePower;
                            m_absPsdResults[11 + numberOfChannels] = channelResult.AbsolutePsd;
                            m_relPsdResults[11 + numberOfChannels] = channelResult.RelativePsd;
                            m_referencePowersInDbm[11 + numberOfChannels] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHz[11 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHz[11 + numberOfChannels] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResults[11 + numberOfChannels] = currentResutlReferencedCarriers;
                            break;
                    }
                    // Inner results are stored only when inner offsets are available, which leaves
                    // the inner arrays untouched in contiguous setups.
                    if (AreInnerOffsetsAvailable())
                    {
                        if (InnerOffsetNameDictionary.ContainsKey(channelResult.Name))
                        {
                            // The dictionary value is cast to int and used as the position in
                            // every ForInner array.
                            int index = (int)InnerOffsetNameDictionary[channelResult.Name];
                            m_absPowerResultsForInner[index] = channelResult.AbsolutePower;
                            m_relPowerResultsForInner[index] = channelResult.RelativePower;
                            m_absPsdResultsForInner[index] = channelResult.AbsolutePsd;
                            m_relPsdResultsForInner[index] = channelResult.RelativePsd;
                            m_referencePowersInDbmForInner[index] = channelResult.ReferencePowerInDbm;
                            m_referencePsdsInDbmPerHzForInner[index] = channelResult.ReferencePsdInDbmPerHz;
                            m_referencePsdsInDbmPerMHzForInner[index] = channelResult.ReferencePsdInDbmPerHz + 60;
                            ReferenceCarrierIndicesResultsForInner[index] = currentResutlReferencedCarriers;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Counts the entries in the engine's channel parameter table that are flagged as carriers.
        /// Offsets are not counted.
        /// </summary>
        protected int CalcNumberOfChannels()
        {
            int numberOfChannels = 0;
            foreach (AcpChannelParameters channelParams in m_acprEngine.ChannelParametersTable)
            {
                if (channelParams.IsCarrier)
                {
                    numberOfChannels++;
                }
            }
            return numberOfChannels;
        }

        /// <summary>
        /// Returns the size of the whole channel parameter table, so carriers and offsets are
        /// counted together.
        /// </summary>
        private int CalcNumberOfChannelsAndOffsets(int numberOfChannels)
        {
            int numberOfChannelsAndOffsets = m_acprEngine.ChannelParametersTable.Count;
            return numberOfChannelsAndOffsets;
        }

        /// <summary>
        /// Finds the center frequencies of the outermost carriers. The carrier spacings are summed
        /// into a block centered on CenterFrequency, and half of the edge spacing is then taken in
        /// from each end. Example: center 1000 MHz with spacings 5, 5, 5 MHz gives edges at 992.5
        /// and 1007.5, so the lower base is 995 and the upper base is 1005. numOfChannel must be at
        /// least 1 and no larger than the spacing array.
        /// </summary>
        protected virtual void OnProcessResultsCalcUpperAndLowerSideBaseFreq(int numOfChannel,
                                                                     double[] carrierSpacingArray,
                                                                     out double upperSideBaseFreq,
                                                                     out double lowerSideBaseFreq)
        {
            double temp = 0.0;
            for (int i = 0; i < numOfChannel; i++)
            {
                temp += carrierSpacingArray[i];
            }
            double lastOffsetPairFreq = m_acprEngine.CenterFrequency + temp / 2;
            double firstOffsetPairFreq = m_acprEngine.CenterFrequency - temp / 2;
            // The last carrier's spacing sets how far in from the upper edge the upper base lies.
            upperSideBaseFreq = lastOffsetPairFreq - carrierSpacingArray[numOfChannel - 1] / 2;
            lowerSideBaseFreq = firstOffsetPairFreq + carrierSpacingArray[0] / 2;
        }

        /// <summary>
        /// Builds one summary per carrier, with integration bandwidth, power, unit and filter text,
        /// and stores them with the total power, total width and reference PSD in the results
        /// holder. A carrier with power present reports averaged absolute power in dBm. Otherwise
        /// it reports relative power in dBc.
        /// </summary>
        protected virtual void OnProcessResultsSetCarrierResults(int numberOfChannel)
        {
            CarrierResultsHolder[] carrierResults = new CarrierResultsHolder[numberOfChannel];
            for (int j = 0; j < carrierResults.Length; j++)
            {
                carrierResults[j] = new CarrierResultsHolder();
                carrierResults[j].IntegBW = m_carrierMeasurementNoiseBandWidthArrayCopy[j];
                if (m_carrierPowerPresentArrayCopy[j])
                {
                    // Carrier j sits at j + 6 because the six lower offsets occupy indices 0–5.
                    carrierResults[j].ResultPower = m_averagedAbsResults[j + 6];
                    carrierResults[j].ResultUnit = "dBm";
                }
                else
                {
                    carrierResults[j].ResultPower = m_relPowerResults[j + 6];
                    carrierResults[j].ResultUnit = "dBc";
                }
                // The filter column shows "---" for FFT-based measurement. For other methods it
                // shows ON only when the carrier uses the RRC method.
                if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value != AclrEnum.MeasurementMethod.FFTBased)
                {
                    if ((CarrierMethod)CarrierMethodSelection[j].Value == CarrierMethod.RRC)
                    {
                        carrierResults[j].Filter = "ON";
                    }
                    else
                    {
                        carrierResults[j].Filter = "OFF";
                    }
                }
                else
                {
                    carrierResults[j].Filter = "---";
                }
            }
            m_acpResultsHolder.CarrierResults = carrierResults;
            m_acpResultsHolder.TotalCarrierPower = m_totalCarrierPower;
            // Only carriers with power present add their bandwidth to the total width. For
            // example, two carriers of 3.84 MHz with only the first present give 3.84 MHz.
            double totalWdith = 0.0;
            for (int j = 0; j < numberOfChannel; j++)
            {
                if (m_carrierPowerPresentArrayCopy[j])
                {
                    totalWdith += m_carrierMeasurementNoiseBandWidthArrayCopy[j];
                }
            }

            m_acpResultsHolder.TotalCarrierWidth = totalWdith;
            m_acpResultsHolder.PsdReference = m_referenceCarrierPsd;
        }

        /// <summary>
        /// Chooses the strongest carrier as the reference for the given device. It runs only when
        /// the mode-changed flag is set and the device's reference mode is on, and it clears the
        /// flags afterwards so the choice is not repeated on every result pass.
        /// </summary>
        protected virtual void OnProcessResultsSelectReferenceCarrier(RadioDevice deviceSelection, int numberOfChannel)
        {
            if (m_referenceCarrierModeChangedFlag.Value && m_referenceCarrierModeArray[(int)deviceSelection].Value)
            {
                // The search starts from _negative999, and the first carrier is the default, so if
                // no carrier power is above the start value, carrier 1 is chosen.
                double maxPower = _negative999;
                int loNumber = 0;

                // Locate output item with highest power.
                for (int j = 0; j < numberOfChannel; j++)
                {
                    // Stops the scan before it reads past arrays shorter than the 12 + n layout.
                    // With 3 carriers and 15 slots, j runs 0..2, since 2 + 12 = 14 is still below
                    // 15.
                    if (j + 12 >= m_absPowerResults.Length)
                        break;
                    // The comparison is strict, so on equal powers the lower-numbered carrier
                    // wins.
                    if (m_absPowerResults[6 + j] > maxPower)
                    {
                        maxPower = m_absPowerResults[6 + j];
                        loNumber = j;
                    }
                }

                // The stored reference carrier number is 1-based, so index 0 becomes carrier 1.
                m_referenceCarrierArray[(int)deviceSelection].Value = loNumber + 1;
                m_referenceCarrierModeArray[(int)deviceSelection].Value = true;
                // Clearing both change flags means a new automatic choice happens only after one
                // of them is set again.
                m_numOfCarriersChangedFlag.Value = false;
                m_referenceCarrierModeChangedFlag.Value = false;
            }
        }

        /// <summary>
        /// Copies carrier results into slots 6 + j by looking up entries named "Carrier0",
        /// "Carrier1" and so on. Only the first matching entry for each carrier is used, and a
        /// carrier with no matching entry keeps its previous values. Reference power and PSD arrays
        /// are not written here.
        /// </summary>
        protected virtual void ProcessCarrierResults(System.Collections.ArrayList resultsTable, int numberOfChannel)
        {
            if (resultsTable != null)
            {
                for (int j = 0; j < numberOfChannel; j++)
                {
                    for (int i = 0; i < resultsTable.Count; i++)
                    {
                        AcpChannelResults channelResult = (AcpChannelResults)(resultsTable[i]);
                        // Names must match exactly, so carrier numbering in the table starts at 0.
                        if (channelResult.Name == "Carrier" + j)
                        {
                            m_absPowerResults[6 + j] = channelResult.AbsolutePower;
                            m_relPowerResults[6 + j] = channelResult.RelativePower;
                            m_absPsdResults[6 + j] = channelResult.AbsolutePsd;
                            m_relPsdResults[6 + j] = channelResult.RelativePsd;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hooks with empty default bodies: here they do nothing, and derived measurements override
        /// them to add their own channel power and offset calculations.
        /// </summary>
        protected virtual void SpecialChPwrCalc() { }
        protected virtual void SpecialOffsetCalc() { }
    }
}
