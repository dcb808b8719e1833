using System;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Agilent.TMFrameworkInternal;

namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {
        #region Array declarations
        /// <summary>
        /// Each buffer field gets its own instance from its initializer, so no two fields share
        /// storage. In C# these initializers run before the constructor body, so none of these
        /// fields is null when Initialize is called.
        /// </summary>
        private ArraySegmentEx<double> m_IqTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ITrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IFullTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QFullTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IqDispTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IqFullDispTrace = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_RetArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ITraceArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QTraceArray = new ArraySegmentEx<double>();

        /// <summary>
        /// These traces are kept apart from the raw IQ traces above. The V suffix marks value
        /// arrays, matching the V versus Disp pairing used further down.
        /// </summary>
        private ArraySegmentEx<double> m_DescrambledIqTraceV = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ChipPowerTraceV = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ChipPowerTraceInWv = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IqWaveformTraceV = new ArraySegmentEx<double>();

        /// <summary>
        /// Each channel group owns the same five arrays: EVM, magnitude error, phase error,
        /// measured IQ and descrambled measured IQ. The pattern repeats for Mac, Data, Preamble,
        /// All1 and All2. Adding a group means adding all five together with its Prepared CDP pair,
        /// ActCh, AvgScalar, PkScalar and SlotScalar entries.
        /// </summary>
        private ArraySegmentEx<double> m_EvmPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasIqPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasDscrmblIqPilot = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_EvmMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasIqMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasDscrmblIqMac = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_EvmData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasIqData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasDscrmblIqData = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_EvmPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasIqPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasDscrmblIqPreamble = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_EvmAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasIqAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasDscrmblIqAll1 = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_EvmAll2 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrAll2 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrAll2 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasIqAll2 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MeasDscrmblIqAll2 = new ArraySegmentEx<double>();

        /// <summary>
        /// These are the display-side counterparts of the CdpowerV and CdpActiveV value arrays
        /// declared below.
        /// </summary>
        private ArraySegmentEx<double> m_CdpVDisp = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CdpActiveDisp = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_CdpowerV = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CdpActiveV = new ArraySegmentEx<double>();
        /// <summary>
        /// Bar width and symbol rate are held in arrays parallel to the code-domain power values
        /// rather than as single numbers.
        /// </summary>
        private ArraySegmentEx<double> m_CdpBarWidthV = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CdpSymbolRateV = new ArraySegmentEx<double>();
        /// <summary>
        /// Prepared value and active arrays come in pairs, one pair each for Pilot, Mac, Data and
        /// Preamble. All1 and All2 have no Prepared pair here.
        /// </summary>
        private ArraySegmentEx<double> m_PreparedcdpVPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpActivePilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpVMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpActiveMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpVData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpActiveData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpVPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PreparedcdpActivePreamble = new ArraySegmentEx<double>();

        /// <summary>
        /// There is one active-channel array per group, plus an Overall array and a Disp array for
        /// display.
        /// </summary>
        private ArraySegmentEx<double> m_ActChPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActChMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActChData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActChPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActChOverall = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActChDisp = new ArraySegmentEx<double>();

        /// <summary>
        /// These hold the overall scalar results and their average and peak summaries, separate
        /// from the per-group scalar sets below.
        /// </summary>
        private ArraySegmentEx<double> m_ScalarResults = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_AvgScalarSummary = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PkScalarSummary = new ArraySegmentEx<double>();

        /// <summary>
        /// Average scalars are kept per group, one array for each of the six groups. The peak and
        /// slot sets that follow use the same six-way split.
        /// </summary>
        private ArraySegmentEx<double> m_AvgScalarPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_AvgScalarMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_AvgScalarData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_AvgScalarPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_AvgScalarAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_AvgScalarAll2 = new ArraySegmentEx<double>();

        private ArraySegmentEx<double> m_PkScalarPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PkScalarMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PkScalarData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PkScalarPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PkScalarAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PkScalarAll2 = new ArraySegmentEx<double>();

        /// <summary>
        /// Slot scalars are a third set per group, alongside the average and peak sets.
        /// </summary>
        private ArraySegmentEx<double> m_SlotScalarPilot = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SlotScalarMac = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SlotScalarData = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SlotScalarPreamble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SlotScalarAll1 = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SlotScalarAll2 = new ArraySegmentEx<double>();

        /// <summary>
        /// The pass/fail results use the same value/display split as the code-domain power arrays.
        /// </summary>
        private ArraySegmentEx<double> m_PassFailV = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PassFailVDisp = new ArraySegmentEx<double>();
        #endregion

        #region Variable declarations
        /// <summary>
        /// Every denominator starts at 1.0, the multiplicative identity. A value divided by one of
        /// them before it is updated is therefore returned unchanged, for example 0.95 / 1.0 =
        /// 0.95.
        /// </summary>
        private double m_TmpAvgRhoDenominatorPilot = 1.0;
        private double m_TmpAvgPkCdeDenominatorPilot = 1.0;
        private double m_TmpAvgRhoDenominatorMac = 1.0;
        private double m_TmpAvgPkCdeDenominatorMac = 1.0;
        private double m_TmpAvgRhoDenominatorData = 1.0;
        private double m_TmpAvgPkCdeDenominatorData = 1.0;
        private double m_TmpAvgRhoDenominatorPreamble = 1.0;
        private double m_tmpAvgPkCDEDenominator_preamble = 1.0;
        private double m_TmpAvgRhoDenominatorAll1 = 1.0;
        private double m_TmpAvgRhoDenominatorAll2 = 1.0;
        /// <summary>
        /// Only Mac and Data carry a max code-domain power denominator. Pilot, Preamble, All1 and
        /// All2 have none.
        /// </summary>
        private double m_TmpAvgMaxMacCdPowerDenominator = 1.0;
        private double m_TmpAvgMaxDataCdPowerDenominator = 1.0;
        private CdpResultsAverage m_avgPeakCdePilot_I = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdePilot_Q = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdeMac_I = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdeMac_Q = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdeData_I = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdeData_Q = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdePreamble_I = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdePreamble_Q = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdpMac_I = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdpMac_Q = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdpData_I = new CdpResultsAverage();
        private CdpResultsAverage m_avgPeakCdpData_Q = new CdpResultsAverage();
        #endregion

        /// <summary>
        /// This is e raised to j·π/4, a unit-magnitude phasor at 45 degrees, about 0.7071 +
        /// 0.7071j. Multiplying a complex sample by it rotates the sample by 45 degrees and leaves
        /// its magnitude unchanged. As a readonly instance field it is computed once for each
        /// generator.
        /// </summary>
        private readonly Complex Rot45Deg = EngMath.Exp(new Complex(0, Math.PI / 4));


        /// <summary>
        /// The two arguments are stored before anything else runs, so Initialize and
        /// GetImpulseResponse can already reach the MAC measurement and the data dictionary through
        /// the fields.
        /// </summary>
        public RhoCdma1xevResultsGenerator(RhoCdma1xevMac macMeas, IDataDictionary data)
        {
            m_MacMeas = macMeas;
            m_data = data;

            // Initialize runs after every field initializer in this class has run, but before the
            // observer below exists. Any work in it therefore sees the buffer instances but not
            // this observer or its handler.
            Initialize();
            #region ArraySegmentEx Management Observer

            // OnAllocateArraySegments is attached right after the observer is created.
            // Notifications this observer raises are handled from this point on, not during
            // Initialize.
            m_arrManObserver = new ArrayManagerObserver();
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
            #endregion

            // The impulse response is computed last, after initialization and the observer setup,
            // and is stored so that each generator instance computes it once.
            m_ImpulseResponse = GetImpulseResponse();
        }
    }
}
