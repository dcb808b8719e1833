/*
 * Chooses the trace index a marker moves to for a peak-search command. FindPeakIndex dispatches on
 * the search type to MathUtilities routines and uses isRel to pick either the plain routines or
 * the ...Abs ones. FindPeakIndexOvsfDomain uses the plain routines for value searches. It replaces
 * left and right steps with walks over activeState that respect code-block boundaries derived from
 * symbolWidth. The two boundary helpers round an index down to the start, or up to the last index,
 * of its block. Both dispatchers return 0 for an empty input.
 */
using BriroDor.Dsp;
using System;

namespace BriroDor.Measurements
{
    public class MarkerPeakSearch
    {
        public MarkerPeakSearch(){}

        public static int FindPeakIndex(double[] input, MarkerPeakSearchType type, int currentIndex)
        {
            // Defaults isRel to true, selecting the plain MathUtilities routines.
            return FindPeakIndex(input, type, currentIndex, true);
        }

        public static int FindPeakIndex(double[] input, MarkerPeakSearchType type, int currentIndex, bool isRel)
        {
            double val = 0.0;
            int retIndex = 0;

            // An empty trace returns index 0 before any element is read.
            if (input.Length == 0)
            {
                return 0;
            }

            switch (type)
            {
                case MarkerPeakSearchType.Max:
                    // isRel true uses MaxIndex; false uses MaxIndexAbs. The same choice repeats
                    // for every case below.
                    if (isRel)
                        retIndex = MathUtilities.MaxIndex(input);
                    else
                        retIndex = MathUtilities.MaxIndexAbs(input);
                    break;

                case MarkerPeakSearchType.Min:
                    if (isRel)
                        retIndex = MathUtilities.MinIndex(input);
                    else
                        retIndex = MathUtilities.MinIndexAbs(input);
                    break;

                case MarkerPeakSearchType.NextLow:
                    // The search is relative to the current marker's value, so currentIndex must
                    // lie within input.
                    val = input[currentIndex];
                    if (isRel)
                        retIndex = MathUtilities.NextLowerIndex(input, val);
                    else
                        retIndex = MathUtilities.NextLowerIndexAbs(input, val);
                    break;

                case MarkerPeakSearchType.NextHigh:
                    val = input[currentIndex];
                    if (isRel)
                        retIndex = MathUtilities.NextHigherIndex(input, val);
                    else
                        retIndex = MathUtilities.NextHigherIndexAbs(input, val);
                    break;

                case MarkerPeakSearchType.NextLeft:
                    retIndex = currentIndex;
                    if (isRel)
                        retIndex = MathUtilities.NextLeftIndex(input, currentIndex);
                    else
                        retIndex = MathUtilities.NextLeftIndexAbs(input, currentIndex);
                    break;

                case MarkerPeakSearchType.NextRight:
                    retIndex = currentIndex;
                    if (isRel)
                        retIndex = MathUtilities.NextRightIndex(input, currentIndex);
                    else
                        retIndex = MathUtilities.NextRightIndexAbs(input, currentIndex);
                break;
                
                default:
                // Any enum value not matched above throws.
                throw (new Exception("type argument must be MAX or MIN"));
            }

            return retIndex;
        }

        /// <summary>
        /// activeState marks an index active when its value is above zero, and symbolWidth gives a
        /// per-index block width that is truncated to int. isBase selects plain-width blocks;
        /// otherwise blocks are twice the width and indexes are paired even/odd.
        /// </summary>
        public static int FindPeakIndexOvsfDomain(double[] input, MarkerPeakSearchType type, int currentIndex, 
            double[] activeState, double[] symbolWidth, bool isBase)
        {
            double val = 0.0;
            int retIndex = 0;
            if (input.Length == 0)
            {
                return 0;
            }

            switch (type)
            {
                case MarkerPeakSearchType.Max:
                    retIndex = MathUtilities.MaxIndex(input);
                    break;

                case MarkerPeakSearchType.Min:
                    retIndex = MathUtilities.MinIndex(input);
                    break;

                case MarkerPeakSearchType.NextLow:
                    // The value at currentIndex is the reference for the search; currentIndex must
                    // be in range.
                    val = input[currentIndex];
                    retIndex = MathUtilities.NextLowerIndex(input, val);
                    break;

                case MarkerPeakSearchType.NextHigh:
                    val = input[currentIndex];
                    retIndex = MathUtilities.NextHigherIndex(input, val);
                    break;

                case MarkerPeakSearchType.NextLeft:
                    // Left and right steps ignore input values and look only at activeState and
                    // symbolWidth.
                    retIndex = FindNextLeftActiveIndexOvsf(input, currentIndex, activeState, symbolWidth, isBase);
                    break;

                case MarkerPeakSearchType.NextRight:
                    retIndex = FindNextRightActiveIndexOvsf(input, currentIndex, activeState, symbolWidth, isBase);
                    break;
                
                default:
                    throw (new Exception("type argument must be MAX or MIN"));
            }
            return retIndex;
        }

