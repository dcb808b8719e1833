/*
 * Connects the spurious emission measurement to its dependency, engine and remote command layers.
 * BuildAbortAndRestartSuperiors fills a caller-supplied list of names, and registers some
 * dependency infos with the resolver as it goes. ConstructRelationWithMac creates the engine and
 * two synchronous acquisition handlers, chooses an auto-ranging helper, initializes the engine and
 * subscribes to its events. It then calls ConfigureSetupAssistant, which reads handlers from that
 * engine and so must run after it. AddScpi extends the base command tree and replaces chosen nodes
 * with per-range list nodes. Their callbacks read and write frequency arrays, using the UI arrays
 * in MeasMode.SMS.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.FrameworkCore;
using BriroDor.InstInterfaces;
using Common.DR;
using P = Keysight.Ccl.Api.Parameters;


namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionMeasurement : BriroDor.Application.MeasurementBase, IResultRecords
    {
        /// <summary>
        /// Appends dependency names to the caller's list in a fixed order. The radio standard and
        /// noise correction entries also register a dependency info with the resolver, and each
        /// name is added beside its registration. Most entries are type names taken through
        /// typeof(...).Name, so renaming one of those classes changes the string that is added.
        /// "Average Number" and SweepTypeAuto are plain strings.
        /// </summary>
        protected virtual void BuildAbortAndRestartSuperiors(List<string> gaInstigators)
        {
            // Radio Standard update
            if (ParentApplication.ApplicationInfo.ApplicationImplementor == @"BriroDor.GPSA.GPSAApplication")
            {
                // The field is set even when the lookup finds nothing, so a later reader of
                // m_radioStandard may see null.
                m_radioStandard = _dataDictionary.SafeGetIfExists<IEnumParameter>(Names.RadioStandard);
                if (m_radioStandard != null)
                {
                    // Built from the radio standard parameter, the current measurement mode and
                    // the radio standard settings. It is registered with the resolver and its name
                    // is added, so both steps stay inside this null check.
                    DependencyInfo radioStandardDepInfo = new BriroDor.Measurements.RadioStandardDepInfo(m_radioStandard, this.m_measMode, this.m_RadioStandardSettings);
                    DependencyResolver.Add(radioStandardDepInfo);
                    gaInstigators.Add(typeof(BriroDor.Measurements.RadioStandardDepInfo).Name);
                }
            }

            gaInstigators.Add(typeof(BriroDor.Measurements.CenterFreqParentOnlyDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurAverageStateDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurAverageModeDepInfo).Name);
            // A literal name, not a type name, so it is not updated when a class is renamed.
            gaInstigators.Add("Average Number");
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurMeasTypeDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurSweepTimeRulesDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurRangeStateArrayDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurRangeStartLimitDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurRangeStopLimitDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurRangeAttenuationArrayDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurRangeRfPowerRangeArrayDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.SpurRangeDetector2ArrayDepInfo).Name);

            gaInstigators.Add(typeof(BriroDor.Measurements.GateStateDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateViewDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateViewSweepTimeDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateViewStartTimeDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateDelayDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateLengthDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateSourceDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateControlDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GatePolarityDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateLevelDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateHoldoffDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateHoldoffAutoDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.GateDelayCompensationDepInfo).Name);
            gaInstigators.Add(typeof(BriroDor.Measurements.TriggerRestartDepInfo).Name);
            
            // Adds ten names per range, each with the range index as a suffix. For example, with
            // four ranges the loop adds 40 names, from "RangeStartFrequencyDepInfo_0" to
            // "RangePointsDepInfo_3". The format strings must match the names used where the
            // per-range infos are built, character for character.
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                gaInstigators.Add(string.Format("RangeStartFrequencyDepInfo_{0}", 
                    i.ToString()));
                gaInstigators.Add(string.Format("RangeStopFrequencyDepInfo_{0}", 
                	i.ToString()));
                    
                gaInstigators.Add(string.Format("RangeRbwDepInfo_{0}", 
                	i.ToString()));
                gaInstigators.Add(string.Format("RangeVbwDepInfo_{0}", 
                	i.ToString()));
                gaInstigators.Add(string.Format("RangeFilterTypeDepInfo_{0}", 
                	i.ToString()));
                    
                gaInstigators.Add(string.Format("RangeAttenuationModeDepInfo_{0}", 
                	i.ToString()));
                gaInstigators.Add(string.Format("RangeRfPowerRangeModeDepInfo_{0}", 
                	i.ToString()));
                gaInstigators.Add(string.Format("RangeDetector1DepInfo_{0}",
                	i.ToString()));
                gaInstigators.Add(string.Format("RangeSweepTimeDepInfo_{0}",
                	i.ToString()));
                    
                gaInstigators.Add(string.Format("RangePointsDepInfo_{0}", 
                	i.ToString()));
            }

            // The two reference level offset names are added only when the m_refLevelOffset field
            // is set. With no offset parameter, neither name appears in the list.
            if (m_refLevelOffset != null)
            {
                gaInstigators.Add(typeof(BriroDor.Measurements.RefLevelOffsetDepInfo).Name);
                gaInstigators.Add(typeof(BriroDor.Measurements.RefLevelOffsetStateDepInfo).Name);
            }
            
            // The indexer result is cast with as, so a missing entry or an entry of another type
            // both give null. Both cases skip all noise correction handling.
            Keysight.SA.Data.IOnOffParameter noiseCorrections = DataDictionary["NoiseCorrections"] as Keysight.SA.Data.IOnOffParameter;
            if (noiseCorrections != null)
            {
                Keysight.SA.Data.IOnOffParameter adaptiveNoiseCorrections = DataDictionary["NoiseCorrectionsAdaptive"] as Keysight.SA.Data.IOnOffParameter;
                // When the adaptive parameter exists, the factory registers its dependencies and
                // the GUI info name is added. Otherwise the plain NoiseCorrectionDepInfo is built
                // from the data dictionary, registered and named. Only one of the two branches
                // runs.
                if (adaptiveNoiseCorrections != null)
                {
                    // Passes the resolver and the data dictionary fields directly, with null as
                    // the third argument.
                    NfeDepInfoFactory.AddDeps(this._dependencyResolver, this._dataDictionary, null);
                    gaInstigators.Add(typeof(NoiseCorrectionsGuiDepInfo).Name);
                }
                else
                {
                    DependencyResolver.Add(
                        new NoiseCorrectionDepInfo(DataDictionary));
                    gaInstigators.Add(typeof(NoiseCorrectionDepInfo).Name);
                }
            }

            gaInstigators.Add(typeof(BriroDor.Measurements.MicrowavePathControlDepInfo).Name);
            // A name string from SpuriousEmissionNameStrings, not a type name.
            gaInstigators.Add(SpuriousEmissionNameStrings.SweepTypeAuto);
            gaInstigators.Add(typeof(BriroDor.Measurements.BandLimitExtensionDepInfo).Name);
        }

              
        /// <summary>
        /// Registers trigger dependencies through the factory, using the resolver, the data
        /// dictionary and four fixed flags. Changing a flag changes which dependencies the factory
        /// adds.
        /// </summary>
        protected virtual void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(DependencyResolver,
                DataDictionary, true, false, true, true);
        }

        /// <summary>
        /// Empty virtual hook. A derived measurement can override it to edit the same list of names
        /// that BuildAbortAndRestartSuperiors fills.
        /// </summary>
        protected virtual void AdjustDependencyInfosForChildMeas(List<string> gaInstigators) 
        {
        }

        /// <summary>
        /// Mapping AmplitudeUnit and Impedance parameter to all Amplitude base parameters
        /// </summary>
        private void MappingYAxisUnitParam()
        {
        // Both lookups may return null. The mapping below runs only when both parameters exist,
        // and does nothing otherwise.
        IAmplitudeUnitParameter ampUnit = DataDictionary.SafeGetIfExists<IAmplitudeUnitParameter>("Y Axis Unit");
        IImpedanceParameter imp = DataDictionary.SafeGetIfExists<IImpedanceParameter>("Impedance");

        if (ampUnit != null && imp != null)
            {
                //Y reference value
                IAmplitudeParameter YRefValue = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                // Gives YRefValue the same unit and impedance parameter objects as every element
                // of the three range arrays below. This keeps the reference value and all range
                // limits and thresholds on one Y axis unit.
                YRefValue.AmplitudeUnit = ampUnit;
                YRefValue.Impedance = imp;

                //range start limit
                foreach (IAmplitudeParameter ap in 
                        DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStartLimitArray))
                {
                    // Each element of the range start limit array gets the shared unit and
                    // impedance.
                    ap.AmplitudeUnit = ampUnit;
                    ap.Impedance = imp;
                }

                //range stop limit
                foreach (IAmplitudeParameter ap in
                        DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStopLimitArray))
                {
                    // The stop limit elements get the same pair as the start limits, so start and
                    // stop limits stay in one unit.
                    ap.AmplitudeUnit = ampUnit;
                    ap.Impedance = imp;
                }

                //range peak threshold
                foreach (IAmplitudeParameter ap in
                        DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangePeakThresholdArray))
                {
                    // The peak threshold elements get the same pair as well.
                    ap.AmplitudeUnit = ampUnit;
                    ap.Impedance = imp;
                }
            }
        }      

        /// <summary>
        /// Builds the engine side of the measurement. The order of steps matters: the engine is
        /// created, then the two acquisition handlers, then an auto-ranging helper is chosen. Next
        /// the engine's physics location and platform database are set before Initialize, then the
        /// events are wired. ConfigureSetupAssistant comes last because it reads the engine's
        /// ampcor handlers.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macFactory = MacMetaFactory.Create();
            // The engine is created by type name and cast directly, so a factory result of another
            // type throws InvalidCastException at this line.
            m_spuriousEmissionEngine = (BriroDor.MAC.SpuriousEmission)macFactory.CreateMeasurement(
            "BriroDor.MAC.SpuriousEmission", appName, "MeasScience");
            m_spuriousEmissionEngine.AddParentArrayManagerObserver(ArrayManagerObserver);

            // The service's HostName is used three times below: as the constructor argument of
            // both sync handlers and as the engine's PhysicsServiceLocation.
            BriroDor.InstInterfaces.IPhysicsRequestFactories factories = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();

            // This is the IQ acquisition handler. If AutoPowerRanging is chosen below, it is
            // wrapped by AutoPowerRanging.
            m_commonIQAcq =
                (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { factories.HostName });

            // This is the sweep acquisition handler. If AutoAttenuator is chosen below, it is
            // wrapped by AutoAttenuator.
            m_commonSweepAcq =
                (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", new object[] { factories.HostName });


            // Auto-Atten Mop
            if (m_commonIQAcq != null && m_commonSweepAcq != null)
            {
                // Both handlers report to the same ArrayManagerObserver as the engine.
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                m_commonSweepAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                // The checks run in a fixed order of precedence. Programmable front-end gain turns
                // auto-ranging off first. RF input power ranging builds AutoPowerRanging on the IQ
                // handler next. Otherwise AutoAttenuator is built on the sweep handler. Exactly
                // one of the three branches runs.
                if (IoUtils.AutoFeGainAvailable())
                {
                    //Disable auto-ranging when frontend contains a programmable gain
                    m_isAutoRangingEnabled = false;
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
                else
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonSweepAcq, DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
            }
            else
            {
                // If either handler failed to be created, auto-ranging is off and neither helper
                // is built.
                m_isAutoRangingEnabled = false;
            }

            // Re-reads the field through an as cast into a local. The same object is used for
            // configuration, initialization and event wiring.
            BriroDor.MAC.SpuriousEmission spuriousEmissionEngine = m_spuriousEmissionEngine as BriroDor.MAC.SpuriousEmission;
            spuriousEmissionEngine.PhysicsServiceLocation = factories.HostName;
            spuriousEmissionEngine.PlatformDatabase = m_platformDatabase;

            // Initialize runs only after PhysicsServiceLocation and PlatformDatabase are set.
            spuriousEmissionEngine.Initialize(null);

            // The wrapped handlers are kept in fields. Detaching them later with -= needs these
            // same delegate instances.
            m_engineNewDataEventHandler = EventHandlerFactory.Create(OnEngineNewData, true);
            m_engineCompletedEventHandler = EventHandlerFactory.Create(OnEngineCompleted, true);
            m_preExecuteCompletedEventHandler = EventHandlerFactory.Create(OnPreExecuteCompleted, true);
            m_zeroSpanCompletedEventHandler = EventHandlerFactory.Create(OnZeroSpanCompleted, true);

            spuriousEmissionEngine.NewData += m_engineNewDataEventHandler;
            spuriousEmissionEngine.Completed += m_engineCompletedEventHandler;
            // The engine's SyncTraceReady event is handled by OnPreExecuteCompleted.
            spuriousEmissionEngine.SyncTraceReady += m_preExecuteCompletedEventHandler;
            // The engine's ZeroSpanTraceReady event is handled by OnZeroSpanCompleted.
            spuriousEmissionEngine.ZeroSpanTraceReady += m_zeroSpanCompletedEventHandler;
            ConfigureSetupAssistant();
        }



        /// <summary>
        /// Builds the setup assistant on this measurement and its engine, then adds assign
        /// operations in order. The order is fixed: system, diagnostic acquisition, spurious
        /// emission, the optional ampcor and MPAdapter ampcor operations, path control, Nfe,
        /// optional RF input power range, and band limit extension. A derived class can override
        /// the whole list.
        /// </summary>
        protected virtual void ConfigureSetupAssistant()
        {
            this.m_setupAssistant = new SetupAssistant(this, this.m_spuriousEmissionEngine);
            this.m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            this.m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));
            this.m_setupAssistant.AddOperation(new SpuriousEmissionAssignOperation());
            // The ampcor operation is added when the configuration enables amplitude correction,
            // or when the mode equals m_ampcorEnabledMeasMode, even if the configuration has it
            // off.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(this.MeasConfig)
                || this.m_measMode == m_ampcorEnabledMeasMode)
            {
                // Passes the assistant, the engine's AmpcorHandler and the Span name. This means
                // the engine must exist before this method runs.
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant,
                    m_spuriousEmissionEngine.AmpcorHandler,
                    SpuriousEmissionNameStrings.Span));
            }

            // Uses the same mode override as the ampcor operation above, but tests a separate
            // MPAdapter setting in the configuration.
            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(this.MeasConfig)
                || this.m_measMode == m_ampcorEnabledMeasMode)
            {
                m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant,
                    m_spuriousEmissionEngine.MPAdapterAmpcorHandler,
                    SpuriousEmissionNameStrings.Span));
            }
            this.m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            this.m_setupAssistant.AddOperation(new NfeParameterAssignOperation());

            // The RF input power range operation is added only when RF input power ranging is
            // available. This is the same flag that ConstructRelationWithMac checks.
            if (BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable)
            {
                this.m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
            this.m_setupAssistant.AddOperation(new BandLimitExtensionAssignOperation());
        }

        #region Overridden Public Methods
        #region STEP RPGs - START

        /// <summary>
        /// Keeps the base step providers, then adds the external gain providers for the
        /// "YScalePerDiv" parameter.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        #endregion STEP RPGs - END

        /// <summary>
        /// for SCPI implementation
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            // The base tree is built first, so the FindOrCreateScpiNode calls below can reach
            // nodes it already created instead of making duplicates. Bracketed keywords follow the
            // SCPI rule that the enclosed keyword is optional, and the uppercase letters give the
            // short form.
            base.AddScpi(theTree);

            ScpiNode senseNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");
            ScpiNode spurNode = ApplicationBase.FindOrCreateScpiNode(senseNode, "SPURious");
            ScpiNode rangeNode = ApplicationBase.FindOrCreateScpiNode(spurNode, "[RANGe]");
            // The whole SENSe range list branch hangs under this node: frequency, bandwidth, peak,
            // attenuation, RF power range and sweep time.
            ScpiNode listNode = ApplicationBase.FindOrCreateScpiNode(rangeNode, "[LIST]");

            #region Frequency
            ScpiNode frequencyParentNode = ApplicationBase.FindOrCreateScpiNode(listNode, "FREQuency");
            ScpiNode peakNode = ApplicationBase.FindOrCreateScpiNode(listNode, "PEAK");
            ScpiNode sweepNode = ApplicationBase.FindOrCreateScpiNode(listNode, "SWEep");

            //[:SENSe]:SPURious:[RANGe]:[LIST]:FREQuency:STARt
            ScpiNode rangeStartFrequencyNode = CreateRangeStartFrequencyScpiNode("STARt");
            // Start, stop, center and span are new children added straight to FREQuency, with no
            // existing node replaced.
            frequencyParentNode.AddChild(rangeStartFrequencyNode);

            //[:SENSe]:SPURious:[RANGe]:[LIST]:FREQuency:STOP
            ScpiNode rangeStopFrequencyNode = CreateRangeStopFrequencyScpiNode("STOP");
            frequencyParentNode.AddChild(rangeStopFrequencyNode);

            //[:SENSe]:SPURious:[RANGe]:[LIST]:FREQuency:CENTer
            ScpiNode rangeCenterFrequencyNode = CreateRangeCenterFrequencyScpiNode("CENTer");
            frequencyParentNode.AddChild(rangeCenterFrequencyNode);

            //[:SENSe]:SPURious:[RANGe]:[LIST]:FREQuency:SPAN
            ScpiNode rangeSpanNode = CreateRangeSpanScpiNode("SPAN");
            frequencyParentNode.AddChild(rangeSpanNode);
            #endregion Frequency

            #region Bandwidth
            // BWIDth and BANDwidth are two spellings of one parent. Each gets its own RBW and VBW
            // nodes from separate Create calls, so the two branches never share a node instance.
            ScpiNode bwidthParentNode =
                ApplicationBase.FindOrCreateScpiNode(listNode, "BWIDth");

            //[:SENSe]:SPURious:[RANGe]:[LIST]:BWIDth[:RESolution]
            ScpiNode bwidthRbwNode = ApplicationBase.FindOrCreateScpiNode(bwidthParentNode,
                "[RESolution]");
            ScpiNode bwidthRangeRbwNode =
                CreateRangeRbwScpiNode("[RESolution]");
            // The pattern for each replacement: find or create the existing node, pass it and the
            // new list node to MoveNode, delete the found node from its parent, then add the new
            // one. Running these steps in another order would leave two children with the same
            // name, or none.
            ScpiNodeUtility.MoveNode(bwidthRbwNode, bwidthRangeRbwNode);
            bwidthParentNode.DeleteGrandchild(bwidthRbwNode);
            bwidthParentNode.AddChild(bwidthRangeRbwNode);

            ScpiNode bandwidthParentNode =
                ApplicationBase.FindOrCreateScpiNode(listNode, "BANDwidth");

            //[:SENSe]:SPURious:[RANGe]:[LIST]:BANDwidth[:RESolution]
            ScpiNode bandwidthRbwNode = ApplicationBase.FindOrCreateScpiNode(bandwidthParentNode,
                "[RESolution]");
            ScpiNode bandwidthRangeRbwNode =
                CreateRangeRbwScpiNode("[RESolution]");
            ScpiNodeUtility.MoveNode(bandwidthRbwNode, bandwidthRangeRbwNode);
            bandwidthParentNode.DeleteGrandchild(bandwidthRbwNode);
            bandwidthParentNode.AddChild(bandwidthRangeRbwNode);

            //[:SENSe]:SPURious:[RANGe]:[LIST]:BWIDth:VIDeo
            ScpiNode bwidthVbwNode = ApplicationBase.FindOrCreateScpiNode(bwidthParentNode, 
                "VIDeo");
            ScpiNode bwidthRangeVbwNode =
                CreateRangeVbwScpiNode("VIDeo");
            ScpiNodeUtility.MoveNode(bwidthVbwNode, bwidthRangeVbwNode);
            bwidthParentNode.DeleteGrandchild(bwidthVbwNode);
            bwidthParentNode.AddChild(bwidthRangeVbwNode);

            //[:SENSe]:SPURious:[RANGe]:[LIST]:BANDwidth:VIDeo
            ScpiNode bandwidthVbwNode = ApplicationBase.FindOrCreateScpiNode(bandwidthParentNode,
                "VIDeo");
            ScpiNode bandwidthRangeVbwNode =
                CreateRangeVbwScpiNode("VIDeo");
            ScpiNodeUtility.MoveNode(bandwidthVbwNode, bandwidthRangeVbwNode);
            bandwidthParentNode.DeleteGrandchild(bandwidthVbwNode);
            bandwidthParentNode.AddChild(bandwidthRangeVbwNode);
            #endregion Bandwidth

            #region Peak Search
            // [SENSe:]SPURious:[RANGe]:[LIST]:PEAK:EXCursion
            ScpiNode peakExcursionNode =
                CreateRangePeakExcursionScpiNode("EXCursion");
            // Peak excursion and threshold are new children of PEAK, so no replacement step is
            // needed.
            peakNode.AddChild(peakExcursionNode);

            // [SENSe:]SPURious:[RANGe]:[LIST]:PEAK:THReshold
            ScpiNode peakThresholdNode =
                CreateRangePeakThresholdScpiNode("THReshold");
            peakNode.AddChild(peakThresholdNode);
            #endregion Peak Search

            #region Attenuation
            // [SENSe:]SPURious:[RANGe]:[LIST]:ATTenuation
            ScpiNode attenuationNode =
                ApplicationBase.FindOrCreateScpiNode(listNode, "ATTenuation");
            //       [SENSe:]SPURious:[RANGe]:[LIST]:ATTenuation
            //       Replace it with:
            //       [SENSe:]SPURious:[RANGe]:[LIST]:ATTenuation
            ScpiNode rangeAttenuationNode =
                CreateRangeAttenuationScpiNode("ATTenuation");
            // The list node itself is the parent here, so the old ATTenuation node is deleted from
            // listNode.
            ScpiNodeUtility.MoveNode(attenuationNode, rangeAttenuationNode);
            listNode.DeleteGrandchild(attenuationNode);
            listNode.AddChild(rangeAttenuationNode);
            #endregion Attenuation

            #region RF Power Range
            // [SENSe:]SPURious:[RANGe]:[LIST]:RANGe
            ScpiNode rfPowerRangeNode =
                ApplicationBase.FindOrCreateScpiNode(listNode, "RANGe");
            //       [SENSe:]SPURious:[RANGe]:[LIST]:RANGe
            //       Replace it with:
            //       [SENSe:]SPURious:[RANGe]:[LIST]:RANGe
            ScpiNode rangeRfPowerRangeNode =
                CreateRangeRfPowerRangeScpiNode("RANGe");
            // This RANGe is a child of the list node, separate from the optional [RANGe] keyword
            // higher up the path.
            ScpiNodeUtility.MoveNode(rfPowerRangeNode, rangeRfPowerRangeNode);
            listNode.DeleteGrandchild(rfPowerRangeNode);
            listNode.AddChild(rangeRfPowerRangeNode);
            #endregion RF Power Range

            #region Sweep Time
            // [SENSe:]SPURious:[RANGe]:[LIST]:SWEep:TIME
            ScpiNode sweepTimeNode =
                ApplicationBase.FindOrCreateScpiNode(sweepNode, "TIME");
            //       [SENSe:]SPURious:[RANGe]:[LIST]:SWEep:TIME
            //       Replace it with:
            //       [SENSe:]SPURious:[RANGe]:[LIST]:SWEep:TIME
            ScpiNode rangeSweepTimeNode =
                CreateRangeSweepTimeScpiNode("TIME");
            ScpiNodeUtility.MoveNode(sweepTimeNode, rangeSweepTimeNode);
            // The old TIME node is replaced under sweepNode, the SWEep node created earlier in
            // this method.
            sweepNode.DeleteGrandchild(sweepTimeNode);
            sweepNode.AddChild(rangeSweepTimeNode);
            #endregion Sweep Time

            // A separate CALCulate branch mirrors the SPURious:[RANGe]:[LIST] path for the limit
            // commands.
            ScpiNode calcNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
            ScpiNode calcSpurNode = ApplicationBase.FindOrCreateScpiNode(calcNode, "SPURious");
            ScpiNode calcSpurRangeNode = ApplicationBase.FindOrCreateScpiNode(calcSpurNode, "[RANGe]");
            ScpiNode calcListNode = ApplicationBase.FindOrCreateScpiNode(calcSpurRangeNode, "[LIST]");

            #region Limit - START

            // CALCulate:SPURious:[RANGe]:[LIST]:LIMit:ABSolute
            //                  [:UPPer]:DATA[:STARt|:STOP]
            ScpiNode limitNode = ApplicationBase.FindOrCreateScpiNode(
                calcListNode, "LIMit");
            ScpiNode limitAbsoluteNode = ApplicationBase.FindOrCreateScpiNode(
                limitNode, "ABSolute");
            ScpiNode limitAbsoluteUpperNode =
                ApplicationBase.FindOrCreateScpiNode(limitAbsoluteNode, "[UPPer]");
            ScpiNode rangeLimitAbsDataNode =
                ApplicationBase.FindOrCreateScpiNode(limitAbsoluteUpperNode, "DATA");

            // CALCulate:SPURious:[RANGe]:[LIST]:LIMit:ABSolute
            //                  [:UPPer]:DATA[:STARt]
            ScpiNode rangeStartLimitNode =
                CreateRangeStartLimitScpiNode("[STARt]");
            // Because [STARt] is optional, a command that ends at DATA reaches the start limit
            // node.
            rangeLimitAbsDataNode.AddChild(rangeStartLimitNode);

            ScpiNode stopNode = ApplicationBase.FindOrCreateScpiNode(rangeLimitAbsDataNode, "STOP");
            // CALCulate:SPURious:[RANGe]:[LIST]:LIMit:ABSolute
            //                  [:UPPer]:DATA:STOP
            ScpiNode rangeStopLimitNode =
                CreateRangeStopLimitScpiNode("STOP");

            // STOP is found or created before it is replaced, so a STOP node already made by the
            // base tree is swapped out instead of duplicated.
            ScpiNodeUtility.MoveNode(stopNode, rangeStopLimitNode);
            rangeLimitAbsDataNode.DeleteGrandchild(stopNode);
            rangeLimitAbsDataNode.AddChild(rangeStopLimitNode);
            #endregion - END
        }
        #endregion

        #region CreateScpiNode STARt
        /// <summary>
        /// Builds a list node for range start frequencies that accepts a variable number of values.
        /// Its limits come from the platform database. The lower bound is FreqMin and the upper
        /// bound is FreqMax minus c_MinSpan. For example, with FreqMax 100 and c_MinSpan 10, the
        /// largest start accepted is 90, which leaves room for a stop at least c_MinSpan higher.
        /// </summary>
        public ScpiNode CreateRangeStartFrequencyScpiNode(string nodeName)
        {
            ScpiNodeUtility.ListCommandDelegate onCommand =
                new ScpiNodeUtility.ListCommandDelegate(RangeStartFrequencyListCommand);

            ScpiNodeUtility.ListQueryDelegate onQuery =
                new ScpiNodeUtility.ListQueryDelegate(RangeStartFrequencyListQuery);

            // Get the minimum and maximum supported frequencies from the platform database
            System.Collections.Hashtable platformDB =
                DataDictionary["PlatformDatabase"] as System.Collections.Hashtable;

            // The database entries are cast with (double) from object. Each entry must hold a
            // boxed double, and any other type throws InvalidCastException here.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter,
                SpuriousEmissionRangeParamStateFactory.c_RangeStartFrequencyDef,
                (double)platformDB["FreqMin"],
                (double)((double)platformDB["FreqMax"] - SpuriousEmissionRangeParamStateFactory.c_MinSpan),
                null, onCommand, onQuery, null);
        }

        /// <summary>
        /// Rejects the whole list when it has more entries than there are ranges. It posts
        /// TooManyValues and changes nothing. A shorter list updates only the first values.Length
        /// ranges and leaves the rest as they were. For example, three values set ranges 0 to 2.
        /// </summary>
        private void RangeStartFrequencyListCommand(Keysight.Ccl.Api.UI.ListValue values)
        {
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyValues, "");
                }
                return;
            }

            IFrequencyParameterArray frequencyArray;
            // In MeasMode.SMS the command writes the UI start array. Otherwise it writes the plain
            // start array. The query below follows the same rule, so it reads back what this
            // command wrote.
            if (m_measMode == MeasMode.SMS)
            {
                frequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray) as IFrequencyParameterArray;
            }
            else
            {
                frequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
            }

            if (frequencyArray != null)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Writes go through the virtual setter one index at a time, so a derived class
                    // can change how each range is stored.
                    SetRangeFrequencyArray(values, i, frequencyArray);
                }
            }
        }

        /// <summary>
        /// Copies list element index into the range with the same index. Position i in the command
        /// always maps to range i.
        /// </summary>
        protected virtual void SetRangeFrequencyArray(ListValue values,
            int index, IFrequencyParameterArray rangeFrequencyArray)
        {
            rangeFrequencyArray[index].Value = (Double)values[index];
        }

        /// <summary>
        /// Always returns one value per range when it succeeds, whatever the request length. Each
        /// requested position gives MinValue for Min, MaxValue for Max, and the current Value for
        /// anything else. Positions past the request give Value. For example, with four ranges and
        /// a request of [Max], it returns range 0's maximum and the current values of ranges 1 to
        /// 3.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue RangeStartFrequencyListQuery(Keysight.Ccl.Api.UI.ListValue minMaxDefaults)
        {
            if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyValues, "");
                }
                // A request that is too long posts TooManyValues and returns null instead of a
                // list.
                return null;
            }
            IFrequencyParameterArray frequencyArray;
            if (m_measMode == MeasMode.SMS)
            {
                frequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray) as IFrequencyParameterArray;
            }
            else
            {
                frequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
            }

            if (frequencyArray == null)
            {
                return null;
            }

            double[] returnValues = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < returnValues.Length; i++)
            {
                if (i < minMaxDefaults.Length)
                {
                    // Each request element is cast to QueryParameterValue. Any value other than
                    // Min or Max falls through to the current value.
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Min:
                            returnValues[i] = frequencyArray[i].MinValue;
                            break;

                        case QueryParameterValue.Max:
                            returnValues[i] = frequencyArray[i].MaxValue;
                            break;

                        default:
                            returnValues[i] = frequencyArray[i].Value;
                            break;
                    }
                }
                else
                {
                    returnValues[i] = frequencyArray[i].Value;
                }
            }

            return new ListValue(returnValues);
        }

        #endregion

        #region CreateScpiNode STOP
        /// <summary>
        /// Mirrors the start node with its bounds shifted. The lower bound is FreqMin plus
        /// c_MinSpan and the upper bound is FreqMax. For example, with FreqMin 0 and c_MinSpan 10,
        /// the smallest stop accepted is 10. The same boxed-double rule applies to the database
        /// entries.
        /// </summary>
        public ScpiNode CreateRangeStopFrequencyScpiNode(string nodeName)
        {
            ScpiNodeUtility.ListCommandDelegate onCommand =
                new ScpiNodeUtility.ListCommandDelegate(RangeStopFrequencyListCommand);

            ScpiNodeUtility.ListQueryDelegate onQuery =
                new ScpiNodeUtility.ListQueryDelegate(RangeStopFrequencyListQuery);

            // Get the minimum and maximum supported frequencies from the platform database
            System.Collections.Hashtable platformDB =
                DataDictionary["PlatformDatabase"] as System.Collections.Hashtable;

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter,
                SpuriousEmissionRangeParamStateFactory.c_RangeStopFrequencyDef,
                (double)platformDB["FreqMin"] + SpuriousEmissionRangeParamStateFactory.c_MinSpan,
                (double)platformDB["FreqMax"],
                null, onCommand, onQuery, null);
        }

        /// <summary>
        /// Follows the same rules as the start command: it rejects the whole list if there are too
        /// many values, uses the UI array in MeasMode.SMS, and writes only the leading ranges. The
        /// stop node takes its query callback from RangeStopFrequencyListQuery, not from this
        /// method.
        /// </summary>
        private void RangeStopFrequencyListCommand(Keysight.Ccl.Api.UI.ListValue values)
        {
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyValues, "");
                }
                return;
            }

            IFrequencyParameterArray frequencyArray;
            if (m_measMode == MeasMode.SMS)
            {
                frequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray) as IFrequencyParameterArray;
            }
            else
            {
                frequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;
            }

            if (frequencyArray != null)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Uses the same virtual setter as the start command, so an override of
                    // SetRangeFrequencyArray changes how both start and stop values are written.
                    SetRangeFrequencyArray(values, i, frequencyArray);
                }
            }
        }
        #endregion
    }
}
