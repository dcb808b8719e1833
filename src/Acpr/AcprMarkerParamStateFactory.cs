/*
 * Sets up the ACPR marker state. The base factory is given the name ACPower, twelve markers, the
 * amplitude and frequency array types and Trace1 as the default trace. This class then adds three
 * SCPI-only arrays of twelve entries each. The constructor initializes every entry before passing
 * each array to Add: the marker function flag off, continuous peak search off, and a trace number
 * limited to Trace1 through Trace3 with Trace1 as default.
 */
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
        [System.ComponentModel.DesignerCategory("")]
        public class AcprMarkerParamStateFactory : CommonMarkerStateFactory
        {
            #region SCPI only private members
            private readonly ParameterArray _isMarkerFctnOnArray;
            private readonly IBooleanParameterArray _continuousPeakSearch;
            private readonly IIntParameterArray _markerIntTraceArray;
            #endregion

            /// <summary>
            /// Passed to the base constructor and used as the size of all three SCPI-only arrays,
            /// so the markers and these per-marker entries stay the same length.
            /// </summary>
            private const int MarkerCount = 12;

            public AcprMarkerParamStateFactory(AcprMarkerDataHandler dataHandler, IDataDictionary data)
                : base("ACPower", MarkerCount, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTraceEnum.Trace1, dataHandler, data)
            {
                // Kept in a local of its concrete BooleanParameterArray type so its entries can be
                // set in the loop below, because the field that keeps it is typed only as
                // ParameterArray.
                var isMarkerFctnOnArray = new BooleanParameterArray { Key = AcprNameStrings.IsMarkerFctnOnArray, Size = MarkerCount };
                _isMarkerFctnOnArray = isMarkerFctnOnArray;
                _continuousPeakSearch = new BooleanParameterArray { Key = AcprNameStrings.ContinuousPeakSearch, Size = MarkerCount };
                _markerIntTraceArray = new IntParameterArray { Key = AcprNameStrings.MarkerIntTraceArray, Size = MarkerCount };
                for (int i = 0; i < MarkerCount; i++)
                {
                    isMarkerFctnOnArray[i].DefaultValue = false;
                    isMarkerFctnOnArray[i].Value = false;
                    _continuousPeakSearch[i].DefaultValue = false;
                    _continuousPeakSearch[i].Value = false;
                    // The range comes from the enum values, 1 to 3, so the stored int is a trace
                    // number and not a zero-based index.
                    _markerIntTraceArray[i].MinValue = (int)MarkerTraceEnum.Trace1;
                    _markerIntTraceArray[i].MaxValue = (int)MarkerTraceEnum.Trace3;
                    _markerIntTraceArray[i].DefaultValue = (int)MarkerTraceEnum.Trace1;
                    _markerIntTraceArray[i].Value = (int)MarkerTraceEnum.Trace1;
                }
                Add(_isMarkerFctnOnArray);
                Add(_continuousPeakSearch);
                Add(_markerIntTraceArray);
            }

            #region SCPI-only parameter classes
            /// <summary>
            /// SCPI-only.
            /// </summary>
            public enum MarkerTraceEnum
            {
                /// <summary>
                /// Numbered from 1 so that the int casts in the constructor give the range 1 to 3
                /// and the default of 1.
                /// </summary>
                [EnumGuiName("Trace1")]
                [ScpiName("Temp1")]
                Trace1 = 1,
                [EnumGuiName("Trace2")]
                [ScpiName("Temp2")]
                Trace2 = 2,
                [EnumGuiName("Trace3")]
                [ScpiName("Temp3")]
                Trace3 = 3
            }
            #endregion
        }
    }
