/*
 * Packs the analog-demodulation scalar metrics into one flat array of doubles and hands it to the
 * inherited AddMeasResult. The constructor pulls the ADemodResults object out of the data
 * dictionary under the key "Metrics" and keeps the measurement name. AddResults, an override
 * called through the base class, then uses that name to pick one of two fixed layouts. Every
 * measurement other than "FMSTereo" gets 17 values, while "FMSTereo" gets 94 values in composite,
 * mono, stereo, left, right, pilot and RDS groups. Each value is identified only by its position
 * in the array, so the index order is what readers of the result depend on.
 */
namespace BriroDor.Measurements.ADemod
{
    using BriroDor.Application;
    using Keysight.SA.Data;

    public class ADemodMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Results object taken from the dictionary once, at construction; AddResults reads its
        /// Metrics member on every call.
        /// </summary>
        private ADemodResults _results;
        /// <summary>
        /// Measurement name fixed at construction; it alone decides which array layout AddResults
        /// writes.
        /// </summary>
        private string _measName;

        /// <summary>
        /// Passes every argument to the base constructor first, then keeps the two values
        /// AddResults needs.
        /// </summary>
        public ADemodMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary data, string appName, string measName) :
        base(measSyncObject, keys, data, appName, measName)
        {
            // A "Metrics" entry of any other type makes this cast throw InvalidCastException, so
            // the serializer can only be built for data holding ADemodResults under that key.
            _results = (ADemodResults)data["Metrics"];
            _measName = measName;
        }


        /// <summary>
        /// Builds a fresh array on every call, sized exactly to the chosen layout, and fills every
        /// slot before the single AddMeasResult call, so no slot keeps its default zero.
        /// </summary>
        protected override void AddResults()
        {
            double[] resultMetrics;
            // The test is an exact, case-sensitive string comparison: only "FMSTereo" spelled this
            // way selects the stereo layout, and every other name shares the 17-value layout.
            if (_measName != "FMSTereo") // FM, PM and AM
            {
                // Seventeen slots, indices 0 to 16. A new metric must be appended at the end,
                // because inserting one in the middle shifts every later index.
                resultMetrics = new double[17];
                resultMetrics[0] = _results.Metrics.CarrierPower;
                resultMetrics[1] = _results.Metrics.CarrierFreqError;
                resultMetrics[2] = _results.Metrics.ModulationRate;
                resultMetrics[3] = _results.Metrics.SINAD;
                resultMetrics[4] = _results.Metrics.DistortionOverTotalPower;
                resultMetrics[5] = _results.Metrics.THD;
                // Indices 6 to 9 hold the positive, negative and mid peak and the RMS, and indices
                // 10 to 13 hold their Maxhold counterparts in the same order, so slot n+4 is the
                // max-hold partner of slot n.
                resultMetrics[6] = _results.Metrics.PosPeak;
                resultMetrics[7] = _results.Metrics.NegPeak;
                resultMetrics[8] = _results.Metrics.MidPeak;
                resultMetrics[9] = _results.Metrics.RMS;
                resultMetrics[10] = _results.Metrics.PosPeakMaxhold;
                resultMetrics[11] = _results.Metrics.NegPeakMaxhold;
                resultMetrics[12] = _results.Metrics.MidPeakMaxhold;
                resultMetrics[13] = _results.Metrics.RMSMaxhold;
                resultMetrics[14] = _results.Metrics.RMSRatio;
                resultMetrics[15] = _results.Metrics.RMSRef;
                resultMetrics[16] = _results.Metrics.SNR;
            }
            else  // FM Stereo
            {
                // Ninety-four slots, indices 0 to 93. The first two match the other layout
                // (carrier power and frequency error), then fixed groups follow: 2 to 5
                // stereo-level figures, 6 to 17 MPX, 18 to 30 mono, 31 to 41 stereo, 42 to 55
                // left, 56 to 69 right, 70 to 80 pilot and 81 to 93 RDS.
                resultMetrics = new double[94];
                resultMetrics[0] = _results.Metrics.CarrierPower;
                resultMetrics[1] = _results.Metrics.CarrierFreqError;
                resultMetrics[2] = _results.Metrics.StereoFreqErr;
                resultMetrics[3] = _results.Metrics.StereoPhaseErr;
                resultMetrics[4] = _results.Metrics.LeftToRightInDB;
                resultMetrics[5] = _results.Metrics.MonoToStereoInDB;
                resultMetrics[6] = _results.Metrics.MPXSINAD;
                resultMetrics[7] = _results.Metrics.MPXDistortion;
                resultMetrics[8] = _results.Metrics.MPXDevPosPk;
                resultMetrics[9] = _results.Metrics.MPXDevNegPk;
                resultMetrics[10] = _results.Metrics.MPXDevMidPk;
                resultMetrics[11] = _results.Metrics.MPXDevRMS;
                resultMetrics[12] = _results.Metrics.MPXDevPosPkMaxhold;
                resultMetrics[13] = _results.Metrics.MPXDevNegPkMaxhold;
                resultMetrics[14] = _results.Metrics.MPXDevMidPkMaxhold;
                resultMetrics[15] = _results.Metrics.MPXDevRMSMaxhold;
                resultMetrics[16] = _results.Metrics.MPXDevRMSRatio;
                resultMetrics[17] = _results.Metrics.MPXDevRMSRef;
                resultMetrics[18] = _results.Metrics.MonoModFreq;
                resultMetrics[19] = _results.Metrics.MonoSINAD;
                resultMetrics[20] = _results.Metrics.MonoDistortion;
                resultMetrics[21] = _results.Metrics.MonoDevPosPk;
                resultMetrics[22] = _results.Metrics.MonoDevNegPk;
                resultMetrics[23] = _results.Metrics.MonoDevMidPk;
                resultMetrics[24] = _results.Metrics.MonoDevRMS;
                resultMetrics[25] = _results.Metrics.MonoDevPosPkMaxhold;
                resultMetrics[26] = _results.Metrics.MonoDevNegPkMaxhold;
                resultMetrics[27] = _results.Metrics.MonoDevMidPkMaxhold;
                resultMetrics[28] = _results.Metrics.MonoDevRMSMaxhold;
                resultMetrics[29] = _results.Metrics.MonoDevRMSRatio;
                resultMetrics[30] = _results.Metrics.MonoDevRMSRef;
                // The stereo group has no SINAD or distortion entries, so it holds only the
                // modulation frequency plus ten deviation values, 31 to 41; the pilot group at 70
                // to 80 has the same shape.
                resultMetrics[31] = _results.Metrics.StereoModFreq;
                resultMetrics[32] = _results.Metrics.StereoDevPosPk;
                resultMetrics[33] = _results.Metrics.StereoDevNegPk;
                resultMetrics[34] = _results.Metrics.StereoDevMidPk;
                resultMetrics[35] = _results.Metrics.StereoDevRMS;
                resultMetrics[36] = _results.Metrics.StereoDevPosPkMaxhold;
                resultMetrics[37] = _results.Metrics.StereoDevNegPkMaxhold;
                resultMetrics[38] = _results.Metrics.StereoDevMidPkMaxhold;
                resultMetrics[39] = _results.Metrics.StereoDevRMSMaxhold;
                resultMetrics[40] = _results.Metrics.StereoDevRMSRatio;
                resultMetrics[41] = _results.Metrics.StereoDevRMSRef;
                // Left and right take 14 slots each because they carry a THD value that mono
                // lacks. Left runs 42 to 55 and right 56 to 69, so RightSINAD sits at 43 + 14 =
                // 57.
                resultMetrics[42] = _results.Metrics.LeftModFreq;
                resultMetrics[43] = _results.Metrics.LeftSINAD;
                resultMetrics[44] = _results.Metrics.LeftDistortion;
                resultMetrics[45] = _results.Metrics.LeftTHD;
                resultMetrics[46] = _results.Metrics.LeftDevPosPk;
                resultMetrics[47] = _results.Metrics.LeftDevNegPk;
                resultMetrics[48] = _results.Metrics.LeftDevMidPk;
                resultMetrics[49] = _results.Metrics.LeftDevRMS;
                resultMetrics[50] = _results.Metrics.LeftDevPosPkMaxhold;
                resultMetrics[51] = _results.Metrics.LeftDevNegPkMaxhold;
                resultMetrics[52] = _results.Metrics.LeftDevMidPkMaxhold;
                resultMetrics[53] = _results.Metrics.LeftDevRMSMaxhold;
                resultMetrics[54] = _results.Metrics.LeftDevRMSRatio;
                resultMetrics[55] = _results.Metrics.LeftDevRMSRef;
                resultMetrics[56] = _results.Metrics.RightModFreq;
                resultMetrics[57] = _results.Metrics.RightSINAD;
                resultMetrics[58] = _results.Metrics.RightDistortion;
                resultMetrics[59] = _results.Metrics.RightTHD;
                resultMetrics[60] = _results.Metrics.RightDevPosPk;
                resultMetrics[61] = _results.Metrics.RightDevNegPk;
                resultMetrics[62] = _results.Metrics.RightDevMidPk;
                resultMetrics[63] = _results.Metrics.RightDevRMS;
                resultMetrics[64] = _results.Metrics.RightDevPosPkMaxhold;
                resultMetrics[65] = _results.Metrics.RightDevNegPkMaxhold;
                resultMetrics[66] = _results.Metrics.RightDevMidPkMaxhold;
                resultMetrics[67] = _results.Metrics.RightDevRMSMaxhold;
                resultMetrics[68] = _results.Metrics.RightDevRMSRatio;
                resultMetrics[69] = _results.Metrics.RightDevRMSRef;
                resultMetrics[70] = _results.Metrics.PilotModFreq;
                resultMetrics[71] = _results.Metrics.PilotDevPosPk;
                resultMetrics[72] = _results.Metrics.PilotDevNegPk;
                resultMetrics[73] = _results.Metrics.PilotDevMidPk;
                resultMetrics[74] = _results.Metrics.PilotDevRMS;
                resultMetrics[75] = _results.Metrics.PilotDevPosPkMaxhold;
                resultMetrics[76] = _results.Metrics.PilotDevNegPkMaxhold;
                resultMetrics[77] = _results.Metrics.PilotDevMidPkMaxhold;
                resultMetrics[78] = _results.Metrics.PilotDevRMSMaxhold;
                resultMetrics[79] = _results.Metrics.PilotDevRMSRatio;
                resultMetrics[80] = _results.Metrics.PilotDevRMSRef;
                // The RDS group starts directly with ten deviation values at 81 to 90 and ends
                // with the two block counts and BLER at 91 to 93.
                resultMetrics[81] = _results.Metrics.RDSDevPosPk;
                resultMetrics[82] = _results.Metrics.RDSDevNegPk;
                resultMetrics[83] = _results.Metrics.RDSDevMidPk;
                resultMetrics[84] = _results.Metrics.RDSDevRMS;
                resultMetrics[85] = _results.Metrics.RDSDevPosPkMaxhold;
                resultMetrics[86] = _results.Metrics.RDSDevNegPkMaxhold;
                resultMetrics[87] = _results.Metrics.RDSDevMidPkMaxhold;
                resultMetrics[88] = _results.Metrics.RDSDevRMSMaxhold;
                resultMetrics[89] = _results.Metrics.RDSDevRMSRatio;
                resultMetrics[90] = _results.Metrics.RDSDevRMSRef;
                // Whatever their type in Metrics, the block counts are stored here as doubles,
                // since the array has a single element type.
                resultMetrics[91] = _results.Metrics.RDSErrBlockCount;
                resultMetrics[92] = _results.Metrics.RDSTotalBlockCount;
                resultMetrics[93] = _results.Metrics.RDSBLER;
            }

            // Both branches arrive here with exactly one array, and the first argument is 1 in
            // both layouts.
            AddMeasResult(1, resultMetrics);
        }
    }
}
