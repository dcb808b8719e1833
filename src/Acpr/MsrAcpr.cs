/*
 * Runs a multi-carrier adjacent-channel power measurement for MSR setups, with up to 100 carriers.
 * It swaps in MSR state factories, SCPI actions and dependency infos, all keyed on the
 * "MsrRFBWCenterFrequency" entry. Span, boundary and base frequencies come from the lower and
 * upper carriers held in MsrEntireCarrierInfo. Setup then builds the carrier channel table, plus
 * inner-offset channels for a gap between non-contiguous sub-blocks, and feeds power-reference
 * choices to m_acprEngine. Results are turned into carrier result holders, bar data and SCPI
 * arrays. MsrEntireCarrierInfo's ascending carrier list is rebuilt at construction, at carrier
 * setup and at each inner-offset frequency calculation. AcprCarrierIndexInfoHolder is refreshed
 * from that carrier info before the reference setup reads it.
 */
using BriroDor.Measurements.Msr;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Xsa.Measurement.Core;
using BriroDor.Utils;
using BriroDor.Data;
using BriroDor.Types;
using System.Collections.Generic;
using SPL = Agilent.TMFrameworkInternal.Types;
using BriroDor.Msr;
using System;
using System.Collections;
using System.Linq;
using BriroDor.MAC;
using Common.DR;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using AclrEnum = BriroDor.MAC.AclrEnum;


namespace BriroDor.Measurements.Acpr {
    using AcpReferencePowerKeeper = BriroDor.MAC.AcpReferencePowerKeeper;
	/// <summary>
	/// Multi-Carrier ACP (a.k.a. ACPR) measurement class.
	/// </summary>
	public class MsrAcpr : AcprMeasurement {
		/// <summary>
		/// Carrier capacity passed to the base constructor and to PowerRefTypeStateFactory, so both
		/// size their per-carrier data to 100 entries.
		/// </summary>
		private const int MSR_NUM_OF_CARRIERS = 100;
		/// <summary>
		/// Immediate action built in CreateDataObjects and bound to the ACPower span-adjust SCPI
		/// command; its callback is AdjustSpanToOffset.
		/// </summary>
		private ImmediateAction _adjustSpanToOffset;
		/// <summary>
		/// Backing field for AcprCarrierIndexInfoHolder; it stays null until the property getter
		/// first creates it, or until the setter assigns it.
		/// </summary>
		private IAcprCarrierIndexInfoHolder _acprCarrierIndexInfoHolder;

		protected internal override int NumOfScpiTraces
		{
			// Fixed count of SCPI traces for this measurement, independent of how many carriers
			// are configured.
			get { return 10; }
		}

		/// <summary>
		/// The ascending order is built here so carrier lists are ordered before any setup runs; it
		/// is rebuilt in OnSetupForCarrierParams and CalculateInnerOffsetCenterFrequency to pick up
		/// later carrier changes.
		/// </summary>
		public MsrAcpr( IApplication parent, IMeasConfig measConfig, MeasMode measMode )
			: base( parent, measConfig, measMode, MSR_NUM_OF_CARRIERS ) {
			// Always sort carrier list in ascending order.
			MsrEntireCarrierInfo.CreateMsrAscendingOrderEntireCarrierInfo();
		}

		/// <summary>
		/// Overriden to return RF BW center frequency instead of the normal one.
		/// </summary>
		protected override IFrequencyParameter CenterFrequency {
			get {
				// CreateDataObjects registers this key against the same object stored as "Center
				// Frequency". The base class therefore reads the MSR RF bandwidth center wherever
				// it asks for the center frequency.
				return DataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
			}
		}

		public override void ConstructRelationWithMac( string appName ) {
			// The base relation setup runs first; the legacy-mode flag below is then written over
			// whatever the engine held before.
			base.ConstructRelationWithMac( appName );

			// This is 4 state specific operation. AcpParametersInLegacyMode property means
			// immediate application of Inner and Offset parameters to MAC. When the property
			// is false, application to MAC is applied when user sets the parameters.
			m_acprEngine.AcpParametersInLegacyMode = false;
		}

		/// <summary>
		/// CreateDataObjects
		/// Registers all the ScpiParameters and Setting ScpiParameters used in the measurement
		/// Also registers the AddStateEvents objects.
		/// </summary>
		protected override void CreateDataObjects( StateFactoryManager manager ) {
			// Base registrations are made first so that the removal and additions below act on the
			// factories already registered.
			base.CreateDataObjects( manager );

			// The common view-selection factory is removed by its type name and replaced by the
			// MSR factory and the shared MSR carrier-parameter factory, both added with the true
			// flag.
			manager.Remove( typeof( AcprViewSelectionCommonStateFactory ).Name );
			manager.Add( new MsrAcprStateFactory(), true );
			manager.Add( new MsrSharedCarrierParamsStateFactory( this ), true );

			// Overwite the Span Auto Adjust settings
			_adjustSpanToOffset = new ImmediateAction();
			// Sending the span-adjust command writes RequiredSpan() into the "Span" parameter.
			_adjustSpanToOffset.CallbackDelegate = (Action)( AdjustSpanToOffset );
			_adjustSpanToOffset.CustomerVisible = true;
			_adjustSpanToOffset.DisabledErrorMessage = "";
			_adjustSpanToOffset.IsArray = false;
			_adjustSpanToOffset.MethodParameters = null;
			_adjustSpanToOffset.ScpiParameters = null;
			// Binds the action to the span-adjust SCPI command path so the command line can
			// trigger AdjustSpanToOffset.
			ScpiExtender.SetImmediateActionCommand( _adjustSpanToOffset, "[:SENSe]:ACPower:FREQuency:SPAN:ADJust" );

			// Overwite the Apply measurement condition to Offset/Limit setting
			// This needed to implement Auto limit for MSR mode.
			ImmediateAction applyCarrConfToOffsLimitForAcp = new ImmediateAction(); // ->This is required because in the overridden function, it references "ApplyCarrConfToOffsLimitForAcp".
			DataDictionary.Add( "ApplyCarrConfToOffsLimitForAcp", applyCarrConfToOffsLimitForAcp ); // ->This is required because in the overridden function, it references "ApplyCarrConfToOffsLimitForAcp".
			// Binds the auto-limit action to the ACPower measurement-condition SCPI command.
			ScpiExtender.SetImmediateActionCommand( applyCarrConfToOffsLimitForAcp, "[:SENSe]:ACPower:MCONdition:IMMediate" );
			// The callback works only when the parent application implements IMsrLimitPreset;
			// otherwise the command does nothing.
			applyCarrConfToOffsLimitForAcp.CallbackDelegate = (Action)( () => {
				IMsrLimitPreset msrCtrlApp = ParentApplication as IMsrLimitPreset;
				if( msrCtrlApp != null ) {
					msrCtrlApp.LimitPresetAcp();
				}
			} );
			// Turn off the power reference ON state
			for( int i = 0; i < 2; i++ ) {
				( ( IParameter<bool> )DataDictionary.SafeGet<IBooleanParameterArray>( "AcpPowerReferenceModeArray" )[i] )
					.DefaultValue = false;
				( ( IParameter<bool> )DataDictionary.SafeGet<IBooleanParameterArray>( "AcpPowerReferenceModeArray" )[i] )
					.Value = false;
				( ( IScpiFactoryObject )DataDictionary.SafeGet<IBooleanParameterArray>( "AcpPowerReferenceModeArray" )[i] )
					.Enabled = false;
				( ( IDataObject )DataDictionary.SafeGet<IBooleanParameterArray>( "AcpPowerReferenceModeArray" )[i] )
					.DefaultEnableState = false;
			}

			// Re-assign Center Freq from base class to use the MsrRFBWCenterFrequency.
			DataDictionary.Add( "MsrRFBWCenterFrequency", DataDictionary["Center Frequency"] );
			// Both dictionary keys point to one object, so this save/recall setting also governs
			// the MSR RF bandwidth center frequency.
			DataDictionary.SafeGet<IFrequencyParameter>( "Center Frequency" ).SaveRecallType = SaveRecallType.ToDefault;
		}

		protected override StateFactoryBase CreatePowerRefTypeStateFactory() {
			// Passes the 100-carrier capacity so the power-reference factory can address every
			// possible carrier index.
			return new PowerRefTypeStateFactory( DataDictionary, ScpiName, MSR_NUM_OF_CARRIERS );
		}

		protected override void CreateMarkerDataHandler() {
			// Swaps in the MSR marker data handler; it shares this measurement's DataDictionary.
			m_markerDataHandler = new MsrAcprMarkerDataHandler( DataDictionary );
		}

		/// <summary>
		/// Empty override: no full-span object configuration is done for this measurement.
		/// </summary>
		protected override void ConfigureObjectsForFullSpan() {
		}

