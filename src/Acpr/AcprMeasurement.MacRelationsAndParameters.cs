/*
 * Sets up the ACP measurement's parameter dependencies and its links to the measurement engine,
 * and exposes its settings as properties, mostly through DataDictionary lookups. The Add… methods
 * register dependency infos with DependencyResolver, and the limit method also appends the limit
 * parameter names to a list owned by the caller. ConstructRelationWithMac creates the Aclr engine,
 * the IQ and sweep acquisition handlers and whichever ranging modules the hardware offers, then
 * wires the engine events. It then fills a SetupAssistant with assign operations whose order
 * matters. SetDefaultValueForRefCarFreq places the base station (index 0) and mobile station
 * (index 1) reference carriers relative to the default center frequency. Device-dependent
 * properties pick index 0 or 1 from the device selection, and SAMS mode always forces the base
 * station entry.
 */
#region Using directives

using System;
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.BackusDsp;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Utils;
using Common.DR;

using Keysight.SA.Data;
using Aclr = BriroDor.MAC.Aclr;

#endregion

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// AcprMeasurement is main class of ACP (Adjacent Channel Power) measurements.
    /// </summary>
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        #region ACPR dependency info
        /// <summary>
        /// Builds the names of the eight outer-offset limit parameters, with a BS and an MS variant
        /// for each of absolute, carrier-relative, PSD-relative and fail condition. When
        /// non-contiguous carriers are supported it adds the eight inner-offset ones too. Each name
        /// is registered as a pure superior array dependency and then appended to the caller's
        /// gaInstigators list, so that list grows by 8 or 16 names.
        /// </summary>
        private void AddLimitParamsToResatartList(List<string> gaInstigators)
        {
            var pureLimitParams = new List<string>
            {
                "AcpOffsetAbsoluteLimitArrayBS", "AcpOffsetAbsoluteLimitArrayMS",
                "AcpOffsetCarrierRelativeLimitArrayBS", "AcpOffsetCarrierRelativeLimitArrayMS",
                "AcpOffsetPsdRelativeLimitArrayBS", "AcpOffsetPsdRelativeLimitArrayMS",
                "AcpOffsetFailConditionArrayBS", "AcpOffsetFailConditionArrayMS"
            };

            // Inner-offset limit arrays are registered only when SupportNonContiguous is set,
            // which gives 16 names instead of 8.
            if (SupportNonContiguous)
            {
                pureLimitParams.AddRange(new List<string>
                {
                   "AcpInnerOffsetAbsoluteLimitArrayBS", "AcpInnerOffsetAbsoluteLimitArrayMS",
                   "AcpInnerOffsetCarrierRelativeLimitArrayBS", "AcpInnerOffsetCarrierRelativeLimitArrayMS",
                   "AcpInnerOffsetPsdRelativeLimitArrayBS", "AcpInnerOffsetPsdRelativeLimitArrayMS",
                   "AcpInnerOffsetFailConditionArrayBS", "AcpInnerOffsetFailConditionArrayMS"
                });
            }

            // Every name gets its own PureSuperiorArrayDepInfo bound to the same DataDictionary.
            pureLimitParams.ForEach(name =>
            {
                DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, name));
            });

            // Nothing here checks for names already in the list, so calling this twice appends the
            // same names twice.
            gaInstigators.AddRange(pureLimitParams);
        }

        /// <summary>
        /// Both span dependency infos receive this measurement, which implements
        /// IAcprSpanCalculation. Derived measurements can override this to supply their own span
        /// rules.
        /// </summary>
        protected virtual void AddSpanDepInfo()
        {
            DependencyResolver.Add(new AcpSpanDepInfo(DataDictionary, this));
            DependencyResolver.Add(new AcpMeasSpanDepInfo(DataDictionary, this));
        }

        protected virtual void AddMicrowaePathControlDepInfos()
        {
            // These dependency info types are handed to the low-band switch bypass dependency info
            // built below.
            Type[] depInfoTypes = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqDepInfo), typeof(SpanDepInfo) };

            // The meaning of the two boolean flags is given by the inline comments. The third
            // argument is passed as null.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(
                DependencyResolver,
                this,
                null,
                true,   // skipUpdatingMPControl
                true,   // force switch for number of bands from span trigger enabled
                new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, depInfoTypes));
        }
        protected virtual void AddPreSelectorDepInfo()
        {
            // Both band checks depend on Span. The Hyrax band check also lists RFInputPortDepInfo,
            // so a change of input port is among its triggers along with center frequency and
            // span.
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, this.Span,
                new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo) }));

            DependencyResolver.Add(new IsHyraxBandDepInfo(DataDictionary, this.Span,
                new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(RFInputPortDepInfo) }));
        }

        protected virtual void AddAttenuationDepInfos()
        {
            // The preamp, reference oscillator and external gain dependency infos are registered
            // here, ahead of the attenuator dependency infos that the factory calls below add.
            DependencyResolver.Add (new InternalPreampOnOffDepInfo (DataDictionary));
            DependencyResolver.Add (new InternalPreampBandDepInfo (DataDictionary));
            DependencyResolver.Add (new RefOscDepInfo (DataDictionary));
            DependencyResolver.Add (new ExtFreqRefDepInfo (DataDictionary));
            DependencyResolver.Add (new ExtGainPreampDepInfo(DataDictionary));

            // The two Type arrays differ only in their third entry: the first names
            // InternalPreampOnOffDepInfo and the second names ElecAttenOnDepInfo. Center frequency
            // and internal preamp are fetched by name with SafeGet.
            AttenParamFactory.AddAttenDepInfos(
                DataDictionary,
                DependencyResolver,
                DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                this.Span,
                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                new Type [] {typeof (CenterFreqDepInfo), 
                    typeof (SpanDepInfo), 
                    typeof (InternalPreampOnOffDepInfo)},
                new Type [] {typeof (CenterFreqDepInfo), 
                    typeof (SpanDepInfo), 
                    typeof (ElecAttenOnDepInfo)},
                null);

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, this.Span);

            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
        }

        /// <summary>
        /// An empty hook. Derived measurements can override it to adjust dependency infos and the
        /// same gaInstigators list.
        /// </summary>
        protected virtual void AdjustDependencyInfosForDerivedClass(List<string> gaInstigators)
        {
        }

        // New carrier parameters--inherited virtual properties and methods to maintain binary compatibility so they can be inherited as read-only 
        // in LTE and W-CDMA specific ACPR measurements, which they must be in order to get the correct UI table entires.
        protected virtual void AddCarrierDepInfo()
        {
            // Most carrier settings are registered as a BS/MS pair, and some also get a shared
            // list variant. The array-based infos are sized by MAX_NUM_OF_CARRIERS.
            DependencyResolver.Add(new CarrierResultDepInfo(this));
            DependencyResolver.Add(new NumberOfCarriersDepInfo_BS(DataDictionary));
            DependencyResolver.Add(new NumberOfCarriersDepInfo_MS(DataDictionary));
            DependencyResolver.Add(new SelectedCarrierDepInfo(this));
            DependencyResolver.Add(new CarrierCouplingListArrayDepInfo(DataDictionary));
            DependencyResolver.Add(new CarrierCouplingArrayDepInfo_BS(DataDictionary));
            DependencyResolver.Add(new CarrierCouplingArrayDepInfo_MS(DataDictionary));
            DependencyResolver.Add(new CarrierPwrPresentListArrayDepInfo(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierPwrPresentArrayDepInfo_BS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierPwrPresentArrayDepInfo_MS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierSpacingArrayDepInfo_BS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierSpacingArrayDepInfo_MS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierMeasurementNoiseBandwidthArrayDepInfo_BS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierMeasurementNoiseBandwidthArrayDepInfo_MS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierMethodListArrayDepInfo(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierMethodArrayDepInfo_BS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierMethodArrayDepInfo_MS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierFilterAlphaListArrayDepInfo(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierFilterAlphaArrayDepInfo_BS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new CarrierFilterAlphaArrayDepInfo_MS(DataDictionary, MAX_NUM_OF_CARRIERS));
            DependencyResolver.Add(new PowerReferenceDepInfo(DataDictionary));
            DependencyResolver.Add(new PsdReferenceDepInfo(DataDictionary));

            // The PowerReferenceType parameter gets a dependency info only when
            // UsePowerReferenceTypeEnum is true.
            if (UsePowerReferenceTypeEnum)
            {
                DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "PowerReferenceType"));
            }
        }

        /// <summary>
        /// Points RefValue and every element of AcpPowerReferenceArray at the same Y Axis Unit and
        /// Impedance parameter objects, so these amplitudes share one unit and impedance setting.
        /// </summary>
        private void MappingYAxisUnitParam()
        {
            // SafeGetIfExists is used here because the Y Axis Unit entry may be absent. In that
            // case the guard below skips all assignments.
            IAmplitudeUnitParameter yAxisUnit = DataDictionary.SafeGetIfExists<IAmplitudeUnitParameter>("Y Axis Unit");
            IImpedanceParameter impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            
            // If either lookup comes back null, neither RefValue nor the power reference array is
            // changed.
            if (yAxisUnit != null && impedance != null)
            {
                RefValue.AmplitudeUnit = yAxisUnit;
                RefValue.Impedance = impedance;

                foreach (IAmplitudeParameter parameter in DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray"))
                {
                    parameter.AmplitudeUnit = yAxisUnit;
                    parameter.Impedance = impedance;
                }
            }
        }

        /// <summary>
        /// The meaning of each flag passed to the trigger factory is given by its inline comment.
        /// </summary>
        protected virtual void AddTriggerDependencyInfo()
        {
            // Trigger deps
            TriggerDepFactory.AddDeps(
                DependencyResolver, 
                DataDictionary,
                true,             // isAcpr
                false,            // isNotTri
                true,             // connectTriStable
                true);            // isVsaTriSettling
        }
        #endregion

        #region MAC relationship construction methods

        public virtual void ConstructRelationWithMac(string appName)
        {

            // A single factory creates the engine and both acquisition handlers, and all three are
            // created under the same appName and "MeasScience" arguments.
            MacFactory factory = MacMetaFactory.Create();

            // This host name is passed to both acquisition handlers and later becomes the engine's
            // PhysicsServerLocation.
            BriroDor.InstInterfaces.IPhysicsRequestFactories requestFactory = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();

            //create Aclr
            m_acprEngine = (Aclr)factory.CreateMeasurement("BriroDor.MAC.Aclr", appName, "MeasScience");
            // The engine reports to the same ArrayManagerObserver that the acquisition handlers
            // are given below.
            m_acprEngine.AddParentArrayManagerObserver(ArrayManagerObserver);
            // Stepped-bucket support on the engine comes from MeasConfig. The stepped-bucket
            // assign operation further down depends instead on IoUtils.IsSteppedBucketsAvailable.
            m_acprEngine.SupportSteppedBucket = MeasConfig.SupportSteppedBuckets;

            //create common IQ acquisition module and SA sweep module
            m_commonIQAcq = factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] {
                requestFactory.HostName
            });

            m_commonSweepAcq = factory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience",
                                                  new object[] { requestFactory.HostName });

            // Ranging modules are built only when both acquisition handlers exist.
            if ((m_commonIQAcq != null) && (m_commonSweepAcq != null))
            {
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                m_commonSweepAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                // Each ranging module the hardware offers is created: front-end gain, RF input
                // power ranging and the attenuator.
                if (IoUtils.AutoFeGainAvailable())
                {
                    // The FE gain and attenuator modules run on the sweep handler, and the power
                    // ranging module runs on the IQ handler. Each module that is created sets the
                    // auto-ranging flag to true.
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweepAcq, DataDictionary);
                    m_isAutoRangingEnabled.Value = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    m_isAutoRangingEnabled.Value = true;
                }
                if (IoUtils.AttenIsAvailable)
                {
                    // Create AutoAtten module
                    m_autoAttenMop = new AutoAttenuator(m_commonSweepAcq, DataDictionary);
                    m_isAutoRangingEnabled.Value = true;
                }
                else if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
                {
                    // This point is reached only when none of the three ranging features is
                    // available. If the attenuator is missing but FE gain or power ranging exists,
                    // the flag stays true from the earlier assignment.
                    m_isAutoRangingEnabled.Value = false;
                }
            }
            else
            {
                // If either acquisition handler is null, no ranging module is created and
                // auto-ranging is reported as disabled.
                m_isAutoRangingEnabled.Value = false;
            }

            // The engine gets its server location and platform database before Initialize(null) is
            // called.
            m_acprEngine.PhysicsServerLocation = requestFactory.HostName;
            m_acprEngine.PlatformDatabase = m_platformDatabase;
            m_acprEngine.Initialize(null);

            // The handlers are kept in fields, so the same delegate instances can later be
            // detached with -=.
            m_newNoiseDataEventHandler = EventHandlerFactory.Create(OnNewNoiseData, true);
            m_engineNewDataEventHandler = EventHandlerFactory.Create(OnEngineNewData, true);
            m_engineCompletedEventHandler = EventHandlerFactory.Create(OnEngineCompleted, true);
            m_preExecuteCompletedEventHandler = EventHandlerFactory.Create(OnPreExecuteCompleted, true);
            m_zeroSpanCompletedEventHandler = EventHandlerFactory.Create(OnZeroSpanCompleted, true);

            // The engine's SyncTraceReady event is routed to OnPreExecuteCompleted, and its
            // ZeroSpanTraceReady event to OnZeroSpanCompleted.
            m_acprEngine.NewNoiseData += m_newNoiseDataEventHandler;
            m_acprEngine.NewData += m_engineNewDataEventHandler;
            m_acprEngine.Completed += m_engineCompletedEventHandler;
            m_acprEngine.SyncTraceReady += m_preExecuteCompletedEventHandler;
            m_acprEngine.ZeroSpanTraceReady += m_zeroSpanCompletedEventHandler;

		    // contraction of SetupAssistant: it does the midLevel push operation to the MAC and share the instances of MAC operation shared by derived measurements. 
            m_setupAssistant = new SetupAssistant(this, m_acprEngine);

            // create System Parameter assign operation and add to the user
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());

            // create diag data acq assign operation and add to the user
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));

			// create gate assign operation and add to the user
            m_setupAssistant.AddOperation(new GateParameterAssignOperation());

			// create custom-made sweep assign operation and add to the user
			// caution: the order of push operation has to be this order, 
			// because some dependent parameters connection assumes this.
            ConstructRelationWithMacForCenterFreq();

            // Add our custom assign operation since we have various custom parameters on this measurement
            m_setupAssistant.AddOperation(new AcprAssignOperation());

            //add Ampcor before PathControl so that the sub-bands are bypassed appropriately for Ampite Correction
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig) || MeasurementMode == m_ampcorEnabledMeasMode)
            {
                // Two amplitude-correction operations are added: one for the engine's swept
                // AmpcorHandler and one for its IQ handler. The IQ handler is cast to the GPSA
                // IAmpcorHandler interface, and that cast throws if the object does not implement
                // it. The block runs when correction is enabled in MeasConfig or when the mode
                // equals m_ampcorEnabledMeasMode.
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_acprEngine.AmpcorHandler));
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, (BriroDor.GPSA.IAmpcorHandler)m_acprEngine.AmpcorHandlerIQ));
            }

            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig) || MeasurementMode == m_ampcorEnabledMeasMode)
            { 
                // The MP adapter correction has its own config check but shares the same
                // measurement-mode condition.
                m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_acprEngine.MPAdapterAmpcorHandler));
            }

            //add Path Control
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // This is gated by the same availability check that decides whether the
                // AutoPowerRanging module is created above.
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

			// caution: Band Limit Assign Operation can only push the spectrum domain parameters.
            m_setupAssistant.AddOperation(new BandLimitExtensionAssignOperation());

            if (IoUtils.IsSteppedBucketsAvailable)
            {
                // This is added only when the hardware reports stepped buckets. It comes after the
                // band-limit extension operation in the push order.
                m_setupAssistant.AddOperation(new SteppedBucketParameterAssignOperation());
            }

            // The legacy-mode flag is copied to the engine only after all assign operations have
            // been added.
            m_acprEngine.AcpParametersInLegacyMode = ChannelParametersTableInLegacyMode;
        }

        /// <summary>
        /// A virtual hook that sets which sweep assign operation fills its fixed slot in the push
        /// order, between the gate operation and AcprAssignOperation. Derived measurements override
        /// it to substitute their own.
        /// </summary>
        protected virtual void ConstructRelationWithMacForCenterFreq()
        {
            m_setupAssistant.AddOperation(new AcprSweepParameterAssignOperation());
        }

        /// <summary>
        /// Sets both the default and the current value of the reference carrier frequency for the
        /// BS entry (index 0) and the MS entry (index 1), measured from the default center
        /// frequency and not the current one. Reference carrier numbers are 1-based, so carrier n
        /// uses spacing index n-1. With reference carrier 1 the loops run zero times, and the
        /// result is the lower edge plus half of the first spacing.
        /// </summary>
        private void SetDefaultValueForRefCarFreq()
        {
            double tmpTotalCarrierWidthBS = 0.0;
            double tmpTotalCarrierWidthMS = 0.0;
            double tmpLowerEdgeFreq;
            double tmpFreq;
            double tmpCount;
            // The BS total width comes from CalcTotalCarrierWidth, while the MS total width is
            // summed directly further down.
            tmpTotalCarrierWidthBS = CalcTotalCarrierWidth();

            tmpLowerEdgeFreq = CenterFrequency.DefaultValue - (tmpTotalCarrierWidthBS / 2);

            tmpCount = 0;
            //Calculate an absolute frequency from the lower edge to the reference carrier center
            for (int i = 0; i < (m_referenceCarrierArray[0].Value - 1); i++)
            {
                tmpCount += CarrierSpacingBS[i].Value;
            }

            tmpFreq = tmpLowerEdgeFreq + tmpCount;
            // The reference carrier frequency is the lower band edge, plus the spacings of the
            // carriers before the reference carrier, plus half of the reference carrier's own
            // spacing. For example, with a 1 GHz default center, a total
            // width of 15 MHz and 5 MHz spacings, the lower edge is 992.5 MHz. Reference carrier 2
            // adds one spacing to give 997.5 MHz, and half a spacing gives 1000 MHz.
            m_referenceCarrierFrequencyArray[0].DefaultValue = (tmpFreq + (CarrierSpacingBS[m_referenceCarrierArray[0].Value - 1].Value / 2));
            // Value is overwritten along with DefaultValue, so any current reference carrier
            // frequency is replaced.
            m_referenceCarrierFrequencyArray[0].Value = (tmpFreq + (CarrierSpacingBS[m_referenceCarrierArray[0].Value - 1].Value / 2));

            // The accumulator is reset because it is reused for the MS pass.
            tmpCount = 0;
            //Calculate total carrier width
            for (int i = 0; i < m_numberOfCarriers[1].Value; i++)
            {
                // The MS width sums the spacings of the first NumberOfCarriersMS carriers. For
                // example, two MS carriers at 5 MHz give a 10 MHz width, which around a 1 GHz
                // default puts the lower edge at 995 MHz. Reference carrier 1 then lands at 995 +
                // 2.5 = 997.5 MHz.
                tmpTotalCarrierWidthMS += CarrierSpacingMS[i].Value;
            }

            tmpLowerEdgeFreq = CenterFrequency.DefaultValue - (tmpTotalCarrierWidthMS / 2);

            //Calculate an absolute frequency from the lower edge to the reference carrier center
            for (int i = 0; i < m_referenceCarrierArray[1].Value - 1; i++)
            {
                tmpCount += CarrierSpacingMS[i].Value;
            }

            tmpFreq = tmpLowerEdgeFreq + tmpCount;
            // The same formula as for BS: lower edge, plus the spacings of the earlier carriers,
            // plus half of the reference carrier's own spacing.
            m_referenceCarrierFrequencyArray[1].DefaultValue = (tmpFreq + (CarrierSpacingMS[m_referenceCarrierArray[1].Value - 1].Value / 2));
            m_referenceCarrierFrequencyArray[1].Value = (tmpFreq + (CarrierSpacingMS[m_referenceCarrierArray[1].Value - 1].Value / 2));
        }
        
        
        #endregion

        #region Non-clipping parameters
        /// <summary>
        /// Without external mixing support nothing is added. Otherwise the span and both reference
        /// carrier frequency arrays are put on the save/recall non-clipping list. The cast to
        /// ISaveRecallable throws if DataDictionary does not implement it, and repeated calls add
        /// the names again.
        /// </summary>
        public void AddNonClippingParameters(bool supportsExternalMixing)
        {
            if (!supportsExternalMixing)
            {
                return;
            }
            ((ISaveRecallable) DataDictionary).NonClippingList.Add("Span");
            ((ISaveRecallable)DataDictionary).NonClippingList.Add("AcpReferenceCarrierFrequencyArray");
            ((ISaveRecallable)DataDictionary).NonClippingList.Add("AcpReferenceCarrierFrequencyUiArray");
        }
        #endregion

        #region publics
        public IEnumParameter RadioStandard
        {
            get { return m_radioStandard; }
        }
        public IEnumParameter PresetProfileWimaxOfdmaIeee802_16e2005
        {
            get { return m_presetProfileWimaxOfdmaIeee802_16e2005; }
        }

        public IEnumParameter PresetProfileWimaxOfdmaWibro
        {
            get { return m_presetProfileWimaxOfdmaWibro; }
        }

        /// <summary>
        /// Looked up by name on every access and not cached. Derived measurements may override it
        /// to return a different parameter.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequency
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }

        }
        private IFrequencyParameter CfStep
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
        }

        public IFrequencyParameter Span
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameter>("Span");
            }
        }

        public Keysight.SA.Data.IBooleanParameter EnforceAutoAtten
        {
            get
            {
                return m_enforceAutoAtten;
            }
        }

        /// <summary>
        /// The Y reference value whose unit and impedance MappingYAxisUnitParam sets.
        /// </summary>
        private IAmplitudeParameter RefValue
        {
            get
            {
                return DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            }
        }

        private Keysight.SA.Data.IRelativeAmplitudeParameter RefLevelOffset
        {
            get
            {
                // This uses the indexer with "as" instead of SafeGet, so the result is null when
                // the stored entry is not a relative amplitude parameter.
                return DataDictionary["ReferenceLevelOffset"] as Keysight.SA.Data.IRelativeAmplitudeParameter;
            }
        }

        private Keysight.SA.Data.IRelativeAmplitudeParameter RefLevelOffsetUI
        {
            get
            {
                // The UI-facing counterpart of ReferenceLevelOffset, with the same
                // null-on-type-mismatch behavior.
                return DataDictionary["ReferenceLevelOffsetUI"] as Keysight.SA.Data.IRelativeAmplitudeParameter;
            }
        }

        private IRelativeAmplitudeParameter ScaleDiv
        {
            get
            {
                return DataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            }
        }

        private IEnumParameter RefPosition
        {
            get
            {
                return DataDictionary.SafeGet<IEnumParameter>("YRefPosition");
            }
        }

        public IRelativeAmplitudeParameter MechAtten
        {
            get
            {
                return m_mechAtten;
            }
        }

        public IBooleanParameter MechAttenAuto
        {
            get
            {
                return m_mechAttenAuto;
            }
        }

        public IRelativeAmplitudeParameter ElecAtten
        {
            get
            {
                return DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");

            }
        }
        public IBooleanParameter BarGraph
        {
            get
            {
                return m_barGraph;
            }
        }

        public IBooleanParameter DetectorAuto
        {
            get
            {
                return m_detectorAuto;
            }
        }

        public IEnumParameter DetectorSelection
        {
            get
            {
                return m_detectorMode;
            }
        }

        /// <summary>
        /// RBW dataobject
        /// </summary>
        public IFrequencyParameter ResBW
        {
            // Set through the protected setter, so a derived measurement or initialization code
            // must assign it before use.
            get;
            protected set;
        }

        public IBooleanParameter ResBwMode
        {
            get
            {
                return DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            }
        }

        /// <summary>
        /// DO for VBW
        /// </summary>
        public IFrequencyParameter VideoBW
        {
            get;
            protected set;
        }

        public IBooleanParameter VideoBwAutoState
        {
            get;
            protected set;
        }

        public IEnumParameter FilterBw
        {
            get;
            protected set;
        }

        public IEnumParameter DeviceSelectionDataObject
        {
            get { return m_deviceSelection; }
        }

        public RadioDevice DeviceSelectionValue
        {
            // In SAMS mode the device is always reported as base station, whatever
            // m_deviceSelection holds.
            get
            {
                if (MeasurementMode == MeasMode.SAMS) return RadioDevice.BaseStation;
                return (RadioDevice)m_deviceSelection.Value;
            }
        }

        /// <summary>
        /// Returns 0 for base station or SAMS mode and 1 for anything else. This matches the BS/MS
        /// layout of the carrier count and reference carrier arrays.
        /// </summary>
        private int GetRadioDeviceIndex(RadioDevice radioDevice)
        {
            if (radioDevice == RadioDevice.BaseStation || MeasurementMode == MeasMode.SAMS) return 0;
            return 1;
        }

        public IEnumParameter IS97D98D_BandClass
        {
            // The "as" cast yields null if the stored entry is not an enum parameter.
            get { return DataDictionary[BriroDor.Names.Is97d98dBandClass] as IEnumParameter; }
        }

        public IEnumParameter MeasurementMethod
        {
            get;
            protected set;
        }

        public IBooleanParameter LimitTest
        {
            get { return m_limitTest; }
        }

        public IBooleanParameter LimitTestResult
        {
            get { return m_limitTestResult; }
        }

        public IEnumParameter OffsetType
        {
            get { return m_offsetType; }
        }
    
        public IEnumParameter MeasType
        {
            get { return m_measurementType; }
        }

        /// <summary>
        /// The noise correction switch is read from DataDictionary on each access.
        /// </summary>
        internal IBooleanParameter NoiseCorrection
        {
            get
            {
                return DataDictionary.SafeGet<IBooleanParameter>("AcpNoiseCorrection");
            }
        }

        public IIntParameter NumberOfCarriers
        {
            // In non-SAMS modes the device selection value is used directly as the array index, so
            // base station picks entry 0.
            get
            {
                if (MeasurementMode == MeasMode.SAMS) return m_numberOfCarriers[0];
                return m_numberOfCarriers[(int)m_deviceSelection.Value];
            }
        }

        public IIntParameter NumberOfCarriersBS
        {
            get
            { return m_numberOfCarriers[0]; }
        }

        public IIntParameter NumberOfCarriersMS
        {
            get
            { return m_numberOfCarriers[1];}
        }

        /// <summary>
        /// Selected the same way as NumberOfCarriers. It is virtual so derived measurements can
        /// redirect it.
        /// </summary>
        public virtual IIntParameter ReferenceCarrier
        {
            get
            {
                if (MeasurementMode == MeasMode.SAMS) return m_referenceCarrierArray[0];
                return m_referenceCarrierArray[(int)m_deviceSelection.Value];
            }
        }

        public IIntParameter PresetNumOfCarriers
        {
            get
            { return m_presetNumOfCarriers; }
        }

        /// <summary>
        /// A new AcprDataAccessUtils is created on every access to fetch the power-present array
        /// that fits the current settings.
        /// </summary>
        private IEnumParameterArray CarrierPwrPresent
        {
            get
            {
                var utils = new AcprDataAccessUtils();
                return utils.GetCarrierPowerPresentArray(DataDictionary);
            }
        }

        /// <summary>
        /// Returns true only when the entry at index holds YesNoType.Yes, and any other value
        /// counts as not present. The index is 0-based, unlike the reference carrier number.
        /// </summary>
        public virtual bool IndexedCarrierPwrPresent(int index)
        {
            YesNoType yesNo = (YesNoType)CarrierPwrPresent[index].Value;
            return yesNo == YesNoType.Yes;
        }

        /// <summary>
        /// SAMS mode forces the BS array. Any device value other than base station or mobile
        /// station returns null, which callers must handle.
        /// </summary>
        public IFrequencyParameterArray CarrierSpacing
        {
            get
            {
                if (MeasurementMode == MeasMode.SAMS) return CarrierSpacingBS;
                switch ((int)m_deviceSelection.Value)
                {
                    case (int)RadioDevice.BaseStation: return CarrierSpacingBS;
                    case (int)RadioDevice.MobileStation: return CarrierSpacingMS;
                    default: return null;
                }
            }
        }

        public IFrequencyParameterArray CarrierSpacingBS
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS");
            }
        }

        public IFrequencyParameterArray CarrierSpacingMS
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS");
            }
        }

        /// <summary>
        /// Uses the same device selection as CarrierSpacing, including the null result for an
        /// unknown device value.
        /// </summary>
        public IFrequencyParameterArray CarrierMeasurementNoiseBandwidth
        {
            get
            {
                if (MeasurementMode == MeasMode.SAMS) return CarrierMeasurementNoiseBandwidthBS;
                switch ((int)m_deviceSelection.Value)
                {
                    case (int)RadioDevice.BaseStation: return CarrierMeasurementNoiseBandwidthBS;
                    case (int)RadioDevice.MobileStation: return CarrierMeasurementNoiseBandwidthMS;
                    default: return null;
                }
            }
        }

        public IFrequencyParameterArray CarrierMeasurementNoiseBandwidthBS
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS");
            }
        }

        public IFrequencyParameterArray CarrierMeasurementNoiseBandwidthMS
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS");
            }
        }

        /// <summary>
        /// Uses the same device selection as CarrierSpacing, returning the BS or MS method array or
        /// null for an unknown device value.
        /// </summary>
        public IEnumParameterArray CarrierMethodSelection
        {
            get
            {
                if (MeasurementMode == MeasMode.SAMS) return CarrierMethodSelectionBS;
                switch ((int)m_deviceSelection.Value)
                {
                    case (int)RadioDevice.BaseStation: return CarrierMethodSelectionBS;
                    case (int)RadioDevice.MobileStation: return CarrierMethodSelectionMS;
                    default: return null;
                }
            }
        }

        public IEnumParameterArray CarrierMethodSelectionBS
        {
            get
            {
                return DataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_BS");
            }
        }


        public IEnumParameterArray CarrierMethodSelectionMS
        {
            get
            {
                return DataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_MS");
            }
        }
        #endregion
    }
}
