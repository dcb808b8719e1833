/*
 * Turns the raw per-sweep results of a combined GSM/EDGE measurement into named data-dictionary
 * parameters and packed scalar-result lists. PrepareResources attaches pooled buffers and resets
 * every result to -999 or its default. Go copies IQ traces, demodulation, power-versus-time (PvT)
 * and ORFS values from the measurement object, averaging them across acquisitions, and reads
 * harmonics and zero-span results under a shared lock. PassFailTest applies the PvT limit masks
 * and builds the main scalar list and its index header, and SetScalarResult4, 5, 67 and 89 build
 * the per-burst lists. Most state is indexed by one of 8 frequency slots and 16 bursts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using BriroDor.InstInterfaces;
using BriroDor.Licensing;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.PvT;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;


using Agilent.Common.MemoryManager;

using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.CombinedGsm
{
   /// <summary>
   /// Holds cached parameter references, pooled buffers and per-pass bookkeeping for one
   /// measurement. Go must run before PassFailTest in a pass, because the mask test works on the
   /// burst traces Go stores. SetScalarResult67 and SetScalarResult89 rebuild their lists only
   /// after SetScalarResults, inside PassFailTest, has cleared their generated flags.
   /// </summary>
   public class ResultsGenerator
	{
      /// <summary>
      /// Creates one empty segment per frequency slot (8) and per slot and burst (8 × 16) for the
      /// magnitude-squared, dBm and limit-mask traces, then binds every parameter reference.
      /// Storage is attached to these segments only later, by ConfigureArraySegments from
      /// PrepareResources, so nothing may resize or write them before then. The status-bits manager
      /// is only stored.
      /// </summary>
      internal ResultsGenerator(MAC.CombinedGsm macMeas, IDataDictionary data, IMeasurementStatusBitsManager statusBitsMgr,
                                ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat)
      {
         m_MacMeas          = macMeas;
         m_data             = data;
         m_statusBitsManager= statusBitsMgr;
         m_ArrayManagerDouble = arrayManagerDouble;
         m_ArrayManagerFloat  = arrayManagerFloat;

         // The outer index is the frequency slot (0–7) used throughout the class; the jagged PvT
         // arrays add a burst index 0–15 that matches the 16-bit burst bitmaps read from the
         // measurement.
         m_IQ_MagSqr = new ArraySegmentEx<float>[8];
         m_IQ_dBm = new ArraySegmentEx<float>[8];
         m_IQ_MagSqr_PvT = new ArraySegmentEx<float>[8][];
         m_IQ_dBm_PvT = new ArraySegmentEx<float>[8][];
         m_UpperLimitMaskArray = new ArraySegmentEx<float>[8][];
         m_LowerLimitMaskArray = new ArraySegmentEx<float>[8][];

         for (int i = 0; i < 8; i++)
         {
            m_IQ_MagSqr[i] = new ArraySegmentEx<float>();
            m_IQ_dBm[i] = new ArraySegmentEx<float>();
            m_IQ_MagSqr_PvT[i] = new ArraySegmentEx<float>[16];
            m_IQ_dBm_PvT[i] = new ArraySegmentEx<float>[16];
            m_UpperLimitMaskArray[i] = new ArraySegmentEx<float>[16];
            m_LowerLimitMaskArray[i] = new ArraySegmentEx<float>[16];
            for (int j = 0; j < 16; j++)
            {
               m_IQ_MagSqr_PvT[i][j] = new ArraySegmentEx<float>();
               m_IQ_dBm_PvT[i][j] = new ArraySegmentEx<float>();
               m_UpperLimitMaskArray[i][j] = new ArraySegmentEx<float>();
               m_LowerLimitMaskArray[i][j] = new ArraySegmentEx<float>();
            }
         }

		   // Parameter lookups happen once, here; later methods read and write through these
		   // cached references, except a few values such as Average State, ZeroSpanState and
		   // MarkerYValue that are looked up by name on each call.
		   BindResultData();
      }

      /// <summary>
      /// Per-slot lists of RegionParameters read by CalcLimitMask and CalcGsmLimitMaskLevel. It has
      /// to be set, with an entry for every slot that PvT limit checking visits, before
      /// PassFailTest runs with PvT active, because CalcLimitMask indexes it directly.
      /// </summary>
      internal ArrayList[] RegionParameterList
      {
         set {
            m_RegionParameterList = value;
         }
      }

      /// <summary>
      /// Attaches pooled storage from the two array managers to each segment with a fixed capacity.
      /// PrepareResources calls it before anything resizes or writes these segments. The double
      /// result lists are then resized to zero, which lets ClearResults tell a list never used
      /// (length 0) from one that already holds values.
      /// </summary>
      private void ConfigureArraySegments()
      {
         // Capacity shared by every per-burst PvT trace and limit-mask segment; CalcLimitMask and
         // CalcGsmLimitMaskLevel resize to a burst's trace length, which must stay within it.
         int ScalarResultPointsMax = (int)Math.Ceiling(43269.23076923077);

         m_ArrayManagerFloat.AllocSegment(m_UpperAbsLimitMaskArrayInDbm, ScalarResultPointsMax);
         m_ArrayManagerFloat.AllocSegment(m_UpperRelLimitMaskArrayInDb, ScalarResultPointsMax);
         m_ArrayManagerFloat.AllocSegment(m_LowerAbsLimitMaskArrayInDbm, ScalarResultPointsMax);
         m_ArrayManagerFloat.AllocSegment(m_LowerRelLimitMaskArrayInDb, ScalarResultPointsMax);

         const int iqRawTracePoints = 4000000;
         for (int i = 0; i < 8; i++)
         {
            // Slot 0 receives the full raw IQ capacity and slots 1–7 half each: 4,000,000 points
            // for slot 0 and 2,000,000 for the others.
            int shareCount = 2;
            if (i == 0)
            {
               shareCount = 1;
            }
            var max_length = iqRawTracePoints / shareCount;

            m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr[i], max_length);
            m_ArrayManagerFloat.AllocSegment(m_IQ_dBm[i], max_length);
            for (int j = 0; j < 16; j++)
            {
               m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr_PvT[i][j], ScalarResultPointsMax);
               m_ArrayManagerFloat.AllocSegment(m_IQ_dBm_PvT[i][j], ScalarResultPointsMax);
               m_ArrayManagerFloat.AllocSegment(m_UpperLimitMaskArray[i][j], ScalarResultPointsMax);
               m_ArrayManagerFloat.AllocSegment(m_LowerLimitMaskArray[i][j], ScalarResultPointsMax);
            }
         }

         // Each packed list gets a capacity here; SetScalarResults and the SetScalarResult methods
         // resize up to MaxLength, append, then trim to the number of values written.
         m_ArrayManagerDouble.AllocSegment(m_scalarResults, 3683);
         m_scalarResults.Resize(0);
         // The header capacity covers the largest header SetScalarResults can write: 17 fixed
         // entries, 1 + 16 burst entries, and 7 entries for each of 8 sweeps, 17 + 17 + 56 = 90.
         m_ArrayManagerDouble.AllocSegment(m_scalarResultsHeader, (16 * 5) + 10);
         m_scalarResultsHeader.Resize(0);

         m_ArrayManagerDouble.AllocSegment(m_scalarResultsDemod, 2688);
         m_scalarResultsDemod.Resize(0);
         // SetScalarResult5 writes one count plus three entries per tested burst, so 8 slots × 16
         // bursts need 1 + 3 × 128 = 385; the two ORFS headers below follow the same
         // count-plus-triplet layout.
         m_ArrayManagerDouble.AllocSegment(m_scalarResultsDemodHeader, 385);
         m_scalarResultsDemodHeader.Resize(0);

         m_ArrayManagerDouble.AllocSegment(m_scalarResultsOrfsMod, 21760);
         m_scalarResultsOrfsMod.Resize(0);
         m_ArrayManagerDouble.AllocSegment(m_scalarResultsOrfsModHeader, 385);
         m_scalarResultsOrfsModHeader.Resize(0);

         m_ArrayManagerDouble.AllocSegment(m_scalarResultsOrfsTrans, 21760);
         m_scalarResultsOrfsTrans.Resize(0);
         m_ArrayManagerDouble.AllocSegment(m_scalarResultsOrfsTransHeader, 385);
         m_scalarResultsOrfsTransHeader.Resize(0);

         // 480 holds 8 sweeps × 60 values, matching the 60 × config stride in GetOrfsMacResults;
         // 7680 holds 8 × 16 bursts × 60, matching the 60 × (16 × iConfig + burst) stride in
         // SetScalarResultOrfs.
         m_ArrayManagerDouble.AllocSegment(m_MultiOffsetResults, 480);
         m_ArrayManagerDouble.AllocSegment(m_MultiOffsetAllResults, 7680);

         // Backing store passed to ListValueUtil.CopyAndGetSAListValue in GetZeroSpanResults when
         // the zero-span trace is published.
         m_ArrayManagerDouble.AllocSegment(m_zeroSpanTraceBuffer, 20001);
         m_zeroSpanTraceBuffer.Resize(0);
      }

      /// <summary>
      /// Caches a reference to every parameter this class reads or writes, looked up by name in the
      /// data dictionary. Per-slot parameters carry a suffix _0 through _7, so index i of each
      /// array filled here is frequency slot i, the same index the result methods use.
      /// </summary>
      private void BindResultData()
		{
         m_detectedPeakPower   = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
         // Slots of this list carry the packed outputs: 1 and 2 the main scalar list and its
         // header, 3 a one-element list set in PrepareResources, 4 and 5 per-burst demod values
         // and their header, 6/7 and 8/9 the ORFS modulation and transient lists with their
         // headers.
         m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
         // Float traces: slots 10–17 hold each frequency slot's dBm IQ trace and slots 18–25 its
         // magnitude-squared trace, as GetIQMacResults and ClearTraceResults index them.
         m_traceArrayFloat = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArrayFloat");
         m_RfEnvTraceLength  = m_data.SafeGet<IIntParameter>("RfEnvTraceLength");
         m_MaxRfEnvPower = m_data.SafeGet<IDoubleParameter>("MaxRfEnvPower");
         m_YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValue");

         // Selection flags decide which values are appended to the packed lists; each flag's
         // position fixes the result it controls, and the same positions are read by
         // SetScalarResults, SetScalarResult4, SetScalarResult5 and SetScalarResultOrfs.
         m_PferMeasSelArray = m_data.SafeGet<IBooleanParameterArray>("PferMeasSelArray");
         m_EdgeMeasSelArray = m_data.SafeGet<IBooleanParameterArray>("EdgeMeasSelArray");
         m_OrfsMeasSelArray = m_data.SafeGet<IBooleanParameterArray>("OrfsMeasSelArray");
         m_PvtMeasSelArray = m_data.SafeGet<IBooleanParameterArray>("PvtMeasSelArray");
         m_PferAvgRmsPhaseError = m_data.SafeGet<IDoubleParameterArray>("Average RMS Phase Error");
         m_PferAvgPeakPhaseError = m_data.SafeGet<IDoubleParameterArray>("Average Peak Phase Error");
         m_PferAvgPeakPhaseSymbol = m_data.SafeGet<IDoubleParameterArray>("Average Peak Phase Error Symbol Position");
         m_PferAvgFrequencyError = m_data.SafeGet<IFrequencyParameterArray>("Average Frequency Error");
         m_PferAvgIqOffset = m_data.SafeGet<IDoubleParameterArray>("Average I/Q Origin Offset");
         m_PferAvgT0OffsetTime = m_data.SafeGet<ITimeParameterArray>("Average T0 Offset");
         m_PferMaxRmsPhaseError = m_data.SafeGet<IDoubleParameterArray>("Maximum RMS Phase Error");
         m_PferMaxPeakPhaseError = m_data.SafeGet<IDoubleParameterArray>("Maximum Peak Phase Error");
         m_PferMaxPeakPhaseSymbol = m_data.SafeGet<IDoubleParameterArray>("Maximum Peak Phase Error Symbol Position");
         m_PferMaxFrequencyError = m_data.SafeGet<IFrequencyParameterArray>("Maximum Frequency Error");
         m_PferMaxIqOffset = m_data.SafeGet<IDoubleParameterArray>("Maximum I/Q Origin Offset");
         m_PferMaxT0OffsetTime = m_data.SafeGet<ITimeParameterArray>("Maximum T0 Offset");
         m_PferDetectedTsc = m_data.SafeGet<IDoubleParameterArray>("TscAutoDetected");

         m_EdgeEvm95th = m_data.SafeGet<IDoubleParameterArray>("EdgeEvm95th");
         m_EdgeEvmRms = m_data.SafeGet<IDoubleParameterArray>("EdgeEvmRms");
         m_EdgeEvmRmsMax = m_data.SafeGet<IDoubleParameterArray>("EdgeEvmRmsMax");
         m_EdgeEvmPeak = m_data.SafeGet<IDoubleParameterArray>("EdgeEvmPeak");
         m_EdgeEvmPeakMax = m_data.SafeGet<IDoubleParameterArray>("EdgeEvmPeakMax");
         m_EdgeEvmPeakSym = m_data.SafeGet<IDoubleParameterArray>("EdgeEvmPeakSym");
         m_EdgeMagErr = m_data.SafeGet<IDoubleParameterArray>("EdgeMagErr");
         m_EdgeMagErrMax = m_data.SafeGet<IDoubleParameterArray>("EdgeMagErrMax");
         m_EdgeMagPeak = m_data.SafeGet<IDoubleParameterArray>("EdgeMagPeak");
         m_EdgeMagPeakMax = m_data.SafeGet<IDoubleParameterArray>("EdgeMagPeakMax");
         m_EdgePhaseErr = m_data.SafeGet<IDoubleParameterArray>("EdgePhaseErr");
         m_EdgePhaseErrMax = m_data.SafeGet<IDoubleParameterArray>("EdgePhaseErrMax");
         m_EdgePhasePeak = m_data.SafeGet<IDoubleParameterArray>("EdgePhasePeak");
         m_EdgePhasePeakMax = m_data.SafeGet<IDoubleParameterArray>("EdgePhasePeakMax");
         m_EdgeFreqErr = m_data.SafeGet<IFrequencyParameterArray>("EdgeFreqErr");
         m_EdgeFreqErrMax = m_data.SafeGet<IFrequencyParameterArray>("EdgeFreqErrMax");
         m_EdgeIqOffset = m_data.SafeGet<IDoubleParameterArray>("EdgeIqOffset");
         m_EdgeAmpDroop = m_data.SafeGet<IDoubleParameterArray>("EdgeAmpDroop");
         m_EdgeT0Offset = m_data.SafeGet<ITimeParameterArray>("EdgeT0Offset");
         m_EdgeAMPMOffset = m_data.SafeGet<ITimeParameterArray>("EdgeAMPMOffset");
         m_EdgeTsc = m_data.SafeGet<IDoubleParameterArray>("EdgeTsc");
         m_EdgeT0OffsetSym = m_data.SafeGet<IDoubleParameterArray>("EdgeT0OffsetSym");
         m_EdgeAMPMOffsetSym = m_data.SafeGet<IDoubleParameterArray>("EdgeAMPMOffsetSym");

         m_PvtAverageType = m_data.SafeGet<IEnumParameter>("PvtAverageType");
         // These arrays are created with concrete parameter-array element types but filled with
         // interface-typed SafeGet results; array covariance lets the stores compile, and each
         // element must be of the concrete type at run time or the store throws
         // ArrayTypeMismatchException.
         m_PvtGroupResult = new BooleanParameterArray[8];
         m_PvtTestResult = new IntParameterArray[8];
         m_EachOffsetSamples = new IntParameterArray[8];
         m_1stErrorPoint = new IntParameterArray[8];
         m_1stErrorTime = new TimeParameterArray[8];
         
         m_PvTResultTrace = new SAListParameterArray<float>[8];
         m_UpperLimitMaskTrace = new SAListParameterArray<float>[8];
         m_LowerLimitMaskTrace = new SAListParameterArray<float>[8];
         m_AveragedPwr = new AmplitudeParameterArray[8];
         m_CurrentMaxPwr = new AmplitudeParameterArray[8];
         m_CurrentMinPwr = new AmplitudeParameterArray[8];

         int i;
         string num;
         for (i=0; i<8; i++)
         {
            num = i.ToString();
            // Index i is frequency slot i; each parameter array inside holds one entry per burst
            // (16), or two subunit entries for the group result.
            m_PvtGroupResult[i] = m_data.SafeGet<IBooleanParameterArray>("PvtGroupResult_" + num);
            m_PvtTestResult[i] = m_data.SafeGet<IIntParameterArray>("PvtTestResult_" + num);
            m_EachOffsetSamples[i] = m_data.SafeGet<IIntParameterArray>("EachOffsetSamples_" + num);
            m_1stErrorPoint[i] = m_data.SafeGet<IIntParameterArray>("FirstErrorPoint_" + num);
            m_1stErrorTime[i] = m_data.SafeGet<ITimeParameterArray>("FirstErrorTime_" + num);

            m_PvTResultTrace[i] = m_data.SafeGet<SAListParameterArray<float>>("PvTResultTrace_" + num);
            m_UpperLimitMaskTrace[i] = m_data.SafeGet<SAListParameterArray<float>>("UpperLimitMaskTrace_" + num);
            m_LowerLimitMaskTrace[i] = m_data.SafeGet<SAListParameterArray<float>>("LowerLimitMaskTrace_" + num);

            m_AveragedPwr[i] = m_data.SafeGet<IAmplitudeParameterArray>("AveragedPwr_" + num);
            m_CurrentMaxPwr[i] = m_data.SafeGet<IAmplitudeParameterArray>("CurrentMaxPwr_" + num);
            m_CurrentMinPwr[i] = m_data.SafeGet<IAmplitudeParameterArray>("CurrentMinPwr_" + num);
         }

         m_ActualSampleInterval = m_data.SafeGet<ITimeParameter>("ActualSampleInterval");
         m_ActualIFBW = m_data.SafeGet<IFrequencyParameter>("SampleInterval");
         m_ActualNumOfSamples = m_data.SafeGet<IIntParameter>("ActualNumOfSamples");
         // The viewed slot and burst are 1-based; FinalizePvtResult subtracts one before indexing
         // the per-slot, per-burst arrays.
         m_ViewFreqIndex = m_data.SafeGet<IIntParameter>("ViewFreqIndex");
         m_ViewBurstIndex = m_data.SafeGet<IIntParameter>("ViewBurstIndex");
         m_ViewPvtTestResult = m_data.SafeGet<IIntParameter>("ViewPvtTestResult");
         m_View1stErrorTime = m_data.SafeGet<ITimeParameter>("View1stErrorTime");
         m_ViewPvTNumOfSamples = m_data.SafeGet<IIntParameter>("ViewPvTNumOfSamples");
         m_ViewAveragedPwr = m_data.SafeGet<IAmplitudeParameter>("ViewAveragedPwr");
         m_ViewCurrentMaxPwr = m_data.SafeGet<IAmplitudeParameter>("ViewCurrentMaxPwr");
         m_ViewPvTOffset = m_data.SafeGet<IIntParameter>("ViewPvTOffset");

         m_multiOffsetModLowerRelResults = new RelativeAmplitudeParameterArray[8];
         m_multiOffsetModLowerAbsResults = new AmplitudeParameterArray[8];
         m_multiOffsetModLowerDeltaResults = new RelativeAmplitudeParameterArray[8];
         m_multiOffsetModUpperRelResults = new RelativeAmplitudeParameterArray[8];
         m_multiOffsetModUpperAbsResults = new AmplitudeParameterArray[8];
         m_multiOffsetModUpperDeltaResults = new RelativeAmplitudeParameterArray[8];
         m_ModStateArray = new BooleanParameterArray[8];
         m_ModRelLimitArray = new RelativeAmplitudeParameterArray[8];
         m_ModAbsLimitArray = new AmplitudeParameterArray[8];
         m_ModOffsIndexArray = new SAListParameterArray<int>[8];
         m_multiOffsetTransLowerRelResults = new RelativeAmplitudeParameterArray[8];
         m_multiOffsetTransLowerAbsResults = new AmplitudeParameterArray[8];
         m_multiOffsetTransLowerDeltaResults = new RelativeAmplitudeParameterArray[8];
         m_multiOffsetTransUpperRelResults = new RelativeAmplitudeParameterArray[8];
         m_multiOffsetTransUpperAbsResults = new AmplitudeParameterArray[8];
         m_multiOffsetTransUpperDeltaResults = new RelativeAmplitudeParameterArray[8];
         m_TransStateArray = new BooleanParameterArray[8];
         m_TransRelLimitArray = new RelativeAmplitudeParameterArray[8];
         m_TransAbsLimitArray = new AmplitudeParameterArray[8];
         m_TransOffsIndexArray = new SAListParameterArray<int>[8];

         for (i = 0; i < 8; i++)
         {
            num = i.ToString();
            m_multiOffsetModLowerRelResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModLowerRelResults_" + num);
            m_multiOffsetModLowerAbsResults[i] = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetModLowerAbsResults_" + num);
            m_multiOffsetModLowerDeltaResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModLowerDeltaResults_" + num);
            m_multiOffsetModUpperRelResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModUpperRelResults_" + num);
            m_multiOffsetModUpperAbsResults[i] = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetModUpperAbsResults_" + num);
            m_multiOffsetModUpperDeltaResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModUpperDeltaResults_" + num);
            m_ModStateArray[i] = m_data.SafeGet<IBooleanParameterArray>("ORFS ModStateArray_" + num);
            m_ModRelLimitArray[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("ORFS ModRelLimitArray_" + num);
            m_ModAbsLimitArray[i] = m_data.SafeGet<IAmplitudeParameterArray>("ORFS ModAbsLimitArray_" + num);
            // The integer-list offset mappings are fetched untyped and cast through object, so a
            // parameter of a different type fails here with InvalidCastException rather than
            // later.
            m_ModOffsIndexArray[i] = (SAListParameterArray<int>)(object)m_data.SafeGet("ModOffsIndexArray_" + num);
            
            m_multiOffsetTransLowerRelResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransLowerRelResults_" + num);
            m_multiOffsetTransLowerAbsResults[i] = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetTransLowerAbsResults_" + num);
            m_multiOffsetTransLowerDeltaResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransLowerDeltaResults_" + num);
            m_multiOffsetTransUpperRelResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransUpperRelResults_" + num);
            m_multiOffsetTransUpperAbsResults[i] = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetTransUpperAbsResults_" + num);
            m_multiOffsetTransUpperDeltaResults[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransUpperDeltaResults_" + num);
            m_TransStateArray[i] = m_data.SafeGet<IBooleanParameterArray>("ORFS TransStateArray_" + num);
            m_TransRelLimitArray[i] = m_data.SafeGet<IRelativeAmplitudeParameterArray>("ORFS TransRelLimitArray_" + num);
            m_TransAbsLimitArray[i] = m_data.SafeGet<IAmplitudeParameterArray>("ORFS TransAbsLimitArray_" + num);
            m_TransOffsIndexArray[i] = (SAListParameterArray<int>)(object)m_data.SafeGet("TransOffsIndexArray_" + num);
         }

         m_zeroSpanTraceArray = m_data.SafeGet<SAListParameterArray<double>>("ZeroSpanTrace");
         // Holds one value per harmonic, filled by GetHarmonicsResults and copied into the scalar
         // list by SetScalarResults.
         m_harmonicsResults = m_data.SafeGet<IDoubleParameterArray>("HarmonicsResults");
		}

		#region Preparation of memory before measurement
		/// <summary>
		/// Runs before a measurement: attaches buffers, empties the mask lines and all IQ and burst
		/// traces, allocates per-slot scratch and bookkeeping arrays, then resets every result and
		/// parameter. ClearResults indexes arrays allocated here, and Go and PassFailTest use the
		/// bookkeeping arrays, so this has to come first.
		/// </summary>
		internal void PrepareResources()
      {
         ConfigureArraySegments();

         // Trace 3 receives a one-element list holding 0.0.
         m_traceArray[3].Value = new SAListValue<double>(new double[1]);

         // An empty region map forces the first CalcLimitMask call to rebuild the mask lines,
         // because its reuse test needs the map length to equal the burst trace length, which is
         // above zero whenever the mask is built.
         m_RegionOfEachPointArray = new int[0];
         m_UpperAbsLimitMaskArrayInDbm.Resize(0);
         m_UpperRelLimitMaskArrayInDb.Resize(0);
         m_LowerAbsLimitMaskArrayInDbm.Resize(0);
         m_LowerRelLimitMaskArrayInDb.Resize(0);

         // Per slot and burst: linear useful-part power kept between averages, T0 position in
         // samples from the first average, and burst length in samples; each inner array has 16
         // entries.
         m_UsefulPartMagSq = new double[8][];
         m_BurstT0Time = new double[8][];
         m_BurstLength = new int[8][];

         for (int i = 0; i < m_IQ_dBm.Length; i++)
         {
            m_IQ_MagSqr[i].Resize(0);
            m_IQ_dBm[i].Resize(0);
            for (int j = 0; j < m_IQ_dBm_PvT[i].Length; j++)
            {
               m_IQ_MagSqr_PvT[i][j].Resize(0);
               m_IQ_dBm_PvT[i][j].Resize(0);
               m_UpperLimitMaskArray[i][j].Resize(0);
               m_LowerLimitMaskArray[i][j].Resize(0);
            }

            Utilities.AllocateArray<double>(ref m_UsefulPartMagSq[i], 16);
            Utilities.AllocateArray<double>(ref m_BurstT0Time[i], 16);
            Utilities.AllocateArray<int>(ref m_BurstLength[i], 16);
         }

         // Scratch arrays of 15 entries each, indexed by ORFS display sub-offset number as given
         // by the offset index lists; SetScalarResultOrfs refills them burst by burst.
         Utilities.AllocateArray<double>(ref m_tempOrfsLowerRel, 15);
         Utilities.AllocateArray<double>(ref m_tempOrfsLowerAbs, 15);
         Utilities.AllocateArray<double>(ref m_tempOrfsLowerDelta, 15);
         Utilities.AllocateArray<double>(ref m_tempOrfsUpperRel, 15);
         Utilities.AllocateArray<double>(ref m_tempOrfsUpperAbs, 15);
         Utilities.AllocateArray<double>(ref m_tempOrfsUpperDelta, 15);

         // Per-slot flags and block positions; they are created here and dropped by
         // ReleaseResources, so Go and PassFailTest only work between the two calls.
         m_PferUpdate = new bool[8];
         m_EdgeUpdate = new bool[8];
         m_ResultUpdate = new bool[8];
         m_isGsmByFreqIndex = new bool[8];
         m_demodLocByFreqIndex = new int[8];
         m_orfsModLocByFreqIndex = new int[8];
         m_orfsTransLocByFreqIndex = new int[8];
         m_pvtLocByFreqIndex = new int[8];

         ClearResults();
         ClearResultDataObjects();
      }

      /// <summary>
      /// Drops the per-measurement arrays; pooled segments and bound parameters stay attached.
      /// PrepareResources has to run again before results are produced, or ClearResults, Go and
      /// PassFailTest will meet null arrays.
      /// </summary>
      internal void ReleaseResources()
      {
         m_RegionOfEachPointArray = null;
         m_UsefulPartMagSq = null;
         m_BurstT0Time = null;
         m_BurstLength = null;
         m_tempOrfsLowerRel = null;
         m_tempOrfsLowerAbs = null;
         m_tempOrfsLowerDelta = null;
         m_tempOrfsUpperRel = null;
         m_tempOrfsUpperAbs = null;
         m_tempOrfsUpperDelta = null;
         m_PferUpdate = null;
         m_EdgeUpdate = null;
         m_ResultUpdate = null;
         m_isGsmByFreqIndex = null;
         m_demodLocByFreqIndex = null;
         m_orfsModLocByFreqIndex = null;
         m_orfsTransLocByFreqIndex = null;
         m_pvtLocByFreqIndex = null;
      }

      /// <summary>
      /// Resets the computed state: sample rate back to 1, both main scalar lists filled with -999,
      /// the mask lines, ORFS blocks and per-burst traces cleared, the per-burst scratch values
      /// zeroed and the zero-span trace emptied. A list still at length 0, as
      /// ConfigureArraySegments leaves it, is first given 38 entries so the -999 fill has something
      /// to cover.
      /// </summary>
      internal void ClearResults()
      {
         m_SampleRate = 1;

         if (m_scalarResults.Length == 0)
         {
            const int initSize = 38;
            m_scalarResults.Resize(initSize);

            // fill with invalid result
            for (int i = 0; i < m_scalarResults.Length; i++)
            {
               m_scalarResults[i] = -999;
            }
         }
         else
         {
            // fill with invalid result
            for (int i = 0; i < m_scalarResults.Length; i++)
            {
               m_scalarResults[i] = -999;
            }
         }

         if (m_scalarResultsHeader.Length == 0)
         {
            const int initSize = 38;
            m_scalarResultsHeader.Resize(initSize);

            // fill with invalid result
            for (int i = 0; i < m_scalarResultsHeader.Length; i++)
            {
               m_scalarResultsHeader[i] = -999;
            }
         }
         else
         {
            // fill with invalid result
            for (int i = 0; i < m_scalarResultsHeader.Length; i++)
            {
               m_scalarResultsHeader[i] = -999;
            }
         }

         m_UpperAbsLimitMaskArrayInDbm.Clear();
         m_UpperRelLimitMaskArrayInDb.Clear();
         m_LowerAbsLimitMaskArrayInDbm.Clear();
         m_LowerRelLimitMaskArrayInDb.Clear();
         m_MultiOffsetResults.Clear();
         m_MultiOffsetAllResults.Clear();
         for (int sweep = 0; sweep < 8; sweep++)
         {
            for (int burst = 0; burst < 16; burst++)
            {
               m_IQ_MagSqr_PvT[sweep][burst].Clear();
               m_IQ_dBm_PvT[sweep][burst].Clear();
               m_UpperLimitMaskArray[sweep][burst].Clear();
               m_LowerLimitMaskArray[sweep][burst].Clear();
            }
            m_IQ_MagSqr[sweep].Clear();
            m_IQ_dBm[sweep].Clear();
            // ClearArray zeroes in place and tolerates null or empty inner arrays, but indexing
            // m_UsefulPartMagSq itself needs PrepareResources to have allocated the outer array.
            ClearArray<double>(ref m_UsefulPartMagSq[sweep]);
            ClearArray<double>(ref m_BurstT0Time[sweep]);
            ClearArray<int>(ref m_BurstLength[sweep]);
         }
         // The zero-span trace becomes an empty list, not the -999 marker used for other traces.
         m_zeroSpanTraceArray[0].Value = new SAListValue<double>(new double[0]);
      }

      /// <summary>
      /// Puts every bound output parameter into its invalid or default state. updateAll is true in
      /// each call, so the isUpdated arrays are never read and may be null here.
      /// </summary>
      internal void ClearResultDataObjects()
      {
         ClearTraceResults(true, null);
         ClearPferResults(true, null);
         ClearEdgeResults(true, null);
         ClearPvTResults1(true, null);
         ClearPvTResults2(true, null);

         // Applying "Default Value" to all the ViewData parameters
         m_ViewPvtTestResult.Value = m_ViewPvtTestResult.DefaultValue;
         m_View1stErrorTime.Value = m_View1stErrorTime.DefaultValue;
         m_ViewPvTNumOfSamples.Value = m_ViewPvTNumOfSamples.DefaultValue;
         m_ViewAveragedPwr.Value = m_ViewAveragedPwr.DefaultValue;
         m_ViewCurrentMaxPwr.Value = m_ViewCurrentMaxPwr.DefaultValue;
         m_ViewPvTOffset.Value = m_ViewPvTOffset.DefaultValue;
         ClearORFSResults(true, null);
      }

      /// <summary>
      /// Sets both float traces of each slot (dBm at 10 + i, magnitude squared at 18 + i) to the
      /// two-point -999 trace. With updateAll false, only slots whose isUpdated flag is false are
      /// cleared, so slots just written by GetIQMacResults keep their new traces; isUpdated then
      /// needs at least 8 entries.
      /// </summary>
      private void ClearTraceResults(bool updateAll, bool[] isUpdated)
      {
         const int start = 10;
         const int start2 = start + 8;
         const int end = 8;
         for (int i = 0; i < end; i++)
         {
            if (updateAll || !isUpdated[i])
            {
               m_traceArrayFloat[i + start2].Value = m_invalidTraceFloat;
               m_traceArrayFloat[i + start].Value = m_invalidTraceFloat;
            }
         }
      }

      /// <summary>
      /// Same per-slot pattern as ClearTraceResults; the invalid values themselves live in
      /// ClearPferResultElement so GetPferMacResults can clear a single slot.
      /// </summary>
      private void ClearPferResults(bool updateAll, bool[] isUpdated)
      {
         for (int i = 0; i < 8; i++)
         {
            if (updateAll || !isUpdated[i])
            {
               ClearPferResultElement(i);
            }
         }
      }

      /// <summary>
      /// Frequency errors use -9.99e+09 as their invalid marker and every other value -999;
      /// GetPferMacResults passes the same -9.99e+09 to AverageScalar and MaximizeAbsScalar, so a
      /// cleared frequency error is recognised and stays invalid instead of being averaged.
      /// </summary>
      private void ClearPferResultElement(int index)
      {
         m_PferAvgRmsPhaseError[index].Value = -999;
         m_PferAvgPeakPhaseError[index].Value = -999;
         m_PferAvgPeakPhaseSymbol[index].Value = -999;
         m_PferAvgFrequencyError[index].Value = -9.99e+09;
         m_PferAvgIqOffset[index].Value = -999;
         m_PferAvgT0OffsetTime[index].Value = -999;
         m_PferMaxRmsPhaseError[index].Value = -999;
         m_PferMaxPeakPhaseError[index].Value = -999;
         m_PferMaxPeakPhaseSymbol[index].Value = -999;
         m_PferMaxFrequencyError[index].Value = -9.99e+09;
         m_PferMaxIqOffset[index].Value = -999;
         m_PferMaxT0OffsetTime[index].Value = -999;
         m_PferDetectedTsc[index].Value = -999;
      }

      /// <summary>
      /// Same per-slot pattern for EDGE results; ClearEdgeResultElement holds the invalid values so
      /// GetEdgeMacResults can clear one slot.
      /// </summary>
      private void ClearEdgeResults(bool updateAll, bool[] isUpdated)
      {
         for (int i = 0; i < 8; i++)
         {
            if (updateAll || !isUpdated[i])
            {
               ClearEdgeResultElement(i);
            }
         }
      }

      /// <summary>
      /// Phase and frequency errors use -9.99e+09 and the rest -999; GetEdgeMacResults passes the
      /// matching marker to its averaging helpers, so a cleared field keeps its marker until a
      /// first-average copy replaces it.
      /// </summary>
      private void ClearEdgeResultElement(int index)
      {
         m_EdgeEvm95th[index].Value = -999;
         m_EdgeEvmRms[index].Value = -999;
         m_EdgeEvmRmsMax[index].Value = -999;
         m_EdgeEvmPeak[index].Value = -999;
         m_EdgeEvmPeakMax[index].Value = -999;
         m_EdgeEvmPeakSym[index].Value = -999;
         m_EdgeMagErr[index].Value = -999;
         m_EdgeMagErrMax[index].Value = -999;
         m_EdgeMagPeak[index].Value = -999;
         m_EdgeMagPeakMax[index].Value = -999;
         m_EdgePhaseErr[index].Value = -9.99e+09;
         m_EdgePhaseErrMax[index].Value = -9.99e+09;
         m_EdgePhasePeak[index].Value = -9.99e+09;
         m_EdgePhasePeakMax[index].Value = -9.99e+09;
         m_EdgeFreqErr[index].Value = -9.99e+09;
         m_EdgeFreqErrMax[index].Value = -9.99e+09;
         m_EdgeIqOffset[index].Value = -999;
         m_EdgeAmpDroop[index].Value = -999;
         m_EdgeT0Offset[index].Value = -999;
         m_EdgeAMPMOffset[index].Value = -999;
         m_EdgeTsc[index].Value = -999;
         m_EdgeT0OffsetSym[index].Value = -999;
         m_EdgeAMPMOffsetSym[index].Value = -999;
      }

      /// <summary>
      /// Clears only what GetPvTMacResults writes (offset samples and averaged power for all 16
      /// bursts). Go calls it on a failed capture while PvTDoLimitChecking calls ClearPvTResults2,
      /// so each phase clears the values it produces.
      /// </summary>
      private void ClearPvTResults1(bool updateAll, bool[] isUpdated)
      {
         for (int i = 0; i < 8; i++)
         {
            if (updateAll || !isUpdated[i])
            {
               for (int j = 0; j < 16; j++)
               {
                  m_EachOffsetSamples[i][j].Value = -999;
                  m_AveragedPwr[i][j].Value = -999;
               }
            }
         }
      }

      /// <summary>
      /// Group results for subunits 0 and 1 go to the array default; each burst's test result goes
      /// to -1, the same code PvTDoLimitChecking writes for a burst with no defined limit, and its
      /// three traces go to the two-point -999 trace.
      /// </summary>
      private void ClearPvTResults2(bool updateAll, bool[] isUpdated)
      {
         for (int i = 0; i < 8; i++)
         {
            if (updateAll || !isUpdated[i])
            {
               for (int k = 0; k < 2; k++)
               {
                  m_PvtGroupResult[i][k].Value = m_PvtGroupResult[i].DefaultValue;
               }
               for (int j = 0; j < 16; j++)
               {
                  m_PvtTestResult[i][j].Value = -1;
                  m_1stErrorPoint[i][j].Value = -999;
                  m_1stErrorTime[i][j].Value = -999;
                  m_CurrentMaxPwr[i][j].Value = -999;
                  m_CurrentMinPwr[i][j].Value = -999;

                  m_PvTResultTrace[i][j].Value = m_invalidTraceFloat;
                  m_UpperLimitMaskTrace[i][j].Value = m_invalidTraceFloat;
                  m_LowerLimitMaskTrace[i][j].Value = m_invalidTraceFloat;
               }
            }
         }
      }

      /// <summary>
      /// Resets all 15 ORFS sub-offset entries, lower and upper, absolute, relative and delta, for
      /// modulation and transient, to each parameter array's default value.
      /// </summary>
      private void ClearORFSResults(bool updateAll, bool[] isUpdated)
      {
         for (int i = 0; i < 8; i++)
         {
            if (updateAll || !isUpdated[i])
            {
               for (int j = 0; j < 15; j++)
               {
                  m_multiOffsetModLowerAbsResults[i][j].Value = m_multiOffsetModLowerAbsResults[i].DefaultValue;
                  m_multiOffsetModLowerRelResults[i][j].Value = m_multiOffsetModLowerRelResults[i].DefaultValue;
                  m_multiOffsetModLowerDeltaResults[i][j].Value = m_multiOffsetModLowerDeltaResults[i].DefaultValue;
                  m_multiOffsetModUpperAbsResults[i][j].Value = m_multiOffsetModUpperAbsResults[i].DefaultValue;
                  m_multiOffsetModUpperRelResults[i][j].Value = m_multiOffsetModUpperRelResults[i].DefaultValue;
                  m_multiOffsetModUpperDeltaResults[i][j].Value = m_multiOffsetModUpperDeltaResults[i].DefaultValue;
                  m_multiOffsetTransLowerAbsResults[i][j].Value = m_multiOffsetTransLowerAbsResults[i].DefaultValue;
                  m_multiOffsetTransLowerRelResults[i][j].Value = m_multiOffsetTransLowerRelResults[i].DefaultValue;
                  m_multiOffsetTransLowerDeltaResults[i][j].Value = m_multiOffsetTransLowerDeltaResults[i].DefaultValue;
                  m_multiOffsetTransUpperAbsResults[i][j].Value = m_multiOffsetTransUpperAbsResults[i].DefaultValue;
                  m_multiOffsetTransUpperRelResults[i][j].Value = m_multiOffsetTransUpperRelResults[i].DefaultValue;
                  m_multiOffsetTransUpperDeltaResults[i][j].Value = m_multiOffsetTransUpperDeltaResults[i].DefaultValue;
               }
            }
         }
      }
      #endregion

      #region Get Measurement Results
		/// <summary>
		/// Runs after each acquisition. IQ, demod, PvT and ORFS results are read only when one of
		/// those three groups is active, and each part then only if its own state is active.
		/// Harmonics and zero-span are read inside the DataObject.SyncRoot lock, within which
		/// GetHarmonicsResults briefly swaps the zero-span trace. UpdateTriggerLevel always runs
		/// last.
		/// </summary>
		internal void Go()
		{
         // Read by name on every call rather than cached, so the current averaging settings apply
         // to each pass.
         bool averageState          = m_data.SafeGet<IBooleanParameter>("Average State").Value;
         int  averageCounter        = m_data.SafeGet<IIntParameter>("Average Counter").Value;

         int  averageNumber         = m_data.SafeGet<IIntParameter>("Average Number").Value;
		   // Entry i is the frequency slot that the i-th configured sweep writes; measurement
		   // arrays are indexed by sweep order and the bound parameters by slot.
		   int  numOfSweep            = m_MacMeas.NumOfSweep;
		   int[] mactoSA_FreqIndexArray   = m_MacMeas.IqConfigToFreqIndex;

         if ( m_MacMeas.BebopStateActive || 
              m_MacMeas.PvtStateActive   || 
              m_MacMeas.OrfsStateActive )
         {
            // Has to run before the PvT step, which cuts each burst out of the m_IQ_MagSqr traces
            // this fills; it also sets the sample rate that limit checking relies on.
            GetIQMacResults(numOfSweep, mactoSA_FreqIndexArray);
            SpeedMarker.Mark("CGSM.GetIQMacResults");

            if (m_MacMeas.BebopStateActive)
            {
               // Each part averages over its own count: its counter is the shared counter less the
               // gap between the overall average number and its own. Example: Average Number 10,
               // AverageDemodNumber 4 and Average Counter 7 give 7 − 6 = 1, so demod results
               // restart from fresh values.
               int AverageCountForSker = averageNumber - m_data.SafeGet<IIntParameter>("AverageDemodNumber").Value;
               GetBebopResults(numOfSweep, mactoSA_FreqIndexArray, averageState, averageCounter - AverageCountForSker);
            }
            SpeedMarker.Mark("CGSM.GetBebopResults");

            if (m_MacMeas.PvtStateActive)
            {
               int AverageCountForSker = averageNumber - m_data.SafeGet<IIntParameter>("AveragePvTNumber").Value;
               GetPvTMacResults(numOfSweep, mactoSA_FreqIndexArray, averageState, averageCounter - AverageCountForSker);
            }
            SpeedMarker.Mark("CGSM.GetPvTMacResults");

            if (m_MacMeas.OrfsStateActive)
            {
               int AverageCountForSker = averageNumber - m_data.SafeGet<IIntParameter>("AverageOrfsNumber").Value;
               GetOrfsMacResults(numOfSweep, mactoSA_FreqIndexArray, averageState, averageCounter - AverageCountForSker);
            }
            SpeedMarker.Mark("CGSM.GetOrfsMacResults");
         }

         // Harmonics run before zero-span, so GetZeroSpanResults publishes its own trace after the
         // harmonic traces have been swapped in and the saved one restored.
         lock (DataObject.SyncRoot)
         {
            SpeedMarker.Mark("GetHarmonicsResults starts");
            if (m_MacMeas.HarmonicsStateActive)
            {
               GetHarmonicsResults();
            }
            SpeedMarker.Mark("GetHarmonicsResults ends. GetZeroSpanResults starts");
            if (m_MacMeas.ZeroSpanStateActive)
            {
               GetZeroSpanResults();
            }
            SpeedMarker.Mark("GetZeroSpanResults ends");
         }

         // Runs whether or not any IQ group was active, comparing the stored peak with the last
         // envelope power set by GetIQMacResults.
         UpdateTriggerLevel();
		}

		/// <summary>
		/// Applies the PvT masks first, because SetScalarResults copies the per-burst test results,
		/// group results and minimum and maximum powers that PvTDoLimitChecking writes.
		/// </summary>
		internal void PassFailTest()
		{
         if ( m_MacMeas.PvtStateActive )
         {
            PvTDoLimitChecking();
         }
         SpeedMarker.Mark("CGSM.PvTDoLimitChecking");

         SetScalarResults();
         SpeedMarker.Mark("CGSM.SetScalarResults");
		}
      #endregion

      #region Scalar result functions
      /// <summary>
      /// Number of leading entries in the ORFS header lists before the index triplets; entry 0
      /// holds the result count.
      /// </summary>
      const int ScalarResultsHeaderSize = 1;

      /// <summary>
      /// Packs every selected result into one flat list (trace 1) and writes a header (trace 2)
      /// giving where each slot's demod, ORFS modulation, ORFS transient and PvT blocks start.
      /// Values are appended only for selected items, so block positions shift with the selections;
      /// a block with no values is recorded as -1 and reported as -999. The ORFS generated flags
      /// are cleared here so the next SetScalarResult67 and 89 calls rebuild their lists.
      /// </summary>
      private void SetScalarResults()
		{
         m_isOrfsModResultGenerated    = false;
         m_isOrfsTransResultGenerated  = false;

         // Since we're about to reuse the same data buffer, we have to resize back up
         // to the max size. Note that this would be dangerous if we were using shared buffers.
         m_scalarResults.Resize(m_scalarResults.MaxLength);

         // Return data for first scalar trace
         int  scalarResultsIndex = 0;

         int  numOfSweep = 0;
         int  numOfBurst = 0;
         int[] mactoSA_FreqIndexArray = null;
         int[] testedBursts = null;
         // These are the configured states, not the *Active states Go checks before reading
         // results.
         bool bebopState = m_MacMeas.BebopState;
         bool orfsState  = m_MacMeas.OrfsState;
         bool pvtState   = m_MacMeas.PvtState;

         // True when any of demod, ORFS or PvT is on; the zero-span and harmonics sections further
         // down run regardless.
         bool bErrorFreeState = (bebopState || orfsState || pvtState);
         if (bErrorFreeState)
         {
            numOfSweep = m_MacMeas.NumOfSweep;
            mactoSA_FreqIndexArray = m_MacMeas.IqConfigToFreqIndex;

            int[] pvtBitMap = m_MacMeas.PvTBitMap;
            int[] pvtBitMapBackup = m_MacMeas.PvTBitMapBackup;

            // Union of the primary and backup bitmaps of both PvT subunits, so a burst is listed
            // if any of them tests it.
            int testArrayUppper = pvtBitMap[0] | pvtBitMap[1] |
                                  pvtBitMapBackup[0] | pvtBitMapBackup[1];
            // Counts set bits among the low 16; 0x0009, bursts 0 and 3, gives 2.
            numOfBurst = ConvertTestBitMapToNumOfBurst(testArrayUppper);

            MAC.CombinedGsm.RadioFormatType[] radioFormat = m_MacMeas.RadioFormat;

            MAC.Orfs.MeasType measType = m_MacMeas.MeasTypeSelection;

            bool[] isGsmByFreqIndex = m_isGsmByFreqIndex;
            // isGsmByFreqIndex refers to the same array as m_isGsmByFreqIndex, so this clears the
            // field in place and the header loop below reads the values set here.
            ClearArray<bool>(ref isGsmByFreqIndex);

            // figure out index offset for each sweep result
            for (int i=0; i < 8; i++)
            {
               // -1 marks a slot with no block; the header later reports it as -999.
               m_demodLocByFreqIndex[i] = -1;
               m_orfsModLocByFreqIndex[i] = -1;
               m_orfsTransLocByFreqIndex[i] = -1;
               m_pvtLocByFreqIndex[i] = -1;
            }

            // List the burst numbers under test
            testedBursts = new int[numOfBurst];
            if (numOfBurst > 0)
            {
               int bitMap = 0x0001;
               int burstCount = 0;
               for (int burst = 0; burst < 16; burst++)
               {
                  if ((testArrayUppper & bitMap) != 0)
                  {
                     testedBursts[burstCount++] = burst;
                  }
                  bitMap <<= 1;
               }
            }

            // Each sweep appends, in order, its demod block (GSM or EDGE), ORFS modulation, ORFS
            // transient, then PvT, so blocks of different slots are interleaved in sweep order.
            for (int i=0; i < numOfSweep; i++)
            {
               // Selection flags are global; the values appended come from the slot this sweep
               // maps to.
               int freqIndex = mactoSA_FreqIndexArray[i];
               if (radioFormat[i] == MAC.CombinedGsm.RadioFormatType.GSM)
               {
                  isGsmByFreqIndex[freqIndex] = true;

                  if (bebopState)
                  {
                     // Start of this slot's PFER block; reset to -1 below if no flag was selected,
                     // so the header marks it absent rather than pointing at the next block.
                     int saveOffsetIdx = scalarResultsIndex;
                     if (((IBooleanParameter)m_PferMeasSelArray[0]).Value)
                     {
                        double avgRmsPhaseError = ((IDoubleParameter)m_PferAvgRmsPhaseError[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = avgRmsPhaseError;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[1]).Value)
                     {
                        double maxRmsPhaseError = ((IDoubleParameter)m_PferMaxRmsPhaseError[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = maxRmsPhaseError;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[2]).Value)
                     {
                        double avgPeakPhaseError = ((IDoubleParameter)m_PferAvgPeakPhaseError[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = avgPeakPhaseError;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[3]).Value)
                     {
                        double maxPeakPhaseError = ((IDoubleParameter)m_PferMaxPeakPhaseError[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = maxPeakPhaseError;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[4]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferAvgPeakPhaseSymbol[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[5]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferMaxPeakPhaseSymbol[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[6]).Value)
                     {
                        double avgFreqError = ((IDoubleParameter)m_PferAvgFrequencyError[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = avgFreqError;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[7]).Value)
                     {
                        double maxFreqError = ((IDoubleParameter)m_PferMaxFrequencyError[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = maxFreqError;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[8]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferAvgIqOffset[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[9]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferMaxIqOffset[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[10]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferAvgT0OffsetTime[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[11]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferMaxT0OffsetTime[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[12]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_PferDetectedTsc[freqIndex]).Value;
                     }
                     if (scalarResultsIndex == saveOffsetIdx)
                     {
                        saveOffsetIdx = -1;
                     }
                     m_demodLocByFreqIndex[freqIndex] = saveOffsetIdx;
                  }
               }
               else
               {
                  // Any radio format other than GSM takes the EDGE path and is marked 2 in the
                  // header.
                  isGsmByFreqIndex[freqIndex] = false;

                  if (bebopState)
                  {
                     int saveOffsetIdx = scalarResultsIndex;
                     // Each set EDGE flag 0–20 appends one value for this slot, in flag order,
                     // exactly as the GSM branch does for flags 0–12.
                     if (((IBooleanParameter)m_EdgeMeasSelArray[0]).Value)
                     {
                        double evm95th = ((IDoubleParameter)m_EdgeEvm95th[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = evm95th;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[1]).Value)
                     {
                        double evmRms = ((IDoubleParameter)m_EdgeEvmRms[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = evmRms;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[2]).Value)
                     {
                        double evmRmsMax = ((IDoubleParameter)m_EdgeEvmRmsMax[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = evmRmsMax;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[3]).Value)
                     {
                        double evmPeak = ((IDoubleParameter)m_EdgeEvmPeak[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = evmPeak;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[4]).Value)
                     {
                        double evmPeakMax = ((IDoubleParameter)m_EdgeEvmPeakMax[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = evmPeakMax;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[5]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeEvmPeakSym[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[6]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeMagErr[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[7]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeMagErrMax[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[8]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeMagPeak[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[9]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeMagPeakMax[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[10]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgePhaseErr[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[11]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgePhaseErrMax[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[12]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgePhasePeak[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[13]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgePhasePeakMax[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[14]).Value)
                     {
                        double freqErr = ((IDoubleParameter)m_EdgeFreqErr[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = freqErr;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[15]).Value)
                     {
                        double freqErrMax = ((IDoubleParameter)m_EdgeFreqErrMax[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = freqErrMax;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[16]).Value)
                     {
                        double iqOffset = ((IDoubleParameter)m_EdgeIqOffset[freqIndex]).Value;
                        m_scalarResults[scalarResultsIndex++] = iqOffset;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[17]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeAmpDroop[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[18]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeT0Offset[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[19]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeAMPMOffset[freqIndex]).Value;
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[20]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_EdgeTsc[freqIndex]).Value;
                     }
                     if (scalarResultsIndex == saveOffsetIdx)
                     {
                        saveOffsetIdx = -1;
                     }
                     m_demodLocByFreqIndex[freqIndex] = saveOffsetIdx;
                  }
               }

               // ORFS values are appended only when ORFS is configured on; the modulation part is
               // skipped only for transient-only measurement and the transient part only for
               // modulation-only.
               if (orfsState)
               {
                  if (measType != MAC.Orfs.MeasType.TransientOnly)
                  {
                     int saveOffsetIdx = scalarResultsIndex;
                     // Sub-offset 0, the reference, contributes only its absolute value, and only
                     // when absolute lower (flag 1) is selected and sub-offset 0 is enabled;
                     // sub-offsets 1–14 then append up to six values each: lower relative,
                     // absolute and delta, then upper relative, absolute and delta, per flags 0–5.
                     if (((IBooleanParameter)m_OrfsMeasSelArray[1]).Value && ((IBooleanParameter)m_ModStateArray[freqIndex][0]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_multiOffsetModLowerAbsResults[freqIndex][0]).Value;
                     }
                     for (int id = 1; id < 15; id ++)
                     {
                        if (((IBooleanParameter)m_ModStateArray[freqIndex][id]).Value)
                        {
                           if (((IBooleanParameter)m_OrfsMeasSelArray[0]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_multiOffsetModLowerRelResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[1]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_multiOffsetModLowerAbsResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[2]).Value)
                           {
                              double modLowerDiff = ((IDoubleParameter)m_multiOffsetModLowerDeltaResults[freqIndex][id]).Value;
                              m_scalarResults[scalarResultsIndex++] = modLowerDiff;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[3]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_multiOffsetModUpperRelResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[4]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_multiOffsetModUpperAbsResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[5]).Value)
                           {
                              double modUpperDiff = ((IDoubleParameter)m_multiOffsetModUpperDeltaResults[freqIndex][id]).Value;
                              m_scalarResults[scalarResultsIndex++] = modUpperDiff;
                           }
                        }
                     }
                     if (scalarResultsIndex == saveOffsetIdx)
                     {
                        saveOffsetIdx = -1;
                     }
                     m_orfsModLocByFreqIndex[freqIndex] = saveOffsetIdx;
                  }

                  if (measType != MAC.Orfs.MeasType.ModulationOnly)
                  {
                     int saveOffsetIdx = scalarResultsIndex;
                     if (((IBooleanParameter)m_OrfsMeasSelArray[1]).Value && ((IBooleanParameter)m_TransStateArray[freqIndex][0]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_multiOffsetTransLowerAbsResults[freqIndex][0]).Value;
                     }
                     for (int id = 1; id < 15; id ++)
                     {
                        if (((IBooleanParameter)m_TransStateArray[freqIndex][id]).Value)
                        {
                           if (((IBooleanParameter)m_OrfsMeasSelArray[0]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_multiOffsetTransLowerRelResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[1]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_multiOffsetTransLowerAbsResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[2]).Value)
                           {
                              double transLowerDiff = ((IDoubleParameter)m_multiOffsetTransLowerDeltaResults[freqIndex][id]).Value;
                              m_scalarResults[scalarResultsIndex++] = transLowerDiff;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[3]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter)m_multiOffsetTransUpperRelResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[4]).Value)
                           {
                              m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_multiOffsetTransUpperAbsResults[freqIndex][id]).Value;
                           }
                           if (((IBooleanParameter)m_OrfsMeasSelArray[5]).Value)
                           {
                              double transUpperDiff = ((IDoubleParameter)m_multiOffsetTransUpperDeltaResults[freqIndex][id]).Value;
                              m_scalarResults[scalarResultsIndex++] = transUpperDiff;
                           }
                        }
                     }
                     if (scalarResultsIndex == saveOffsetIdx)
                     {
                        saveOffsetIdx = -1;
                     }
                     m_orfsTransLocByFreqIndex[freqIndex] = saveOffsetIdx;
                  }
               }

               if (pvtState)
               {
                  int saveOffsetIdx = scalarResultsIndex;
                  // Group results come first: subunit 0 always, subunit 1 only when secondary
                  // state is on, stored as 0 for pass and 1 for fail because the parameter holds
                  // true for pass.
                  for (int pvtGroupIdx = 0; pvtGroupIdx < 2; pvtGroupIdx++)
                  {
                     if ((pvtGroupIdx == 0) || 
                         ((pvtGroupIdx == 1) && (m_MacMeas.PvtSecondaryState)) )
                     {
                        bool pvtGroupResult = ((IBooleanParameter)m_PvtGroupResult[freqIndex][pvtGroupIdx]).Value;
                        double pvtGroupPass = pvtGroupResult ? 0 : 1;
                        m_scalarResults[scalarResultsIndex++]= pvtGroupPass;
                     }
                  }
                  // Uses the union bitmap from above, so every slot lists the same bursts, each
                  // with up to six values chosen by PvT flags 0–5, even where a slot's values were
                  // left at -1 or -999.
                  for (int burstIdx = 0; burstIdx < testedBursts.Length; burstIdx++)
                  {
                     int indexOfEachBurst = testedBursts[burstIdx];
                     if (((IBooleanParameter)m_PvtMeasSelArray[0]).Value)
                     {
                        double pvtTestResult = ((IIntParameter)m_PvtTestResult[freqIndex][indexOfEachBurst]).Value;
                        m_scalarResults[scalarResultsIndex++] = pvtTestResult;
                     }
                     if (((IBooleanParameter)m_PvtMeasSelArray[1]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_AveragedPwr[freqIndex][indexOfEachBurst]).Value;
                     }
                     if (((IBooleanParameter)m_PvtMeasSelArray[2]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_CurrentMaxPwr[freqIndex][indexOfEachBurst]).Value;
                     }
                     if (((IBooleanParameter)m_PvtMeasSelArray[3]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((IAmplitudeParameter)m_CurrentMinPwr[freqIndex][indexOfEachBurst]).Value;
                     }
                     if (((IBooleanParameter)m_PvtMeasSelArray[4]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = m_1stErrorPoint[freqIndex][indexOfEachBurst].Value;
                     }
                     if (((IBooleanParameter)m_PvtMeasSelArray[5]).Value)
                     {
                        m_scalarResults[scalarResultsIndex++] = ((ITimeParameter)m_1stErrorTime[freqIndex][indexOfEachBurst]).Value;
                     }
                  }
                  if (scalarResultsIndex == saveOffsetIdx)
                  {
                     saveOffsetIdx = -1;
                  }
                  m_pvtLocByFreqIndex[freqIndex] = saveOffsetIdx;
               }
            }
         }

         // ZeroSpan tests section
         int scalarZeroSpanDepPwrIndex = -999;
         // The zero-span result is the first MarkerYValue entry; its list position goes into
         // header entry 3, or -999 when zero-span is off.
         var zeroSpanState = m_data.SafeGet<IBooleanParameter>("ZeroSpanState");
         if (zeroSpanState.Value)
         {
            scalarZeroSpanDepPwrIndex = scalarResultsIndex;
            m_scalarResults[scalarResultsIndex++] = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue")[0].Value;
         }

         // Harmonics tests section
         int scalarHarmonicsIndex = -999;
         var harmonicsState = m_data.SafeGet<IBooleanParameter>("HarmonicsState");
         if (harmonicsState.Value)
         {
            scalarHarmonicsIndex = scalarResultsIndex;
            // The harmonic count is read from the dictionary on each test of the loop; value i is
            // the one GetHarmonicsResults stored for harmonic i, and the block start goes into
            // header entry 4.
            for (int i=0; i < m_data.SafeGet<IIntParameter>("NumOfHarmonics").Value; i++)
            {
               m_scalarResults[scalarResultsIndex++] = ((IDoubleParameter) m_harmonicsResults[i]).Value;
            }
         }

         // Trims to the number of values written; with nothing selected the list is published
         // empty.
         if (m_scalarResults.Length != scalarResultsIndex)
         {
            m_scalarResults.Resize(scalarResultsIndex);
         }

         m_traceArray[1].Value = ListValueUtil.GetSAListValue(m_scalarResults);

         // Build header array for ScalarResult TraceObject[2]
         double centerFrequency = m_MacMeas.CenterFrequency;
         // The header has 17 fixed entries (0–16), then 1 + numOfBurst entries when bursts are
         // tested, then seven entries per sweep; 2 bursts and 3 sweeps give 17 + 3 + 21 = 41, the
         // value entry 0 ends up holding.
         m_scalarResultsHeader.Resize(m_scalarResultsHeader.MaxLength);
         int scalarResultsHeaderIndex = 0;

         m_scalarResultsHeader[scalarResultsHeaderIndex++] = 0;   // 0     header length, set at the end [double]
         m_scalarResultsHeader[scalarResultsHeaderIndex++] = 14;    // 1     list length count   [double]
         // numOfBurst is zero when no PvT bitmap bit is set, and also whenever none of demod, ORFS
         // or PvT is on, since it is only computed in that case.
         if (numOfBurst>0)
         {
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = 17; // 2     measurement format count    [double]
         }
         else
         {
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999; // 2     measurement format count = -999    [double]
         }
         m_scalarResultsHeader[scalarResultsHeaderIndex++] = scalarZeroSpanDepPwrIndex;  // 3     zero span dep pwr pnt [double]
         m_scalarResultsHeader[scalarResultsHeaderIndex++] = scalarHarmonicsIndex;   // 4     harmonics results   [double]

         // More IQ Measurement Info
         m_scalarResultsHeader[scalarResultsHeaderIndex++] = 8; // 5     number of IQ configuration slots
         // Remembers where the eight per-slot record pointers start (entry 6); each sweep below
         // overwrites its slot's -999 with the position of its detail record.
         int headerCenterI = scalarResultsHeaderIndex;
         for (int i = 0; i < 8; i++)
         {
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999; // 6-13     header index of each IQ configuration
         }

         if (bErrorFreeState)
         {
            // Sample rate and acquisition points come from the last successful GetIQMacResults;
            // after ClearResults the sample rate reads 1.
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_SampleRate;    // 14    sample rate [double]
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_AcqPoints; // 15    acquisition points  [double]
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_MacMeas.ActualIFBw; // 16    actual IFBW [double]
         }
         else
         {
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999;            // 14    sample rate = -999 [double]
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = 0;               // 15    acquisition points = 0 [double]
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999;            // 16    actual IFBW = -999 [double]
         }

         // Burst numbers under test
         if (numOfBurst > 0)
         {
            // Burst numbers are written 1-based: bursts {0, 3} appear as 1 and 4.
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = numOfBurst;    // 17    total burst count [double]
            for (int j = 0; j < testedBursts.Length; j++)
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = testedBursts[j] + 1;        // burst number [double]
            }
         }

         // Detail of IQ Measurement in each IQ configuration
         for (int i=0; i < numOfSweep; i++)
         {
            // numOfSweep is 0 when none of the three groups is on, so no records are written and
            // entries 6–13 stay -999.
            int freqIndex = mactoSA_FreqIndexArray[i];
            int newScalarResultsHeaderCenter = scalarResultsHeaderIndex;
            m_scalarResultsHeader[headerCenterI + freqIndex] = newScalarResultsHeaderCenter;
            // A record's first entry is its own position plus 5, the position of the GSM/EDGE
            // marker (1 or 2) that follows the four block starts; the centre frequency comes last,
            // for seven entries in all.
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = newScalarResultsHeaderCenter + 5;

            // Start Indexes
            if (m_demodLocByFreqIndex[freqIndex] >= 0)
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_demodLocByFreqIndex[freqIndex];
            }
            else
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999;
            }

            if (m_orfsModLocByFreqIndex[freqIndex]  >= 0)
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_orfsModLocByFreqIndex[freqIndex];
            }
            else
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999;
            }

            if (m_orfsTransLocByFreqIndex[freqIndex]  >= 0)
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_orfsTransLocByFreqIndex[freqIndex];
            }
            else
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999;
            }


            if (m_pvtLocByFreqIndex[freqIndex] >= 0)
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_pvtLocByFreqIndex[freqIndex];
            }
            else
            {
               m_scalarResultsHeader[scalarResultsHeaderIndex++] = -999;
            }

            m_scalarResultsHeader[scalarResultsHeaderIndex++] = m_isGsmByFreqIndex[freqIndex] ? 1 : 2;

            // The centre frequency defaults to the measurement's centre and is replaced by sweep
            // i's list frequency when the list has that many entries; otherwise the value used for
            // the previous sweep carries over.
            if (m_MacMeas.ListFrequency != null && m_MacMeas.ListFrequency.Length > i)
            {
               centerFrequency = m_MacMeas.ListFrequency[i];
            }
            m_scalarResultsHeader[scalarResultsHeaderIndex++] = centerFrequency;
         }

         // Entry 0 is the total header length, 41 in the example above.
         m_scalarResultsHeader[0] = scalarResultsHeaderIndex;

         if (m_scalarResultsHeader.Length != scalarResultsHeaderIndex)
         {
            m_scalarResultsHeader.Resize(scalarResultsHeaderIndex);
         }

         m_traceArray[2].Value = ListValueUtil.GetSAListValue(m_scalarResultsHeader);
		}

      /// <summary>
      /// Packs per-burst demod values of every tested burst into trace 4, all bursts of one sweep
      /// before the next. Measurement per-burst arrays hold 16 entries per sweep, so sweep 2 burst
      /// 5 reads index 37. An average/maximum flag pair shares one per-burst value, so either flag
      /// of a pair adds one entry; SetScalarResult5 counts values the same way to build matching
      /// offsets, so the two methods must change together.
      /// </summary>
      internal void SetScalarResult4()
      {
         // Build input list for ScalarResult TraceObject[4]
         if (!m_MacMeas.CaptureSuccess)
         {
            m_traceArray[4].Value = m_InvalidResult;
            return;
         }

         // GSM sweeps use the PFER burst bitmap and every other sweep the EDGE bitmap; bit n set
         // means burst n is tested.
         int pferTestArray = m_MacMeas.PferTestBitMap;
         int edgeTestArray = m_MacMeas.EdgeTestBitMap;
         int numOfSweep    = m_MacMeas.NumOfSweep;
         int[] iqArray     = m_MacMeas.IqConfigToFreqIndex;
         MAC.CombinedGsm.RadioFormatType[] radioFormat = m_MacMeas.RadioFormat;

         // Opened to full capacity before writing; that capacity bounds how many values all sweeps
         // together may append.
         m_scalarResultsDemod.Resize(m_scalarResultsDemod.MaxLength);
         int scalarResultsDemodIndex = 0;
   
         for (int iConfig=0; iConfig < numOfSweep; iConfig++)
         {
            if (radioFormat[iConfig] == MAC.CombinedGsm.RadioFormatType.GSM)
            {
               #region GSM
               int bitMap = 0x0001;
               for (int burst=0; burst<16; burst++)
               {
                  if ((pferTestArray & bitMap) != 0)
                  {
                     int index = iConfig*16+burst;
                     if (((IBooleanParameter)m_PferMeasSelArray[0]).Value || ((IBooleanParameter)m_PferMeasSelArray[1]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachPferRmsPhaseError[index];
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[2]).Value || ((IBooleanParameter)m_PferMeasSelArray[3]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachPferPeakPhaseError[index];
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[4]).Value || ((IBooleanParameter)m_PferMeasSelArray[5]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachPferPeakPhaseSymbol[index];
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[6]).Value || ((IBooleanParameter)m_PferMeasSelArray[7]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachPferFrequencyError[index];
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[8]).Value || ((IBooleanParameter)m_PferMeasSelArray[9]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachIqOffset[index];
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[10]).Value || ((IBooleanParameter)m_PferMeasSelArray[11]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachT0Offset[index];
                     }
                     if (((IBooleanParameter)m_PferMeasSelArray[12]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachTSC[index];
                     }
                  }
                  bitMap <<= 1;
               }
               #endregion
            }
            else
            {
               #region EDGE
               int bitMap = 0x0001;
               for (int burst=0; burst<16; burst++)
               {
                  if ((edgeTestArray & bitMap) != 0)
                  {
                     int index = iConfig*16+burst;
                     if (((IBooleanParameter)m_EdgeMeasSelArray[0]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeEvm95th[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[1]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[2]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeEvmRms[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[3]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[4]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeEvmPeak[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[5]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeEvmPeakSym[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[6]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[7]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeMagErr[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[8]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[9]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeMagPeak[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[10]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[11]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgePhaseErr[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[12]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[13]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgePhasePeak[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[14]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[15]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeFreqErr[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[16]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachIqOffset[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[17]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeAmpDroop[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[18]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachT0Offset[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[19]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachEdgeAMPMOffset[index];
                     }
                     if (((IBooleanParameter)m_EdgeMeasSelArray[20]).Value)
                     {
                        m_scalarResultsDemod[scalarResultsDemodIndex++] = m_MacMeas.EachTSC[index];
                     }
                  }
                  bitMap <<= 1;
               }
               #endregion
            }
         }

         // Return data for ScalarResult TraceObject[4]
         if (m_scalarResultsDemod.Length != scalarResultsDemodIndex)
         {
            m_scalarResultsDemod.Resize(scalarResultsDemodIndex);
         }

         m_traceArray[4].Value = ListValueUtil.GetSAListValue(m_scalarResultsDemod);
      }

      /// <summary>
      /// Writes the index header for trace 4: entry 0 is the number of triplets, then per tested
      /// burst its start position in trace 4, its 1-based frequency slot and its 1-based burst
      /// number. With 3 PFER values per burst and bursts 0 and 2 tested on a GSM sweep mapped to
      /// slot 0, the header is 2, 0, 1, 1, 3, 1, 3.
      /// </summary>
      internal void SetScalarResult5()
      {
         if (!m_MacMeas.CaptureSuccess)
         {
            m_traceArray[5].Value = m_InvalidResult;
            return;
         }

         int pferTestArray = m_MacMeas.PferTestBitMap;
         int edgeTestArray = m_MacMeas.EdgeTestBitMap;
         int numOfSweep    = m_MacMeas.NumOfSweep;
         int[] iqArray     = m_MacMeas.IqConfigToFreqIndex;
         MAC.CombinedGsm.RadioFormatType[] radioFormat = m_MacMeas.RadioFormat;

         // Build header array for ScalarResult TraceObject[5]
         m_scalarResultsDemodHeader.Resize(m_scalarResultsDemodHeader.MaxLength);
         int scalarResultsHeaderIndex = 0;

         m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = 0;   // 0     list length count, set below [double]
         int numOfResults = 0;
         int dataIndex = 0;

         // One count per value SetScalarResult4 appends for a burst: a flag pair sharing a
         // per-burst value counts once, so dataIndex below advances by exactly what trace 4 holds
         // per burst.
         var pferMeasCount = 0;
         if (((IBooleanParameter)m_PferMeasSelArray[0]).Value || ((IBooleanParameter)m_PferMeasSelArray[1]).Value)
         {
            pferMeasCount++;
         }
         if (((IBooleanParameter)m_PferMeasSelArray[2]).Value || ((IBooleanParameter)m_PferMeasSelArray[3]).Value)
         {
            pferMeasCount++;
         }
         if (((IBooleanParameter)m_PferMeasSelArray[4]).Value || ((IBooleanParameter)m_PferMeasSelArray[5]).Value)
         {
            pferMeasCount++;
         }
         if (((IBooleanParameter)m_PferMeasSelArray[6]).Value || ((IBooleanParameter)m_PferMeasSelArray[7]).Value)
         {
            pferMeasCount++;
         }
         if (((IBooleanParameter)m_PferMeasSelArray[8]).Value || ((IBooleanParameter)m_PferMeasSelArray[9]).Value)
         {
            pferMeasCount++;
         }
         if (((IBooleanParameter)m_PferMeasSelArray[10]).Value || ((IBooleanParameter)m_PferMeasSelArray[11]).Value)
         {
            pferMeasCount++;
         }
         if (((IBooleanParameter)m_PferMeasSelArray[12]).Value)
         {
            pferMeasCount++;
         }

         var edgeMeasCount = 0;
         if (((IBooleanParameter)m_EdgeMeasSelArray[0]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[1]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[2]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[3]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[4]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[5]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[6]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[7]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[8]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[9]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[10]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[11]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[12]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[13]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[14]).Value || ((IBooleanParameter)m_EdgeMeasSelArray[15]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[16]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[17]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[18]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[19]).Value)
         {
            edgeMeasCount++;
         }
         if (((IBooleanParameter)m_EdgeMeasSelArray[20]).Value)
         {
            edgeMeasCount++;
         }

         for (int iConfig=0; iConfig < numOfSweep; iConfig++)
         {
            // Unlike SetScalarResult4, this needs the slot number, which it writes 1-based into
            // each triplet.
            int freqIndex = iqArray[iConfig];
            if (radioFormat[iConfig] == MAC.CombinedGsm.RadioFormatType.GSM)
            {
               int bitMap = 0x0001;
               for (int burst=0; burst<16; burst++)
               {
                  // A burst with no selected value adds no triplet and leaves dataIndex unchanged,
                  // since SetScalarResult4 wrote nothing for it either.
                  if (((pferTestArray & bitMap) != 0) && (pferMeasCount > 0))
                  {
                     m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = dataIndex;  // Index
                     m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = freqIndex+1;// Sub punit
                     m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = burst+1;    // Test ID
                     dataIndex += pferMeasCount;
                     numOfResults++;
                  }
                  bitMap <<= 1;
               }
            }
            else
            {
               int bitMap = 0x0001;
               for (int burst=0; burst<16; burst++)
               {
                  if (((edgeTestArray & bitMap) != 0) && (edgeMeasCount > 0))
                  {
                     m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = dataIndex;  // Index
                     m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = freqIndex+1;// Sub punit
                     m_scalarResultsDemodHeader[scalarResultsHeaderIndex++] = burst+1;    // Test ID
                     dataIndex += edgeMeasCount;
                     numOfResults++;
                  }
                  bitMap <<= 1;
               }
            }
         }

         // Entry 0 is the triplet count, not the header length as in the trace 2 header.
         m_scalarResultsDemodHeader[0] = numOfResults;    // 0     list length count   [double]

         if (m_scalarResultsDemodHeader.Length != scalarResultsHeaderIndex)
         {
            m_scalarResultsDemodHeader.Resize(scalarResultsHeaderIndex);
         }

         // Return data for ScalarResult TraceObject[5]
         m_traceArray[5].Value = ListValueUtil.GetSAListValue(m_scalarResultsDemodHeader);
      }

      /// <summary>
      /// Builds the ORFS modulation lists (traces 6 and 7) at most once per SetScalarResults pass,
      /// which clears the flag. A failed capture or transient-only measurement publishes the single
      /// -999 list on both traces without building.
      /// </summary>
      internal void SetScalarResult67()
      {
         if (!m_MacMeas.CaptureSuccess || m_MacMeas.MeasTypeSelection ==  MAC.Orfs.MeasType.TransientOnly)
         {
            m_traceArray[6].Value = m_InvalidResult;
            m_traceArray[7].Value = m_InvalidResult;
            return;
         }

         if (!m_isOrfsModResultGenerated)
         {
            SetScalarResultOrfs(6, 7, 0, m_scalarResultsOrfsMod, m_scalarResultsOrfsModHeader,
                                m_ModOffsIndexArray, m_ModStateArray, m_OrfsMeasSelArray,
                                m_ModRelLimitArray, m_ModAbsLimitArray, m_MacMeas.NumModOffsets);
            m_isOrfsModResultGenerated = true;
         }
      }

      /// <summary>
      /// Same for the transient part on traces 8 and 9; each 60-value per-burst block is read from
      /// position MOD_SWITCH_OFFSET (30), where the transient values start.
      /// </summary>
      internal void SetScalarResult89()
      {
         if (!m_MacMeas.CaptureSuccess || m_MacMeas.MeasTypeSelection ==  MAC.Orfs.MeasType.ModulationOnly)
         {
            m_traceArray[8].Value = m_InvalidResult;
            m_traceArray[9].Value = m_InvalidResult;
            return;
         }

         if (!m_isOrfsTransResultGenerated)
         {
            SetScalarResultOrfs(8, 9, MOD_SWITCH_OFFSET, m_scalarResultsOrfsTrans, m_scalarResultsOrfsTransHeader,
                                m_TransOffsIndexArray, m_TransStateArray, m_OrfsMeasSelArray,
                                m_TransRelLimitArray, m_TransAbsLimitArray, m_MacMeas.NumTransOffsets);
            m_isOrfsTransResultGenerated = true;
         }
      }

      /// <summary>
      /// Rebuilds per-burst ORFS results from the per-burst blocks of m_MultiOffsetAllResults that
      /// GetOrfsMacResults stores. For each tested burst it fans each measured offset pair out to
      /// the display sub-offsets listed in offsIndexArray, computes relative and delta values into
      /// the scratch arrays, then appends the selected values in the layout SetScalarResults uses.
      /// The header holds a count plus one triplet (start, 1-based slot, 1-based burst) per burst
      /// that produced values.
      /// </summary>
      private void SetScalarResultOrfs(int traceIndex, int traceHeaderIndex, int modSwitchOffset,
                                       ArraySegmentEx<double> scalarResults, ArraySegmentEx<double> scalarResultsHeader,
                                       SAListParameterArray<int>[] offsIndexArray, IBooleanParameterArray[] stateArray,
                                       IBooleanParameterArray measSelArray, IRelativeAmplitudeParameterArray[] relLimitArray,
                                       IAmplitudeParameterArray[] absLimitArray, int[] macNumOffset)
      {
         int  numOfSweep = m_MacMeas.NumOfSweep;
         // The ORFS burst bitmap, one bit per burst; zero means nothing to report and both traces
         // get the -999 list.
         int pvtBitMap = m_MacMeas.ORFSBitMap;
         bool orfsState = m_MacMeas.OrfsState;

         if (pvtBitMap == 0 || !orfsState)
         {
            m_traceArray[traceIndex].Value = m_InvalidResult;
            m_traceArray[traceHeaderIndex].Value = m_InvalidResult;
            return;
         }

         // Build input list for ScalarResult TraceObject
         int scalarResultsIndex = 0;
         int headerIndex = ScalarResultsHeaderSize;
         int numResults = 0;

         int[] iqArray = m_MacMeas.IqConfigToFreqIndex;
         // Both lists are opened to full capacity before writing and trimmed at the end.
         scalarResults.Resize(scalarResults.MaxLength);
         scalarResultsHeader.Resize(scalarResultsHeader.MaxLength);

         for (int iConfig=0; iConfig < numOfSweep; iConfig++)
         {
            int freqIndex = iqArray[iConfig];
            // macNumOffset is indexed by sweep order, while the offset-index, state and limit
            // arrays are indexed by frequency slot.
            int numOffsets = macNumOffset[iConfig];
            int currBurstIndex = 0;
            // currBurstIndex counts tested bursts only and picks the data block, while burst is
            // the real burst number written to the header.
            for (int burst=0; burst<16; burst++)
            {
               if ((pvtBitMap & (1 << burst)) != 0)
               {
                  // Per-burst blocks are 60 values, 16 blocks per sweep, counted over tested
                  // bursts only: sweep 1, its second tested burst, transient part gives 60 × (16 +
                  // 1) + 30 = 1050. Lower and upper values alternate from there.
                  int index = (60*(16*iConfig+currBurstIndex++)) + modSwitchOffset; // index of m_MultiOffsetAllResults
                  for (int iOffset =0; iOffset < numOffsets; iOffset++)
                  {
                     double offsetZeroModLowerAbsResVal = m_MultiOffsetAllResults[index++];
                     double offsetZeroModUpperAbsResVal = m_MultiOffsetAllResults[index++];
                     // A null index list means this measured offset feeds no display sub-offset.
                     SAListValue<int> _offsIndexList = offsIndexArray[freqIndex][iOffset].Value;
                     if (_offsIndexList != null)
                     {
                        for (int subIndex =0; subIndex < _offsIndexList.Length; subIndex++)
                        {
                           int subIndexValue = _offsIndexList[subIndex];
                           // One measured offset can map to several display sub-offsets; each
                           // receives the same absolute value.
                           m_tempOrfsLowerAbs[subIndexValue] = offsetZeroModLowerAbsResVal;

                           // Values below -990 are taken as the -999 invalid marker, so relative
                           // and delta become -999 as well.
                           if (offsetZeroModLowerAbsResVal < -990)
                           {
                              m_tempOrfsLowerRel[subIndexValue] = -999;
                              m_tempOrfsLowerDelta[subIndexValue] = -999;
                           }
                           else
                           {
                              // Relative is against sub-offset 0 as the scratch array holds it at
                              // this moment; delta is the tighter margin, min(relative − relative
                              // limit, absolute − absolute limit). Absolute -60 with reference -10
                              // gives relative -50; with limits -30 and -36 the margins are -20
                              // and -24, so delta is -24.
                              m_tempOrfsLowerRel[subIndexValue] = offsetZeroModLowerAbsResVal - m_tempOrfsLowerAbs[0];
                              double lowerRelTemp = m_tempOrfsLowerRel[subIndexValue] - relLimitArray[freqIndex][subIndexValue].Value;
                              double lowerAbsTemp = offsetZeroModLowerAbsResVal - absLimitArray[freqIndex][subIndexValue].Value;
                              double lowerMin = lowerAbsTemp;
                              if (lowerRelTemp < lowerAbsTemp)
                              {
                                 lowerMin = lowerRelTemp;
                              }
                              m_tempOrfsLowerDelta[subIndexValue] = lowerMin;
                           }

                           m_tempOrfsUpperAbs[subIndexValue] = offsetZeroModUpperAbsResVal;
                           if (offsetZeroModUpperAbsResVal < -990)
                           {
                              m_tempOrfsUpperRel[subIndexValue] = -999;
                              m_tempOrfsUpperDelta[subIndexValue] = -999;
                           }
                           else
                           {
                              m_tempOrfsUpperRel[subIndexValue] = offsetZeroModUpperAbsResVal - m_tempOrfsUpperAbs[0];
                              double upperRelTemp = m_tempOrfsUpperRel[subIndexValue] - relLimitArray[freqIndex][subIndexValue].Value;
                              double upperAbsTemp = offsetZeroModUpperAbsResVal - absLimitArray[freqIndex][subIndexValue].Value;
                              double upperMin = upperAbsTemp;
                              if (upperRelTemp < upperAbsTemp)
                              {
                                 upperMin = upperRelTemp;
                              }
                              m_tempOrfsUpperDelta[subIndexValue] = upperMin;
                           }
                        }
                     }
                  }
                  int saveScalarResultsIndex = scalarResultsIndex;
                  // From here each burst's values are appended exactly as in the ORFS part of
                  // SetScalarResults, so both lists share one layout.
                  if (((IBooleanParameter)measSelArray[1]).Value && ((IBooleanParameter)stateArray[freqIndex][0]).Value)
                  {
                     scalarResults[scalarResultsIndex++] = m_tempOrfsLowerAbs[0];
                  }
                  for (int iOffset=1; iOffset < 15; iOffset++)
                  {
                     if (((IBooleanParameter)stateArray[freqIndex][iOffset]).Value)
                     {
                        if (((IBooleanParameter)measSelArray[0]).Value) // Rel
                        {
                           scalarResults[scalarResultsIndex++] = m_tempOrfsLowerRel[iOffset];
                        }
                        if (((IBooleanParameter)measSelArray[1]).Value) // Abs
                        {
                           scalarResults[scalarResultsIndex++] = m_tempOrfsLowerAbs[iOffset];
                        }
                        if (((IBooleanParameter)measSelArray[2]).Value) // Diff
                        {
                           scalarResults[scalarResultsIndex++] = m_tempOrfsLowerDelta[iOffset];
                        }
                        if (((IBooleanParameter)measSelArray[3]).Value)
                        {
                           scalarResults[scalarResultsIndex++] = m_tempOrfsUpperRel[iOffset];
                        }
                        if (((IBooleanParameter)measSelArray[4]).Value)
                        {
                           scalarResults[scalarResultsIndex++] = m_tempOrfsUpperAbs[iOffset];
                        }
                        if (((IBooleanParameter)measSelArray[5]).Value)
                        {
                           scalarResults[scalarResultsIndex++] = m_tempOrfsUpperDelta[iOffset];
                        }
                     }
                  }
                  // Only bursts that contributed values get a header triplet.
                  if (saveScalarResultsIndex != scalarResultsIndex)
                  {
                     scalarResultsHeader[headerIndex++] = saveScalarResultsIndex;
                     scalarResultsHeader[headerIndex++] = freqIndex + 1;  //Sub-unit
                     scalarResultsHeader[headerIndex++] = burst + 1;      //Test id
                     numResults++;
                  }
               }
            }
         }

         // No values at all publishes the single -999 list.
         if (scalarResultsIndex == 0)
         {
            m_traceArray[traceIndex].Value = m_InvalidResult;
         }
         else
         {
            if (scalarResults.Length != scalarResultsIndex)
            {
               scalarResults.Resize(scalarResultsIndex);
               m_traceArray[traceIndex].Value = ListValueUtil.GetSAListValue(scalarResults);
            }
         }

         if (headerIndex <= ScalarResultsHeaderSize)
         {
            m_traceArray[traceHeaderIndex].Value = m_InvalidResult;
         }
         else
         {
            if (scalarResultsHeader.Length != headerIndex)
            {
               // Entry 0 holds the number of triplets written.
               scalarResultsHeader[0] = numResults;
               scalarResultsHeader.Resize(headerIndex);
               m_traceArray[traceHeaderIndex].Value = ListValueUtil.GetSAListValue(scalarResultsHeader);
            }
         }
      }
      #endregion

      #region DisplayScalarResults

      /// <summary>
      /// Stores the peak envelope power and, when the RF-burst relative trigger is selected,
      /// re-adjusts it, but only on a change of more than 0.5 dB: -12.3 to -12.6 leaves both alone,
      /// while -12.3 to -13.0 updates them. Variation within 0.5 dB therefore never re-adjusts the
      /// trigger.
      /// </summary>
      private void UpdateTriggerLevel()
      {
         double newValue = m_MaxRfEnvPower.Value;
         if (Math.Abs(newValue - m_detectedPeakPower.Value) > 0.5)
         {
            m_detectedPeakPower.Value = newValue;
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
               TriggerUtils.AdjustRfBurstRel( m_MacMeas, m_data, newValue);
            }
         }
      }

      /// <summary>
      /// Copies each sweep's slice of the shared magnitude-squared capture into its slot's
      /// m_IQ_MagSqr segment and publishes it as float trace 18 + slot, with a dBm trace of the
      /// same length at 10 + slot. It also sets sample rate, acquisition points, IF bandwidth and
      /// the peak envelope power UpdateTriggerLevel reads. Slots no sweep wrote have their traces
      /// cleared; a failed capture sets the scalars to -999 and clears every trace.
      /// </summary>
      private void GetIQMacResults(int numOfSweep, int[] resultIndexArray)
      {
         if (!m_MacMeas.CaptureSuccess)
         {
            // Sample rate and acquisition points keep their previous values on this path.
            m_ActualSampleInterval.Value = -999;
            m_ActualIFBW.Value = -999;
            m_ActualNumOfSamples.Value = -999;

            ClearTraceResults(true, null);

            // reset the trace width control
            m_RfEnvTraceLength.Value = 1;

            return;
         }

         // Sample rate is the reciprocal of the sample interval: 1 µs gives 1e6 samples per
         // second. CalcLimitMask and DoMaskTest use it to turn times into sample points and back.
         m_SampleRate = 1 / m_MacMeas.SampleInterval;
         m_AcqPoints = m_MacMeas.ActualAcquisitionPoints;

         m_ActualSampleInterval.Value = m_MacMeas.SampleInterval;
         m_ActualIFBW.Value = m_MacMeas.ActualIFBw;

         double maxRfEnvPeakPwr = m_MacMeas.MaxRfEnvPower;
         double dBm = IoUtils.GetVoltsSqToDbmForInput();

         // Only a positive linear peak can be converted; otherwise both values stay as they were.
         // YRef rounds the dBm peak up to a multiple of 10: -23.4 gives ceil(-2.34) × 10 = -20.
         if (maxRfEnvPeakPwr > 0)
         {
            m_MaxRfEnvPower.Value = (10*Math.Log10(maxRfEnvPeakPwr)) + dBm;
            m_YRefValue.Value = (Math.Ceiling(m_MaxRfEnvPower.Value/10))*10;
         }

         // Samples in one acquisition; also written to the trace width control at the end.
         int singleAcqLength = m_MacMeas.SingleAcqSamples;
         m_ActualNumOfSamples.Value = singleAcqLength;


         ClearArray(ref m_ResultUpdate);

         int[] IqConfigStartFreqIndex = m_MacMeas.EachFreqStart;
         int[] IqConfigFreqIndexLength = m_MacMeas.EachFreqLength;

         // i is sweep order and iConfig the frequency slot; the start and length arrays are per
         // sweep.
         for (int i = 0; i < numOfSweep; i++)
         {
            int iConfig = resultIndexArray[i];
            m_ResultUpdate[iConfig] = true;
            int length = IqConfigFreqIndexLength[i];

            m_IQ_MagSqr[iConfig].Resize(length);
            // The sweep's samples start at EachFreqStart[i] within the shared capture and run for
            // EachFreqLength[i] points.
            m_IQ_MagSqr[iConfig].CopyFrom(m_MacMeas.IQMagSqr, IqConfigStartFreqIndex[i], 0, length);

            m_traceArrayFloat[iConfig + 10 + 8].Value = ListValueUtil.GetSAListValue(m_IQ_MagSqr[iConfig]);

            m_IQ_dBm[iConfig].Resize(length);
            m_IQ_dBm[iConfig][0] = float.NaN;
            m_traceArrayFloat[iConfig + 10].Value = ListValueUtil.GetSAListValue(m_IQ_dBm[iConfig]);
         }

         // Must follow the loop: the flags set above keep the freshly written slots from being
         // cleared.
         ClearTraceResults(false, m_ResultUpdate);

         // update the trace width control
         m_RfEnvTraceLength.Value = singleAcqLength;
      }

      /// <summary>
      /// Routes each sweep to the PFER or EDGE reader by its radio format and records per slot
      /// whether fresh values were stored; both flag arrays are cleared first and set only for
      /// slots visited.
      /// </summary>
      private void GetBebopResults(int numOfSweep, int[] resultIndexArray, bool averageState, int averageCounter)
      {
         MAC.CombinedGsm.RadioFormatType[] radioFormat = m_MacMeas.RadioFormat;

         ClearArray(ref m_PferUpdate);
         ClearArray(ref m_EdgeUpdate);

         for (int i = 0; i < numOfSweep; i++)
         {
            int iConfig = resultIndexArray[i];
            if (radioFormat[i] == MAC.CombinedGsm.RadioFormatType.GSM)
            {
               m_PferUpdate[iConfig] = GetPferMacResults(i, iConfig, averageState, averageCounter);
            }
            else
            {
               m_EdgeUpdate[iConfig] = GetEdgeMacResults(i, iConfig, averageState, averageCounter);
            }
         }
      }

      /// <summary>
      /// Writes one slot's PFER values from the measurement arrays at sweepIndex. A failed demod or
      /// an empty PFER bitmap clears the slot and returns false. On the first average, or with
      /// averaging off, values are copied; later averages keep a running mean of the averages, the
      /// largest of the maxima, and for frequency error the value of largest magnitude, with the IQ
      /// offset averaged as linear power from its dB value.
      /// </summary>
      private bool GetPferMacResults(int sweepIndex, int resultIndex, bool averageState, int averageCounter)
      {
         if (!m_MacMeas.BebopSuccess[sweepIndex] || m_MacMeas.PferTestBitMap == 0)
         {
            ClearPferResultElement(resultIndex);
            return false;
         }

         // averageCounter here is the demod-specific counter Go computed, so 1 means the first
         // demod average.
         if (!averageState || averageCounter == 1)
         {
            m_PferAvgRmsPhaseError[resultIndex].Value = m_MacMeas.PferAvgRmsPhaseError[sweepIndex];
            m_PferAvgPeakPhaseError[resultIndex].Value = m_MacMeas.PferAvgPeakPhaseError[sweepIndex];
            m_PferAvgPeakPhaseSymbol[resultIndex].Value = m_MacMeas.PferAvgPeakPhaseSymbol[sweepIndex];
            m_PferAvgFrequencyError[resultIndex].Value = m_MacMeas.PferAvgFrequencyError[sweepIndex];
            m_PferAvgIqOffset[resultIndex].Value = m_MacMeas.PferAvgIqOffset[sweepIndex];
            m_PferAvgT0OffsetTime[resultIndex].Value = m_MacMeas.PferAvgT0Offset[sweepIndex];

            m_PferMaxRmsPhaseError[resultIndex].Value = m_MacMeas.PferMaxRmsPhaseError[sweepIndex];
            m_PferMaxPeakPhaseError[resultIndex].Value = m_MacMeas.PferMaxPeakPhaseError[sweepIndex];
            m_PferMaxPeakPhaseSymbol[resultIndex].Value = m_MacMeas.PferMaxPeakPhaseSymbol[sweepIndex];
            m_PferMaxFrequencyError[resultIndex].Value = m_MacMeas.PferMaxFrequencyError[sweepIndex];
            m_PferMaxIqOffset[resultIndex].Value = m_MacMeas.PferMaxIqOffset[sweepIndex];
            m_PferMaxT0OffsetTime[resultIndex].Value = m_MacMeas.PferMaxT0Offset[sweepIndex];
         }
         else
         {
            m_PferAvgRmsPhaseError[resultIndex].Value = AverageScalar(m_MacMeas.PferAvgRmsPhaseError[sweepIndex], m_PferAvgRmsPhaseError[resultIndex].Value, averageCounter);
            m_PferAvgPeakPhaseError[resultIndex].Value = AverageScalar(m_MacMeas.PferAvgPeakPhaseError[sweepIndex], m_PferAvgPeakPhaseError[resultIndex].Value, averageCounter);
            // Peak-phase symbol positions are not averaged; the average one takes the latest
            // sweep's value.
            m_PferAvgPeakPhaseSymbol[resultIndex].Value = m_MacMeas.PferAvgPeakPhaseSymbol[sweepIndex];
            m_PferAvgFrequencyError[resultIndex].Value = AverageScalar(m_MacMeas.PferAvgFrequencyError[sweepIndex], m_PferAvgFrequencyError[resultIndex].Value, averageCounter, -9.99e+09);
            m_PferAvgIqOffset[resultIndex].Value = LinearAverageLogValue(m_MacMeas.PferAvgIqOffset[sweepIndex], m_PferAvgIqOffset[resultIndex].Value, averageCounter);
            m_PferAvgT0OffsetTime[resultIndex].Value = AverageScalar(m_MacMeas.PferAvgT0Offset[sweepIndex], m_PferAvgT0OffsetTime[resultIndex].Value, averageCounter);

            m_PferMaxRmsPhaseError[resultIndex].Value = MaximizeScalar(m_MacMeas.PferMaxRmsPhaseError[sweepIndex], m_PferMaxRmsPhaseError[resultIndex].Value);
            // The maximum peak phase error and its symbol position are updated together, so the
            // symbol always belongs to the reported maximum.
            if (m_PferMaxPeakPhaseError[resultIndex].Value < m_MacMeas.PferMaxPeakPhaseError[sweepIndex])
            {
               m_PferMaxPeakPhaseError[resultIndex].Value = m_MacMeas.PferMaxPeakPhaseError[sweepIndex];
               m_PferMaxPeakPhaseSymbol[resultIndex].Value = m_MacMeas.PferMaxPeakPhaseSymbol[sweepIndex];
            }
            m_PferMaxFrequencyError[resultIndex].Value = MaximizeAbsScalar(m_MacMeas.PferMaxFrequencyError[sweepIndex], m_PferMaxFrequencyError[resultIndex].Value, -9.99e+09);
            m_PferMaxIqOffset[resultIndex].Value = MaximizeScalar(m_MacMeas.PferMaxIqOffset[sweepIndex], m_PferMaxIqOffset[resultIndex].Value);
            m_PferMaxT0OffsetTime[resultIndex].Value = MaximizeScalar(m_MacMeas.PferMaxT0Offset[sweepIndex], m_PferMaxT0OffsetTime[resultIndex].Value);
         }

         // TSC is copied from the latest sweep whether or not averaging is on.
         m_PferDetectedTsc[resultIndex].Value = m_MacMeas.PferTSC[sweepIndex];
         return true;
      }

      /// <summary>
      /// Same structure as GetPferMacResults for EDGE. The measurement's AM-PM value is kept in
      /// symbols in m_EdgeAMPMOffsetSym and divided by the symbol rate to give time, while T0 is
      /// kept in time and multiplied to give symbols. Phase and frequency fields pass -9.99e+09 as
      /// the invalid marker to the averaging helpers, matching ClearEdgeResultElement.
      /// </summary>
      private bool GetEdgeMacResults(int sweepIndex, int resultIndex, bool averageState, int averageCounter)
      {
         if (!m_MacMeas.BebopSuccess[sweepIndex] || m_MacMeas.EdgeTestBitMap == 0)
         {
            ClearEdgeResultElement(resultIndex);
            return false;
         }

         if (!averageState || averageCounter == 1)
         {
            m_EdgeEvm95th[resultIndex].Value = m_MacMeas.EdgeEvm95th[sweepIndex];
            m_EdgeEvmRms[resultIndex].Value = m_MacMeas.EdgeEvmRms[sweepIndex];
            m_EdgeEvmRmsMax[resultIndex].Value = m_MacMeas.EdgeEvmRmsMax[sweepIndex];
            m_EdgeEvmPeak[resultIndex].Value = m_MacMeas.EdgeEvmPeak[sweepIndex];
            m_EdgeEvmPeakMax[resultIndex].Value = m_MacMeas.EdgeEvmPeakMax[sweepIndex];
            m_EdgeMagErr[resultIndex].Value = m_MacMeas.EdgeMagErr[sweepIndex];
            m_EdgeMagErrMax[resultIndex].Value = m_MacMeas.EdgeMagErrMax[sweepIndex];
            m_EdgeMagPeak[resultIndex].Value = m_MacMeas.EdgeMagPeak[sweepIndex];
            m_EdgeMagPeakMax[resultIndex].Value = m_MacMeas.EdgeMagPeakMax[sweepIndex];
            m_EdgePhaseErr[resultIndex].Value = m_MacMeas.EdgePhaseErr[sweepIndex];
            m_EdgePhaseErrMax[resultIndex].Value = m_MacMeas.EdgePhaseErrMax[sweepIndex];
            m_EdgePhasePeak[resultIndex].Value = m_MacMeas.EdgePhasePeak[sweepIndex];
            m_EdgePhasePeakMax[resultIndex].Value = m_MacMeas.EdgePhasePeakMax[sweepIndex];
            m_EdgeFreqErr[resultIndex].Value = m_MacMeas.EdgeFreqErr[sweepIndex];
            m_EdgeFreqErrMax[resultIndex].Value = m_MacMeas.EdgeFreqErrMax[sweepIndex];
            m_EdgeIqOffset[resultIndex].Value = m_MacMeas.EdgeIqOffset[sweepIndex];
            m_EdgeAmpDroop[resultIndex].Value = m_MacMeas.EdgeAmpDroop[sweepIndex];
            m_EdgeT0Offset[resultIndex].Value = m_MacMeas.EdgeT0Offset[sweepIndex];
            m_EdgeAMPMOffsetSym[resultIndex].Value = m_MacMeas.EdgeAMPMOffset[sweepIndex];
            m_EdgeEvmPeakSym[resultIndex].Value = m_MacMeas.EdgeEvmPeakSym[sweepIndex];
         }
         else
         {
            m_EdgeEvm95th[resultIndex].Value = AverageScalar(m_MacMeas.EdgeEvm95th[sweepIndex], m_EdgeEvm95th[resultIndex].Value, averageCounter);
            m_EdgeEvmRms[resultIndex].Value = AverageScalar(m_MacMeas.EdgeEvmRms[sweepIndex], m_EdgeEvmRms[resultIndex].Value, averageCounter);
            m_EdgeEvmRmsMax[resultIndex].Value = MaximizeScalar(m_MacMeas.EdgeEvmRmsMax[sweepIndex], m_EdgeEvmRmsMax[resultIndex].Value);
            m_EdgeEvmPeak[resultIndex].Value = AverageScalar(m_MacMeas.EdgeEvmPeak[sweepIndex], m_EdgeEvmPeak[resultIndex].Value, averageCounter);
            m_EdgeEvmPeakMax[resultIndex].Value = MaximizeScalar(m_MacMeas.EdgeEvmPeakMax[sweepIndex], m_EdgeEvmPeakMax[resultIndex].Value);
            m_EdgeEvmPeakSym[resultIndex].Value = m_MacMeas.EdgeEvmPeakSym[sweepIndex];
            m_EdgeMagErr[resultIndex].Value = AverageScalar(m_MacMeas.EdgeMagErr[sweepIndex], m_EdgeMagErr[resultIndex].Value, averageCounter);
            m_EdgeMagErrMax[resultIndex].Value = MaximizeScalar(m_MacMeas.EdgeMagErrMax[sweepIndex], m_EdgeMagErrMax[resultIndex].Value);
            m_EdgeMagPeak[resultIndex].Value = AverageScalar(m_MacMeas.EdgeMagPeak[sweepIndex], m_EdgeMagPeak[resultIndex].Value, averageCounter);
            m_EdgeMagPeakMax[resultIndex].Value = MaximizeScalar(m_MacMeas.EdgeMagPeakMax[sweepIndex], m_EdgeMagPeakMax[resultIndex].Value);
            m_EdgePhaseErr[resultIndex].Value = AverageScalar(m_MacMeas.EdgePhaseErr[sweepIndex], m_EdgePhaseErr[resultIndex].Value, averageCounter, -9.99e+09);
            m_EdgePhaseErrMax[resultIndex].Value = MaximizeScalar(m_MacMeas.EdgePhaseErrMax[sweepIndex], m_EdgePhaseErrMax[resultIndex].Value, -9.99e+09);
            m_EdgePhasePeak[resultIndex].Value = AverageScalar(m_MacMeas.EdgePhasePeak[sweepIndex], m_EdgePhasePeak[resultIndex].Value, averageCounter, -9.99e+09);
            m_EdgePhasePeakMax[resultIndex].Value = MaximizeScalar(m_MacMeas.EdgePhasePeakMax[sweepIndex], m_EdgePhasePeakMax[resultIndex].Value, -9.99e+09);
            m_EdgeFreqErr[resultIndex].Value = AverageScalar(m_MacMeas.EdgeFreqErr[sweepIndex], m_EdgeFreqErr[resultIndex].Value, averageCounter, -9.99e+09);
            m_EdgeFreqErrMax[resultIndex].Value = MaximizeAbsScalar(m_MacMeas.EdgeFreqErrMax[sweepIndex], m_EdgeFreqErrMax[resultIndex].Value, -9.99e+09);
            m_EdgeIqOffset[resultIndex].Value = LinearAverageLogValue(m_MacMeas.EdgeIqOffset[sweepIndex], m_EdgeIqOffset[resultIndex].Value, averageCounter);
            m_EdgeAmpDroop[resultIndex].Value = AverageScalar(m_MacMeas.EdgeAmpDroop[sweepIndex], m_EdgeAmpDroop[resultIndex].Value, averageCounter);
            m_EdgeT0Offset[resultIndex].Value = AverageScalar(m_MacMeas.EdgeT0Offset[sweepIndex], m_EdgeT0Offset[resultIndex].Value, averageCounter);
            m_EdgeAMPMOffsetSym[resultIndex].Value = AverageScalar(m_MacMeas.EdgeAMPMOffset[sweepIndex], m_EdgeAMPMOffsetSym[resultIndex].Value, averageCounter);
         }
         // With a symbol rate of 270833 per second, a T0 of 3.69 µs becomes about 1.0 symbol and
         // an AM-PM value of 0.5 symbol becomes about 1.85 µs; both conversions run after
         // averaging, on the stored values.
         m_EdgeT0OffsetSym[resultIndex].Value = m_EdgeT0Offset[resultIndex].Value * m_MacMeas.SymbolRate;
         m_EdgeAMPMOffset[resultIndex].Value = m_EdgeAMPMOffsetSym[resultIndex].Value / m_MacMeas.SymbolRate;
         m_EdgeTsc[resultIndex].Value = m_MacMeas.EdgeTSC[sweepIndex];
         return true;
      }

      /// <summary>
      /// Cuts each tested burst out of its slot's magnitude-squared trace into a per-burst PvT
      /// trace and records the burst's average power, T0 position and length. On the first average
      /// the cut starts at the burst's measured start; later averages shift the window by the
      /// change in T0 so bursts stay aligned, clip it at the trace ends, and average it into the
      /// stored trace in linear power (RMS) or in dB (LOG). Bursts not tested or not found get
      /// default power and offset.
      /// </summary>
      private void GetPvTMacResults(int numOfSweep, int[] resultIndexArray, bool averageState, int averageCounter)
      {
         int[] pvtBitMap = m_MacMeas.PvTBitMap;
         int[] pvtBitMapBackup = m_MacMeas.PvTBitMapBackup;

         int testArrayUppper = pvtBitMap[0] | pvtBitMap[1] |
                               pvtBitMapBackup[0] | pvtBitMapBackup[1];

         // A failed capture or no tested burst clears only the values this method writes;
         // limit-test outputs are left to PvTDoLimitChecking.
         if (!m_MacMeas.CaptureSuccess || testArrayUppper == 0)
         {
            ClearPvTResults1(true, null);
            return;
         }

         // Per-burst measurement arrays hold 16 entries per sweep, indexed 16 × sweep + burst.
         double[] m_multiBurstsMagSquared = m_MacMeas.UsefulPartMagSq;
         double[] EStr_EachT0OffsetRaw = m_MacMeas.EachT0OffsetRaw;
         int[] IqConfigStartFreqIndex = m_MacMeas.EachFreqStart;
         int[] EachBurstMeasStart = m_MacMeas.EachBurstMeasStart;
         int singleMeasLength = m_MacMeas.BurstLengthInSample;

         ClearArray(ref m_ResultUpdate);

         int burstNum = m_MacMeas.NumOfBursts;
         for (int kConfig=0; kConfig < numOfSweep; kConfig++)
         {
            int iConfig = resultIndexArray[kConfig];
            m_ResultUpdate[iConfig] = true;
            int bitMap = 0x0001;
            for (int burst=0; burst < 16; burst++)
            {
               // burst < burstNum also drops bits for bursts the measurement did not find.
               if (((testArrayUppper & bitMap) != 0) && burst < burstNum)
               {
                  int index = 16*kConfig + burst;
                  if (!averageState || averageCounter == 1)
                  {
                     // First average: keep this burst's values as the baseline, including T0,
                     // which later averages measure drift against.
                     m_UsefulPartMagSq[iConfig][burst] = m_multiBurstsMagSquared[index];
                     m_BurstT0Time[iConfig][burst] = EStr_EachT0OffsetRaw[index];
                     m_BurstLength[iConfig][burst] = singleMeasLength;
                     m_AveragedPwr[iConfig][burst].Value = ConvertWattToDBm(m_UsefulPartMagSq[iConfig][burst]);

                     // Save single mag sq pvt pulse
                     int offset = EachBurstMeasStart[index] - IqConfigStartFreqIndex[kConfig];
                     m_EachOffsetSamples[iConfig][burst].Value = offset;
                     m_IQ_MagSqr[iConfig].CopyTo(m_IQ_MagSqr_PvT[iConfig][burst], offset, 0, singleMeasLength, true);

                     // LOG averaging keeps a dB copy to average into; RMS keeps magnitude squared
                     // and converts to dB only in DoMaskTest.
                     if ((AverageTypePvT)m_PvtAverageType.Value == AverageTypePvT.LOG)
                     {
                        ConvertMagSqrToDbmTrace(m_IQ_MagSqr_PvT[iConfig][burst], m_IQ_dBm_PvT[iConfig][burst]);
                     }
                  }
                  else
                  {
                     if ((AverageTypePvT)m_PvtAverageType.Value == AverageTypePvT.RMS)
                     {
                        // RMS averages linear power and then converts it. LOG also averages linear
                        // power for storage but averages the reported dBm values directly, so the
                        // reported power is a mean of dB values.
                        m_UsefulPartMagSq[iConfig][burst] = AverageScalar(m_multiBurstsMagSquared[index], m_UsefulPartMagSq[iConfig][burst], averageCounter);
                        m_AveragedPwr[iConfig][burst].Value = ConvertWattToDBm(m_UsefulPartMagSq[iConfig][burst]);
                     }
                     else
                     {
                        double BurstPowerDBm = ConvertWattToDBm(m_multiBurstsMagSquared[index]);
                        m_UsefulPartMagSq[iConfig][burst] = AverageScalar(m_multiBurstsMagSquared[index], m_UsefulPartMagSq[iConfig][burst], averageCounter);
                        m_AveragedPwr[iConfig][burst].Value = AverageScalar(BurstPowerDBm, m_AveragedPwr[iConfig][burst].Value, averageCounter);
                     }

                     // Shifts the window by the rounded T0 drift since the first average: T0 118.0
                     // then 120.4 gives 2, so a burst measured at 5000 in a sweep starting at 4000
                     // is cut from 1002.
                     int IntegerBurstDropCenter = (int)Math.Round(EStr_EachT0OffsetRaw[index] - m_BurstT0Time[iConfig][burst]);
                     int InitialModBurstStart = EachBurstMeasStart[index] - IqConfigStartFreqIndex[kConfig] + IntegerBurstDropCenter;
                     // The whole shifted window lies inside the slot trace, so all of it is
                     // averaged into the stored burst trace.
                     if (InitialModBurstStart >= 0 && InitialModBurstStart + singleMeasLength <= m_IQ_MagSqr[iConfig].Length)
                     {
                        if ((AverageTypePvT)m_PvtAverageType.Value == AverageTypePvT.RMS)
                        {
                           AverageTrace(m_IQ_MagSqr[iConfig], InitialModBurstStart, m_IQ_MagSqr_PvT[iConfig][burst], 0, singleMeasLength, averageCounter);
                        }
                        else
                        {
                           // For LOG, the window is converted to dB into the magnitude-squared PvT
                           // segment, used here as scratch, and that is then averaged into the dB
                           // trace.
                           ConvertMagSqrToDbmTrace(m_IQ_MagSqr[iConfig], InitialModBurstStart, m_IQ_MagSqr_PvT[iConfig][burst], 0, singleMeasLength, false);
                           AverageTrace(m_IQ_MagSqr_PvT[iConfig][burst], 0, m_IQ_dBm_PvT[iConfig][burst], 0, singleMeasLength, averageCounter);
                        }
                     }
                     else
                     {
                        // The window runs off an end: clip it and shift the destination by the
                        // same amount so surviving samples land at their usual burst positions. A
                        // start of -5 with 100 samples copies 95 samples from position 0 into
                        // destination positions 5 onward.
                        int BurstDropCenter = 0;
                        int clippedLength = singleMeasLength;
                        if (InitialModBurstStart < 0)
                        {
                           // The clipped length is kept per burst. Later bursts in this
                           // configuration still use the full length.
                           clippedLength = clippedLength + InitialModBurstStart;
                           BurstDropCenter = -InitialModBurstStart;
                           InitialModBurstStart = 0;
                        }
                        // The tail is clipped at the end of the slot trace as well.
                        if (InitialModBurstStart + clippedLength > m_IQ_MagSqr[iConfig].Length)
                        {
                           clippedLength = m_IQ_MagSqr[iConfig].Length - InitialModBurstStart;
                        }
                        if (clippedLength > 0)
                        {
                           if ((AverageTypePvT)m_PvtAverageType.Value == AverageTypePvT.RMS)
                           {
                              AverageTrace(m_IQ_MagSqr[iConfig], InitialModBurstStart, m_IQ_MagSqr_PvT[iConfig][burst], BurstDropCenter, clippedLength, averageCounter);
                           }
                           else
                           {
                              ConvertMagSqrToDbmTrace(m_IQ_MagSqr[iConfig], InitialModBurstStart, m_IQ_MagSqr_PvT[iConfig][burst], BurstDropCenter, clippedLength, false);
                              AverageTrace(m_IQ_MagSqr_PvT[iConfig][burst], BurstDropCenter, m_IQ_dBm_PvT[iConfig][burst], BurstDropCenter, clippedLength, averageCounter);
                           }                           
                        }
                        else if ((AverageTypePvT)m_PvtAverageType.Value == AverageTypePvT.RMS)
                        {
                           // Nothing overlaps the trace, so the stored burst trace is filled with
                           // -999; AverageTrace skips destination points at or below -990, so
                           // these stay invalid in later averages.
                           for (int point = 0; point < m_IQ_MagSqr_PvT[iConfig][burst].Length; point++)
                           {
                              m_IQ_MagSqr_PvT[iConfig][burst][point] = -999;
                           }
                        }
                        else
                        {
                           for (int point = 0; point < m_IQ_dBm_PvT[iConfig][burst].Length; point++)
                           {
                              m_IQ_dBm_PvT[iConfig][burst][point] = -999;
                           }
                        }
                     }
                  }
               }
               else
               {
                  // Burst not tested or not found in this configuration
                  m_AveragedPwr[iConfig][burst].Value = m_AveragedPwr[iConfig].DefaultValue;
                  m_EachOffsetSamples[iConfig][burst].Value = m_EachOffsetSamples[iConfig].DefaultValue;
               }
               bitMap <<= 1;
            }
         }
      }

      /// <summary>
      /// Stores, or averages into, the per-sweep and per-burst ORFS arrays, then fans each sweep's
      /// measured offset pairs out to its slot's 15 display sub-offsets and computes relative and
      /// delta values. In each 60-value per-sweep block the first 30 values are modulation and the
      /// next 30 transient, lower and upper alternating per offset.
      /// </summary>
      private void GetOrfsMacResults(int numOfSweep, int[] resultIndexArray, bool averageState, int averageCounter)
      {
         if (!m_MacMeas.CaptureSuccess || m_MacMeas.ORFSBitMap == 0)
         {
            ClearORFSResults(true, null);
            return;
         }

         MAC.Orfs.ModAverage modAvg     = m_MacMeas.ModulationAverageMethod;
         MAC.Orfs.MeasType   measType   = m_MacMeas.MeasTypeSelection;

         // First average or averaging off takes fresh values; otherwise AverageOrfsResultArray
         // blends them into the stored ones.
         if (!averageState || averageCounter == 1)
         {
            m_MacMeas.MultiOffsetResults.CopyTo(m_MultiOffsetResults);
            m_MacMeas.MultiOffsetAllResults.CopyTo(m_MultiOffsetAllResults);
         }
         else
         {
            AverageOrfsResultArray(m_MacMeas.MultiOffsetResults, m_MultiOffsetResults, averageCounter);
            AverageOrfsResultArray(m_MacMeas.MultiOffsetAllResults, m_MultiOffsetAllResults, averageCounter);
         }

         ClearArray(ref m_ResultUpdate);

         // Lower and upper results of each offset are stored in pairs
         int numberOfOffsets;
         for (int config = 0; config < numOfSweep; config++)
         {
            int iConfig = resultIndexArray[config];
            m_ResultUpdate[iConfig] = true;

            // Offset 3 of sweep 2 reads its lower modulation value at 120 + 6 = 126 and upper at
            // 127; its transient pair sits at 156 and 157.
            int offsetStart = 60*config;

            if (measType != MAC.Orfs.MeasType.TransientOnly)
            {
               // Offset counts are per sweep (config), while index lists, limits and results are
               // per slot (iConfig).
               numberOfOffsets = m_MacMeas.NumModOffsets[config];
               for (int offsetCounter = 0; offsetCounter < numberOfOffsets; offsetCounter++)
               {
                  double offsetZeroModLowerAbsResVal = m_MultiOffsetResults[offsetStart + offsetCounter*2];
                  double offsetZeroModUpperAbsResVal = m_MultiOffsetResults[offsetStart + offsetCounter*2 + 1];
                  SAListValue<int> indexList = m_ModOffsIndexArray[iConfig][offsetCounter].Value;
                  if (indexList != null)
                  {
                     for (int indexCounter = 0; indexCounter < indexList.Length; indexCounter++)
                     {
                        int indexValue = indexList[indexCounter];
                        // Each display sub-offset in the list receives the same measured absolute
                        // value.
                        m_multiOffsetModLowerAbsResults[iConfig][indexValue].Value = offsetZeroModLowerAbsResVal;
                        if (offsetZeroModLowerAbsResVal < -990)
                        {
                           m_multiOffsetModLowerRelResults[iConfig][indexValue].Value = -999;
                           m_multiOffsetModLowerDeltaResults[iConfig][indexValue].Value = -999;
                        }
                        else
                        {
                           // Relative is against the slot's sub-offset 0 parameter as it stands;
                           // delta is the tighter of the relative and absolute margins, as in
                           // SetScalarResultOrfs, and values below -990 give -999 for both.
                           m_multiOffsetModLowerRelResults[iConfig][indexValue].Value = offsetZeroModLowerAbsResVal - m_multiOffsetModLowerAbsResults[iConfig][0].Value;
                           double modLowerRelTemp = m_multiOffsetModLowerRelResults[iConfig][indexValue].Value - m_ModRelLimitArray[iConfig][indexValue].Value;
                           double modLowerAbsTemp = offsetZeroModLowerAbsResVal - m_ModAbsLimitArray[iConfig][indexValue].Value;
                           double modLowerMin = modLowerAbsTemp;
                           if (modLowerRelTemp < modLowerAbsTemp)
                           {
                              modLowerMin = modLowerRelTemp;
                           }
                           m_multiOffsetModLowerDeltaResults[iConfig][indexValue].Value = modLowerMin;
                        }

                        m_multiOffsetModUpperAbsResults[iConfig][indexValue].Value = offsetZeroModUpperAbsResVal;
                        if (offsetZeroModUpperAbsResVal < -990)
                        {
                           m_multiOffsetModUpperRelResults[iConfig][indexValue].Value = -999;
                           m_multiOffsetModUpperDeltaResults[iConfig][indexValue].Value = -999;
                        }
                        else
                        {
                           m_multiOffsetModUpperRelResults[iConfig][indexValue].Value = offsetZeroModUpperAbsResVal - m_multiOffsetModUpperAbsResults[iConfig][0].Value;
                           double modUpperRelTemp = m_multiOffsetModUpperRelResults[iConfig][indexValue].Value - m_ModRelLimitArray[iConfig][indexValue].Value;
                           double modUpperAbsTemp = offsetZeroModUpperAbsResVal - m_ModAbsLimitArray[iConfig][indexValue].Value;
                           double modUpperMin = modUpperAbsTemp;
                           if (modUpperRelTemp < modUpperAbsTemp)
                           {
                              modUpperMin = modUpperRelTemp;
                           }
                           m_multiOffsetModUpperDeltaResults[iConfig][indexValue].Value = modUpperMin;
                        }
                     }
                  }
               }
            }

            if (measType != MAC.Orfs.MeasType.ModulationOnly)
            {
               numberOfOffsets = m_MacMeas.NumTransOffsets[config];
               for (int offsetCounter = 0; offsetCounter < numberOfOffsets; offsetCounter++)
               {
                  // For trans, the results are after the first 30 values
                  double offsetZeroTransLowerAbsResVal = m_MultiOffsetResults[offsetStart + offsetCounter*2 + MOD_SWITCH_OFFSET];
                  double offsetZeroTransUpperAbsResVal = m_MultiOffsetResults[offsetStart + offsetCounter*2 + 1 + MOD_SWITCH_OFFSET];
                  SAListValue<int> indexList = m_TransOffsIndexArray[iConfig][offsetCounter].Value;
                  if (indexList != null)
                  {
                     for (int indexCounter = 0; indexCounter < indexList.Length; indexCounter++)
                     {
                        int indexValue = indexList[indexCounter];
                        m_multiOffsetTransLowerAbsResults[iConfig][indexValue].Value = offsetZeroTransLowerAbsResVal;
                        if (offsetZeroTransLowerAbsResVal < -990)
                        {
                           m_multiOffsetTransLowerRelResults[iConfig][indexValue].Value = -999;
                           m_multiOffsetTransLowerDeltaResults[iConfig][indexValue].Value = -999;
                        }
                        else
                        {
                           m_multiOffsetTransLowerRelResults[iConfig][indexValue].Value = offsetZeroTransLowerAbsResVal - m_multiOffsetTransLowerAbsResults[iConfig][0].Value;
                           double transLowerRelTemp = m_multiOffsetTransLowerRelResults[iConfig][indexValue].Value - m_TransRelLimitArray[iConfig][indexValue].Value;
                           double transLowerAbsTemp = offsetZeroTransLowerAbsResVal - m_TransAbsLimitArray[iConfig][indexValue].Value;
                           double transLowerMin = transLowerAbsTemp;
                           if (transLowerRelTemp < transLowerAbsTemp)
                           {
                              transLowerMin = transLowerRelTemp;
                           }
                           m_multiOffsetTransLowerDeltaResults[iConfig][indexValue].Value = transLowerMin;
                        }

                        m_multiOffsetTransUpperAbsResults[iConfig][indexValue].Value = offsetZeroTransUpperAbsResVal;
                        if (offsetZeroTransUpperAbsResVal < -990)
                        {
                           m_multiOffsetTransUpperRelResults[iConfig][indexValue].Value = -999;
                           m_multiOffsetTransUpperDeltaResults[iConfig][indexValue].Value = -999;
                        }
                        else
                        {
                           m_multiOffsetTransUpperRelResults[iConfig][indexValue].Value = offsetZeroTransUpperAbsResVal - m_multiOffsetTransUpperAbsResults[iConfig][0].Value;
                           double transUpperRelTemp = m_multiOffsetTransUpperRelResults[iConfig][indexValue].Value - m_TransRelLimitArray[iConfig][indexValue].Value;
                           double transUpperAbsTemp = offsetZeroTransUpperAbsResVal - m_TransAbsLimitArray[iConfig][indexValue].Value;
                           double transUpperMin = transUpperAbsTemp;
                           if (transUpperRelTemp < transUpperAbsTemp)
                           {
                              transUpperMin = transUpperRelTemp;
                           }
                           m_multiOffsetTransUpperDeltaResults[iConfig][indexValue].Value = transUpperMin;
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Averages each 60-value block of a fresh result into the stored one, position by position.
      /// The first 30 use a plain running mean for RMS-voltage modulation averaging and a
      /// linear-power mean otherwise; the next two always use the linear-power mean; the remaining
      /// 28 keep the larger value. Stored -20 and new -10 at the second average give about -12.6 as
      /// linear power and -15 as a plain mean.
      /// </summary>
      private void AverageOrfsResultArray(ArraySegmentEx<double> input, ArraySegmentEx<double> averaged, int averageCounter)
      {
         int indexAverage = 0;
         for (int indexAll = 0; indexAll < input.Length; indexAll += 60)
         {
            for (int j = 0; j < MOD_SWITCH_OFFSET; j++)
            {
               if (m_MacMeas.ModulationAverageMethod == MAC.Orfs.ModAverage.RMSVoltage)
               {
                  averaged[indexAverage] = AverageScalar(input[indexAverage], averaged[indexAverage], averageCounter);
               }
               else
               {
                  averaged[indexAverage] = LinearAverageLogValue(input[indexAverage], averaged[indexAverage], averageCounter);
               }
               indexAverage++;
            }
            averaged[indexAverage] = LinearAverageLogValue(input[indexAverage], averaged[indexAverage], averageCounter);
            indexAverage++;
            averaged[indexAverage] = LinearAverageLogValue(input[indexAverage], averaged[indexAverage], averageCounter);
            indexAverage++;
            for (int i = 0; i < MOD_SWITCH_OFFSET - 2; i++)
            {
               averaged[indexAverage] = MaximizeScalar(input[indexAverage], averaged[indexAverage]);
               indexAverage++;
            }
         }
      }

      /// <summary>
      /// Copies the measurement's zero-span trace into the pooled buffer and publishes it as the
      /// zero-span trace.
      /// </summary>
      private void GetZeroSpanResults()
      {
         m_zeroSpanTraceArray[0].Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.ZeroSpanTrace, m_zeroSpanTraceBuffer); 
      }

      /// <summary>
      /// For each harmonic, puts that harmonic's trace into the zero-span trace parameter and
      /// stores the first MarkerYValue entry as that harmonic's result, then puts back the
      /// zero-span trace that was there before. Go runs it inside the DataObject.SyncRoot lock and
      /// before GetZeroSpanResults.
      /// </summary>
      private void GetHarmonicsResults()
      {
         var markerArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
         var saveZeroSpan = m_zeroSpanTraceArray[0].Value;
         int harmonicsLength = m_MacMeas.NumOfHarmonics;
         for (int i = 0; i < harmonicsLength; i++)
         {
            const int zeroIndex = 0;
            m_zeroSpanTraceArray[0].Value = ListValueUtil.GetSAListValue(m_MacMeas.HarmonicsTraces[i]);
            m_harmonicsResults[i].Value = markerArray[zeroIndex].Value;
         }

         // Reset zero span to saved value
         m_zeroSpanTraceArray[0].Value = saveZeroSpan;
      }

      /// <summary>
      /// For each sweep's slot, tests subunit 0 and 1 bursts against their limit masks. A subunit
      /// first tests its primary bursts; if any fails and it has backup bursts, it starts over on
      /// the backup bitmap and its verdict is that of the backups alone. A burst tested once in a
      /// slot keeps its result for later uses. Bursts left untested get -1 and -999 values, and the
      /// viewed burst is then copied to the view parameters.
      /// </summary>
      private void PvTDoLimitChecking()
      {
         int[] pvtBitMap = m_MacMeas.PvTBitMap;
         int[] pvtBitMapBackup = m_MacMeas.PvTBitMapBackup;

         int testArrayUppper = pvtBitMap[0] | pvtBitMap[1] |
                               pvtBitMapBackup[0] | pvtBitMapBackup[1];

         int numOfSweep = m_MacMeas.NumOfSweep;

         // A failed capture or no PvT burst clears the test outputs and resets the view parameters
         // to their defaults.
         if (!m_MacMeas.CaptureSuccess || testArrayUppper == 0)
         {
            ClearPvTResults2(true, null);

            // Applying "Default Value" to all the ViewData parameters
            m_ViewPvtTestResult.Value = m_ViewPvtTestResult.DefaultValue;
            m_View1stErrorTime.Value = m_View1stErrorTime.DefaultValue;
            m_ViewPvTNumOfSamples.Value = m_ViewPvTNumOfSamples.DefaultValue;
            m_ViewAveragedPwr.Value = m_ViewAveragedPwr.DefaultValue;
            m_ViewCurrentMaxPwr.Value = m_ViewCurrentMaxPwr.DefaultValue;
            m_ViewPvTOffset.Value = m_ViewPvTOffset.DefaultValue;
            return;
         }

         ClearArray(ref m_ResultUpdate);
         
         int burstNum = m_MacMeas.NumOfBursts;
         for (int i=0; i < numOfSweep; i++)
         {
            // -1 makes the first CalcLimitMask call of each slot rebuild the mask, since the
            // caller only gets there with a T0 above zero.
            double modOffStatePower = -1;
            int freqIndex = m_MacMeas.IqConfigToFreqIndex[i];
            m_ResultUpdate[freqIndex] = true;
            
            // Bit n is set once burst n of this slot has been tested in this pass, across both
            // subunits and both bitmaps.
            int TestIDMapForValidResults = 0;
            int pvtIndex;

            for (int subunit = 0; subunit < 2; subunit++)
            {
               int primaryPvtBitMap = pvtBitMap[subunit];
               int secondaryPvtBitMap = pvtBitMapBackup[subunit];
               // A subunit with neither bitmap set is reported as not passed.
               if ((primaryPvtBitMap | secondaryPvtBitMap) == 0)
               {
                  m_PvtGroupResult[freqIndex][subunit].Value = false;
               }
               else
               {
                  bool isSubunitTestPassed = true;
                  // Only bursts below the number the measurement found are tested: with 4 bursts
                  // found, bits 4–15 are ignored.
                  pvtIndex = 1;
                  for (int test = 0; test < burstNum; test++)
                  {
                     if ((primaryPvtBitMap & pvtIndex) != 0)
                     {
                        // Already tested for this slot, by the other subunit or the primary pass,
                        // so its stored result is reused rather than running the mask again.
                        if ((TestIDMapForValidResults & pvtIndex) != 0)
                        {
                           isSubunitTestPassed = isSubunitTestPassed && (m_PvtTestResult[freqIndex][test].Value == 0);
                        }
                        else
                        {
                           TestIDMapForValidResults |= pvtIndex;
                           // A burst can only be tested when its PvT trace has points and its T0
                           // lies strictly inside the burst length; otherwise it fails with -999
                           // values and invalid traces.
                           if (m_IQ_MagSqr_PvT[freqIndex][test] != null && (m_IQ_MagSqr_PvT[freqIndex][test].Length > 0)
                                   && m_BurstT0Time[freqIndex][test] > 0
                                   && m_BurstT0Time[freqIndex][test] < m_BurstLength[freqIndex][test])
                           {
                              // Order matters: the mask lines in sample positions, then the
                              // per-burst levels using the averaged power, then the test, then
                              // publishing the traces the test produced.
                              modOffStatePower = CalcLimitMask(freqIndex, test, modOffStatePower);
                              CalcGsmLimitMaskLevel(freqIndex, test);
                              // The non-short-circuit & keeps running the test, and writing its
                              // results, after an earlier burst has failed.
                              isSubunitTestPassed = isSubunitTestPassed & DoMaskTest(freqIndex, test);
                              UpdateLimitMaskTraces(freqIndex, test);
                           }
                           else
                           {
                              m_PvtTestResult[freqIndex][test].Value = 1;
                              m_1stErrorPoint[freqIndex][test].Value = -999;
                              m_1stErrorTime[freqIndex][test].Value = -999;
                              m_CurrentMaxPwr[freqIndex][test].Value = -999;
                              m_CurrentMinPwr[freqIndex][test].Value = -999;
                              
                              m_PvTResultTrace[freqIndex][test].Value = m_invalidTraceFloat;
                              m_UpperLimitMaskTrace[freqIndex][test].Value = m_invalidTraceFloat;
                              m_LowerLimitMaskTrace[freqIndex][test].Value = m_invalidTraceFloat;

                              isSubunitTestPassed = false;
                           }
                        }
                     }
                     pvtIndex <<= 1;
                  }

                  // Backup bursts are tried only when the primary set failed; the verdict restarts
                  // at pass and depends only on the backups.
                  if (secondaryPvtBitMap != 0 && !isSubunitTestPassed)
                  {
                     pvtIndex = 0x0001;
                     isSubunitTestPassed = true;

                     for (int test = 0; test < burstNum; test++)
                     {
                        if ((secondaryPvtBitMap & pvtIndex) != 0)
                        {
                           if ((TestIDMapForValidResults & pvtIndex) != 0)
                           {
                              isSubunitTestPassed = isSubunitTestPassed && (m_PvtTestResult[freqIndex][test].Value == 0);
                           }
                           else
                           {
                              TestIDMapForValidResults |= pvtIndex;
                              if (m_IQ_MagSqr_PvT[freqIndex][test] != null 
                                      && m_IQ_MagSqr_PvT[freqIndex][test].Length > 0
                                      && m_BurstT0Time[freqIndex][test] > 0
                                      && m_BurstT0Time[freqIndex][test] < m_BurstLength[freqIndex][test])
                              {
                                 modOffStatePower = CalcLimitMask(freqIndex, test, modOffStatePower);
                                 CalcGsmLimitMaskLevel(freqIndex, test);
                                 isSubunitTestPassed = isSubunitTestPassed & DoMaskTest(freqIndex, test);
                                 UpdateLimitMaskTraces(freqIndex, test);
                              }
                              else
                              {
                                 m_PvtTestResult[freqIndex][test].Value = 1;
                                 m_1stErrorPoint[freqIndex][test].Value = -999;
                                 m_1stErrorTime[freqIndex][test].Value = -999;
                                 m_CurrentMaxPwr[freqIndex][test].Value = -999;
                                 m_CurrentMinPwr[freqIndex][test].Value = -999;
                              
                                 m_PvTResultTrace[freqIndex][test].Value = m_invalidTraceFloat;
                                 m_UpperLimitMaskTrace[freqIndex][test].Value = m_invalidTraceFloat;
                                 m_LowerLimitMaskTrace[freqIndex][test].Value = m_invalidTraceFloat;

                                 isSubunitTestPassed = false;
                              }
                           }
                        }
                        pvtIndex <<= 1;
                     }
                  }
                  // True only if every burst of the deciding set passed.
                  m_PvtGroupResult[freqIndex][subunit].Value = isSubunitTestPassed;
               }
            }

            pvtIndex = 0x0001;
            // Any burst tested by neither subunit gets the untested result -1 and invalid values,
            // including its averaged power.
            for (int test=0; test < 16; test++)
            {
               if ((TestIDMapForValidResults & pvtIndex) == 0)
               {
                  // No defined PvT limit
                  m_PvtTestResult[freqIndex][test].Value = -1;
                  m_1stErrorPoint[freqIndex][test].Value = -999;
                  m_1stErrorTime[freqIndex][test].Value = -999;
                  m_CurrentMaxPwr[freqIndex][test].Value = -999;
                  m_CurrentMinPwr[freqIndex][test].Value = -999;
                  m_AveragedPwr[freqIndex][test].Value = -999;
                  m_PvTResultTrace[freqIndex][test].Value = m_invalidTraceFloat;
                  m_UpperLimitMaskTrace[freqIndex][test].Value = m_invalidTraceFloat;
                  m_LowerLimitMaskTrace[freqIndex][test].Value = m_invalidTraceFloat;
               }
               pvtIndex <<= 1;
            }
         }
         // Runs after all slots so the viewed burst shows this pass's results.
         FinalizePvtResult();
      }

      /// <summary>
      /// Builds the four limit lines (upper and lower, absolute and relative) over a burst's sample
      /// points from the slot's region list, recording in m_RegionOfEachPointArray which region
      /// covers each point, -1 for none. Returns the T0 it used, which the caller passes back next
      /// time: if the trace length matches and T0 moved by less than half a sample, the existing
      /// lines are reused.
      /// </summary>
      private double CalcLimitMask(int resultIndex, int burstIndex, double previousT0)
      {
         int length = m_IQ_MagSqr_PvT[resultIndex][burstIndex].Length;
         // The reuse test ignores resultIndex; the caller resets previousT0 to -1 for each slot,
         // so each slot's first burst rebuilds the lines from its own region list.
         if (m_RegionOfEachPointArray != null && m_RegionOfEachPointArray.Length == length &&
             Math.Abs(m_BurstT0Time[resultIndex][burstIndex] - previousT0) < 0.5)
         {
            return previousT0;
         }

         // Rebuild: size the region map and the four lines to this burst's length, then mark every
         // point as outside all regions.
         Utilities.AllocateArray<int>(ref m_RegionOfEachPointArray, length);
         m_UpperAbsLimitMaskArrayInDbm.Resize(length);
         m_UpperRelLimitMaskArrayInDb.Resize(length);
         m_LowerAbsLimitMaskArrayInDbm.Resize(length);
         m_LowerRelLimitMaskArrayInDb.Resize(length);

         // Writes go straight to the backing arrays, offset by each segment's InnerLowerBound.
         float[] tempUpperAbsArray = m_UpperAbsLimitMaskArrayInDbm.InnerArray();
         float[] tempUpperRelArray = m_UpperRelLimitMaskArrayInDb.InnerArray();
         float[] tempLowerAbsArray = m_LowerAbsLimitMaskArrayInDbm.InnerArray();
         float[] tempLowerRelArray = m_LowerRelLimitMaskArrayInDb.InnerArray();

         int upperAbsOffset = m_UpperAbsLimitMaskArrayInDbm.InnerLowerBound;
         int upperRelOffset = m_UpperRelLimitMaskArrayInDb.InnerLowerBound;
         int lowerAbsOffset = m_LowerAbsLimitMaskArrayInDbm.InnerLowerBound;
         int lowerRelOffset = m_LowerRelLimitMaskArrayInDb.InnerLowerBound;
         for (int i = 0; i < length; i++)
         {
            m_RegionOfEachPointArray[i] = -1;
         }

         // Regions are taken in list order; disabled regions and regions spanning no sample are
         // skipped, and a later region overwrites points shared with an earlier one.
         for (int region = 0; region < m_RegionParameterList[resultIndex].Count; region++)
         {
            RegionParameters regionParameter = (RegionParameters)m_RegionParameterList[resultIndex][region];
            if (regionParameter.IsEnable)
            {
               // Region times are relative to T0 and scaled to samples: T0 100, a start of 10 µs
               // and a sample rate of 1e6 give point 110. Convert.ToInt32 rounds to nearest,
               // halves to even.
               int startPoint = Convert.ToInt32(m_BurstT0Time[resultIndex][burstIndex] + regionParameter.StartTime * m_SampleRate);
               int stopPoint = Convert.ToInt32(m_BurstT0Time[resultIndex][burstIndex] + regionParameter.StopTime * m_SampleRate);
               if (stopPoint - startPoint > 0)
               {
                  double upperAbsStart = regionParameter.UpperAbsLimitStart;
                  double upperRelStart = regionParameter.UpperRelLimitStart;
                  double lowerAbsStart = regionParameter.LowerAbsLimitStart;
                  double lowerRelStart = regionParameter.LowerRelLimitStart;
                  // Each line runs linearly from its start value at startPoint and is flat when
                  // its stop value is marked the same as the start.
                  double upperAbsSlope = CalcLimitMaskSlope(startPoint, stopPoint, regionParameter.UpperAbsLimitStart, regionParameter.IsUpperAbsLimitStopSame, regionParameter.UpperAbsLimitStop);
                  double upperRelSlope = CalcLimitMaskSlope(startPoint, stopPoint, regionParameter.UpperRelLimitStart, regionParameter.IsUpperRelLimitStopSame, regionParameter.UpperRelLimitStop);
                  double lowerAbsSlope = CalcLimitMaskSlope(startPoint, stopPoint, regionParameter.LowerAbsLimitStart, regionParameter.IsLowerAbsLimitStopSame, regionParameter.LowerAbsLimitStop);
                  double lowerRelSlope = CalcLimitMaskSlope(startPoint, stopPoint, regionParameter.LowerRelLimitStart, regionParameter.IsLowerRelLimitStopSame, regionParameter.LowerRelLimitStop);

                  // Points outside the trace are dropped but dPoint is still measured from the
                  // unclipped start, so a clipped line keeps its level at each point.
                  int validStartPoint = Math.Max(startPoint, 0);
                  int validStopPoint = Math.Min(stopPoint, length - 1);
                  // Requires at least two points of the region inside the trace.
                  if (validStopPoint - validStartPoint > 0)
                  {
                     for (int point = validStartPoint; point <= validStopPoint; point++)
                     {
                        m_RegionOfEachPointArray[point] = region;
                        int dPoint = point - startPoint;
                        tempUpperAbsArray[upperAbsOffset + point] = (float)(upperAbsStart + upperAbsSlope * dPoint);
                        tempUpperRelArray[upperRelOffset + point] = (float)(upperRelStart + upperRelSlope * dPoint);
                        tempLowerAbsArray[lowerAbsOffset + point] = (float)(lowerAbsStart + lowerAbsSlope * dPoint);
                        tempLowerRelArray[lowerRelOffset + point] = (float)(lowerRelStart + lowerRelSlope * dPoint);
                     }
                  }
               }
            }
         }

         // Returning this T0 lets the caller's next burst reuse the lines when its T0 is within
         // half a sample.
         return m_BurstT0Time[resultIndex][burstIndex];
      }

      /// <summary>
      /// Slope per sample point: from -30 to -10 over points 0 to 40 gives 0.5. CalcLimitMask only
      /// calls it with stopPoint above startPoint.
      /// </summary>
      private double CalcLimitMaskSlope(int startPoint, int stopPoint, double startValue, bool isStopValueSame, double stopValue)
      {
         double slope;
         if (isStopValueSame)
         {
            slope = 0;
         }
         else
         {
            slope = (stopValue - startValue)/(stopPoint - startPoint);
         }
         return slope;
      }

      /// <summary>
      /// Combines the absolute and relative lines into one upper and one lower mask per point for
      /// this burst. Relative lines are offset by the burst's averaged power: -5 dBm average with a
      /// -30 dB relative line gives -35. Each region's fail condition picks AND the absolute line,
      /// OR the relative line, or the MAX or MIN of the two. Points outside every region are not
      /// written.
      /// </summary>
      private void CalcGsmLimitMaskLevel(int resultIndex, int burstIndex)
      {
         int length = m_IQ_MagSqr_PvT[resultIndex][burstIndex].Length;
         // Masks are sized to the burst's trace so DoMaskTest can walk the trace and both masks in
         // step.
         m_UpperLimitMaskArray[resultIndex][burstIndex].Resize(length);
         m_LowerLimitMaskArray[resultIndex][burstIndex].Resize(length);

         // Declared outside the loop, so a fail condition matching no case repeats the previous
         // point's level.
         double upperMaskLevel = 0;
         double lowerMaskLevel = 0;
         double averagePwr = m_AveragedPwr[resultIndex][burstIndex].Value;
         float[] tempUpperAbsArray = m_UpperAbsLimitMaskArrayInDbm.InnerArray();
         float[] tempLowerAbsArray = m_LowerAbsLimitMaskArrayInDbm.InnerArray();
         float[] tempUpperRelArray = m_UpperRelLimitMaskArrayInDb.InnerArray();
         float[] tempLowerRelArray = m_LowerRelLimitMaskArrayInDb.InnerArray();
         float[] tempUpperArray = m_UpperLimitMaskArray[resultIndex][burstIndex].InnerArray();
         float[] tempLowerArray = m_LowerLimitMaskArray[resultIndex][burstIndex].InnerArray();
         int upperAbsOffset = m_UpperAbsLimitMaskArrayInDbm.InnerLowerBound;
         int lowerAbsOffset = m_LowerAbsLimitMaskArrayInDbm.InnerLowerBound;
         int upperRelOffset = m_UpperRelLimitMaskArrayInDb.InnerLowerBound;
         int lowerRelOffset = m_LowerRelLimitMaskArrayInDb.InnerLowerBound;
         int upperOffset = m_UpperLimitMaskArray[resultIndex][burstIndex].InnerLowerBound;
         int lowerOffset = m_LowerLimitMaskArray[resultIndex][burstIndex].InnerLowerBound;

         for (int point = 0; point < length; point++)
         {
            // Region -1 marks a point no enabled region covers.
            int region = m_RegionOfEachPointArray[point];
            if (region >= 0)
            {
               float upperAbsValue = tempUpperAbsArray[upperAbsOffset];
               float lowerAbsValue = tempLowerAbsArray[lowerAbsOffset];
               double upperRelValue = averagePwr + tempUpperRelArray[upperRelOffset];
               double lowerRelValue = averagePwr + tempLowerRelArray[lowerRelOffset];

               // The region list is the slot's, so each slot can carry its own fail conditions.
               var regionParameter = (RegionParameters)m_RegionParameterList[resultIndex][region];
               switch (regionParameter.UpperLimitFailCondition)
               {
                     case AbsRelAndOrType.AND:
                     upperMaskLevel = upperAbsValue;
                     break;
                     case AbsRelAndOrType.OR:
                     upperMaskLevel = upperRelValue;
                     break;
                     case AbsRelAndOrType.MAX:
                     upperMaskLevel = Math.Max(upperAbsValue, upperRelValue);
                     break;
                     case AbsRelAndOrType.MIN:
                     upperMaskLevel = Math.Min(upperAbsValue, upperRelValue);
                     break;
               }
               switch (regionParameter.LowerLimitFailCondition)
               {
                     case AbsRelAndOrType.AND:
                     lowerMaskLevel = lowerAbsValue;
                     break;
                     case AbsRelAndOrType.OR:
                     lowerMaskLevel = lowerRelValue;
                     break;
                     case AbsRelAndOrType.MAX:
                     lowerMaskLevel = Math.Max(lowerAbsValue, lowerRelValue);
                     break;
                     case AbsRelAndOrType.MIN:
                     lowerMaskLevel = Math.Min(lowerAbsValue, lowerRelValue);
                     break;
               }
               tempUpperArray[upperOffset] = (float)upperMaskLevel;
               tempLowerArray[lowerOffset] = (float)lowerMaskLevel;
            }
            // Every offset advances on each point, so array positions stay aligned even where
            // nothing is written.
            upperAbsOffset++;
            lowerAbsOffset++;
            upperRelOffset++;
            lowerRelOffset++;
            upperOffset++;
            lowerOffset++;
         }
      }

      /// <summary>
      /// Compares the burst's dBm trace with its masks at every point inside a region and records
      /// pass (0) or fail (1), the first failing point and its time, and the maximum and minimum of
      /// the whole trace, including points outside regions. RMS averaging converts the
      /// magnitude-squared trace to dBm here first; LOG averaging already holds dBm.
      /// </summary>
      private bool DoMaskTest(int resultIndex, int burstIndex)
      {
         int length = m_IQ_MagSqr_PvT[resultIndex][burstIndex].Length;
         if ((AverageTypePvT)m_PvtAverageType.Value == AverageTypePvT.RMS)
         {
            ConvertMagSqrToDbmTrace(m_IQ_MagSqr_PvT[resultIndex][burstIndex], m_IQ_dBm_PvT[resultIndex][burstIndex]);
         }
         
         bool isTestPassed = true;

         // Starts as no failure; set only at the first failing point.
         m_1stErrorPoint[resultIndex][burstIndex].Value = -999;
         m_1stErrorTime[resultIndex][burstIndex].Value = -999;

         float maxInputValue = 0;
         float minInputValue = 0;
         float[] tempTestArray = m_IQ_dBm_PvT[resultIndex][burstIndex].InnerArray();
         float[] tempUpperArray = m_UpperLimitMaskArray[resultIndex][burstIndex].InnerArray();
         float[] tempLowerArray = m_LowerLimitMaskArray[resultIndex][burstIndex].InnerArray();
         int testOffset = m_IQ_dBm_PvT[resultIndex][burstIndex].InnerLowerBound;
         int upperOffset = m_UpperLimitMaskArray[resultIndex][burstIndex].InnerLowerBound;
         int lowerOffset = m_LowerLimitMaskArray[resultIndex][burstIndex].InnerLowerBound;
         for (int point=0; point < length; point++)
         {
            float inputValue = tempTestArray[testOffset++];
            float upperValue = tempUpperArray[upperOffset++];
            float lowerValue = tempLowerArray[lowerOffset++];
            // Maximum and minimum start from the first point and cover the whole trace.
            if (point == 0)
            {
               maxInputValue = inputValue;
               minInputValue = inputValue;
            }
            else
            {
               if (maxInputValue < inputValue)
               {
                  maxInputValue = inputValue;
               }
               if (minInputValue > inputValue)
               {
                  minInputValue = inputValue;
               }
            }

            int region = m_RegionOfEachPointArray[point];
            if (region >= 0)
            {
               bool isPointFailed = false;
               // A point fails only when strictly above the upper mask or strictly below the
               // lower; equal values pass.
               if (inputValue > upperValue || inputValue < lowerValue)
               {
                  isPointFailed = true;
               }

               if (isPointFailed)
               {
                  if (isTestPassed)
                  {
                     isTestPassed = false;

                     m_1stErrorPoint[resultIndex][burstIndex].Value = point;
                     // Time is relative to the start of the burst trace: point 250 at 1e6 samples
                     // per second gives 250 µs.
                     m_1stErrorTime[resultIndex][burstIndex].Value = point / m_SampleRate;
                  }
               }
            }
         }

         m_CurrentMaxPwr[resultIndex][burstIndex].Value = maxInputValue;
         m_CurrentMinPwr[resultIndex][burstIndex].Value = minInputValue;
         // Stored as 0 for pass and 1 for fail, next to -1 for untested written elsewhere.
         m_PvtTestResult[resultIndex][burstIndex].Value = isTestPassed ? 0 : 1;
         return isTestPassed;
      }

      private void UpdateLimitMaskTraces(int resultIndex, int burstIndex)
      {
         // Publishes this burst's dBm trace and both masks for display.
         m_PvTResultTrace[resultIndex][burstIndex].Value = ListValueUtil.GetSAListValue(m_IQ_dBm_PvT[resultIndex][burstIndex]);
         m_UpperLimitMaskTrace[resultIndex][burstIndex].Value = ListValueUtil.GetSAListValue(m_UpperLimitMaskArray[resultIndex][burstIndex]);
         m_LowerLimitMaskTrace[resultIndex][burstIndex].Value = ListValueUtil.GetSAListValue(m_LowerLimitMaskArray[resultIndex][burstIndex]);
      }

      /// <summary>
      /// Both view indices are 1-based, so slot 1, burst 1 reads element [0][0]; a view index of
      /// zero or above 8 slots or 16 bursts goes out of range here.
      /// </summary>
      private void FinalizePvtResult()
      {
         // Translates result data from data array into view data
         int viewGroupIndex = m_ViewFreqIndex.Value - 1;
         int viewBurstIndex = m_ViewBurstIndex.Value - 1;
         m_ViewPvtTestResult.Value = m_PvtTestResult[viewGroupIndex][viewBurstIndex].Value;
         m_View1stErrorTime.Value = m_1stErrorTime[viewGroupIndex][viewBurstIndex].Value;
         m_ViewPvTNumOfSamples.Value = m_PvTResultTrace[viewGroupIndex][viewBurstIndex].Value.Length;
         m_ViewAveragedPwr.Value = m_AveragedPwr[viewGroupIndex][viewBurstIndex].Value;
         m_ViewCurrentMaxPwr.Value = m_CurrentMaxPwr[viewGroupIndex][viewBurstIndex].Value;
         m_ViewPvTOffset.Value = m_EachOffsetSamples[viewGroupIndex][viewBurstIndex].Value;
      }

      /// <summary>
      /// Zeroes in place; null or empty arrays are left as they are, so callers need no checks.
      /// </summary>
      private void ClearArray<T>(ref T[] input)
      {
         if (input == null || input.Length == 0)
         {
            return;
         }
         Array.Clear(input, 0, input.Length);
      }

      /// <summary>
      /// Copies a measurement array into a local one, allocating a new local array only when the
      /// length differs.
      /// </summary>
      private void GetMacResultArray<T>(T[] arrayFromMac, ref T[] arrayLocal)
      {
         if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
         {
            arrayLocal = new T[arrayFromMac.Length];
         }
         Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
      }

      /// <summary>
      /// Running mean into dst: (src + previous × (n − 1)) / n, so previous -20 and new -14 at n =
      /// 3 give -18. Destination points at or below -990 count as invalid and are left unchanged,
      /// so a -999 fill is never averaged back in.
      /// </summary>
      private void AverageTrace(ArraySegmentEx<float> src, int srcStartIndex, ArraySegmentEx<float> dst, int dstStartIndex, int length, int averageCounter)
      {
         for (int i = 0; i < length; i++)
         {
            float previousValue = dst[dstStartIndex + i];
            if (previousValue > -990)
            {
               dst[dstStartIndex + i] = (src[srcStartIndex + i] + previousValue * (averageCounter - 1)) / averageCounter;
            }
         }
      }

      /// <summary>
      /// Converts a whole segment and resizes dst to src's length.
      /// </summary>
      private void ConvertMagSqrToDbmTrace(ArraySegmentEx<float> src, ArraySegmentEx<float> dst)
      {
         this.ConvertMagSqrToDbmTrace(src, 0, dst, 0, src.Length, true);
      }

      /// <summary>
      /// Reads the volts-squared to dBm factor and the external gain once per call, optionally
      /// sizes dst to dstStartIndex + length, and hands the backing arrays to the static routine
      /// with each segment's inner offset added.
      /// </summary>
      private void ConvertMagSqrToDbmTrace(ArraySegmentEx<float> src, int srcStartIndex, ArraySegmentEx<float> dst, int dstStartIndex, int length, bool doResize)
      {
         double voltsSqToDbm = IoUtils.GetVoltsSqToDbmForInput();
         double externalGain = InputOutputUtility.GetExtGainValue(m_data, true);
         if (doResize)
         {
            dst.Resize(dstStartIndex + length);
         }
         ConvertMagSqrToDbmTrace(src.InnerArray(), src.InnerLowerBound + srcStartIndex, dst.InnerArray(), dst.InnerLowerBound + dstStartIndex, length, voltsSqToDbm, externalGain);
      }

      /*
Algorithm:
   for any valid point (> 0) at [x]:
      dst[x] = 10 * log(src[x]) + voltsSqToDbm

   for any invalid point (zero or negative) at [x]:
      take the nearest valid point before x and the nearest valid point after x
      if any is found, then
         value = average of the found points
      else
         value = MAGSQR_IQ_ZERO scaled by the external gain
      end
      dst[x] = 10 * log(value) + voltsSqToDbm
    */
      public static void ConvertMagSqrToDbmTrace(float[] src, int srcOffset, float[] dst, int dstOffset, int length, double voltsSqToDbm, double externalGain)
      {
         int srcIndex = srcOffset;
         int dstIndex = dstOffset;
         for (int index = 0; index < length; index++)
         {
            float srcValue = src[srcIndex++];
            // With src 2, 0, 4 the middle point becomes the average 3 before the log. With no
            // positive neighbour the floor 1e-15 is lowered by the external gain: 10 dB gain gives
            // 1e-16, which is -160 dB plus the conversion factor.
            if (srcValue <= 0)
            {
               float aValue = 0;
               int detectValidNum = 0;
               int indexB;
               for (indexB = index - 1; indexB >= 0; indexB--)
               {
                  // Neighbours are searched in src within this call's length, so values
                  // substituted for earlier points do not feed later ones.
                  float bValue = src[indexB + srcOffset];
                  if (bValue > 0)
                  {
                     aValue += bValue;
                     detectValidNum++;
                     break;
                  }
               }

               int indexC;
               for (indexC = index + 1; indexC < length; indexC++)
               {
                  float cValue = src[indexC + srcOffset];
                  if (cValue > 0)
                  {
                     aValue += cValue;
                     detectValidNum++;
                     break;
                  }
               }

               if (detectValidNum == 0 || aValue <= 0)
               {
                  srcValue = (float)(MAGSQR_IQ_ZERO * Math.Pow(10, -externalGain / 10));
               }
               else
               {
                  srcValue = aValue / detectValidNum;
               }
            }
            dst[dstIndex++] = (float)((10 * Math.Log10(srcValue)) + voltsSqToDbm);
         }
      }

      /// <summary>
      /// Non-positive input returns -999; 1e-3 gives -30 plus the volts-squared to dBm factor.
      /// </summary>
      private double ConvertWattToDBm(double input)
      {
         double ret = -999;
         if (input > 0)
         {
            ret = (10.0*Math.Log10(input)) + IoUtils.GetVoltsSqToDbmForInput();
         }
         return ret;
      }

      /// <summary>
      /// Inverse of ConvertLinearToDb: -20 dB gives 0.01.
      /// </summary>
      private double ConvertDbToLinear(double input)
      {
         return Math.Pow(10, input/10);
      }

      /// <summary>
      /// 0.01 gives -20; a non-positive value returns -999.
      /// </summary>
      private double ConvertLinearToDb(double input)
      {
         double ret = -999;
         if (input > 0)
         {
            ret = 10*Math.Log10(input);
         }
         return ret;
      }

      /// <summary>
      /// Counts set bits among bits 0–15; zero or a negative bitmap gives 0, and bits above 15 are
      /// ignored.
      /// </summary>
      private int ConvertTestBitMapToNumOfBurst(int bitmap)
      {
         int numOfBurst = 0;
         if (bitmap > 0)
         {
            int temp = 1;
            for (int i=0; i<16; i++)
            {
               if ((temp & bitmap) != 0)
               {
                  numOfBurst ++;
               }
               temp <<= 1;
            }
         }
         return (numOfBurst);
      }

      /// <summary>
      /// Running mean (old × (n − 1) + new) / n: old 2, new 5, n 3 gives 3, and n = 1 returns new.
      /// If either value equals the invalid marker or new is NaN, the result is the marker, so an
      /// invalid value stays invalid until a first-average copy replaces it.
      /// </summary>
      private double AverageScalar(double newValue, double oldValue, int averageCount, double invalidValue = -999)
      {
         double averaged = invalidValue;
         if (newValue != invalidValue && oldValue != invalidValue && !double.IsNaN(newValue))
         {
            averaged = (oldValue * (averageCount - 1) + newValue) / averageCount;
         }
         return averaged;
      }

      /// <summary>
      /// Keeps the larger value; an invalid or NaN new value, or an invalid old value, leaves old
      /// unchanged.
      /// </summary>
      private double MaximizeScalar(double newValue, double oldValue, double invalidValue = -999)
      {
         double newMax = oldValue;
         if (newValue != invalidValue && oldValue != invalidValue && !double.IsNaN(newValue) && newValue > oldValue)
         {
            newMax = newValue;
         }
         return newMax;
      }

      /// <summary>
      /// Keeps whichever value has the larger magnitude, sign included: old 3000, new -5000 gives
      /// -5000.
      /// </summary>
      private double MaximizeAbsScalar(double newValue, double oldValue, double invalidValue = -999)
      {
         double newMax = oldValue;
         if (newValue != invalidValue && oldValue != invalidValue && !double.IsNaN(newValue) && Math.Abs(newValue) > Math.Abs(oldValue))
         {
            newMax = newValue;
         }
         return newMax;
      }

      /// <summary>
      /// Averages dB values as linear power: -20 and -10 at n = 2 average 0.01 and 0.1 to 0.055,
      /// about -12.6 dB. Either input below -990 returns -999.
      /// </summary>
      private double LinearAverageLogValue(double input, double averaged, int averageCounter)
      {
         double averagedDb = -999;
         if (input >= -990 && averaged >= -990)
         {
            double averageLin = ConvertDbToLinear(averaged);
            double inputLin = ConvertDbToLinear(input);
            averageLin = AverageScalar(inputLin, averageLin, averageCounter);
            averagedDb = ConvertLinearToDb(averageLin);
         }
         return averagedDb;
      }

      #endregion


		/// <summary>
		/// Source of every raw result; its arrays are indexed by sweep order, which
		/// IqConfigToFreqIndex maps onto the 8 frequency slots used here.
		/// </summary>
		private BriroDor.MAC.CombinedGsm   m_MacMeas;

      private IDataDictionary  m_data;
      private IMeasurementStatusBitsManager m_statusBitsManager;

      private ArrayManager<double>   m_ArrayManagerDouble;
      private ArrayManager<float>    m_ArrayManagerFloat;

      private IDoubleParameter       m_detectedPeakPower;
      private SAListParameterArray<double>    m_traceArray;
      private SAListParameterArray<float>     m_traceArrayFloat;
      private IIntParameter          m_RfEnvTraceLength;
      private IDoubleParameter       m_MaxRfEnvPower;
      private IDoubleParameter       m_YRefValue;


      private IBooleanParameterArray m_PferMeasSelArray;
      private IBooleanParameterArray m_EdgeMeasSelArray;
      private IBooleanParameterArray m_OrfsMeasSelArray;
      private IBooleanParameterArray m_PvtMeasSelArray;

      private IDoubleParameterArray    m_PferAvgRmsPhaseError;
      private IDoubleParameterArray    m_PferAvgPeakPhaseError;
      private IDoubleParameterArray    m_PferAvgPeakPhaseSymbol;
      private IFrequencyParameterArray m_PferAvgFrequencyError;
      private IDoubleParameterArray    m_PferAvgIqOffset;
      private ITimeParameterArray      m_PferAvgT0OffsetTime;
      private IDoubleParameterArray    m_PferMaxRmsPhaseError;
      private IDoubleParameterArray    m_PferMaxPeakPhaseError;
      private IDoubleParameterArray    m_PferMaxPeakPhaseSymbol;
      private IFrequencyParameterArray m_PferMaxFrequencyError;
      private IDoubleParameterArray    m_PferMaxIqOffset;
      private ITimeParameterArray      m_PferMaxT0OffsetTime;
      private IDoubleParameterArray    m_PferDetectedTsc;

      private IDoubleParameterArray    m_EdgeEvm95th;
      private IDoubleParameterArray    m_EdgeEvmRms;
      private IDoubleParameterArray    m_EdgeEvmRmsMax;
      private IDoubleParameterArray    m_EdgeEvmPeak;
      private IDoubleParameterArray    m_EdgeEvmPeakMax;
      private IDoubleParameterArray    m_EdgeEvmPeakSym;
      private IDoubleParameterArray    m_EdgeMagErr;
      private IDoubleParameterArray    m_EdgeMagErrMax;
      private IDoubleParameterArray    m_EdgeMagPeak;
      private IDoubleParameterArray    m_EdgeMagPeakMax;
      private IDoubleParameterArray    m_EdgePhaseErr;
      private IDoubleParameterArray    m_EdgePhaseErrMax;
      private IDoubleParameterArray    m_EdgePhasePeak;
      private IDoubleParameterArray    m_EdgePhasePeakMax;
      private IFrequencyParameterArray m_EdgeFreqErr;
      private IFrequencyParameterArray m_EdgeFreqErrMax;
      private IDoubleParameterArray    m_EdgeIqOffset;
      private IDoubleParameterArray    m_EdgeAmpDroop;
      private ITimeParameterArray      m_EdgeT0Offset;
      private ITimeParameterArray      m_EdgeAMPMOffset;
      private IDoubleParameterArray    m_EdgeTsc;
      private IDoubleParameterArray    m_EdgeT0OffsetSym;
      private IDoubleParameterArray    m_EdgeAMPMOffsetSym;

      /// <summary>
      /// Pooled packed lists reused every pass: resized up to MaxLength before writing and trimmed
      /// to what was written.
      /// </summary>
      private ArraySegmentEx<double>   m_scalarResults = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsHeader = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsDemod = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsDemodHeader = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsOrfsMod = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsOrfsModHeader = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsOrfsTrans = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_scalarResultsOrfsTransHeader = new ArraySegmentEx<double>();

      private SAListValue<double>       m_invalidTrace = new SAListValue<double>(new double[] { -999, -999 });
      /// <summary>
      /// Two-point -999 trace published for any cleared or untestable trace.
      /// </summary>
      private SAListValue<float>        m_invalidTraceFloat = new SAListValue<float>(new float[] { -999, -999 });


      /// <summary>
      /// 1 until a successful GetIQMacResults; ClearResults resets it.
      /// </summary>
      private double m_SampleRate = 1;


      private IEnumParameter           m_PvtAverageType;
      private IBooleanParameterArray[] m_PvtGroupResult;
      private IIntParameterArray[]     m_PvtTestResult;
      private IIntParameterArray[]     m_EachOffsetSamples;
      private IIntParameterArray[]     m_1stErrorPoint;
      private ITimeParameterArray[]    m_1stErrorTime;
      
      private SAListParameterArray<float>[]  m_PvTResultTrace;
      private SAListParameterArray<float>[]  m_UpperLimitMaskTrace;
      private SAListParameterArray<float>[]  m_LowerLimitMaskTrace;
      private IAmplitudeParameterArray[] m_AveragedPwr;
      private IAmplitudeParameterArray[] m_CurrentMaxPwr;
      private IAmplitudeParameterArray[] m_CurrentMinPwr;

      private ArraySegmentEx<float>     m_UpperAbsLimitMaskArrayInDbm = new ArraySegmentEx<float>();
      private ArraySegmentEx<float>     m_UpperRelLimitMaskArrayInDb = new ArraySegmentEx<float>();
      private ArraySegmentEx<float>     m_LowerAbsLimitMaskArrayInDbm = new ArraySegmentEx<float>();
      private ArraySegmentEx<float>     m_LowerRelLimitMaskArrayInDb = new ArraySegmentEx<float>();
      private ArraySegmentEx<float>[]   m_IQ_MagSqr, m_IQ_dBm;
      private ArraySegmentEx<float>[][] m_IQ_MagSqr_PvT, m_IQ_dBm_PvT;
      /// <summary>
      /// Region number per sample point of the current mask lines, -1 for none; shared by all
      /// bursts and reused while CalcLimitMask's half-sample test holds.
      /// </summary>
      private int[]                     m_RegionOfEachPointArray;
      private ArraySegmentEx<float>[][] m_UpperLimitMaskArray;
      private ArraySegmentEx<float>[][] m_LowerLimitMaskArray;
      private double[][]                m_UsefulPartMagSq;
      /// <summary>
      /// T0 of the first average in samples, against which later averages measure drift and
      /// CalcLimitMask places regions.
      /// </summary>
      private double[][]                m_BurstT0Time;
      private int[][]                   m_BurstLength;

      private SAListParameterArray<double>     m_zeroSpanTraceArray;
      private ArraySegmentEx<double>           m_zeroSpanTraceBuffer = new ArraySegmentEx<double>();

      private IDoubleParameterArray          m_harmonicsResults;

      private ITimeParameter           m_ActualSampleInterval;
      private IFrequencyParameter      m_ActualIFBW;
      private IIntParameter            m_ActualNumOfSamples;
      private IIntParameter            m_ViewFreqIndex;
      private IIntParameter            m_ViewBurstIndex;
      private IIntParameter            m_ViewPvtTestResult;
      private ITimeParameter           m_View1stErrorTime;
      private IIntParameter            m_ViewPvTNumOfSamples;
      private IAmplitudeParameter      m_ViewAveragedPwr;
      private IAmplitudeParameter      m_ViewCurrentMaxPwr;
      private IIntParameter            m_ViewPvTOffset;

      private IRelativeAmplitudeParameterArray[] m_multiOffsetModLowerRelResults;
      private IAmplitudeParameterArray[]         m_multiOffsetModLowerAbsResults;
      private IRelativeAmplitudeParameterArray[] m_multiOffsetModLowerDeltaResults;
      private IRelativeAmplitudeParameterArray[] m_multiOffsetModUpperRelResults;
      private IAmplitudeParameterArray[]         m_multiOffsetModUpperAbsResults;
      private IRelativeAmplitudeParameterArray[] m_multiOffsetModUpperDeltaResults;

      private IBooleanParameterArray[]           m_ModStateArray;
      private IRelativeAmplitudeParameterArray[] m_ModRelLimitArray;
      private IAmplitudeParameterArray[]         m_ModAbsLimitArray;
      private SAListParameterArray<int>[]        m_ModOffsIndexArray;

      private IRelativeAmplitudeParameterArray[] m_multiOffsetTransLowerRelResults;
      private IAmplitudeParameterArray[]         m_multiOffsetTransLowerAbsResults;
      private IRelativeAmplitudeParameterArray[] m_multiOffsetTransLowerDeltaResults;
      private IRelativeAmplitudeParameterArray[] m_multiOffsetTransUpperRelResults;
      private IAmplitudeParameterArray[]         m_multiOffsetTransUpperAbsResults;
      private IRelativeAmplitudeParameterArray[] m_multiOffsetTransUpperDeltaResults;

      private IBooleanParameterArray[]           m_TransStateArray;
      private IRelativeAmplitudeParameterArray[] m_TransRelLimitArray;
      private IAmplitudeParameterArray[]         m_TransAbsLimitArray;
      private SAListParameterArray<int>[]        m_TransOffsIndexArray;

      private ArrayList[]   m_RegionParameterList;

      /// <summary>
      /// Single -999 list published when a packed list has no valid content.
      /// </summary>
      private SAListValue<double>      m_InvalidResult = new SAListValue<double>(new double[] { -999 });
      
      private ArraySegmentEx<double>   m_MultiOffsetResults = new ArraySegmentEx<double>();
      private ArraySegmentEx<double>   m_MultiOffsetAllResults = new ArraySegmentEx<double>();

      /// <summary>
      /// Scratch per ORFS display sub-offset (15 entries), refilled burst by burst in
      /// SetScalarResultOrfs.
      /// </summary>
      private double[]   m_tempOrfsLowerRel;
      private double[]   m_tempOrfsLowerAbs;
      private double[]   m_tempOrfsLowerDelta;
      private double[]   m_tempOrfsUpperRel;
      private double[]   m_tempOrfsUpperAbs;
      private double[]   m_tempOrfsUpperDelta;

      /// <summary>
      /// Cleared by SetScalarResults and set once the matching ORFS list has been built, so
      /// repeated calls in one pass do no work.
      /// </summary>
      private bool m_isOrfsModResultGenerated;
      private bool m_isOrfsTransResultGenerated;

      private bool[] m_PferUpdate;
      private bool[] m_EdgeUpdate;
      /// <summary>
      /// Per-slot written-this-pass flags, shared by the IQ, PvT, ORFS and limit steps; each step
      /// clears it before use.
      /// </summary>
      private bool[] m_ResultUpdate;
      private bool[] m_isGsmByFreqIndex;
      /// <summary>
      /// Start positions of each slot's blocks within trace 1, -1 for none; written by
      /// SetScalarResults and read when it builds the header.
      /// </summary>
      private int[] m_demodLocByFreqIndex;
      private int[] m_orfsModLocByFreqIndex;
      private int[] m_orfsTransLocByFreqIndex;
      private int[] m_pvtLocByFreqIndex;

      /// <summary>
      /// Acquisition points from the last successful capture, reported in header entry 15.
      /// </summary>
      private int m_AcqPoints;

      /// <summary>
      /// Floor for magnitude squared when a point and its neighbours are all non-positive: 1e-15 is
      /// -150 dB before gain and conversion.
      /// </summary>
      private const double MAGSQR_IQ_ZERO = 1e-15; 

      /// <summary>
      /// Start of the transient values inside each 60-value ORFS block; modulation values occupy
      /// positions 0–29.
      /// </summary>
      private const int MOD_SWITCH_OFFSET = 30;
  }
}