        public static int FindNextLeftActiveIndexOvsf(
            double[] input, int currentIndex, double[] activeState, double[] symbolWidth, bool isBase)
        {
            // Stays 0 if the scan finds no active index below the boundary.
            int nextLeft = 0;
            int boundary = currentIndex;
            bool nextLeftIsOdd = false;

            if (isBase)
            {
                // Example: active index 13, width 4 moves the boundary to 12, so the scan starts
                // at 11 and skips the rest of the current block.
                if (activeState[currentIndex] > 0)
                {
                    //if the current index is active, set the boundary to the next lower ovsf boundary
                    boundary = GetNextLowerOvsfBoundary(currentIndex, (int)symbolWidth[currentIndex]);
                }
            }
            else
            {
                bool isOdd = currentIndex % 2 == 1;
                // An odd index whose even partner (index - 1) is active keeps its boundary;
                // otherwise the boundary becomes the start of its doubled block. nextLeftIsOdd
                // records that the boundary was moved.
                if (!isOdd || !(activeState[currentIndex - 1] > 0))
                {
                    if (isOdd)
                        boundary = GetNextLowerOvsfBoundary(currentIndex - 1, (int)symbolWidth[currentIndex] * 2);
                    else
                        boundary = GetNextLowerOvsfBoundary(currentIndex, (int)symbolWidth[currentIndex] * 2);
                    nextLeftIsOdd = true;
                }
            }

            // Boundary 0 leaves nothing to the left, so the marker stays at currentIndex.
            if (boundary > 0)
            {
                {
                    for (int i = boundary - 1; i >= 0; i--)
                    {
                        if (activeState[i] > 0)
                        {
                            if (isBase)
                            {
                                // Base mode lands on the start of the found index's block; for
                                // example, i = 10 with width 4 gives 8.
                                nextLeft = GetNextLowerOvsfBoundary(i, (int)symbolWidth[i]);
                                break;
                            }
                            else
                            {
                                // This case only occurs for an odd index with an active even
                                // partner, so the scan's first hit is currentIndex - 1 and that
                                // index is used directly.
                                if (currentIndex == boundary && !nextLeftIsOdd)
                                {
                                    nextLeft = i;
                                }
                                else
                                {
                                    // Example: i = 7 with width 2 gives doubled width 4 and block
                                    // start 4; since 7 is odd, the result becomes 5.
                                    nextLeft = GetNextLowerOvsfBoundary(i, (int)symbolWidth[i] * 2);
                                    //if this next left is odd, we know that we are looking at a higher symbol width,
                                    // therefore, we want the next right channel that is starting at an odd index
                                    bool isOdd = i % 2 == 1;
                                    if (isOdd)
                                    {
                                        nextLeft++;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                nextLeft = currentIndex;
            }

            return nextLeft;
        }

        public static int FindNextRightActiveIndexOvsf(
            double[] input, int currentIndex, double[] activeState, double[] symbolWidth, bool isBase)
        {
            int length = input.Length;
            // Stays 0 if no active index exists after the boundary.
            int nextRight = 0;
            int boundary = currentIndex;

            if (isBase)
            {
                // Example: active index 13, width 4 moves the boundary to 15, the last index of
                // block 12..15, so the scan starts at 16.
                if (activeState[currentIndex] > 0)
                {
                    //if the current index is active, set the boundary to the next higher ovsf boundary
                    boundary = GetNextHigherOvsfBoundary(currentIndex, (int)symbolWidth[currentIndex]);
                }
            }
            else
            {
                bool isOdd = currentIndex % 2 != 0;
                // An even index with an active odd partner keeps its boundary; otherwise it moves
                // to the end of the doubled block. The length check keeps the partner read inside
                // activeState.
                if (isOdd || currentIndex + 1 >= activeState.Length || !(activeState[currentIndex + 1] > 0))
                {
                    if (isOdd)
                    {
                        boundary = GetNextHigherOvsfBoundary(currentIndex - 1, (int)symbolWidth[currentIndex] * 2);
                    }
                    else
                    {
                        boundary = GetNextHigherOvsfBoundary(currentIndex, (int)symbolWidth[currentIndex] * 2);
                    }
                }
            }


            // If the boundary is already at or past the last index, the marker stays at
            // currentIndex; otherwise the first active index after it wins.
            if (boundary < length - 1)
            {
                for (int i = boundary + 1; i < length; i++)
                {
                    if (activeState[i] > 0)
                    {
                        nextRight = i;
                        break;
                    }
                }
            }
            else
            {
                nextRight = currentIndex;
            }

            return nextRight;
        }

        /// <summary>
        /// Returns the last index of the block holding currentIndex; for example, 5 with width 4
        /// gives 5 + 3 - 1 = 7. Width 0 throws DivideByZeroException on the int modulo.
        /// </summary>
        public static int GetNextHigherOvsfBoundary(int currentIndex, int symbolWidth)
        {
            int remainder = currentIndex % symbolWidth;
            int returnVal = currentIndex + (symbolWidth - remainder) - 1;
            return returnVal;
        }

        /// <summary>
        /// Returns the first index of the block holding currentIndex; for example, 5 with width 4
        /// gives 4.
        /// </summary>
        public static int GetNextLowerOvsfBoundary(int currentIndex, int symbolWidth)
        {
            int remainder = currentIndex % symbolWidth;
            int returnVal = currentIndex - remainder;
            return returnVal;
        }
    }
}
