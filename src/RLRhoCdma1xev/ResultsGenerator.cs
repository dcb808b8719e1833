using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Agilent.Common;
using Agilent.Common.MemoryManager;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.BackusDsp;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
	public partial class ResultsGenerator
	{
		#region Members

		#region Member vraible definition and initialization related

		// Add member variable
		private BriroDor.MAC.ArrayManagerObserver m_arrManObserver;
		private RLRhoCdma1xevMac m_MacMeas;
		private BriroDor.InstInterfaces.IDataDictionary m_data;

		private Keysight.SA.Data.SAListParameter<double> m_ScalarResults1;					// Scalar Result
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRmsEvm;							// Error Vector Magnitude (%)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakPeakEvm;						// Peak Error Vector Magnitude (%)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRmsMagError;						// Magnitude Error (%)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRmsPhaseError;					// Phase Error (Deg)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset;				// IQ Origin Offset(Rel)
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError;				// Frequency Error (kHz)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho;								// Waveform Quality
		private Keysight.SA.Data.IDoubleParameter m_sresPeakPeakCde;						// Code Domain Error (Rel)
		private Keysight.SA.Data.IIntParameter m_sresPeakPeakCdeCodeIndexIq;                // Code Index/IQ
		private Keysight.SA.Data.IIntParameter m_sresAvgActiveChannels;						// Active Channels
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset;						// Time Offset (usec)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakMaxInactivePower;				// InActive Code Domain Power
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRRIPilotPower;					// Rev Rate Ind / Pilot Power (dB) - Average RRI/Pilot Power
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRRIPilotPower;					// Rev Rate Ind / Pilot Power (dB) - Peak RRI/Pilot Power
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRRIRelPower;						// RRI Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgDRCRelPower;						// DRC Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgACKRelPower;						// ACK Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgDataRelPower;					// DSC/Data Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgAuxPilotRelPower;				// Auxline Pilot Relative Power (dB)
		private Keysight.SA.Data.IIntParameter m_sresFirstSlotIndex;						// First Slot Index
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTotalPower;						// Total Power (dBm)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgDSCRelPower;						// DSC Relative Power (dB)

		private Keysight.SA.Data.SAListParameter<double> m_vresEvmTrace;					// Error Vector Magnitude Trace
		private Keysight.SA.Data.SAListParameter<double> m_vresMagErrTrace;					// Magnitude Error Trace
		private Keysight.SA.Data.SAListParameter<double> m_vresPhaseErrTrace;				// Phase Error Trace
		private Keysight.SA.Data.SAListParameter<double> m_vresIqTrace;						// IQ Origin Offset Trace
		private Keysight.SA.Data.SAListParameter<double> m_vresPassFailTrace;				// Pass Fail on Last Slot Trace
		private Keysight.SA.Data.SAListParameter<double> m_vresActiveChannel;				// MultiChannelEstimator ON -> Active Code Channel Power Summary

		private Keysight.SA.Data.SAListParameter<double> m_vresSingleSlotCdpVector;			// MultiChannelEstimator ON -> Single Slot Code Domain Power
		private Keysight.SA.Data.SAListParameter<double> m_vresSingleSlotSymbolWidth;		// MultiChannelEstimator ON -> Symbol Width
		private Keysight.SA.Data.SAListParameter<double> m_vresSingleSlotActiveStates;		// MultiChannelEstimator ON -> This variable is used to hold the active or inactive status of data calculated from m_IPolarVector, m_QPolarVector
		private Keysight.SA.Data.SAListParameter<double> m_vresSingleSlotSymbolRate;		// MultiChannelEstimator ON -> Symbol Rate

		private Keysight.SA.Data.SAListParameter<double> m_vresAvgMetrics;					// Average Metrics Trace
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPeakEvm;							// Average Peak Error Vector Magnitude (%)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPeakCde;							// Average Peak Code Domain Error (Rel)
		private Keysight.SA.Data.IIntParameter m_sresAvgPeakCdeCodeIndexIq;					// Average Peak Code Domain Code Index/IQ
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxInactivePower;				// Average Inactive Code Domain Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPilotPower;						// Average Pilot Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRRIPower;						// Average Rev Rate Ind Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgDRCPower;						// Average DRC Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgACKPower;						// Average ACK Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgDataPower;						// Average DSC/Data Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgAuxPilotPower;					// Average Auxline Pilot Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresAvgDSCPower;						// Average DSC Power (dB)

		private Keysight.SA.Data.SAListParameter<double> m_vresPeakMetrics;					// Peak Metrics Trace
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRmsEvm;							// Peak Error Vector Magnitude (%)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRmsMagError;					// Peak Magnitude Error (%)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRmsPhaseError;					// Peak Phase Error (Deg)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPeakIqOffset;			// Peak IQ Origin Offset (Rel)
		private Keysight.SA.Data.IFrequencyParameter m_sresPeakFrequencyError;				// Peak Frequency Error (Hz)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRho;							// Peak Waveform Quality
		private Keysight.SA.Data.IIntParameter m_sresPeakPeakCdeCodeLevel;					// Peak Code Domain Code Level
		private Keysight.SA.Data.IIntParameter m_sresPeakPeakCdeCodeIndex;					// Peak Code Domain Code Index
		private Keysight.SA.Data.IIntParameter m_sresPeakPeakCdeCodeIq;						// Peak Code Domain Code IQ
		private Keysight.SA.Data.IIntParameter m_sresPeakActiveChannels;					// Active Channels
		private Keysight.SA.Data.IDoubleParameter m_sresPeakTimeOffset;						// Time Offset (uSec)
		private Keysight.SA.Data.IIntParameter m_sresPeakMaxInactiveCodeLevel;				// Max Inactive Code Level
		private Keysight.SA.Data.IIntParameter m_sresPeakMaxInactiveCodeIndex;				// Max Inactive Code Index
		private Keysight.SA.Data.IIntParameter m_sresPeakMaxInactiveCodeIq;					// Max Inactive Code IQ
		private Keysight.SA.Data.IDoubleParameter m_sresPeakPilotPower;						// Peak Pilot Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRRIPower;						// Peak Rev Rate Ind Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakRRIRelPower;					// RRI Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakDRCPower;						// Peak DRC Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakDRCRelPower;					// DRC Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakACKPower;						// Peak ACK Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakACKRelPower;					// ACK Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakDataPower;						// Peak DSC/Data Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakDataRelPower;					// DSC/Data Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakAuxPilotPower;					// Peak Auxline Pilot Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakAuxPilotRelPower;				// Auxline Pilot Relative Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakTotalPower;						// Peak Total Power (dBm)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakDSCPower;						// Peak DSC Power (dB)
		private Keysight.SA.Data.IDoubleParameter m_sresPeakDSCRelPower;					// DSC Relative Power (dB)

		// To display last look measoffset results
		private Keysight.SA.Data.SAListParameter<double> m_vresMeasOffsetMetrics;			// MeasOffset Results for LastLook
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetRho;						// Waveform Quality
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetRmsEvm;					// Error Vector Magnitude (%)
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetPeakEvm;					// Peak Error Vector Magnitude (%)
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetMagError;					// Magnitude Error (%)
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetPhaseError;				// Phase Error (rad)
		private Keysight.SA.Data.IFrequencyParameter m_sresMeasOffsetFreqError;				// Frequency Error (Hz)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresMeasOffsetPeakCde;		// Code Domain Error (dB)
		private Keysight.SA.Data.IIntParameter m_sresMeasOffsetPeakCdeCodeLevel;       		// Peak Code Domain Level
		private Keysight.SA.Data.IIntParameter m_sresMeasOffsetPeakCdeCodeIndex;        	// Peak Code Domain Index
		private Keysight.SA.Data.IIntParameter m_sresMeasOffsetPeakCdeIqPart;				// Peak Code Domain IQ
		private Keysight.SA.Data.IIntParameter m_sresMeasOffsetPeakCdeCodeIndexIq;			// Code Index/IQ (Display purpose)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresMeasOffsetIqOffset;		// IQ Origin Offset(Rel)
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetTimeOffset;				// Time Offset (usec)
		private Keysight.SA.Data.IIntParameter m_sresMeasOffsetNumOfActiveChannels;			// Num of active channels
		private Keysight.SA.Data.IDoubleParameter m_sresMeasOffsetTotalPower;				// Total Power (dBm)
		// To display last look measoffset results

		private Keysight.SA.Data.IBooleanParameter m_averageState;							// Average On/Off
		private Keysight.SA.Data.IIntParameter m_averageCounter;							// Average Counter
		private Keysight.SA.Data.IEnumParameter m_PlSubType;								// Long or Short PN Adjust
		private Keysight.SA.Data.IEnumParameter m_AvgSlots;									// Avg Slots
		private Keysight.SA.Data.IIntParameter m_CapInterval;								// Capture Interval

		private Keysight.SA.Data.IFrequencyParameter m_ChipRate;							// Setting Frequency of BackusDsp
		private Keysight.SA.Data.IOnOffParameter m_MultiChannelEstimator;					// Multi Channel Estimator
		private Keysight.SA.Data.IDoubleParameter m_MeasOffset;                         	// Measurement Offset
		private Keysight.SA.Data.IDoubleParameter m_MeasOffsetLastLook;						// Meas Offset LastLook

		private Keysight.SA.Data.IDoubleParameter m_RMSEVMST01;								//Stream 0 & 1			Average RMS EVM (%)
		private Keysight.SA.Data.IDoubleParameter m_PeakEvmST01;							//Stream 0 & 1			Peak EVM (%)
		private Keysight.SA.Data.IDoubleParameter m_RhoST01;								//Stream 0 & 1			Waveform Quality (rho)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCDEST01;					//Stream 0 & 1			Peak Code Domain Error (dB)
		private Keysight.SA.Data.IFrequencyParameter m_FreqErrorST01;						//Stream 0 & 1			Frequency Error (Hz)
		private Keysight.SA.Data.ITimeParameter m_PilotOffsetST01;							//Stream 0 & 1			Pilot Offset (usec)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_InactiveCDPST01;				//Stream 0 & 1			Inactive Channel CDP (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_RRIPltPwrToleranceST01;		//Stream 0 & 1			RRI Actual Tolerance (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_ActiveCDPToleranceST01;		//Stream 0 & 1			Active Channel CDP Tolerance (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_DRCChanGainST01;				//Stream 0 & 1			DRC Actual Tolerance (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_ACKChanGainST01;				//Stream 0 & 1			ACK Actual Tolerance (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_DataChanGainST01;				//Stream 0 & 1			Data/DSC Actual Tolerance (dB)

		private Keysight.SA.Data.IDoubleParameter m_RMSEVMST23;								//Stream 2				Average RMS EVM (%)
		private Keysight.SA.Data.IDoubleParameter m_PeakEvmST23;							//Stream 2				Peak EVM (%)
		private Keysight.SA.Data.IDoubleParameter m_RhoST23;								//Stream 2				Waveform Quality (rho)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCDEST23;					//Stream 2				Peak Code Domain Error (dB)
		private Keysight.SA.Data.IFrequencyParameter m_FreqErrorST23;						//Stream 2				Frequency Error (Hz)
		private Keysight.SA.Data.ITimeParameter m_PilotOffsetST23;							//Stream 2				Pilot Offset (usec)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_InactiveCDPST23;				//Stream 2				Inactive Channel CDP (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_ActiveCDPToleranceST23;		//Stream 2				Active Channel CDP Tolerance (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_DRCChanGainST23;				//Stream 2				DRC Actual Channel Gain (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_RRIChanGainST23;				//Stream 2				RRI Actual Channel Gain (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_ACKChanGainST23;				//Stream 2				ACK Actual Channel Gain (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_DSCChanGainST23;				//Stream 2				DSC/ACK Actual Channel Gain (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_T2PTotalST23;				//Stream 2				T2P Total Power (dB)
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_AuxPilotGainST23;			//Stream 2				Auxiliary Pilot Actual Channel Gain (dB)

		private Keysight.SA.Data.IEnumParameter m_TriggerSource;							// Trigger Source
		private Keysight.SA.Data.IOnOffParameter m_IQCombined;                              // IQ Combined(Full I and Q)
		private Keysight.SA.Data.IEnumParameter m_CodeOrder;                                // Code Order(IQI, QIQ)
        private Keysight.SA.Data.IOnOffParameter m_IQCombinedLastLook;						// IQ Combined(Full I and Q)
		private Keysight.SA.Data.IEnumParameter m_CodeOrderLastLook;						// Code Order(IQI, QIQ)

		/// <summary>
		/// The active channel and modulation format lists are held as float, while the corrected
		/// list is int. Values crossing between them are converted.
		/// </summary>
		private float[] m_activeChannelListV;
		private float[] m_modFormatListV;
		private double[] m_CalcActiveChannelList;
		private int[] m_correctedActiveChannelListV;

		// COMMON
		private int[] m_activeStateData;
		private int[] m_activeCodeLevel;
		private int[] m_activeCodeIndex;
		private int[] m_activeCodeIQ;
		private int[] m_activeCodeModFormat;
		/// <summary>
		/// Counts start at zero. Real and imaginary counts are tracked separately from the total
		/// count.
		/// </summary>
		private int m_numActiveChannels = 0;
		private int m_numActiveChannelsReal = 0;
		private int m_numActiveChannelsImag = 0;
		/// <summary>
		/// Starts false, so data channel power is treated as not yet valid until it has been
		/// computed.
		/// </summary>
		private bool m_DataChannelPowerCalcValid = false;

		/// <summary>
		/// The data channel activity flags start inactive.
		/// </summary>
		private bool m_W4_2_I_active = false;
		private bool m_W4_2_Q_active = false;
		private bool m_W2_1_IQ_active = false;

		/// <summary>
		/// Segments are created empty and sized later by the array allocation handler.
		/// </summary>
		private ArraySegmentEx<float>	m_inactiveChipTrace				= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_iqTrace						= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_chipEvm						= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_chipMagError					= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_chipPhaseError				= new ArraySegmentEx<float>();

		// For SINGLE SLOT RESULT 
		private double m_slotAvgRmsEvm;
		private double m_slotPeakRmsEvm;
		private double m_slotAvgPeakEvm;
		private double m_slotPeakPeakEvm;
		private double m_slotAvgRmsMagError;
		private double m_slotPeakRmsMagError;
		private double m_slotAvgRmsPhaseError;
		private double m_slotPeakRmsPhaseError;
		private double m_slotAvgIqOffset;
		private double m_slotPeakIqOffset;
		private double m_slotAvgFrequencyError;
		private double m_slotPeakFrequencyError;
		private double m_slotAvgRho;
		private double m_slotPeakRho;
		private double m_slotAvgPeakCde;
		private double m_slotPeakPeakCde;
		private int    m_slotPeakPeakCdeCodeLevel;
		private int    m_slotPeakPeakCdeCodeIndex;
		private int    m_slotPeakPeakCdeCodeIq;
		/// <summary>
		/// The slot channel counts start at zero, so peak comparisons begin from zero.
		/// </summary>
		private int    m_slotAvgNumActiveChannels = 0;
		private int    m_slotPeakNumActiveChannels = 0;
		private double m_slotAvgTimeOffset;						// when MultiChannelEstimator is ON, slotAvgTimeOffset sum up and save, however if it is OFF, it is calculted every slot
		private double m_slotPeakTimeOffset;					// when MultiChannelEstimator is ON, slotPeakTimeOffset compared with before peak value, however if it is OFF, it is calculted every slot

		private ArraySegmentEx<float>	m_unnormalizedCDPV				= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_unnormalizedCDEV				= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_normalizedCDPV				= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_normalizedCDEV				= new ArraySegmentEx<float>();

		private double m_slotPeakMaxInactiveChanPower;
		private int    m_slotPeakMaxInactiveChanCodeLevel;
		private int    m_slotPeakMaxInactiveChanCodeIndex;
		private int    m_slotPeakMaxInactiveChanCodeIq;
		private double m_slotPeakTotalPower;

		private ArraySegmentEx<float>	m_iqTraceInterpolatedPartial	= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_iPartialTrace					= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_qPartialTrace					= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_iqTraceInterpolatedFull		= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_iFullTrace					= new ArraySegmentEx<float>();
		private ArraySegmentEx<float>	m_qFullTrace					= new ArraySegmentEx<float>();

		// For Display only
		// Average
		private double m_avgRmsEvm;
		private double m_peakRmsEvm;
		private double m_avgPeakEvm;
		private double m_peakPeakEvm;
		private double m_avgRmsMagError;
		private double m_peakRmsMagError;
		private double m_avgRmsPhaseError;
		private double m_peakRmsPhaseError;
		private double m_avgIqOffset;
		private double m_peakIqOffset;
		private double m_avgFrequencyError;
		private double m_peakFrequencyError;
		private double m_avgRho;
		private double m_peakRho;
		private double m_avgPeakCde;
		private double m_peakPeakCde;
		/// <summary>
		/// Code level, index and IQ start at zero until a peak is found.
		/// </summary>
		private int    m_peakPeakCdeCodeLevel = 0;
		private int    m_peakPeakCdeCodeIndex = 0;
		private int    m_peakPeakCdeCodeIq = 0;
		private int    m_avgNumActiveChannels = 0;
		private int    m_peakNumActiveChannels = 0;
		private double m_avgTimeOffset;
		private double m_peakTimeOffset;
		private double m_peakMaxInactiveChanPower;
		private int    m_peakMaxInactiveChanCodeLevel = 0;
		private int    m_peakMaxInactiveChanCodeIndex = 0;
		private int    m_peakMaxInactiveChanCodeIq = 0;

		private double m_peakPilotPower;
		/// <summary>
		/// Ratios are kept as separate numerator and denominator sums in linear units. Each
		/// relative power is formed as nume / deno only when needed. A zero denominator, for
		/// example when no slot has been accumulated, has to be kept out of the division.
		/// </summary>
		private double m_numeRRIPilotRatioLinear;
		private double m_denoRRIPilotRatioLinear;
		private double m_peakRRIPilotRatioLinear;
		/// <summary>
		/// Pilot relative power follows the same nume / deno pattern.
		/// </summary>
		private double m_numePilotRelPowerLinear;
		private double m_denoPilotRelPowerLinear;
		private double m_numeRRIRelPowerLinear;
		private double m_denoRRIRelPowerLinear;
		private double m_numeDRCRelPowerLinear;
		private double m_denoDRCRelPowerLinear;
		private double m_numeACKRelPowerLinear;
		private double m_denoACKRelPowerLinear;
		private double m_numeDSCRelPowerLinear;
		private double m_denoDSCRelPowerLinear;
		private double m_numeDataRelPowerLinear;
		private double m_denoDataRelPowerLinear;
		private double m_numeAuxPilotRelPowerLinear;
		private double m_denoAuxPilotRelPowerLinear;
		private double m_numeRRIPilotRelPowerLinear;
		private double m_denoRRIPilotRelPowerLinear;
		private double m_peakRRIPower;
		private double m_peakRRIRelativePower;
		private double m_peakDRCPower;
		private double m_peakDRCRelativePower;
		private double m_peakACKPower;
		private double m_peakACKRelativePower;
		private double m_peakDataPower;
		private double m_peakDataRelativePower;
		private double m_peakAuxPilotPower;
		private double m_peakAuxPilotRelativePower;
		private double m_peakDSCPower;
		private double m_peakDSCRelativePower;

		/// <summary>
		/// The linear value and its log (dB) counterpart are stored side by side. The log form
		/// cannot be taken from a zero or negative linear value.
		/// </summary>
		private double m_avgRRIPilotRatioLinear;
		private double m_avgRRIPilotRatioLog;

		/// <summary>
		/// An absolute power in V^2, accumulated in linear units, which are the units that add
		/// across slots.
		/// </summary>
		private double m_avgPilotAbsPowerInVSqr;
		private double m_avgPilotRelPowerLinear;
		private double m_peakPilotRelPowerLinear;
		private double m_avgPilotRelPowerLog;
		private double m_peakPilotRelPowerLog;

		private double m_avgRRIPilotRelPowerLinear;
		private double m_peakRRIPilotRelPowerLinear;
		private double m_avgRRIPilotRelPowerLog;
		private double m_peakRRIPilotRelPowerLog;

		private double m_avgRRIAbsPowerInVSqr;
		private double m_avgRRIRelPowerLinear;
		private double m_peakRRIRelPowerLinear;
		private double m_avgRRIRelPowerLog;
		private double m_peakRRIRelPowerLog;
		private double m_peakRRIPowerLog;

		private double m_avgDRCRelPowerLinear;
		private double m_peakDRCRelPowerLinear;
		private double m_avgDRCRelPowerLog;
		private double m_peakDRCRelPowerLog;
		private double m_peakDRCPowerLog;

		private double m_avgACKRelPowerLinear;
		private double m_peakACKRelPowerLinear;
		private double m_avgACKRelPowerLog;
		private double m_peakACKRelPowerLog;
		private double m_peakACKPowerLog;

		private double m_avgDSCRelPowerLinear;
		private double m_peakDSCRelPowerLinear;
		private double m_avgDSCRelPowerLog;
		private double m_peakDSCRelPowerLog;
		private double m_peakDSCPowerLog;

		private double m_avgDataRelPowerLinear;
		private double m_peakDataRelPowerLinear;
		private double m_avgDataRelPowerLog;
		private double m_peakDataRelPowerLog;
		private double m_peakDataPowerLog;

		private double m_avgAuxPilotRelPowerLinear;
		private double m_peakAuxPilotRelPowerLinear;
		private double m_avgAuxPilotRelPowerLog;
		private double m_peakAuxPilotRelPowerLog;
		private double m_peakAuxPilotPowerLog;

		/// <summary>
		/// Total power is held both in V^2 (linear) and in dBm. Only the linear form can be summed
		/// meaningfully across slots.
		/// </summary>
		private double m_avgTotalAbsPowerInVSqr;
		private double m_avgTotalAbsPowerInDBm;
		private double m_peakTotalAbsPowerInDBm;
		private double m_peakTotalAbsPowerInVSqr;

		// COMMON
		private double m_slotAccTotalPowerInVSqr;
		private double m_slotAccPilotPowerInVSqr;
		private double m_slotAccRRIPowerInVSqr;
		/// <summary>
		/// Unnormalized pilot and RRI power are accumulated apart from the normalized sums above.
		/// </summary>
		private double m_slotAccUnnormalizedPilotPowerInVSqr;
		private double m_slotAccUnnormalizedRRIPowerInVSqr;
		private double m_slotAccRRIPilotPowerInVSqr;
		private double m_slotAccDRCPowerInVSqr;
		private double m_slotAccACKPowerInVSqr;
		private double m_slotAccDSCPowerInVSqr;
		private double m_slotAccDataPowerInVSqr;
		private double m_slotAccAuxPilotPowerInVSqr;
		private double m_slotAccTotalPowerInVSqrForPilot;
		private double m_slotAccTotalPowerInVSqrForRRI;
		private double m_slotAccTotalPowerInVSqrForRRIPilot;
		private double m_slotAccTotalPowerInVSqrForDRC;
		private double m_slotAccTotalPowerInVSqrForACK;
		private double m_slotAccTotalPowerInVSqrForDSC;
		private double m_slotAccTotalPowerInVSqrForData;
		private double m_slotAccTotalPowerInVSqrForAuxPilot;

		/// <summary>
		/// The sync error, abort and post-process pass flags all start false for a new generator.
		/// </summary>
		private bool m_isSyncError				 = false;
		private bool m_isAborted				 = false;
		private bool m_isPassOnPostProcess		 = false;
		/// <summary>
		/// Fixed length of 13 slots, one per pass/fail item of the full result set. Indexing past
		/// 12 throws.
		/// </summary>
		private double[] m_passFailV			 = new double[13];
		/// <summary>
		/// Fixed length of 6 slots, used for the measurement-offset (last look) pass/fail set. It
		/// is separate from m_passFailV, so the two sets never overwrite each other.
		/// </summary>
		private double[] m_passFailMeasOffsetV	 = new double[6];

		/// <summary>
		/// Starts null. It must be assigned before it is used.
		/// </summary>
		private Keysight.SA.Data.IStringParameter m_sresDataInfoStr = null;					// CCL -> Data Information
		/// <summary>
		/// Starts empty rather than null, so string operations on it do not need a null check.
		/// </summary>
		private string m_pDataInfoStr = string.Empty;
		
		private Keysight.SA.Data.SAListParameter<double> m_vresActiveChannelDisp;

		// Last look Variable
		private Keysight.SA.Data.IBooleanParameter m_PassFail;								// Pass Fail on Last Slot
		private Keysight.SA.Data.SAListParameter<double> m_vresPassFailTraceMeasOffset;		// Pass Fail on Last Slot Trace(Measoffset)

		/// <summary>
		/// The polar vectors start null and must be assigned before they are read.
		/// </summary>
		private SAListParameter<double> m_IPolarVector = null;
		private SAListParameter<double> m_QPolarVector = null;
		private SAListParameter<double> m_IFullPolarVector = null;
		private SAListParameter<double> m_QFullPolarVector = null;

		private ArraySegmentEx<float>	m_channelAnalysisDespreadSymbolPowerV	= new ArraySegmentEx<float>();
        
        private Keysight.SA.Data.IIntParameter m_ChipOffset;								// Chip offset for Data
        private Keysight.SA.Data.IIntParameter m_IqChips;									// I/Q offset for Data
		private Keysight.SA.Data.IOnOffParameter m_Interpolation;							// Interpolation for Data
		private Keysight.SA.Data.IOnOffParameter m_FortyfiveDegRot;							// 45 Deg Rotation for Data
		private Keysight.SA.Data.IOnOffParameter m_FullVector;								// Full Vector for Expansion
		/// <summary>
		/// The alpha coefficient used by interpolation.
		/// </summary>
		private Keysight.SA.Data.IDoubleParameter m_Alpha;									// Aplha for Interpolation

		/// <summary>
		/// These are double-precision counterparts of the float chip and trace segments declared
		/// above.
		/// </summary>
		private ArraySegmentEx<double> m_chipEvm_Copy			= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_chipMagError_Copy		= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_chipPhaseError_Copy	= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_iqTrace_Copy			= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_iPartialTrace_Copy		= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_qPartialTrace_Copy		= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_iFullTrace_Copy		= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_qFullTrace_Copy		= new ArraySegmentEx<double>();

		/// <summary>
		/// Holds numOfImpulseData coefficients for sinc interpolation and is set once in the
		/// constructor.
		/// </summary>
		private readonly double[] m_ImpulseResponse;											// Impulse Response for Sinc

		#region ResultsGenerator correction channel list                                        // For Channel Listing Display Modification
		/// <summary>
		/// The SCPI and display channel lists are kept apart, each with its own copy, so one can
		/// change without altering the other.
		/// </summary>
		private ArraySegmentEx<double> m_ActiveChannelListSCPI				= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_ActiveChannelListDISP				= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_ActiveChannelListSCPI_Copy			= new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_ActiveChannelListDISP_Copy			= new ArraySegmentEx<double>();
		#endregion ResultsGenerator correction channel list

		#region Constant

		/// <summary>
		/// Chips per second. Dividing a chip count by this gives seconds, e.g. 64 chips / 1228800 =
		/// 52.08 usec.
		/// </summary>
		public const int SYSTEM_CHIP_RATE = 1228800;					// System chip rate of clock

		/// <summary>
		/// These three values 0, 1 and 2 are the same numbers used by the *_CHANNEL_AXIS constants
		/// below.
		/// </summary>
		private const int BEBOP_I = 0;								// This is used when selecting sign of Q for channel divergence setting.
		private const int BEBOP_Q = 1;								//     BEBOP_Q has value 1, it means Q has +1, it means that sign of Q is not changed.
		private const int BEBOP_IQ = 2;								//     BEBOP_Q has value 0, it means Q has -1, it means that sign of Q is changed to negative value.

		/// <summary>
		/// Activation states use 0 for inactive and 1 for active. Any other value matches neither
		/// constant.
		/// </summary>
		private const int CODE_CHANNEL_INACTIVE = 0;					// If variable(channel activation) has 0 Value, it means inactive.
		private const int CODE_CHANNEL_ACTIVE = 1;					// If variable(channel activation) has 1 Value, it means active.

		/// <summary>
		/// Multiplying a usec value by 1.0e-6 gives seconds, e.g. 26667 usec * 1.0e-6 = 0.026667 s.
		/// </summary>
		public const double RATIO_USEC_TO_SEC = 1.0e-6;				// ratio sec unit to usec unit ( sec = usec / RATIO_USEC_TO_SEC )
		/// <summary>
		/// Together with SYSTEM_CHIP_RATE this gives the frame duration: 32768 / 1228800 = 0.02667
		/// s, about 26.67 ms per frame.
		/// </summary>
		public const int NUM_OF_CHIPS_PER_FRAME = 32768;				// There are 32768 chips per frame.( Spec : 3gpp2 - C. S. 0002-E Version 2.0 Figure 3.1.3.13-3.

		/// <summary>
		/// This is the reciprocal of RATIO_USEC_TO_SEC: seconds * 1000000.0 gives usec, e.g.
		/// 0.0000521 s becomes 52.1 usec.
		/// </summary>
		public const double SEC_TO_USEC_RATE = 1000000.0;			// SEC to USEC Rate 10^6

		#region Constant : ActiveChannel

		// ScpiID : ACP - Active Channel Power
		// Ref : Spec - 3GPP 2 C.S0011-B Version 2.0 Table 3.1.3.8.8-1.

		/// COMMON	/// 
		// RRI(=pilot)
		private const int RRI_PILOT_CHANNEL_LEVEL = 4;				// RRI Pilot : Level
		private const int RRI_PILOT_CHANNEL_INDEX = 0;				// RRI Pilot : Index
		private const int RRI_PILOT_CHANNEL_AXIS = 0;			// RRI Pilot : Axis => OnCorner

		// PILOT
		private const int PILOT_CHANNEL_LEVEL = 4;
		private const int PILOT_CHANNEL_INDEX = 0;
		private const int PILOT_CHANNEL_AXIS = 0; 

		// DRC
		private const int DRC_CHANNEL_LEVEL = 4;
		private const int DRC_CHANNEL_INDEX = 8;
		private const int DRC_CHANNEL_AXIS = 1;

		// ACK
		private const int ACK_CHANNEL_LEVEL = 3;
		private const int ACK_CHANNEL_INDEX = 4;
		private const int ACK_CHANNEL_AXIS = 0;

		// ST01
		// RRI
		private const int RRI_CHANNEL_LEVEL = 4;
		private const int RRI_CHANNEL_INDEX = 4;
		private const int RRI_CHANNEL_AXIS = 0;

		// DSC(=ACK)
		private const int ACK_DSC_CHANNEL_LEVEL = 5;
		private const int ACK_DSC_CHANNEL_INDEX = 12;
		private const int ACK_DSC_CHANNEL_AXIS = 0;

		// AuxPilot
		private const int AUX_PILOT_CHANNEL_LEVEL = 5;
		private const int AUX_PILOT_CHANNEL_INDEX = 28;
		private const int AUX_PILOT_CHANNEL_AXIS = 0;

		// Data
		private const int DATA_W4_2_CHANNEL_LEVEL = 2;
		private const int DATA_W4_2_CHANNEL_INDEX = 2;
		/// <summary>
		/// For the W4_2 data channel, streams 0 and 1 use axis 1, while stream 2 uses axis 2
		/// (DATA_W4_2_CHANNEL_AXIS_ST2). The axis therefore depends on the stream type.
		/// </summary>
		private const int DATA_W4_2_CHANNEL_AXIS_ST0_1 = 1;			/// View I partial	
		private const int DATA_W4_2_CHANNEL_AXIS_ST2 = 2;			/// View I partial

		private const int DATA_W2_1_CHANNEL_LEVEL = 1;
		private const int DATA_W2_1_CHANNEL_INDEX = 1;
		/// <summary>
		/// W2_1 data uses axis 2, the same value as BEBOP_IQ.
		/// </summary>
		private const int DATA_W2_1_CHANNEL_AXIS = 2;
		#endregion Constant : ActiveChannel

		/// SINGLE SLOT RESULT ///
		private const int HALF_SLOT_SYMBOL_W16 = 64;				// Number of symbol in half slot of walsh symbol.
		/// <summary>
		/// A pilot offset of 16 symbols is a quarter of HALF_SLOT_SYMBOL_W16 (16 of 64).
		/// </summary>
		private const int PILOT_OFFSET_SYMBOL = 16;					// Pilot offset symbol number.
		#endregion Constant

		#region Constant for Sinc and others
		/// <summary>
		/// The number of filter taps on one side of the centre tap.
		/// </summary>
		private const int numOfSingleSideImpulseData = 48;
		/// <summary>
		/// 97 taps is one centre tap plus 48 on each side (48 * 2 + 1), so the response is
		/// symmetric about its middle element. Keep this equal to numOfSingleSideImpulseData * 2 +
		/// 1 if either changes.
		/// </summary>
		private const int numOfImpulseData = 97 /*numOfSingleSideImpulseData * 2 + 1*/;
		#endregion Constant for Sinc ...

		#endregion Member vraible definition and initialization related

		#endregion Members

		/// <summary>
		/// Raised to ask listeners to rescale the Y axis. It is null when there are no subscribers.
		/// </summary>
		public event System.EventHandler YAutoScalingRequested;

		#region ResultsGenerator
		#region Methods

		#region public : constructor
		/// <summary>
		/// Stores the measurement and data dictionary first, then hooks array allocation,
		/// initializes the members and finally builds the interpolation filter.
		/// </summary>
		public ResultsGenerator( RLRhoCdma1xevMac macMeas, BriroDor.InstInterfaces.IDataDictionary data )
		{
			m_MacMeas = macMeas;
			m_data = data;

			m_arrManObserver = new ArrayManagerObserver();
			// The allocation handler is attached before Initialize runs, so the observer already
			// has its subscriber when initialization starts.
			m_arrManObserver.AllocateArraySegments += new EventHandler( OnAllocateArraySegments );

			Initialize();

			// The impulse response is built last, after Initialize. Being readonly, it can only be
			// assigned here in the constructor and is fixed for the life of this generator.
			m_ImpulseResponse = GetImpulseResponse();
		}
		#endregion public : constructor

		#endregion Methods
		#endregion ResultsGenerator
	}
}
