/*
 * Packs the scalar modulation-analysis results into a fixed 105-slot float array and publishes it
 * as result vector 1. It also runs signal auto detection by restarting the measurement under a
 * lock, and forwards diagnostic store requests to the MAC measurement object with a default
 * folder. For the map view, it picks the zone to show and recomputes that zone's allocations.
 * Results are read from DataDictionary by key, cast to float and placed at fixed positions. Auto
 * detection sets the map and detection flags, raises AutoDetectionFired, resumes, aborts and
 * restarts, then blocks until the rerun is done. The view zone comes from the single-burst zones
 * or from frame 0 of m_OfdmaMap, and SubmitAllocations chooses between the AMC and the plain
 * allocation calculation.
 */
using System;

using Keysight.SA.Data;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Display;

using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement {
	public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
	{
		/// <summary>
		/// Each slot's position is its meaning in the published vector, so inserting, removing or
		/// reordering a slot shifts every later result; the trailing comments give the name each
		/// slot carries.
		/// </summary>
		private void CreateMeasReadFetch1Results()
		{
            // All named results are fetched up front by dictionary key, typed by the interface
            // they are read through; the slots below use them by variable, so the fetch order here
            // does not matter.
            IDoubleParameter ResRmsRce = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRce");
            IDoubleParameter ResRmsRceAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceAvg");
            IDoubleParameter ResRmsRceMax = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceMax");
            IDoubleParameter ResRmsRceSD = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceSD");
            IDoubleParameter ResRmsEvm = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvm");
            IDoubleParameter ResRmsEvmAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvmAvg");
            IDoubleParameter ResRmsEvmMax = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEvmMax");
            IDoubleParameter ResRmsEVMSD = DataDictionary.SafeGet<IDoubleParameter>("ResRmsEVMSD");
            IDoubleParameter ResPkRce = DataDictionary.SafeGet<IDoubleParameter>("ResPkRce");
            IDoubleParameter ResPkRceAvg = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceAvg");
            IDoubleParameter ResPkRceMax = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceMax");
            IDoubleParameter ResPkRceSD = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceSD");
            IDoubleParameter ResPkEvm = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvm");
            IDoubleParameter ResPkEvmAvg = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvmAvg");
            IDoubleParameter ResPkEvmMax = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvmMax");
            IDoubleParameter ResPkEvmSD = DataDictionary.SafeGet<IDoubleParameter>("ResPkEvmSD");
            IIntParameter ResPkRcePosCarr = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosCarr");
            IIntParameter ResPkRcePosCarrMax = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosCarrMax");
            IIntParameter ResPkRcePosSymb = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosSymb");
            IIntParameter ResPkRcePosSymbMax = DataDictionary.SafeGet<IIntParameter>("ResPkRcePosSymbMax");
            IDoubleParameter ResRmsPilotRceAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceAvg");
            IDoubleParameter ResRmsPilotRceMax = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceMax");
            IDoubleParameter ResRmsPilotRceSD = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceSD");
            IDoubleParameter ResRmsPilotEvmAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvmAvg");
            IDoubleParameter ResRmsPilotEvmMax = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvmMax");
            IDoubleParameter ResRmsPilotEvmSD = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotEvmSD");
            IDoubleParameter ResRmsUnmodRceAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRceAvg");
            IDoubleParameter ResRmsUnmodRceMax = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRceMax");
            IDoubleParameter ResRmsUnmodRceSD = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodRceSD");
            IDoubleParameter ResRmsUnmodEvmAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvmAvg");
            IDoubleParameter ResRmsUnmodEvmMax = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvmMax");
            IDoubleParameter ResRmsUnmodEvmSD = DataDictionary.SafeGet<IDoubleParameter>("ResRmsUnmodEvmSD");
            IDoubleParameter ResRssiAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRssiAvg");
            IDoubleParameter ResRssiMax = DataDictionary.SafeGet<IDoubleParameter>("ResRssiMax");
            IDoubleParameter ResRssiSD = DataDictionary.SafeGet<IDoubleParameter>("ResRssiSD");
            IFrequencyParameter ResFreqErrorAvg = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqErrorAvg");
            IFrequencyParameter ResFreqErrorMax = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqErrorMax");
            IFrequencyParameter ResFreqErrorSD = DataDictionary.SafeGet<IFrequencyParameter>("ResFreqErrorSD");
            IDoubleParameter ResIqOffsetAvg = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetAvg");
            IDoubleParameter ResIqOffsetMax = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetMax");
            IDoubleParameter ResIqOffsetSD = DataDictionary.SafeGet<IDoubleParameter>("ResIqOffsetSD");
            ITimeParameter ResIqTimingSkewAvg = DataDictionary.SafeGet<ITimeParameter>("ResIqTimingSkewAvg");
            ITimeParameter ResIqTimingSkewMax = DataDictionary.SafeGet<ITimeParameter>("ResIqTimingSkewMax");
            IDoubleParameter ResIqQuadErrAvg = DataDictionary.SafeGet<IDoubleParameter>("ResIqQuadErrAvg");
            IDoubleParameter ResIqQuadErrMax = DataDictionary.SafeGet<IDoubleParameter>("ResIqQuadErrMax");
            IRelativeAmplitudeParameter ResIqGainImbAvg = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImbAvg");
            IRelativeAmplitudeParameter ResIqGainImbMax = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResIqGainImbMax");
            IDoubleParameter ResSymbClockErrAvg = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErrAvg");
            IDoubleParameter ResSymbClockErrMax = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErrMax");
            IDoubleParameter ResSymbClockErrSD = DataDictionary.SafeGet<IDoubleParameter>("ResSymbClockErrSD");
            IDoubleParameter ResSyncCorrAvg = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorrAvg");
            IDoubleParameter ResSyncCorrMax = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorrMax");
            IDoubleParameter ResSyncCorrSD = DataDictionary.SafeGet<IDoubleParameter>("ResSyncCorrSD");
            ITimeParameter ResTimeOffsetAvg = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffsetAvg");
            ITimeParameter ResTimeOffsetMax = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffsetMax");
            ITimeParameter ResTimeOffsetSD = DataDictionary.SafeGet<ITimeParameter>("ResTimeOffsetSD");
            IAmplitudeParameter ResTotalPowerAvg = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPowerAvg");
            IAmplitudeParameter ResTotalPowerMax = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPowerMax");
            IAmplitudeParameter ResTotalPowerSD = DataDictionary.SafeGet<IAmplitudeParameter>("ResTotalPowerSD");
            IDoubleParameter ResPmblRceAvg = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceAvg");
            IDoubleParameter ResPmblRceMax = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceMax");
            IDoubleParameter ResPmblRceSd = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceSd");
            IDoubleParameter ResPmblRceIndBAvg = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndBAvg");
            IDoubleParameter ResPmblRceIndBMax = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndBMax");
            IDoubleParameter ResPmblRceIndBSd = DataDictionary.SafeGet<IDoubleParameter>("ResPmblRceIndBSd");
            IDoubleParameter ResPmblPcinrR1Avg = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1Avg");
            IDoubleParameter ResPmblPcinrR1Max = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1Max");
            IDoubleParameter ResPmblPcinrR1Sd = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR1Sd");
            IDoubleParameter ResPmblPcinrR3Avg = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3Avg");
            IDoubleParameter ResPmblPcinrR3Max = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3Max");
            IDoubleParameter ResPmblPcinrR3Sd = DataDictionary.SafeGet<IDoubleParameter>("ResPmblPcinrR3Sd");
            IRelativeAmplitudeParameter ResPmblBoostingAvg = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingAvg");
            IRelativeAmplitudeParameter ResPmblBoostingMax = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ResPmblBoostingMax");
            IDoubleParameter ResPmblNumOfErrorsAvg = DataDictionary.SafeGet<IDoubleParameter>("ResPmblNumOfErrorsAvg");
            IIntParameter ResPmblNumOfErrorsMax = DataDictionary.SafeGet<IIntParameter>("ResPmblNumOfErrorsMax");
			
			// The array is reused across calls and reallocated only when it is missing or not
			// exactly 105 long; every index from 0 to 104 is written below, so a reused array
			// keeps no value from an earlier run.
			if (m_ScalarResultsArray == null || m_ScalarResultsArray.Length != 105) 
			{
				m_ScalarResultsArray = new float[105];
			}
			// float
			// float is a 32-bit value (SinglePrecision) and can have 8 digits of precision. The range of float values is ± 3.4e38
			// the maximum magnitude of these floats is greater than the maximum magnitude of the floats in the interface spec, and have enough precision to display them properly, so
			// there is good reason to leave them by themselves in the old float array.
			m_ScalarResultsArray[0] = (float)ResRmsRceAvg.Value;			//wlanRmsRceAvgPk
			m_ScalarResultsArray[1] = (float)ResRmsEvmAvg.Value;			//wlanRmsEvmAvgPk
			m_ScalarResultsArray[2] = (float)ResRmsRceMax.Value;			//wlanRmsRceMaxPk
			m_ScalarResultsArray[3] = (float)ResRmsEvmMax.Value;			//wlanRmsEvmMaxPk
			m_ScalarResultsArray[4] = (float)ResRmsRceSD.Value;			//wlanRmsRceSDPk
			m_ScalarResultsArray[5] = (float)ResRmsEVMSD.Value;			//wlanRmsEVMSDPk
			m_ScalarResultsArray[6] = (float)ResPkRceAvg.Value;			//wlanPkRceAvgPk
			m_ScalarResultsArray[7] = (float)ResPkEvmAvg.Value;			//wlanPkEvmAvgPk
			m_ScalarResultsArray[8] = (float)ResPkRceMax.Value;			//wlanPkRceMaxPk
			m_ScalarResultsArray[9] = (float)ResPkEvmMax.Value;			//wlanPkEvmMaxPk
			// Integer results are widened implicitly to float, which holds integers exactly only
			// up to 2^24 (16,777,216); larger counts or positions would be rounded.
			m_ScalarResultsArray[10] = ResPkRcePosSymbMax.Value;			//wlanPkRcePosMaxSymb
			m_ScalarResultsArray[11] = ResPkRcePosCarrMax.Value;		//wlanPkRcePosMaxCarr
			m_ScalarResultsArray[12] = (float)ResPkRceSD.Value;			//wlanPkRceSDPk
			m_ScalarResultsArray[13] = (float)ResPkEvmSD.Value;			//wlanPkEvmSDPk
			m_ScalarResultsArray[14] = (float)ResRmsPilotRceAvg.Value;	//wlanRmsPilotRceAvgPk
			m_ScalarResultsArray[15] = (float)ResRmsPilotEvmAvg.Value;	//wlanRmsPilotEvmAvgPk
			m_ScalarResultsArray[16] = (float)ResRmsPilotRceMax.Value;	//wlanRmsPilotRceMaxPk
			m_ScalarResultsArray[17] = (float)ResRmsPilotEvmMax.Value;	//wlanRmsPilotEvmMaxPk
			m_ScalarResultsArray[18] = (float)ResRmsPilotRceSD.Value;		//wlanRmsPilotRceSDPk
			m_ScalarResultsArray[19] = (float)ResRmsPilotEvmSD.Value;		//wlanRmsPilotEvmSDPk
			m_ScalarResultsArray[20] = (float)ResRmsUnmodRceAvg.Value;	//wlanRmsUnmodRceAvgPk
			m_ScalarResultsArray[21] = (float)ResRmsUnmodEvmAvg.Value;	//wlanRmsUnmodEvmAvgPk
			m_ScalarResultsArray[22] = (float)ResRmsUnmodRceMax.Value;	//wlanRmsUnmodRceMaxPk
			m_ScalarResultsArray[23] = (float)ResRmsUnmodEvmMax.Value;	//wlanRmsUnmodEvmMaxPk
			m_ScalarResultsArray[24] = (float)ResRmsUnmodRceSD.Value;		//wlanRmsUnmodRceSDPk
			m_ScalarResultsArray[25] = (float)ResRmsUnmodEvmSD.Value;		//wlanRmsUnmodEvmSDPk
			// Frequency, time and amplitude parameters are cast down from their double Value, so
			// they keep about 7 significant digits in the published array.
			m_ScalarResultsArray[26] = (float)ResFreqErrorAvg.Value;			//wlanFreErrorAvgPk
			m_ScalarResultsArray[27] = (float)ResFreqErrorMax.Value;		//wlanFreErrorMaxPk
			m_ScalarResultsArray[28] = (float)ResFreqErrorSD.Value;		//wlanFreErrorSDPk
			m_ScalarResultsArray[29] = (float)ResIqOffsetAvg.Value;		//wlanIQOffsetAvgPk
			m_ScalarResultsArray[30] = (float)ResIqOffsetMax.Value;		//wlanIQOffsetMaxPk
			m_ScalarResultsArray[31] = (float)ResIqOffsetSD.Value;		//wlanIQOffsetSDPk
			m_ScalarResultsArray[32] = (float)ResSymbClockErrAvg.Value;	//wlanSymbClocErrAvgPk
			m_ScalarResultsArray[33] = (float)ResSymbClockErrMax.Value;	//wlanSymbClocErrMaxPk			
			m_ScalarResultsArray[34] = (float)ResSymbClockErrSD.Value;	//wlanSymbClocErrSDPk
			m_ScalarResultsArray[35] = (float)ResSyncCorrAvg.Value;		//wlanOFDMSynchCorrelationAverage
			m_ScalarResultsArray[36] = (float)ResSyncCorrMax.Value;		//wlanOFDMSynchCorrelationMax 
			m_ScalarResultsArray[37] = (float)ResSyncCorrSD.Value;		//wlanOFDMSynchCorrelationSD
			m_ScalarResultsArray[38] = (float)ResTimeOffsetAvg.Value;		//wlanTimeOffsetAvg 
			m_ScalarResultsArray[39] = (float)ResTimeOffsetMax.Value;	//wlanTimeOffsetMax 
			m_ScalarResultsArray[40] = (float)ResTimeOffsetSD.Value;		//wlanTimeOffsetSD 
			m_ScalarResultsArray[41] = (float)ResRssiAvg.Value;			//wlanRssiAvgPk     
			m_ScalarResultsArray[42] = (float)ResRssiMax.Value;			//wlanRssiMaxPk     
			m_ScalarResultsArray[43] = (float)ResRssiSD.Value;			//wlanRssiSDPk      
			m_ScalarResultsArray[44] = (float)ResTotalPowerAvg.Value;		//wlanTotalPwrAvg   
			m_ScalarResultsArray[45] = (float)ResTotalPowerMax.Value;		//wlanTotalPwrMax   
			m_ScalarResultsArray[46] = (float)ResTotalPowerSD.Value;		//wlanTotalPwrSD    
			// From here the results are fetched inline at the point of use rather than through the
			// locals declared above.
			m_ScalarResultsArray[47] = (float)DataDictionary.SafeGet<IAmplitudeParameter>("ResChannelPower").Value;	 	//wlanChannelPower
			m_ScalarResultsArray[48] = (float)DataDictionary.SafeGet<IFrequencyParameter>("ResOccupiedBw").Value;			//wlanOcc99Bw     
			m_ScalarResultsArray[49] = DataDictionary.SafeGet<IIntParameter>("ResPrbsSeed").Value;							// wlanPrbsSeed    
            m_ScalarResultsArray[50] = DataDictionary.SafeGet<IIntParameter>("ResCellId").Value;                            // wlanCellID     
            m_ScalarResultsArray[51] = DataDictionary.SafeGet<IIntParameter>("ResSegment").Value;                           // wlanSegment   
			// Slot 52 reads the same key as slot 44, but through IDoubleParameter rather than
			// IAmplitudeParameter.
			m_ScalarResultsArray[52] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResTotalPowerAvg").Value;
			// Slots 53 to 67 carry the nominal bandwidth and the flatness results, each value
			// followed by its limit line and the subcarrier index where it occurs.
			m_ScalarResultsArray[53] = (float)DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaNominalBW").Value;		//  nominal channel BW (MHz)					WimaxOfdmaNominalBW
			m_ScalarResultsArray[54] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBm").Value;		//	Max Absolute Flatness (dBm)
			m_ScalarResultsArray[55] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBc").Value;		//	Max Absolute Flatness (dBc)
			m_ScalarResultsArray[56] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMaxAbsFlatness_dBLimit").Value;	//	Flatness limit line							WimaxOfdmaFlatness
			m_ScalarResultsArray[57] = DataDictionary.SafeGet<IIntParameter>("ResMaxAbsFlatness_Index").Value;				// 	subcarrier index (#) of worst Flatness		MaxAbsFlatness_Index 
			m_ScalarResultsArray[58] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBm").Value;		//	Min Absolute Flatness (dBm)
			m_ScalarResultsArray[59] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBc").Value;		//	Min Absolute Flatness (dBc)
			m_ScalarResultsArray[60] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMinAbsFlatness_dBLimit").Value;	//	Flatness limit line							WimaxOfdmaFlatness
			m_ScalarResultsArray[61] = DataDictionary.SafeGet<IIntParameter>("ResMinAbsFlatness_Index").Value;				// 	subcarrier index (#) of worst Flatness		MinAbsFlatness_Index
			m_ScalarResultsArray[62] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dB").Value;		// 	Max Differential Flatness (dB)
			m_ScalarResultsArray[63] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMaxDiffFlatness_dBLimit").Value;	//	Differential Flatness limit line			WimaxOfdmaDiffFlatness
			m_ScalarResultsArray[64] = DataDictionary.SafeGet<IIntParameter>("ResMaxDiffFlatness_Index").Value;             //  subcarrier index (#) of worst Flatness      MaxDiffFlatness_Index
			m_ScalarResultsArray[65] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dB").Value;		// 	Min Differential Flatness (dB)
			m_ScalarResultsArray[66] = (float)DataDictionary.SafeGet<IDoubleParameter>("ResMinDiffFlatness_dBLimit").Value;	//	Differential Flatness limit line			WimaxOfdmaDiffFlatness
			m_ScalarResultsArray[67] = DataDictionary.SafeGet<IIntParameter>("ResMinDiffFlatness_Index").Value;             //  subcarrier index (#) of worst Flatness      MinDiffFlatness_Index
			// This value comes from the MAC measurement's variable table, not DataDictionary;
			// Convert.ToSingle turns a null value into 0 and throws if the stored object cannot
			// convert to a number.
			m_ScalarResultsArray[68] = Convert.ToSingle(m_OfdmaModAccMacMeas.Variables["SampleTimeSwDecimated"].Value);		// SampleTimeSwDecimated
			// Slots 69 to 80 hold preamble results in groups of average, max and standard
			// deviation, with the in-dB and linear RCE forms interleaved.
			m_ScalarResultsArray[69] = (float)ResPmblRceIndBAvg.Value;
			m_ScalarResultsArray[70] = (float)ResPmblRceAvg.Value;
			m_ScalarResultsArray[71] = (float)ResPmblRceIndBMax.Value;
			m_ScalarResultsArray[72] = (float)ResPmblRceMax.Value;
			m_ScalarResultsArray[73] = (float)ResPmblRceIndBSd.Value;
			m_ScalarResultsArray[74] = (float)ResPmblRceSd.Value;
			m_ScalarResultsArray[75] = (float)ResPmblPcinrR1Avg.Value;
			m_ScalarResultsArray[76] = (float)ResPmblPcinrR1Max.Value;
			m_ScalarResultsArray[77] = (float)ResPmblPcinrR1Sd.Value;
			m_ScalarResultsArray[78] = (float)ResPmblPcinrR3Avg.Value;
			m_ScalarResultsArray[79] = (float)ResPmblPcinrR3Max.Value;
			m_ScalarResultsArray[80] = (float)ResPmblPcinrR3Sd.Value;
			// Slots 81 to 89, 92, 95, 98, 101 and 104 receive the fixed value -999 instead of a
			// measured result, which holds the position of every slot after them.
			m_ScalarResultsArray[81] = -999;
			m_ScalarResultsArray[82] = -999;
			m_ScalarResultsArray[83] = -999;
			m_ScalarResultsArray[84] = -999;
			m_ScalarResultsArray[85] = -999;
			m_ScalarResultsArray[86] = -999;
			m_ScalarResultsArray[87] = -999;
			m_ScalarResultsArray[88] = -999;
			m_ScalarResultsArray[89] = -999;
			// Slots 90 to 104 come in groups of three: average, max, then -999 in the third place.
			m_ScalarResultsArray[90] = (float)ResIqTimingSkewAvg.Value;
			m_ScalarResultsArray[91] = (float)ResIqTimingSkewMax.Value;
			m_ScalarResultsArray[92] = -999;
			m_ScalarResultsArray[93] = (float)ResIqQuadErrAvg.Value;
			m_ScalarResultsArray[94] = (float)ResIqQuadErrMax.Value;
			m_ScalarResultsArray[95] = -999;
			m_ScalarResultsArray[96] = (float)ResIqGainImbAvg.Value;
			m_ScalarResultsArray[97] = (float)ResIqGainImbMax.Value;
			m_ScalarResultsArray[98] = -999;
			m_ScalarResultsArray[99] = (float)ResPmblBoostingAvg.Value;
			m_ScalarResultsArray[100] = (float)ResPmblBoostingMax.Value;
			m_ScalarResultsArray[101] = -999;
			m_ScalarResultsArray[102] = (float)ResPmblNumOfErrorsAvg.Value;
			m_ScalarResultsArray[103] = ResPmblNumOfErrorsMax.Value;
			m_ScalarResultsArray[104] = -999;

            // The filled array is wrapped in an SAListValue and assigned to the results vector at
            // index 1.
            m_ResultsVectors[1].Value = new SAListValue<float>(m_ScalarResultsArray);  //T-data
		}
		/// <summary>
		/// A single lock object per measurement instance; FireAutoDetection takes it for the whole
		/// restart-and-wait sequence.
		/// </summary>
		private readonly object m_AutoDetectLock = new object();

		/// <summary>
		/// fires auto detection of signal
		/// </summary>
        public void FireAutoDetection()
        {
            // Detection runs only when the application's current measurement has this same runtime
            // type and the data dictionary passes Utilities.IsBase; any other state falls through
            // to the error branch.
            if (ParentApplication.CurrentMeasurement.GetType() == this.GetType() &&
                Utilities.IsBase(this.DataDictionary))
            {
                // Every caller locks on the same m_AutoDetectLock object, so only one auto
                // detection sequence runs at a time. The flags are set before the restart so the
                // rerun sees both the updated map and active auto detection.
                lock (m_AutoDetectLock)
                {
                    m_MapUpdated = true;
                    m_AutoDetectActive = true;
                    // Handlers run synchronously on the calling thread while the lock is held,
                    // before the measurement resumes.
                    if (AutoDetectionFired != null)
                    {
                        this.AutoDetectionFired(this, EventArgs.Empty);
                    }
                    // Resume precedes the abort-and-restart, and the wait handle is reset before
                    // WaitMeasureDone is called. Because the caller stays inside the lock until
                    // WaitMeasureDone returns, a second call waits for this entire rerun to
                    // finish.
                    this.Resume();
                    SynchAbortAndRestart(true);
                    _waitMeasExit.Reset();
                    this.WaitMeasureDone();
                }
            }
            else
            {
                // In the refused case, the common resource manager is looked up and debug-asserted
                // before the error is posted.
                ISAResourceManagerFactory resMgrFactory =
                    InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                AssertUtil.DebugAssert("EVM", resMgrFactory != null);
                ISAResourceManager uiResMgr = resMgrFactory.GetResourceManager("common");
                AssertUtil.DebugAssert("EVM", uiResMgr != null);
                // The request is refused with the user-interface status for auto detection while
                // the measurement is not running, and no flags are changed.
                m_messageService.PostErrorMsg(
                    ScpiStatusNumber.UserInterface_cannot_autodetect_when_measurement_is_not_running, "");
            }
        }

		/// <summary>
		/// Stores internally stored bebop parameters.
		/// </summary>
		/// <param name="filePath">( In ) Path to store file to</param>
		public void StoreBebopParams(string filePath)
		{
			// Only an exact empty string is replaced by the default folder; a null path is not
			// equal to String.Empty and is passed on unchanged.
			if (filePath == String.Empty) 
			{
				filePath="C:\\temp";
			}

			// The store itself is done by the MAC measurement object, which owns the stored
			// parameters.
			m_OfdmaModAccMacMeas.StoreBebopParams(filePath);
		}

		/// <summary>
		/// Stores metrics from BeBop OfdmaModAcc.Run() routine  
		/// </summary>
		/// <param name="filePath">( In ) Path to store file to</param>
		public void StoreBebopOutputs(string filePath)
		{
			// Same empty-string default as StoreBebopParams; null passes through unchanged.
			if (filePath == String.Empty) 
			{
				filePath="C:\\temp";
			}

			// The MAC measurement object writes the outputs to the chosen folder.
			m_OfdmaModAccMacMeas.StoreBebopOutputs(filePath);
		}
		
		/// <summary>
		/// Stores input signal from BeBop OfdmaModAcc.Run() routine as ASCII  
		/// </summary>
		/// <param name="filePath">( In ) Path to store file to</param>
		public void StoreBebopInputsAscii(string filePath)
		{
			// Same empty-string default as the two store methods above; null passes through
			// unchanged.
			if (filePath == String.Empty) 
			{
				filePath="C:\\temp";
			}

			// The MAC measurement object writes the input signal to the chosen folder.
			m_OfdmaModAccMacMeas.StoreBebopInputsAscii(filePath);
		}

		/// <summary>
		/// Returns the zone that the map view shows and, as a side effect, recomputes that zone's
		/// allocations into the shared allocation fields. isBase selects downlink when true and
		/// uplink when false. A definition other than the three handled cases leaves the result
		/// null and computes nothing.
		/// </summary>
		private WiMaxOfdmaZone CalcMapParametersForView(bool isBase)
		{
			WiMaxOfdmaZone zone = null;
			WiMaxVsaOFDMADefinition measMode = GetVsaOfdmaDefinition();
			switch (measMode)
			{
				case WiMaxVsaOFDMADefinition.SingleBurstDsOfdma:
					// In single-burst mode the dedicated single-burst zone is used, and a null
					// zone is returned without computing allocations.
					if (isBase)
					{
						zone = m_SingleBurstDLZone;
						if (m_SingleBurstDLZone != null)
						{
							SubmitAllocations(m_SingleBurstDLZone, isBase);
						}
					}
					else
					{
						zone = m_SingleBurstULZone;
						if (m_SingleBurstULZone != null)
						{
							SubmitAllocations(m_SingleBurstULZone, isBase);
						}
					}
					break;
				case WiMaxVsaOFDMADefinition.DsOfdma:
				case WiMaxVsaOFDMADefinition.UsOfdma:
					// Only the first frame of the map is consulted in the frame-based modes.
					WiMaxOfdmaFrame map1 = m_OfdmaMap[0];
					IIntParameter intPrm = DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
					// SetupZoneNumber is 1-based: a value of 1 gives index 0, the first zone in
					// the frame's DLZ or ULZ collection.
					int zIndex = (int)intPrm.Value-1;
					if (isBase)
					{
						// Downlink and uplink zones are kept in separate collections, so the same
						// zone number selects a different zone depending on isBase.
						WiMaxOfdmaDownlinkZone downlinkZone = map1.DLZ[zIndex];
						zone = downlinkZone;
						if (downlinkZone != null)
						{
							SubmitAllocations(downlinkZone, isBase);
						}
					}
					else
					{
						WiMaxOfdmaUplinkZone uplinkZone = map1.ULZ[zIndex];
						zone = uplinkZone;
						if (uplinkZone != null)
						{
							SubmitAllocations(uplinkZone, isBase);
						}
					}
					break;
			}
			return zone;
		}

		/// <summary>
		/// Recomputes allocations for one zone, choosing the calculation by the zone's UseBands
		/// flag: true selects the AMC variant, false the plain one.
		/// </summary>
		private void SubmitAllocations(WiMaxOfdmaZone oZ, bool isBase)
		{
			if (oZ != null)
			{
				bool isAMC = oZ.UseBands;
				if (isAMC)
				{
					// Both variants receive the same shared fields: the pair count and collision
					// value by reference so the callee can reassign them, and the symbol,
					// subchannel and burst-number collections by value.
					CalcAllocationsAMC(isBase, oZ, ref m_pairCountAllV, m_symListAll, m_subchListAll, m_burstNumberAll, ref m_Collision);
				}
				else
				{
					CalcAllocations(isBase, oZ, ref m_pairCountAllV, m_symListAll, m_subchListAll, m_burstNumberAll, ref m_Collision);
				}
			}
		}
	}
}
