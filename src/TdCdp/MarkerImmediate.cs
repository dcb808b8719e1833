/*
 * Moves a marker along a measured trace to a chosen kind of peak. MoveMarkerTo works out which
 * marker to move and reads its settings and the fetched result lists from the data dictionary. It
 * takes the marker's current X position from the marker data handler, then either clears that
 * position or replaces it with the index from FindPeakIndex. FindPeakIndex scans the trace list
 * and picks a point by the requested peak kind, comparing absolute values for some trace kinds.
 * Marker numbers are 1-based in the parameters and 0-based in the parameter arrays and the
 * handler.
 */
namespace BriroDor.Measurements.TdCdp
{
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.MarkerDepInfos;
    using global::Common.DR;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;
    using System.Linq;

    public class MarkerImmediate
    {
        //Move the marker to the desired peak
        public static void MoveMarkerTo(int index, TypeOfPeak type, IDataDictionary dict, TdscdmaCdpMarkerDataHandler dataHandler)
        {
            IIntParameter selectedMarkerPar = dict.SafeGet("SelectedMarker") as IIntParameter;
            IEnumParameterArray markerTypePar = dict.SafeGet("MarkerTypeEnum") as IEnumParameterArray;
            IEnumParameterArray markerTraceParArray = dict.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
            SAListParameterArray<double> results = dict.SafeGet("MEAS/READ/FETC Results") as SAListParameterArray<double>;

            // An index of -1 stands for the marker in SelectedMarker. Otherwise index is a 1-based
            // marker number, hence the ind - 1 used for every array and handler call below.
            int ind = (index == -1) ? selectedMarkerPar.Value : index;

            // Markers that are off, or that sit on the polar trace, are left untouched.
            if ((MarkerType)markerTypePar[ind - 1].Value != MarkerType.Off &&
                !markerTraceParArray[ind - 1].Value.Equals(MarkerTrace.Polar))
            {
                //Current marker X position. Start peak search from here.
                int curIndex = (int)dataHandler.GetMarkerAbsXPosition(ind - 1);
                // The numeric value of the marker's trace enum is used directly as the index into
                // the results array to pick that trace's data list.
                ListValue input = results[(int)markerTraceParArray[ind - 1].Value].Value;

                // Only the first point is checked. An empty list, or a NaN or infinite first
                // value, means the trace holds no usable data, so the marker's X is set to NaN and
                // no search runs.
                if (input.Length <= 0 ||
                    Double.IsNaN((double)input[0]) ||
                    Double.IsNegativeInfinity((double)input[0]) ||
                    Double.IsPositiveInfinity((double)input[0]))
                {
                    //Unmark marker it's out of trace range.
                    dataHandler.SetMarkerAbsXPosition(ind - 1, Double.NaN);
                    return;
                }
                else
                {
                    //If no new maximum/minumum found,new marker position. equals old position.
                    dataHandler.SetMarkerAbsXPosition(ind - 1, FindPeakIndex(input, type, curIndex, dict));
                }
            }
        }