		public override bool IndexedCarrierPwrPresent(int index) {
			// The index is zero-based into the "MeasureCarrier" array;
			// GetBarDataCollectionForCarriers calls it with the raw loop index to choose an
			// absolute or relative readout.
			return DataDictionary.SafeGet<IBooleanParameterArray>( "MeasureCarrier" )[index].Value;
		}

		protected override void CreateTriggerParams( StateFactoryManager manager ) {
			// The inline comments name the factory arguments; driverLess gets a one-element
			// TriggerSource array that holds the type's default value.
			manager.Add( new TriggerParamFactory(
				true, // addMarkerSeparate
				DataDictionary, // dictionary
				ScpiName, // scpiName
				true, // supportTriggerExtend
				true, // supportIfTrigOut
				MeasConfig.SupportBBIQ, // supportBbiq
				new TriggerSource[1], // driverLess
				default( PeriodTrigSyncSource ), // periodTrigSyncSourceNone
				false, // supportDelay,
				true, // supportSignalTracking
				false ), // supportAutomaticFrameTrigger
				true );

			// Trigger events are created after the trigger parameters are registered, against the
			// same dictionary and events manager.
			_triggerParamEvents = new TriggerParamEvents( DataDictionary, EventsManager );
		}

		private void AdjustSpanToOffset() {
			// When "Span" is missing or is not an IFrequencyParameter, the cast yields null and
			// the adjust command changes nothing.
			var span = DataDictionary.SafeGet("Span") as IFrequencyParameter;
			if(span != null) {
				span.Value = RequiredSpan();
			}
		}

		protected override void AddDependencyInfos() {
			// The MSR RF bandwidth and its center frequency are added as pure-superior span and
			// center-frequency dependencies before the base dependencies are registered.
			IFrequencyParameter msrRfbw = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBW");
			IFrequencyParameter msrRfbwCenterFreq = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
			DependencyResolver.Add(new PureSuperiorSpanDepInfo(msrRfbw));
			DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(msrRfbwCenterFreq));

			// Base dependencies are added between the MSR pure-superior entries above and the MSR
			// carrier-count and view-switch entries below.
			base.AddDependencyInfos();

