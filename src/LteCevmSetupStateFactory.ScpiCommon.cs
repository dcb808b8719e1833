using System;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;

using BriroDor.Measurements;

namespace BriroDor.Measurements
{
	/// <summary>A factory that creates states used by LTE CEVM measurement instances.
	/// </summary>
	public partial class LteCevmSetupStateFactory : StateFactoryBase
	{
		/// <summary>Sets up the SCPI commands used to query/set the setup parameter values,
		/// rooted below the given SCPI root.
		/// </summary>
		/// <param name="scpiRoot">The default SCPI root (e.g. ":CONFigure:LTE").</param>
		private void SetScpiCommon(string scpiRoot)
		{
			// Every path below is built from this prefix, so with scpiRoot ":CONFigure:LTE" the
			// cell ID path becomes "[:SENSe]::CONFigure:LTE:DLINk:SYNC:CID". The bracketed node
			// follows the SCPI convention for an optional keyword.
			string root = "[:SENSe]:" + scpiRoot;

			// Cell ID
			SetScpiCommand(m_CellId, root + ":DLINk:SYNC:CID");         // no ':AUTO' in this path
			// The mode and the value map to separate paths, with the AUTO node only on the mode,
			// so the two settings stay distinct.
			SetScpiCommand(m_CellIdMode, root + ":DLINk:SYNC:CID:AUTO");

			// Number of TX Antennas
			SetScpiCommand(m_NumTxAntenna, root + ":DLINk:SYNC:ANTenna:NUMBer");
            SetScpiCommand(m_AntDetectThreshold, root + ":DLINk:SYNC:ANTenna:DETect:THReshold");

			// Results Length Configuration (in Slots)
			SetScpiCommand(m_ResLenInSlots, root + ":TIME:RESult:LENGth");
            // The interval and offset are each exposed in both slots and symbols, giving four
            // separate paths.
            SetScpiCommand(m_MeasIntInSlots, root + ":TIME:INTerval:SLOT");
            SetScpiCommand(m_MeasIntInSymbols, root + ":TIME:INTerval:SYMBol");
            SetScpiCommand(m_MeasOffsetInSlots, root + ":TIME:OFFSet:SLOT");
            SetScpiCommand(m_MeasOffsetInSymbols, root + ":TIME:OFFSet:SYMBol");

			// RB Auto Detect
            SetScpiCommand(m_RbAutoDetectEnabled, root + ":PROFile:AUTO[:DETect]");

			// Extended Frequency Lock Range
            SetScpiCommand(m_ExtendFreqLockRange, root + ":EXTended:FREQuency:LOCK:RANGe");

            // Multi-Carrier Filter / Noise Cancellation
            SetScpiCommand(m_MultiCarrierFilter, root + ":MCFilter:STATe");

			// Training EQ Mimo Channel Frequency Normalization
            SetScpiCommand(m_DLEqTrainMimoChFreqNorm, root + ":EQUalizer:TRAining:MCFNormalize");

            // Symbol Timing Adjustment
            SetScpiCommand(m_SymTimeAdjMode, root + ":SYMBol:TIMing:ADJust");
            // The user offset has its own USER subnode, so the adjustment mode and the offset
            // value are set independently.
            SetScpiCommand(m_SymTimeAdjust, root + ":SYMBol:TIMing:ADJust:USER");

            // Equalization Training
            SetScpiCommand(m_EqTraining, root + ":EQUalizer:TRAining");

            // Reference Symbol Based Power Normalization
            SetScpiCommand(m_PowerBoostNormalize, root + ":POWer:BOOSt:NORMalize");

            // EVM Minimization
            SetScpiCommand(m_EvmMinimization, root + ":EVMMinimize");

            // Advanced EVM Minimization results
            SetScpiCommand(m_EvmMinimizationTiming, root + ":EVMMinimize:TIMing");
            // Each minimized error component gets its own subnode under EVMMinimize, separate from
            // the overall EVM minimization switch.
            SetScpiCommand(m_EvmMinimizationFrequency, root + ":EVMMinimize:FREQuency");
            SetScpiCommand(m_EvmMinimizationAmplitude, root + ":EVMMinimize:AMPLitude");
            SetScpiCommand(m_EvmMinimizationIqOffset, root + ":EVMMinimize:IQOFfset");
            SetScpiCommand(m_EvmMinimizationIqImb, root + ":EVMMinimize:IQIMbalance");

            // Phase Noise Optimization
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable ||
                LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                // Registered only when the phase-noise optimization is available now or as an
                // upgrade; otherwise this setting gets no command path under this root.
                SetScpiCommand(m_PhaseNoiseOpt, root + ":FREQuency:SYNThesis[:STATe]");
            }
		}
	}
}
