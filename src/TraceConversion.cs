using BriroDor.Measurements;
using BriroDor.Instrument;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Agilent.Physics;
using BriroDor.Graph;
using MeasCoreCommon;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Measurement;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
#if WITH_VSA
#endif
using BriroDor.Common;
using BriroDor.Physics;
using BriroDor.Vsa.LTE;
using BriroDor.Types;
using BriroDor.Dsp;

namespace BriroDor.Measurements
{
    public class TraceConversion
    {
        public static GPSA.TraceType TypesTraceType2GpsaTraceType(Types.TraceType traceType)
        {
            GPSA.TraceType type = GPSA.TraceType.Write;
            switch (traceType)
            {
                case BriroDor.Types.TraceType.Average:
                    type = GPSA.TraceType.Average;
                    break;
                case BriroDor.Types.TraceType.MaxHold:
                    type = GPSA.TraceType.MaxHold;
                    break;
                case BriroDor.Types.TraceType.MinHold:
                    type = GPSA.TraceType.MinHold;
                    break;
                case BriroDor.Types.TraceType.Write:
                default:
                    type = GPSA.TraceType.Write;
                    break;
            }
            return type;
        }

        public static GPSA.TraceType MeasTraceType2GpsaTraceType(Measurements.TraceType traceType)
        {
            GPSA.TraceType type = GPSA.TraceType.Write;
            switch (traceType)
            {
                case TraceType.Average:
                    type = GPSA.TraceType.Average;
                    break;
                case TraceType.MaxHold:
                    type = GPSA.TraceType.MaxHold;
                    break;
                case TraceType.MinHold:
                    type = GPSA.TraceType.MinHold;
                    break;
                case TraceType.Write:
                default:
                    type = GPSA.TraceType.Write;
                    break;
            }
            return type;
        }
    }
}
