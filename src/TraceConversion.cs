using BriroDor.Measurements;
using BriroDor.Instrument;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Renderer;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.InstrumentAccess;
using Keysight.Ccl.Api.UI;
using Agilent.Physics;
using BriroDor.Spectrogram;
using BriroDor.Graph;
using BriroDor.ApplicationCommon;
using BriroDor.GpsaMath;
using MeasCoreCommon;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Common;
using BriroDor.Vsa.Measurement;
using BriroDor.Vsa.Utils;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
#if WITH_VSA
using BriroDor.Vsa.Hardware;
#endif
using BriroDor.Measurements.VsaCommon;
using BriroDor.Common;
using BriroDor.Physics;
using BriroDor.Vsa.LTE;
using BriroDor.Vsa.ReportGeneration;
using BriroDor.Vsa.ReportGeneration.Interfaces;
using BriroDor.Vsa.VsaCommon;
using BriroDor.ApplicationCommon.ReportGeneration;
using BriroDor.Vsa.WidebandTpcMeasurement;
using BriroDor.GpsaTypes.Interfaces;
using BriroDor.Measurements.WidebandTpcWcdmaFdd;
using BriroDor.Vsa.WlanMeasurement.WlanCommon;
using BriroDor.InstrumentAccess.IqDataCapture;
using BriroDor.Measurements.Thermal;
using BriroDor.Common.Logging;
using BriroDor.Types;
using BriroDor.Vsa.DataLib;
using BriroDor.Vsa.Trace;
using BriroDor.Dsp;
using BriroDor.GpsaMath.XTest;
using BriroDor.Vsa.Display;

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
