/*
 * Moves a marker on a measurement trace to a new sample chosen by a peak-search rule. MoveMarkerTo
 * works out which marker to move and skips markers that are off or on the polar trace. It then
 * reads that marker's current X sample and its trace data from the shared data dictionary, and
 * asks FindPeakIndex for the new sample. The result goes back through the marker data handler as
 * the marker's absolute X position, or as NaN when the trace has no usable data.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdEvm
{
    public class MarkerImmediate
    {
        /// <summary>
        /// Move selected marker to a specific marker type from CM/READ/FETC/MEAS
        /// </summary>
        public static void MoveMarkerTo(int index, TypeOfPeak type, IDataDictionary dict, TdscdmaEvmMarkerDataHandler dataHandler)
        {
            IIntParameter defaultSelected = dict.SafeGet("SelectedMarker") as IIntParameter;
            IEnumParameterArray markerType = dict.SafeGet("MarkerTypeEnum") as IEnumParameterArray;
            IEnumParameterArray traceType = dict.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
            SAListParameterArray<double> measTrace = dict.SafeGet("MEAS/READ/FETC Results") as SAListParameterArray<double>;
            int currentMarker;
            // An index of -1 means the marker currently selected in the dictionary. Marker numbers
            // are 1-based, so every array lookup and handler call below uses currentMarker - 1.
            if (index == -1)
            {
                currentMarker = defaultSelected.Value;
            }
            else
            {
                currentMarker = index;
            }

            // Markers that are off, or that sit on the polar trace, are left alone and the method
            // returns without touching the handler.
            if ((MarkerType)markerType[currentMarker - 1].Value != MarkerType.Off && !traceType[currentMarker - 1].Value.Equals(MarkerTrace.Polar))
            {
                //we need to get the Y value when we move the Peak Search. It can be best treated
                // as a change to the X value in the Absolute coordinates
                int yIndex = (int) dataHandler.GetMarkerAbsXPosition(currentMarker - 1);
                // The marker's trace enum value is also the index into the result list array, so
                // it chooses which trace's samples get searched.
                ListValue datum = measTrace[(int)traceType[currentMarker - 1].Value].Value;
                // Only the first sample is checked. An empty trace, or one that starts with NaN or
                // an infinity, parks the marker at NaN instead of searching.
                if (datum.Length == 0 || double.IsNaN((double)datum[0]) || double.IsNegativeInfinity((double)datum[0]) || double.IsPositiveInfinity((double)datum[0]))
                {
                    dataHandler.SetMarkerAbsXPosition(currentMarker - 1, double.NaN);
                }
                else
                {
                    int newIndex = FindPeakIndex(datum, type, yIndex, dict);
                    dataHandler.SetMarkerAbsXPosition(currentMarker - 1, newIndex);
                }
            }
        }

        private static int FindPeakIndex(ListValue input, TypeOfPeak type, int currentIndex, IDataDictionary dict)
        {
            int length = input.Length;
            double temp, tempValue;
            int index = 0;
            bool takeAbsVal = false;

            IEnumParameterArray eTrace = dict.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
            IIntParameter defaultSelected = dict.SafeGet("SelectedMarker") as IIntParameter;
            MarkerTrace eTraceType = (MarkerTrace)eTrace[defaultSelected.Value - 1].Value;
            if (eTraceType == MarkerTrace.IChannel || eTraceType == MarkerTrace.QChannel)
                takeAbsVal = true;

            switch (type)
            {
                // Global maximum. For [1, 5, 5] the strict > keeps index 1. If no comparison
                // succeeds, for example when all samples are NaN, index stays 0.
                case TypeOfPeak.Max:
                    temp = double.MinValue;
                    for (int i = 0; i < length; i++)
                        if(takeAbsVal)
                        {
                            if (Math.Abs((double)input[i]) > temp)
                            {
                                temp = Math.Abs((double)input[i]);
                                index = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] > temp)
                            {
                                temp = (double)input[i];
                                index = i;
                            }
                        }

                    break;
                // Global minimum, the mirror of the maximum search, starting from double.MaxValue.
                case TypeOfPeak.Min:
                    temp = double.MaxValue;
                    for (int i = 0; i < length; i++)
                        if(takeAbsVal)
                        {
                            if(Math.Abs((double)input[i]) < temp)
                            {
                                temp = Math.Abs((double)input[i]);
                                index = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] < temp)
                            {
                                temp = ((double)input[i]);
                                index = i;
                            }
                        }

                    break;
                // Next lower value: the largest sample strictly below the current one. For [4, 1,
                // 3, 5] with currentIndex 3 (value 5) it picks 4 at index 0. When nothing is
                // lower, the marker stays at currentIndex.
                case TypeOfPeak.NextLow:
                    tempValue = ((double)input[currentIndex]);
                    temp = double.NegativeInfinity;
                    index = currentIndex;
                    for (int i = 0; i < length; i++)
                        if(takeAbsVal)
                        {
                            if(Math.Abs((double)input[i]) < Math.Abs(tempValue) && Math.Abs((double)input[i]) > temp)
                            {
                                temp = (Math.Abs((double)input[i]));
                                index = i;
                            }
                        }
                        else
                        {if ((double)input[i] < tempValue && (double)input[i] > temp)
                            {
                                temp = ((double)input[i]);
                                index = i;
                            }
                        }

                    break;
                // Next higher value: the smallest sample strictly above the current one. For [4,
                // 1, 3, 5] from index 2 (value 3) it picks index 0. Values equal to the current
                // one never qualify.
                case TypeOfPeak.NextHigh:
                    tempValue = (double)input[currentIndex];
                    temp = double.PositiveInfinity;
                    index = currentIndex;
                    for (int i = 0; i < length; i++)
                        if(takeAbsVal)
                        {
                            if(Math.Abs((double)input[i]) > Math.Abs(tempValue) && Math.Abs((double)input[i]) < temp)
                            {
                                temp = Math.Abs((double)input[i]);
                                index = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] > tempValue && (double)input[i] < temp)
                            {
                                temp = ((double)input[i]);
                                index = i;
                            }
                        }

                    break;
                // Highest sample left of the marker, at indices 0 to currentIndex - 1. At
                // currentIndex 0 the loop does not run and the marker stays put.
                case TypeOfPeak.NextLeft:
                    index = currentIndex;
                    temp = double.NegativeInfinity;
                    for (int i = 0; i < currentIndex; i++)
                        if(takeAbsVal)
                        {
                            if(Math.Abs((double)input[i]) > temp)
                            {
                                temp = Math.Abs((double)input[i]);
                                index = i;
                            }
                         }
                        else
                        {
                            if ((double)input[i] > temp)
                            {
                                temp = (double)input[i];
                                index = i;
                            }
                        }

                    break;
                // Highest sample right of the marker. At the last sample the loop does not run and
                // the marker stays put.
                case TypeOfPeak.NextRight:
                    index = currentIndex;
                    temp = double.NegativeInfinity;
                    for (int i = (currentIndex + 1); i < length; i++)
                        if(takeAbsVal)
                        {
                            if(Math.Abs((double)input[i]) > temp)
                            {
                                temp = Math.Abs((double)input[i]);
                                index = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] > temp)
                            {
                                temp = (double)input[i];
                                index = i;
                            }
                        }

                    break;
                // Any other TypeOfPeak value raises an exception.
                default:
                    throw new Exception("type argument must be MAX or MIN");
            }

            return index;
        }
    }
}
