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
    public class RbwConstants
    {
        public const double MaxGauss3dB     = 8e6;
        public const double MinGauss3dB     = 1;
        public const double MaxGauss6dB     = 8.07e6;
        public const double MinGauss6dB     = 1.41;
        public const double MaxGaussNoise   = 7.21e6;
        public const double MinGaussNoise   = 1.06;
        public const double MaxGaussImpulse = 6.9e6;
        public const double MinGaussImpulse = 1.49;
        public const double MaxFlattop      = 8e6;
        public const double MinFlattop      = 3;
        public const double MaxEmi          = 10e6;
        public const double MinEmi          = 10;
        public const double MaxEmiTDS       = 1e6;
    }
}
