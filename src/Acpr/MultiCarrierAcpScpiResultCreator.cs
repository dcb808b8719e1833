/*
 * Turns multi-carrier ACP results into the flat 28-value array returned for the first SCPI result
 * form. CreateScpi1Result checks that the data is MultiCarrierAcpScpiResultData and picks one of
 * four builders. The choice depends on the measurement type (total power or PSD reference) and on
 * whether the power reference uses left and right carriers. It then replaces every NaN in the
 * built array with -999. Each builder puts 0 in slot 0, the total carrier value in slot 1, and
 * reference values in slots 2 and 3. Slots 4 to 27 hold six rows of relative and absolute pairs
 * taken from both ends of the source arrays.
 */
using System;
using System.Collections.Generic;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    public class MultiCarrierAcpScpiResultCreator : AcpScpiResultCreator
    {
        /// <summary>
        /// Used to pre-fill the builders' arrays and to replace NaN results, so the returned array
        /// holds no NaN.
        /// </summary>
        private const double Negative999 = -999;

        public override double[] CreateScpi1Result(int numberOfCarriers, AcpScpiResultData data)
        {
            double[] result = null;

            // The as cast gives null for a plain AcpScpiResultData, which is reported as an
            // ArgumentException instead of failing later on a missing left or right result.
            var mcData = data as MultiCarrierAcpScpiResultData;
            if (mcData == null) throw new ArgumentException("This class expectes MultiCarrierAcpScpiResultData.");
            
            // The left-and-right reference is tested before the plain reference types. So with
            // LandRCarriers, the left/right builders are chosen for either measurement type.
            var psdLandR = (mcData.PowerRefType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers);
            var tpRef = (mcData.MeasurementType == MeasurementType.TPRef);
            var psdRef = (mcData.MeasurementType == MeasurementType.PSDRef);

            // Example: TPRef with LandRCarriers uses the left/right total power builder, while
            // TPRef with any other reference type uses the plain total power builder.
            if (tpRef &&  psdLandR) result = CreateScpi1ResultTotalPowerLeftAndRight(numberOfCarriers, mcData);
            else if (psdRef && psdLandR) result = CreateScpi1ResultPsdLeftAndRight(numberOfCarriers, mcData);
            else if (tpRef) result = CreateScpi1ResultTotalPowerRef(numberOfCarriers, mcData);
            else if (psdRef) result = CreateScpi1ResultPsdRef(numberOfCarriers, mcData);

            // Runs on the finished array in place, after whichever builder was chosen.
            ConvertNanToNegative999InArray(result);

            return result;
        }

        /// <summary>
        /// Layout shared by all four builders: row k (0 to 5) writes relative then absolute values
        /// from source index 5 - k into slots 4+4k and 5+4k, and from index 6 + numberOfCarriers +
        /// k into slots 6+4k and 7+4k. With numberOfCarriers = 2, row 0 reads indices 5 and 8 and
        /// row 5 reads 0 and 13. Each source array therefore needs at least 12 + numberOfCarriers
        /// entries, and indices 6 to 5 + numberOfCarriers are not read.
        /// </summary>
        private double[] CreateScpi1ResultPsdRef(int numberOfCarriers, MultiCarrierAcpScpiResultData data)
        {
            var result = new double[28];

            for (int i = 0; i < 28; i++)
            {
                result[i] = Negative999;
            }

            // Slot 2 is 0 in the single-reference builders; the left/right builders put the left
            // and right reference values in slots 2 and 3.
            result[0] = 0;
            result[1] = data.TotalCarrierPsd;
            result[2] = 0;
            result[3] = data.ReferenceCarrierPsd;
            // Lower indices count down from 5 and upper indices count up from 6 +
            // numberOfCarriers, so each row pairs entries equally far from the middle block of
            // numberOfCarriers entries.
            result[4] = data.RelPsdResults[5];
            result[5] = data.AbsPsdResults[5];
            result[6] = data.RelPsdResults[6 + numberOfCarriers];
            result[7] = data.AbsPsdResults[6 + numberOfCarriers];
            result[8] = data.RelPsdResults[4];
            result[9] = data.AbsPsdResults[4];
            result[10] = data.RelPsdResults[6 + numberOfCarriers + 1];
            result[11] = data.AbsPsdResults[6 + numberOfCarriers + 1];
            result[12] = data.RelPsdResults[3];
            result[13] = data.AbsPsdResults[3];
            result[14] = data.RelPsdResults[6 + numberOfCarriers + 2];
            result[15] = data.AbsPsdResults[6 + numberOfCarriers + 2];
            result[16] = data.RelPsdResults[2];
            result[17] = data.AbsPsdResults[2];
            result[18] = data.RelPsdResults[6 + numberOfCarriers + 3];
            result[19] = data.AbsPsdResults[6 + numberOfCarriers + 3];
            result[20] = data.RelPsdResults[1];
            result[21] = data.AbsPsdResults[1];
            result[22] = data.RelPsdResults[6 + numberOfCarriers + 4];
            result[23] = data.AbsPsdResults[6 + numberOfCarriers + 4];
            result[24] = data.RelPsdResults[0];
            result[25] = data.AbsPsdResults[0];
            result[26] = data.RelPsdResults[6 + numberOfCarriers + 5];
            result[27] = data.AbsPsdResults[6 + numberOfCarriers + 5];
            return result;
        }

        /// <summary>
        /// Same layout as the PSD reference builder, but it reads TotalCarrierPower, ReferencePower
        /// and the averaged relative and absolute arrays.
        /// </summary>
        private double[] CreateScpi1ResultTotalPowerRef(int numberOfCarriers, MultiCarrierAcpScpiResultData data)
        {
            var result = new double[28];
            for (int i = 0; i < 28; i++)
            {
                result[i] = Negative999;
            }

            result[0] = 0;
            result[1] = data.TotalCarrierPower;
            result[2] = 0;
            result[3] = data.ReferencePower;
            result[4] = data.AveragedRelResults[5];
            result[5] = data.AveragedAbsResults[5];
            result[6] = data.AveragedRelResults[6 + numberOfCarriers];
            result[7] = data.AveragedAbsResults[6 + numberOfCarriers];
            result[8] = data.AveragedRelResults[4];
            result[9] = data.AveragedAbsResults[4];
            result[10] = data.AveragedRelResults[6 + numberOfCarriers + 1];
            result[11] = data.AveragedAbsResults[6 + numberOfCarriers + 1];
            result[12] = data.AveragedRelResults[3];
            result[13] = data.AveragedAbsResults[3];
            result[14] = data.AveragedRelResults[6 + numberOfCarriers + 2];
            result[15] = data.AveragedAbsResults[6 + numberOfCarriers + 2];
            result[16] = data.AveragedRelResults[2];
            result[17] = data.AveragedAbsResults[2];
            result[18] = data.AveragedRelResults[6 + numberOfCarriers + 3];
            result[19] = data.AveragedAbsResults[6 + numberOfCarriers + 3];
            result[20] = data.AveragedRelResults[1];
            result[21] = data.AveragedAbsResults[1];
            result[22] = data.AveragedRelResults[6 + numberOfCarriers + 4];
            result[23] = data.AveragedAbsResults[6 + numberOfCarriers + 4];
            result[24] = data.AveragedRelResults[0];
            result[25] = data.AveragedAbsResults[0];
            result[26] = data.AveragedRelResults[6 + numberOfCarriers + 5];
            result[27] = data.AveragedAbsResults[6 + numberOfCarriers + 5];
            return result;
        }

        /// <summary>
        /// Same layout as the PSD reference builder, except that slots 2 and 3 take RefPsd from the
        /// left and right single-reference results, so both must be set.
        /// </summary>
        private double[] CreateScpi1ResultPsdLeftAndRight(int numberOfCarriers, MultiCarrierAcpScpiResultData data)
        {
            var result = new double[28];
            for (int i = 0; i < 28; i++)
            {
                result[i] = Negative999;
            }

            result[0] = 0;
            result[1] = data.TotalCarrierPsd;
            result[2] = data.AcpSingleRefCarrierResultLeft.RefPsd;
            result[3] = data.AcpSingleRefCarrierResultRight.RefPsd;
            result[4] = data.RelPsdResults[5];
            result[5] = data.AbsPsdResults[5];
            result[6] = data.RelPsdResults[6 + numberOfCarriers];
            result[7] = data.AbsPsdResults[6 + numberOfCarriers];
            result[8] = data.RelPsdResults[4];
            result[9] = data.AbsPsdResults[4];
            result[10] = data.RelPsdResults[6 + numberOfCarriers + 1];
            result[11] = data.AbsPsdResults[6 + numberOfCarriers + 1];
            result[12] = data.RelPsdResults[3];
            result[13] = data.AbsPsdResults[3];
            result[14] = data.RelPsdResults[6 + numberOfCarriers + 2];
            result[15] = data.AbsPsdResults[6 + numberOfCarriers + 2];
            result[16] = data.RelPsdResults[2];
            result[17] = data.AbsPsdResults[2];
            result[18] = data.RelPsdResults[6 + numberOfCarriers + 3];
            result[19] = data.AbsPsdResults[6 + numberOfCarriers + 3];
            result[20] = data.RelPsdResults[1];
            result[21] = data.AbsPsdResults[1];
            result[22] = data.RelPsdResults[6 + numberOfCarriers + 4];
            result[23] = data.AbsPsdResults[6 + numberOfCarriers + 4];
            result[24] = data.RelPsdResults[0];
            result[25] = data.AbsPsdResults[0];
            result[26] = data.RelPsdResults[6 + numberOfCarriers + 5];
            result[27] = data.AbsPsdResults[6 + numberOfCarriers + 5];
            return result;
        }

        /// <summary>
        /// Total power counterpart of the left/right builder: slots 2 and 3 take RefPowerInDBm from
        /// the left and right results, and the rows read the averaged arrays.
        /// </summary>
        private double[] CreateScpi1ResultTotalPowerLeftAndRight(int numberOfCarriers, MultiCarrierAcpScpiResultData data)
        {
            var result = new double[28];
            for (int i = 0; i < 28; i++)
            {
                result[i] = Negative999;
            }

            result[0] = 0;
            result[1] = data.TotalCarrierPower;
            result[2] = data.AcpSingleRefCarrierResultLeft.RefPowerInDBm;
            result[3] = data.AcpSingleRefCarrierResultRight.RefPowerInDBm;
            result[4] = data.AveragedRelResults[5];
            result[5] = data.AveragedAbsResults[5];
            result[6] = data.AveragedRelResults[6 + numberOfCarriers];
            result[7] = data.AveragedAbsResults[6 + numberOfCarriers];
            result[8] = data.AveragedRelResults[4];
            result[9] = data.AveragedAbsResults[4];
            result[10] = data.AveragedRelResults[6 + numberOfCarriers + 1];
            result[11] = data.AveragedAbsResults[6 + numberOfCarriers + 1];
            result[12] = data.AveragedRelResults[3];
            result[13] = data.AveragedAbsResults[3];
            result[14] = data.AveragedRelResults[6 + numberOfCarriers + 2];
            result[15] = data.AveragedAbsResults[6 + numberOfCarriers + 2];
            result[16] = data.AveragedRelResults[2];
            result[17] = data.AveragedAbsResults[2];
            result[18] = data.AveragedRelResults[6 + numberOfCarriers + 3];
            result[19] = data.AveragedAbsResults[6 + numberOfCarriers + 3];
            result[20] = data.AveragedRelResults[1];
            result[21] = data.AveragedAbsResults[1];
            result[22] = data.AveragedRelResults[6 + numberOfCarriers + 4];
            result[23] = data.AveragedAbsResults[6 + numberOfCarriers + 4];
            result[24] = data.AveragedRelResults[0];
            result[25] = data.AveragedAbsResults[0];
            result[26] = data.AveragedRelResults[6 + numberOfCarriers + 5];
            result[27] = data.AveragedAbsResults[6 + numberOfCarriers + 5];
            return result;
        }

        /// <summary>
        /// Works in place through IList, so it accepts the double arrays built above; values that
        /// are not NaN, infinities included, are left unchanged.
        /// </summary>
        protected static void ConvertNanToNegative999InArray(IList<double> scpiResult)
        {
            for (int i = 0; i < scpiResult.Count; i++)
            {
                if (Double.IsNaN(scpiResult[i]))
                {
                    scpiResult[i] = Negative999;
                }
            }
        }
    }

    /// <summary>
    /// Input for the builders. PowerRefType and MeasurementType drive the branch choice, and only
    /// the fields of the chosen measurement type are read: the Psd group for PSDRef, the power and
    /// averaged group for TPRef.
    /// </summary>
    public class AcpScpiResultData
    {
        public PowerRefTypeStateFactory.PowerRefType PowerRefType { get; set; }
        public MeasurementType MeasurementType { get; set; }
        public Double TotalCarrierPsd {get;set;}
        public Double ReferenceCarrierPsd { get; set; }
        public double[] RelPsdResults { get; set; }
        public double[] AbsPsdResults { get; set; }

        public Double TotalCarrierPower { get; set; }
        public Double ReferencePower { get; set; }
        public double[] AveragedRelResults { get; set; }
        public double[] AveragedAbsResults { get; set; }
    }

    /// <summary>
    /// Adds the left and right single-reference results, which the builders read only when
    /// PowerRefType is LandRCarriers.
    /// </summary>
    public class MultiCarrierAcpScpiResultData : AcpScpiResultData
    {
        public AcpSingleRefCarrierResult AcpSingleRefCarrierResultLeft { get; set; }
        public AcpSingleRefCarrierResult AcpSingleRefCarrierResultRight { get; set; }
    }
}
