/*
 * Computes the start and stop frequencies of eight WLAN spectrum-emission offsets from a single
 * delta frequency in hertz. The offsets are indexed 0 to 7 and lettered A to H. It also picks the
 * fail mask for each offset. The two public dispatchers map an index to a private per-offset
 * helper and return 0.0 for any other index. The helpers call one another: B, C, D, F, G and H
 * start where the previous offset stops, E starts at a value computed directly from the delta, and
 * the stops of D, F, G and H are fixed widths measured from another offset's start.
 */
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    public static class OffsetUtil
    {
        #region Offset frequency
        /// <summary>
        /// An index outside 0 to 7, negative ones included, falls through to 0.0 rather than
        /// throwing, which is the same value offset A always starts at.
        /// </summary>
        public static double GetOffsetStartFreq(int index, double deltaFreq)
        {
            if (index == 0)
            {
                return GetOffsetAStartFreq();
            }
            else if (index == 1)
            {
                return GetOffsetBStartFreq(deltaFreq);
            }
            else if (index == 2)
            {
                return GetOffsetCStartFreq(deltaFreq);
            }
            else if (index == 3)
            {
                return GetOffsetDStartFreq(deltaFreq);
            }
            else if (index == 4)
            {
                return GetOffsetEStartFreq(deltaFreq);
            }
            else if (index == 5)
            {
                return GetOffsetFStartFreq(deltaFreq);
            }
            else if (index == 6)
            {
                return GetOffsetGStartFreq(deltaFreq);
            }
            else if (index == 7)
            {
                return GetOffsetHStartFreq(deltaFreq);
            }            
            return 0.0;
        }

        /// <summary>
        /// Uses the same index mapping as the start dispatcher, so index n here pairs with index n
        /// there; an unknown index again yields 0.0.
        /// </summary>
        public static double GetOffsetStopFreq(int index, double deltaFreq)
        {
            if (index == 0)
            {
                return GetOffsetAStopFreq(deltaFreq); 
            }
            else if (index == 1) 
            {
                return GetOffsetBStopFreq(deltaFreq); 
            }
            else if (index == 2)
            {
                return GetOffsetCStopFreq(deltaFreq);
            }
            else if (index == 3)
            {
                return GetOffsetDStopFreq(deltaFreq);
            }
            else if (index == 4)
            {
                return GetOffsetEStopFreq(deltaFreq);
            }
            else if (index == 5)
            {
                return GetOffsetFStopFreq(deltaFreq);
            }
            else if (index == 6)
            {
                return GetOffsetGStopFreq(deltaFreq);
            }
            else if (index == 7)
            {
                return GetOffsetHStopFreq(deltaFreq);
            }
            return 0.0;
        }

        private static double GetOffsetAStartFreq() 
        { 
            return 0.0; 
        }

        /// <summary>
        /// Zero until the delta reaches 240e6, then half the excess; for example, a delta of 300e6
        /// gives 30e6.
        /// </summary>
        private static double GetOffsetAStopFreq(double deltaFreq) 
        {
          if(deltaFreq >= 240e6)
              return (deltaFreq - 240e6)/2.0; 
          else
             return 0.0;
        }
        
        private static double GetOffsetBStartFreq(double deltaFreq) 
        { 
            return GetOffsetAStopFreq(deltaFreq); 
        }

        /// <summary>
        /// Three bands of delta: at or above 160e6 the stop rises from 0 at 160e6 to 40e6 at 240e6;
        /// strictly between 121e6 and 160e6 it is (240e6 - delta)/2 - 40e6, so 140e6 gives 10e6; at
        /// or below 121e6 it is 0.
        /// </summary>
        private static double GetOffsetBStopFreq(double deltaFreq)
        {
            if(deltaFreq >= 160e6) 
              return (deltaFreq - 240e6) / 2.0 + 40e6; 
            else if (deltaFreq < 160e6 && deltaFreq > 121e6)
               return (240e6 - deltaFreq)/2.0 - 40e6; 
             else
                  return 0.0;
        }
        
        private static double GetOffsetCStartFreq(double deltaFreq) 
        { 
            return GetOffsetBStopFreq(deltaFreq); 
        }

        /// <summary>
        /// Zero at or below 82e6; above that it is 79e6 minus half the gap to 240e6, so a delta of
        /// 240e6 gives 79e6 and 160e6 gives 39e6.
        /// </summary>
        private static double GetOffsetCStopFreq(double deltaFreq) 
        {
            if(deltaFreq > 82e6) 
               return 79e6 - (240e6 - deltaFreq)/2.0; 
            else
               return 0.0;
            
        }

        private static double GetOffsetDStartFreq(double deltaFreq) 
        { 
            return GetOffsetCStopFreq(deltaFreq); 
        }

        /// <summary>
        /// Measured back from E's start rather than forward from D's own start: with a 240e6 delta,
        /// E starts at 159e6, so D runs from 79e6 to 81e6.
        /// </summary>
        private static double GetOffsetDStopFreq(double deltaFreq) 
        { 
            return GetOffsetEStartFreq(deltaFreq) - 78e6; 
        }

        /// <summary>
        /// Does not depend on D: 159e6 minus half the gap to 240e6, so a delta of 80e6 gives 79e6
        /// and 240e6 gives 159e6. E, F, G and H then follow from here as widths of 2e6, 39e6, 40e6
        /// and 20e6.
        /// </summary>
        private static double GetOffsetEStartFreq(double deltaFreq) 
        { 
            return 159e6 - (240e6 - deltaFreq)/2.0; 
        }

        private static double GetOffsetEStopFreq(double deltaFreq) 
        { 
            return GetOffsetEStartFreq(deltaFreq) + 2e6; 
        }

        private static double GetOffsetFStartFreq(double deltaFreq) 
        {
            return GetOffsetEStopFreq(deltaFreq); 
        }

        private static double GetOffsetFStopFreq(double deltaFreq) 
        { 
            return GetOffsetFStartFreq(deltaFreq) + 39e6; 
        }

        private static double GetOffsetGStartFreq(double deltaFreq) 
        { 
            return GetOffsetFStopFreq(deltaFreq); 
        }

        private static double GetOffsetGStopFreq(double deltaFreq) 
        { 
            return GetOffsetGStartFreq(deltaFreq) + 40e6; 
        }

        private static double GetOffsetHStartFreq(double deltaFreq)
        {
            return GetOffsetGStopFreq(deltaFreq);
        }

        /// <summary>
        /// Worked chain for a 240e6 delta: E runs from 159e6 to 161e6, F to 200e6, G to 240e6 and H
        /// to 260e6.
        /// </summary>
        private static double GetOffsetHStopFreq(double deltaFreq)
        {
            return GetOffsetHStartFreq(deltaFreq) + 20e6;
        }
        #endregion

        #region Offset Fail Mask
        /// <summary>
        /// Offsets 0 and 7 (A and H) use the relative mask; every other index, including
        /// out-of-range ones, gets the absolute mask.
        /// </summary>
        public static FailMask GetOffsetFailMask(int index)
        {
            if (index == 0 || index == 7)
            {
                return FailMask.Relative;
            }
            else
            {
                return FailMask.Absolute;
            }
        }
        #endregion
    }
}
