/*
 * Builds the ACPR measurement's dependency graph. The resolver is first tied to the data object's
 * sync root. It then gets dependency infos for triggering, carriers, outer and optional inner
 * offsets, reference carriers, center frequency, span, bandwidths, traces, detector, averaging,
 * sweep, gating, noise correction and view switching. Which infos are added depends on
 * MeasurementMode and on flags such as SupportNonContiguous, SupportInnerOffsetAutoPowerRefType,
 * RefLevelOffset, FE gain availability and software preselection. Alongside the registrations, the
 * method builds a list of dependency info names that derived classes and limit setup can extend.
 * That list is then copied into one GeneralAbortAndRestartDepInfo, so it has to be complete before
 * that copy is made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.DR;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Utils;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.Acpr
{
	public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
	{
        /// <summary>
        /// Fills DependencyResolver for this measurement in a fixed order. Because the method is
        /// virtual, a derived measurement can replace all of it. Narrower changes go through
        /// AdjustDependencyInfosForDerivedClass, which gets the restart list while it can still be
        /// changed.
        /// </summary>
        protected virtual void AddDependencyInfos()
		{
			//
			// Initialize the DependencyResolver
			//
			DependencyResolver.StateLock = DataObject.SyncRoot;
			// The resolver now shares DataObject.SyncRoot as its state lock. Both the lock and
			// tracing are set before any info is added, so every later registration runs under
			// these settings.
			DependencyResolver.TracingOff();

            // Both periodic timer sync holdoff infos are also named in the restart list below.
            // Renaming either class is caught there through typeof(...).Name.
            DependencyResolver.Add(new PeriodicTimerSyncHoldoffDepInfo(DataDictionary));
            DependencyResolver.Add(new PeriodicTimerSyncHoldoffStateDepInfo(DataDictionary));
			// Trigger registration is left to AddTriggerDependencyInfo. The restart list later
			// names TriggerRestartDepInfo by type.
			AddTriggerDependencyInfo();
			DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
			DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
			
            // Carrier infos are added by AddCarrierDepInfo. The restart list names the per-carrier
            // array infos (number of carriers, spacing, power present, noise bandwidth, method,
            // filter alpha) in both _BS and _MS forms.
            AddCarrierDepInfo();

			// Each outer offset setting is registered as an _BS and an _MS array info. Several
			// settings, such as frequency state, filter type, filter bandwidth, fail condition,
			// side, method and filter alpha, also get a ListArray info. Frequency and integration
			// bandwidth have only the two array variants.
			DependencyResolver.Add(new OffsetFrequencyStateListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetFrequencyStateArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetFrequencyStateArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetFrequencyArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetFrequencyArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetIntegrationBandwidthArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetIntegrationBandwidthArrayDepInfo_MS(DataDictionary));
			// OffsetTypeDepInfo is a single info, not a BS/MS pair, and it is also named in the
			// restart list.
			DependencyResolver.Add(new OffsetTypeDepInfo(DataDictionary));
	
			DependencyResolver.Add(new OffsetFilterTypeListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetFilterTypeArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetFilterTypeArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetFilterBwListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetFilterBwArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetFilterBwArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetFailConditionListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetFailConditionArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetFailConditionArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetFreqDefineListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetSideListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetSideArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetSideArrayDepInfo_MS(DataDictionary));

			// The method arrays come in four forms: plain _BS and _MS plus _BS_UI and _MS_UI. All
			// four, with the list array, are named in the restart list.
			DependencyResolver.Add(new OffsetMethodListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetMethodArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetMethodArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetMethodArrayDepInfo_BS_UI(DataDictionary));
			DependencyResolver.Add(new OffsetMethodArrayDepInfo_MS_UI(DataDictionary));

			DependencyResolver.Add(new OffsetFilterAlphaListArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new OffsetFilterAlphaArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetFilterAlphaArrayDepInfo_MS(DataDictionary));

			// The scalar method and filter alpha infos are registered next to their array forms.
			// Both scalar names are in the restart list as well.
			DependencyResolver.Add(new OffsetMethodDepInfo(DataDictionary));			
			DependencyResolver.Add(new OffsetFilterAlphaDepInfo(DataDictionary));
			// The carrier-relative limit arrays and the positive and negative offset limit arrays
			// are added for every mode and are not inside the SupportNonContiguous block.
			DependencyResolver.Add(new OffsetCarRelLimArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetCarRelLimArrayDepInfo_MS(DataDictionary));

            DependencyResolver.Add(new PositiveOffsetLimitArrayDepInfo_BS(DataDictionary));
            DependencyResolver.Add(new PositiveOffsetLimitArrayDepInfo_MS(DataDictionary));
            DependencyResolver.Add(new NegativeOffsetLimitArrayDepInfo_BS(DataDictionary));
            DependencyResolver.Add(new NegativeOffsetLimitArrayDepInfo_MS(DataDictionary));

			// SupportNonContiguous gates three places: these inner offset registrations, the inner
			// RBW/VBW helper further down, and the inner names appended to the restart list. All
			// three use the same flag, so turning it on adds the inner infos and their restart
			// names together.
			if(SupportNonContiguous)
			{
				// The inner offsets mirror the outer ones with _BS, _MS and ListArray variants.
				// They also add video bandwidth state, power reference type and RBW mode groups
				// here, while the outer versions of those groups are registered later.
				DependencyResolver.Add(new InnerOffsetFreqDefineListArrayDepInfo(DataDictionary));

				DependencyResolver.Add(new InnerOffsetFrequencyStateListArrayDepInfo(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFrequencyStateArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFrequencyStateArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFrequencyArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFrequencyArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetIntegrationBandwidthArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetIntegrationBandwidthArrayDepInfo_MS(DataDictionary));

				DependencyResolver.Add(new InnerOffsetVideoBwStateArrayDepInfoBS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetVideoBwStateArrayDepInfoMS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetVideoBwStateListArrayDepInfo(DataDictionary));

				DependencyResolver.Add(new InnerOffsetFailConditionArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFailConditionArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFailConditionListArrayDepInfo(DataDictionary));
				DependencyResolver.Add(new InnerOffsetSideListArrayDepInfo(DataDictionary));
				DependencyResolver.Add(new InnerOffsetSideArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetSideArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetMethodArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetMethodArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetMethodArrayDepInfo_BS_UI(DataDictionary));
				DependencyResolver.Add(new InnerOffsetMethodArrayDepInfo_MS_UI(DataDictionary));
				DependencyResolver.Add(new InnerOffsetMethodListArrayDepInfo(DataDictionary));

				DependencyResolver.Add(new InnerOffsetFilterAlphaArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterAlphaArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterAlphaListArrayDepInfo(DataDictionary));

				DependencyResolver.Add(new InnerOffsetPowerRefTypeListArrayDepInfo(DataDictionary));
				DependencyResolver.Add(new InnerOffsetPowerRefTypeArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetPowerRefTypeArrayDepInfo_MS(DataDictionary));

				DependencyResolver.Add(new InnerOffsetRbwModeArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetRbwModeArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetRbwModeListArrayDepInfo(DataDictionary));

				DependencyResolver.Add(new InnerOffsetCarRelLimArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetCarRelLimArrayDepInfo_MS(DataDictionary));
	
				DependencyResolver.Add(new InnerOffsetFilterTypeArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterTypeArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterTypeListArrayDepInfo(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterBwArrayDepInfo_BS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterBwArrayDepInfo_MS(DataDictionary));
				DependencyResolver.Add(new InnerOffsetFilterBwListArrayDepInfo(DataDictionary));
                // This nested flag only matters when SupportNonContiguous is true. The same
                // nesting is used when these three names are added to the restart list.
                if (this.SupportInnerOffsetAutoPowerRefType)
                {
                    DependencyResolver.Add(new InnerOffsetPowerRefTypeStateArrayDepInfoBS(DataDictionary));
                    DependencyResolver.Add(new InnerOffsetPowerRefTypeStateArrayDepInfoMS(DataDictionary));
                    DependencyResolver.Add(new InnerOffsetPowerRefTypeStateListArrayDepInfo(DataDictionary));
                }
            }

			//
			// Reference carrier dependencies
			//

			DependencyResolver.Add(new ReferenceCarrierFrequencyDepInfo_BS(DataDictionary, MeasurementMode));
			// Of the reference carrier infos, only the BS frequency variant is constructed with
			// MeasurementMode. All the others take only the data dictionary.
			DependencyResolver.Add(new ReferenceCarrierFrequencyDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new ReferenceCarrierDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new ReferenceCarrierDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new ReferenceCarrierModeDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new ReferenceCarrierModeDepInfo_MS(DataDictionary));

			// The center frequency info is given parameter objects and fields directly, not the
			// dictionary. The UI center frequency is fetched with an "as" cast, so the info
			// receives null if the "Center Frequency UI" entry is absent or is not an
			// IFrequencyParameter.
			DependencyResolver.Add(new AcpCenterFrequencyDepInfo(CenterFrequency, DataDictionary["Center Frequency UI"] as IFrequencyParameter,
			                                                     CfStep, Span, m_referenceCarrierFrequencyStateArray, 
																 m_referenceCarrierFrequencyArray, CarrierSpacingBS, 
																 CarrierSpacingMS, m_numberOfCarriers,
																 m_referenceCarrierArray, m_deviceSelection, 
																 m_platformDatabase, MeasurementMode));

			// When IoUtils reports IFIO used as RFIO, extra center-frequency restriction infos are
			// added by a factory. The factory is handed the _dependencyResolver field rather than
			// the DependencyResolver property.
			if (IoUtils.IsIfioAsRfio)
			{
				CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, DataDictionary);
			}

			// Span infos come from AddSpanDepInfo. The "XAutoScaling" pure superior is built with
			// a boolean third argument, while the later PureSuperiorDepInfo calls pass a name
			// string.
			AddSpanDepInfo();
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "XAutoScaling", false));

            // The method info wraps the MeasurementMethod parameter. That same parameter is also
            // handed to the RBW info and the sweep points info further down.
            DependencyResolver.Add(new AcpMethodDepInfo(MeasurementMethod));


			// Mode-specific additions. SAMS gets total span, CF step, CF UI, frequency offset, CF
			// min/max and UI reference carrier frequency infos. CDMA1XEVDO gets its mode helper
			// plus RBW, gate delay and restart infos. The two SOAPPS modes get only the CF step
			// pair. The default label shares the last block with the listed modes, so any other
			// mode value adds nothing here.
			switch (MeasurementMode)
			{
				case MeasMode.SAMS:
				{
                    // In SAMS mode, CF step is computed from Span and ResBW, with an auto info
                    // beside it. The same pair is registered for the SOAPPS modes below.
                    DependencyResolver.Add(new TotalSpanDepInfo(Span));
                    DependencyResolver.Add(new CFStepDepInfo(DataDictionary, Span, ResBW));
                    DependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));

                    DependencyResolver.Add(new AcpCenterFrequencyUIDepInfo(DataDictionary, false));
                    DependencyResolver.Add(new FrequencyOffsetDepInfo(DataDictionary));
                    DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
                    DependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
                    DependencyResolver.Add(new ReferenceCarrierFrequencyUiBsDepInfo(DataDictionary));
                    DependencyResolver.Add(new ReferenceCarrierFrequencyUiMsDepInfo(DataDictionary));
                    break;
				}

                case MeasMode.CDMA1XEVDO:
				{
					// The CDMA1XEVDO helper receives this measurement along with the resolver and
					// dictionary. Two of the CDMA infos below also take this measurement as an
					// argument.
					CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(DependencyResolver, DataDictionary, this);
                    DependencyResolver.Add(new CDMA1xEVDO_AcpRbwMeasMeathodDepInfo(DataDictionary, ResBW, ResBwHw, VideoBW, MeasurementMethod, this));
                    DependencyResolver.Add(new CDMA1xEVDO_Mode_AcpRbwMeasMeathodDepInfo(DataDictionary));
                    DependencyResolver.Add(new CDMA1xEVDO_OffsetGateDelayDepInfo(DataDictionary));
                    DependencyResolver.Add(new CDMA1xEVDO_Mode_AcpResetMeasMeathodDepInfo(DataDictionary, ResBW, ResBwHw, VideoBW));
                    DependencyResolver.Add(new CDMA1XEVDO_ACP_RestartDepInfo(DataDictionary, this));
					break;
				}

				case MeasMode.SOAPPSADJAFFB1:
				case MeasMode.SOAPPSADJAFFB10:
				{
					// SOAPPS modes reuse the CF step infos from the SAMS branch but none of its
					// center frequency UI or reference carrier UI infos.
					DependencyResolver.Add(new CFStepDepInfo(DataDictionary, Span, ResBW));
					DependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
					break;
				}

				default:
				case MeasMode.BASIC:
				case MeasMode.WCDMA:
				case MeasMode.LTE:
				case MeasMode.LTEFDD:
				case MeasMode.LTETDD:
				case MeasMode.WiMAXOFDMA:
				{
					break;
				}
			}

			// The "AcpAutoScaling" entry is read with an "as" cast. If it is missing or is not an
			// IBooleanParameter, neither the reference value info nor the scale-per-division info
			// is registered.
			var autoScalingParameter = DataDictionary["AcpAutoScaling"] as IBooleanParameter;
			if (autoScalingParameter != null)
			{
				DependencyResolver.Add(new RefValueDepInfo(RefValue, autoScalingParameter));
				DependencyResolver.Add(new ScaleDivDepInfo(ScaleDiv, autoScalingParameter));
			}
			// RefLevelOffset being non-null decides both the registration of these two infos and,
			// further down, whether their names join the restart list.
			if (RefLevelOffset != null)
			{
				DependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary));
				DependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
			}
			// AutoScaleDepInfo is added unconditionally and receives this measurement, unlike the
			// optional RefValue and ScaleDiv infos above.
			DependencyResolver.Add(new AutoScaleDepInfo(DataDictionary, this));

			// Front-end gain infos are added only when IoUtils reports FE gain as available. The
			// second factory call also takes this measurement for its abort-and-restart handling.
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
			}

            // Attenuation, preselector and microwave path infos come from helpers. The restart
            // list names MicrowavePathControlDepInfo, InternalPreampOnOffDepInfo and
            // InternalPreampBandDepInfo by type.
            AddAttenuationDepInfos();
            AddPreSelectorDepInfo();
			AddMicrowaePathControlDepInfos();

			// The RBW group starts here. The filter bandwidth info ties FilterBw to m_filterType.
			// The main RBW info combines UI and hardware RBW, VBW, filter type and bandwidth,
			// span, the "Resolution Bandwidth Auto" flag, measurement method and the dictionary.
			// The auto flag is looked up by the same key for both RbwAutoDepInfo and
			// AcpRbwDepInfo.
			DependencyResolver.Add(new AcpRbwFilterBwDepInfo(FilterBw, m_filterType));
			DependencyResolver.Add(new AcpRbwFilterTypeDepInfo(DataDictionary));
			DependencyResolver.Add(new RbwAutoDepInfo(DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto")));
			DependencyResolver.Add(new AcpRbwDepInfo(ResBW, ResBwHw, VideoBW, m_filterType, FilterBw, Span,
																  DataDictionary.
																	  SafeGet<IBooleanParameter>("Resolution Bandwidth Auto"),
																  MeasurementMethod, DataDictionary));

			// This pure superior is registered under the name "FpowRbwModeDepInfo". That exact
			// string appears in the restart list, which is how the list refers to infos that have
			// no dedicated class.
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FpowRbwMode",
														   "FpowRbwModeDepInfo"));
			// VBW is derived from the VBW/RBW ratio and the hardware RBW, and its auto state has
			// its own info.
			DependencyResolver.Add(new VbwDepInfo(VideoBW, m_VbwRbwRatio, ResBwHw, VideoBwAutoState));
		    DependencyResolver.Add(new VbwAutoDepInfo(VideoBwAutoState));

			//RBW-VBW-SWT dependency
			var markers = DataDictionary["AcpIsMarkerFunctionOnArray"] as IBooleanParameterArray;
			// The VBW/RBW ratio info also looks at detector mode, average state and the
			// marker-function array. The marker array is fetched with an "as" cast, so null is
			// passed if "AcpIsMarkerFunctionOnArray" is missing or of another type.
			DependencyResolver.Add(new AcpVbwRbwRatioDepInfo(m_VbwRbwRatio, m_VbwRbwRatioAuto, m_detectorMode, _averageState, markers));
			DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_VbwRbwRatio, m_VbwRbwRatioAuto));

			DependencyResolver.Add(new AcpTraceSelectionDepInfo(DataDictionary));
			DependencyResolver.Add(new AcpTraceTypeDepInfo(DataDictionary));
			// The SOAPPS trace type info is given only the first element of m_traceTypeArray.
			// AverageStateDepInfo below receives the whole array.
			DependencyResolver.Add(new TraceTypeSOAppsDepInfo(m_traceTypeArray[0]));
			DependencyResolver.Add(new AcpTraceUpdateDepInfo(DataDictionary));
			DependencyResolver.Add(new AcpTraceVisibleDepInfo(DataDictionary));

			DependencyResolver.Add(new AcpDetectorDepInfo(DataDictionary));
			DependencyResolver.Add(new DetectorAutoDepInfo(m_detectorAuto));

			DependencyResolver.Add(new AverageStateDepInfo(_averageState, m_traceTypeArray));
			// The average mode and number pure superiors are named "AverageModeDepInfo" and
			// "AverageNumberDepInfo". The restart list uses those strings, so changing one side
			// without the other breaks the match.
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average Mode",
														   "AverageModeDepInfo"));
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average Number",
														   "AverageNumberDepInfo"));

			// The marker trace mapping infos get the same two parameters, "MarkerTraceEnum" and
			// "AcpMarkerIntTraceArray", in opposite argument order.
			DependencyResolver.Add(new MarkerCommonTraceArrayDepInfo(DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"),
			                                                         DataDictionary.SafeGet<IIntParameterArray>("AcpMarkerIntTraceArray")));

			DependencyResolver.Add(new AcpTraceArrayDepInfo(DataDictionary.SafeGet<IIntParameterArray>("AcpMarkerIntTraceArray"),
			                                                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")));

			// The sweep time info takes this measurement. Its auto rule and auto state infos read
			// "AcpAutoSweepTimeRules" and "Sweep Time Auto" through SafeGet with an "as" cast.
			DependencyResolver.Add(new AcpSweepTimeDepInfo(this));

			DependencyResolver.Add(new SweepTimeAutoRuleDepInfo(DataDictionary.SafeGet("AcpAutoSweepTimeRules") as IEnumParameter));
			// The sweep points info receives the measurement method and a flag that is true only
			// in SAMS mode.
			DependencyResolver.Add(new AcpSweepPointsDepInfo(DataDictionary, MeasurementMethod, MeasurementMode == MeasMode.SAMS));
			DependencyResolver.Add(new SweepTimeAutoDepInfo(DataDictionary.SafeGet("Sweep Time Auto") as IBooleanParameter));

			// The phase noise optimization info takes this measurement. Its auto info, the noise
			// correction info and the noise trace acquisition info use the dictionary.
			DependencyResolver.Add(new AcpPhaseNoiseOptDepInfo(this));
			DependencyResolver.Add(new PhaseNoiseOptAutoDepInfo(DataDictionary));
			DependencyResolver.Add(new AcpNoiseCorrectionDepInfo(DataDictionary));
			DependencyResolver.Add(new NoiseTraceAcquisitionDepInfo(DataDictionary));
			// The external USB preamp pure superior is registered under the name
			// "ExternalUsbPreampConnectedDepInfo".
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "External Usb Preamp Connected",
														   "ExternalUsbPreampConnectedDepInfo"));

			// These names are handed to GateHoldoffDepInfo below. Each one is taken with
			// typeof(...).Name, so a class rename changes the string at compile time instead of
			// leaving a stale literal.
			var prerestartDependencies = new string[]
				                             {
					                             typeof (SpanDepInfo).Name, typeof (CenterFreqDepInfo).Name,
					                             typeof (SweepPointsDepInfo).Name, typeof (AcpSweepTimeDepInfo).Name,
					                             typeof (DetectorDepInfo).Name, typeof (VbwDepInfo).Name,
					                             typeof (AcpRbwFilterTypeDepInfo).Name, typeof (RbwDepInfo).Name,
					                             typeof (PhaseNoiseOptDepInfo).Name, typeof (GateMethodDepInfo).Name,
					                             typeof (GateControlDepInfo).Name, typeof (GateDelayDepInfo).Name,
					                             typeof (GateLengthDepInfo).Name, typeof (GateHoldoffAutoDepInfo).Name
				                             };

            // The gate state info is skipped only for CDMA1XEVDO. The default label sits with the
            // listed modes, so every other mode value registers it.
            switch (MeasurementMode)
            {
				case MeasMode.CDMA1XEVDO:
				{
					break;
				}
				default:
				case MeasMode.BASIC:
				case MeasMode.WCDMA:
				case MeasMode.LTE:
				case MeasMode.LTEFDD:
				case MeasMode.LTETDD:
				case MeasMode.WiMAXOFDMA:
				case MeasMode.SAMS:
				case MeasMode.SOAPPSADJAFFB1:
				case MeasMode.SOAPPSADJAFFB10:
				{
					DependencyResolver.Add(new AcpGateStateDepInfo(DataDictionary));
					break;
				}
			}
			// The gate view, gate view sweep time and gate view start time infos are added for
			// every mode, and all three are named in the restart list.
			DependencyResolver.Add(new GateViewDepInfo(DataDictionary));
			DependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary));
			DependencyResolver.Add(new GateViewStartTimeDepInfo(DataDictionary));

		    DependencyResolver.Add(new GateDelayDepInfo(DataDictionary));
			// Gate length follows the same mode rule as gate state above: only CDMA1XEVDO skips
			// it.
			switch (MeasurementMode)
			{
				case MeasMode.CDMA1XEVDO:
				{
					break;
				}
				default:
				case MeasMode.BASIC:
				case MeasMode.WCDMA:
				case MeasMode.LTE:
				case MeasMode.LTEFDD:
				case MeasMode.LTETDD:
				case MeasMode.WiMAXOFDMA:
				case MeasMode.SAMS:
				case MeasMode.SOAPPSADJAFFB1:
				case MeasMode.SOAPPSADJAFFB10:
				{
					DependencyResolver.Add(new GateLengthDepInfo(DataDictionary));
					break;
				}
			}
			DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
			DependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));

			DependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
			DependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
		    // GateMinFastDepInfo takes its superiors from the static
		    // GateMinFastDepInfo.CommonSuperiors rather than from a list built here.
		    DependencyResolver.Add(new GateMinFastDepInfo(DataDictionary, GateMinFastDepInfo.CommonSuperiors));
            DependencyResolver.Add(new GateMethodDepInfo(DataDictionary));
			// Gate holdoff receives the prerestartDependencies names built above. Its auto info is
			// registered separately.
			DependencyResolver.Add(new GateHoldoffDepInfo(DataDictionary, prerestartDependencies));
			DependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
			DependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));

			// The gate reference and compensated gate delay infos get the same five superior
			// types. The compensated gate length info below adds GateStateDepInfo in front of them
			// and takes this measurement instead of the dictionary.
			DependencyResolver.Add(new GateReferenceDepInfo(DataDictionary, typeof (GateDelayDepInfo),
															typeof (GateLengthDepInfo), typeof (GateDelayCompensationDepInfo),
															typeof (RbwDepInfo), typeof (AcpRbwFilterTypeDepInfo)));
			DependencyResolver.Add(new CompensatedGateDelayDepInfo(DataDictionary, typeof (GateDelayDepInfo),
			                                                       typeof (GateLengthDepInfo), typeof (GateDelayCompensationDepInfo),
			                                                       typeof (RbwDepInfo), typeof (AcpRbwFilterTypeDepInfo)));

			DependencyResolver.Add(new CompensatedGateLengthDepInfo(this,
																	typeof (GateStateDepInfo), typeof (GateDelayDepInfo), typeof (GateLengthDepInfo),
																	typeof (GateDelayCompensationDepInfo), typeof (RbwDepInfo),
																	typeof (AcpRbwFilterTypeDepInfo)));

			// The outer offset VBW state and RBW mode arrays are registered here, after gating.
			// The inner counterparts were already added inside the SupportNonContiguous block.
			DependencyResolver.Add(new OffsetVideoBwStateArrayDepInfoBS(DataDictionary));
			DependencyResolver.Add(new OffsetVideoBwStateArrayDepInfoMS(DataDictionary));
			DependencyResolver.Add(new OffsetVideoBwStateListArrayDepInfo(DataDictionary));

			DependencyResolver.Add(new OffsetRbwModeArrayDepInfo_BS(DataDictionary));
			DependencyResolver.Add(new OffsetRbwModeArrayDepInfo_MS(DataDictionary));
			DependencyResolver.Add(new OffsetRbwModeListArrayDepInfo(DataDictionary));

			// The IF gain offset pure superior is named "FpowIfGainOffsetDepInfo", a string that
			// the restart list repeats.
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FpowIfGainOffset",
				                                                          "FpowIfGainOffsetDepInfo"));
			DependencyResolver.Add(new BandLimitExtensionDepInfo(DataDictionary));
						
						// The platform database is read from the dictionary as a Hashtable. The
						// same reference is given to both the outer and inner offset helpers.
						var platformDatabase = DataDictionary.SafeGet<Hashtable> ("PlatformDatabase");
												
			// The helper bundles everything the per-offset RBW and VBW infos need for both _BS and
			// _MS. That includes UI and hardware RBW arrays, RBW mode arrays, filter type and
			// bandwidth arrays, VBW state and value arrays, the common RBW and VBW parameters, and
			// the resolver to register into.
			var prerestartDependes = new AcprOffsetDepInfoAddHelper
			{
				PlatformDatabase = platformDatabase, 
				DependencyResolver = DependencyResolver, 
				OffsetRbwArrayBsUi = OffsetRbwUI_BS, 
				OffsetRbwArrayMsUi = OffsetRbwUI_MS, 
				OffsetRbwArrayBsHw = OffsetResBwArrayBS_Hw, 
				OffsetRbwArrayMsHw = OffsetResBwArrayMS_Hw, 
				OffsetRbwModeArrayBS = this.OffsetRbwModeBS, 
				OffsetRbwModeArrayMs = this.OffsetRbwModeMS, 
				RbwUI = this.ResBW, 
				RbwHw = this.ResBwHw,
				OffsetFilterTypeArrayBs = this.OffsetFilterTypeArrayBS, 
				OffsetFilterTypeArrayMs = this.OffsetFilterTypeArrayMS, 
				OffsetFilterBwArrayBs = this.OffsetFilterBwArrayBS, 
				OffsetFilterBwArrayMs = this.OffsetFilterBwArrayMS,
				OffsetVbwStateArrayBs = this.OffsetVideoBandwidthStateBS, 
				OffsetVbwStateArrayMs = this.OffsetVideoBandwidthStateMS, 
				OffsetVbwArrayBs = this.OffsetVideoBandwidthBS, 
				OffsetVbwArrayMs = this.OffsetVideoBandwidthMS, 
				Vbw = this.VideoBW, 
				OptionalNameString = ""
			};
			// AddOffsetRbwAndVbwDepInfosToDR is called only after the object initializer has set
			// every property, including DependencyResolver.
			prerestartDependes.AddOffsetRbwAndVbwDepInfosToDR();

			if(SupportNonContiguous)
			{
				// The inner helper shares RbwUI, RbwHw, Vbw, the platform database and the
				// resolver with the outer one. It swaps in the Inner* arrays and sets
				// OptionalNameString to "Inner".
				var prerestartDependesInner = new AcprOffsetDepInfoAddHelper
					{
						PlatformDatabase = platformDatabase, 
						DependencyResolver = DependencyResolver, 
						OffsetRbwArrayBsUi = this.InnerOffsetRbwUI_BS, 
						OffsetRbwArrayMsUi = this.InnerOffsetRbwUI_MS, 
						OffsetRbwArrayBsHw = this.InnerOffsetResBwArrayBS_Hw, 
						OffsetRbwArrayMsHw = this.InnerOffsetResBwArrayMS_Hw, 
						OffsetRbwModeArrayBS = this.InnerOffsetRbwModeBS, 
						OffsetRbwModeArrayMs = this.InnerOffsetRbwModeMS, 
						RbwUI = this.ResBW, 
						RbwHw = this.ResBwHw,
						OffsetFilterTypeArrayBs = this.InnerOffsetFilterTypeArrayBS, 
						OffsetFilterTypeArrayMs = this.InnerOffsetFilterTypeArrayMS, 
						OffsetFilterBwArrayBs = this.InnerOffsetFilterBwArrayBS, 
						OffsetFilterBwArrayMs = this.InnerOffsetFilterBwArrayMS,
						OffsetVbwStateArrayBs = this.InnerOffsetVideoBandwidthStateBS, 
						OffsetVbwStateArrayMs = this.InnerOffsetVideoBandwidthStateMS, 
						OffsetVbwArrayBs = this.InnerOffsetVideoBandwidthBS, 
						OffsetVbwArrayMs = this.InnerOffsetVideoBandwidthMS, 
						Vbw = this.VideoBW, 
						OptionalNameString = "Inner"
					};
				prerestartDependesInner.AddOffsetRbwAndVbwDepInfosToDR();
			}

            // The device selection info is added in every mode except SAMS.
            if (MeasurementMode != MeasMode.SAMS)
            {
                DependencyResolver.Add(new DeviceSelectionDepInfo(DataDictionary));
            }

		    // This list is the one handed to GeneralAbortAndRestartDepInfo near the end.
		    // Class-backed infos are named with typeof(...).Name, and infos registered under a
		    // string name appear as literals. A List is used so later conditional steps and
		    // derived classes can append to it.
		    var restart = new List<string>(new[]
		                                       {
		                                           typeof (SpanDepInfo).Name, typeof (RefOscDepInfo).Name,
		                                           typeof (ExtFreqRefDepInfo).Name, typeof (DeviceSelectionDepInfo).Name,
		                                           typeof (CenterFreqDepInfo).Name, typeof(ReferenceCarrierDepInfo_BS).Name,
				                                   typeof(ReferenceCarrierDepInfo_MS).Name, typeof(ReferenceCarrierModeDepInfo_BS).Name,
				                                   typeof(ReferenceCarrierModeDepInfo_MS).Name, typeof(NumberOfCarriersDepInfo_BS).Name,
				                                   typeof(NumberOfCarriersDepInfo_MS).Name,
                                                   typeof(CarrierPwrPresentArrayDepInfo_BS).Name,
                                                   typeof(CarrierPwrPresentArrayDepInfo_MS).Name,
				                                   typeof(CarrierSpacingArrayDepInfo_BS).Name,
                                                   typeof(CarrierSpacingArrayDepInfo_MS).Name,
                                                   typeof(CarrierMeasurementNoiseBandwidthArrayDepInfo_BS).Name,
                                                   typeof(CarrierMeasurementNoiseBandwidthArrayDepInfo_MS).Name,
                                                   typeof(CarrierMethodArrayDepInfo_BS).Name,
                                                   typeof(CarrierMethodArrayDepInfo_MS).Name,
                                                   typeof(CarrierFilterAlphaArrayDepInfo_BS).Name,
                                                   typeof(CarrierFilterAlphaArrayDepInfo_MS).Name, typeof (RbwDepInfo).Name,
		                                           typeof (VbwDepInfo).Name, typeof (DetectorDepInfo).Name,
		                                           typeof (AcpSweepTimeDepInfo).Name, typeof (SweepTimeAutoDepInfo).Name,
		                                           typeof (SweepTimeAutoRuleDepInfo).Name, typeof (SweepPointsDepInfo).Name,
		                                           typeof (PhaseNoiseOptDepInfo).Name, typeof (GateStateDepInfo).Name,
		                                           typeof (GateViewDepInfo).Name, typeof (GateViewSweepTimeDepInfo).Name,
		                                           typeof (GateViewStartTimeDepInfo).Name, typeof (GateDelayDepInfo).Name,
		                                           typeof (GateLengthDepInfo).Name, typeof (GateSourceDepInfo).Name,
		                                           typeof (GateControlDepInfo).Name, typeof (GatePolarityDepInfo).Name,
		                                           typeof (GateLevelDepInfo).Name, typeof (GateHoldoffDepInfo).Name,
		                                           typeof (GateHoldoffAutoDepInfo).Name, typeof (GateDelayCompensationDepInfo).Name,
		                                           typeof (AcpNoiseCorrectionDepInfo).Name, typeof (NoiseTraceAcquisitionDepInfo).Name,
                                                   typeof (PeriodicTimerSyncHoldoffDepInfo).Name, typeof (PeriodicTimerSyncHoldoffStateDepInfo).Name,

                                                   typeof (AverageStateDepInfo).Name,
		                                           typeof (AcpTraceTypeDepInfo).Name, typeof (AcpTraceUpdateDepInfo).Name,
		                                           typeof (AcpTraceVisibleDepInfo).Name, typeof (TriggerRestartDepInfo).Name,
		                                           typeof (OffsetFrequencyStateArrayDepInfo_BS).Name,
		                                           typeof (OffsetFrequencyStateArrayDepInfo_MS).Name,
		                                           typeof (OffsetFrequencyStateListArrayDepInfo).Name,
		                                           typeof (OffsetFrequencyArrayDepInfo_BS).Name,
		                                           typeof (OffsetFrequencyArrayDepInfo_MS).Name,
		                                           typeof (OffsetIntegrationBandwidthArrayDepInfo_BS).Name,
		                                           typeof (OffsetIntegrationBandwidthArrayDepInfo_MS).Name,
		                                           typeof (OffsetTypeDepInfo).Name, typeof(OffsetRbwModeArrayDepInfo_BS).Name,
                                                   typeof(OffsetRbwModeArrayDepInfo_MS).Name, typeof(OffsetRbwModeListArrayDepInfo).Name, 

												   typeof(OffsetVideoBwStateArrayDepInfoBS).Name,
                                                   typeof(OffsetVideoBwStateArrayDepInfoMS).Name, typeof(OffsetVideoBwStateListArrayDepInfo).Name,
                                                           
                                                   typeof (OffsetFilterTypeArrayDepInfo_BS).Name,
		                                           typeof (OffsetFilterTypeArrayDepInfo_MS).Name,																				
		                                           typeof (OffsetFilterBwArrayDepInfo_BS).Name,
		                                           typeof (OffsetFilterBwArrayDepInfo_MS).Name,
		                                           typeof (OffsetFreqDefineListArrayDepInfo).Name, 
				                                   typeof (OffsetSideListArrayDepInfo).Name,
		                                           typeof (OffsetSideArrayDepInfo_BS).Name,
		                                           typeof (OffsetSideArrayDepInfo_MS).Name, 
				                                   typeof (OffsetMethodListArrayDepInfo).Name,
		                                           typeof (OffsetMethodArrayDepInfo_BS).Name,
		                                           typeof (OffsetMethodArrayDepInfo_MS).Name,
		                                           typeof (OffsetMethodArrayDepInfo_BS_UI).Name,
		                                           typeof (OffsetMethodArrayDepInfo_MS_UI).Name, 
				                                   typeof (OffsetFilterAlphaListArrayDepInfo).Name,
		                                           typeof (OffsetFilterAlphaArrayDepInfo_BS).Name,
		                                           typeof (OffsetFilterAlphaArrayDepInfo_MS).Name, 
				                                   typeof (OffsetMethodDepInfo).Name,
		                                           typeof (OffsetFilterAlphaDepInfo).Name, typeof (MicrowavePathControlDepInfo).Name,
		                                           typeof (InternalPreampOnOffDepInfo).Name, typeof (InternalPreampBandDepInfo).Name,
		                                           typeof (AcpMeasSpanDepInfo).Name, typeof (BandLimitExtensionDepInfo).Name,
		                                           "ChannelA_RbwDepInfoBS", "ChannelA_RbwDepInfoMS", "ChannelB_RbwDepInfoBS",
		                                           "ChannelB_RbwDepInfoMS", "ChannelC_RbwDepInfoBS", "ChannelC_RbwDepInfoMS",
		                                           "ChannelD_RbwDepInfoBS", "ChannelD_RbwDepInfoMS", "ChannelE_RbwDepInfoBS",
		                                           "ChannelE_RbwDepInfoMS", "ChannelF_RbwDepInfoBS", "ChannelF_RbwDepInfoMS",
		                                           "AverageModeDepInfo", "AverageNumberDepInfo", "FpowRbwModeDepInfo",
		                                           "FpowIfGainOffsetDepInfo", typeof(IfDitheringStateDepInfo).Name, typeof(ImageProtectionStateDepInfo).Name
		                                       });
            
		    // This uses the same RefLevelOffset check as the registration above, so the two offset
		    // infos are named only when they were added.
		    if (RefLevelOffset != null)
            {
		        restart.Add(typeof (RefLevelOffsetDepInfo).Name);
		        restart.Add(typeof (RefLevelOffsetStateDepInfo).Name);
		    }

            // When UsePowerReferenceTypeEnum is set, the plain name "PowerReferenceType" is added,
            // without the DepInfo suffix the other entries carry.
            if (UsePowerReferenceTypeEnum)
            {
		        restart.Add("PowerReferenceType");
            }
		    
			// The inner names are appended under the same SupportNonContiguous flag that added the
			// inner infos. Inner per-channel RBW names appear as "InnerChannel…" string literals.
			if (SupportNonContiguous)
			{
				var depInfoNames = new[] {
				                             typeof(InnerOffsetFrequencyArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetFrequencyArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetIntegrationBandwidthArrayDepInfo_BS).Name,
				                             typeof(InnerOffsetIntegrationBandwidthArrayDepInfo_MS).Name, 
				                             
											 typeof(InnerOffsetFrequencyStateArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetFrequencyStateArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetFrequencyStateListArrayDepInfo).Name, 

				                             typeof(InnerOffsetVideoBwStateArrayDepInfoBS).Name, 
				                             typeof(InnerOffsetVideoBwStateArrayDepInfoMS).Name, 
				                             typeof(InnerOffsetVideoBwStateListArrayDepInfo).Name, 

				                             typeof(InnerOffsetSideArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetSideArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetSideListArrayDepInfo).Name, 

				                             typeof(InnerOffsetMethodArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetMethodArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetMethodArrayDepInfo_BS_UI).Name, 
				                             typeof(InnerOffsetMethodArrayDepInfo_MS_UI).Name, 
				                             typeof(InnerOffsetMethodListArrayDepInfo).Name,
				                               
				                             typeof(InnerOffsetFilterAlphaArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetFilterAlphaArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetFilterAlphaListArrayDepInfo).Name, 

				                             typeof(InnerOffsetPowerRefTypeArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetPowerRefTypeArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetPowerRefTypeListArrayDepInfo).Name,
    
				                             typeof(InnerOffsetFilterBwArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetFilterBwArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetFilterBwListArrayDepInfo).Name,
				                             
											 typeof(InnerOffsetFilterTypeArrayDepInfo_BS).Name, 
				                             typeof(InnerOffsetFilterTypeArrayDepInfo_MS).Name, 
				                             typeof(InnerOffsetFilterTypeListArrayDepInfo).Name, 

				                             typeof(InnerOffsetRbwModeArrayDepInfo_BS).Name,
				                             typeof(InnerOffsetRbwModeArrayDepInfo_MS).Name,
				                             typeof(InnerOffsetRbwModeListArrayDepInfo).Name,

				                             "InnerChannelA_RbwDepInfoBS", "InnerChannelA_RbwDepInfoMS", 
				                             "InnerChannelB_RbwDepInfoBS", "InnerChannelB_RbwDepInfoMS", 
				                             "InnerChannelC_RbwDepInfoBS", "InnerChannelC_RbwDepInfoMS", 
				                             "InnerChannelD_RbwDepInfoBS", "InnerChannelD_RbwDepInfoMS", 
				                             "InnerChannelE_RbwDepInfoBS", "InnerChannelE_RbwDepInfoMS", 
				                             "InnerChannelF_RbwDepInfoBS", "InnerChannelF_RbwDepInfoMS",
                                                   
                                             typeof(InnerOffsetFreqDefineListArrayDepInfo).Name,
				                         };
				// AddRange appends the inner names in array order after the outer entries.
				restart.AddRange(depInfoNames);

                // The inner power reference type state names are added only under the nested flag,
                // matching the registration at the top of the method.
                if (SupportInnerOffsetAutoPowerRefType)
                {
                    restart.Add(typeof(InnerOffsetPowerRefTypeStateArrayDepInfoBS).Name);
                    restart.Add(typeof(InnerOffsetPowerRefTypeStateArrayDepInfoMS).Name);
                    restart.Add(typeof(InnerOffsetPowerRefTypeStateListArrayDepInfo).Name);
                }
            }

		    // Noise correction setup is skipped entirely if "NoiseCorrections" is missing or is
		    // not an IOnOffParameter. For example, if "NoiseCorrections" is present but
		    // "NoiseCorrectionsAdaptive" is not, the else branch registers NoiseCorrectionDepInfo
		    // and names it for restart.
		    var noiseCorrectionParam = DataDictionary["NoiseCorrections"] as IOnOffParameter;
			if (noiseCorrectionParam != null)
			{
				var noiseCorrectionAdaptiveParam = DataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;
			    if (noiseCorrectionAdaptiveParam != null)
			    {
                    // If the adaptive parameter exists, the NFE factory adds the infos and the
                    // restart entry is NoiseCorrectionsGuiDepInfo instead of
                    // NoiseCorrectionDepInfo.
                    NfeDepInfoFactory.AddDeps(this.DependencyResolver, this.DataDictionary, null);
                    restart.Add(typeof(NoiseCorrectionsGuiDepInfo).Name);	
			    }
			    else
			    {
                    DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                    restart.Add(typeof(NoiseCorrectionDepInfo).Name);
			    }
			}

            // Amplitude correction infos are added only when MeasConfig enables amplitude
            // correction.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig))
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            }

            // MP adapter amplitude correction infos are limited to SAMS and CDMA1XEVDO modes.
            if (MeasurementMode == MeasMode.SAMS || 
                MeasurementMode == MeasMode.CDMA1XEVDO)
            {
                AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);
            }

            // Derived classes get the restart list here. This is before limit names are added and
            // before the list is copied, so anything they add still reaches
            // GeneralAbortAndRestartDepInfo.
            AdjustDependencyInfosForDerivedClass(restart);

			// Limit parameter names are appended to the restart list here.
			AddLimitParamsToResatartList(restart);

            // Software preselection adds both image protection infos and names them for restart,
            // before the list is frozen.
            if (base.MeasConfig.Support_SW_Preselection)
            {
                DependencyResolver.Add(new ImageProtectStateDepInfo(DataDictionary));
                DependencyResolver.Add(new ImageProtectDepInfo(DataDictionary, this));
                
                restart.Add(typeof(ImageProtectStateDepInfo).Name);
                restart.Add(typeof(ImageProtectDepInfo).Name);
            } 
			
            // ToArray takes a copy, so anything appended to restart after this line is not seen by
            // the abort-and-restart info.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, restart.ToArray()));
			// The partial sweep parameter is wrapped in an instigation info named
			// "PartialSweepDepInfo".
			DependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("PartialSweep"), "PartialSweepDepInfo"));

            //
            //SCPI View switcher dep info
            //
            if (DataDictionary["CommonAcprViewSelection"] != null)
            {
                // The SCPI view switch info is registered only when "CommonAcprViewSelection"
                // exists. Its name "ScpiViewSwitchDepInfo" is the first superior listed for the
                // WPF gate view switch below.
                DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("CommonAcprViewSelection"), "ScpiViewSwitchDepInfo"));
            }
            // Maps ResultTrace to "Normal" and CarrierInformation to "Carrier Info".
            // Dictionary.Add throws if the same enum key is added twice.
            var viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(CommonAcprViewSelection.ResultTrace, "Normal");
            viewNameTable.Add(CommonAcprViewSelection.CarrierInformation, "Carrier Info");
            // The WPF view switch is registered whether or not the SCPI info was added. It names
            // its superiors by string: "ScpiViewSwitchDepInfo" and GateViewDepInfo's type name.
            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(DataDictionary,
    new string[] {"ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name})
            { 
                // The initializer sets the measurement info, the "Gate" view name, the same
                // "CommonAcprViewSelection" key checked above and the view name table, all after
                // construction.
                Measinfo = MeasurementInfo, 
                GateViewName = "Gate",
                ViewSwitchDataKey = "CommonAcprViewSelection",
                ViewNameTable = viewNameTable
            });

            //
            //Stepped bucket dep info filter update
            //
            SteppedBucketDepFactory.AddDeps(DependencyResolver, DataDictionary, typeof(AcpRbwFilterTypeDepInfo), typeof(AcpRbwDepInfo));	
		}
	}
}
