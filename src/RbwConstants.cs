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
