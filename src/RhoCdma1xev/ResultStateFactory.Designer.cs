using System;

using Agilent.TMFramework;
using BriroDor.MacUtilities;
using BriroDor.Common;
using Keysight.SA.Data;
using System.Collections;



namespace BriroDor.Measurements.RhoCdma1xev {
	[System.ComponentModel.DesignerCategory("")]
	public partial class ResultStateFactory : BriroDor.Application.StateFactoryBase {

		#region Member Fields

		private Hashtable m_Platform;
		private IDoubleParameter m_sresEvmRms;
		private IDoubleParameter m_sresEvmPeak;
		private IDoubleParameter m_sresMagError;
		private IDoubleParameter m_sresPhaseError;
		private IRelativeAmplitudeParameter m_sresIqOffset;
		private IFrequencyParameter m_sresFrequencyError;
		private IDoubleParameter m_sresRho;
		private IIntParameter m_sresActiveChannels;
		private IIntParameter m_sresActiveChannelsPilot;
		private IIntParameter m_sresActiveChannelsMac;
		private IIntParameter m_sresActiveChannelsData;
		private IIntParameter m_sresPreambleLength;
		private IIntParameter m_sresPreambleMacIndex;
		private IDoubleParameter m_sresMaxMacInactivePower;
		private IDoubleParameter m_sresMaxDataActivePower;
		private IIntParameter m_sresFirstSlotNum;
		private IIntParameter m_sresActiveChannelsPilotBurst;
		private IIntParameter m_sresActiveChannelsMacBurst;
		private IIntParameter m_sresActiveChannelsDataBurst;
		private IIntParameter m_sresPreambleLengthBurst;
		private IIntParameter m_sresPreambleMacIndexBurst;
		private IDoubleParameter m_sresPeakCde;
		private IIntParameter m_sresPeakCdeCodeLevel;
		private IIntParameter m_sresPeakCdeCodeIndex;
		private IDoubleParameter m_sresPeakActiveCde;
		private IIntParameter m_sresPeakActiveCdeCodeLevel;
		private IIntParameter m_sresPeakActiveCdeCodeIndex;
		private Keysight.SA.Data.IDoubleParameter m_sresEvmRmsAll1;
		private Keysight.SA.Data.IDoubleParameter m_sresEvmPeakAll1;
		private Keysight.SA.Data.IDoubleParameter m_sresMagErrorAll1;
		private Keysight.SA.Data.IDoubleParameter m_sresPhaseErrorAll1;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresIqOffsetAll1;
		private Keysight.SA.Data.IFrequencyParameter m_sresFrequencyErrorAll1;
		private Keysight.SA.Data.IDoubleParameter m_sresRhoAll1;
		private Keysight.SA.Data.IDoubleParameter m_sresEvmRmsAll2;
		private Keysight.SA.Data.IDoubleParameter m_sresEvmPeakAll2;
		private Keysight.SA.Data.IDoubleParameter m_sresMagErrorAll2;
		private Keysight.SA.Data.IDoubleParameter m_sresPhaseErrorAll2;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresIqOffsetAll2;
		private Keysight.SA.Data.IFrequencyParameter m_sresFrequencyErrorAll2;
		private Keysight.SA.Data.IDoubleParameter m_sresRhoAll2;
		private IDoubleParameter m_sresMinDataActivePower;
		private IIntParameter m_sresMaxMacInactiveLevel;
		private IIntParameter m_sresMaxMacInactiveIndex;
		private IIntParameter m_sresMaxMacInactiveAxis;
		private IIntParameter m_sresMaxDataActiveLevel;
		private IIntParameter m_sresMaxDataActiveIndex;
		private IIntParameter m_sresMaxDataActiveAxis;
		private IIntParameter m_sresMinDataActiveLevel;
		private IIntParameter m_sresMinDataActiveIndex;
		private IIntParameter m_sresMinDataActiveAxis;
		private IDoubleParameter m_sresMeanPower;
		SAListParameterArray<double> m_Results;
#endregion

		#region  Parameters for Offline Code

