/*
 * Adds multi-carrier adjacent channel power measurement to AcprMeasurement, keeping one carrier
 * set per radio device in a collection that is given the "Radio Device" parameter to choose
 * between. CreateDataObjects publishes that collection and reworks which parameters and SCPI
 * commands are exposed. Initialize wires three handlers that keep the reference-mode booleans and
 * the PowerReferenceType enum in step for both devices. During setup, the base measurement calls
 * the overridden boundary, span, carrier and offset hooks, which fill AcpChannelParameters tables
 * for carriers, an optional aggregated-bandwidth entry, outer offsets and, for non-contiguous
 * allocations, inner gap offsets, each tagged with its power reference. OnProcessResults removes
 * the aggregated entries, and the result hooks turn the result arrays, whose carrier slots start
 * at index 6, into bar data, reference results and SCPI arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.MAC;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Measurements.MultiCarrier;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using Keysight.NativeMemory;
using Keysight.SA.Data;
using System.Linq;

// This is necessary when we don't build within NOVA.
using DataElement=Keysight.Ccl.Api.UI.DataElement;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;
using Xsa.Measurement.Core;

using BaseParameterArray=BriroDor.Data.BaseParameterArray;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    using AcpReferencePowerKeeper = BriroDor.MAC.AcpReferencePowerKeeper;
	/// <summary>
	/// Multi-carrier ACP measurement.
	/// </summary>
	public class McAcpr : AcprMeasurement
	{
		/// <summary>
		/// Immediate action bound to the ACPower span adjust SCPI command in CreateDataObjects;
		/// running it writes RequiredSpan() into the Span parameter.
		/// </summary>
		private ImmediateAction _adjustSpanToOffset;
		/// <summary>
		/// Registered in DataDictionary under "ApplyCarrConfToOffsLimitForAcp" by CreateDataObjects
		/// and left protected so derived measurements can reach it.
		/// </summary>
		protected ImmediateAction applyCarrierConfig;
		/// <summary>
		/// Backing field for the AcprCarrierIndexInfoHolder property; null means the next read of
		/// the property builds a new McAcprCarrierIndexInfoHolder over the carrier collection.
		/// </summary>
		private IAcprCarrierIndexInfoHolder _acprCarrierIndexInfoHolder;
		/// <summary>
		/// Fetched from the "CommonParametersAdapterRef" dictionary entry in CreateDataObjects;
		/// SetupInnerChannelParameters reads its IsAllocationContiguous flag, so data objects must
		/// be created before any channel setup runs.
		/// </summary>
		private ICommonParametersAdapter _paramsAdapter;
		/// <summary>
		/// Holds one McAcpEntireCarrierInfo per radio device. The span, boundary, carrier and
		/// result methods here all read CurrentCarrierInfo, so they act on whichever device set the
		/// collection currently selects.
		/// </summary>
		protected IMcAcpCarrierInfoCollection _carrierInfoCollection;
		/// <summary>
		/// Not assigned in this class; InitLimitPreset is the hook in which a derived class can
		/// build it.
		/// </summary>
		protected McLimitPreset _limitPreset;

		/// <summary>
		/// The base constructor runs first and InitLimitPreset is then called with the same parent.
		/// Because that method is virtual, an override in a derived class runs before that derived
		/// class's own constructor body, so the override cannot rely on fields that body assigns.
		/// </summary>
		public McAcpr(IApplication parent, IMeasConfig measConfig, MeasMode measMode, int maxNumCarriers)
			:base(parent, measConfig, measMode, maxNumCarriers)
		{
			InitLimitPreset(parent);
		}

		/// <summary>
		/// Empty here. The constructor calls it once, right after base construction, as the place
		/// for derived classes to set up _limitPreset.
		/// </summary>
		protected virtual void InitLimitPreset(IApplication parent)
		{
			
		}

		#region Overrides of AcprbaseMeasurement

		protected internal override int NumOfScpiTraces
		{
			// Ten SCPI traces are reported for this measurement, overriding the base count.
			get { return 10; }
		}

		/// <summary>
		/// return the ref of McAcpCarrierInfo.
		/// </summary>
		/// <returns></returns>
		public override object GetCarrierInfoCollectionRef()
		{
			// Returns the collection object itself, so callers see later device switches and
			// carrier edits through the same reference.
			return _carrierInfoCollection;
		}

		/// <summary>
		/// needs to override when other mode's behavior is different from ACPR measurements.
		/// </summary>
		/// <param name="appName"></param>
		public override void ConstructRelationWithMac(string appName)
		{
			// Base relations are built first and legacy ACP parameter handling is then turned off
			// on the engine, so this is the value left in place after the base setup.
			base.ConstructRelationWithMac(appName);
			m_acprEngine.AcpParametersInLegacyMode = false;
		}

		protected override void CreateDataObjects (StateFactoryManager manager)
		{
			// The base call runs first. The steps below then fetch existing DataDictionary entries
			// and change their limits, defaults, enable states and SCPI bindings.
			base.CreateDataObjects(manager);

			_paramsAdapter =
				(ICommonParametersAdapter)
				DataDictionary.SafeGet("CommonParametersAdapterRef");

			//----Added for being able to select LTE adv app---
			CreateSpecificDataObjects(manager);
			// -------  Create carrier info collection object for being switch.

			var entireCarrierInfo_device0 = new McAcpEntireCarrierInfo(ParentApplication, DataDictionary, MAX_NUM_OF_CARRIERS, RadioDevice.Device1);
			// Two complete carrier sets are built, the first for Device1 and the second for
			// Device2. Each gets its ascending-order view before the collection is made, and
			// OnSetupForCarrierParams and CalculateInnerOffsetCenterFrequency rebuild that view on
			// the current set before reading it.
			var entireCarrierInfo_device1 = new McAcpEntireCarrierInfo(ParentApplication, DataDictionary, MAX_NUM_OF_CARRIERS, RadioDevice.Device2);

			entireCarrierInfo_device1.CreateAscendingOrderEntireCarrierInfo();
			entireCarrierInfo_device0.CreateAscendingOrderEntireCarrierInfo();
			
			// The collection receives the "Radio Device" enum parameter so that its
			// CurrentCarrierInfo can follow the selected device.
			var devSelect = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			_carrierInfoCollection = new McAcpCarrierInfoCollection
				(entireCarrierInfo_device0, entireCarrierInfo_device1, devSelect);

			// Published under "CarrierInfoCollection"; GetCarrierInfoCollectionRef hands out this
			// same object.
			DataDictionary.Add("CarrierInfoCollection", _carrierInfoCollection);
			
			applyCarrierConfig = new ImmediateAction();
			DataDictionary.Add("ApplyCarrConfToOffsLimitForAcp", applyCarrierConfig);

			// The span adjust action takes no method or SCPI parameters and calls
			// AdjustSpanToOffset when triggered.
			_adjustSpanToOffset = new ImmediateAction();
			_adjustSpanToOffset.CallbackDelegate = new Action(AdjustSpanToOffset);
			_adjustSpanToOffset.CustomerVisible = true;
			_adjustSpanToOffset.DisabledErrorMessage = "";
			_adjustSpanToOffset.IsArray = false;
			_adjustSpanToOffset.MethodParameters = null;
			_adjustSpanToOffset.ScpiParameters = null;
			ScpiExtender.SetImmediateActionCommand(_adjustSpanToOffset, "[:SENSe]:ACPower:FREQuency:SPAN:ADJust");

			//PowerReferenceModeArray must be removed to use the McPowerReferenceModeArray.
			//Set this parameter disabled to inhibit this parameter from using.
			for (var devices = 0; devices < 2; devices++)
			{
				// For each of the two devices, the old power-reference-mode flag gets false as
				// both its value and its default, and is disabled both now and by default.
				// Restoring defaults therefore keeps it off and disabled before the array is
				// dropped from ScpiTable below.
				DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray")[devices].DefaultValue = false;
				DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray")[devices].Value = false;
				DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray")[devices].Enabled = false ;
				DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray")[devices].DefaultEnableState = false;
			}

			var powerReferenceState = DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
			// After being forced off, the old array is taken out of ScpiTable. The carrier auto
			// state is bound to "BWCCChannelPowerReferenceAuto" just below instead.
			ScpiTable.Remove(powerReferenceState);

			//AcpReferenceCarrierMode must be removed to use the McReferenceCarrierMode.	
			var referenceCarrierMode = DataDictionary.SafeGet<IBooleanParameterArray>("BWCCChannelPowerReferenceAuto");
			// Command and query use the ACPower path, and the MCPower path is added as an alias.
			// The reference carrier frequency and its auto state below use the same three-call
			// pattern.
			ScpiExtender.SetArrayScpiCommand(referenceCarrierMode, "[:SENSe]:ACPower:CARRier<2>:AUTO[:STATe]", false);
			ScpiExtender.SetArrayScpiQuery(referenceCarrierMode, "[:SENSe]:ACPower:CARRier<2>:AUTO[:STATe]", false);
			ScpiExtender.SetArrayScpiAlias(referenceCarrierMode, "[:SENSe]:MCPower:CARRier<2>:AUTO[:STATe]", true, true, false);

			//AcpReferenceCarrierFrequencyArray must be removed to use the BWCCRefCarrierFreqArray.
			var refCarrierFreq = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");
			ScpiTable.Remove(refCarrierFreq);

			//Set the RPG and Step provider for the Reference carrier frenquency.
			var platformDatabase = (Hashtable)DataDictionary["PlatformDatabase"];
			var refCarrFrequencyArray = DataDictionary.SafeGet<IFrequencyParameterArray>("BWCCRefCarrierFreqArray");
			// Both platform database entries are unboxed as double, so they must hold boxed
			// doubles. The settable reference carrier range is kept 5 inside each end: FreqMin 10
			// and FreqMax 1000 give limits of 15 and 995.
			refCarrFrequencyArray.MaximumValue = (double)platformDatabase["FreqMax"]-5;
			refCarrFrequencyArray.MinimumValue = (double)platformDatabase["FreqMin"]+5;

			// Each element of the reference carrier frequency array gets its own RPG and step
			// provider instances, both built over DataDictionary.
			foreach(IFrequencyParameter refCarrFrequency in refCarrFrequencyArray)
			{
				refCarrFrequency.RpgProvider = new AcpFrequencyRpgProvider(DataDictionary);
				refCarrFrequency.StepProvider = new AcpCenterFrequencyStepProvider(DataDictionary);
			}
			
			//To remove SCPI alias.
			ScpiExtender.SetArrayScpiCommand(refCarrFrequencyArray, "[:SENSe]:ACPower:CARRier<2>:RCFRequency", false);
			ScpiExtender.SetArrayScpiQuery(refCarrFrequencyArray, "[:SENSe]:ACPower:CARRier<2>:RCFRequency", false);
			ScpiExtender.SetArrayScpiAlias(refCarrFrequencyArray, "[:SENSe]:MCPower:RCFRequency<2>", true, true, false);

			//AcpReferenceCarrierFrequencyStateArray must be removed to use the BWCCRefCarrierFreqStateArray.
			var refCarrFrequencyState = 
				DataDictionary.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierFrequencyStateArray");
			ScpiTable.Remove(refCarrFrequencyState);

			//To remove SCPI alias.
			var refCarrFrequencyStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("BWCCRefCarrierFreqStateArray");
			ScpiExtender.SetArrayScpiCommand(refCarrFrequencyStateArray,
				"[:SENSe]:ACPower:CARRier<2>:RCFRequency:AUTO", false);
			ScpiExtender.SetArrayScpiQuery(refCarrFrequencyStateArray,
				"[:SENSe]:ACPower:CARRier<2>:RCFRequency:AUTO", false);
			ScpiExtender.SetArrayScpiAlias(refCarrFrequencyStateArray,
				"[:SENSe]:MCPower:RCFRequency<2>:AUTO", true, true, false);
		}

		//Override this method in oder to change power reference type and carrier info dependency.
		protected override void Initialize ()
		{
			// Handlers are attached only after base.Initialize(). The auto-state and carrier-mode
			// arrays react to both DataTouched and ValueChanged, while PowerReferenceType reacts
			// only to ValueChanged. Together the three handlers below keep these arrays consistent
			// for both devices.
			base.Initialize();
			
			var powerRefMode = DataDictionary.SafeGet<IBooleanParameterArray>("BWCCChannelPowerReferenceAuto");
			var refType = DataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
			var refMode = DataDictionary.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierModeArray");

			foreach(IBooleanParameter mode in powerRefMode)
			{
				mode.DataTouched += McPowerReferenceState_ValueChanged;
				mode.ValueChanged += McPowerReferenceState_ValueChanged;
			}

			foreach(IBooleanParameter refmode in refMode)
			{
				refmode.DataTouched += 	McReferenceCarrierMode_ValueChanged;
				refmode.ValueChanged +=	McReferenceCarrierMode_ValueChanged;
			}

			foreach(IEnumParameter type in refType)
			{
				type.ValueChanged += McPowerReferenceType_ValueChanged;
			}
		}

		/// <summary>
		/// Whichever element raised the event, both devices are recomputed: an auto state of true
		/// selects MaxPwrCarrier and false selects Manual. Writing PowerReferenceType can in turn
		/// raise McPowerReferenceType_ValueChanged. The measurement is then aborted and restarted
		/// so the new reference takes effect.
		/// </summary>
		private void McPowerReferenceState_ValueChanged(Object sender, EventArgs e)
		{
			var refType = DataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
			var powerRefMode = DataDictionary.SafeGet<IBooleanParameterArray>("BWCCChannelPowerReferenceAuto");
			
			for(var i = 0; i < 2; i++)
			{
				refType[i].Value = powerRefMode[i].Value ? 
					PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier :
					PowerRefTypeStateFactory.PowerRefType.Manual;
			}
			
			AbortAndRestart();
		}

		/// <summary>
		/// Maps the enum back onto the booleans for each device and writes only when a value
		/// differs. MaxPwrCarrier turns both flags on, Manual turns the auto state off, and
		/// CarrierIndex turns the carrier mode off. LandRCarriers, MaxPwrCarrierInSubBlock and
		/// AggregatedChanBandwidth leave both flags as they are. This handler does not restart the
		/// measurement itself; a flag it changes reaches the other two handlers, which do.
		/// </summary>
		private void McPowerReferenceType_ValueChanged(object sender, EventArgs e)
		{
			var powerRefMode = DataDictionary.SafeGet<IBooleanParameterArray>("BWCCChannelPowerReferenceAuto");
			var refType =
				DataDictionary.SafeGet<IEnumParameterArray<PowerRefTypeStateFactory.PowerRefType>>("PowerReferenceType");
			var refMode = DataDictionary.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierModeArray");

			for(var i = 0; i < 2; i++)
			{
				switch((PowerRefTypeStateFactory.PowerRefType)refType[i].Value)
				{
					case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
						if(!powerRefMode[i].Value)
							powerRefMode[i].Value = true;
						if(!refMode[i].Value)
							refMode[i].Value = true;
						break;
					case PowerRefTypeStateFactory.PowerRefType.Manual:
						if(powerRefMode[i].Value)
							powerRefMode[i].Value = false;
						break;
					case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
						if(refMode[i].Value)
							refMode[i].Value = false;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Mirrors the auto-state handler for the carrier mode array. True selects MaxPwrCarrier
		/// and false selects CarrierIndex for both devices, and then the measurement restarts.
		/// </summary>
		private void McReferenceCarrierMode_ValueChanged(Object sender, EventArgs e)
		{
			var refType = DataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
			var refMode = DataDictionary.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierModeArray");

			for(var i = 0; i < 2; i++)
			{
				refType[i].Value = refMode[i].Value ? 
					PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier :
					PowerRefTypeStateFactory.PowerRefType.CarrierIndex;
			}
			AbortAndRestart();
		}

		/// <summary>
		/// Called from CreateDataObjects after the common adapter is fetched and before the carrier
		/// sets are built. Derived modes override it to register their own state factories in place
		/// of McAcprStateFactory.
		/// </summary>
		protected virtual void CreateSpecificDataObjects(StateFactoryManager manager)
		{
			//---Create state objects.
			manager.Add(new McAcprStateFactory(), true);
		}

		/// <summary>
		/// Used to show carrier PwrOrPSD number(Abs, Rel);
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override bool IndexedCarrierPwrPresent(int index)
		{
			// Reads the MeasureOn flag of the carrier at index in the current device's list.
			// GetBarDataCollectionForCarriers uses it to choose between absolute and relative
			// readouts.
			return _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[index].MeasureOn;
		}
		/// <summary>
		/// Override this virtual method in the derived class LTE method.
		/// </summary>
		/// <param name="manager"></param>
		protected override void CreateTriggerParams(StateFactoryManager manager)
		{
			//Multifuncional: IFtrig, VideoTrigDelay, PdlyTrig, and BBIQ
			manager.Add(new TriggerParamFactory
				(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
				new Types.TriggerSource[1], PeriodTrigSyncSource.NONE, false, true, false),
				true);

			// The trigger factory is given a one-element TriggerSource array holding the enum's
			// default value. After the factory is registered, TriggerParamEvents is built over the
			// same DataDictionary and EventsManager.
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
		}
		
		/// <summary>
		/// Sets the span to the value required by the carriers and offsets.
		/// </summary>
		private void AdjustSpanToOffset()
		{
			// Does nothing when "Span" is missing or is not an IFrequencyParameter; otherwise the
			// value from RequiredSpan is written to it.
			var span = DataDictionary.SafeGet("Span") as IFrequencyParameter;

			if(span != null)
				span.Value = RequiredSpan();
		}

		/// <summary>
		/// Add Trigger Dependen cy Info
		/// </summary>
		protected override void AddTriggerDependencyInfo()
		{
			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
		}

		//This function is used to calculate span.
		public override double RequiredSpan ()
		{
			//Calculate boundaries and required span value.
			var lowerSideBoundaryFrequency = CalcLowerSideBoundaryFrequency(0);
			// Zero is passed because these overrides take the boundaries from the current carrier
			// set and OffsetFreqDefine, whatever width is given.
			var upperSideBoundaryFrequency = CalcUpperSideBoundaryFrequency(0);
			var centerFrequency = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;

			var spanUpper = upperSideBoundaryFrequency - centerFrequency;
			var spanLower = centerFrequency - lowerSideBoundaryFrequency;

			// Each side's distance from the RF bandwidth center is widened by the compensated
			// offset using both sides, and the span is twice the larger side so that it stays
			// centered. Example: with center 1000, boundaries 980 and 1030, and a compensation of
			// 10 on each side, upper is 40, lower is 30 and the span is 80.
			var spanUpperUsingOffset = spanUpper + CompensatedUpperOffset(OffsetSideSelection.Both);
			var spanLowerUsingOffset = spanLower + CompensatedLowerOffset(OffsetSideSelection.Both);

			double adjustedSpan;

			if (spanUpperUsingOffset>spanLowerUsingOffset)
				adjustedSpan = spanUpperUsingOffset*2.0;
			else
				adjustedSpan = spanLowerUsingOffset*2.0;

			//Consider the carrierNoiseSpan in calculating the span value.
			//AcpCarriersMeasNoiseSpan indicates that span is greater than 5MHz.
			var carrierNoiseSpan = _carrierInfoCollection.CurrentCarrierInfo.AcpCarriersMeasNoiseSpan;
			
			// The carrier noise span acts as a floor: with 80 above and a noise span of 100, the
			// result is 100. Math.Ceiling then rounds any fraction up, so 80.2 becomes 81.
			if(adjustedSpan < carrierNoiseSpan)
				adjustedSpan = carrierNoiseSpan;
			
			//Round up the decimal places.
			return Math.Ceiling(adjustedSpan);
			
		}

		// Documented in base class.
		public override void CalcUpperAndLowerSpan(out double upperSpan, out double lowerSpan)
		{
			var carrierNoiseSpan = _carrierInfoCollection.CurrentCarrierInfo.AcpCarriersMeasNoiseSpan;
			
			//Calculate boundaries and required span value.
			var lowerSideBoundaryFrequency = CalcLowerSideBoundaryFrequency(0);
			var upperSideBoundaryFrequency = CalcUpperSideBoundaryFrequency(0);
			var centerFrequency = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;

			var upperSpanNoOffs = upperSideBoundaryFrequency - centerFrequency;
			var lowerSpanNoOffs = centerFrequency - lowerSideBoundaryFrequency;

			// Unlike RequiredSpan, each side keeps its own width and adds only the offset
			// compensation of its own side, Pos above and Neg below, so the two spans can differ.
			upperSpan = upperSpanNoOffs + CompensatedUpperOffset(OffsetSideSelection.Pos);
			lowerSpan = lowerSpanNoOffs + CompensatedLowerOffset(OffsetSideSelection.Neg);

			//Consider the carrierNoiseSpan in calculating the span value.
			//AcpCarriersMeasNoiseSpan indicates that span is greater than 5MHz.
			var carrierSpan = carrierNoiseSpan;
			// Each side is floored at half the carrier noise span. With a noise span of 60 and
			// sides of 20 and 45, the results are 30 and 45.
			var minSpan = carrierSpan/2;
			
			if(upperSpan < minSpan)
				upperSpan = minSpan;

			if(lowerSpan < minSpan)
				lowerSpan = minSpan;
		}
		
		/// <summary>
		/// Override  in derived classes.
		/// </summary>
		/// <returns></returns>
		protected override double CompensatedUpperOffset(OffsetSideSelection selection)
		{
			// The upper side's compensation is based on the channel spacing of the upper carrier.
			// The lower override does the same with LowerCarrierChanSpacing.
			return CompensatedOffset(_carrierInfoCollection.CurrentCarrierInfo.UpperCarrierChanSpacing, selection);
		}

		/// <summary>
		/// Override  in derived classes.
		/// </summary>
		/// <returns></returns>
		protected override double CompensatedLowerOffset(OffsetSideSelection selection)
		{
			return CompensatedOffset(_carrierInfoCollection.CurrentCarrierInfo.LowerCarrierChanSpacing, selection);
		}

		protected override double CalcTotalCarrierWidth()
		{
			var upperSideBoundaryFrequency = CalcUpperSideBoundaryFrequency(0);
			var lowerSideBoundaryFrequency = CalcLowerSideBoundaryFrequency(0);

			// The total width is the distance between the outer boundaries; for example, 980 to
			// 1030 gives 50.
			var totalCarrierWidth = upperSideBoundaryFrequency - lowerSideBoundaryFrequency;

			return totalCarrierWidth;
		}

		protected override double CalcUpperSideBoundaryFrequency(double totalCarrierWidth)
		{
			// The boundary comes from the current carrier set under the present OffsetFreqDefine
			// value, whatever width is passed, which is why callers here pass 0.
			return _carrierInfoCollection.CurrentCarrierInfo.UpperSideBoundaryFreq(OffsetFreqDefine.Value);
		}

		protected override double CalcLowerSideBoundaryFrequency(double totalCarrierWidth)
		{
			return _carrierInfoCollection.CurrentCarrierInfo.LowerSideBoundaryFreq(OffsetFreqDefine.Value);
		}

		protected override double CalcUpperSideBaseFrequency(double upperSideBoundaryFreq)
		{
			// The base frequency lies half an upper channel spacing inside the boundary: a
			// boundary of 1030 with a spacing of 20 gives 1020.
			var upperSideBaseFreq = upperSideBoundaryFreq - _carrierInfoCollection.CurrentCarrierInfo.UpperCarrierChanSpacing/2;
			return upperSideBaseFreq;
		}

		protected override double CalcLowerSideBaseFrequency(double lowerSideBoundaryFreq)
		{
			// Mirrors the upper case: a boundary of 980 with a lower spacing of 20 gives 990.
			var lowerSideBaseFreq = lowerSideBoundaryFreq + _carrierInfoCollection.CurrentCarrierInfo.LowerCarrierChanSpacing/2;
			return lowerSideBaseFreq;
		}

		protected override void OnSetupForCalcBoundaryFreq(RadioDevice deviceSelection,
		                                                   out double upperSideBoundaryFreq,
		                                                   out double lowerSideBoundaryFreq)
		{
			// Both boundaries come from the current carrier set, whichever device is passed in.
			lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency(0);
			upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency(0);
		}

		protected override void OnSetupForPowerRefType(RadioDevice deviceSelection)
		{
			// Maps the UI reference type to the engine's type and auto flag.
			// MaxPwrCarrierInSubBlock is sent as MaximumPowerCarrier and AggregatedChanBandwidth
			// as SpecifyCarrierIndex; the per-channel references for these cases are set in
			// SetupChannelReferenceParameters. A value that matches none of the branches leaves
			// the engine's previous type and flag unchanged.
			var powerRefType = CarrierPowerRefType.Value;

			if(powerRefType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
			{
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.FixedLAndR;
				m_acprEngine.ReferenceAutoMode = false;
			}
			else if(powerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier)
			{
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MaximumPowerCarrier;
				m_acprEngine.ReferenceAutoMode = true;
			}
			else if(powerRefType == PowerRefTypeStateFactory.PowerRefType.CarrierIndex)
			{
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.SpecifyCarrierIndex;
				m_acprEngine.ReferenceAutoMode = true;
			}
			else if(powerRefType == PowerRefTypeStateFactory.PowerRefType.Manual)
			{
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.Manual;
				m_acprEngine.ReferenceAutoMode = false;
			}
			else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
			{
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MaximumPowerCarrier;
				m_acprEngine.ReferenceAutoMode = true;
			}
			else if (powerRefType == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
			{
				m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.SpecifyCarrierIndex;
				m_acprEngine.ReferenceAutoMode = true;
			}

			// The manual power and PSD references are passed to the engine for the given device
			// whatever the type, and the PSD value arrives in dBm/Hz.
			m_acprEngine.PowerReference = GetManualPowerReference(deviceSelection);
			m_acprEngine.PsdReference = GetManualPsdReferenceInDbmPerHz(deviceSelection);
		}

		protected double GetManualPowerReference()
		{
			// Uses the device currently held by DeviceSelectionDataObject. The overload uses the
			// RadioDevice enum value directly as the array index.
			return GetManualPowerReference((RadioDevice)DeviceSelectionDataObject.Value);
		}

		protected double GetManualPowerReference(RadioDevice deviceSelection)
		{
			var powerReference = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
			var referenceValue = powerReference[(int)deviceSelection].Value;

			return referenceValue;
		}

		protected double GetManualPsdReferenceInDbmPerHz()
		{
			return GetManualPsdReferenceInDbmPerHz((RadioDevice)DeviceSelectionDataObject.Value);
		}

		protected double GetManualPsdReferenceInDbmPerHz(RadioDevice deviceSelection)
		{
			var powerSpecDensityReference = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
			var referenceValue = powerSpecDensityReference[(int)deviceSelection].Value;

			// A stored dBm/MHz value is converted to dBm/Hz. One MHz is 10^6 Hz, which is 60 dB,
			// so -30 dBm/MHz becomes -90 dBm/Hz; a dBm/Hz value is returned unchanged.
			if((PowerSpectralDensityUnit)m_psdUnit.Value == PowerSpectralDensityUnit.dBm_MHz)
				referenceValue = referenceValue - 60;

			return referenceValue;
		}

		protected override void SetupReferencCollectors(IEnumerable<AcpChannelParameters> acpChannelParametersArray)
		{
			var referenceCollectors = m_acprEngine.ReferenceCollectors;
			// A new McAcpMacUtil over the carrier collection fills the engine's reference
			// collectors from the channel table, the chosen reference type and carrier index, the
			// index holder and the aggregated-bandwidth index list.
			var macUtil = new McAcpMacUtil(_carrierInfoCollection);

			macUtil.SetupReferenceCollectors(referenceCollectors,
			                                 acpChannelParametersArray,
			                                 CarrierPowerRefType.Value,
			                                 CarrierIndex.Value,
			                                 AcprCarrierIndexInfoHolder,
											 DataDictionary,
											 AggregatedChanBwCarrierIndices);
		}

		private List<int?> AggregatedChanBwCarrierIndices
		{
			get
			{
				// Holds NumberOfCarriers.Value when the current set has active carriers, and is
				// empty otherwise. That value is the CarrierIndex that
				// SetupForAggregatedChanBWParams gives the aggregated entry: with 4 carriers at
				// indices 0 to 3, the aggregated entry is index 4.
				var results = new List<int?>();

				if (_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers != 0)
				{
					results.Add(NumberOfCarriers.Value);
				}

				return results;
			}
		}

		protected override void SetupChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary)
		{
			// The index holder is refreshed from the carrier set first because both setups below
			// read its subblock and reference indices. Outer channels go into the table before
			// inner ones, which ConvertOuterOffsetReferenceSetting relies on because it walks the
			// whole table.
			AcprCarrierIndexInfoHolder.StoreDataFromEntireCarrierInfo();

			SetupOuterChannelParameters(channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
			SetupInnerChannelParameters(channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
		}

		private void SetupOuterChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary)
		{
			// The base fills the table with carriers and outer offsets, and their references are
			// then reworked for multi-carrier use.
			base.SetupChannelParameters(channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
			ConvertOuterOffsetReferenceSetting(channelParametersTable);
		}

		private void SetupInnerChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary)
		{
			// Inner channels are added only when the allocation is not contiguous, the current set
			// has a subblock gap, and at least one inner offset state is on. A lower and an upper
			// channel are then added for every Offset value, and IsEnable decides which of them
			// are measured.
			var performingNonContiguousMeas = !_paramsAdapter.IsAllocationContiguous &&
											   _carrierInfoCollection.CurrentCarrierInfo.IsSubblockGapExists;

			if (performingNonContiguousMeas && IsThereAnyActiveInnerOffset())
			{
				foreach (Offset channelEnum in Enum.GetValues(typeof(Offset)))
				{
					SetupInnerOffsetChannel(channelEnum, channelParametersTable, AcprCarrierIndexInfoHolder, ref lowerOffsetBoundary, ref upperOffsetBoundary);
				}
			}
		}

		private bool IsThereAnyActiveInnerOffset()
		{
			return !AreAllInnerOffsetsOff();
		}

		private bool AreAllInnerOffsetsOff()
		{
			// Stops at the first InnerOffsetFrequencyState element that is true; an empty array
			// counts as all off.
			var allOffsetsAreInactive = true;

			foreach (IBooleanParameter isInnerOffsetRefCumulative in InnerOffsetFrequencyState)
			{
				if (isInnerOffsetRefCumulative.Value)
				{
					allOffsetsAreInactive = false;
					break;
				}
			}

			return allOffsetsAreInactive;
		}

		private void ConvertOuterOffsetReferenceSetting(ArrayList channelParametersTable)
		{
			var referenceType = m_acprEngine.PowerRefType;
			var carrierPowerRefType = CarrierPowerRefType.Value;
			// For MaxPwrCarrierInSubBlock, the converter runs with FixedLAndR, and every
			// non-carrier entry then gets its reference rebuilt from the offset and side parsed
			// from its channel name. Only carriers and outer offsets are in the table at this
			// point, so inner channels are not affected.
			var isThisAnOuterPwrsubblkref = carrierPowerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock;

			if (isThisAnOuterPwrsubblkref)
			{
				// This is dummy data, to avoid the error treatment.
				// There is no meaning for setting fixed l&r power for this function which has no valid input field.
				// The outer power sublock ref function is being calculated through parameter modification,
				// which is done right after this function.
				referenceType = AclrPowerRefTypeSelection.FixedLAndR;
			}

			var converter = new AcpChannelParametersConverter
				{
					ChannelParametersTable = channelParametersTable,
					PowerRefType = referenceType,
					ManualPowerReference = m_acprEngine.PowerReference,
					ManualPsdReference = m_acprEngine.PsdReference,
					UseCarrierAsReference = true
				};

			converter.Execute();

			if (isThisAnOuterPwrsubblkref)
			{
				foreach (AcpChannelParameters channelParameter in channelParametersTable)
				{
					var channelName = channelParameter.Name;
					var thisChannelParamIsACarrier = AcprUtil.JudgeIfThisIsCarrier(channelName);

					if (!thisChannelParamIsACarrier)
					{
						var offsetEnum = AcprUtil.ExtractOffsetFromOffsetName(channelName);
						var offsetSide = AcprUtil.ExtractSideFromOuterOffsetName(channelName);

						SetupChannelReferenceParameters(channelParameter, (int)offsetEnum, offsetSide, false, AcprCarrierIndexInfoHolder);
					}
				}
			}
		}

		private void SetupInnerOffsetChannel(Offset channelEnum, // has to be IList for unittest.
										     IList channelParametersTable,
											 IAcprCarrierIndexInfoHolder acprCarrierIndexInfoHolder,
										     ref double lowerOffsetBoundary,
										     ref double upperOffsetBoundary)
		{
			var offsetIndex = (int) channelEnum;
			// The offset letter comes from the index: index 0 gives 'A' and index 2 gives 'C', so
			// names read like "InnerChannelC_Lower".
			var offsetName = (char) ('A' + offsetIndex);
			var isCfrMeasurementMethod = (AclrEnum.MeasurementMethod)MeasurementMethod.Value == AclrEnum.MeasurementMethod.Cfr;

			var channelParameterLower = new AcpChannelParameters();
			channelParameterLower.Name = "InnerChannel" + offsetName + "_Lower";
			// The _Lower channel uses the Pos side and the _Upper channel the Neg side.
			// IsOffsetOnLowerSide treats an inner Pos offset as lower, so reference selection
			// agrees with these names.
			channelParameterLower.IsEnable = IsInnerOffsetEnable(channelEnum, OffsetSideSelection.Pos);
			channelParameterLower.IsCarrier = false;
			channelParameterLower.IsCarrierPowerPresent = false;
			channelParameterLower.CenterFrequency = CalculateInnerOffsetCenterFrequency(channelEnum, OffsetSideSelection.Pos);
			channelParameterLower.IntegBW = InnerOffsetIntegrationBandWidth[offsetIndex].Value;
			channelParameterLower.InfoBwMode = InnerOffsetRbwMode[offsetIndex].Value;
			channelParameterLower.InfoBW = InnerOffsetResBwArray_Hw[offsetIndex].Value;
			// Under the CFR method, the video bandwidth is derived from the integration bandwidth
			// by CalcVbw_RbwMethod; otherwise the inner offset's own video bandwidth setting is
			// used.
			channelParameterLower.VideoBW = isCfrMeasurementMethod ? CalcVbw_RbwMethod(channelParameterLower.IntegBW) : InnerOffsetVideoBandwidth[offsetIndex].Value;
			channelParameterLower.FilterType = ToAclrFilterType(InnerOffsetFilterTypeArray[offsetIndex].Value);
			channelParameterLower.RrcFilterState = InnerOffsetMethod[offsetIndex].Value;
			channelParameterLower.RrcFilterAlpha = InnerOffsetFilterAlphaArray[offsetIndex].Value;

			SetupChannelReferenceParameters(channelParameterLower, offsetIndex,
											OffsetSideSelection.Pos, true, acprCarrierIndexInfoHolder);
			

			channelParametersTable.Add(channelParameterLower);

			var channelParameterUpper = new AcpChannelParameters();
			channelParameterUpper.Name = "InnerChannel" + offsetName + "_Upper";
			channelParameterUpper.IsEnable = IsInnerOffsetEnable(channelEnum, OffsetSideSelection.Neg);
			channelParameterUpper.IsCarrier = false;
			channelParameterUpper.IsCarrierPowerPresent = false;
			channelParameterUpper.CenterFrequency = CalculateInnerOffsetCenterFrequency(channelEnum, OffsetSideSelection.Neg);
			channelParameterUpper.IntegBW = InnerOffsetIntegrationBandWidth[offsetIndex].Value;
			channelParameterUpper.InfoBwMode = InnerOffsetRbwMode[offsetIndex].Value;
			channelParameterUpper.InfoBW = InnerOffsetResBwArray_Hw[offsetIndex].Value;
			channelParameterUpper.VideoBW = isCfrMeasurementMethod ? CalcVbw_RbwMethod(channelParameterUpper.IntegBW) : InnerOffsetVideoBandwidth[offsetIndex].Value;
			channelParameterUpper.FilterType = ToAclrFilterType(InnerOffsetFilterTypeArray[offsetIndex].Value);
			channelParameterUpper.RrcFilterState = InnerOffsetMethod[offsetIndex].Value;
			channelParameterUpper.RrcFilterAlpha = InnerOffsetFilterAlphaArray[offsetIndex].Value;

			SetupChannelReferenceParameters(channelParameterUpper, offsetIndex,
											 OffsetSideSelection.Neg, true, acprCarrierIndexInfoHolder);
			
			channelParametersTable.Add(channelParameterUpper);

			// Result indices interleave lower and upper, so offset index 2 maps to 4 and 5. Names
			// already registered are skipped, so a repeated setup keeps the first mapping instead
			// of adding it twice.
			if (!InnerOffsetNameDictionary.ContainsKey(channelParameterLower.Name))
				InnerOffsetNameDictionary.Add(channelParameterLower.Name, (InnerResultIndex)(offsetIndex * 2));
			if (!InnerOffsetNameDictionary.ContainsKey(channelParameterUpper.Name))
				InnerOffsetNameDictionary.Add(channelParameterUpper.Name, (InnerResultIndex)(offsetIndex * 2 + 1));
		}

		private void SetupChannelReferenceParameters(AcpChannelParameters channelParameters, int offsetIndex, OffsetSideSelection offsetSide, bool isInner, IAcprCarrierIndexInfoHolder carrierIndexInfo)
		{
			// Only Pos or Neg is accepted, because the side decides which subblock or edge carrier
			// becomes the reference.
			if (offsetSide == OffsetSideSelection.Both)
			{
				throw new ArgumentOutOfRangeException("offsetSide", "Pos or Neg must be supcified in this method.");
			}

			var isOffsetOnLowerSide = IsOffsetOnLowerSide(offsetSide, isInner);

			switch (CarrierPowerRefType.Value)
			{
				case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Carrier;

					// For LandRCarriers, a cumulative inner offset uses the cumulative carrier
					// list. Otherwise a lower-side offset uses the highest carrier of the lower
					// subblock, and an upper-side offset uses the lowest carrier of the upper
					// subblock.
					if (isInner && IsInnerOffsetRefCumulative(offsetIndex))
					{
						channelParameters.ReferenceCarrierIndices = carrierIndexInfo.CumulativeRefCarrierIndicies;
					}
					else if (isOffsetOnLowerSide)
					{
						channelParameters.ReferenceCarrierIndices = new List<int?>
							{
								carrierIndexInfo.HighestCarrierIndexInLowerSB
							};
					}
					else
					{
						channelParameters.ReferenceCarrierIndices = new List<int?>
							{
								carrierIndexInfo.LowestCarrierIndexInUpperSB
							};
					}
					break;
				case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
					// MaxPwrCarrier uses a single block, index 0, made of every carrier whose
					// measurement is on.
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Block;
					channelParameters.ReferenceBlockIndices = new List<int> { 0 };
					channelParameters.BlockInformationsTable = new List<IList<int?>>
						{
							carrierIndexInfo.AllMeasOnCarrierIndicies
						};
					break;
				case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Carrier;
					channelParameters.ReferenceCarrierIndices = new List<int?> { carrierIndexInfo.ManualCarrierIndex };
					break;
				case PowerRefTypeStateFactory.PowerRefType.Manual:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Manual;
					// The manual values come from the device currently selected, not from an
					// argument.
					channelParameters.ReferenceManualPowerInDbm = GetManualPowerReference();
					channelParameters.ReferenceManualPsdInDbmPerHz = GetManualPsdReferenceInDbmPerHz();
					break;
				case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Block;
					// Two blocks are defined, the lower subblock at index 0 and the upper at index
					// 1. A cumulative inner offset references both, and other offsets reference
					// only the block on their own side; for example, an outer Neg offset uses
					// block 0.
					channelParameters.BlockInformationsTable = new List<IList<int?>>
						{
							carrierIndexInfo.LowerSubblockCarrierIndicies,
							carrierIndexInfo.UpperSubblockCarrierIndicies
						};

					if (isInner && IsInnerOffsetRefCumulative(offsetIndex))
						channelParameters.ReferenceBlockIndices = new List<int> { 0, 1 };
					else
						channelParameters.ReferenceBlockIndices = isOffsetOnLowerSide ?
							new List<int> {0} :
							new List<int> {1};
					break;
				case PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth:
					channelParameters.ReferenceType = AcpReferencePowerKeeper.SpecifyReferenceType.Carrier;
					// Points at the aggregated-bandwidth entry, whose carrier index equals
					// NumberOfCarriers.Value.
					channelParameters.ReferenceCarrierIndices = new List<int?>
						{
							NumberOfCarriers.Value
						};
					break;
				default:
					// Any reference type not listed above throws.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Inner and outer offsets read the side in opposite ways: an inner Pos offset and an outer
		/// Neg offset are both on the lower side. CalculateInnerOffsetCenterFrequency builds inner
		/// Pos offsets from the highest carrier of subblock gapIndex + 1.
		/// </summary>
		private static bool IsOffsetOnLowerSide(OffsetSideSelection offsetSide, bool isInner)
		{
			var isOffsetOnLowerSide = true;

			if (isInner)
			{
				isOffsetOnLowerSide = offsetSide == OffsetSideSelection.Pos ? true : false;
			}
			else
			{
				isOffsetOnLowerSide = offsetSide == OffsetSideSelection.Neg ? true : false;
			}

			return isOffsetOnLowerSide;
		}

		protected override void OnProcessResultsCalcUpperAndLowerSideBaseFreq(int numOfChannel, double[] carrierSpacingArray, out double upperSideBaseFreq, out double lowerSideBaseFreq)
		{
			// Both base frequencies are recomputed from the current boundaries, each half a
			// channel spacing inward, rather than from the arguments.
			var upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency(0);
			var lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency(0);

			upperSideBaseFreq = CalcUpperSideBaseFrequency(upperSideBoundaryFreq);
			lowerSideBaseFreq = CalcLowerSideBaseFrequency(lowerSideBoundaryFreq);
		}

		protected override void OnProcessResultsSetCarrierResults(int numberOfChannel)
		{
			var carrierResultsArray = new CarrierResultsHolder[numberOfChannel];

			// Set to 60 for dBm/MHz and 0 otherwise, and passed to the reference result lookups
			// below.
			double psdOffset = 0;

			if ((PowerSpectralDensityUnit)m_psdUnit.Value == PowerSpectralDensityUnit.dBm_MHz)
				psdOffset = 60.0;

			for (var i = 0; i < carrierResultsArray.Length; i++)
			{
				carrierResultsArray[i] = new CarrierResultsHolder();

				// Carrier results occupy elements 6 onward, so carrier i reads element i + 6. A
				// measured carrier reports averaged absolute power in dBm, and any other carrier
				// reports relative power in dBc.
				carrierResultsArray[i].IntegBW = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].ACPMeasNoiseBW;
				carrierResultsArray[i].CenterFrequency = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].CarrierFrequency;
				
				//m_relPowerResults[6]~ are carrier results
				if (_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].MeasureOn)
				{
					carrierResultsArray[i].ResultPower = m_averagedAbsResults[i+6];
					carrierResultsArray[i].ResultUnit = "dBm";
				}
				else
				{
					carrierResultsArray[i].ResultPower = m_relPowerResults[i+6];
					carrierResultsArray[i].ResultUnit = "dBc";
				}

				// Filter text is shown only outside the CFR method; under CFR the text is "---".
				if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value != AclrEnum.MeasurementMethod.Cfr)
					carrierResultsArray[i].Filter = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].RRCFilterStateText;
				else
					carrierResultsArray[i].Filter = "---";
			}

			m_acpResultsHolder.CarrierResults = carrierResultsArray;
			m_acpResultsHolder.TotalCarrierPower = m_totalCarrierPower;
			var carrierNoiseBW = 0.0;
			
			// Total carrier width sums the noise bandwidths of measured carriers only: bandwidths
			// of 18, 18 and 9 with the third carrier off give 36.
			for (var i = 0; i < numberOfChannel; i++)
			{
				if (_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].MeasureOn)
					carrierNoiseBW = carrierNoiseBW + _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].ACPMeasNoiseBW;
			}
			m_acpResultsHolder.TotalCarrierWidth = carrierNoiseBW;
			m_acpResultsHolder.PsdReference = m_referenceCarrierPsd;

			var macUtil = new McAcpMacUtil(_carrierInfoCollection);

			// The left and right outer references are kept in properties and are also packed with
			// the normal reference as elements 0 (normal), 1 (left) and 2 (right). ScpiResult1
			// reads elements 1 and 2 for its left and right reference slots.
			LeftmostRefResult = macUtil.GetReferenceResults(m_acprEngine.ReferenceCollectors,
																			                       ReferenceCollectType.OuterLeft,
																			                       psdOffset);
			RightmostRefResult = macUtil.GetReferenceResults(m_acprEngine.ReferenceCollectors,
																			                        ReferenceCollectType.OuterRight,
																			                        psdOffset);
			
			var referenceResults = new[]
				{
					macUtil.GetReferenceResults(m_acprEngine.ReferenceCollectors,
					                            ReferenceCollectType.Normal,
					                            psdOffset),
					LeftmostRefResult,
					RightmostRefResult
				};
			m_acpResultsHolder.ReferenceResults = referenceResults;
		}

		protected override void OnProcessResultsSelectReferenceCarrier(RadioDevice deviceSelection, int numberOfChannel) // deviceSelect:Device Index (Device1 or Device2)
		{
			// Update Reference Carrier with Max Power.
			if (m_referenceCarrierModeChangedFlag.Value && m_referenceCarrierModeArray[(int)deviceSelection].Value)
			{
				// This runs only when the carrier-mode change flag is set and the device is in
				// max-power mode. The scan keeps the first carrier with the highest absolute
				// power, starting from -999, so ties keep the earlier carrier. The result is
				// stored 1-based, so a maximum at i = 2 sets carrier 3, matching the CarrierIndex
				// check in OnSetupForCarrierParams. Both change flags are cleared afterward, so
				// the search does not run again while they stay false.
				var maxPower = -999.0;
				var carrierIndex = 0;

				for(var i = 0; i < numberOfChannel; i++)
				{
					if(i + 12 >= m_absPowerResults.Length) break;	// Temporary solution.
					if( m_absPowerResults[6+i] > maxPower)
					{
						maxPower = m_absPowerResults[6+i];
						carrierIndex = i;
					}
				}

				m_referenceCarrierArray[(int)deviceSelection].Value = carrierIndex+1;
                m_referenceCarrierModeArray[(int)deviceSelection].Value = true;
				m_numOfCarriersChangedFlag.Value = false;
				m_referenceCarrierModeChangedFlag.Value = false;
			}
		}

		protected override void GetBarDataCollectionForCarriers(int numberOfChannel, double lowerSideBoundaryFrequency,
		                                                        Hashtable barDataCollection)
		{
			for (var i = 0; i < numberOfChannel; i++)
			{
				var barDataHolder = new ResultBarDataHolder();

				// Bars for carriers use keys 6 + i, matching the carrier slots of the result
				// arrays. Hashtable.Add throws if barDataCollection already holds one of these
				// keys.
				barDataHolder.Index = 6 + i;
				barDataHolder.IntegBw = m_acpResultsHolder.CarrierResults[i].IntegBW;
				barDataHolder.xPosition = m_acpResultsHolder.CarrierResults[i].CenterFrequency;
				barDataHolder.MarginPercent = 7;
				barDataHolder.LimitEnable = false;
				barDataHolder.LimitValue = 0.0;
				barDataHolder.Visible = true;

				// Measured carriers show absolute readings and other carriers show relative ones.
				// The total-power type shows power and the other type shows PSD; the absolute PSD
				// unit text follows the PSD unit, while the relative PSD unit is dB.
				if (IndexedCarrierPwrPresent(i))
				{
					if ((MeasurementType) m_measurementType.Value == MeasurementType.TPRef)
					{
						barDataHolder.ReadoutValue = m_averagedAbsResults[i + 6];
						barDataHolder.ReadoutUnit = "dBm";
					}
					else
					{
						barDataHolder.ReadoutValue = m_absPsdResults[i + 6];

						barDataHolder.ReadoutUnit = ((PowerSpectralDensityUnit) m_psdUnit.Value ==
						                             PowerSpectralDensityUnit.dBm_Hz)
						                            ? "dBm/Hz"
						                            : "dBm/MHz";
					}
				}
				else
				{
					if ((MeasurementType) m_measurementType.Value == MeasurementType.TPRef)
					{
						barDataHolder.ReadoutValue = m_relPowerResults[i + 6];
						barDataHolder.ReadoutUnit = "dBc";
					}
					else
					{
						barDataHolder.ReadoutValue = m_relPsdResults[i + 6];
						barDataHolder.ReadoutUnit = "dB";
					}
				}
				barDataCollection.Add(barDataHolder.Index, barDataHolder);
			}
		}


		protected override double[] ScpiResult1()
		{
			/**************************************************************************
			 * Sorting and convert data for SCPI results
			 * scpi_res[0]: 0
			 * scpi_res[1]: Total Tx Power
			 * scpi_res[2]: Left Reference Power (0 when not used)
			 * scpi_res[3]: Right Reference Power or Reference Power
			 * scpi_res[4]: Rel Ofs1 Lower
			 * scpi_res[5]: Abs Ofs1 Lower
			 * scpi_res[6]: Rel Car2(LSB) if exist
			 * scpi_res[7]: Abs Car2(LSB) if exist
			 * scpi_res[8]: Rel Ofs1 Upper
			 * scpi_res[9]: Abs Ofs1 Upper
			 * scpi_res[10]: Rel Car3(LSB) if exist
			 * scpi_res[11]: Abs Car3(LSB) if exist
			 * scpi_res[12]: Rel Ofs2 Lower
			 * scpi_res[13]: Abs Ofs2 Lower
			 * scpi_res[14]: Rel Car4(LSB) if exist
			 * scpi_res[15]: Abs Car4(LSB) if exist
			 * scpi_res[16]: Rel Ofs2 Upper
			 * scpi_res[17]: Abs Ofs2 Upper
			 * scpi_res[18]: Rel Car5(LSB) if exist
			 * scpi_res[19]: Abs Car5(LSB) if exist
			 * scpi_res[20]: Rel Ofs3 Lower
			 * scpi_res[21]: Abs Ofs3 Lower
			 * scpi_res[22]: Rel Car6(LSB) if exist
			 * scpi_res[23]: Abs Car6(LSB) if exist
			 * scpi_res[24]: Rel Ofs3 Upper
			 * scpi_res[25]: Abs Ofs3 Upper
			 * scpi_res[26]: Rel Car7(LSB) if exist
			 * scpi_res[27]: Abs Car7(LSB) if exist
			**************************************************************************/
			int numberOfCarriers = CalcNumberOfChannels();

			double[] scpiRes;

			// In modes MSR, FDDLTEADV, TDDLTEADV and NR5G with LandRCarriers or
			// MaxPwrCarrierInSubBlock, slots 2 and 3 hold separate left and right references from
			// ReferenceResults elements 1 and 2. All other cases put 0 in slot 2 and the single
			// reference in slot 3.
			if ((MeasurementMode == MeasMode.MSR || MeasurementMode == MeasMode.FDDLTEADV || MeasurementMode == MeasMode.TDDLTEADV || MeasurementMode == MeasMode.NR5G) && ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef) && (CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.LandRCarriers || CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock))
			{
				scpiRes = new double[28];
				for(var i=0; i<28; i++)
					scpiRes[i] = -999;	// initialize with invalid value

				scpiRes[0] = 0.0;
				scpiRes[1] = m_totalCarrierPower;
				scpiRes[2] = m_acpResultsHolder.ReferenceResults[1].RefPowerInDBm;
				scpiRes[3] = m_acpResultsHolder.ReferenceResults[2].RefPowerInDBm;
				// Offset elements are read in reverse order: slots 4 and 5 use element 5, slots 8
				// and 9 use element 4, and so on down to slots 24 and 25 using element 0. The
				// interleaved pairs read 6 + numberOfCarriers + k, so with 3 carriers slots 6 and
				// 7 read element 9 and slots 26 and 27 read element 14.
				scpiRes[4] = m_averagedRelResults[5];
				scpiRes[5] = m_averagedAbsResults[5];
				scpiRes[6] = m_averagedRelResults[6 + numberOfCarriers];
				scpiRes[7] = m_averagedAbsResults[6 + numberOfCarriers];
				scpiRes[8] = m_averagedRelResults[4];
				scpiRes[9] = m_averagedAbsResults[4];
				scpiRes[10] = m_averagedRelResults[6 + numberOfCarriers + 1];
				scpiRes[11] = m_averagedAbsResults[6 + numberOfCarriers + 1];
				scpiRes[12] = m_averagedRelResults[3];
				scpiRes[13] = m_averagedAbsResults[3];
				scpiRes[14] = m_averagedRelResults[6 + numberOfCarriers + 2];
				scpiRes[15] = m_averagedAbsResults[6 + numberOfCarriers + 2];
				scpiRes[16] = m_averagedRelResults[2];
				scpiRes[17] = m_averagedAbsResults[2];
				scpiRes[18] = m_averagedRelResults[6 + numberOfCarriers + 3];
				scpiRes[19] = m_averagedAbsResults[6 + numberOfCarriers + 3];
				scpiRes[20] = m_averagedRelResults[1];
				scpiRes[21] = m_averagedAbsResults[1];
				scpiRes[22] = m_averagedRelResults[6 + numberOfCarriers + 4];
				scpiRes[23] = m_averagedAbsResults[6 + numberOfCarriers + 4];
				scpiRes[24] = m_averagedRelResults[0];
				scpiRes[25] = m_averagedAbsResults[0];
				scpiRes[26] = m_averagedRelResults[6 + numberOfCarriers + 5];
				scpiRes[27] = m_averagedAbsResults[6 + numberOfCarriers + 5];
			}
			else if ((MeasurementMode == MeasMode.MSR || MeasurementMode == MeasMode.FDDLTEADV || MeasurementMode == MeasMode.TDDLTEADV || MeasurementMode == MeasMode.NR5G) && ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef) && (CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.LandRCarriers || CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock))
			{
				scpiRes = new double[28];
				for(var i=0; i<28; i++)
					scpiRes[i] = -999;	// initialize with invalid value

				scpiRes[0] = 0.0;
				scpiRes[1] = m_totalCarrierPsd;
				scpiRes[2] = m_acpResultsHolder.ReferenceResults[1].RefPsd;
				scpiRes[3] = m_acpResultsHolder.ReferenceResults[2].RefPsd;
				scpiRes[4] = m_relPsdResults[5];
				scpiRes[5] = m_absPsdResults[5];
				scpiRes[6] = m_relPsdResults[6 + numberOfCarriers];
				scpiRes[7] = m_absPsdResults[6 + numberOfCarriers];
				scpiRes[8] = m_relPsdResults[4];
				scpiRes[9] = m_absPsdResults[4];
				scpiRes[10] = m_relPsdResults[6 + numberOfCarriers + 1];
				scpiRes[11] = m_absPsdResults[6 + numberOfCarriers + 1];
				scpiRes[12] = m_relPsdResults[3];
				scpiRes[13] = m_absPsdResults[3];
				scpiRes[14] = m_relPsdResults[6 + numberOfCarriers + 2];
				scpiRes[15] = m_absPsdResults[6 + numberOfCarriers + 2];
				scpiRes[16] = m_relPsdResults[2];
				scpiRes[17] = m_absPsdResults[2];
				scpiRes[18] = m_relPsdResults[6 + numberOfCarriers + 3];
				scpiRes[19] = m_absPsdResults[6 + numberOfCarriers + 3];
				scpiRes[20] = m_relPsdResults[1];
				scpiRes[21] = m_absPsdResults[1];
				scpiRes[22] = m_relPsdResults[6 + numberOfCarriers + 4];
				scpiRes[23] = m_absPsdResults[6 + numberOfCarriers + 4];
				scpiRes[24] = m_relPsdResults[0];
				scpiRes[25] = m_absPsdResults[0];
				scpiRes[26] = m_relPsdResults[6 + numberOfCarriers + 5];
				scpiRes[27] = m_absPsdResults[6 + numberOfCarriers + 5];
			}
			else
			{
				scpiRes = new double[28];
				for(var i=0; i<28; i++)
					scpiRes[i] = -999;	// initialize with invalid value

				scpiRes[0] = 0.0;
				scpiRes[2] = 0.0;

				// When the type is neither TPRef nor PSDRef, only slots 0 and 2 are set and every
				// other slot stays at -999.
				if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
				{	// TotalPwr
					scpiRes[1] = m_totalCarrierPower;
					scpiRes[3] = m_referencePower;
					scpiRes[4] = m_averagedRelResults[5];
					scpiRes[5] = m_averagedAbsResults[5];
					scpiRes[6] = m_averagedRelResults[6 + numberOfCarriers];
					scpiRes[7] = m_averagedAbsResults[6 + numberOfCarriers];
					scpiRes[8] = m_averagedRelResults[4];
					scpiRes[9] = m_averagedAbsResults[4];
					scpiRes[10] = m_averagedRelResults[6 + numberOfCarriers + 1];
					scpiRes[11] = m_averagedAbsResults[6 + numberOfCarriers + 1];
					scpiRes[12] = m_averagedRelResults[3];
					scpiRes[13] = m_averagedAbsResults[3];
					scpiRes[14] = m_averagedRelResults[6 + numberOfCarriers + 2];
					scpiRes[15] = m_averagedAbsResults[6 + numberOfCarriers + 2];
					scpiRes[16] = m_averagedRelResults[2];
					scpiRes[17] = m_averagedAbsResults[2];
					scpiRes[18] = m_averagedRelResults[6 + numberOfCarriers + 3];
					scpiRes[19] = m_averagedAbsResults[6 + numberOfCarriers + 3];
					scpiRes[20] = m_averagedRelResults[1];
					scpiRes[21] = m_averagedAbsResults[1];
					scpiRes[22] = m_averagedRelResults[6 + numberOfCarriers + 4];
					scpiRes[23] = m_averagedAbsResults[6 + numberOfCarriers + 4];
					scpiRes[24] = m_averagedRelResults[0];
					scpiRes[25] = m_averagedAbsResults[0];
					scpiRes[26] = m_averagedRelResults[6 + numberOfCarriers + 5];
					scpiRes[27] = m_averagedAbsResults[6 + numberOfCarriers + 5];
				}
				else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
				{
					scpiRes[1] = m_totalCarrierPsd;
					scpiRes[3] = m_referenceCarrierPsd;
					scpiRes[4] = m_relPsdResults[5];
					scpiRes[5] = m_absPsdResults[5];
					scpiRes[6] = m_relPsdResults[6 + numberOfCarriers];
					scpiRes[7] = m_absPsdResults[6 + numberOfCarriers];
					scpiRes[8] = m_relPsdResults[4];
					scpiRes[9] = m_absPsdResults[4];
					scpiRes[10] = m_relPsdResults[6 + numberOfCarriers + 1];
					scpiRes[11] = m_absPsdResults[6 + numberOfCarriers + 1];
					scpiRes[12] = m_relPsdResults[3];
					scpiRes[13] = m_absPsdResults[3];
					scpiRes[14] = m_relPsdResults[6 + numberOfCarriers + 2];
					scpiRes[15] = m_absPsdResults[6 + numberOfCarriers + 2];
					scpiRes[16] = m_relPsdResults[2];
					scpiRes[17] = m_absPsdResults[2];
					scpiRes[18] = m_relPsdResults[6 + numberOfCarriers + 3];
					scpiRes[19] = m_absPsdResults[6 + numberOfCarriers + 3];
					scpiRes[20] = m_relPsdResults[1];
					scpiRes[21] = m_absPsdResults[1];
					scpiRes[22] = m_relPsdResults[6 + numberOfCarriers + 4];
					scpiRes[23] = m_absPsdResults[6 + numberOfCarriers + 4];
					scpiRes[24] = m_relPsdResults[0];
					scpiRes[25] = m_absPsdResults[0];
					scpiRes[26] = m_relPsdResults[6 + numberOfCarriers + 5];
					scpiRes[27] = m_absPsdResults[6 + numberOfCarriers + 5];
				}
			}
			// The shared helper handles NaN entries before the array is returned, so the reply
			// uses -999 as its invalid marker.
			AcprMeasurement.ConvertNanToNegative999InArray(scpiRes);
			return scpiRes;
		}

		protected override double[] ScpiResult8()
		{
			// A single NaN is returned when non-contiguous support is off or the results contain
			// no inner offsets.
			if (!SupportNonContiguous || !CheckIfResultHasInnerOffsets())
			{
				return new[] { double.NaN };
			}

			// Slot 0 keeps the array's default of 0 and slot 1 gets total carrier power.
			// SetScpi8Results fills the remaining slots from the reference values and the inner
			// relative and absolute arrays chosen below.
			var result = new double[28];
			double[] relResults;
			double[] absResults;

			var isTotalPower = (MeasurementType)m_measurementType.Value == MeasurementType.TPRef;
			var innerOffsetResults = GetInnerRelAndAbsOffsetResults(isTotalPower);

			relResults = innerOffsetResults.Item1;
			absResults = innerOffsetResults.Item2;

			double innerLeftRefPower;
			double innerRightRefPower;
			var innerRefPowers = GetInnerLeftAndRightRefPowers(isTotalPower);

			innerLeftRefPower = innerRefPowers.Item1;
			innerRightRefPower = innerRefPowers.Item2;

			// The reference is power for the total-power type and carrier PSD otherwise. The inner
			// left and right references stay NaN unless left-and-right referencing is in use.
			var refPower = isTotalPower ? m_referencePower : m_referenceCarrierPsd;

			result[1] = m_totalCarrierPower;

			SetScpi8Results(refPower, innerLeftRefPower, innerRightRefPower, relResults, absResults, result);

			AcprMeasurement.Replace999WithNan(result);

			return result;
		}

		private Tuple<double[], double[]> GetInnerRelAndAbsOffsetResults(bool isTotalPower)
		{
			double[] relResults;
			double[] absResults;

			// The total-power type uses the averaged inner power arrays and any other type uses
			// the inner PSD arrays. Both are returned by reference, as held.
			if (isTotalPower)
			{
				relResults = m_averagedRelResultsForInner;
				absResults = m_averagedAbsResultsForInner;
			}
			else
			{
				relResults = m_relPsdResultsForInner;
				absResults = m_absPsdResultsForInner;
			}

			return new Tuple<double[], double[]>(relResults, absResults);
		}

		private Tuple<double, double> GetInnerLeftAndRightRefPowers(bool isTotalPower)
		{
			var innerLeftRefPower = double.NaN;
			var innerRightRefPower = double.NaN;

			// The left and right references come from the reference carriers found for the lower
			// and upper subblocks, with PSD taken in the unit currently selected.
			if (IsLeftAndRightRefRequired())
			{
				var lowerRefCarrierIndex = GetLowerSubblockRefCarrierIndexForInner();
				var upperRefCarrierIndex = GetUpperSubblockRefCarrierIndexForInner();

				var lowerRefInfo = AcpResults.CarrierResults[lowerRefCarrierIndex];
				var upperRefInfo = AcpResults.CarrierResults[upperRefCarrierIndex];

				if (isTotalPower)
				{
					innerLeftRefPower = lowerRefInfo.ResultPower;
					innerRightRefPower = upperRefInfo.ResultPower;
				}
				else if ((PowerSpectralDensityUnit)m_psdUnit.Value == PowerSpectralDensityUnit.dBm_Hz)
				{
					innerLeftRefPower = lowerRefInfo.PsdInDbmPerHz;
					innerRightRefPower = upperRefInfo.PsdInDbmPerHz;
				}
				else
				{
					innerLeftRefPower = lowerRefInfo.PsdInDbmPerMHz;
					innerRightRefPower = upperRefInfo.PsdInDbmPerMHz;
				}
			}

			return new Tuple<double, double>(innerLeftRefPower, innerRightRefPower);
		}

		private bool IsLeftAndRightRefRequired()
		{
			return CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.LandRCarriers ||
				   CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock;
		}

		private int GetLowerSubblockRefCarrierIndexForInner()
		{
			// The lower side checks each inner result's LowerResultAvailable flag and lower
			// reference indices against the lower subblock carriers. The upper method does the
			// same with the upper members.
			Func<IOffsetResultsHolder, bool> getOffsetStateFunc = holder => holder.LowerResultAvailable;
			Func<IOffsetResultsHolder, IList<int>> getOffsetRefIndicesFunc = holder => holder.LowerReferenceCarrierIndices;
			var subblockCarrierIndiciesOfInterest = AcprCarrierIndexInfoHolder.LowerSubblockCarrierIndicies;
			var lowerSubblockRefCarrierIndex = GetSubblockRefCarrierIndexFromActiveInnerOffset(getOffsetStateFunc, getOffsetRefIndicesFunc, subblockCarrierIndiciesOfInterest);
			
			return lowerSubblockRefCarrierIndex;
		}

		private int GetUpperSubblockRefCarrierIndexForInner()
		{
			Func<IOffsetResultsHolder, bool> getOffsetStateFunc = holder => holder.UpperResultAvailable;
			Func<IOffsetResultsHolder, IList<int>> getOffsetRefIndicesFunc = holder => holder.UpperReferenceCarrierIndices;
			var subblockCarrierIndiciesOfInterest = AcprCarrierIndexInfoHolder.UpperSubblockCarrierIndicies;
			var upperSubblockRefCarrierIndex = GetSubblockRefCarrierIndexFromActiveInnerOffset(getOffsetStateFunc, getOffsetRefIndicesFunc, subblockCarrierIndiciesOfInterest);
			
			return upperSubblockRefCarrierIndex;
		}

		private int GetSubblockRefCarrierIndexFromActiveInnerOffset(Func<IOffsetResultsHolder, bool> getOffsetStateFunc, Func<IOffsetResultsHolder, IList<int>> getOffsetRefIndicesFunc, ICollection<int?> subblockCarrierIndiciesOfInterest)
		{
			// Takes the first inner offset result whose side is available and returns the first of
			// its reference indices that is in the subblock of interest; for example, references
			// [1, 3] against subblock {0, 1} give 1. With no match, a debug assertion fires and 0
			// is returned, so the caller then reads carrier 0's result.
			var activeInnerOffset = AcpResults.InnerOffsetResults.FirstOrDefault(getOffsetStateFunc);

			if (activeInnerOffset != null)
			{
				var offsetRefIndicies = getOffsetRefIndicesFunc(activeInnerOffset);

				if (offsetRefIndicies != null)
				{
					foreach (var offsetRefIndex in offsetRefIndicies)
					{
						var isOffsetRefIndexOfSubblockOfInterest = subblockCarrierIndiciesOfInterest.Contains(offsetRefIndex);

						if (isOffsetRefIndexOfSubblockOfInterest)
						{
							return offsetRefIndex;
						}
					}
				}
			}

			AssertUtil.DebugAssert("", false, "Ref carrier index was not available.");
			return 0;
		}
		protected override bool IsLeftAndRighReference()
		{
			var carrierPowerType = CarrierPowerRefType.Value;
			// Same test as IsLeftAndRightRefRequired: true only for LandRCarriers and
			// MaxPwrCarrierInSubBlock.
			return carrierPowerType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers || 
			       carrierPowerType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock;
		}

		protected override double InvalidValueDouble
		{
			// NaN marks invalid values for this measurement.
			get { return Double.NaN; }
		}

		#endregion


		#region Implementation of IMcAcprMeasurement

		public override IAcprCarrierIndexInfoHolder AcprCarrierIndexInfoHolder
		{
			get
			{
				// Created on first read. The lambda reads CarrierIndex each time it is invoked,
				// rather than copying its current value.
				return _acprCarrierIndexInfoHolder
						?? (_acprCarrierIndexInfoHolder = new McAcprCarrierIndexInfoHolder(_carrierInfoCollection, () => CarrierIndex));
			}
			// Assigning null makes the next read build a fresh holder.
			set { _acprCarrierIndexInfoHolder = value; }
		}

		#region Overrides of AcprbaseMeasurement

		protected override void OnSetupForCarrierParams(RadioDevice deviceSelection, double upperSideBoundaryFreq, double lowerSideBoundaryFreq,
														ArrayList carrierParamTable, List<double> carrierBoundaryFreqList)
		{
			// setup carrier parameters
			_carrierInfoCollection.CurrentCarrierInfo.CreateAscendingOrderEntireCarrierInfo();

			// The ascending order is rebuilt first so that the loop walks carriers from lowest to
			// highest frequency. The outermost active indices mark which carriers are leftmost and
			// rightmost.
			var lowerCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.LowerActiveCarrierIndex;
			var upperCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.UpperActiveCarrierIndex;

			m_upperSideBaseFrequency = CalcUpperSideBaseFrequency(upperSideBoundaryFreq);
			m_lowerSideBaseFrequency = CalcLowerSideBaseFrequency(lowerSideBoundaryFreq);

			for (int i = 0; i < NumberOfCarriers.Value; i++)
			{
				// i is the position in frequency order, and currentCarrIndex is the carrier's own
				// index, used for its name, its lookup and its reference check.
				var currentCarrIndex = _carrierInfoCollection.CurrentCarrierInfo.AcpAscendingOrderCarrierIndexList[i];
				var currentCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[currentCarrIndex];

				var acpChannelParamsOfCarrier = new AcpChannelParameters();

				acpChannelParamsOfCarrier.Name = "Carrier" + currentCarrIndex;
				acpChannelParamsOfCarrier.IsEnable = true;
				acpChannelParamsOfCarrier.IsCarrier = true;
				acpChannelParamsOfCarrier.CarrierIndex = currentCarrIndex;

				if (CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
				{
					acpChannelParamsOfCarrier.IsReference = false;
				}
				else
				{
					// CarrierIndex is 1-based, so a value of 2 marks the carrier whose index is 1.
					// With the aggregated-bandwidth type, no real carrier is marked as reference.
					acpChannelParamsOfCarrier.IsReference = CarrierIndex.Value == currentCarrIndex + 1 ? true : false;					
				}

				acpChannelParamsOfCarrier.ReferenceToIndex = -999;
				acpChannelParamsOfCarrier.IsCarrierPowerPresent = currentCarrierInfo.MeasureOn;
				acpChannelParamsOfCarrier.IsLeftmostCarrier = (currentCarrIndex == lowerCarrierIndex);
				acpChannelParamsOfCarrier.IsRightmostCarrier = (currentCarrIndex == upperCarrierIndex);
				acpChannelParamsOfCarrier.CenterFrequency = currentCarrierInfo.CarrierFrequency;
				acpChannelParamsOfCarrier.IntegBW = currentCarrierInfo.ACPMeasNoiseBW;
				acpChannelParamsOfCarrier.InfoBwMode = true;
				acpChannelParamsOfCarrier.InfoBW = 0.0;


				// It is wrong because VBW is computed by min(integ_bw, resbw_hw) in HW way.
				// For EVM, CFR method is only available so that there is no need to modify it later.
				if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value == AclrEnum.MeasurementMethod.Cfr)
				{
					acpChannelParamsOfCarrier.VideoBW = CalcVbw_RbwMethod(acpChannelParamsOfCarrier.IntegBW);		
				}
				else
				{
					acpChannelParamsOfCarrier.VideoBW = 0.0;
				}

				// Flattop maps to FlatTop, while RRC and any other value map to RootRaisedCosine;
				// SetupForAggregatedChanBWParams uses the same mapping.
				switch ((FilterType) m_filterType.Value)
				{
					case FilterType.Flattop:
						acpChannelParamsOfCarrier.FilterType = AclrEnum.FilterType.FlatTop;
						break;
					case FilterType.RRC:
						acpChannelParamsOfCarrier.FilterType = AclrEnum.FilterType.RootRaisedCosine;
						break;
					default:
						acpChannelParamsOfCarrier.FilterType = AclrEnum.FilterType.RootRaisedCosine;
						break;
				}

				acpChannelParamsOfCarrier.RrcFilterState = currentCarrierInfo.Method;
				acpChannelParamsOfCarrier.RrcFilterAlpha = currentCarrierInfo.RRCFilterAlpha;
				
				carrierParamTable.Add(acpChannelParamsOfCarrier);

				// The carrier's boundary is the midpoint of its channel spacing, with half the
				// noise bandwidth on each side. For example, a start of 100 MHz, a spacing of 20
				// MHz and a noise bandwidth of 18 MHz give 101 MHz to 119 MHz. Like the other
				// fields, this reads the carrier at ascending index
				// currentCarrIndex.
				var carrierFrequency = currentCarrierInfo.ChSpacingStartFrequency; // This is to calc the left edge of left carrier in Non-contiguous allocation. With this, we could calc left edge freq for other allocation(such as sub-block gap) as similar way.
				carrierBoundaryFreqList.Add(carrierFrequency + currentCarrierInfo.ChannelSpacing / 2 - currentCarrierInfo.ACPMeasNoiseBW / 2);	// lower frequency
				carrierBoundaryFreqList.Add(carrierFrequency + currentCarrierInfo.ChannelSpacing / 2 + currentCarrierInfo.ACPMeasNoiseBW / 2);	// upper frequency
			}

			// The aggregated entry is added only after all real carriers, so its index
			// NumberOfCarriers.Value follows the last real carrier index.
			if(CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
			{
				SetupForAggregatedChanBWParams(carrierParamTable);
			}
		}
		private void SetupForAggregatedChanBWParams(ArrayList carrierParamTable)
		{
			// Exactly one aggregated entry is built. With no active carriers its width is 0, it is
			// centered on the carrier reference frequency, and it is not marked as the reference.
			var noOfAggregateParams = 1;
			var aggregatedChanBW = 0.0;
			var aggregatedChanBWCentreFreq = _carrierInfoCollection.CurrentCarrierInfo.CarrierRefFrequency;

			if(_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers != 0)
			{
				aggregatedChanBW = _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBw;
				aggregatedChanBWCentreFreq = _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBwCenterFreq;
			}

			for (var i = 0; i < noOfAggregateParams; i++)
			{
				var acpParamsOfAggregateChanBW = new AcpChannelParameters();

				acpParamsOfAggregateChanBW.Name = "AggregatedChanBw" + i;
				acpParamsOfAggregateChanBW.IsEnable = true;
				acpParamsOfAggregateChanBW.IsCarrier = true;
				acpParamsOfAggregateChanBW.CarrierIndex = NumberOfCarriers.Value + i;

				//When no active carriers, let point to others.
				acpParamsOfAggregateChanBW.IsReference = _carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers == 0 ? false : true;
				acpParamsOfAggregateChanBW.IsCarrierPowerPresent = true;
				// The entry is measured but does not add to total carrier power.
				acpParamsOfAggregateChanBW.ContributeToCarrierTotalPower = false;
				acpParamsOfAggregateChanBW.CenterFrequency = aggregatedChanBWCentreFreq;
				acpParamsOfAggregateChanBW.IntegBW = aggregatedChanBW;
				acpParamsOfAggregateChanBW.InfoBwMode = true;
				acpParamsOfAggregateChanBW.InfoBW = 0.0;

				// It is wrong because VBW is computed by min(integ_bw, resbw_hw) in HW way.
				// For EVM, CFR method is only available so that there is no need to modify it later.
				if ((AclrEnum.MeasurementMethod) MeasurementMethod.Value == AclrEnum.MeasurementMethod.Cfr)
				{
					acpParamsOfAggregateChanBW.VideoBW = CalcVbw_RbwMethod(acpParamsOfAggregateChanBW.IntegBW);
				}
				else
				{
					acpParamsOfAggregateChanBW.VideoBW = 0.0;
				}
				switch ((FilterType) m_filterType.Value)
				{
					case FilterType.Flattop:
						acpParamsOfAggregateChanBW.FilterType = AclrEnum.FilterType.FlatTop;
						break;
					case FilterType.RRC:
						acpParamsOfAggregateChanBW.FilterType = AclrEnum.FilterType.RootRaisedCosine;
						break;
					default:
						acpParamsOfAggregateChanBW.FilterType = AclrEnum.FilterType.RootRaisedCosine;
						break;
				}
				carrierParamTable.Add(acpParamsOfAggregateChanBW);
			}	
		}
		/// <summary>
		/// Calculate Offset Center Freq.
		/// </summary>
		/// <param name="offsetSelection"></param>
		/// <param name="offsetSide"></param>
		/// <returns></returns>
		public override double CalculateOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide)
		{
			// Outer offsets are placed from the lowest and highest carriers of the current set:
			// the lowest supplies the negative-side info and the highest the positive-side info.
			// OffsetFrequencyCalculator is shared with CalculateInnerOffsetCenterFrequency, which
			// loads inner arrays into it, so each call sets all five properties again before
			// calculating.
			var lowerCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.LowerCarrierIndex;
			var upperCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.UpperCarrierIndex;

			var lowerCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[lowerCarrierIndex];
			var upperCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[upperCarrierIndex];

			var lowerCarrierInfoForOffsetCalc = new AcpCarrierInfo
			{
				CenterFrequency = lowerCarrierInfo.CarrierFrequency,
				Spacing = lowerCarrierInfo.ChannelSpacing,
				FreqFromCenterToBlockEdge = lowerCarrierInfo.Foffset_RAT
			};
			var upperCarrierInfoForOffsetCalc = new AcpCarrierInfo
			{
				CenterFrequency = upperCarrierInfo.CarrierFrequency,
				Spacing = upperCarrierInfo.ChannelSpacing,
				FreqFromCenterToBlockEdge = upperCarrierInfo.Foffset_RAT
			};

			OffsetFrequencyCalculator.OffsetFreqDefine = OffsetFreqDefine;
			OffsetFrequencyCalculator.OffsetIntegBwArray = OffsetIntegrationBandWidth;
			OffsetFrequencyCalculator.OffsetFreqArray = OffsetFrequency;
			OffsetFrequencyCalculator.CarrierInfoForNegative = lowerCarrierInfoForOffsetCalc;
			OffsetFrequencyCalculator.CarrierInfoForPositive = upperCarrierInfoForOffsetCalc;

			return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
		}

		protected override void OnProcessResults()
		{
            // Clear the aggregated channel entries from both the parameter list and the results.
            IList<AcpChannelParameters> aggregateChanBW_ChannelParameters =
                m_acprEngine.ChannelParametersTable
                    .Cast <AcpChannelParameters>()
                    .Where(channelParameter => channelParameter.Name.Contains("AggregatedChanBw"))
                    .ToList();

            // The list of entries to remove is built with ToList before any removal, so the table
            // is not changed while it is being enumerated.
            for (int i = 0; i < aggregateChanBW_ChannelParameters.Count(); i++)
            {
                m_acprEngine.ChannelParametersTable.Remove(aggregateChanBW_ChannelParameters[i]);                
            }

            IList<AcpChannelResults> aggregateChanBW_ChannelResults =
                m_acprEngine.ChannelResultsTable
                    .Cast<AcpChannelResults>()
                    .Where(channelResult => channelResult.Name.Contains("AggregatedChanBw"))
                    .ToList();

            for (int i = 0; i < aggregateChanBW_ChannelResults.Count(); i++)
            {
                m_acprEngine.ChannelResultsTable.Remove(aggregateChanBW_ChannelResults[i]);
            }
            // Once any aggregated result has been removed, the reference block and carrier indices
            // of every remaining result are cleared, so no result keeps pointing at the removed
            // entry.
            if(aggregateChanBW_ChannelResults.Count() > 0)
            {
                //Check if removed AggregatedChanBW is selected as Reference 
                foreach (AcpChannelResults acpchannelResult in m_acprEngine.ChannelResultsTable)
                {
                    acpchannelResult.ReferenceBlockIndices = new List<int>();
                    acpchannelResult.ReferenceCarrierIndices = new List<int?>();
                }                
            }

			// Base processing then runs on tables that no longer contain aggregated entries.
			base.OnProcessResults();
		}
		#endregion


		protected override double CalculateInnerOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide, int gapIndex = 0)
		{
			_carrierInfoCollection.CurrentCarrierInfo.CreateAscendingOrderEntireCarrierInfo();

			// Subblocks are numbered from 1, so gap gapIndex lies between subblocks gapIndex + 1
			// and gapIndex + 2; the default of 0 uses subblocks 1 and 2. When the later subblock
			// has no carriers, 0.0 is returned.
			var gapSubblockInterval = gapIndex + 1;
			var postGapToGapSubblockInterval = gapIndex + 2;
			AssertUtil.DebugAssert("", _carrierInfoCollection.CurrentCarrierInfo.GetSubblockCarrierInfos(gapSubblockInterval).Count > 0);

			if (_carrierInfoCollection.CurrentCarrierInfo.GetSubblockCarrierInfos(postGapToGapSubblockInterval).Count == 0)
			{
				return 0.0;
			}

			// The negative-side info is the lowest carrier of subblock gapIndex + 2, and the
			// positive-side info is the highest carrier of subblock gapIndex + 1.
			var lowerCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.GetSubblockLowestCarrierInfo(postGapToGapSubblockInterval).Index;
			var upperCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.GetSubblockHighestCarrierInfo(gapSubblockInterval).Index;

			var lowerCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[lowerCarrierIndex];
			var upperCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[upperCarrierIndex];

			var lowerCarrierInfoForOffsetCalc = new AcpCarrierInfo
				{
					CenterFrequency = lowerCarrierInfo.CarrierFrequency,
					Spacing = lowerCarrierInfo.ChannelSpacing,
					FreqFromCenterToBlockEdge = lowerCarrierInfo.Foffset_RAT
				};
			var upperCarrierInfoForOffsetCalc = new AcpCarrierInfo
				{
					CenterFrequency = upperCarrierInfo.CarrierFrequency,
					Spacing = upperCarrierInfo.ChannelSpacing,
					FreqFromCenterToBlockEdge = upperCarrierInfo.Foffset_RAT
				};

			// The shared calculator is loaded with the inner offset definition, bandwidths and
			// frequencies, replacing what CalculateOffsetCenterFrequency put there.
			OffsetFrequencyCalculator.OffsetFreqDefine = InnerOffsetFreqDefine;
			OffsetFrequencyCalculator.OffsetIntegBwArray = InnerOffsetIntegrationBandWidth;
			OffsetFrequencyCalculator.OffsetFreqArray = InnerOffsetFrequency;
			OffsetFrequencyCalculator.CarrierInfoForNegative = lowerCarrierInfoForOffsetCalc;
			OffsetFrequencyCalculator.CarrierInfoForPositive = upperCarrierInfoForOffsetCalc;

			return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
		}

		/// <summary>
		/// Empty here; derived classes use this hook and receive the subblock gap parameter.
		/// </summary>
		protected virtual void AddInnerOffsetPowerRefTypeDepInfosToDR(IFrequencyParameter subblockGap)
		{
			
		}
		#endregion
	}
}
