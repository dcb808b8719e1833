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
            /// <summary>
            /// These parameters back SCPI-only marker settings.
            /// </summary>
            private readonly ParameterArray _isMarkerFctnOnArray;
            private readonly IBooleanParameterArray _continuousPeakSearch;
            private readonly IIntParameterArray _markerIntTraceArray;
            #endregion

            #region SCPI-only parameter classes
            /// <summary>
            /// SCPI-only.
            /// </summary>
            public enum MarkerTraceEnum
            {
                /// <summary>
                /// Underlying values start at 1, so casting a 1-based trace number gives the
                /// matching member.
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
