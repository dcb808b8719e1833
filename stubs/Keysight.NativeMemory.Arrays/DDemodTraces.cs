// Stand-in for the host platform's services: DDemodTraces (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class DDemodTraces
    {
        public static class MarkerTrace
        {
            public const int ChFreqRespAmptd = 0;
            public const int ChFreqRespGroupDelay = 1;
            public const int ChFreqRespPhase = 2;
            public const int DemodBits = 3;
            public const int EVM = 4;
            public const int EqImpulse = 5;
            public const int EvmSpectrum = 6;
            public const int IMeasEyeDiagram = 7;
            public const int IMeasTime = 8;
            public const int IRefEyeDiagram = 9;
            public const int IRefTime = 10;
            public const int IqMeasConst = 11;
            public const int IqMeasPolar = 12;
            public const int IqMeasSpectrum = 13;
            public const int IqRefConst = 14;
            public const int IqRefPolar = 15;
            public const int IqRefSpectrum = 16;
            public const int MagError = 17;
            public const int NoData = 18;
            public const int PhaseError = 19;
            public const int QMeasEyeDiagram = 20;
            public const int QMeasTime = 21;
            public const int QRefEyeDiagram = 22;
            public const int QRefTime = 23;
            public const int RfEnvelope = 24;
            public const int RfSpectrum = 25;
            public const int SearchTime = 26;
            public const int Time = 27;
        }
    }
}
