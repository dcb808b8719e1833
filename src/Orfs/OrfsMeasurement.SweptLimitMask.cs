/*
 * Builds the swept limit-mask trace for the Orfs measurement and supplies the per-offset relative
 * and absolute limits that the mask builders call back into. GenerateSweptLimitMask turns the
 * reference-carrier frequencies into sweep-point indices around the trace centre, then fills the
 * trace through OrfsUtil builders using the m_GetRelLimitDel/m_GetAbsLimitDel delegates.
 * GetRelLimit and GetAbsLimit read the two entries of the array from GetTestLimit, which picks the
 * measured power by radio device. The intermodulation helper converts the same carrier table to
 * absolute frequencies to find third-order products near the carrier block, returned as distances
 * from its edges.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.Types;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    public partial class OrfsMeasurement : MeasurementBase
    {
        #region Other methods  

        // Get the Im3rd Order Offset Frequency List for less than 1.8MHz case
        void GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(GsmCarrFreqAllocation carrFreqAllocation, NonContiguousRegion nonContiguousRegion, Keysight.SA.Data.IFrequencyParameterArray carrierCenterFreqArray,
            Keysight.SA.Data.IEnumParameterArray carrierPwrPresentArray, int numOfCarriers, int refCarrier, double centerFreq, List<double> lowerList, List<double> upperList)
        {
            // On this early return the caller's lower and upper lists are left as they were; they
            // are cleared only once the inputs pass this check.
            if (carrierCenterFreqArray == null || carrierPwrPresentArray == null || m_interMod3rdOrderFreqList == null || numOfCarriers < 2)
                return;

            lowerList.Clear();
            upperList.Clear();

            List<double> unOccupiedcarrierCenterFreqList = new List<double>();

            for (int i = 0; i < numOfCarriers; i++)
            {
                if ((YesNoType)carrierPwrPresentArray[i].Value == YesNoType.No)
                {
                    // Carrier frequencies are stored relative to one another, so subtracting the
                    // 1-based reference carrier's entry and adding centerFreq gives an absolute
                    // frequency; e.g. entries -600e3, 0, 600e3 with refCarrier 2 and centerFreq
                    // 1e9 give 0.9994e9, 1e9 and 1.0006e9.
                    double freq = (carrierCenterFreqArray)[i].Value - (carrierCenterFreqArray)[refCarrier - 1].Value + centerFreq;
                    unOccupiedcarrierCenterFreqList.Add(freq);
                }

            }
            double CellFreqUpperBound, CellFreqLowerBound;
            double referenceCarrierCenterFrequency;

            // For a non-contiguous allocation in the Up region, the "upper bound" is the top
            // carrier of the lower block (breakpoint - 1) and the "lower bound" is the bottom
            // carrier of the upper block (breakpoint), so the two bounds enclose the gap with
            // CellFreqUpperBound below CellFreqLowerBound.
            if (carrFreqAllocation == GsmCarrFreqAllocation.NonContinous && nonContiguousRegion == NonContiguousRegion.Up)
            {
                CellFreqUpperBound = (carrierCenterFreqArray)[this.m_carrFreqAllocBreakPoint.Value - 1].Value - (carrierCenterFreqArray)[refCarrier - 1].Value + centerFreq;
                CellFreqLowerBound = (carrierCenterFreqArray)[this.m_carrFreqAllocBreakPoint.Value].Value - (carrierCenterFreqArray)[refCarrier - 1].Value + centerFreq;
            }
            else
            {
                CellFreqUpperBound = (carrierCenterFreqArray)[numOfCarriers - 1].Value - (carrierCenterFreqArray)[refCarrier - 1].Value + centerFreq;
                CellFreqLowerBound = (carrierCenterFreqArray)[0].Value - (carrierCenterFreqArray)[refCarrier - 1].Value + centerFreq;
            }

            // Search window reaches CLOSE_FAR_BOUNDARY plus one 200 kHz channel beyond the
            // outermost carriers on each side.
            referenceCarrierCenterFrequency = CellFreqUpperBound + CLOSE_FAR_BOUNDARY + 200e3;
            double referenceCarrierCenterFrequency2 = CellFreqLowerBound - CLOSE_FAR_BOUNDARY - 200e3;

            List<double> tmpm_interMod3rdOrderFreqList = new List<double>();

            // In the Up region only products falling inside the inter-block gap are kept;
            // otherwise products anywhere in the widened window around the whole block are kept.
            if (carrFreqAllocation == GsmCarrFreqAllocation.NonContinous && nonContiguousRegion == NonContiguousRegion.Up)
            {
                for (int i = 0; i < this.m_interMod3rdOrderFreqList.Length; i++)
                {
                    if (this.m_interMod3rdOrderFreqList[i] >= CellFreqUpperBound && this.m_interMod3rdOrderFreqList[i] <= CellFreqLowerBound)
                    {
                        tmpm_interMod3rdOrderFreqList.Add(this.m_interMod3rdOrderFreqList[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.m_interMod3rdOrderFreqList.Length; i++)
                {
                    if (this.m_interMod3rdOrderFreqList[i] >= referenceCarrierCenterFrequency2 && this.m_interMod3rdOrderFreqList[i] <= referenceCarrierCenterFrequency)
                    {
                        tmpm_interMod3rdOrderFreqList.Add(this.m_interMod3rdOrderFreqList[i]);
                    }
                }
            }

            for (int i = 0; i < tmpm_interMod3rdOrderFreqList.Count; i++)
            {
                double tmpFreq = tmpm_interMod3rdOrderFreqList[i];
                // Each kept product becomes a positive distance from the nearest block edge: below
                // the lowest carrier it goes to lowerList as CellFreqLowerBound - f, above the
                // highest to upperList as f - CellFreqUpperBound. With the example bounds, a
                // product at 1.001e9 inside the window gives 400e3 in upperList. Products exactly
                // on an edge are dropped.
                if (tmpFreq >= referenceCarrierCenterFrequency2 && tmpFreq < CellFreqLowerBound)
                {
                    double tmpDelta = CellFreqLowerBound - tmpFreq;
                    lowerList.Add(tmpDelta);
                }
                else if (tmpFreq > CellFreqUpperBound && tmpFreq <= referenceCarrierCenterFrequency)
                {
                    double tmpDelta = tmpFreq - CellFreqUpperBound;
                    upperList.Add(tmpDelta);
                }
            }
        }

        /// <summary>
        /// Copies targetFreq into the new list once if it matches any original entry by exact
        /// double equality, so a computed frequency that differs by rounding is not added.
        /// </summary>
        private static void SetOffsetFreqList(double targetFreq, Collection<double> offsetFreqNewList, double[] offsetFreqOriginalList)
        {
            foreach (double value in offsetFreqOriginalList)
            {
                if ((targetFreq == value) && (!offsetFreqNewList.Contains(targetFreq)))
                {
                    offsetFreqNewList.Add(targetFreq);
                }
            }
        }

        private double GetRelLimit(LimitTableMeasType measType, double offset)
        {
            return GetTestLimit(measType, offset)[0]; // [0] = relLimit, [1] = absLimitForNB
        }

        private double[] GetTestLimit(LimitTableMeasType measType, double offset)
        {
            // A BTS is judged against its measured transmit power; any other device uses the power
            // tied to its power control level.
            double measPower = 0.0;
            if (m_radioDevice.Value == RadioDevice.BTS)
            {
                measPower = m_transmitPowerResult.Value;
            }
            else
            {
                measPower = m_txPowerForPcl.Value;
            }
            return GetTestLimit(m_measMode, (GsmRadioBand)m_radioBand.Value, m_radioDevice.Value, (GsmBtsType)m_btsType.Value, measType, m_numOfCarriers.Value, (GsmBtsClass)m_btsClass.Value, measPower, offset);
        }

        private void GenerateSweptLimitMask(ArraySegmentEx<double> limitMaskTrace, double span, int sweepPoints, bool isExceptionAppliedForMc, bool isExceptionAppliedForSc)
        {
            // Modulation tables are the default; ModSpectrumSwitching swaps in the transient
            // tables. The multi-carrier mask uses its own frequency table and the local
            // offset-element pairs below, for both modulation and switching.
            LimitTableMeasType limitTableMeasType = LimitTableMeasType.Modulation;
            double[] offsetFreqTable = m_modSweptFrequencyTable;
            double[,] offsetElements = m_ModOffsetElements;
            double[] offsetFreqTableForMCBTS = m_modSweptFrequencyTableForMCBTS;
            double[,] m_modOffsetElementForMCBTSElements = { { 0e3, 1 }, { 400e3, -1 }, { 600e3, 1 }, { 1200e3, 1 } };

            if ((MeasType)m_measType.Value == MeasType.ModSpectrumSwitching)
            {
                limitTableMeasType = LimitTableMeasType.Transient;
                offsetFreqTable = m_transSweptFrequencyTable;
                offsetElements = m_TransOffsetElements;
            }

            double relPowerLimit = m_sweptReferencePower.Value;     // for Step BW and offset (Pxx probe freq)
            double stepFreq = 0.0;

            int startPoint = 0;
            int endPoint = 0;
            int midPoint = 0;
            int middlePoint = 0;
            
            //calculate frequency step
            stepFreq = (span) / (sweepPoints - 1);

            bool bIsMultiCarrierBTS = GsmDefs.IsMultiCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);

            if (bIsMultiCarrierBTS && (GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContinous && (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.Up)
            {
                // Carrier offsets are mapped to point indices relative to the centre point
                // sweepPoints / 2. Floor(x + 0.5) rounds halves up and Ceiling(x - 0.5) rounds
                // them down: with step 10e3 and 1001 points, an offset of 605e3 gives startPoint
                // 561 and an offset of 595e3 gives endPoint 559. In the Up region the two points
                // lie at the gap edges.
                startPoint = sweepPoints / 2 + (int)Math.Floor(m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value / stepFreq + 0.5);
                endPoint = sweepPoints / 2 + (int)Math.Ceiling(m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value / stepFreq - 0.5);
            }
            else
                if (GsmDefs.IsSingleCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value))
                {
                    startPoint = sweepPoints / 2 + (int)Math.Floor(m_refCarrierFreqArray[0].Value / stepFreq + 0.5);
                    endPoint = sweepPoints / 2 + (int)Math.Ceiling(m_refCarrierFreqArray[0].Value / stepFreq - 0.5);
                }
                else
                {
                    // startPoint comes from the last carrier entry and endPoint from the first, so
                    // the right half is built outward from startPoint and the left half from
                    // endPoint.
                    startPoint = sweepPoints / 2 + (int)Math.Floor(m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value / stepFreq + 0.5);
                    endPoint = sweepPoints / 2 + (int)Math.Ceiling(m_refCarrierFreqArray[0].Value / stepFreq - 0.5);
                }

            midPoint = sweepPoints / 2;

            // Multi-carrier BTS modulation and switching masks are built here and the method
            // returns; any other case, including a multi-carrier BTS with another measurement
            // type, falls through to the mirrored single-carrier build below.
            if (bIsMultiCarrierBTS)
            {
                if ((MeasType)m_measType.Value == MeasType.Modulation || (MeasType)m_measType.Value == MeasType.ModSpectrumSwitching)
                {
                    double[] offsetFreqTableForMC = offsetFreqTableForMCBTS;
                    double[,] offsetElementsForMC = m_modOffsetElementForMCBTSElements;
                    double relPowerLimit1, relPowerLimit2;
                    if ((GsmCarrFreqAllocation)this.m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContinous && (NonContiguousRegion)this.m_nonContiguousRegion.Value == NonContiguousRegion.Up)
                    {
                        // Non-contiguous Up masks receive both carrier-edge points, swapped
                        // between the right and left builders, so each half can also cover the gap
                        // between the blocks.
                        OrfsUtil.GenerateRightHalfOfSweptLimitMaskForNonCont(limitMaskTrace, limitTableMeasType, sweepPoints, relPowerLimit, stepFreq,
                            startPoint, endPoint, offsetFreqTableForMC, offsetElementsForMC, this.m_GetRelLimitDelForMC, this.m_GetAbsLimitDel);
                        OrfsUtil.GenerateLeftHalfOfSweptLimitMaskForNonCont(limitMaskTrace, limitTableMeasType, sweepPoints, relPowerLimit, stepFreq,
                            endPoint, startPoint, offsetFreqTableForMC, offsetElementsForMC, this.m_GetRelLimitDelForMC, this.m_GetAbsLimitDel);
                        if (isExceptionAppliedForMc)
                        {
                            // Exception points are limited relative to the 100 kHz RBW reference
                            // power of the actual reference carrier, whose index is 1-based.
                            relPowerLimit1 = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                            SetLimitMaskForException(limitMaskTrace, relPowerLimit1, m_numOfLowerExceptionPoints, m_exceptionLowerStartPoint, m_exceptionLowerStopPoint, m_exceptionLowerPointModeList);
                            SetLimitMaskForException(limitMaskTrace, relPowerLimit1, m_numOfUpperExceptionPoints, m_exceptionUpperStopPoint, m_exceptionUpperStartPoint, m_exceptionUpperPointModeList);
                        }
                    }
                    else
                    {
                        OrfsUtil.GenerateRightHalfOfSweptLimitMask(limitMaskTrace, limitTableMeasType, sweepPoints, relPowerLimit, stepFreq, startPoint, sweepPoints, offsetFreqTableForMC, offsetElementsForMC, (GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value, this.m_GetRelLimitDelForMC, this.m_GetAbsLimitDel);
                        OrfsUtil.GenerateLeftHalfOfSweptLimitMask(limitMaskTrace, limitTableMeasType, sweepPoints, relPowerLimit, stepFreq, endPoint, 0, offsetFreqTableForMC, offsetElementsForMC, (GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value, this.m_GetRelLimitDelForMC, this.m_GetAbsLimitDel);
                        if (isExceptionAppliedForMc)
                        {
                            relPowerLimit2 = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                            SetLimitMaskForException(limitMaskTrace, relPowerLimit2, m_numOfLowerExceptionPoints, m_exceptionLowerStopPoint, m_exceptionLowerStartPoint, m_exceptionLowerPointModeList);
                            SetLimitMaskForException(limitMaskTrace, relPowerLimit2, m_numOfUpperExceptionPoints, m_exceptionUpperStartPoint, m_exceptionUpperStopPoint, m_exceptionUpperPointModeList);
                        }
                    }
                    return;
                }
            }
            // Only the right half is computed from the limit tables; the left half is then copied
            // from it.
            OrfsUtil.GenerateRightHalfOfSweptLimitMask(m_limitMaskTrace, limitTableMeasType, sweepPoints, relPowerLimit, stepFreq, startPoint, sweepPoints, offsetFreqTable, offsetElements, (GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value, this.m_GetRelLimitDel, this.m_GetAbsLimitDel);

            // for rest half and reverse
            middlePoint = 0;
            endPoint = sweepPoints - 1;

            // Mirrors the upper half onto the lower half: index k receives index sweepPoints - 1 -
            // k. With 1001 points, 0 takes 1000 and 499 takes 501, while centre point 500 keeps
            // its value, giving a mask symmetric about the carrier.
            while (middlePoint < sweepPoints / 2)
            {
                limitMaskTrace[middlePoint++] = limitMaskTrace[endPoint--];
            }

            // Exceptions are applied after mirroring so that their values are not overwritten by
            // the copy.
            if (isExceptionAppliedForSc)
            {
                double relPowerLimit3 = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                SetLimitMaskForException(limitMaskTrace, relPowerLimit3, m_numOfLowerExceptionPoints, m_exceptionLowerStopPoint, m_exceptionLowerStartPoint, m_exceptionLowerPointModeList);
                SetLimitMaskForException(limitMaskTrace, relPowerLimit3, m_numOfUpperExceptionPoints, m_exceptionUpperStartPoint, m_exceptionUpperStopPoint, m_exceptionUpperPointModeList);
            }

        }

        private double GetAbsLimitAroundImForWideband(LimitTableMeasType measType, double offset)
        {
            // Both parameters are ignored; the limit depends only on the measured transmit power.
            return GsmCommonUtilities.GetAbsLimitAroundImForWideband(m_transmitPowerResult.Value);
        }

        private double GetAbsLimit(LimitTableMeasType measType, double offset)
        {
            // For a wideband BTS in modulation, the table limit is raised to at least the minimum
            // for the actual multi-carrier BTS class, which is read from the data store by name.
            if ((m_radioDevice.Value == RadioDevice.BTS) &&
                ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.WideBand) &&
                ((LimitTableMeasType)m_measType.Value == LimitTableMeasType.Modulation))
            {
                GsmMultiCarrierBtsClass actualMCBtsClass = (GsmMultiCarrierBtsClass)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("ActualMCBtsClass").Value;
                double minimumLimit = GsmCommonUtilities.GetContModMinimumLimit(actualMCBtsClass);
                double normalLimit = GetTestLimit(measType, offset)[1];  // [0] = relLimit, [1] = absLimitForNB

                return Math.Max(minimumLimit, normalLimit);
            }
            // All other cases use the table's absolute limit unchanged.
            return GetTestLimit(measType, offset)[1]; // [0] = relLimit, [1] = absLimitForNB
        }

        #endregion Other methods

    }
}
