/*
 * Turns interleaved I/Q samples into an RF envelope trace in dBm for one component carrier. It
 * also gives subclasses their own slice of the data dictionary and array segment allocation
 * through a shared ArrayManagerObserver. Subclasses supply allocation, release and the per-carrier
 * Go step. GenerateRFEnvelopeTrace is the common helper they can call, and it can fold each new
 * trace into a running average held in the output buffer.
 */
using System;
using BriroDor.MAC;
using BriroDor.Data;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using System.Windows.Forms;

namespace BriroDor.Measurements.Common
{
    public abstract class MccMeasCcResult
    {
        protected IDataDictionary _data;
        protected int _ccIndex;
        private ArrayManagerObserver _arrManObserver;
        public MccMeasCcResult(IDataDictionary data, ArrayManagerObserver arrManObserver,int ccIndex)
        {
            // Each carrier reads its own nested dictionary, so ccIndex 2 uses the entry named
            // MccMeasResultSet2 rather than the top-level dictionary passed in.
            _data = data.SafeGet<IDataDictionary>("MccMeasResultSet" + ccIndex.ToString());
            _arrManObserver = arrManObserver;
            _ccIndex = ccIndex;
        }

        public abstract void AllocArraySegments();

        public abstract void ClearArraySegmentReference();

        public abstract void Go(MacIQMeasBase macMeas);

        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength) where T : struct
        {
            return _arrManObserver.AllocSegment<T>(segmentToAllocate, maxLength);
        }
        protected void GenerateRFEnvelopeTrace(ArraySegmentEx<float> input, ArraySegmentEx<float> output, int numPoints, int offsetPoints, bool averageState = false, int averageCount = 1)
        {
            int traceLength = numPoints - offsetPoints;
            if (output.Length != traceLength) 
            {
                output.Resize(traceLength);
            }
            double correction = ActiveInput.GetVoltsSqToDbm();
            if (averageState)
            {
                switch (averageCount)
                {
                    // A count of 1 gives the same result as the unaveraged branch: the new trace
                    // overwrites the old one.
                    case 1:
                        for (int sample = 0; sample < traceLength; sample++)
                        {
                            double mag = input[2 * (offsetPoints + sample)] * input[2 * (offsetPoints + sample)]
                                       + input[2 * (offsetPoints + sample) + 1] * input[2 * (offsetPoints + sample) + 1];
                            // I²+Q² is clamped to double.Epsilon so Log10 never sees zero, giving
                            // a very low finite value instead of negative infinity.
                            if (mag < double.Epsilon)
                            {
                                mag = double.Epsilon;
                            }
                            output[sample] = (float)(10d * Math.Log10(mag) + correction);
                        }
                        break;
                    default:
                        for (int sample = 0; sample < traceLength; sample++)
                        {
                            double mag = input[2 * (offsetPoints + sample)] * input[2 * (offsetPoints + sample)]
                                       + input[2 * (offsetPoints + sample) + 1] * input[2 * (offsetPoints + sample) + 1];
                            if (mag < double.Epsilon)
                            {
                                mag = double.Epsilon;
                            }

                            //get current stored value for average
                            double avg = Math.Pow(10, (output[sample] - correction) / 10);
                            // The stored dBm value is turned back into linear power before
                            // blending, so the mean is taken in power, not in dB. With
                            // averageCount 4, stored power 1.0 and new power 2.0, the result is
                            // (3*1.0+2.0)/4 = 1.25.
                            avg = ((averageCount - 1) * avg + mag) / averageCount;
                            output[sample] = (float)(10d * Math.Log10(avg) + correction);
                        }
                        break;
                }
            }
            else
            {
                for (int sample = 0; sample < traceLength; sample++)
                {
                    double mag = input[2 * (offsetPoints + sample)] * input[2 * (offsetPoints + sample)]
                               + input[2 * (offsetPoints + sample) + 1] * input[2 * (offsetPoints + sample) + 1];
                    if (mag < double.Epsilon)
                    {
                        mag = double.Epsilon;
                    }
                    output[sample] = (float)(10d * Math.Log10(mag) + correction);
                }
            }
        }

        
    }
}
