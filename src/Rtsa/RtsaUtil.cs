using BriroDor.GPSA;
using System;
using System.Collections;
using System.Linq;
using Agilent.Common.MemoryManager;
using BriroDor.Utils;
using Agilent.SAPhysics.Interfaces;
using BriroDor.Types;
using Agilent.SAPhysics.RealTimeSA;
using Agilent.SAPhysics;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Helpers for real-time spectrum analyzer results: the peak density in a histogram and the
    /// minimum acquisition time for a setup.
    /// </summary>
    internal class RtsaUtil
    {
        public static float MaxDensityPresent(RtsaResults results)
        {


            // Starts at zero, so an empty density map returns 0 and any negative densities are
            // never reported.
            float maxDensitySeen = 0.0f;
            object lockContext = new object();
            RtsaHistogram histogram = results.Histogram;
            int length = histogram.Height * histogram.Width;
            ArraySegmentEx<float> densityMap = histogram.DensityMap;

            // Each batch scans its range into its own local maximum, and only the merge of batch
            // maxima goes through the lock.
            ParallelBatch.For(0, length,
                              () => 0.0f,
                              (start, end, localMax) =>
                              {
                                  float[] array = densityMap.InnerArray();
                                  // The segment's indices are relative to its lower bound in the
                                  // backing array, so the offset is added to both ends; for
                                  // example a bound of 100 and a batch of 0 to 50 reads elements
                                  // 100 to 149.
                                  int innerStart = start + densityMap.InnerLowerBound;
                                  int innerEnd = end + densityMap.InnerLowerBound;

                                  for (int i = innerStart; i < innerEnd; i++)
                                  {
                                      localMax = Math.Max(localMax, array[i]);
                                  }

                                  return localMax;
                              },
                              value =>
                              {
                                  lock(lockContext)
                                  {
                                      maxDensitySeen = Math.Max(maxDensitySeen, value);
                                  }
                              });

            return maxDensitySeen;
        }


        /// <summary>
        /// Search the transient dictionary of physics to determine minimum acquisition times
        /// there are 3 param that we need to match 
        /// </summary>
        /// <param name="pdb"> the transient dictionary of physics values</param>
        /// <param name="span">minimum acquisition time corresponds to RBW value</param>
        /// <param name="results">user selected result type</param>
        /// <returns>the minimal acquisition time required for supporting the requested trace and spectrums calculations</returns>
        public static double GetMinAcqTime(Hashtable pdb, double span, ActiveResults results)
        {
            double minAcqTime = 0;

            // Each entry is a table with MaxIFBWSupported, ActiveResults and MinAcquisitionTime;
            // the first entry whose bandwidth covers the span and whose result set matches exactly
            // wins, so the list order matters.
            ArrayList minAcqTimes = pdb["MinRTSAAcquisitionTimes"] as ArrayList;
            if (minAcqTimes != null)
            {
                // spectrogram and powergram have a max span limit that if exceeded the minTime defaults back to 0.0001s
                if (results.HasFlag(ActiveResults.Spectrogram) || results.HasFlag(ActiveResults.Powergram))
                {
                    // Clamping the span to the time-domain limit means a wide span still finds the
                    // entry for the largest supported bandwidth.
                    if (span > (double)pdb["MaxTimeDomainIFBW"])
                    {
                        span = (double)pdb["MaxTimeDomainIFBW"];
                    }
                }

                foreach (Hashtable item in minAcqTimes)
                {
                    if ((double)item["MaxIFBWSupported"] >= span && ((ActiveResults)item["ActiveResults"] == results))
                    {
                        minAcqTime = (double)item["MinAcquisitionTime"];
                        break;
                    }
                }
            }

            //default value in-case if we could not find a match, should never hit this case
            if (minAcqTime == 0)
            {
                // Equals here requires the exact flag value, so a combination of results falls
                // through to 0.0001.
                if (results.Equals(ActiveResults.DensityTrace))
                {
                    minAcqTime = 0.03;
                }
                else if (results.Equals(ActiveResults.Peaktable))
                {
                    minAcqTime = 0.125;
                }
                else if (results.Equals(ActiveResults.Powergram) || results.Equals(ActiveResults.Spectrogram))
                {
                    minAcqTime = 0.0002;
                }
                else
                {
                    minAcqTime = 0.0001;
                }
            }

            return minAcqTime;
        }

    }
}
