/*
 * Turns the measurement's stored result arrays into the flat numeric lists returned for each
 * remote result index. Most methods pick between averaged total-power arrays and PSD arrays
 * according to m_measurementType, then copy values into fixed slot layouts. Slots with no result
 * are prefilled with a marker: _negative999 for value arrays and 1.0 for limit arrays. NaN
 * handling differs by method: most turn NaN into _negative999, ScpiResult10 turns _negative999
 * into NaN, and ScpiResult7 keeps NaN. Every method only reads fields filled elsewhere in the
 * class, so the result arrays must be populated before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Utils;
using BriroDor.Platform;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.Platform.Database;
using System.Collections;
using BriroDor.Vsa.LTE;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        #region ScpiArray

        /// <summary>
        /// Scpi 1
        /// </summary>
        protected virtual double[] ScpiResult1()
        {
            // The channel count sets where upper offsets start in each outer result array. Lower
            // offsets sit at indices 5 down to 0, carriers at 6 to 5+n, and upper offsets at 6+n
            // up to 11+n. With n = 2, offset 0 uses index 5 (lower) and 8 (upper), and offset 5
            // uses 0 and 13.
            int numberOfChannels = CalcNumberOfChannels();
            double[] scpiResult;
            // The variable is an object so that it can hold either a MeasMode or a RadioStandard
            // value. In REPEAT mode the radio standard takes its place, which is why the test
            // below compares against both enum types.
            object measurementMode = MeasurementMode;

            if (MeasurementMode == MeasMode.REPEAT)
                measurementMode = m_radioStandard.Value;

            // Dual-carrier WCDMA returns a short five-value layout holding only absolute values.
            // It returns early, before the general layouts below.
            if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value == (AclrEnum.MeasurementMethod.DualCarrier))
            {
                if (measurementMode.Equals(MeasMode.WCDMA) || measurementMode.Equals(BriroDor.Types.RadioStandard.WcdmaDl))
                {
                    scpiResult = new double[5];

                    scpiResult[0] = m_referencePower;
                    // Offset 0 lower is at index 5 and its upper is at 6+n. Offset 1 lower is at 4
                    // and its upper at 7+n. With n = 2 the reads are indices 5, 8, 4 and 9.
                    scpiResult[1] = m_averagedAbsResults[5];
                    scpiResult[2] = m_averagedAbsResults[6 + numberOfChannels];
                    scpiResult[3] = m_averagedAbsResults[4];
                    scpiResult[4] = m_averagedAbsResults[6 + numberOfChannels + 1];

                    ConvertNanToNegative999InArray(scpiResult);
                    return scpiResult;
                }

            }

            // This three-value layout applies only in REPEAT mode with a user-defined standard,
            // exactly one channel, and offset 0 as the only enabled offset frequency. Any other
            // combination falls through to the 28-slot layout.
            if (MeasurementMode == MeasMode.REPEAT && (RadioStandard)m_radioStandard.Value == BriroDor.Types.RadioStandard.UserDefined 
                                                                                        && numberOfChannels == 1
                && OffsetFrequencyState[0].Value && OffsetFrequencyState[1].Value == false && OffsetFrequencyState[2].Value == false
                && OffsetFrequencyState[3].Value == false && OffsetFrequencyState[4].Value == false && OffsetFrequencyState[5].Value == false
                )
            {
                
                scpiResult = new double[3];

                // The reference power is converted from dBm to the configured Y-axis unit and
                // impedance only when that key is in the data dictionary. Otherwise it is returned
                // unconverted.
                if (DataDictionary.Contains("Y Axis Unit"))
                {
                    scpiResult[0] = YAxisConversion.ConvertFromDbm(m_referencePower, 
                        DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                        DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                }
                else
                {
                    scpiResult[0] = m_referencePower;
                }

                // Only the reference power goes through the unit conversion; the two relative
                // offset results are copied as stored.
                scpiResult[1] = m_averagedRelResults[5];      
                scpiResult[2] = m_averagedRelResults[6 + numberOfChannels]; 
            }
            else
            {
                // The 28 slots start as _negative999. If the measurement type is neither TPRef nor
                // PSDRef, every slot except 0 and 2 stays at that marker.
                scpiResult = new double[28];

                for (int i = 0; i < 28; i++)
                {
                    scpiResult[i] = _negative999;
                }

                // Slots 0 and 2 are always zero in this layout, whatever the measurement type.
                scpiResult[0] = 0.0d;
                scpiResult[2] = 0.0d;

                // Slot 1 holds the total carrier value and slot 3 the reference value. Slots 4 to
                // 27 hold, for offsets 0 to 5 in turn, lower relative, lower absolute, upper
                // relative and upper absolute.
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    scpiResult[1] = m_totalCarrierPower;
                    scpiResult[3] = m_referencePower; //Reference Carrier Power

                    scpiResult[4] = m_averagedRelResults[5];
                    scpiResult[5] = m_averagedAbsResults[5];
                    scpiResult[6] = m_averagedRelResults[6 + numberOfChannels];
                    scpiResult[7] = m_averagedAbsResults[6 + numberOfChannels];
                    scpiResult[8] = m_averagedRelResults[4];
                    scpiResult[9] = m_averagedAbsResults[4];
                    scpiResult[10] = m_averagedRelResults[6 + numberOfChannels + 1];
                    scpiResult[11] = m_averagedAbsResults[6 + numberOfChannels + 1];
                    scpiResult[12] = m_averagedRelResults[3];
                    scpiResult[13] = m_averagedAbsResults[3];
                    scpiResult[14] = m_averagedRelResults[6 + numberOfChannels + 2];
                    scpiResult[15] = m_averagedAbsResults[6 + numberOfChannels + 2];
                    scpiResult[16] = m_averagedRelResults[2];
                    scpiResult[17] = m_averagedAbsResults[2];
                    scpiResult[18] = m_averagedRelResults[6 + numberOfChannels + 3];
                    scpiResult[19] = m_averagedAbsResults[6 + numberOfChannels + 3];
                    scpiResult[20] = m_averagedRelResults[1];
                    scpiResult[21] = m_averagedAbsResults[1];
                    scpiResult[22] = m_averagedRelResults[6 + numberOfChannels + 4];
                    scpiResult[23] = m_averagedAbsResults[6 + numberOfChannels + 4];
                    scpiResult[24] = m_averagedRelResults[0];
                    scpiResult[25] = m_averagedAbsResults[0];
                    scpiResult[26] = m_averagedRelResults[6 + numberOfChannels + 5];
                    scpiResult[27] = m_averagedAbsResults[6 + numberOfChannels + 5];
                }
                else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
                {
                    // This branch uses the same slot layout as the TPRef branch, filled from the
                    // PSD arrays and PSD carrier values instead.
                    scpiResult[1] = m_totalCarrierPsd;
                    scpiResult[3] = m_referenceCarrierPsd; //Reference Carrier PSD

                    scpiResult[4] = m_relPsdResults[5];
                    scpiResult[5] = m_absPsdResults[5];
                    scpiResult[6] = m_relPsdResults[6 + numberOfChannels];
                    scpiResult[7] = m_absPsdResults[6 + numberOfChannels];
                    scpiResult[8] = m_relPsdResults[4];
                    scpiResult[9] = m_absPsdResults[4];
                    scpiResult[10] = m_relPsdResults[6 + numberOfChannels + 1];
                    scpiResult[11] = m_absPsdResults[6 + numberOfChannels + 1];
                    scpiResult[12] = m_relPsdResults[3];
                    scpiResult[13] = m_absPsdResults[3];
                    scpiResult[14] = m_relPsdResults[6 + numberOfChannels + 2];
                    scpiResult[15] = m_absPsdResults[6 + numberOfChannels + 2];
                    scpiResult[16] = m_relPsdResults[2];
                    scpiResult[17] = m_absPsdResults[2];
                    scpiResult[18] = m_relPsdResults[6 + numberOfChannels + 3];
                    scpiResult[19] = m_absPsdResults[6 + numberOfChannels + 3];
                    scpiResult[20] = m_relPsdResults[1];
                    scpiResult[21] = m_absPsdResults[1];
                    scpiResult[22] = m_relPsdResults[6 + numberOfChannels + 4];
                    scpiResult[23] = m_absPsdResults[6 + numberOfChannels + 4];
                    scpiResult[24] = m_relPsdResults[0];
                    scpiResult[25] = m_absPsdResults[0];
                    scpiResult[26] = m_relPsdResults[6 + numberOfChannels + 5];
                    scpiResult[27] = m_absPsdResults[6 + numberOfChannels + 5];
                }
            }
            // NaN results become _negative999, so a missing value reads the same as an unfilled
            // slot.
            ConvertNanToNegative999InArray(scpiResult);
            return scpiResult;
        }
        #region Utilities functions
        /// <summary>
        /// Works in place through IList, so callers pass the array itself and get no copy back.
        /// </summary>
        protected static void ConvertNanToNegative999InArray(IList<double> scpiResult)
        {
            for (int i = 0; i < scpiResult.Count; i++)
            {
                if (double.IsNaN(scpiResult[i]))
                {
                    scpiResult[i] = _negative999;
                }
            }
        }
        #endregion

        /// <summary>
        /// Scpi 2
        /// </summary>
        protected virtual double[] ScpiResult2()
        {
            // Slots 0 to 23 hold one relative/absolute pair per carrier channel, room for twelve
            // channels. Slots 24 to 47 hold the six offsets in the same lower/upper order that
            // ScpiResult1 uses from slot 4.
            double[] scpiResult = new double[48];
            for (int i = 0; i < 48; i++)
            {
                scpiResult[i] = _negative999;
            }

            int numberOfChannels = CalcNumberOfChannels();
            // This is the index of offset 0's upper result; adding k gives offset k's upper
            // result.
            int offset = numberOfChannels + 6;

            if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
            {
                for (int i = 0; i < numberOfChannels; i++)
                {
                    // Carrier i is read from index 6+i and written to slots 2i and 2i+1. With n =
                    // 3, carriers fill slots 0 to 5 and slots 6 to 23 stay at _negative999.
                    scpiResult[i * 2] = m_averagedRelResults[6 + i];
                    scpiResult[i * 2 + 1] = m_averagedAbsResults[6 + i];
                }

                scpiResult[24] = m_averagedRelResults[5];
                scpiResult[25] = m_averagedAbsResults[5];
                scpiResult[26] = m_averagedRelResults[offset];
                scpiResult[27] = m_averagedAbsResults[offset];
                scpiResult[28] = m_averagedRelResults[4];
                scpiResult[29] = m_averagedAbsResults[4];
                scpiResult[30] = m_averagedRelResults[offset + 1];
                scpiResult[31] = m_averagedAbsResults[offset + 1];
                scpiResult[32] = m_averagedRelResults[3];
                scpiResult[33] = m_averagedAbsResults[3];
                scpiResult[34] = m_averagedRelResults[offset + 2];
                scpiResult[35] = m_averagedAbsResults[offset + 2];
                scpiResult[36] = m_averagedRelResults[2];
                scpiResult[37] = m_averagedAbsResults[2];
                scpiResult[38] = m_averagedRelResults[offset + 3];
                scpiResult[39] = m_averagedAbsResults[offset + 3];
                scpiResult[40] = m_averagedRelResults[1];
                scpiResult[41] = m_averagedAbsResults[1];
                scpiResult[42] = m_averagedRelResults[offset + 4];
                scpiResult[43] = m_averagedAbsResults[offset + 4];
                scpiResult[44] = m_averagedRelResults[0];
                scpiResult[45] = m_averagedAbsResults[0];
                scpiResult[46] = m_averagedRelResults[offset + 5];
                scpiResult[47] = m_averagedAbsResults[offset + 5];

            }
            else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
            {
                for (int i = 0; i < numberOfChannels; i++)
                {
                    scpiResult[i * 2] = m_relPsdResults[6 + i];
                    scpiResult[i * 2 + 1] = m_absPsdResults[6 + i];
                }

                scpiResult[24] = m_relPsdResults[5];
                scpiResult[25] = m_absPsdResults[5];
                scpiResult[26] = m_relPsdResults[offset];
                scpiResult[27] = m_absPsdResults[offset];
                scpiResult[28] = m_relPsdResults[4];
                scpiResult[29] = m_absPsdResults[4];
                scpiResult[30] = m_relPsdResults[offset + 1];
                scpiResult[31] = m_absPsdResults[offset + 1];
                scpiResult[32] = m_relPsdResults[3];
                scpiResult[33] = m_absPsdResults[3];
                scpiResult[34] = m_relPsdResults[offset + 2];
                scpiResult[35] = m_absPsdResults[offset + 2];
                scpiResult[36] = m_relPsdResults[2];
                scpiResult[37] = m_absPsdResults[2];
                scpiResult[38] = m_relPsdResults[offset + 3];
                scpiResult[39] = m_absPsdResults[offset + 3];
                scpiResult[40] = m_relPsdResults[1];
                scpiResult[41] = m_absPsdResults[1];
                scpiResult[42] = m_relPsdResults[offset + 4];
                scpiResult[43] = m_absPsdResults[offset + 4];
                scpiResult[44] = m_relPsdResults[0];
                scpiResult[45] = m_absPsdResults[0];
                scpiResult[46] = m_relPsdResults[offset + 5];
                scpiResult[47] = m_absPsdResults[offset + 5];
            }

            ConvertNanToNegative999InArray(scpiResult);
            return scpiResult;
        }

        /// <summary>
        /// Scpi 3
        /// </summary>
        protected virtual double[] ScpiResult3()
        {
            // Limit slots default to 1.0. That value remains for every slot when the measurement
            // type is neither TPRef nor PSDRef. Unlike the value arrays, NaN is not converted
            // here.
            double[] scpiResult = new double[24];
            for (int i = 0; i < 24; i++)
            {
                scpiResult[i] = 1.0d;
            }

            int numberOfChannels = CalcNumberOfChannels();

            if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
            {
                // Each slot passes offset k's enable state, one measured value and one limit to
                // LimitResult. In TPRef mode the lower relative value uses NegativeOffsetLimit and
                // the upper uses PositiveOffsetLimit, while both absolute values use
                // OffsetAbsLimit.
                scpiResult[0] = LimitResult(OffsetFrequencyState[0].Value, m_averagedRelResults[5], NegativeOffsetLimit[0].Value);
                scpiResult[1] = LimitResult(OffsetFrequencyState[0].Value, m_averagedAbsResults[5], OffsetAbsLimit[0].Value);
                scpiResult[2] = LimitResult(OffsetFrequencyState[0].Value, m_averagedRelResults[numberOfChannels + 6], PositiveOffsetLimit[0].Value);
                scpiResult[3] = LimitResult(OffsetFrequencyState[0].Value, m_averagedAbsResults[numberOfChannels + 6], OffsetAbsLimit[0].Value);
                scpiResult[4] = LimitResult(OffsetFrequencyState[1].Value, m_averagedRelResults[4], NegativeOffsetLimit[1].Value);
                scpiResult[5] = LimitResult(OffsetFrequencyState[1].Value, m_averagedAbsResults[4], OffsetAbsLimit[1].Value);
                scpiResult[6] = LimitResult(OffsetFrequencyState[1].Value, m_averagedRelResults[numberOfChannels + 7], PositiveOffsetLimit[1].Value);
                scpiResult[7] = LimitResult(OffsetFrequencyState[1].Value, m_averagedAbsResults[numberOfChannels + 7], OffsetAbsLimit[1].Value);
                scpiResult[8] = LimitResult(OffsetFrequencyState[2].Value, m_averagedRelResults[3], NegativeOffsetLimit[2].Value);
                scpiResult[9] = LimitResult(OffsetFrequencyState[2].Value, m_averagedAbsResults[3], OffsetAbsLimit[2].Value);
                scpiResult[10] = LimitResult(OffsetFrequencyState[2].Value, m_averagedRelResults[numberOfChannels + 8], PositiveOffsetLimit[2].Value);
                scpiResult[11] = LimitResult(OffsetFrequencyState[2].Value, m_averagedAbsResults[numberOfChannels + 8], OffsetAbsLimit[2].Value);
                scpiResult[12] = LimitResult(OffsetFrequencyState[3].Value, m_averagedRelResults[2], NegativeOffsetLimit[3].Value);
                scpiResult[13] = LimitResult(OffsetFrequencyState[3].Value, m_averagedAbsResults[2], OffsetAbsLimit[3].Value);
                scpiResult[14] = LimitResult(OffsetFrequencyState[3].Value, m_averagedRelResults[numberOfChannels + 9], PositiveOffsetLimit[3].Value);
                scpiResult[15] = LimitResult(OffsetFrequencyState[3].Value, m_averagedAbsResults[numberOfChannels + 9], OffsetAbsLimit[3].Value);
                scpiResult[16] = LimitResult(OffsetFrequencyState[4].Value, m_averagedRelResults[1], NegativeOffsetLimit[4].Value);
                scpiResult[17] = LimitResult(OffsetFrequencyState[4].Value, m_averagedAbsResults[1], OffsetAbsLimit[4].Value);
                scpiResult[18] = LimitResult(OffsetFrequencyState[4].Value, m_averagedRelResults[numberOfChannels + 10], PositiveOffsetLimit[4].Value);
                scpiResult[19] = LimitResult(OffsetFrequencyState[4].Value, m_averagedAbsResults[numberOfChannels + 10], OffsetAbsLimit[4].Value);
                scpiResult[20] = LimitResult(OffsetFrequencyState[5].Value, m_averagedRelResults[0], NegativeOffsetLimit[5].Value);
                scpiResult[21] = LimitResult(OffsetFrequencyState[5].Value, m_averagedAbsResults[0], OffsetAbsLimit[5].Value);
                scpiResult[22] = LimitResult(OffsetFrequencyState[5].Value, m_averagedRelResults[numberOfChannels + 11], PositiveOffsetLimit[5].Value);
                scpiResult[23] = LimitResult(OffsetFrequencyState[5].Value, m_averagedAbsResults[numberOfChannels + 11], OffsetAbsLimit[5].Value);
            }
            else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
            {
                // In PSDRef mode the same PsdRelativeLimit entry checks both the lower and upper
                // relative values of an offset.
                scpiResult[0] = LimitResult(OffsetFrequencyState[0].Value, m_relPsdResults[5], PsdRelativeLimit[0].Value);
                scpiResult[1] = LimitResult(OffsetFrequencyState[0].Value, m_absPsdResults[5], OffsetAbsLimit[0].Value);
                scpiResult[2] = LimitResult(OffsetFrequencyState[0].Value, m_relPsdResults[numberOfChannels + 6], PsdRelativeLimit[0].Value);
                scpiResult[3] = LimitResult(OffsetFrequencyState[0].Value, m_absPsdResults[numberOfChannels + 6], OffsetAbsLimit[0].Value);
                scpiResult[4] = LimitResult(OffsetFrequencyState[1].Value, m_relPsdResults[4], PsdRelativeLimit[1].Value);
                scpiResult[5] = LimitResult(OffsetFrequencyState[1].Value, m_absPsdResults[4], OffsetAbsLimit[1].Value);
                scpiResult[6] = LimitResult(OffsetFrequencyState[1].Value, m_relPsdResults[numberOfChannels + 7], PsdRelativeLimit[1].Value);
                scpiResult[7] = LimitResult(OffsetFrequencyState[1].Value, m_absPsdResults[numberOfChannels + 7], OffsetAbsLimit[1].Value);
                scpiResult[8] = LimitResult(OffsetFrequencyState[2].Value, m_relPsdResults[3], PsdRelativeLimit[2].Value);
                scpiResult[9] = LimitResult(OffsetFrequencyState[2].Value, m_absPsdResults[3], OffsetAbsLimit[2].Value);
                scpiResult[10] = LimitResult(OffsetFrequencyState[2].Value, m_relPsdResults[numberOfChannels + 8], PsdRelativeLimit[2].Value);
                scpiResult[11] = LimitResult(OffsetFrequencyState[2].Value, m_absPsdResults[numberOfChannels + 8], OffsetAbsLimit[2].Value);
                scpiResult[12] = LimitResult(OffsetFrequencyState[3].Value, m_relPsdResults[2], PsdRelativeLimit[3].Value);
                scpiResult[13] = LimitResult(OffsetFrequencyState[3].Value, m_absPsdResults[2], OffsetAbsLimit[3].Value);
                scpiResult[14] = LimitResult(OffsetFrequencyState[3].Value, m_relPsdResults[numberOfChannels + 9], PsdRelativeLimit[3].Value);
                scpiResult[15] = LimitResult(OffsetFrequencyState[3].Value, m_absPsdResults[numberOfChannels + 9], OffsetAbsLimit[3].Value);
                scpiResult[16] = LimitResult(OffsetFrequencyState[4].Value, m_relPsdResults[1], PsdRelativeLimit[4].Value);
                scpiResult[17] = LimitResult(OffsetFrequencyState[4].Value, m_absPsdResults[1], OffsetAbsLimit[4].Value);
                scpiResult[18] = LimitResult(OffsetFrequencyState[4].Value, m_relPsdResults[numberOfChannels + 10], PsdRelativeLimit[4].Value);
                scpiResult[19] = LimitResult(OffsetFrequencyState[4].Value, m_absPsdResults[numberOfChannels + 10], OffsetAbsLimit[4].Value);
                scpiResult[20] = LimitResult(OffsetFrequencyState[5].Value, m_relPsdResults[0], PsdRelativeLimit[5].Value);
                scpiResult[21] = LimitResult(OffsetFrequencyState[5].Value, m_absPsdResults[0], OffsetAbsLimit[5].Value);
                scpiResult[22] = LimitResult(OffsetFrequencyState[5].Value, m_relPsdResults[numberOfChannels + 11], PsdRelativeLimit[5].Value);
                scpiResult[23] = LimitResult(OffsetFrequencyState[5].Value, m_absPsdResults[numberOfChannels + 11], OffsetAbsLimit[5].Value);
            }

            return scpiResult;
        }

        /// <summary>
        /// Scpi 4, Upper
        /// </summary>
        protected virtual ListValue ScpiResult4()
        {
            // Trace index 0 of m_resultTraceArray is this result's source; ScpiResult5 and
            // ScpiResult6 read indices 1 and 2.
            SAListParameter<Single> traceD = m_resultTraceArray[0];
            return CreateTraceScpiResult(traceD);
        }

        /// <summary>
        /// Scpi 5, Lower
        /// </summary>
        protected virtual ListValue ScpiResult5()
        {
            SAListParameter<Single> traceO = m_resultTraceArray[1];
            return CreateTraceScpiResult(traceO);
        }

        /// <summary>
        /// Scpi 6, CarrierD
        /// </summary>
        protected virtual ListValue ScpiResult6()
        {
            SAListParameter<Single> traceC = m_resultTraceArray[2];
            return CreateTraceScpiResult(traceC);
        }

        /// <summary>
        /// The trace's own list is returned only for the FourQuadReady, TripleBandwidth and Dcr
        /// methods. For any other method, or when the trace list is null or empty, a one-element
        /// list holding _negative999 is returned instead. The result is therefore never null.
        /// </summary>
        private ListValue CreateTraceScpiResult(SAListParameter<Single> resultTrace)
        {
            ListValue scpiResult = null;

            AclrEnum.MeasurementMethod measMethod = (AclrEnum.MeasurementMethod)MeasurementMethod.Value;
            bool isAllResultsMethod = measMethod == AclrEnum.MeasurementMethod.FourQuadReady ||
                                      measMethod == AclrEnum.MeasurementMethod.TripleBandwidth ||
                                      measMethod == AclrEnum.MeasurementMethod.Dcr;

            if (isAllResultsMethod)
            {
                scpiResult = resultTrace.Value;
            }
            if (scpiResult == null || scpiResult.Length == 0)
            {
                scpiResult = new ListValue(new double[] { _negative999 });
            }

            AssertUtil.DebugAssert("", scpiResult != null);

            return scpiResult;
        }
        /// <summary>
        /// Scpi 7
        /// </summary>
        protected virtual double[] ScpiResult7()
        {
            // This array holds one relative/absolute pair per carrier, sized for the maximum
            // carrier count. Unused pairs stay NaN and are not converted to _negative999.
            int size = MAX_NUM_OF_CARRIERS * 2;
            double[] scpiResult = new double[size];
            for (int i = 0; i < size; i++)
            {
                scpiResult[i] = double.NaN;
            }

            int numberOfChannels = CalcNumberOfChannels();
            int offset = 6;

            if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
            {
                for (int i = 0; i < numberOfChannels; i++)
                {
                    double validValueRel = m_averagedRelResults[offset + i];
                    // A relative value is copied only when ValidValue accepts it; otherwise its
                    // slot keeps NaN. The absolute value next to it is copied unconditionally.
                    if (ValidValue(validValueRel))
                    {
                        scpiResult[i * 2] = validValueRel;
                    }
                    scpiResult[i * 2 + 1] = m_averagedAbsResults[offset + i];
                }
            }
            else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
            {
                for (int i = 0; i < numberOfChannels; i++)
                {
                    double validValueRel = m_relPsdResults[offset + i];
                    if (ValidValue(validValueRel))
                    {
                        scpiResult[i * 2] = validValueRel;
                    }
                    scpiResult[i * 2 + 1] = m_absPsdResults[offset + i];
                }
            }

            return scpiResult;
        }

        /// <summary>
        /// Scpi 8
        /// </summary>
        protected virtual double[] ScpiResult8()
        {
            // Returns null in this class. SetScpi8Results below fills an array that the caller
            // provides.
            return null;
        }

        /// <summary>
        /// Scpi 9
        /// </summary>
        protected virtual double[] ScpiResult9()
        {
            // Inner-offset limit results use four slots per Offset value, in the order
            // Enum.GetValues returns them: lower relative, lower absolute, upper relative, upper
            // absolute. Slots default to 1.0.
            double[] scpiResult = new double[24];
            for (int i = 0; i < 24; i++)
            {
                scpiResult[i] = 1.0d;
            }

            int resultIndex = 0;

            // TPRef selects the inner total-power results and carrier relative limits. Any other
            // measurement type selects the inner PSD results and PSD relative limits.
            bool useTotalCarRelativeLimitForResults = (MeasurementType)m_measurementType.Value == MeasurementType.TPRef;

            var offsetAbsLimits = InnerOffsetAbsLimit;

            // The lower and upper relative limits come from the same array here, so both sides of
            // an offset are checked against one limit.
            var activeLowerRelLimits = useTotalCarRelativeLimitForResults ? InnerCarRelativeLimit : InnerOffsetPsdRelLimArray;
            var activeUpperRelLimits = useTotalCarRelativeLimitForResults ? InnerCarRelativeLimit : InnerOffsetPsdRelLimArray;

            var offsetRelResults = useTotalCarRelativeLimitForResults ? m_averagedRelResultsForInner : m_relPsdResultsForInner;
            var offsetAbsResults = useTotalCarRelativeLimitForResults ? m_averagedAbsResultsForInner : m_absPsdResultsForInner;

            foreach (Offset offset in Enum.GetValues(typeof(Offset)))
            {
                int offsetIndex = (int)offset;
                // The map converts an offset into the positions of its lower and upper results in
                // the inner result arrays.
                int lowerIndex = (int)(OffsetInnerResultIndexPairMap[offset].Lower);
                int upperIndex = (int)(OffsetInnerResultIndexPairMap[offset].Upper);
                // The check uses only the lower index. When the inner arrays are too short, the
                // offset's four slots are skipped and keep 1.0, and resultIndex still advances so
                // later offsets stay in their slots.
                if (offsetRelResults.Length > lowerIndex && offsetAbsResults.Length > lowerIndex)
                {
                    bool offsetState = InnerOffsetFrequencyState[offsetIndex].Value;

                    scpiResult[resultIndex++] = LimitResult(offsetState, offsetRelResults[lowerIndex], activeLowerRelLimits[offsetIndex].Value);
                    scpiResult[resultIndex++] = LimitResult(offsetState, offsetAbsResults[lowerIndex], offsetAbsLimits[offsetIndex].Value);
                    scpiResult[resultIndex++] = LimitResult(offsetState, offsetRelResults[upperIndex], activeUpperRelLimits[offsetIndex].Value);
                    scpiResult[resultIndex++] = LimitResult(offsetState, offsetAbsResults[upperIndex], offsetAbsLimits[offsetIndex].Value);
                }
                else
                {
                    resultIndex += 4;
                }
            }

            // The debug assertion expects exactly 24 slots to be used, that is, four for each
            // Offset value.
            AssertUtil.DebugAssert("Invalid scpiResult index", resultIndex == 24);
            return scpiResult;
        }

        /// <summary>
        /// SCPIResult 10
        /// </summary>
        protected virtual double[] ScpiResult10()
        {
            // The result holds ten values per available offset side. The array is sized from the
            // active outer side count, plus the active inner side count when inner offsets are
            // available. The available-side flags checked below must agree with those counts, or
            // the writes run past the array's end.
            bool isModeTp = ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef);
            int offsetCount = GetActiveOuterOffsetSideCount();
            if (AreInnerOffsetsAvailable())
            {
                offsetCount += GetActiveInnerOffsetSideCount();
            }
            double[] apiArrayResult = new double[offsetCount * 10];

            

            int index = 0;

            // One extractor is reused for every record. Its holder and side are reset before each
            // call, and IsPsd is true whenever the type is not TPRef.
            var resultExtractor = new OffsetAbsAndRelResultExtractor()
            {
                IsPsd = !isModeTp,
                PsdUnit = (PowerSpectralDensityUnit)m_psdUnit.Value
            };

            // Outer offsets are written first, each lower side before its upper side. Their
            // records start with 2, and inner records start with 1.
            foreach (IOffsetResultsHolder outerOffsetResultsHolder in this.AcpResults.OffsetResults)
            {
                if (outerOffsetResultsHolder.LowerResultAvailable)
                {
                    resultExtractor.OffsetResultsHolder = outerOffsetResultsHolder;
                    resultExtractor.OffsetSide = OffsetAbsAndRelResultExtractor.ResultSide.Lower;
                    SetScpiResult10Array(resultExtractor, 2, 1, apiArrayResult, ref index);
                }

                if (outerOffsetResultsHolder.UpperResultAvailable)
                {
                    resultExtractor.OffsetResultsHolder = outerOffsetResultsHolder;
                    resultExtractor.OffsetSide = OffsetAbsAndRelResultExtractor.ResultSide.Upper;
                    SetScpiResult10Array(resultExtractor, 2, 2, apiArrayResult, ref index);
                }
            }

            // Inner offset results may be null, and then only outer records are written.
            if (AcpResults.InnerOffsetResults != null)
            {
                foreach (IOffsetResultsHolder innerOffsetResultsHolder in this.AcpResults.InnerOffsetResults)
                {
                    if (innerOffsetResultsHolder.LowerResultAvailable)
                    {
                        resultExtractor.OffsetResultsHolder = innerOffsetResultsHolder;
                        resultExtractor.OffsetSide = OffsetAbsAndRelResultExtractor.ResultSide.Lower;
                        SetScpiResult10Array(resultExtractor, 1, 1, apiArrayResult, ref index);
                    }

                    if (innerOffsetResultsHolder.UpperResultAvailable)
                    {
                        resultExtractor.OffsetResultsHolder = innerOffsetResultsHolder;
                        resultExtractor.OffsetSide = OffsetAbsAndRelResultExtractor.ResultSide.Upper;
                        SetScpiResult10Array(resultExtractor, 1, 2, apiArrayResult, ref index);
                    }
                }
            }

            // This reverses the convention of the other arrays: any _negative999 the extractor
            // produced is reported as NaN.
            Replace999WithNan(apiArrayResult);

            return apiArrayResult;
        }

        /// <summary>
        /// Writes one ten-value record and advances the caller's index by ten through ref. The
        /// fields are: the inner/outer marker, the offset's enum value plus one, 1 for lower or 2
        /// for upper, relative, absolute, reference, two reference indices, and two zeros. Example:
        /// an outer upper side of the offset whose enum value is 1 starts with 2, 2, 2.
        /// </summary>
        private static void SetScpiResult10Array(OffsetAbsAndRelResultExtractor extractor, int innerOuterIndicator, int lowerUpperIndicator,
                                                                                                    IList<double> scpiResult, ref int index)
        {
            scpiResult[index++] = innerOuterIndicator;
            scpiResult[index++] = (double)(extractor.OffsetResultsHolder.Offset) + 1;
            scpiResult[index++] = lowerUpperIndicator;
            scpiResult[index++] = extractor.GetRelativeResult();
            scpiResult[index++] = extractor.GetAbsoluteResult();
            scpiResult[index++] = extractor.GetReferenceResult();
            scpiResult[index++] = extractor.GetReferenceIndex1();
            scpiResult[index++] = extractor.GetReferenceIndex2();
            scpiResult[index++] = 0.0f;
            scpiResult[index++] = 0.0f;
        }
        /// <summary>
        /// The comparison uses a tolerance of 1e-10 rather than exact equality. Values within that
        /// distance of _negative999 become NaN in place.
        /// </summary>
        protected static void Replace999WithNan(double[] scpiResult)
        {
            for (int i = 0; i < scpiResult.Length; i++)
            {
                if (Math.Abs(scpiResult[i] - _negative999) < 0.0000000001d)
                {
                    scpiResult[i] = double.NaN;
                }
            }
        }

        /// <summary>
        /// Fills slots 2 and following of an array the caller supplies; slots 0 and 1 are left as
        /// they are. With left/right referencing, slots 2 and 3 get the left and right reference
        /// powers. Otherwise slot 2 gets 0 and slot 3 the single reference power.
        /// </summary>
        protected void SetScpi8Results(double oneRefPower, double leftRefPower, double rightRefPower,
            double[] offsetRelResults, double[] offsetAbsResults, double[] scpiResult8)
        {
            if (IsLeftAndRighReference())
            {
                scpiResult8[2] = leftRefPower;
                scpiResult8[3] = rightRefPower;
            }
            else // 1RF
            {
                scpiResult8[2] = 0;
                scpiResult8[3] = oneRefPower;
            }
            
            int resultIndex = 4;
            // Each InnerResultIndex value, in value order, adds a relative/absolute pair starting
            // at slot 4. The array length must therefore be 4 plus twice the number of enum
            // values, which the debug assertion checks.
            Array indexArray = Enum.GetValues(typeof(InnerResultIndex));
            foreach (int innerResultIndex in indexArray)
            {
                scpiResult8[resultIndex++] = offsetRelResults[innerResultIndex];
                scpiResult8[resultIndex++] = offsetAbsResults[innerResultIndex];
            }

            AssertUtil.DebugAssert("", resultIndex == scpiResult8.Length);
        }

        /// <summary>
        /// Returns true in this class, so SetScpi8Results writes left and right reference powers
        /// unless a subclass overrides this.
        /// </summary>
        protected virtual bool IsLeftAndRighReference()
        {
            return true;
        }

        #endregion ScpiArray

        #region Result Mapping

        /// <summary>
        /// These maps relate outer and inner result indices to array positions, to offsets and to
        /// offset sides. The position maps have protected setters; the offset and side maps can
        /// only be set inside this class.
        /// </summary>
        public IDictionary<OuterResultIndex, int> OuterResultIndexMap { get; protected set; }
        public IDictionary<OuterResultIndex, Offset> OuterResultIndexOffsetMap { get; private set; }
        public IDictionary<OuterResultIndex, OffsetSideSelection> OuterResultIndexOffsetSideMap { get; private set; }

        public IDictionary<InnerResultIndex, int> InnerResultIndexMap { get; protected set; }
        public IDictionary<InnerResultIndex, Offset> InnerResultIndexOffsetMap { get; private set; }
        public IDictionary<InnerResultIndex, OffsetSideSelection> InnerResultIndexOffsetSideMap { get; private set; }
              
        #endregion //Result Mapping


        /// <summary>
        /// Returns the same _negative999 marker that the result arrays use for missing values;
        /// subclasses can override it.
        /// </summary>
        protected virtual double InvalidValueDouble
        {
            get
            {
                return _negative999;
            }
        }

        /// <summary>
        /// The license helper is created by CreateLicenseUtil on first access and cached in
        /// _licenseUtil. Later reads return the cached instance.
        /// </summary>
        private ILicenseUtilWrapper LicenseUtil
        {
            get
            {
                return _licenseUtil ?? (_licenseUtil = CreateLicenseUtil());
            }
        }
    }
}