		private Keysight.SA.Data.IDoubleParameter m_sresTimeOffset;

		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_pilot;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_pilot;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPkCDE_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeIndex_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeLevel_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeAxis_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChTimingOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChPhaseOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_MAC;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_MAC;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPkCDE_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeIndex_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeLevel_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeAxis_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChTimingOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChPhaseOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_data;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_data;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPkCDE_data;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeIndex_data;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeLevel_data;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeAxis_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChTimingOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChPhaseOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_preamble;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_preamble;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPkCDE_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeIndex_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeLevel_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeAxis_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChTimingOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChPhaseOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_all1;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_all1;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_all2;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_all2;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxMacInactivePower;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMaxMacInactiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMaxMacInactiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMaxMacInactiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxDataActivePower;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMaxDataActiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMaxDataActiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMaxDataActiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMinDataActivePower;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMinDataActiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMinDataActiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresAvgMinDataActiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_pilot;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_pilot;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPkCDE_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeIndex_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeLevel_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeAxis_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChTimingOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChPhaseOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_MAC;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_MAC;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPkCDE_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeIndex_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeLevel_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeAxis_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChTimingOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChPhaseOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_data;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_data;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPkCDE_data;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeIndex_data;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeLevel_data;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeAxis_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChTimingOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChPhaseOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_preamble;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_preamble;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPkCDE_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeIndex_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeLevel_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeAxis_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChTimingOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChPhaseOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_all1;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_all1;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_all2;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_all2;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxMacInactivePower;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMaxMacInactiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMaxMacInactiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMaxMacInactiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxDataActivePower;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMaxDataActiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMaxDataActiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMaxDataActiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMinDataActivePower;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMinDataActiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMinDataActiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldMinDataActiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_pilot;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_pilot;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_pilot;
		private Keysight.SA.Data.IIntParameter m_sresSlotNumActiveCh_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPkCDE_pilot;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeIndex_pilot;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeLevel_pilot;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeAxis_pilot;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_MAC;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_MAC;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_MAC;
		private Keysight.SA.Data.IIntParameter m_sresSlotNumActiveCh_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPkCDE_MAC;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeIndex_MAC;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeLevel_MAC;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeAxis_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxChTimingOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxChPhaseOffset_MAC;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_data;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_data;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_data;
		private Keysight.SA.Data.IIntParameter m_sresSlotNumActiveCh_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPkCDE_data;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeIndex_data;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeLevel_data;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeAxis_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxChTimingOffset_data;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxChPhaseOffset_data;
        private Keysight.SA.Data.IIntParameter m_sresSlotModScheme_data;
        private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_preamble;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_preamble;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPkCDE_preamble;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeIndex_preamble;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeLevel_preamble;
		private Keysight.SA.Data.IIntParameter m_sresSlotPkCDECodeAxis_preamble;
		private Keysight.SA.Data.IIntParameter m_sresSlotPreambleLength;
		private Keysight.SA.Data.IIntParameter m_sresSlotPreambleIndex;
        private Keysight.SA.Data.IIntParameter m_sresSlotNumActiveCh_preamble;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_all1;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_all1;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_all1;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_all2;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_all2;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_all2;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxMacInactivePower;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMaxMacInactiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMaxMacInactiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMaxMacInactiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxDataActivePower;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMaxDataActiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMaxDataActiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMaxDataActiveAxis;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMinDataActivePower;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMinDataActiveLevel;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMinDataActiveIndex;
		private Keysight.SA.Data.IIntParameter    m_sresSlotMinDataActiveAxis;
		private Keysight.SA.Data.IIntParameter    m_sresLatestNumActiveCh_pilot;
		private Keysight.SA.Data.IIntParameter    m_sresLatestNumActiveCh_MAC;
		private Keysight.SA.Data.IIntParameter    m_sresLatestNumActiveCh_data;
		private Keysight.SA.Data.IIntParameter    m_sresLatestNumActiveCh_preamble;
		private Keysight.SA.Data.IIntParameter    m_sresLatestPreambleLen;
		private Keysight.SA.Data.IIntParameter    m_sresLatestPreambleMacIndex;
		#endregion