        //Looks for the peak on target trace
        private static int FindPeakIndex(ListValue input, TypeOfPeak type, int currentIndex, IDataDictionary dict)
        {
            int length = input.Length;

            double current;
            double selected;
            int maxIndex = 0;
            bool isLog = false;


            IEnumParameterArray markerTraceParArray = dict.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
            IIntParameter selectedMarkerPar = dict.SafeGet("SelectedMarker") as IIntParameter;
            // The trace kind is taken from the marker named in SelectedMarker.
            MarkerTrace markerTrace = (MarkerTrace)markerTraceParArray[selectedMarkerPar.Value - 1].Value;

            // For BandPower and IBw99 traces isLog is set and every search below compares absolute
            // values, so -30 ranks above -10 as a maximum. Other traces compare signed values.
            if (markerTrace == MarkerTrace.BandPower ||
                markerTrace == MarkerTrace.IBw99
                )
            {
                isLog = true; //Log value
            }

            switch (type)
            {
                // Strict > keeps the first of equal values, so [-3, 5, 5] gives 1. An empty list,
                // or one where no value passes the test (such as all NaN), leaves index 0.
                case TypeOfPeak.Max:
                    selected = double.MinValue;
                    for (int j = 0; j < length; j++)
                    {
                        if (isLog)
                        {
                            if (Math.Abs((double)input[j]) > selected)
                            {
                                selected = Math.Abs((double)input[j]);
                                maxIndex = j;
                            }
                        }
                        else
                        {
                            if ((double)input[j] > selected)
                            {
                                selected = (double)input[j];
                                maxIndex = j;
                            }
                        }
                    }
                    break;

                // Mirror of Max: the smallest value wins, the first one on ties, and index 0 is
                // kept if none qualifies. In log mode [-7, 2] gives 1.
                case TypeOfPeak.Min:
                    selected = double.MaxValue;
                    for (int j = 0; j < length; j++)
                    {
                        if (isLog)
                        {
                            if (Math.Abs((double)input[j]) < selected)
                            {
                                selected = Math.Abs((double)input[j]);
                                maxIndex = j;
                            }
                        }
                        else
                        {
                            if ((double)input[j] < selected)
                            {
                                selected = (double)input[j];
                                maxIndex = j;
                            }
                        }
                    }
                    break;

                // Finds the largest value strictly below the marker's current value, that is the
                // next step down. With [1, 4, 3, 2] and the marker at index 1 (value 4) it lands
                // on index 2 (value 3). currentIndex must be a valid index into input.
                case TypeOfPeak.NextLow:
                    current = (double)input[currentIndex]; //Current marker
                    selected = double.NegativeInfinity;
                    maxIndex = currentIndex;
                    for (int j = 0; j < length; j++)
                    {
                        if (isLog)
                        {
                            if (Math.Abs((double)input[j]) < Math.Abs(current) &&
                                Math.Abs((double)input[j]) > selected)
                            {
                                selected = Math.Abs((double)input[j]);
                                maxIndex = j;
                            }
                        }
                        else
                        {
                            if ((double)input[j] < current &&
                                (double)input[j] > selected)
                            {
                                selected = (double)input[j];
                                maxIndex = j;
                            }
                        }
                    }
                    break;

                // Finds the smallest value strictly above the current one. With [1, 4, 3, 2] and
                // the marker at index 3 (value 2) it lands on index 2 (value 3). At the highest
                // value the marker stays put.
                case TypeOfPeak.NextHigh:
                    current = (double)input[currentIndex];
                    selected = double.PositiveInfinity;
                    maxIndex = currentIndex;
                    for (int j = 0; j < length; j++)
                    {
                        if (isLog)
                        {
                            if (Math.Abs((double)input[j]) > Math.Abs(current) &&
                                Math.Abs((double)input[j]) < selected)
                            {
                                selected = Math.Abs((double)input[j]);
                                maxIndex = j;
                            }
                        }
                        else
                        {
                            if ((double)input[j] > current &&
                                (double)input[j] < selected)
                            {
                                selected = (double)input[j];
                                maxIndex = j;
                            }
                        }
                    }
                    break;

                // Takes the highest point among the indices left of the marker, not the nearest
                // local peak. With [1, 4, 3, 2] and the marker at 3 it returns 1. At index 0 the
                // loop never runs and the marker stays.
                case TypeOfPeak.NextLeft:
                    maxIndex = currentIndex;
                    selected = double.NegativeInfinity;
                    for (int j = 0; j < currentIndex; j++)
                    {
                        if (isLog)
                        {
                            if (Math.Abs((double)input[j]) > selected)
                            {
                                selected = Math.Abs((double)input[j]);
                                maxIndex = j;
                            }
                        }
                        else
                        {
                            if ((double)input[j] > selected)
                            {
                                selected = (double)input[j];
                                maxIndex = j;
                            }
                        }
                    }
                    break;

                case TypeOfPeak.NextRight:
                    maxIndex = currentIndex;
                    selected = double.NegativeInfinity;
                    // Starting at currentIndex + 1 excludes the marker's own point. At the last
                    // index the loop never runs and the marker stays.
                    for (int j = currentIndex + 1; j < length; j++)
                    {
                        if (isLog)
                        {
                            if (Math.Abs((double)input[j]) > selected)
                            {
                                selected = Math.Abs((double)input[j]);
                                maxIndex = j;
                            }
                        }
                        else
                        {
                            if ((double)input[j] > selected)
                            {
                                selected = (double)input[j];
                                maxIndex = j;
                            }
                        }

                    }
                    break;

                default:
                    // Any other TypeOfPeak value ends in this exception.
                    throw new Exception("type argument must be MAX or MIN");
            }
            return maxIndex;
        }
    }
}
