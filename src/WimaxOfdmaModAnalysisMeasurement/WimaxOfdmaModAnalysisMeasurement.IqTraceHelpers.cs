using System;

using Agilent.Common.MemoryManager;

using BriroDor.Application;

using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataAnalysis;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region Private Methods
        private void RotateConstellation(bool isRotated, Complex[] iqTraceComplex, ArraySegmentEx<float> iqDispTrace)
        {
            // With fewer than two floats, iqTraceComplex is left untouched.
            if (iqDispTrace.Length >= 2)
            {
                // Floats are read as interleaved (I, Q) pairs, pair k going to iqTraceComplex[k],
                // so the array needs at least Length/2 entries.
                for (int index = 0; index < iqDispTrace.Length; index = index + 2)
                {
                    iqTraceComplex[index / 2] = new Complex(iqDispTrace[index], iqDispTrace[index + 1]);
                    if (isRotated)
                    {
                        iqTraceComplex[index / 2] *= Rot45Deg;
                    }
                }
            }
        }

        private void NormalizeIqTrace(Complex[] complexTrace, ArraySegmentEx<float> iTrace, ArraySegmentEx<float> qTrace)
        {
            for (int i = 0; i < complexTrace.Length; i++)
            {
                complexTrace[i] = new Complex(iTrace[i], qTrace[i]);
            }

            if (complexTrace.Length > iTrace.Length || complexTrace.Length > qTrace.Length)
            {
                throw new System.ArgumentException("Length Error", "complexTrace");
            }

            // Stays 1 for an empty trace, so Statistics.Max is only called on data.
            double maxIq = 1;
            if (complexTrace.Length != 0)
            {
                maxIq = Statistics.Max(complexTrace).GetMagnitude();                
            }
            for (int i = 0; i < complexTrace.Length; i++)
            {
                // E.g. maxIq 2 gives a factor of about 0.707; the scaled values also replace the
                // input floats.
                complexTrace[i] = complexTrace[i] * Math.Sqrt(2) / maxIq;
                iTrace[i] = Convert.ToSingle(complexTrace[i].Real);
                qTrace[i] = Convert.ToSingle(complexTrace[i].Imaginary);
            }
        }

        public static int GetIdCell(int pIndex)
        {
            // Remainder of pIndex by MaxBurstNumber.
            return pIndex % MaxBurstNumber;
        }

        public static int GetSegment(int pIndex)
        {
            int segment = 0;
            // Below 96 the segment is pIndex / MaxBurstNumber; from 96 it cycles 0, 1, 2, e.g. 97
            // gives 1 and 99 gives 0.
            if(pIndex < 96)
            {
                segment = pIndex / MaxBurstNumber;
            }
            else
            {
                segment = (pIndex - 96) % 3;
            }
            return segment;
        }

        private void PassFail()
        {
        }
       #endregion
    }
}