		#region Parameters for Displayable Results
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmRms_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgEvmPeak_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMagError_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPhaseError_disp;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresAvgIqOffset_disp;
		private Keysight.SA.Data.IFrequencyParameter m_sresAvgFrequencyError_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgRho_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgTimeOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgPkCDE_disp;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeIndex_disp;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeLevel_disp;
		private Keysight.SA.Data.IIntParameter    m_sresAvgPkCDECodeAxis_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChTimingOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresAvgMaxChPhaseOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmRms_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldEvmPeak_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMagError_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPhaseError_disp;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresPkHoldIqOffset_disp;
		private Keysight.SA.Data.IFrequencyParameter m_sresPkHoldFrequencyError_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldRho_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldTimeOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldPkCDE_disp;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeIndex_disp;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeLevel_disp;
		private Keysight.SA.Data.IIntParameter    m_sresPkHoldPkCDECodeAxis_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChTimingOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresPkHoldMaxChPhaseOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmRms_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotEvmPeak_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMagError_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPhaseError_disp;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_sresSlotIqOffset_disp;
		private Keysight.SA.Data.IFrequencyParameter m_sresSlotFrequencyError_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotRho_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTimeOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotPkCDE_disp;
		private Keysight.SA.Data.IIntParameter    m_sresSlotPkCDECodeIndex_disp;
		private Keysight.SA.Data.IIntParameter    m_sresSlotPkCDECodeLevel_disp;
		private Keysight.SA.Data.IIntParameter    m_sresSlotPkCDECodeAxis_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxChTimingOffset_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotMaxChPhaseOffset_disp;
		private Keysight.SA.Data.IBooleanParameter m_sresSlotActiveState;
		private Keysight.SA.Data.IIntParameter    m_sresSlotActChNum_disp;
		private Keysight.SA.Data.IDoubleParameter m_sresSlotTotalPower;
		#endregion

		SAListParameter<double> m_vresIqTrace;
		SAListParameter<double> m_vresScalarResults;
		SAListParameter<double> m_vresEvmTraceBurst;
		SAListParameter<double> m_vresMagErrTraceBurst;
		SAListParameter<double> m_vresPhaseErrTraceBurst;
		SAListParameter<double> m_vresDecPntsTraceBurst;

		SAListParameter<double> m_vresEvm_all1;
		SAListParameter<double> m_vresMagErr_all1;
		SAListParameter<double> m_vresPhaseErr_all1;
		SAListParameter<double> m_vresMeasIQ_all1;
		
		SAListParameter<double> m_vresEvm_all2;
		SAListParameter<double> m_vresMagErr_all2;
		SAListParameter<double> m_vresPhaseErr_all2;
		SAListParameter<double> m_vresMeasIQ_all2;

		SAListParameter<double> m_vresDescrambledIqTrace;
		SAListParameter<double> m_vresPassFailTrace;
		
		#region Member Fields
		/// <summary>
		/// Arrays for Code Domain results for PILOT channels.
		/// </summary>
		SAListParameter<double> m_vresEvm_pilot;
		SAListParameter<double> m_vresMagErr_pilot;
		SAListParameter<double> m_vresPhaseErr_pilot;
		SAListParameter<double> m_vresMeasIQ_pilot;
		SAListParameter<double> m_vresSlotCDP_pilot;
		SAListParameter<double> m_vresActCh_pilot;

		/// <summary>
		/// Arrays for Code Domain results for MAC channels.
		/// </summary>
		SAListParameter<double> m_vresEvm_MAC;
		SAListParameter<double> m_vresMagErr_MAC;
		SAListParameter<double> m_vresPhaseErr_MAC;
		SAListParameter<double> m_vresMeasIQ_MAC;
		SAListParameter<double> m_vresSlotCDP_MAC;
		SAListParameter<double> m_vresActCh_MAC;

		/// <summary>
		/// Arrays for Code Domain results for DATA channels.
		/// </summary>
		SAListParameter<double> m_vresEvm_data;
		SAListParameter<double> m_vresMagErr_data;
		SAListParameter<double> m_vresPhaseErr_data;
		SAListParameter<double> m_vresMeasIQ_data;
		SAListParameter<double> m_vresSlotCDP_data;
		SAListParameter<double> m_vresActCh_data;

		/// <summary>
		/// Arrays for Code Domain results for PREAMBLE channels.
		/// </summary>
		SAListParameter<double> m_vresEvm_preamble;
		SAListParameter<double> m_vresMagErr_preamble;
		SAListParameter<double> m_vresPhaseErr_preamble;
		SAListParameter<double> m_vresMeasIQ_preamble;
		SAListParameter<double> m_vresSlotCDP_preamble;
		SAListParameter<double> m_vresActCh_preamble;

		SAListParameter<double> m_vresAvgScalarSummary;
		SAListParameter<double> m_vresPkScalarSummary;
		
		SAListParameter<double> m_vresAvgScalar_pilot;
		SAListParameter<double> m_vresAvgScalar_MAC;
		SAListParameter<double> m_vresAvgScalar_data;
		SAListParameter<double> m_vresAvgScalar_preamble;
		SAListParameter<double> m_vresAvgScalar_all1;
		SAListParameter<double> m_vresAvgScalar_all2;

		SAListParameter<double> m_vresPkScalar_pilot;
		SAListParameter<double> m_vresPkScalar_MAC;
		SAListParameter<double> m_vresPkScalar_data;
		SAListParameter<double> m_vresPkScalar_preamble;
		SAListParameter<double> m_vresPkScalar_all1;
		SAListParameter<double> m_vresPkScalar_all2;