			DependencyResolver.Add(new MsrAcprNumOfCarriersDepInfos(DataDictionary));
			DependencyResolver.Add(new AcprNumOfCarriersDepInfos(DataDictionary));
			DependencyResolver.Add(new MsrAcpViewSwitchDepInfo(DataDictionary));
			DependencyResolver.Add(new MsrAcpViewSwitchNselDepInfo(DataDictionary));
			// Registers "CarrierIndex" as a pure-superior array dependency; it is also added as an
			// instigator in AdjustDependencyInfosForDerivedClass.
			DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "CarrierIndex"));

			MsrUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);

			// Removes the generic center-frequency dependency by its type name, so
			// center-frequency handling goes through PureSuperiorCenterFrequencyDepInfo on the MSR
			// key.
			DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);

			// Re-targets the gate view-switch dependency at the "MsrAcprViewSelection" key and
			// maps its two view selections to the view names "Normal" and "Carrier Info".
			WpfGateViewSwitchDepInfo wpfGateViewSwitchDepInfo = (WpfGateViewSwitchDepInfo)DependencyResolver.GetDependencyInfo(typeof(WpfGateViewSwitchDepInfo));
			wpfGateViewSwitchDepInfo.ViewSwitchDataKey = "MsrAcprViewSelection";
			wpfGateViewSwitchDepInfo.ViewNameTable = new Dictionary<Enum, string>() { { ViewSelection.ResultTrace, "Normal" }, { ViewSelection.CarrierInformation, "Carrier Info" } };

			// Common dependency
			MsrParamSetDepInfoGenerator depGenerator = new MsrParamSetDepInfoGenerator();
			// Adds dependencies for the common dictionary parameters, naming "ACP Measurement
			// Noise BW"; the matching instigator names come from the same generator in
			// AdjustDependencyInfosForDerivedClass.
			depGenerator.AddAllCommonDictionaryParamDepInfo(DependencyResolver, DataDictionary, "ACP Measurement Noise BW");
		}

		#region "Dependency Information"
		/// <summary>
		/// Sets up dependency information for the class.
		/// </summary>
		protected override void AddTriggerDependencyInfo() {
			// Trigger dependencies use the same marker-separate, trigger-extend and IF-trigger-out
			// flags as CreateTriggerParams, but pass true for BBIQ, where the parameters use
			// MeasConfig.SupportBBIQ.
			TriggerDepFactory.AddDeps( _dependencyResolver,
				DataDictionary,
				true, // addMarkerSeparate
				true, // supportTriggerExtend
				true, // supportIfTrigOut
				true ); // supportBBIQ
		}

		protected override void AddSpanDepInfo() {
			// Span dependencies are MSR-specific; the carrier reference frequency dependency is
			// tied to the MSR RF bandwidth center key, not to the normal center frequency.
			DependencyResolver.Add(new MsrAcpSpanDepInfo(DataDictionary, this));
			DependencyResolver.Add(new McCarrierRefFreqDepInfo(DataDictionary, "MsrRFBWCenterFrequency"));
			DependencyResolver.Add(new MsrAcpMeasSpanDepInfo(DataDictionary, this));
		}

		protected override void AddAttenuationDepInfos() {
			// Preamp, reference oscillator and external frequency reference dependencies are added
			// before the attenuation dependencies that list preamp types as prerequisites.
			DependencyResolver.Add( new InternalPreampOnOffDepInfo( DataDictionary ) );
			DependencyResolver.Add( new InternalPreampBandDepInfo( DataDictionary ) );
			DependencyResolver.Add( new RefOscDepInfo( DataDictionary ) );
			DependencyResolver.Add( new ExtFreqRefDepInfo( DataDictionary ) );

			IFrequencyParameter rfBwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>( "MsrRFBWCenterFrequency" );
			// Attenuation dependencies follow the MSR RF bandwidth center and Span. The two type
			// arrays list the dependency infos these entries depend on; the second array names
			// ElecAttenOnDepInfo where the first names InternalPreampOnOffDepInfo.
			AttenParamFactory.AddAttenDepInfos( DataDictionary, DependencyResolver, rfBwCenterFrequency, Span,
				new[] { typeof( PureSuperiorCenterFrequencyDepInfo ), typeof( SpanDepInfo ), typeof( InternalPreampOnOffDepInfo ) },
				new[] { typeof( PureSuperiorCenterFrequencyDepInfo ), typeof( SpanDepInfo ), typeof( ElecAttenOnDepInfo ) } );
			// Pre-adjust auto-attenuation dependencies also use the MSR center frequency rather
			// than the normal one.
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos( DataDictionary, DependencyResolver, rfBwCenterFrequency, Span );

			// Adds the attenuation abort and restart dependencies for this measurement, with true
			// as the last argument.
			AttenParamFactory.AddAttenAbortAndRestartDepInfos( DataDictionary, DependencyResolver, this, true );
		}

		protected override void AddPreSelectorDepInfo() {
			IFrequencyParameter rfBwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>( "MsrRFBWCenterFrequency" );

			// The band-zero check is evaluated from the MSR RF bandwidth center and Span, after
			// the pure-superior center frequency and span dependencies.
			DependencyResolver.Add( new IsBandZeroDepInfo( DataDictionary, rfBwCenterFrequency, Span,
				new[] { typeof( PureSuperiorCenterFrequencyDepInfo ), typeof( SpanDepInfo ) } ) );
		}

		protected override void AddMicrowaePathControlDepInfos() {
			IFrequencyParameter rfBwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>( "MsrRFBWCenterFrequency" );
			// The low-band switch bypass dependency is driven by the MSR center frequency and
			// waits on the preamp and pure-superior center-frequency dependencies.
			MicrowavePathStateUtility.AddMACSpecificDepInfos( DependencyResolver, this, null, true, true,
				new LowBandSwitchBypassDepInfo( DataDictionary, rfBwCenterFrequency,
					new[] { typeof( InternalPreampOnOffDepInfo ), typeof( InternalPreampBandDepInfo ), typeof( PureSuperiorCenterFrequencyDepInfo ) } ) );
		}

		protected override void AdjustDependencyInfosForDerivedClass( List<string> gaInstigators ) {
			// Extends the base instigator list with "CarrierIndex", the mode-setup restart
			// parameters, the LTE bandwidth parameters and the common dictionary parameter names.
			base.AdjustDependencyInfosForDerivedClass( gaInstigators );
			gaInstigators.Add( "CarrierIndex" );
			MsrUtils.AddModeSetupParamRestartInstigators( gaInstigators );
			MsrUtils.AddLteBwParamDepinfoToDR( _dependencyResolver, DataDictionary, gaInstigators );

			MsrParamSetDepInfoGenerator msrParamSetDepInfoGenerator = new MsrParamSetDepInfoGenerator();
			// These names match the dependencies created by AddAllCommonDictionaryParamDepInfo in
			// AddDependencyInfos, so changes to those parameters also act as instigators.
			var depNames = msrParamSetDepInfoGenerator.CreateAllCommonDictionaryParamDepInfoNames( "ACP Measurement Noise BW" );
			gaInstigators.AddRange( depNames );
		}

		#endregion "Dependency Information"

		#region Define carrier params

		public override double RequiredSpan() {
			// Both boundaries come from the outermost carriers; the argument is 0.0 at every call
			// site here.
			double lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency( 0.0 );
			double upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency( 0.0 );

			double rfBw_CenterFreq = MsrEntireCarrierInfo.RFBWCenterFrequency;

			// Each half is measured from the RF bandwidth center, so the two halves can differ
			// when the carriers sit off-center.
			double AcpBw_UpperHalf_ofCaptureSpan = upperSideBoundaryFreq - rfBw_CenterFreq;
			double AcpBw_LowerHalf_ofCaptureSpan = rfBw_CenterFreq - lowerSideBoundaryFreq;
			// Adds the compensated offset from the upper and lower carriers' channel spacing, with
			// both offset sides selected.
			double upperHalf_ofCaptureSpan = AcpBw_UpperHalf_ofCaptureSpan + CompensatedUpperOffset( OffsetSideSelection.Both );
			double lowerHalf_ofCaptureSpan = AcpBw_LowerHalf_ofCaptureSpan + CompensatedLowerOffset( OffsetSideSelection.Both );
			double captureSpan;
			// The span is centered on the RF bandwidth center, so the wider half sets it. Example:
			// boundaries 1990 and 2015 MHz, center 2000 MHz, 5 MHz offset each side give halves of
			// 15 and 20 MHz, so the span is 40 MHz.
			if( upperHalf_ofCaptureSpan > lowerHalf_ofCaptureSpan ) {
				captureSpan = upperHalf_ofCaptureSpan * 2;
			} else {
				captureSpan = lowerHalf_ofCaptureSpan * 2;
			}
			var totalMultiAcpBw = MsrEntireCarrierInfo.AcpCarriersIntegBw;
			// The span never drops below the carriers' total integration bandwidth. If that total
			// were 45 MHz, the 40 MHz from the example would rise to 45 MHz.
			if( captureSpan < totalMultiAcpBw ) {
				captureSpan = totalMultiAcpBw;
			}
			// Rounds up to a whole hertz, so a fractional result always widens the span and never
			// narrows it.
			return Math.Ceiling( captureSpan );
		}

		/// <summary>
		/// Unlike RequiredSpan, each side is kept separate: the upper side uses the Pos
		/// compensation and the lower side the Neg compensation.
		/// </summary>
		public override void CalcUpperAndLowerSpan( out double upperSpan, out double lowerSpan ) {
			double totalCarrierWidth = MsrEntireCarrierInfo.AcpCarriersIntegBw;
			double lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency( 0.0 );
			double upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency( 0.0 );

			double rfBw_CenterFreq = MsrEntireCarrierInfo.RFBWCenterFrequency;

			double AcpBw_UpperHalf_ofCaptureSpan = upperSideBoundaryFreq - rfBw_CenterFreq;
			double AcpBw_LowerHalf_ofCaptureSpan = rfBw_CenterFreq - lowerSideBoundaryFreq;
			upperSpan = AcpBw_UpperHalf_ofCaptureSpan + CompensatedUpperOffset( OffsetSideSelection.Pos );
			lowerSpan = AcpBw_LowerHalf_ofCaptureSpan + CompensatedLowerOffset( OffsetSideSelection.Neg );

			double minimumSpan = totalCarrierWidth;
			// Each side is at least half the total integration bandwidth. Example: with 40 MHz
			// total, a 12 MHz upper span becomes 20 MHz while a 25 MHz lower span stays.
			if( upperSpan < minimumSpan / 2 ) {
				upperSpan = minimumSpan / 2;
			}
			if( lowerSpan < minimumSpan / 2 ) {
				lowerSpan = minimumSpan / 2;
			}
		}

		protected override double CompensatedUpperOffset( OffsetSideSelection selection ) {
			// Compensation is based on the channel spacing of the upper carrier only;
			// CompensatedLowerOffset does the same with the lower carrier.
			int upperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;
			double carrierSpacing = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex].ChannelSpacing;
			return CompensatedOffset( carrierSpacing, selection );
		}

		protected override double CompensatedLowerOffset( OffsetSideSelection selection ) {
			int lowerCarrierIndex = MsrEntireCarrierInfo.LowerCarrierIndex;
			double carrierSpacing = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerCarrierIndex].ChannelSpacing;
			return CompensatedOffset( carrierSpacing, selection );
		}

		protected override double CalcTotalCarrierWidth() {
			double upperSideBoundaryFrequency = CalcUpperSideBoundaryFrequency( 0.0 );
			double lowerSideBoundaryFrequency = CalcLowerSideBoundaryFrequency( 0.0 );
			// Width between the outermost carrier edges; it depends on the same offset-define mode
			// as the boundary methods.
			double totalCarrierWidth = upperSideBoundaryFrequency - lowerSideBoundaryFrequency;
			return totalCarrierWidth;
		}

		// Calculates a frequency in Hz.
		protected override double CalcUpperSideBoundaryFrequency( double totalCarrierWidth ) {
			int upperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;

			double upperSideBoundaryFreq;
			// The two "OffsetFromChSpc" define modes take the carrier edge defined by the RAT
			// offset; every other mode takes the channel-spacing stop frequency.
			OffsetFreqDefineType offsetFreqDefine = OffsetFreqDefine.Value;

			switch( offsetFreqDefine ) {
				case OffsetFreqDefineType.OffsetFromChSpcAndIntegBw:
				case OffsetFreqDefineType.OffsetFromChSpcAndCarrier:
					upperSideBoundaryFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;
					break;
				default:
					upperSideBoundaryFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex].ChSpacingStopFrequency;
					break;
			}

			return upperSideBoundaryFreq;
		}

		// Calculates a frequency in Hz.
		protected override double CalcLowerSideBoundaryFrequency( double totalCarrierWidth ) {
			int lowerCarrierIndex = MsrEntireCarrierInfo.LowerCarrierIndex;

			double lowerSideBoundaryFreq;

			// Mirrors the upper side: the two "OffsetFromChSpc" modes use the RAT-defined start
			// frequency, and all other modes use the channel-spacing start frequency.
			OffsetFreqDefineType offsetFreqDefine = OffsetFreqDefine.Value;

			switch( offsetFreqDefine ) {
				case OffsetFreqDefineType.OffsetFromChSpcAndIntegBw:
				case OffsetFreqDefineType.OffsetFromChSpcAndCarrier:
					lowerSideBoundaryFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
					break;
				default:
					lowerSideBoundaryFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerCarrierIndex].ChSpacingStartFrequency;
					break;
			}
			return lowerSideBoundaryFreq;
		}

		// Calculates a frequency in Hz.
		protected override double CalcUpperSideBaseFrequency( double upperSideBoundaryFreq ) {
			int upperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;
			MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex];
			// Moves half a channel spacing in from the boundary. Example: an upper boundary of
			// 2015 MHz with 10 MHz spacing gives a base of 2010 MHz.
			double upperSideBaseFrequency = upperSideBoundaryFreq - msrCarrierInfo.ChannelSpacing / 2;
			return upperSideBaseFrequency;
		}

		// Calculates a frequency in Hz.
		protected override double CalcLowerSideBaseFrequency( double lowerSideBoundaryFreq ) {
			int lowerCarrierIndex = MsrEntireCarrierInfo.LowerCarrierIndex;
			MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerCarrierIndex];
			// Mirror of the upper side. Example: a lower boundary of 1990 MHz with 10 MHz spacing
			// gives a base of 1995 MHz.
			double lowerSideBaseFrequency = lowerSideBoundaryFreq + msrCarrierInfo.ChannelSpacing / 2;
			return lowerSideBaseFrequency;
		}

		protected override void OnSetupForCalcBoundaryFreq(
			RadioDevice deviceSelection,
			out double upperSideBoundaryFreq,
			out double lowerSideBoundaryFreq ) {

			// The boundaries depend only on carrier info and the offset-define mode, so the device
			// selection does not affect them.
			lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency( 0.0 );
			upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency( 0.0 );
		}

		protected override void OnSetupForPowerRefType( RadioDevice deviceSelection ) {
			PowerRefTypeStateFactory.PowerRefType powerRefTypeSelection =
			CarrierPowerRefType.Value;

			// Maps the power-reference selection onto the engine. MaxPwrCarrierInSubBlock also
			// becomes MaxPwrCarrier, and TotalMulticarriers becomes SingleCarrier. A selection
			// outside these six leaves the engine's previous type and auto mode unchanged.
			if( powerRefTypeSelection == PowerRefTypeStateFactory.PowerRefType.LandRCarriers ) {
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.LandRCarriers;
				m_acprEngine.ReferenceAutoMode = false;
			} else if( powerRefTypeSelection == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier ) {
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MaxPwrCarrier;
				m_acprEngine.ReferenceAutoMode = true;
			} else if( powerRefTypeSelection == PowerRefTypeStateFactory.PowerRefType.CarrierIndex ) {
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.SingleCarrier;
				m_acprEngine.ReferenceAutoMode = true;
			} else if( powerRefTypeSelection == PowerRefTypeStateFactory.PowerRefType.Manual ) {
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.Manual;
				m_acprEngine.ReferenceAutoMode = false;
			} else if( powerRefTypeSelection == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock ) {
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MaxPwrCarrier;
				m_acprEngine.ReferenceAutoMode = true;
			} else if( powerRefTypeSelection == PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers ) {
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.SingleCarrier;
				m_acprEngine.ReferenceAutoMode = true;
			}

			// Manual power and PSD references are written on every call whatever the type, with
			// PSD always converted to dBm/Hz.
			m_acprEngine.PowerReference = GetManualPowerReference( deviceSelection );
			m_acprEngine.PsdReference = GetManualPsdReferenceInDbmPerHz( deviceSelection );
		}

		protected override void SetupReferencCollectors(IEnumerable<AcpChannelParameters> acpChannelParametersArray) {
			IDictionary<object, IReferenceCollector> referenceCollectors = m_acprEngine.ReferenceCollectors;
			MsrAcpMacUtil macUtil = new MsrAcpMacUtil();
			// Reference collectors are set up from the current power-reference type, the one-based
			// CarrierIndex value, the carrier index info and the indices of carriers whose power
			// is present.
			macUtil.SetupReferenceCollectors(referenceCollectors, acpChannelParametersArray, CarrierPowerRefType.Value, CarrierIndex.Value,
				AcprCarrierIndexInfoHolder, DataDictionary, PowerPresentCarrierIndices);
		}

		protected double GetManualPowerReference() {
			// Uses the current device selection; the overloads below read the per-device entry.
			return GetManualPowerReference(DeviceSelectionDataObject.Value);
		}

		protected double GetManualPowerReference(RadioDevice deviceSelection) {
			return GetManualPowerReference(deviceSelection, DataDictionary);
		}

		protected static double GetManualPowerReference( RadioDevice deviceSelection, IDataDictionary dictionary ) {
			IAmplitudeParameterArray powerReferenceArray =
				dictionary.SafeGet<IAmplitudeParameterArray>( "AcpPowerReferenceArray" );

			// The device enum value is cast to int and used as the index into the per-device
			// power-reference array.
			double powerReference = powerReferenceArray[(int)deviceSelection].Value;
			return powerReference;
		}

		protected double GetManualPsdReferenceInDbmPerHz() {
			// Uses the current device selection and m_psdUnit to resolve the manual PSD reference.
			return GetManualPsdReferenceInDbmPerHz(DeviceSelectionDataObject.Value);
		}

		protected double GetManualPsdReferenceInDbmPerHz(RadioDevice deviceSelection) {
			return GetManualPsdReferenceInDbmPerHz( deviceSelection, DataDictionary, m_psdUnit.Value );
		}

		protected double GetManualPsdReferenceInDbmPerHz( RadioDevice deviceSelection, IDataDictionary dataDictionary, PowerSpectralDensityUnit powerSpectralDensityUnit ) {
			IDoubleParameterArray psdReferenceArray = dataDictionary.SafeGet<IDoubleParameterArray>( "AcpPsdReferenceArray" );

			double psdReferenceInDbmPerHz = psdReferenceArray[(int)deviceSelection].Value;
			// A stored value in dBm/MHz is turned into dBm/Hz by subtracting 60 dB, since 1 MHz is
			// 10^6 Hz. Example: -30 dBm/MHz becomes -90 dBm/Hz.
			if( powerSpectralDensityUnit == PowerSpectralDensityUnit.DbmPerMHz ) {
				psdReferenceInDbmPerHz -= 60d;
			}

			return psdReferenceInDbmPerHz;
		}

		protected override void OnSetupForCarrierParams(
			RadioDevice deviceSelection,
			double upperSideBoundaryFreq,
			double lowerSideBoundaryFreq,
			ArrayList carrierParamTable,
			List<double> carrierBoundaryFreqList ) {
			// Carrier order and the index info holder are refreshed before any carrier index is
			// read, so the table matches the current carrier configuration.
			MsrEntireCarrierInfo.CreateMsrAscendingOrderEntireCarrierInfo();
			AcprCarrierIndexInfoHolder.StoreDataFromEntireCarrierInfo();

			int lowerActiveCarrierIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
			int upperActiveCarrierIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;

			m_upperSideBaseFrequency = CalcUpperSideBaseFrequency( upperSideBoundaryFreq );
			m_lowerSideBaseFrequency = CalcLowerSideBaseFrequency( lowerSideBoundaryFreq );

			// Carriers are added in the order of MsrAscendingOrderCarrierIndexList; each entry
			// keeps its own index into MsrCarrierInfoList.
			for( int i = 0; i < NumberOfCarriers.Value; i++ ) {
				int index = MsrEntireCarrierInfo.MsrAscendingOrderCarrierIndexList[i];
				MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[index];
				AcpChannelParameters parameters = new AcpChannelParameters();
				parameters.Name = "Carrier" + index.ToString();
				parameters.IsEnable = true;
				parameters.IsCarrier = true;
				parameters.CarrierIndex = index;
				// CarrierIndex is one-based and index is zero-based. A CarrierIndex of 1 therefore
				// marks carrier 0 as the reference.
				parameters.IsReference = CarrierIndex.Value == index + 1;
				parameters.ReferenceToIndex = -999;
				parameters.IsCarrierPowerPresent = msrCarrierInfo.MeasureOn;
				// The leftmost and rightmost flags mark the outermost active carriers, which can
				// differ from the outermost carriers used for span and boundaries.
				parameters.IsLeftmostCarrier = index == lowerActiveCarrierIndex;
				parameters.IsRightmostCarrier = index == upperActiveCarrierIndex;
				parameters.CenterFrequency = msrCarrierInfo.CarrierFrequency;
				parameters.IntegBW = msrCarrierInfo.ACPMeasNoiseBW;

				// Set info BW
				parameters.InfoBwMode = true; // Always Auto mode.
				parameters.InfoBW = 0;

				// In RBW Integration Method, VideoBW must be greater than RBW.
				if( MeasurementMethod.Value == AclrEnum.MeasurementMethod.RbwIntegration ) {
					// Under RBW integration the video bandwidth is derived from the integration
					// bandwidth; other methods set it to 0.0.
					parameters.VideoBW = CalcVbw_RbwMethod( parameters.IntegBW );
				} else {
					parameters.VideoBW = 0.0; // Don't care
				}

				FilterType filterType = m_filterType.Value;

				// Only Flattop maps to the Flattop filter type; RrcWin and every other type map to
				// Normal.
				if( filterType == FilterType.RrcWin || filterType == FilterType.Flattop ) {
					if( filterType == FilterType.Flattop ) {
						parameters.FilterType = AclrEnum.FilterType.Flattop;
					} else {
						parameters.FilterType = AclrEnum.FilterType.Normal;
					}
				} else {
					parameters.FilterType = AclrEnum.FilterType.Normal;
				}
				// The RRC state comes from each carrier's SEM/ACP method, while alpha is fixed at
				// 0.22 for carriers; inner offsets use their own per-offset alpha array.
				parameters.RrcFilterState = MsrEntireCarrierInfo.MsrCarrierInfoList[index].SEM_ACP_Method;
				parameters.RrcFilterAlpha = 0.22;

				// Outside legacy table mode, the offset setter fills in the power-reference setup
				// for both sides from this measurement's outer-offset values.
				if( !ChannelParametersTableInLegacyMode ) {
					IAcpOuterOffsetSetupValueProvider offsetValueProvider = this;
					AcpOffsetChannelParameterSetter.SetupChannelForPowerReferenceType( offsetValueProvider, parameters, OffsetSideSelection.Both );
				}

				carrierParamTable.Add( parameters );

				// The Measurement normality ranges are taken outside of the measurement bandwidth.
				double serviceFrequency = msrCarrierInfo.ChSpacingStartFrequency;
				// Adds two entries per carrier: the integration band edges around the
				// channel-spacing midpoint. Example: start 1995 MHz, spacing 5 MHz, noise BW 3.84
				// MHz give 1995.58 and 1999.42 MHz.
				carrierBoundaryFreqList.Add(serviceFrequency + msrCarrierInfo.ChannelSpacing / 2 - msrCarrierInfo.ACPMeasNoiseBW / 2);
				carrierBoundaryFreqList.Add(serviceFrequency + msrCarrierInfo.ChannelSpacing / 2 + msrCarrierInfo.ACPMeasNoiseBW / 2);
			}
		}

		protected override void SetupChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary ) {
			// Outer offsets from the base come first, then inner offsets, so inner channels follow
			// the outer ones in the table and update the same boundaries.
			SetupOuterChannelParameters(channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
			SetupInnerChannelParameters(channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
		}

		private void SetupOuterChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary ) {
			base.SetupChannelParameters(channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary );
		}

		private void SetupInnerChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary ) {
			// Inner channels are added only when allocation is non-contiguous, sub-blocks 1 and 2
			// both hold carriers, and at least one inner offset state is on.
			bool setupInnerOffsetRequired = NonContiguousMode && CheckIfSubblockGapExists() && IsThereAnyActiveInnerOffset();

			if (setupInnerOffsetRequired) {
				// Every Offset value gets a lower/upper channel pair, including offsets whose
				// state is off; IsInnerOffsetEnable decides whether each one is enabled.
				foreach (Offset channelEnum in Enum.GetValues(typeof(Offset))) {
					SetupInnerOffsetChannel(channelEnum, channelParametersTable, AcprCarrierIndexInfoHolder, ref lowerOffsetBoundary, ref upperOffsetBoundary);
				}
			}
		}

		private bool IsThereAnyActiveInnerOffset() {
			return !AreAllInnerOffsetsOff();
		}

		private bool AreAllInnerOffsetsOff() {
			bool areAllOffsetsOff = true;

			// Stops at the first state that is on. An empty collection counts as all off, so no
			// inner channels are set up.
			foreach(IBooleanParameter state in InnerOffsetFrequencyState) {
				if(state.Value) {
					areAllOffsetsOff = false;
					break;
				}
			}

			return areAllOffsetsOff;
		}

		private bool NonContiguousMode {
			get {
				// The "CarrierAllocation" enum value is cast to CarrierAllocationType; only
				// NonContiguous enables inner offsets.
				var msrInnerCntg = (CarrierAllocationType)DataDictionary.SafeGet<IEnumParameter>( "CarrierAllocation" ).Value;
				return msrInnerCntg == CarrierAllocationType.NonContiguous;
			}
		}

		private bool CheckIfSubblockGapExists() {
			// Only the gap between sub-block groups 1 and 2 is checked, matching gapIndex 0 in
			// CalculateInnerOffsetCenterFrequency.
			int subblockGapLowerGroupIndex = 1;
			int subblockGapUpperGroupIndex = 2;
			var subblockLow = MsrEntireCarrierInfo.GetSubblockCarrierInfos( subblockGapLowerGroupIndex );
			var subblockHigh = MsrEntireCarrierInfo.GetSubblockCarrierInfos( subblockGapUpperGroupIndex );
			bool isSubblockLowExists = subblockLow.Count > 0;
			bool isSubblockHighExists = subblockHigh.Count > 0;
			return isSubblockLowExists && isSubblockHighExists;
		}

		private void SetupInnerOffsetChannel(Offset channelEnum, IList channelParametersTable, IAcprCarrierIndexInfoHolder acprCarrierIndexInfoHolder, ref double lowerOffsetBoundary, ref double upperOffsetBoundary) {
			int channelIndex = (int)channelEnum;
			// The offset letter follows its enum position: index 0 gives 'A', 1 gives 'B', 2 gives
			// 'C'.
			char channelChar = (char)('A' + channelIndex);

			bool isMeasMethodRBW = MeasurementMethod.Value == AclrEnum.MeasurementMethod.RbwIntegration;

			var channelParameter1 = new AcpChannelParameters();
			// The "_Lower" channel uses the Pos side. Inside the gap, a positive offset is
			// anchored on the highest carrier of the lower sub-block, so it sits next to the lower
			// sub-block.
			channelParameter1.Name = "InnerChannel" + channelChar + "_Lower";
			channelParameter1.IsEnable = IsInnerOffsetEnable(channelEnum, OffsetSideSelection.Pos);
			channelParameter1.IsCarrier = false;
			channelParameter1.IsCarrierPowerPresent = false;
			channelParameter1.CenterFrequency = CalculateInnerOffsetCenterFrequency(channelEnum, OffsetSideSelection.Pos);
			channelParameter1.IntegBW = InnerOffsetIntegrationBandWidth[channelIndex].Value;
			channelParameter1.InfoBwMode = InnerOffsetRbwMode[channelIndex].Value;
			channelParameter1.InfoBW = InnerOffsetResBwArray_Hw[channelIndex].Value;
			// RBW integration derives VBW from the integration bandwidth; other methods take the
			// per-offset inner VBW.
			channelParameter1.VideoBW = isMeasMethodRBW ? CalcVbw_RbwMethod(channelParameter1.IntegBW) : InnerOffsetVideoBandwidth[channelIndex].Value;
			channelParameter1.FilterType = ToAclrFilterType(InnerOffsetFilterTypeArray[channelIndex].Value);
			channelParameter1.RrcFilterState = InnerOffsetMethod[channelIndex].Value;
			channelParameter1.RrcFilterAlpha = InnerOffsetFilterAlphaArray[channelIndex].Value;
			// Reference settings are chosen with isInner true, so IsOffsetOnLowerSide treats the
			// Pos side as the lower side.
			SetupChannelReferenceParameters(channelParameter1, channelIndex, OffsetSideSelection.Pos, true, acprCarrierIndexInfoHolder);
			channelParametersTable.Add(channelParameter1);

			var channelParameter2 = new AcpChannelParameters();
			// The "_Upper" channel uses the Neg side, anchored on the lowest carrier of the upper
			// sub-block.
			channelParameter2.Name = "InnerChannel" + channelChar + "_Upper";
			channelParameter2.IsEnable = IsInnerOffsetEnable(channelEnum, OffsetSideSelection.Neg);
			channelParameter2.IsCarrier = false;
			channelParameter2.IsCarrierPowerPresent = false;
			channelParameter2.CenterFrequency = CalculateInnerOffsetCenterFrequency(channelEnum, OffsetSideSelection.Neg);
			channelParameter2.IntegBW = InnerOffsetIntegrationBandWidth[channelIndex].Value;
			channelParameter2.InfoBwMode = InnerOffsetRbwMode[channelIndex].Value;
			channelParameter2.InfoBW = InnerOffsetResBwArray_Hw[channelIndex].Value;
			channelParameter2.VideoBW = isMeasMethodRBW ? CalcVbw_RbwMethod(channelParameter2.IntegBW) : InnerOffsetVideoBandwidth[channelIndex].Value;
			channelParameter2.FilterType = ToAclrFilterType(InnerOffsetFilterTypeArray[channelIndex].Value);
			channelParameter2.RrcFilterState = InnerOffsetMethod[channelIndex].Value;
			channelParameter2.RrcFilterAlpha = InnerOffsetFilterAlphaArray[channelIndex].Value;
			SetupChannelReferenceParameters(channelParameter2, channelIndex, OffsetSideSelection.Neg, true, acprCarrierIndexInfoHolder);
			channelParametersTable.Add(channelParameter2);

			// Result slots come in pairs per offset: offset A maps to OffsetALower and
			// OffsetALower+1, offset B to the next two, and so on. Names that are already present
			// keep their first slot, so repeated setups add nothing.
			if ( !InnerOffsetNameDictionary.ContainsKey( channelParameter1.Name ) ) {
				InnerOffsetNameDictionary.Add( channelParameter1.Name, InnerResultIndex.OffsetALower + channelIndex * 2 );
			}
			if ( !InnerOffsetNameDictionary.ContainsKey( channelParameter2.Name ) ) {
				InnerOffsetNameDictionary.Add( channelParameter2.Name, InnerResultIndex.OffsetALower + channelIndex * 2 + 1 );
			}
		}

		private void SetupChannelReferenceParameters(AcpChannelParameters channelParameters, int offsetIndex, OffsetSideSelection offsetSide, bool isInner, IAcprCarrierIndexInfoHolder carrierIndexInfo) {
			if (offsetSide == OffsetSideSelection.Both) {
				// Each channel sits on one side, so Both is rejected before any reference fields
				// are written.
				throw new ArgumentOutOfRangeException("offsetSide", "Pos or Neg must be supcified in this method.");
			}

			bool offsetIsOnLowerSide = IsOffsetOnLowerSide(offsetSide, isInner);

			switch(CarrierPowerRefType.Value) {
				case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.CarrierIndex;
					// A cumulative inner offset references the cumulative carrier set. Otherwise
					// each side references the carrier bordering the gap: the highest carrier of
					// the lower sub-block or the lowest carrier of the upper sub-block.
					if (isInner && IsInnerOffsetRefCumulative(offsetIndex)) {
						channelParameters.ReferenceCarrierIndices = carrierIndexInfo.CumulativeRefCarrierIndicies;
					} else if (offsetIsOnLowerSide) {
						channelParameters.ReferenceCarrierIndices = new List<int?>() { carrierIndexInfo.HighestCarrierIndexInLowerSB };
					} else {
						channelParameters.ReferenceCarrierIndices = new List<int?>() { carrierIndexInfo.LowestCarrierIndexInUpperSB };
					}
					break;
				case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
					// A single block, index 0, holds all measure-on carriers; the strongest
					// carrier among them becomes the reference.
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.BlockIndex;
					channelParameters.ReferenceBlockIndices = new List<int>() { 0 };
					channelParameters.BlockInformationsTable = new List<IList<int?>>() { carrierIndexInfo.AllMeasOnCarrierIndicies };
					break;
				case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.CarrierIndex;
					// The reference is the carrier the holder reports as manually chosen, which it
					// reads through the CarrierIndex delegate.
					channelParameters.ReferenceCarrierIndices = new List<int?>() { carrierIndexInfo.ManualCarrierIndex };
					break;
				case PowerRefTypeStateFactory.PowerRefType.Manual:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Manual;
					// Manual power and PSD come from the current device selection, with PSD
					// already converted to dBm/Hz.
					channelParameters.ReferenceManualPowerInDbm = GetManualPowerReference();
					channelParameters.ReferenceManualPsdInDbmPerHz = GetManualPsdReferenceInDbmPerHz();
					break;
				case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.BlockIndex;
					// Block 0 is the lower sub-block and block 1 the upper. A cumulative inner
					// offset references both; any other offset references the block on its own
					// side.
					channelParameters.BlockInformationsTable = new List<IList<int?>>() { carrierIndexInfo.LowerSubblockCarrierIndicies, carrierIndexInfo.UpperSubblockCarrierIndicies };
					if (isInner && IsInnerOffsetRefCumulative(offsetIndex)) {
						channelParameters.ReferenceBlockIndices = new List<int>() { 0, 1 };
					} else {
						channelParameters.ReferenceBlockIndices = new List<int>() { offsetIsOnLowerSide ? 0 : 1 };
					}
					break;
				case PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.CarrierIndex;
					// Every measure-on carrier is listed as a reference carrier, so the reference
					// covers all of them.
					channelParameters.ReferenceCarrierIndices = carrierIndexInfo.AllMeasOnCarrierIndicies;
					break;
				default:
					// Any power-reference type not handled above throws instead of leaving the
					// reference unset.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The side convention flips for inner offsets. Outer offsets use Neg for the lower side,
		/// while inner offsets use Pos, because positive inner offsets start from the top of the
		/// lower sub-block.
		/// </summary>
		private static bool IsOffsetOnLowerSide(OffsetSideSelection offsetSide, bool isInner) {
			bool offsetIsOnLowerSide = true;
			if (isInner) {
				offsetIsOnLowerSide = (offsetSide == OffsetSideSelection.Pos);
			} else {
				offsetIsOnLowerSide = (offsetSide == OffsetSideSelection.Neg);
			}
			return offsetIsOnLowerSide;
		}

		public override PowerRefTypeStateFactory.PowerRefType ReferenceTypeSelection {
			// Returns the stored power-reference selection as is, with none of the remapping done
			// in OnSetupForPowerRefType.
			get { return CarrierPowerRefType.Value; }
		}

		public override IIntParameter ReferenceCarrier {
			get {
				// Picks the per-device entry of the "CarrierIndex" array, using the device
				// selection cast to int.
				var indexArray = DataDictionary.SafeGet<IIntParameterArray>( "CarrierIndex" );
				return indexArray[ ( int ) DeviceSelectionValue ];
			}
		}

		public override double CalculateOffsetCenterFrequency( Offset offsetSelection, OffsetSideSelection offsetSide ) {
			int lowerCarrierIndex = MsrEntireCarrierInfo.LowerCarrierIndex;
			int upperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;

			MsrSingleCarrierInfo lowerMsrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerCarrierIndex];
			MsrSingleCarrierInfo upperMsrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex];

			// The negative side is anchored on the lower outermost carrier and the positive side
			// on the upper one, each with its RAT offset as the center-to-block-edge distance.
			AcpCarrierInfo carrierInfoForNegative = new AcpCarrierInfo() {
				CenterFrequency = lowerMsrCarrierInfo.CarrierFrequency,
				Spacing = lowerMsrCarrierInfo.ChannelSpacing,
				FreqFromCenterToBlockEdge = lowerMsrCarrierInfo.Foffset_RAT
			};

			AcpCarrierInfo carrierInfoForPositive = new AcpCarrierInfo() {
				CenterFrequency = upperMsrCarrierInfo.CarrierFrequency,
				Spacing = upperMsrCarrierInfo.ChannelSpacing,
				FreqFromCenterToBlockEdge = upperMsrCarrierInfo.Foffset_RAT
			};

			// The shared calculator is also set up for inner offsets, so every property is
			// reassigned before each calculation.
			OffsetFrequencyCalculator.OffsetFreqDefine = OffsetFreqDefine;
			OffsetFrequencyCalculator.OffsetIntegBwArray = OffsetIntegrationBandWidth;
			OffsetFrequencyCalculator.OffsetFreqArray = OffsetFrequency;
			OffsetFrequencyCalculator.CarrierInfoForNegative = carrierInfoForNegative;
			OffsetFrequencyCalculator.CarrierInfoForPositive = carrierInfoForPositive;
			return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
		}

		public override bool IsOffsetEnable( Offset offsetSelection, OffsetSideSelection offsetSide ) {
			// An offset is disabled when its band overlaps the interference band. Example: an
			// offset centered at 2020 MHz with 4 MHz BW spans 2018–2022 MHz and overlaps
			// interference from 2021 MHz. Edges that only touch do not count as overlap.
			if( MsrEntireCarrierInfo.InterferencePresent ) {
				double centerFrequency = CalculateOffsetCenterFrequency( offsetSelection, offsetSide );
				double bandwidthOfOffset = OffsetIntegrationBandWidth[ ( int ) offsetSelection ].Value;
				double startFreqOfOffset = centerFrequency - bandwidthOfOffset / 2;
				double stopFreqOfOffset = centerFrequency + bandwidthOfOffset / 2;
				if( MsrEntireCarrierInfo.InterferenceStartFrequency < stopFreqOfOffset &&
				   MsrEntireCarrierInfo.InterferenceStopFrequency > startFreqOfOffset ) {
					return false;
				}
			}

			// With no overlap, or no interference present, the base enable rules decide.
			return base.IsOffsetEnable( offsetSelection, offsetSide );
		}

		protected override bool IsInnerOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide) {
			// Same overlap test as IsOffsetEnable, using the inner-offset center frequency and
			// integration bandwidth.
			if (MsrEntireCarrierInfo.InterferencePresent) {
				double centerFrequency = CalculateInnerOffsetCenterFrequency(offsetSelection, offsetSide);
				double bandwidthOfOffset = InnerOffsetIntegrationBandWidth[(int)offsetSelection].Value;
				double startFreqOfOffset = centerFrequency - bandwidthOfOffset / 2;
				double stopFreqOfOffset = centerFrequency + bandwidthOfOffset / 2;
				if (MsrEntireCarrierInfo.InterferenceStartFrequency < stopFreqOfOffset &&
					MsrEntireCarrierInfo.InterferenceStopFrequency > startFreqOfOffset) {
					return false;
				}
			}

			return base.IsInnerOffsetEnable(offsetSelection, offsetSide);
		}

		protected override void OnProcessResultsCalcUpperAndLowerSideBaseFreq(int numOfChannel, double[] carrierSpacingArray,
			out double upperSideBaseFreq, out double lowerSideBaseFreq) {

			// Base frequencies are recomputed from the current carrier info; the channel count and
			// spacing arguments do not enter into them.
			double upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency( 0.0 );
			double lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency( 0.0 );

			upperSideBaseFreq = CalcUpperSideBaseFrequency( upperSideBoundaryFreq );
			lowerSideBaseFreq = CalcLowerSideBaseFrequency( lowerSideBoundaryFreq );
		}

		protected override void OnProcessResultsSetCarrierResults(int numberOfChannel) {
			// Each carrier result i reads slot i + 6 of the result arrays. Carriers are taken by
			// position in MsrCarrierInfoList, not in ascending order.
			CarrierResultsHolder[] carrierResults = new CarrierResultsHolder[numberOfChannel];
			double psdUnitOffset = 0.0;
			// A 60 dB offset is passed to the reference results when PSD is shown in dBm/MHz;
			// otherwise the offset is 0.
			if( m_psdUnit.Value == PowerSpectralDensityUnit.DbmPerMHz ) {
				psdUnitOffset = 60.0;
			}
			for( int i = 0; i < carrierResults.Length; i++ ) {
				carrierResults[i] = new CarrierResultsHolder();

				MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[i];
				carrierResults[i].IntegBW = msrCarrierInfo.ACPMeasNoiseBW;
				carrierResults[i].CenterFrequency = msrCarrierInfo.CarrierFrequency;

				// Measured carriers report absolute power in dBm; carriers not measured report
				// relative power in dBc.
				if( msrCarrierInfo.MeasureOn ) {
					carrierResults[i].ResultPower = m_averagedAbsResults[i + 6];
					carrierResults[i].ResultUnit = "dBm";
				} else {
					carrierResults[i].ResultPower = m_relPowerResults[i + 6];
					carrierResults[i].ResultUnit = "dBc";
				}

				// The filter text is shown except under RBW integration, where "---" is shown
				// instead.
				if( MeasurementMethod.Value != AclrEnum.MeasurementMethod.RbwIntegration ) {
					carrierResults[i].Filter = MsrEntireCarrierInfo.MsrCarrierInfoList[i].RRCFilterStateText;
				} else {
					carrierResults[i].Filter = "---";
				}
			}

			m_acpResultsHolder.CarrierResults = carrierResults;
			m_acpResultsHolder.TotalCarrierPower = m_totalCarrierPower;
			double totalCarrierWidth = 0.0;
			// Total width sums the noise bandwidth of measured carriers only. Example: three
			// carriers of 5 MHz with two measured give 10 MHz.
			for( int i = 0; i < numberOfChannel; i++ ) {
				MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[i];
				if( msrCarrierInfo.MeasureOn ) {
					totalCarrierWidth += msrCarrierInfo.ACPMeasNoiseBW;
				}
			}
			m_acpResultsHolder.TotalCarrierWidth = totalCarrierWidth;
			m_acpResultsHolder.PsdReference = m_referenceCarrierPsd;

			var utility = new MsrAcpMacUtil();
			// Left and right reference results are read from the engine's outer-left and
			// outer-right collectors with the PSD unit offset.
			LeftmostRefResult = utility.GetReferenceResults( m_acprEngine.ReferenceCollectors, ReferenceCollectType.OuterLeft, psdUnitOffset );
			RightmostRefResult = utility.GetReferenceResults( m_acprEngine.ReferenceCollectors, ReferenceCollectType.OuterRight, psdUnitOffset );
		}

		protected override void OnProcessResultsSelectReferenceCarrier( RadioDevice deviceSelection, int numberOfChannel ) {
			// Runs only when the mode-changed flag and this device's reference mode are both true.
			// It picks the carrier with the highest absolute power, read at slot i + 6.
			if( m_referenceCarrierModeChangedFlag.Value == true && m_referenceCarrierModeArray[( int )deviceSelection].Value == true ) {
				double maxPowerInDbm = -999;
				int maxPowerCarrierIndex = 0;

				for( int i = 0; i < numberOfChannel; i++ ) {
					// The loop ends once 12 + i reaches the result array length.
					if( 12 + i >= m_absPowerResults.Length ) {
						break;
					}
					// The comparison is strict, so on a tie the lower index wins. If no power
					// exceeds -999, index 0 is kept.
					if( m_absPowerResults[( 6 + i )] > maxPowerInDbm ) {
						maxPowerInDbm = m_absPowerResults[( 6 + i )];
						maxPowerCarrierIndex = i;
					}
				}

				// Both flags are cleared after selection, so the search runs again only after the
				// reference mode changes once more.
				m_referenceCarrierArray[( int )deviceSelection].Value = maxPowerCarrierIndex + 1; // one-offset (1, 2, 3 ...)
				m_referenceCarrierModeArray[( int )deviceSelection].Value = true;
				m_numOfCarriersChangedFlag.Value = false;
				m_referenceCarrierModeChangedFlag.Value = false;
			}
		}

		protected override void GetBarDataCollectionForCarriers( int numberOfChannel, double lowerSideBoundaryFrequency,
			Hashtable barDataCollection ) {
			for( int i = 0; i < numberOfChannel; i++ ) {
				// Bars are keyed by 6 + i, matching the carrier result slots, and positioned at
				// each carrier's center frequency.
				ResultBarDataHolder barDataHolder = new ResultBarDataHolder();

				barDataHolder.Index = 6 + i;
				barDataHolder.IntegBw = m_acpResultsHolder.CarrierResults[i].IntegBW;
				// servicIndexnSpacingStartFreq is not used for MSR version.
				barDataHolder.xPosition = m_acpResultsHolder.CarrierResults[i].CenterFrequency;

				barDataHolder.MarginPercent = 7;
				barDataHolder.LimitEnable = false;
				barDataHolder.LimitValue = 0;
				barDataHolder.Visible = true;
				// Carriers with power present show absolute power or PSD. Others show relative
				// values: dBc for total power, dB for PSD.
				if( IndexedCarrierPwrPresent( i ) ) {
					if( ( MeasurementType )m_measurementType.Value == MeasurementType.TPRef ) {
						barDataHolder.ReadoutValue = m_averagedAbsResults[i + 6];
						barDataHolder.ReadoutUnit = "dBm";
					} else {
						barDataHolder.ReadoutValue = m_absPsdResults[i + 6];
						if( m_psdUnit.Value == PowerSpectralDensityUnit.DbmPerHz ) {
							barDataHolder.ReadoutUnit = "dBm/Hz";
						} else {
							barDataHolder.ReadoutUnit = "dBm/MHz";
						}
					}
				} else {
					if( ( MeasurementType )m_measurementType.Value == MeasurementType.TPRef ) {
						barDataHolder.ReadoutValue = m_relPowerResults[i + 6];
						barDataHolder.ReadoutUnit = "dBc";
					} else {
						barDataHolder.ReadoutValue = m_relPsdResults[i + 6];
						barDataHolder.ReadoutUnit = "dB";
					}
				}

				barDataCollection.Add( barDataHolder.Index, barDataHolder );
			}
		}

		protected override double[] ScpiResult1() {
			// Packs the current absolute, relative, PSD and reference results with the
			// power-reference and measurement types; the creator builds the SCPI array from them.
			int numberOfChannel = CalcNumberOfChannels();

			MultiCarrierAcpScpiResultData data = new MultiCarrierAcpScpiResultData() {
				TotalCarrierPsd = m_totalCarrierPsd,
				ReferenceCarrierPsd = m_referenceCarrierPsd,
				RelPsdResults = m_relPsdResults,
				AbsPsdResults = m_absPsdResults,
				TotalCarrierPower = m_totalCarrierPower,
				ReferencePower = m_referencePower,
				AveragedRelResults = m_averagedRelResults,
				AveragedAbsResults = m_averagedAbsResults,
				AcpSingleRefCarrierResultLeft = LeftmostRefResult,
				AcpSingleRefCarrierResultRight = RightmostRefResult,
				PowerRefType = CarrierPowerRefType.Value,
				MeasurementType = MeasType.Value
			};
			AcpScpiResultCreator scpiResultCreator = new MultiCarrierAcpScpiResultCreator();
			double[] scpiResult1 = scpiResultCreator.CreateScpi1Result(numberOfChannel, data);

			return scpiResult1;
		}

		protected override double[] ScpiResult8() {
			// Returns a single NaN when non-contiguous support is off or the result has no inner
			// offsets.
			if (SupportNonContiguous == false || CheckIfResultHasInnerOffsets() == false) {
				return new[] { double.NaN };
			}

			// Result index 1 holds total carrier power; SetScpi8Results fills the rest of the 28
			// slots from the reference and inner-offset arrays.
			double[] retResults = new double[28];
			var resultIsTotalPower = m_measurementType.Value == MeasurementType.TPRef;
			var innerRelAndAbsOffsetResults = GetInnerRelAndAbsOffsetResults(resultIsTotalPower);
			var relResultsForInner = innerRelAndAbsOffsetResults.Item1; // m_averagedRelResultsForInner or m_relPsdResultsForInner
			var absResultsForInner = innerRelAndAbsOffsetResults.Item2; // m_averagedAbsResultsForInner or m_absPsdResultsForInner
			var innerLeftAndRightRefPowers = GetInnerLeftAndRightRefPowers(resultIsTotalPower);
			double scpiResult8_6 = innerLeftAndRightRefPowers.Item1;
			double scpiResult8_7 = innerLeftAndRightRefPowers.Item2;
			
			// TPRef uses the reference power; other measurement types use the reference carrier
			// PSD, matching the inner result arrays chosen above.
			double refPower = resultIsTotalPower ? m_referencePower : m_referenceCarrierPsd;
			retResults[1] = m_totalCarrierPower;
			SetScpi8Results(refPower, scpiResult8_6, scpiResult8_7, relResultsForInner, absResultsForInner, retResults);

			Replace999WithNan(retResults);

			return retResults;
		}

		private Tuple<double[], double[]> GetInnerRelAndAbsOffsetResults(bool isTotalPower) {
			double[] relResultsForInner, absResultsForInner;
			// Item1 is the relative array and Item2 the absolute one; TPRef selects the averaged
			// power arrays, other types the PSD arrays.
			if (isTotalPower) {
				relResultsForInner = m_averagedRelResultsForInner;
				absResultsForInner = m_averagedAbsResultsForInner;
			} else {
				relResultsForInner = m_relPsdResultsForInner;
				absResultsForInner = m_absPsdResultsForInner;
			}
			return new Tuple<double[], double[]>(relResultsForInner, absResultsForInner);
		}

		private Tuple<double, double> GetInnerLeftAndRightRefPowers(bool isTotalPower) {
			double scpiResult8_6 = double.NaN;
			double scpiResult8_7 = double.NaN;

			// Values stay NaN unless the reference type is LandRCarriers or
			// MaxPwrCarrierInSubBlock, the two types that give each sub-block its own reference.
			if (IsLeftAndRightRefRequired()) {
				int lowerRefCarrierIndex = GetLowerSubblockRefCarrierIndexForInner();
				int upperRefCarrierIndex = GetUpperSubblockRefCarrierIndexForInner();
				ICarrierResultsHolder lowerResultsHolder = AcpResults.CarrierResults[lowerRefCarrierIndex];
				ICarrierResultsHolder upperResultsHolder = AcpResults.CarrierResults[upperRefCarrierIndex];

				// Total power uses ResultPower; PSD follows the selected unit, dBm/Hz or dBm/MHz.
				if (isTotalPower) {
					scpiResult8_6 = lowerResultsHolder.ResultPower;
					scpiResult8_7 = upperResultsHolder.ResultPower;
				} else if (m_psdUnit.Value == PowerSpectralDensityUnit.DbmPerHz) {
					scpiResult8_6 = lowerResultsHolder.PsdInDbmPerHz;
					scpiResult8_7 = upperResultsHolder.PsdInDbmPerHz;
				} else {
					scpiResult8_6 = lowerResultsHolder.PsdInDbmPerMHz;
					scpiResult8_7 = upperResultsHolder.PsdInDbmPerMHz;
				}
			}
			return new Tuple<double, double>(scpiResult8_6, scpiResult8_7);
		}

		private bool IsLeftAndRightRefRequired() {
			var powerRefType = CarrierPowerRefType.Value;
			return powerRefType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers ||powerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock;
		}

		private int GetLowerSubblockRefCarrierIndexForInner() {
			// Only results with an available lower side are used, and only their lower reference
			// indices are read.
			Func<IOffsetResultsHolder, bool> lowerResultAvailabilityCheck = (holder) => holder.LowerResultAvailable;
			Func<IOffsetResultsHolder, IList<int>> lowerRefCarrierIndiciesGetter = (holder) => holder.LowerReferenceCarrierIndices;
			var lowerSubblockCarrierIndicies = AcprCarrierIndexInfoHolder.LowerSubblockCarrierIndicies;
			var lowerRefCarrierIndex = GetSubblockRefCarrierIndexFromActiveInnerOffset(lowerResultAvailabilityCheck, lowerRefCarrierIndiciesGetter, lowerSubblockCarrierIndicies);
			return lowerRefCarrierIndex;
		}

		private int GetUpperSubblockRefCarrierIndexForInner() {
			// Only results with an available upper side are used, and only their upper reference
			// indices are read.
			Func<IOffsetResultsHolder, bool> upperResultAvailabilityCheck = (holder) => holder.UpperResultAvailable;
			Func<IOffsetResultsHolder, IList<int>> upperRefCarrierIndiciesGetter = (holder) => holder.UpperReferenceCarrierIndices;
			var upperSubblockCarrierIndicies = AcprCarrierIndexInfoHolder.UpperSubblockCarrierIndicies;
			var upperRefCarrierIndex = GetSubblockRefCarrierIndexFromActiveInnerOffset(upperResultAvailabilityCheck, upperRefCarrierIndiciesGetter, upperSubblockCarrierIndicies);
			return upperRefCarrierIndex;
		}

		private int GetSubblockRefCarrierIndexFromActiveInnerOffset(Func<IOffsetResultsHolder, bool> getOffsetStateFunc,
			Func<IOffsetResultsHolder, IList<int>> getOffsetRefIndicesFunc, ICollection<int?> subblockCarrierIndiciesOfInterest) {
			// Takes the first inner-offset result that passes the check, then returns the first
			// reference index in that result belonging to the sub-block of interest.
			var activeInnerOffsetResult = AcpResults.InnerOffsetResults.FirstOrDefault(getOffsetStateFunc);
			if(activeInnerOffsetResult != null) {
				var refIndices = getOffsetRefIndicesFunc(activeInnerOffsetResult);
				if (refIndices != null) {
					foreach (var refIndex in refIndices) {
						if (subblockCarrierIndiciesOfInterest.Contains(refIndex)) {
							return refIndex;
						}
					}
				}
			}

			// Otherwise a debug assertion is raised and index 0 is returned, which points at the
			// first carrier result.
			AssertUtil.DebugAssert("", false, "Ref carrier index was not available.", "");
			return 0;
		}

		protected override bool IsLeftAndRighReference() {
			// Same two-type test as IsLeftAndRightRefRequired: LandRCarriers or
			// MaxPwrCarrierInSubBlock.
			var powerRefType = CarrierPowerRefType.Value;
			return powerRefType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers || powerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock;
		}

		protected override double InvalidValueDouble {
			get {
				// NaN marks invalid values for this measurement.
				return double.NaN;
			}
		}

		public override IAcprCarrierIndexInfoHolder AcprCarrierIndexInfoHolder
		{
			get
			{
				// Created on first read. The delegate returns the CarrierIndex property, so the
				// holder reads its value when it needs it. Setting null causes a fresh holder on
				// the next read.
				return _acprCarrierIndexInfoHolder ?? (_acprCarrierIndexInfoHolder =
							new MsrAcprCarrierIndexInfoHolder(() => CarrierIndex));
			}
			set
			{
				_acprCarrierIndexInfoHolder = value;
			}
		}

		protected override double CalculateInnerOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide, int gapIndex = 0) {
			// Carrier order is rebuilt first so the sub-block lookups see current carriers.
			// gapIndex 0 selects sub-block groups 1 and 2.
			MsrEntireCarrierInfo.CreateMsrAscendingOrderEntireCarrierInfo();
			var subblockGapLowerGroupIndex = gapIndex + 1;
			var subblockGapUpperGroupIndex = gapIndex + 2;

			AssertUtil.DebugAssert("", MsrEntireCarrierInfo.GetSubblockCarrierInfos(subblockGapLowerGroupIndex).Count > 0, "", "");
			// Returns 0.0 when the upper sub-block group is empty, since there is no gap to place
			// an offset in.
			if (MsrEntireCarrierInfo.GetSubblockCarrierInfos(subblockGapUpperGroupIndex).Count == 0) {
				return 0.0;
			}

			// The negative-side anchor is the lowest carrier of the upper sub-block and the
			// positive-side anchor the highest carrier of the lower sub-block. Offsets thus point
			// into the gap from both edges.
			var lowerCarrierIndex = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(subblockGapUpperGroupIndex).Index;
			var upperCarrierIndex = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(subblockGapLowerGroupIndex).Index;
			MsrSingleCarrierInfo lowerMsrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerCarrierIndex];
			MsrSingleCarrierInfo upperMsrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex];

			AcpCarrierInfo carrierInfoForNegative = new AcpCarrierInfo() {
				CenterFrequency = lowerMsrCarrierInfo.CarrierFrequency,
				Spacing = lowerMsrCarrierInfo.ChannelSpacing,
				FreqFromCenterToBlockEdge = lowerMsrCarrierInfo.Foffset_RAT
			};

			AcpCarrierInfo carrierInfoForPositive = new AcpCarrierInfo() {
				CenterFrequency = upperMsrCarrierInfo.CarrierFrequency,
				Spacing = upperMsrCarrierInfo.ChannelSpacing,
				FreqFromCenterToBlockEdge = upperMsrCarrierInfo.Foffset_RAT
			};

			// The shared calculator switches to the inner define mode, bandwidth and frequency
			// arrays. CalculateOffsetCenterFrequency sets the outer arrays again on its next call.
			OffsetFrequencyCalculator.OffsetFreqDefine = InnerOffsetFreqDefine;
			OffsetFrequencyCalculator.OffsetIntegBwArray = InnerOffsetIntegrationBandWidth;
			OffsetFrequencyCalculator.OffsetFreqArray = InnerOffsetFrequency;
			OffsetFrequencyCalculator.CarrierInfoForNegative = carrierInfoForNegative;
			OffsetFrequencyCalculator.CarrierInfoForPositive = carrierInfoForPositive;
			return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
		}
		#endregion
	}
}
