/*
 * Builds a dependency node that aborts and restarts the measurement handed to its constructor. The
 * dependency system invokes Adjust when any of the listed setup parameter nodes changes. Adjust
 * does not look at which superior changed or at any value, so every listed change costs a full
 * restart. The listed types include the chip rate, filter alpha, IF gain, timing estimation,
 * frequency error range, EVM I/Q offset and active set threshold nodes in this namespace, each of
 * which declares no superiors of its own.
 */
#region Using directives
using System;
using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Data;

using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Application;
#endregion

namespace BriroDor.Measurements.RLRhoCdma1xev
//==============================================================================
// Dependency Class:
//        StateFactory_RLRhoCdma1xev_Meas_MeasSetupMeasRestartDepInfo 
// Use:
//      This state factory creates the dependency that calls AbortAndRestart on
//      measurement level.
//
//------------------------------------------------------------------------------

{
    #region StateFactory_RLRhoCdma1xev_Meas_MeasSetupMeasRestartDepInfo
    //=========================================================================
    // Class:
    //          StateFactory_RLRhoCdma1xev_Meas_MeasSetupMeasRestartDepInfo
    // 
    // Purpose:
    //	This class creates a dependency that has AbortAndRestart()
    //	execute on the measurement whenever
    //	any of the parameters listed in m_superiors change.
    //	
    //-------------------------------------------------------------------------
    public class StateFactory_RLRhoCdma1xev_Meas_MeasSetupMeasRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Measurement to restart, held from construction and used on each Adjust.
        /// </summary>
        private IMeasurement m_theMeas;

        #region Constructors

        /// <summary>
        /// The static superior list is built before this constructor runs and is passed to the
        /// base, tying this node to all listed parameter types at once.
        /// </summary>
        public StateFactory_RLRhoCdma1xev_Meas_MeasSetupMeasRestartDepInfo(IMeasurement theMeas)
            : base(m_superiors)
        {
            m_theMeas = theMeas;
        }
        #endregion

        #region Public Methods

        public override void Adjust()
        {
            // Called once per dependency pass that reaches this node, regardless of how many
            // superiors changed in it.
            m_theMeas.AbortAndRestart();
        }
        #endregion

        //==================================================================
        // Declare:    m_superiors 
        //
        //------------------------------------------------------------------
        private static Type[] m_superiors = new Type[] 
        {
			typeof(RLRhoCdma1xev_Meas_AvgModeDepInfo),
			typeof(RLRhoCdma1xev_Meas_AvgSlotsDepInfo),
			typeof(RLRhoCdma1xev_Meas_MeasOffsetDepInfo),
			typeof(RLRhoCdma1xev_Meas_SyncTypeDepInfo),
			typeof(RLRhoCdma1xev_Meas_ILongCodeMaskDepInfo),
			typeof(RLRhoCdma1xev_Meas_QLongCodeMaskDepInfo),
			typeof(RLRhoCdma1xev_Meas_ActiveCodeChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_SyncStartSltDepInfo),
			typeof(RLRhoCdma1xev_Meas_SyncStartSltStateDepInfo),
			typeof(RLRhoCdma1xev_Meas_PilotRRIChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_DRCChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_ACKChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_DataChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_RRIChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_ACKDSCChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_AuxPilotChanDepInfo),
			typeof(RLRhoCdma1xev_Meas_DataChanST23DepInfo),
			typeof(RLRhoCdma1xev_Meas_SpectrumDepInfo),
			typeof(RLRhoCdma1xev_Meas_EVMResultIQOffsetDepInfo),
			typeof(RLRhoCdma1xev_Meas_ActiveSetThDepInfo),
			typeof(RLRhoCdma1xev_Meas_ActiveSetThStateDepInfo),
			typeof(RLRhoCdma1xev_Meas_ChipRateDepInfo),
			typeof(RLRhoCdma1xev_Meas_FilterAlphaDepInfo),
			typeof(RLRhoCdma1xev_Meas_IFGainAutoManDepInfo),
			typeof(RLRhoCdma1xev_Meas_IFGainStateDepInfo),
			typeof(RLRhoCdma1xev_Meas_TimingEstimationDepInfo),
			typeof(RLRhoCdma1xev_Meas_FreqErrorTolRangeDepInfo),
		};
    }
    #endregion
}