		SAListParameter<double> m_vresSlotScalar_pilot;
		SAListParameter<double> m_vresSlotScalar_MAC;
		SAListParameter<double> m_vresSlotScalar_data;
		SAListParameter<double> m_vresSlotScalar_preamble;
		SAListParameter<double> m_vresSlotScalar_all1;
		SAListParameter<double> m_vresSlotScalar_all2;
#endregion
		
		#region Array Index Definitions

		SAListParameter<double> m_vresEvm_disp;
		SAListParameter<double> m_vresMagErr_disp;
		SAListParameter<double> m_vresPhaseErr_disp;
		SAListParameter<double> m_vresMeasIq_disp;
		SAListParameter<double> m_vresIqDispTrace;
		SAListParameter<double> m_vresIqCompensatedVector;
		SAListParameter<double> m_IPolarVector;
		SAListParameter<double> m_QPolarVector;
		SAListParameter<double> m_IFullPolarVector;
		SAListParameter<double> m_QFullPolarVector;

		SAListParameter<double> m_vresDescrambledIqTraceForCaptureLength;
		SAListParameter<double> m_vresScrambledIqTrace;
		SAListParameter<double> m_vresIqWaveformTrace;

		SAListParameter<double> m_vresChipPowerTrace;
		SAListParameter<double> m_vresActiveChannel;
		SAListParameter<double> m_vresSlotCDP_disp;
		SAListParameter<double> m_vresSlotCdpActive_disp;
		SAListParameter<double> m_vresSlotCdpBarWidth_disp;
		SAListParameter<double> m_vresSlotCdpCodeColor_disp;
		SAListParameter<double> m_vresSlotCdpCodeRate_disp;
		SAListParameter<double> m_vresActCh_disp;
		SAListParameter<double> m_vresSlotCDE_pilot;
		SAListParameter<double> m_vresSlotCDE_MAC;
		SAListParameter<double> m_vresSlotCDE_data;
		SAListParameter<double> m_vresSlotCDE_preamble;
		SAListParameter<double> m_vresSlotCDE_disp;
		SAListParameter<double> m_vresChipVsTimeI;
		SAListParameter<double> m_vresChipVsTimeQ;
		SAListParameter<double> m_vresPassFailTrace_disp;
		SAListParameter<double> m_vresIqWaveform_all1;
		SAListParameter<double> m_vresIqWaveform_all2;

		SAListParameter<double> m_vresMeasDscrmblIQ_pilot;
		SAListParameter<double> m_vresMeasDscrmblIQ_MAC;
		SAListParameter<double> m_vresMeasDscrmblIQ_data;
		SAListParameter<double> m_vresMeasDscrmblIQ_preamble;
		SAListParameter<double> m_vresMeasDscrmblIQ_all1;
		SAListParameter<double> m_vresMeasDscrmblIQ_all2;

		SAListParameter<double> m_vresSlotCdpActive_pilot;
		SAListParameter<double> m_vresSlotCdpBarWidth_pilot;
		SAListParameter<double> m_vresSlotCdpCodeColor_pilot;
		SAListParameter<double> m_vresSlotCdpActive_MAC;
		SAListParameter<double> m_vresSlotCdpBarWidth_MAC;
		SAListParameter<double> m_vresSlotCdpCodeColor_MAC;
		SAListParameter<double> m_vresSlotCdpActive_data;
		SAListParameter<double> m_vresSlotCdpBarWidth_data;
		SAListParameter<double> m_vresSlotCdpCodeColor_data;
		SAListParameter<double> m_vresSlotCdpActive_preamble;
		SAListParameter<double> m_vresSlotCdpBarWidth_preamble;
		SAListParameter<double> m_vresSlotCdpCodeColor_preamble;
		// Display Active Channel Bars for all the channels.
		SAListParameter<double> m_vresSlotCDP_ActChList_pilot;
		SAListParameter<double> m_vresSlotCDP_ActChList_MAC;
		SAListParameter<double> m_vresSlotCDP_ActChList_data;
		SAListParameter<double> m_vresSlotCDP_ActChList_preamble;
		SAListParameter<double> m_vresSlotCDE_ActChList_pilot;
		SAListParameter<double> m_vresSlotCDE_ActChList_MAC;
		SAListParameter<double> m_vresSlotCDE_ActChList_data;
		SAListParameter<double> m_vresSlotCDE_ActChList_preamble;

        private IBooleanParameter m_PassFail;

		#endregion
	}
}
