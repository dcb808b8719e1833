using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.Orfs
{
    public partial class OrfsMeasurement
    {
        // Result keys of the SCPI result indexes 1 to 15.
        public static class ORFSEntries
        {
            public const int Index1Results = 1, Index2Results = 2, Index3Results = 3, Index4Results = 4, Index5Results = 5,
                Index6Results = 6, Index7Results = 7, Index8Results = 8, Index9Results = 9, Index10Results = 10,
                Index11Results = 11, Index12Results = 12, Index13Results = 13, Index14Results = 14, Index15Results = 15;
        }

        // Copies of the engine's swept traces and the limit masks built against them.
        internal ArraySegmentEx<double> m_spectrumTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_spectrumTrace2 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_spectrumTrace3 = new ArraySegmentEx<double>();
        internal ArraySegmentEx<double> m_limitMaskTrace = new ArraySegmentEx<double>();
        internal ArraySegmentEx<double> m_limitMaskTrace2ForAdaptive = new ArraySegmentEx<double>();
        internal ArraySegmentEx<double> m_limitMaskTrace3ForAdaptive = new ArraySegmentEx<double>();
        internal ArraySegmentEx<double> m_SingleOffsetModulationTrace = new ArraySegmentEx<double>();
        internal ArraySegmentEx<double> m_SingleOffsetSwitchingTrace = new ArraySegmentEx<double>();

        // Offsets from the edge carriers to their third-order intermodulation products.
        private List<double> m_leftIm3rdOrderFreqList = new List<double>();
        private List<double> m_rightIm3rdOrderFreqList = new List<double>();

        // Number of offsets the list methods report: NUM_OF_SCPI_TRACES or the longer list.
        internal int m_actualMaxOffset = NUM_OF_SCPI_TRACES;
        private bool m_isRefPowerMeasuredForSweptSwitching;
        // Whether the signal found on each reference carrier (up to 16) is GMSK.
        private bool[] m_inputIsGmsk = new bool[16];
        private readonly object m_lockObj = new object();
        private readonly object m_abortLock = new object();
        // -999 until a trigger level has been taken.
        private double m_previousTriggerLevel = -999;

        // One MEASure/READ/FETCh handler for each SCPI alias of the measurement, built on first use.
        private ArrayList m_measReadFetchAlias;
        private ArrayList _measReadFetchAlias
        {
            get
            {
                if (m_measReadFetchAlias == null)
                {
                    m_measReadFetchAlias = new ArrayList();
                    foreach (string alias in ScpiAliasNames)
                    {
                        m_measReadFetchAlias.Add(new MeasReadFetch(alias, NUM_OF_SCPI_TRACES, true,
                            new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData)));
                    }
                }
                return m_measReadFetchAlias;
            }
        }
    }
}
