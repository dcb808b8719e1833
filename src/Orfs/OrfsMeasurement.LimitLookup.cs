/*
 * Looks up GSM ORFS limits from a multi-dimensional spec table and turns them into values for any
 * offset and power by clamping and linear interpolation. GetTestLimit picks a table slice from
 * band, device, burst type, pulse shape filter and whether the reference input is GMSK, then
 * returns one value from that slice's limit table and one from its exact table. The multi-carrier
 * methods call a two-argument GetTestLimit for each present carrier at that carrier's distance
 * from the measured point. They add the results as linear powers, add a fixed intermodulation term
 * at listed IM points, and convert the sum back to dB. The last two helpers compute
 * intermodulation product frequencies and third-order offsets from carrier frequencies.
 */
using BriroDor.Graph.DrawEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.Types;
using Agilent.SAPhysics;
using BriroDor.GpsaEngine;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal;
using Keysight.SA.Data;
using NonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion;

namespace BriroDor.Measurements.Orfs
{
	public partial class OrfsMeasurement : MeasurementBase
	{
		/// <summary>
		/// Returns a two-element array: [0] from the slice's limit table (or -999 when that table
		/// is null) and [1] from its exact table, both at the given power and absolute offset.
		/// Table rows are power levels in descending order, with power in column 0; column k+1
		/// holds the value for offset grid entry k.
		/// </summary>
		private double[] GetTestLimit(MeasMode measMode, GsmRadioBand standard, RadioDevice device, GsmBtsType btsType, LimitTableMeasType measType, int numOfCarriers, GsmBtsClass btsClass, double power, double offset)
		{
			LimitTableStandard tableStandard;
			LimitTableDeviceType tableDevice = LimitTableDeviceType.Mobile;
			double[,] limit = null;
			double[,] exact = null;
			double lowLimit, upLimit;

			// Negative and positive offsets share one table, so only the distance from the carrier
			// counts.
			offset = Math.Abs(offset);

			switch (standard)
			{
				case  GsmRadioBand.DCS1800:
					tableStandard = LimitTableStandard.DCS1800;
					break;
				case GsmRadioBand.PCS1900:
					tableStandard = LimitTableStandard.PCS1900;
					break;
				default:
					tableStandard = LimitTableStandard.GSM900;
					break;
			}
			// A BTS type not listed here, and any device other than BTS or MS, keeps the Mobile
			// table.
			if(device == RadioDevice.BTS)
			{
				if (btsType == GsmBtsType.Normal) tableDevice = LimitTableDeviceType.BtsNormal;
				if (btsType == GsmBtsType.Micro1) tableDevice = LimitTableDeviceType.BtsMicro1;
				if (btsType == GsmBtsType.Micro2) tableDevice = LimitTableDeviceType.BtsMicro2;
				if (btsType == GsmBtsType.Micro3) tableDevice = LimitTableDeviceType.BtsMicro3;
				if (btsType == GsmBtsType.Pico) tableDevice = LimitTableDeviceType.BtsPico;
			}
			else if(device == RadioDevice.MS)
			{
				tableDevice = LimitTableDeviceType.Mobile;
			}
			double[] res = new double[2];

			// isMulti comes from the arguments, while the GMSK-input test below reads the
			// m_btsClass and m_numOfCarriers fields instead.
			var isMulti = GsmDefs.IsMultiCarrier(btsClass, numOfCarriers);

            // GMSK mode uses its own index, and HSR bursts use fixed index 2 for the Rc pulse
            // shape filter and 3 for any other filter. The last index of m_SpecTable selects the
            // limit table (0) or the exact table (1).
            if (measMode == MeasMode.GMSK)
            {
                limit = m_SpecTable[GetMeasModeIndex(measMode), (int)tableStandard, (int)measType, (int)tableDevice, 0];
                exact = m_SpecTable[GetMeasModeIndex(measMode), (int)tableStandard, (int)measType, (int)tableDevice, 1];
            }
            else if ((GsmBurstType)m_burstType.Value == GsmBurstType.HSR)
            {
                if ((GsmHsrPulseShapeFilter)m_hsrPulseShapeFilter.Value == GsmHsrPulseShapeFilter.Rc)
                {
                    limit = m_SpecTable[2, (int)tableStandard, (int)measType, (int)tableDevice, 0];
                    exact = m_SpecTable[2, (int)tableStandard, (int)measType, (int)tableDevice, 1];
                }
                else
                {
                    limit = m_SpecTable[3, (int)tableStandard, (int)measType, (int)tableDevice, 0];
                    exact = m_SpecTable[3, (int)tableStandard, (int)measType, (int)tableDevice, 1];
                }
            }
            else if (((GsmBurstType)m_burstType.Value == GsmBurstType.Normal
                && !m_modSchemeAuto.Value && (GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK) // MS - 1T1R 
                    || (GsmDefs.IsSingleCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value) && m_inputIsGmsk[0])         // BTS - single carrier
                    || (isMulti && (BriroDor.MAC.Orfs.MeasType)m_measType.Value != BriroDor.MAC.Orfs.MeasType.Offset && m_inputIsGmsk[m_actualRefCarrier.Value - 1])  // BTS - multi carrier - (ORFMOD/COMOR)
                    || (isMulti && (BriroDor.MAC.Orfs.MeasType)m_measType.Value == BriroDor.MAC.Orfs.MeasType.Offset && m_inputIsGmsk[m_actualTransRefCarrier.Value - 1]))   // BTS - multi carrier - ORFTRA
            {
                // Reached when an MS normal burst has manual GMSK modulation. It is also reached
                // when the GMSK input flag says GMSK for carrier 1 (single-carrier BTS), for the
                // reference carrier (multi-carrier, non-offset type) or for the transient
                // reference carrier (multi-carrier offset type). Both reference values are
                // 1-based.
                limit = m_SpecTable[GetMeasModeIndex(MeasMode.GMSK), (int)tableStandard, (int)measType, (int)tableDevice, 0];
                exact = m_SpecTable[GetMeasModeIndex(MeasMode.GMSK), (int)tableStandard, (int)measType, (int)tableDevice, 1];
            }
            else /* Complex custom */
            {
                // Any other combination keeps the slice for the requested measMode.
                limit = m_SpecTable[GetMeasModeIndex(measMode), (int)tableStandard, (int)measType, (int)tableDevice, 0];
                exact = m_SpecTable[GetMeasModeIndex(measMode), (int)tableStandard, (int)measType, (int)tableDevice, 1];
            }
		

			// Only Modulation and Transient select an offset grid. Each grid row holds an offset
			// frequency in column 0 and a flag in column 1; a positive flag holds the row's value
			// flat up to the next offset instead of interpolating.
			double[,] offsetElements = null;
			switch (measType)
			{
				case LimitTableMeasType.Modulation:
				{
					offsetElements = m_ModOffsetElements;
					break;
				}
				case LimitTableMeasType.Transient:
				{
					offsetElements = m_TransOffsetElements;
					break;
				}
			}

			// Finds the last grid row whose offset is at or below the requested offset: the loop
			// stops at the first larger offset and the decrement steps back. Example: a grid of
			// 100, 200, 250 and 400 kHz with an offset of 300 kHz stops at row 3 and settles on
			// row 2 (250 kHz). The offset must be at least the first grid entry.
			int offsetIndex = 0;
			for (; offsetIndex < offsetElements.GetLength(0); offsetIndex++)
			{
				if (offset < offsetElements[offsetIndex, 0])
				{
					break;
				}
			}
			offsetIndex--;

			// if limit is null, there is no cooresponding limit element, return -999 to indicate this
			if (limit == null)
			{
				res[0] = -999;
			}
			else
			{
				// Power rows descend, so the loop stops at the first row whose power is below the
				// requested power, and the decrement lands on the last row at or above it.
				// Example: rows 43, 41 and 39 dBm with a power of 40 stop at row 2 and settle on
				// row 1, so 40 dBm is interpolated between 41 and 39.
				int numElements = limit.GetLength(0);
				int powerIndex = 0;
				for (; powerIndex < numElements; powerIndex++)
				{
					if (power > limit[powerIndex, 0])
					{
						break;
					}
				}
				powerIndex--;
				// Powers above the first row clamp to it, and powers at or below the last row
				// clamp to that row, so the result never extrapolates. The clamped power also
				// carries into the exact lookup below.
				if (powerIndex < 0)
				{
					power = limit[0, 0];
					powerIndex = 0;
				}
				else if (powerIndex == numElements - 1)
				{
					power = limit[numElements - 1, 0];
				}

				if (offset == offsetElements[offsetIndex, 0]) // Limit for given offset is one of element columns or are calculated by power interpolation.
				{
					if ((power == limit[powerIndex, 0]) || (offset <= 400e3))  // col element found or optimised 0.4MHz..3MHz grid Multi-carrier ORFS table.
					{
						res[0] = limit[powerIndex, offsetIndex+1];
					}
					else // interpolate results for power
					{
						// Linear in power between powerIndex and the next lower row. Example: rows
						// 41 and 39 dBm holding -60 and -66 give a slope of 3 per dB, so a power
						// of 40 yields -60 + 3*(40-41) = -63.
						double pwr1 = limit[powerIndex, 0];
						double pwr2 = limit[powerIndex + 1, 0];
						double lim1 = limit[powerIndex, offsetIndex+1];
						double lim2 = limit[powerIndex + 1, offsetIndex+1];
						double slope = (lim2 - lim1) / (pwr2 - pwr1);
						res[0] = lim1 + slope * (power - pwr1);
					}
				}
				else // Given offset is not one of element columns, it is needed to dual-interpolate results for power and frequency to get appropriate ORFS limit at given power.
				{
					// At an offset between grid entries, a positive flag keeps the lower entry's
					// value. Otherwise the value is interpolated linearly toward the next column,
					// so that next grid entry must exist.
					if (offsetElements[offsetIndex, 1] > 0) // no frequency-interpolation
					{
						lowLimit = limit[powerIndex, offsetIndex+1];
					}
					else // frequency-interpolation
					{
						// Example: grid entries 250 and 400 kHz holding -60 and -66, with an
						// offset of 300 kHz, give a slope of -6/150e3 per Hz and a result of -60 +
						// slope*50e3 = -62.
						double freq1 = offsetElements[offsetIndex, 0];
						double freq2 = offsetElements[offsetIndex + 1, 0];
						double lim1 = limit[powerIndex, offsetIndex + 1];
						double lim2 = limit[powerIndex, offsetIndex + 2];
						double slope = (lim2 - lim1) / (freq2 - freq1);
						lowLimit = lim1 + slope * (offset - freq1);
					}

					if ((power == limit[powerIndex, 0]) || (offset <= 400e3))  // no power-interpolation
					{
						res[0] = lowLimit;
					}
					else // power-interpolation: First Step - frequency interpolation
					{
						// The same frequency step is repeated on the next lower power row, and the
						// two results are then interpolated in power, giving a bilinear result.
						if (offsetElements[offsetIndex, 1] > 0) // no frequency-interpolation
						{
							upLimit = limit[powerIndex+1, offsetIndex + 1];
						}
						else // frequency-interpolation
						{
							double freq1 = offsetElements[offsetIndex, 0];
							double freq2 = offsetElements[offsetIndex+1, 0];
							double lim1 = limit[powerIndex+1, offsetIndex + 1];
							double lim2 = limit[powerIndex+1, offsetIndex + 2];
							double slope = (lim2 - lim1) / (freq2 - freq1);
							upLimit = lim1 + slope * (offset - freq1);
						}

						// power-interpolation: Second Step - Interpolation ...
						double pwr1 = limit[powerIndex, 0];
						double pwr2 = limit[powerIndex + 1, 0];
						double lowLim = lowLimit;
						double upLim = upLimit;
						double pwrSlope = (upLim - lowLim) / (pwr2 - pwr1);
						res[0] = lowLim + pwrSlope * (power - pwr1);
					}
				}
			}

			// A negative power in the exact table's first cell marks a table with a single value,
			// taken from row 0, column 1, regardless of power and offset. The exact table must be
			// non-null here. Unlike the limit table, it has no 400 kHz shortcut, so a power
			// between rows is always interpolated.
			if (exact[0,0] < 0)
			{
				res[1] = exact[0,1];
			}
			else
			{
				// Uses the same descending-row search and clamping as the limit table, starting
				// from the power that lookup may already have clamped.
				int numElements = exact.GetLength(0);
				int powerIndex = 0;
				for (; powerIndex < numElements; powerIndex++)
				{
					if (power > exact[powerIndex, 0])
					{
						break;
					}
				}									 
				powerIndex--;
				if (powerIndex < 0)             
				{
					power = exact[0, 0];
					powerIndex = 0;
				}
				else if (powerIndex == numElements - 1)
				{
					power = exact[numElements - 1, 0];
				}
				if (offset == offsetElements[offsetIndex, 0]) // Limit for given offset is one of element columns or are calculated by power interpolation.
				{
					if (power == exact[powerIndex, 0]) // col element found
					{
						res[1] = exact[powerIndex, offsetIndex + 1];
					}
					else // interpolate results for power
					{
						double pwr1 = exact[powerIndex, 0];
						double pwr2 = exact[powerIndex + 1, 0];
						double lim1 = exact[powerIndex, offsetIndex + 1];
						double lim2 = exact[powerIndex + 1, offsetIndex + 1];
						double slope = (lim2 - lim1) / (pwr2 - pwr1);
						res[1] = lim1 + slope * (power - pwr1);
					}
				}
				else // Given offset is not one of element columns, it is needed to dual-interpolate results for power and frequency to get appropriate ORFS limit at given power.
				{
					if (offsetElements[offsetIndex, 1] > 0) // no frequency-interpolation
					{
						lowLimit = exact[powerIndex, (offsetIndex + 1)];
					}
					else // frequency-interpolation
					{
						double freq1 = offsetElements[offsetIndex, 0];
						double freq2 = offsetElements[offsetIndex + 1, 0];
						double lim1 = exact[powerIndex, offsetIndex + 1];
						double lim2 = exact[powerIndex, offsetIndex + 2];
						double slope = (lim2 - lim1) / (freq2 - freq1);
						lowLimit = lim1 + slope * (offset - freq1);
					}

					if (power == exact[powerIndex, 0]) // no power-interpolation
					{
						res[1] = lowLimit;
					}
					else // power-interpolation: First Step - frequency interpolation
					{
						if (offsetElements[offsetIndex, 1] > 0) // no frequency-interpolation
						{
							upLimit = exact[powerIndex + 1, offsetIndex + 1];
						}
						else // frequency-interpolation
						{
							double freq1 = offsetElements[offsetIndex, 0];
							double freq2 = offsetElements[offsetIndex + 1, 0];
							double lim1 = exact[powerIndex + 1, offsetIndex + 1];
							double lim2 = exact[powerIndex + 1, offsetIndex + 2];
							double slope = (lim2 - lim1) / (freq2 - freq1);
							upLimit = lim1 + slope * (offset - freq1);
						}

						// power-interpolation: Second Step - Interpolation ...
						double pwr1 = exact[powerIndex, 0];
						double pwr2 = exact[powerIndex + 1, 0];
						double lowLim = lowLimit;
						double upLim = upLimit;
						double pwrSlope = (upLim - lowLim) / (pwr2 - pwr1);
						res[1] = lowLim + pwrSlope * (power - pwr1);
					}
				}
			}

			// For a continuous-modulation BTS, the exact modulation value is raised to at least a
			// floor chosen by the actual multi-carrier BTS class, read from the "ActualMCBtsClass"
			// parameter. res[0] is left unchanged.
			if (device == RadioDevice.BTS && btsClass == GsmBtsClass.ContMod && measType == LimitTableMeasType.Modulation)
			{
				var actualMcBtsClass = (GsmMultiCarrierBtsClass)m_data.SafeGet<IEnumParameter>("ActualMCBtsClass").Value;
				double contModMinimumLimit = GsmCommonUtilities.GetContModMinimumLimit(actualMcBtsClass);
				res[1] = Math.Max(res[1], contModMinimumLimit);
			}
			return res;
		}
		
