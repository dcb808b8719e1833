using System;
using System.ComponentModel;
using System.Drawing.Design;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.FrameworkCore;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using System.Windows.Forms;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	/// <summary>
	/// Class WimaxOfdmaModAnalysisMeasurement.
	/// </summary>
	public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
	{
		/// <summary>
		/// Resets every averaged, peak and spread result, both in the fields and in the data
		/// dictionary, so the next averaging run starts fresh. Maximum trackers start at -999, not
		/// 0, so that any real reading, even a negative one, can become the new maximum. Some
		/// maxima start at 0 instead.
		/// </summary>
		private void ClearAverage()
		{
			this.m_RmsEvmScalarAvg = 0;
			this.m_PkEvmScalarAvg = 0;
			this.m_RmsPilotEvmScalarAvg = 0;
			this.m_RmsUnmodEvmScalarAvg = 0;
			this.m_IqOffsetLinAvg = 0;
			this.m_IqOffsetSDLin = 0;

			this.m_RssiInWattAvg = 0;
			this.m_RssiInWattMax = -999;
			this.m_RssiInWattRms = 0;
			this.m_TotalPowerInWattAvg = 0;
			this.m_TotalPowerInWattMax = -999;
			this.m_TotalPowerInWattRms = 0;

			// SafeGet is used for each result, and the returned parameter is written right away,
			// so every key named here has to exist in the dictionary.
			IDoubleParameter rmsRceAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsRceAvg" );
			rmsRceAvg.Value = 0;
			IDoubleParameter rmsRceMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsRceMax" );
			rmsRceMax.Value = -999;
			IDoubleParameter rmsRceSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsRceSD" );
			rmsRceSD.Value = 0;

			IDoubleParameter rmsEvmAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsEvmAvg" );
			rmsEvmAvg.Value = 0;
			IDoubleParameter rmsEvmMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsEvmMax" );
			rmsEvmMax.Value = 0;
			IDoubleParameter rmsEvmSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsEVMSD" );
			rmsEvmSD.Value = 0;

			IDoubleParameter pkRceAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResPkRceAvg" );
			pkRceAvg.Value = 0;
			IDoubleParameter pkRceMax = DataDictionary.SafeGet<IDoubleParameter>( "ResPkRceMax" );
			pkRceMax.Value = -999;
			IDoubleParameter pkRceSD = DataDictionary.SafeGet<IDoubleParameter>( "ResPkRceSD" );
			pkRceSD.Value = 0;

			IDoubleParameter pkEvmAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResPkEvmAvg" );
			pkEvmAvg.Value = 0;
			IDoubleParameter pkEvmMax = DataDictionary.SafeGet<IDoubleParameter>( "ResPkEvmMax" );
			pkEvmMax.Value = -999;
			IDoubleParameter pkEvmSD = DataDictionary.SafeGet<IDoubleParameter>( "ResPkEvmSD" );
			pkEvmSD.Value = 0;

			IIntParameter pkPosSymbAvg = DataDictionary.SafeGet<IIntParameter>( "ResPkRcePosSymb" );
			pkPosSymbAvg.Value = 0;
			IIntParameter pkPosSymbMax = DataDictionary.SafeGet<IIntParameter>( "ResPkRcePosSymbMax" );
			pkPosSymbMax.Value = 0;

			IDoubleParameter rmsPilotRceAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsPilotRceAvg" );
			rmsPilotRceAvg.Value = 0;
			IDoubleParameter rmsPilotRceMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsPilotRceMax" );
			rmsPilotRceMax.Value = -999;
			IDoubleParameter rmsPilotRceSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsPilotRceSD" );
			rmsPilotRceSD.Value = 0;

			IDoubleParameter rmsPilotEvmAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsPilotEvmAvg" );
			rmsPilotEvmAvg.Value = 0;
			IDoubleParameter rmsPilotEvmMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsPilotEvmMax" );
			rmsPilotEvmMax.Value = 0;
			IDoubleParameter rmsPilotEvmSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsPilotEvmSD" );
			rmsPilotEvmSD.Value = 0;

			IDoubleParameter rmsUnmodRceAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsUnmodRceAvg" );
			rmsUnmodRceAvg.Value = 0;
			IDoubleParameter rmsUnmodRceMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsUnmodRceMax" );
			rmsUnmodRceMax.Value = -999;
			IDoubleParameter rmsUnmodRceSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsUnmodRceSD" );
			rmsUnmodRceSD.Value = 0;

			IDoubleParameter rmsUnmodEvmAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsUnmodEvmAvg" );
			rmsUnmodEvmAvg.Value = 0;
			IDoubleParameter rmsUnmodEvmMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsUnmodEvmMax" );
			rmsUnmodEvmMax.Value = 0;
			IDoubleParameter rmsUnmodEvmSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRmsUnmodEvmSD" );
			rmsUnmodEvmSD.Value = 0;

			IDoubleParameter rssiAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResRssiAvg" );
			rssiAvg.Value = 0;
			IDoubleParameter rssiMax = DataDictionary.SafeGet<IDoubleParameter>( "ResRssiMax" );
			rssiMax.Value = -999;
			IDoubleParameter rssiSD = DataDictionary.SafeGet<IDoubleParameter>( "ResRssiSD" );
			rssiSD.Value = 0;

			IFrequencyParameter freqErrorAvg = DataDictionary.SafeGet<IFrequencyParameter>( "ResFreqErrorAvg" );
			freqErrorAvg.Value = 0;
			IFrequencyParameter freqErrorMax = DataDictionary.SafeGet<IFrequencyParameter>( "ResFreqErrorMax" );
			freqErrorMax.Value = 0;
			IFrequencyParameter freqErrorSD = DataDictionary.SafeGet<IFrequencyParameter>( "ResFreqErrorSD" );
			freqErrorSD.Value = 0;

			IDoubleParameter iqOffsetAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResIqOffsetAvg" );
			iqOffsetAvg.Value = 0;
			IDoubleParameter iqOffsetMax = DataDictionary.SafeGet<IDoubleParameter>( "ResIqOffsetMax" );
			iqOffsetMax.Value = -999;
			IDoubleParameter iqOffsetSD = DataDictionary.SafeGet<IDoubleParameter>( "ResIqOffsetSD" );
			iqOffsetSD.Value = 0;

			IDoubleParameter symbClockErrorAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResSymbClockErrAvg" );
			symbClockErrorAvg.Value = 0;
			IDoubleParameter symbClockErrorMax = DataDictionary.SafeGet<IDoubleParameter>( "ResSymbClockErrMax" );
			symbClockErrorMax.Value = 0;
			IDoubleParameter symbClockErrorSD = DataDictionary.SafeGet<IDoubleParameter>( "ResSymbClockErrSD" );
			symbClockErrorSD.Value = 0;

			IDoubleParameter syncCorrAvg = DataDictionary.SafeGet<IDoubleParameter>( "ResSyncCorrAvg" );
			syncCorrAvg.Value = 0;
			IDoubleParameter syncCorrMax = DataDictionary.SafeGet<IDoubleParameter>( "ResSyncCorrMax" );
			syncCorrMax.Value = 0;
			IDoubleParameter syncCorrSD = DataDictionary.SafeGet<IDoubleParameter>( "ResSyncCorrSD" );
			syncCorrSD.Value = 0;

			ITimeParameter timeOffsetAvg = DataDictionary.SafeGet<ITimeParameter>( "ResTimeOffsetAvg" );
			timeOffsetAvg.Value = 0;
			ITimeParameter timeOffsetMax = DataDictionary.SafeGet<ITimeParameter>( "ResTimeOffsetMax" );
			timeOffsetMax.Value = 0;
			ITimeParameter timeOffsetSD = DataDictionary.SafeGet<ITimeParameter>( "ResTimeOffsetSD" );
			timeOffsetSD.Value = 0;

			this.m_IqTimingSkewMax = 0;
			this.m_IqTimingSkewAvg = 0;
			this.m_IqQuadErrorAvg = 0;
			this.m_IqQuadErrorMax = 0;
			this.m_IqGainImbalanceAvg = 0;
			this.m_IqGainImbalanceMax = -999;
			this.m_PreambleBoostingMax = -999;
			this.m_PreambleBoostingAvg = 0;
			this.m_PreambleNumOfErrorsAvg = 0;
			this.m_PreambleNumOfErrorsMax = -999;
		}

		private void DoFireAutoScalingEvent()
		{
			if( YAutoScalingRequested != null )
				YAutoScalingRequested( this, null );
		}




		public override void DoAutoCouple( CoupleType option )
		{
			// The message line is kept only when coupling was requested for the measurement
			// itself. Any other coupling type clears it once dependencies have been resolved.
			bool forceFocusOnMeasurement = (option == CoupleType.Meas);
			// Resolution is first deferred and then run once, so all pending dependencies are
			// settled together.
			DependencyResolver.DeferResolve();

			DependencyResolver.Resolve();

			if( m_messageService != null && forceFocusOnMeasurement == false )
				m_messageService.ClearMsgLine();
		}


		/// <summary>
		/// Event handler for modulation accuracy MAC (measurement analysis class) completion.
		/// </summary>
		/// <param name="sender">the instance raising this event.</param>
		/// <param name="e">System.EventArgs - empty param </param>
		private void ModAccMacCompleted( object sender, System.EventArgs e )
		{
		}

		/// <summary>
		/// Event handler for modulation accuracy MAC (measurement analysis class) abort.
		/// </summary>
		/// <param name="sender">the instance raising this event.</param>
		/// <param name="e">System.EventArgs - empty param </param>
		private void ModAccMacAborted( object sender, System.EventArgs e )
		{
		}

		/// <summary>
		/// Event handler for measurement system data acquisition complete. This method is not the handler
		/// of data acquisition MAC, because we defined that way. This is a handler of measurement class,
		/// which is base of this measurement.
		/// </summary>
		/// <param name="sender">The caller of this event.</param>
		/// <param name="e">not used.</param>
		private void AcqMacCompleted( object sender, System.EventArgs e )
		{
			// The flag is set before the start signal so that code reacting to the start sees that
			// an acquisition has just finished, and does not abort and restart the measurement
			// that follows.
			lock( m_JustDidAcq )
			{
				// we first set JustDidAcq flag to true, so that we don't abort and restart subsequent
				// meas when App Layer decides to do that.
				m_JustDidAcq = true;
				// Completing an acquisition starts the measurement, so each new set of acquired
				// data is followed by a fresh analysis pass.
				SignalMeasControlEv( MeasControlEv.Start );
			}
		}

		/// <summary>
		/// Event handler for data acquisition abort request.
		/// </summary>
		/// <param name="sender">the event raising instance.</param>
		/// <param name="e">Not used.</param>
		private void AcqMacAborted( object sender, System.EventArgs e )
		{
		}

		/// <summary>
		/// Lets an event fire the abort-and-restart sequence directly.
		/// </summary>
		private void AbortAndRestartMeas( object sender, System.EventArgs e )
		{
			AbortAndRestart();
		}


		/// <summary>
		/// When a TouchData event is received from the <c>OptAttenMinClipParameter</c>
		/// <see cref="MeasCore.OptAttenMinClipParameter"/> the AutoATten is enabled and
		/// the measurement is aborted and restarted.
		/// </summary>
		/// <param name="sender">the event raising instance.</param>
		/// <param name="e">Not used.</param>
		private void OptAttenMinClip_DataTouched( object sender, System.EventArgs e )
		{
			// Auto attenuation is turned on before the restart, so the restarted measurement runs
			// with it already enabled.
			m_EnforceAutoAtten.Value = true;

			AbortAndRestart();
		}

		/// <summary>
		/// OFDMA map importing. This method stops the measurement.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="index">Not used.</param>
		private void OfdmaMapSerializer_Importing( IDataSerializer sender, int index )
		{
			// Stop the current measurement
			this.ParentApplication.CurrentMeasurement.Stop();
		}

		/// <summary>
		/// OFDMA map finished importing. After importing, this method updates map 
		/// parameters and restarts the measurement. 
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="index">Not used.</param>
		private void OfdmaMapSerializer_Imported( IDataSerializer sender, int index )
		{
			// Update Map parameters
			UpdateMap( this, System.EventArgs.Empty );

			// Restart the Measurement
			this.ParentApplication.CurrentMeasurement.Start();

			// Rasie a OfdmaMap Imported event
			if( OfdmaMapImported != null )
				OfdmaMapImported( this, System.EventArgs.Empty );
		}

		/// <summary>
		/// Updates Map(including Zones, Bursts).
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e"><see cref="System.EventArgs"/> The event data.</param>
		public void OnSingleBurstUpdatedBs( Object sender, System.EventArgs e )
		{
			// Each of the four handlers below rebuilds the map only when both the analysis method
			// and the radio device match the handler. An event for the inactive combination is
			// ignored.
			IEnumParameter analysisMethodParam = this.DataDictionary.SafeGet<IEnumParameter>( "SetupBurstAnalysisMethod" );
			// This is a direct indexer with a cast, not SafeGet, so the entry has to exist and
			// must be a RadioDevice enum parameter.
			IEnumParameter<RadioDevice> radioDeviceParam = (IEnumParameter<RadioDevice>)this.DataDictionary[ "Radio Device" ];

			if( analysisMethodParam.Value.Equals( BurstAnalysisMethod.SingleBurst ) )
			{
				if( radioDeviceParam.Value.Equals( RadioDevice.BaseStation ) )
				{
					UpdateMap( sender, e );
				}
			}
		}

		/// <summary>
		/// Updates Map(including Zones, Bursts).
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e"><see cref="System.EventArgs"/> The event data.</param>
		public void OnSingleBurstUpdatedMs( Object sender, System.EventArgs e )
		{
			IEnumParameter analysisMethodParam = this.DataDictionary.SafeGet<IEnumParameter>( "SetupBurstAnalysisMethod" );
			IEnumParameter<RadioDevice> radioDeviceParam = (IEnumParameter<RadioDevice>)this.DataDictionary[ "Radio Device" ];

			if( analysisMethodParam.Value.Equals( BurstAnalysisMethod.SingleBurst ) )
			{
				if( radioDeviceParam.Value.Equals( RadioDevice.MobileStation ) )
				{
					UpdateMap( sender, e );
				}
			}
		}

		/// <summary>
		/// Updates Map(including Zones, Bursts).
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e"><see cref="System.EventArgs"/> The event data.</param>
		public void OnUniformZoneUpdatedBs( Object sender, System.EventArgs e )
		{
			IEnumParameter analysisMethodParam = this.DataDictionary.SafeGet<IEnumParameter>( "SetupBurstAnalysisMethod" );
			IEnumParameter<RadioDevice> radioDeviceParam = (IEnumParameter<RadioDevice>)this.DataDictionary[ "Radio Device" ];

			if( analysisMethodParam.Value.Equals( BurstAnalysisMethod.UniformZone ) )
			{
				if( radioDeviceParam.Value.Equals( RadioDevice.BaseStation ) )
				{
					UpdateMap( sender, e );
				}
			}
		}

		/// <summary>
		/// Updates Map(including Zones, Bursts).
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e"><see cref="System.EventArgs"/> The event data.</param>
		public void OnUniformZoneUpdatedMs( Object sender, System.EventArgs e )
		{
			IEnumParameter analysisMethodParam = this.DataDictionary.SafeGet<IEnumParameter>( "SetupBurstAnalysisMethod" );
			IEnumParameter<RadioDevice> radioDeviceParam = (IEnumParameter<RadioDevice>)this.DataDictionary[ "Radio Device" ];

			if( analysisMethodParam.Value.Equals( BurstAnalysisMethod.UniformZone ) )
			{
				if( radioDeviceParam.Value.Equals( RadioDevice.MobileStation ) )
				{
					UpdateMap( sender, e );
				}
			}
		}

		/// <summary>
		/// A Wrapper for current OfdmaMap Modifying, Committing, and Reset methods
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/> The object that raised the event.</param>
		/// <param name="e"><see cref="System.EventArgs"/> The event data.</param>
		public void UpdateMap( Object sender, System.EventArgs e )
		{
			// Raise the MAP Updating event only if it hasn't been raised already
			if( !m_OfdmaMapUpdatingAlreadyRaised )
			{
				m_OfdmaMapUpdatingAlreadyRaised = true;
				// Raise the Updating event
				if( OfdmaMapUpdating != null )
					OfdmaMapUpdating( this, System.EventArgs.Empty );
			}

			// Both flags are set before the rebuild. Code that reads them can then treat the map
			// and the zones as changed even if a later step throws.
			lock( m_MapUpdated )
			{
				m_MapUpdated = true;
				m_ZoneUpdated = true;

				// The steps run in dependency order while the data object is locked. Map
				// parameters come first, then the zone-count limit taken from the map, then the
				// zone settings that depend on it, and last the burst map. Readers holding the
				// same lock never see a half-built map.
				lock( DataObject.SyncRoot )
				{
					SetMapDependencies();
					SetZoneNumberMaxValue();
					SetZoneDepedencies();
					ConfigureBurstMap( Utilities.IsBase( DataDictionary ) );

					// The Updated event is raised inside the lock, so handlers see the finished
					// map before any other update can begin.
					RaiseMapUpdatedEvent();
				}

				// This is reset only on the normal path. If a step above throws, the flag stays
				// set, and later updates will not raise the Updating event again.
				m_OfdmaMapUpdatingAlreadyRaised = false;
			}
		}

		/// <summary>
		/// A Wrapper for current OfdmaMap Zone Parameters Updating
		/// </summary>
		/// <param name="sender"><see cref="System.Object"/> The object that raised the event.</param>
		/// <param name="e"><see cref="System.EventArgs"/> The event data.</param>
		public void UpdateZone( Object sender, System.EventArgs e )
		{
			// Raise the MAP Updating event only if it hasn't been raised already
			if( !m_OfdmaMapUpdatingAlreadyRaised )
			{
				m_OfdmaMapUpdatingAlreadyRaised = true;
				// Raise the Updating event
				if( OfdmaMapUpdating != null )
					OfdmaMapUpdating( this, System.EventArgs.Empty );
			}

			lock( m_MapUpdated )
			{
				m_ZoneUpdated = true;

				lock( DataObject.SyncRoot )
				{
					SetZoneDepedencies();
					ConfigureBurstMap( Utilities.IsBase( DataDictionary ) );

					RaiseMapUpdatedEvent();
				}

				m_OfdmaMapUpdatingAlreadyRaised = false;
			}
		}

		/// <summary>
		/// Update map-related soft dependencies.
		/// </summary>
		private void SetMapDependencies()
		{
			IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DataDictionary[ "Radio Device" ];
			// Only a base station counts as downlink. Every other radio device is handled as
			// uplink.
			bool isDL = radioDevice.Value.Equals( RadioDevice.BaseStation );

			IEnumParameter mapSelection = this.DataDictionary.SafeGet<IEnumParameter>( "SetupBurstMapSelect" );

			if( mapSelection.Value.Equals( BurstMapSelection.CustomMap ) )
			{
				this.ApplyMapParameters( false, isDL );
			}
			else if( mapSelection.Value.Equals( BurstMapSelection.AutoDetectedMap ) )
			{
				this.ApplyMapParameters( true, isDL );
			}
			else if( mapSelection.Value.Equals( BurstMapSelection.FchOnly ) )
			{
				this.ApplyFchMapParameters( isDL );
			}
		}

		/// <summary>
		/// Update zone number parameter's max value parameter.
		/// </summary>
		private void SetZoneNumberMaxValue()
		{
			IIntParameter zoneNumber = DataDictionary.SafeGet<IIntParameter>( "SetupZoneNumber" );
			IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DataDictionary[ "Radio Device" ];
			bool isDL = radioDevice.Value.Equals( RadioDevice.BaseStation );

			int numZones = 1;
			// Sets the number of zones
			if( isDL )
			{
				if( m_OfdmaMap[ 0 ] != null && m_OfdmaMap[ 0 ].DLZ != null )
				{
					numZones = m_OfdmaMap[ 0 ].DLZ.Count;
				}
			}
			else
			{
				if( m_OfdmaMap[ 0 ] != null && m_OfdmaMap[ 0 ].ULZ != null )
				{
					numZones = m_OfdmaMap[ 0 ].ULZ.Count;

				}
			}

			// An empty zone list gives a count of 0. This clamp keeps the upper limit at 1 or
			// more, so at least one zone can always be selected.
			if( numZones < 1 )
				numZones = 1;

			// Update the MaxValue in the Parameter Also
			zoneNumber.MaxValue = numZones;
		}
	}
}
