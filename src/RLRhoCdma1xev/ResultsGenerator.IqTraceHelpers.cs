using System;
using BriroDor.Dsp;
using BriroDor.Physics1xEvDo.Chan;
using BriroDor.Physics1xEvDo.Sync;
using Agilent.Common.MemoryManager;
using RangeFlt = System.Collections.Generic.IList<float>;
using ChannelDescriptor = BriroDor.Physics1xEvDo.Chan.ChannelDescriptor;
using ForwardLinkSyncWords = BriroDor.Physics1xEvDo.Sync.ForwardLinkSyncWords;


namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public partial class ResultsGenerator
    {
        #region private methods
        private double NormalizeIqTrace(ArraySegmentEx<float> iqInputTrace, ArraySegmentEx<float> iTraceToNormalized, ArraySegmentEx<float> qTraceToNormalized)
        {
            // Samples are interleaved I,Q pairs, so an odd length cannot be split and is rejected.
            if (iqInputTrace.Length % 2 != 0)
            {
                throw new ArgumentException("RLRhoCdma1xevMeasurement.NormalizeIqTrace(): The length of iqInputTrace (" + iqInputTrace.Length + ") is an odd number.");
            }

            int nDataPoints = (int)(iqInputTrace.Length / 2);

            // With no data points the ratio stays sqrt(2)/1 and the output traces are resized to
            // zero.
            double maxAbsValue = 1.0;
            if (nDataPoints > 0)
            {
                maxAbsValue = MathUtilities.MagMax(iqInputTrace);
            }
            // For example, a peak magnitude of 0.5 gives a ratio of about 2.83. A peak of zero
            // would make the ratio infinite.
            double ratio = 1.414213562372095 / maxAbsValue;

            iTraceToNormalized.Resize(nDataPoints);
            qTraceToNormalized.Resize(nDataPoints);
            for (int i = 0; i < nDataPoints; i++)
            {
                iTraceToNormalized[i] = (float)(ratio * iqInputTrace[2 * i]);
                qTraceToNormalized[i] = (float)(ratio * iqInputTrace[2 * i + 1]);
            }

            return ratio;
        }

        /// <summary>
        /// 45[deg] Constellation rotation for viewing I/Q constellation in intuitive way.
        /// </summary>
        private void RotateConstellation(bool doRotate, ArraySegmentEx<float> iqTrace)
        {
            if (doRotate == true)
            {
                double cosTheta = Math.Cos((double)ConstantsCommon.PI / (double)4.0);
                double sinTheta = Math.Sin((double)ConstantsCommon.PI / (double)4.0);

                // Rotates each interleaved I,Q pair by +45 degrees in place. A trailing odd sample
                // is left untouched.
                int nDataPoints = iqTrace.Length / 2;
                for (int i = 0; i < nDataPoints; i++)
                {
                    // Both originals are read before either is written, because the new Q depends
                    // on the old I.
                    float orgI = iqTrace[2 * i];
                    float orgQ = iqTrace[2 * i + 1];

                    iqTrace[2 * i] = (float)(cosTheta * orgI - sinTheta * orgQ);  //I trace
                    iqTrace[2 * i + 1] = (float)(sinTheta * orgI + cosTheta * orgQ);  //Q trace
                }
            }
        }

        private void CopyArraySegmentFloatResult(ArraySegmentEx<float> srcArray, ArraySegmentEx<float> dstArray)
        {
            // The destination is resized first so the copy fits the source length exactly.
            dstArray.Resize(srcArray.Length);
            srcArray.CopyTo(dstArray, 0);
        }
        private void CopyFloatArray(ref float[] dstV, float[] macV)
        {
            int length = macV.Length;
            // The destination is reallocated only when it is missing or the length differs,
            // otherwise it is reused.
            if (dstV == null || dstV.Length != length)
            {
                dstV = new float[length];
            }
            MathUtilities.CopyArrayToArray(macV, dstV, typeof(float));
        }


        #endregion

        private static readonly double[] ret = new double[97];

        #region private enum
        private enum Enum_RhoCdma1xev_Disp_ChannelType
        {
            Pilot = 0,
            RRI,
            ACKDSC,
            ACK,
            DRC,
            AxuPilot,
            Data,
            UnKnow = -999,
        }
        #endregion
    }

}