		/// <summary>
		/// Derives the frequency of the measured point from the offset and uses the stored
		/// intermodulation frequency list.
		/// </summary>
		private double GetRelLimitForMc(LimitTableMeasType measType, double offset)
		{
			var pointFrequency = GetPointFrequency(offset);
			return GetRelLimitForMc(measType, offset, pointFrequency, m_interModFreqList);
		}

		/// <summary>
		/// Each carrier flagged present contributes the single-carrier limit at its own distance
		/// from the measured point, 5 dB lower when that distance reaches CLOSE_FAR_BOUNDARY. The
		/// contributions are added as linear powers. Example: two present carriers at -60 dB each
		/// sum to 2e-6, which is returned as about -57 dB.
		/// </summary>
		private double GetRelLimitForMc( LimitTableMeasType measType, double offset, double pointFrequency,double[] imFreqList)
		{
			double optOffset = Math.Abs(offset);
			double optLimit = 0;
				
			var isMultiCarrier  = GsmDefs.IsMultiCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);
            // Optimized mode splits the carriers into a lower block ending at index breakpoint-1
            // and an upper block starting at index breakpoint, separated by
            // m_carrFreqAllocSeparation.
            bool optimized = (isMultiCarrier
               && (GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonEquiSpaced
               && (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.OptimizedOrfs);

            if (optimized)
			{
				for (int carrier = 0; carrier < m_numOfCarriers.Value; carrier++)
				{
					// A positive offset is measured from the lower block's top carrier into the
					// gap. Lower-block carriers lie |offset| plus their distance to that carrier
					// away; upper-block carriers lie the separation minus |offset|, plus their
					// distance from the block's first carrier. Example: a separation of 2 MHz and
					// an offset of +600 kHz put the upper block's first carrier 1.4 MHz away.
					// Negative offsets mirror this.
					double gap;
					if(offset > 0)
					{
						if (carrier <= m_carrFreqAllocBreakPoint.Value - 1)
						{
							gap = optOffset;
                            gap += m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[carrier].Value;
						}
						else
						{
							gap = m_carrFreqAllocSeparation.Value - optOffset;
                            gap += m_refCarrierFreqArray[carrier].Value - m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value;
						}
					}
					else
					{
						if (carrier <= m_carrFreqAllocBreakPoint.Value - 1)
						{
							gap = m_carrFreqAllocSeparation.Value - optOffset;
                            gap += m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[carrier].Value;
						}
						else
						{
							gap = optOffset;
                            gap += m_refCarrierFreqArray[carrier].Value - m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value;
						}
					}

					// Carriers not flagged Yes add nothing. If none is present and no IM term is
					// added, the sum stays 0 and Math.Log10 returns negative infinity.
					if ((YesNoType)m_carrierPwrPresentArray[carrier].Value != YesNoType.Yes)continue;
					double limit = GetTestLimit(measType, gap)[0];
					if (gap >= CLOSE_FAR_BOUNDARY) limit -= 5;
					optLimit += Math.Pow(10, limit / 10);
				}
			}
			else
			{
				// Outside optimized mode, the offset is taken from the outermost carrier on that
				// side: the last carrier for positive offsets, the first for negative ones. Every
				// other carrier adds its frequency distance to that edge, and these gaps stay
				// positive only when the array is in ascending frequency.
				for (int carrier = 0; carrier < m_numOfCarriers.Value; carrier++)
				{
					double gap = optOffset;
					if(offset > 0)
					{
						if (carrier != m_numOfCarriers.Value - 1)
						{
                            gap += m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[carrier].Value;
						}
					}
					else
					{
						if (carrier != 0)
						{
                            gap += m_refCarrierFreqArray[carrier].Value - m_refCarrierFreqArray[0].Value;
						}
					}

					if ((YesNoType)m_carrierPwrPresentArray[carrier].Value != YesNoType.Yes)continue;

					double limit = GetTestLimit(measType, gap)[0];
					if (gap >= CLOSE_FAR_BOUNDARY) limit -= 5;
					optLimit += Math.Pow(10, limit / 10);
				}
			}
			
			// IM PROD
			var isAtImPoint = false;
			// The point counts as an IM point only on exact floating-point equality with a listed
			// frequency; a null list means there are none.
			if (imFreqList != null)
			{
				for (int i = 0; i < imFreqList.Length; i++)
				{
					if (imFreqList[i] == pointFrequency)
					{
						isAtImPoint = true;
						break;
					}
				}
			}

			if (isAtImPoint)
			{
                // An IM point adds -60 dB in linear power when the offset is in that side's
                // third-order offset list, and -70 dB otherwise. The right list is matched by the
                // positive offset and the left list by |offset|.
                if ((offset>0 && m_rightIm3rdOrderFreqList.Contains(offset)) || (offset < 0 && m_leftIm3rdOrderFreqList.Contains(optOffset)))
				{
					optLimit += Math.Pow(10, -60.0 / 10.0);
				}
				else
				{
					optLimit += Math.Pow(10, -70.0 / 10.0);
				}
			
			}
			// Converts the summed linear power back to dB.
			return 10 * Math.Log10(optLimit);
		}

		/// <summary>
		/// Computes the point frequency for the inner adaptive region and passes two new lists to
		/// the region-aware GetIm3rdOrderOffsetFreqListForLessThan1_8MHz overload, then runs the
		/// shared adaptive sum. The region passed is not OptimizedOrfs, so that sum takes the
		/// outermost-carrier gap path.
		/// </summary>
		private double GetRelLimitForMcForInnerAdaptive(LimitTableMeasType measType, double offset)
		{
			double pointFrequency = OrfsUtil.GetPointFrequency(offset, GsmCarrFreqAllocation.NonEquiSpaced,
				NonContiguousRegion.InnerAdaptiveOrfs, m_refCarrierFreqArray, m_numOfCarriers.Value, m_carrFreqAllocBreakPoint.Value, m_refCarrier.Value, m_centerFreq.Value);
			var rightImProdFreqList = new List<double>();
			var leftImProdFreqList =  new List<double>();
			GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(GsmCarrFreqAllocation.NonEquiSpaced, NonContiguousRegion.InnerAdaptiveOrfs,
				m_refCarrierFreqArray, m_carrierPwrPresentArray, m_numOfCarriers.Value, m_refCarrier.Value, m_centerFreq.Value,
				rightImProdFreqList, leftImProdFreqList);

			return GetRelLimitForMcForAdaptive(measType, offset, pointFrequency, (GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value,
				GsmCarrFreqAllocation.NonEquiSpaced, NonContiguousRegion.InnerAdaptiveOrfs, m_carrFreqAllocBreakPoint.Value,
				m_refCarrierFreqArray, m_carrFreqAllocSeparation.Value, m_carrierPwrPresentArray, leftImProdFreqList, rightImProdFreqList, m_interModFreqList);
		}

		/// <summary>
		/// Same steps as the inner variant, but with the outer adaptive region used for both the
		/// point frequency and the third-order lists.
		/// </summary>
		private double GetRelLimitForMcForOuterAdaptive(LimitTableMeasType measType, double offset)
		{
			double pointFrequency = OrfsUtil.GetPointFrequency(offset, GsmCarrFreqAllocation.NonEquiSpaced,
				NonContiguousRegion.OuterAdaptiveOrfs, m_refCarrierFreqArray, m_numOfCarriers.Value, m_carrFreqAllocBreakPoint.Value, m_refCarrier.Value, m_centerFreq.Value);
			var rightImProdFreqList = new List<double>();
			var leftImProdFreqList = new List<double>();
			GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(GsmCarrFreqAllocation.NonEquiSpaced, NonContiguousRegion.OuterAdaptiveOrfs,
				m_refCarrierFreqArray, m_carrierPwrPresentArray, m_numOfCarriers.Value, m_refCarrier.Value, m_centerFreq.Value,
				rightImProdFreqList, leftImProdFreqList);

			return GetRelLimitForMcForAdaptive(measType, offset, pointFrequency, (GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value,
				GsmCarrFreqAllocation.NonEquiSpaced, NonContiguousRegion.OuterAdaptiveOrfs, m_carrFreqAllocBreakPoint.Value,
				m_refCarrierFreqArray, m_carrFreqAllocSeparation.Value, m_carrierPwrPresentArray, leftImProdFreqList, rightImProdFreqList, m_interModFreqList);
		}

		/// <summary>
		/// Follows the same gap rules, 5 dB far-offset reduction, IM terms and dB conversion as
		/// GetRelLimitForMc. The configuration comes in through parameters rather than fields, and
		/// the wrappers pass a fixed NonEquiSpaced allocation with their own region.
		/// </summary>
		private double GetRelLimitForMcForAdaptive(LimitTableMeasType measType, double offset, double pointFrequency, 
			GsmBtsClass btsClass, int numOfCarriers, GsmCarrFreqAllocation carrFreqAllocation, NonContiguousRegion nonContiguousRegion,
			int carrFreqAllocBreakPoint, IFrequencyParameterArray refCarrierFreqArray, double carrFreqAllocSeparation, 
			IEnumParameterArray carrierPwrPresentArray, List<double> rightIm3rdOrderFreqList, List<double> leftIm3rdOrderFreqList, double[] imFreqList)
		{
			double optOffset = Math.Abs(offset);
			double optLimit = 0;

			var isMultiCarrier  = GsmDefs.IsMultiCarrier(btsClass, numOfCarriers);
            bool optimized = (isMultiCarrier
                && carrFreqAllocation == GsmCarrFreqAllocation.NonEquiSpaced
                && nonContiguousRegion == NonContiguousRegion.OptimizedOrfs);


			if (optimized)
			{
				for (int carrier = 0; carrier < numOfCarriers; carrier++)
				{
					double gap;
					if (offset > 0)
					{
						if (carrier <= carrFreqAllocBreakPoint - 1)
						{
							gap = optOffset;
							gap += refCarrierFreqArray[carrFreqAllocBreakPoint - 1].Value - refCarrierFreqArray[carrier].Value;
						}
						else
						{
							gap = carrFreqAllocSeparation - optOffset;
							gap += refCarrierFreqArray[carrier].Value - refCarrierFreqArray[carrFreqAllocBreakPoint].Value;
						}
					}
					else
					{
						if (carrier <= carrFreqAllocBreakPoint - 1)
						{
							gap = carrFreqAllocSeparation - optOffset;
							gap += refCarrierFreqArray[carrFreqAllocBreakPoint - 1].Value - refCarrierFreqArray[carrier].Value;
						}
						else
						{
							gap = optOffset;
							gap += refCarrierFreqArray[carrier].Value - refCarrierFreqArray[carrFreqAllocBreakPoint].Value;
						}
					}
					if ((YesNoType)carrierPwrPresentArray[carrier].Value != YesNoType.Yes) continue;
					double limit = GetTestLimit(measType, gap)[0];
					if (gap >= CLOSE_FAR_BOUNDARY) limit -= 5;
					optLimit += Math.Pow(10, limit / 10);
				}
			}
			else
			{
				for (int carrier = 0; carrier < numOfCarriers; carrier++)
				{
					double gap = optOffset;
					if (offset > 0)
					{
						if (carrier != numOfCarriers - 1)
						{
							gap += refCarrierFreqArray[numOfCarriers - 1].Value - refCarrierFreqArray[carrier].Value;
						}
					}
					else
					{
						if (carrier != 0)
						{
							gap += refCarrierFreqArray[carrier].Value - refCarrierFreqArray[0].Value;
						}
					}
					if ((YesNoType)carrierPwrPresentArray[carrier].Value != YesNoType.Yes) continue;

					double limit = GetTestLimit(measType, gap)[0];
					if (gap >= CLOSE_FAR_BOUNDARY) limit -= 5;
					optLimit += Math.Pow(10, limit / 10);
				}
			}

			// IM PROD
			var isAtImPoint = false;
			// Both the point-frequency match and the List.Contains offset checks below use exact
			// floating-point equality.
			if (imFreqList != null)
			{
				for (int i = 0; i < imFreqList.Length; i++)
				{
					if (imFreqList[i] == pointFrequency)
					{
						isAtImPoint = true;
						break;
					}
				}
			}

			if (isAtImPoint)
			{
				if ((offset>0 && rightIm3rdOrderFreqList.Contains(offset)) || (offset < 0 && leftIm3rdOrderFreqList.Contains(optOffset)))
				{
					optLimit += Math.Pow(10, -60.0 / 10.0);
				}
				else
				{
					optLimit += Math.Pow(10, -70.0 / 10.0);
				}

			}
			return 10 * Math.Log10(optLimit);
		}
	
		/// <summary>
		/// Computes intermodulation product frequencies as integer-weighted sums of the active
		/// carrier frequencies, one per coefficient vector, keeping only those within [minFreq,
		/// maxFreq] and dropping exact duplicates. It returns null when either list is null. Each
		/// coefficient vector needs at least as many entries as there are active carriers. Example:
		/// coefficients 2 and -1 on 935.2 and 935.6 MHz give 934.8 MHz.
		/// </summary>
		private List<double> GetIMProdFreqList(List<int[]> coEfficientList, List<double> activeCarrierFreqList,
				double maxFreq, double minFreq)
		{
		   if (coEfficientList == null || activeCarrierFreqList == null)
		   {
			  return null;
		   }

		   var freqListBlock = new List<double>();
		   for (int index = 0; index < coEfficientList.Count; ++index)
		   {
			  double imProdFreq = 0;
			  for(int i = 0; i < activeCarrierFreqList.Count; ++i)
			  {
				 imProdFreq += coEfficientList[index][i]*activeCarrierFreqList[i];
			  }

			  if (minFreq <= imProdFreq && imProdFreq <= maxFreq )
			  {
				  if(!freqListBlock.Contains(imProdFreq))
					  freqListBlock.Add(imProdFreq);
			  }
		   }

		   return freqListBlock;
		}

		/// <summary>
		/// Splits the stored third-order IM frequencies into offsets below and above the carrier
		/// group. Each offset is a positive distance from an edge carrier, limited to
		/// CLOSE_FAR_BOUNDARY plus 200 kHz. With null inputs, no stored list or fewer than two
		/// carriers, it returns before clearing, so the caller's lists keep their contents.
		/// </summary>
		private void GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(
			IFrequencyParameterArray carrierCenterFreqArray, IEnumParameterArray carrierPwrPresentArray, 
			int numOfCarriers, int refCarrier, double centerFreq,
			List<double> lowerList, List<double> upperList)
		{
			if (carrierCenterFreqArray == null || carrierPwrPresentArray == null || 
				m_interMod3rdOrderFreqList == null || numOfCarriers < 2)
			{
				return;
			}
			lowerList.Clear();
			upperList.Clear();

			var activeCarrFreqList = new List<double>();
			int activeCarrierCount = 0;
			for (int carrier = 0; carrier < numOfCarriers; carrier++)
			{
				if ((YesNoType)carrierPwrPresentArray[carrier].Value == YesNoType.Yes)
				{
					// Carrier frequencies are shifted so the 1-based reference carrier sits at
					// centerFreq; the same mapping gives startFreq and endFreq below.
					var freq = carrierCenterFreqArray[carrier].Value - carrierCenterFreqArray[refCarrier - 1].Value + centerFreq;
					activeCarrFreqList.Add(freq);
					++activeCarrierCount;
				}
			}

			// In optimized mode, startFreq is the lower block's top carrier and endFreq the upper
			// block's first carrier. Otherwise startFreq is the last carrier and endFreq the
			// first, so with ascending carriers startFreq lies below endFreq in the first case and
			// above it in the second.
			double startFreq, endFreq;

			if ((GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonEquiSpaced &&
				(NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.OptimizedOrfs)
			{
				startFreq = carrierCenterFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - carrierCenterFreqArray[refCarrier - 1].Value + centerFreq;
				endFreq = carrierCenterFreqArray[m_carrFreqAllocBreakPoint.Value].Value - carrierCenterFreqArray[refCarrier - 1].Value + centerFreq;
			}
			else
			{
				startFreq = carrierCenterFreqArray[numOfCarriers - 1].Value - carrierCenterFreqArray[refCarrier - 1].Value + centerFreq;
				endFreq = carrierCenterFreqArray[0].Value - carrierCenterFreqArray[refCarrier - 1].Value + centerFreq;
			}
			double upperFreq = startFreq + CLOSE_FAR_BOUNDARY + 200e3;
			double lowerFreq = endFreq - CLOSE_FAR_BOUNDARY - 200e3;

			var im3OrderFreqList = new List<double>();

            // Optimized mode keeps only products inside the gap between the blocks; otherwise it
            // keeps products within the extended window from lowerFreq to upperFreq.
            if ((GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonEquiSpaced &&
				(NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.OptimizedOrfs)
			{
				for (int i = 0; i < m_interMod3rdOrderFreqList.Length; i++)
				{
					if (m_interMod3rdOrderFreqList[i] >= startFreq && m_interMod3rdOrderFreqList[i] <= endFreq)
					{
						im3OrderFreqList.Add(m_interMod3rdOrderFreqList[i]);
					}
				}
			}
			else
			{
				for (int i = 0; i < m_interMod3rdOrderFreqList.Length; i++)
				{
					if (m_interMod3rdOrderFreqList[i] >= lowerFreq && m_interMod3rdOrderFreqList[i] <= upperFreq)
					{
						im3OrderFreqList.Add(m_interMod3rdOrderFreqList[i]);
					}
				}
			}
			
			// Products from lowerFreq up to but not including endFreq go to lowerList as their
			// distance below endFreq. Products above startFreq up to upperFreq go to upperList as
			// their distance above startFreq, and the lower test wins when both hold. Example: a
			// first carrier at 935.0 MHz and a product at 934.9 MHz give 100 kHz in lowerList.
			// Without optimization, products between the carriers match neither test and are
			// dropped.
			for (int i = 0; i < im3OrderFreqList.Count; ++i)
			{
				double freq = im3OrderFreqList[i];
				if (freq >= lowerFreq && freq < endFreq)
				{
					double diff = endFreq - freq;
					lowerList.Add(diff);
				}
				else if (freq > startFreq && freq <= upperFreq)
				{
					double diff = freq - startFreq;
					upperList.Add(diff);
				}
			}

		}
	}
}
