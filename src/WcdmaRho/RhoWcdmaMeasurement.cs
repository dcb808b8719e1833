/*
 * Runs a WCDMA composite EVM (Rho) modulation accuracy measurement on top of a MAC engine. The
 * constructor builds the parameters through state factories, hooks change handlers and fills the
 * dependency resolver. ConstructRelationWithMac must then run before PrepareResources or any
 * measurement cycle, because it creates m_MacMeas, the optional IQ acquisition sync engine,
 * SetupMac, SetupAssistant and ResultsGenerator, and those members use them without null checks.
 * Each cycle runs OnSetup, then OnAcquisition, and the MAC Completed event calls OnMacCompleted.
 * OnProcessResults then checks the data and has ResultsGenerator fill the result vectors, which
 * SetupTraceArray copies into the shared trace array. Status bits collected during processing are
 * applied in ExitProcessResults.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.StateMachine;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Serialize;
using BriroDor.Types;

using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using Keysight.Dca.Hooks;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Hooks;
using Keysight.SA.AppCommon;

using BriroDor.Measurements;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.QpskEvm;
using BriroDor.Measurements.WcdmaDeps;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Utils;
using Common.DR;
using BriroDor.LogicalLicenseInterfaces;
using MeasCoreCommon;
using Xsa.Measurement.Core;

using MarkerActionHandler = BriroDor.Measurements.MarkerDepInfos.MarkerActionHandler;
using MarkerType = BriroDor.Measurements.MarkerDepInfos.MarkerType;
using BriroDor.Data;

namespace BriroDor.Measurements.WcdmaRho
{
	/// <summary>
	/// Description of RhoWcdmaMeasurement.
	/// </summary>
	public class RhoWcdmaMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IIQCaptureMeasurement
	{
        //Max acquisition time is 8 (demodulation slots) + 5 (slots for search margin) = 13 slots.
        //13 * 2560 chips * 3.84 Mchips/sec = 12.666666666666666 ms
        private const double DEFAULT_ACQUISITION_TIME = 0.012666666666666666;
        /// <summary>
        /// Uses the same 13-slot span as the comment above. Its only use here is sizing
        /// MAX_ACQUISITION_POINTS, which bounds the raw IQ copy buffer.
        /// </summary>
        private const double MAX_ACQUISITION_TIME = 0.012666666666666666;
        /// <summary>
        /// Extra points added on top of the computed acquisition length, so a capture slightly
        /// longer than 13 slots still fits in the preallocated copy buffer.
        /// </summary>
        private const int MERGIN_POINTS = 5000;
        /// <summary>
        /// Computed once per type: the 12.67 ms span times the MAC default sampling rate, truncated
        /// to an int, plus 5000 margin points. PrepareResources reserves twice this many doubles,
        /// two values per acquisition point, matching the two floats per point that
        /// StoreRawdataToCaptureBuffer copies.
        /// </summary>
        private static readonly int MAX_ACQUISITION_POINTS = (int)(MAX_ACQUISITION_TIME *  MAC.WcdmaDemodCommon.DEFAULT_SAMPLING_RATE) + MERGIN_POINTS;
        /// <summary>
        /// Reusable target for the raw IQ data returned by MEAS/READ/FETCH index 0.
        /// PrepareResources reserves its storage and sets its length to zero.
        /// UpdateMeasReadFetchData refills it from the MAC on each index 0 query, so no new array
        /// is allocated per query.
        /// </summary>
        private ArraySegmentEx<double> m_IQRawDataTrace_Copy = new ArraySegmentEx<double>();
        protected double[] m_iqPolarTrace;
        /// <summary>
        /// Created in ConstructRelationWithMac, which also subscribes OnMacCompleted to its
        /// Completed event. Dispose removes that subscription before disposing it. Most lifecycle
        /// methods below call it directly, so they need ConstructRelationWithMac to have run first.
        /// </summary>
        private RhoWcdmaMac m_MacMeas;
        /// <summary>
        /// Pushes data dictionary settings into the MAC at the start of OnSetup. It is built with
        /// the IQ sync engine when one was created, and without it when not.
        /// </summary>
        private SetupMac m_SetupMac;
        /// <summary>
        /// Runs its registered operations in OnSetup, after SetupMac has configured the MAC and
        /// before m_MacMeas.Setup.
        /// </summary>
        private SetupAssistant m_setupAssistant;
		/// <summary>
		/// Converts MAC output into the result vectors and trace data. OnProcessResults and
		/// ExitProcessResults read its IsPassOnPostProcess and IsSyncError flags.
		/// </summary>
		private ResultsGenerator m_ResultsGenerator;

        /// <summary>
        /// One instance serves both the marker action factory registered in CreateStateFactories
        /// and the public Marker* search methods, so both paths search the same way.
        /// </summary>
        private RhoWcdmaPeakSearchHandler _rhoWcdmaPeakHandler;
		/// <summary>
		/// Fetched once in the constructor and may be null. Each use below checks it first.
		/// </summary>
		private readonly IMessageService m_messageService;

        /// <summary>
        /// Result serializer built in ConstructMeasResult with ProcSynch and the list of keys
        /// written alongside the results.
        /// </summary>
        private RhoWcdmaMeasResultSerializer m_xsb;

		/// <summary>
		/// Set by OnMacCompleted. It is cleared in OnSetup and right after ResultsGenerator.Go
		/// consumes it. A reprocess triggered by RestartProcessResults, with no new acquisition in
		/// between, therefore passes false to Go.
		/// </summary>
		private bool m_isAcquisitionExecuted = false;
        /// <summary>
        /// One-shot flag: the Set* paths raise it, and GetStatusForUpdate returns it and clears it
        /// in the same call.
        /// </summary>
        private bool m_statusForUpdate = false;
        /// <summary>
        /// True from construction until the first OnSetup and again after every OnAbort.
        /// OnProcessResults returns right after copying the status bits while it is true.
        /// </summary>
        private bool m_isAborted;
        /// <summary>
        /// PlatformDatabase table from the data dictionary. It is loaded in GetAppDatabase before
        /// CreateStateFactories, which passes it to several factories, and later handed to the MAC.
        /// </summary>
        private Hashtable m_Platform;
        /// <summary>
        /// Created in CreateStateFactories. PrepareResources calls its PrepareResources on every
        /// preparation.
        /// </summary>
        private TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// Diagnostic acquisition SCPI group created in CreateDiagAckCommand. Its update event
        /// redirects the MAC data source and restarts the measurement.
        /// </summary>
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        // Lock shared by the result serializer and the readers of SyncRoot.
        private readonly object ProcSynch = new object();

        /// <summary>
        /// Returns the same object instance the serializer receives in ConstructMeasResult, so code
        /// that locks SyncRoot and the serializer synchronize on one monitor.
        /// </summary>
        public object SyncRoot { get { return ProcSynch; } }
        /// <summary>
        /// Reads the "_IsAutoAttenEnabled" parameter, which InitializeRefs sets true only when both
        /// the peak-to-mean ratio and optimize-range references are non-null.
        /// </summary>
        public bool IsAutoRangingEnabled { get { return m_isAutoRangingEnabled.Value; } }

		/// <summary>
		/// Wraps m_isAborted. The constructor sets it to true, so a processing pass that runs
		/// before the first setup ends early.
		/// </summary>
		protected bool IsAborted
		{
			get { return m_isAborted; }
			set { m_isAborted = value; }
		}

        /// <summary>
        /// Prepare measurement for acquisition.
        /// </summary>
        public override void PrepareResources()
        {
            // The base class prepares first, and the measurement-specific resources follow.
            // ReleaseResources undoes these steps in roughly the reverse order.
            base.PrepareResources();

            // Paired with Enabled = false in ReleaseResources, so the MAC is active only while
            // resources are prepared.
            m_MacMeas.Enabled = true;
            m_ResultsGenerator.PrepareResources();
            // Reserves room for 2 * MAX_ACQUISITION_POINTS doubles, then sets the length to zero.
            // Capacity stays, but no stale data is visible before the first MEAS/READ/FETCH index
            // 0 copy.
            this.AllocSegment(m_IQRawDataTrace_Copy, 2 * MAX_ACQUISITION_POINTS);
            m_IQRawDataTrace_Copy.Resize(0);


            BindTriggerLevelsToScalePerDiv();
            // Saves the current BBIQ range auto state into a shadow. ReleaseResources restores it
            // from that shadow, so changes made while prepared do not outlast the release.
            BBIQRangeParamFactory.SaveRangeAutoShadow(this.DataDictionary);

            _triggerParamEvents.PrepareResources();
        }

        private void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ Mag Trigger Level",
                "TriggerStep", true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ I Trigger Level",
                "TriggerStepLevel", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ Q Trigger Level",
                "TriggerStepLevel", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ I Input Trigger Level",
                "TriggerStepLevel", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ Q Input Trigger Level",
                "TriggerStepLevel", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ Aux Mag Trigger Level",
                "TriggerStep", true);
        }

        /// <summary>
        /// Releases the results generator and disables the MAC first. Then it restores the BBIQ
        /// range auto state saved in PrepareResources, and the base class releases last.
        /// </summary>
        public override void ReleaseResources()
        {
			m_ResultsGenerator.ReleaseResources();
            m_MacMeas.Enabled = false;
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(this.DataDictionary);
            base.ReleaseResources();
        }

        /// <summary>
        /// Applies the enhanced license state to the parameters. When the license is absent, each
        /// affected value is first forced to a permitted setting, then the parameter or enum member
        /// is disabled, so a disabled control never keeps a licensed value. When the license is
        /// present, the same lines re-enable them. License changes call this again through
        /// WcdmaLicense_StateChanged.
        /// </summary>
        private void UpdateParametersAvailability()
        {
            bool wcdmaEnhancedA = WcdmaCommonUtil.CheckWcdmaEnhancedLicenseA();

            //PSC Auto
            IBooleanParameter pscAuto = DataDictionary.SafeGet<IBooleanParameter>("Primary Scramble Code Auto");
            // Without the enhanced license A, automatic primary scramble code detection is
            // switched off before the parameter is disabled.
            if (!wcdmaEnhancedA)
                pscAuto.Value = false;

            pscAuto.Enabled = wcdmaEnhancedA;
            pscAuto.DefaultEnableState = wcdmaEnhancedA;
            
            IEnumParameter syncTypeMs = DataDictionary.SafeGet<IEnumParameter>("Sync Type for MS");
            // Only PRACH preamble sync needs the license. A stored PRACH_PREAMBLE choice falls
            // back to DPCCH, and other sync types are left unchanged.
            if (!wcdmaEnhancedA &&
                (WcdmaEnums.DemodSyncTypeMs)syncTypeMs.Value == WcdmaEnums.DemodSyncTypeMs.PRACH_PREAMBLE)
                syncTypeMs.Value = WcdmaEnums.DemodSyncTypeMs.DPCCH;

            // Enables or disables just the PRACH_PREAMBLE member of the enum, so the other sync
            // types stay selectable without the license.
            syncTypeMs.GetEnumMemberInfo(WcdmaEnums.DemodSyncTypeMs.PRACH_PREAMBLE).Enabled = wcdmaEnhancedA;
            syncTypeMs.GetEnumMemberInfo(WcdmaEnums.DemodSyncTypeMs.PRACH_PREAMBLE).DefaultEnableState = wcdmaEnhancedA;

            //MEageMinByIqImbalance
            bool mEgMinByImb = WcdmaCommonUtil.CheckWcdmaEnhancedLicense(WCDMAType.NE5091B_MODES);
            IBooleanParameter evmMinByImb = DataDictionary.SafeGet<IBooleanParameter>("EVM Min by IQ Imbalance");
            // Uses a different license check than the one above, so EVM minimization by IQ
            // imbalance can be available independently of PSC auto and PRACH sync.
            if (!mEgMinByImb)
                evmMinByImb.Value = false;

            evmMinByImb.Enabled = mEgMinByImb;
            evmMinByImb.DefaultEnableState = mEgMinByImb;

            //MEageMinByIqImbalance Frequency
            WcdmaCommonUtil.SetEnableOfParameterByLicense(DataDictionary, "IQ Imbalance Freq Comp", WCDMAType.NE5091B_MEQ);

            WcdmaCommonUtil.SetEnableOfMEQParameter(DataDictionary);
        }
        
        /// <summary>
        /// License state change callback, subscribed in SetupForLicenseStatus. It recomputes
        /// parameter availability from the current licenses.
        /// </summary>
        private void WcdmaLicense_StateChanged(object sender, EventArgs e)
        {
            this.UpdateParametersAvailability();
        }

        /// <summary>
        /// Order matters here. GetAppDatabase loads m_Platform before CreateStateFactories uses it.
        /// m_TestModelWcdma exists before Initialize uses it. InitializeRefs and
        /// GetReferenceDataObjectsForTestModel fill the radio device, attenuation and symbol
        /// boundary references before InitializeDataObjectEventHandlers subscribes to them and
        /// builds the dependency resolver. SetupForLicenseStatus runs last, when every parameter it
        /// touches exists.
        /// </summary>
        public RhoWcdmaMeasurement( String name, IApplication parent, MeasConfig measConfig ) : base(name, parent, measConfig)
		{
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// "RHO" is also passed to the factories, MEAS/READ/FETCH, the diagnostic group and the
			// result serializer, so it must be set before those are created.
			ScpiName = "RHO";
			DisplayName = "Mod Accuracy|(Composite EVM)";
			base.HelpContext = 17000;
			SkipDataCollect = true;

			GetAppDatabase();
			bool useMacForSetup = true;
            m_TestModelWcdma = new TestModelWcdma(this, useMacForSetup);
			Initialize();
			CreateStateFactories();
			InitializeRefs();
            GetReferenceDataObjectsForTestModel();
			InitializeDataObjectEventHandlers();

			// After a state recall, OnRecalled recomputes the ranges of the keys that
			// AddNonClippingForSaveRecall exempted from clipping.
			ParentApplication.StateRecalled += OnRecalled;
			AddNonClippingForSaveRecall();

            // The MEAS/READ/FETCH handler and the diagnostic acquisition command are both created
            // after the SCPI name is set.
            CreateMeasReadFetch();
            
            CreateDiagAckCommand();
            for (int i = 0; i < m_InactiveChipTrace.Length; i++)
            {
                m_InactiveChipTrace[i] = 0;
            }
            
            // Keeps processing from running before the first OnSetup clears the flag.
            IsAborted = true;

            //Capture Buffer
            CreateSerializerForCaptureBuffer();
            // Applies the current license state once, then subscribes to later changes.
            SetupForLicenseStatus();
		}
        /// <summary>
        /// Updates availability immediately, because subscribing alone would leave the parameters
        /// unchanged until the first license event.
        /// </summary>
        private void SetupForLicenseStatus()
        {
            this.UpdateParametersAvailability();
            WcdmaCommonUtil.SubscribeToLicenseHandler(this.WcdmaLicense_StateChanged);
        }
        private static readonly double[] m_InactiveChipTrace = new double[256 * 10];

        private double[] GetImpulseResponse()
        {

            IDoubleParameter alpha = (IDoubleParameter)DDUtil.NullCheck(DataDictionary, "Alpha");

            double delay = 1 / 9.0;
            double sample = -6.0;
            for (int i = 0; i < numOfImpulseData; i++)
            {
                ret[i] = BriroDor.Dsp.MathUtilities.sinc(sample,alpha.Value);
                sample = sample + delay;
            }
            return ret;
        }

        /// <summary>
        /// When disposing, it detaches OnMacCompleted before disposing the MAC, so the MAC cannot
        /// call back into this instance during teardown. Both references are nulled on either path
        /// before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= this.OnMacCompleted;
                    m_MacMeas.Dispose();
                }
                if (m_CommonIqAcq != null)
                {
                    ((IDisposable)m_CommonIqAcq).Dispose();
                }
            }
            m_MacMeas = null;
            m_CommonIqAcq = null;

            base.Dispose(disposing);
        }

		/// <summary>
		/// Loads the platform database table. The explicit cast gives null only when _parentApp is
		/// null, and that case throws with the message below.
		/// </summary>
		private void GetAppDatabase()
		{
			IDataContainer parentAsDataContainer = (IDataContainer)this._parentApp;
			if (parentAsDataContainer != null)
			{
                m_Platform = (Hashtable)DDUtil.NullCheck(this.DataDictionary, "PlatformDatabase");
			}
			else
			{
				throw new Exception("Could not cast m_parentApp into IDataContainer");
			}
		}

		/// <summary>
		/// Each factory is added to the manager before the lookups that read the parameters it
		/// defines. LocalStateFactory therefore comes first, because it provides IF bandwidth and
		/// the trace array. The marker arrays are read after the using block has disposed the
		/// manager.
		/// </summary>
		private void CreateStateFactories()
		{
			using (StateFactoryManager em = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
            {
                // LocalStateFactory defines IF BW and the 16-slot trace array, and the next lines
                // look both up.
                em.Add(new LocalStateFactory(m_Platform), true);

                //Measurement setup
                m_ifBw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IfBw);
                m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);

                em.Add(new AverageStateFactoryQpsk(this.DataDictionary, ScpiName), true);
				// These average parameters come from AverageStateFactoryQpsk and are kept on the
				// base class properties. ExitProcessResults later writes AverageCounter on a sync
				// error.
				AverageMode = (IExpRepeatParameter)DDUtil.NullCheck(this.DataDictionary, "Average Mode");
				AverageState = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Average State");
				AverageNumber = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "Average Number");
				AverageCounter = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "Average Counter");
				AverageNumber.DisplayName = "Avg/Hold Number";

                em.Add(new SenseParamFactory(m_Platform, ScpiName), true);

                em.Add(new AttenParamFactory(this.DataDictionary), true);
                em.Add(new FeGainStateFactory(this.DataDictionary), true);
                //Mechanical attenuator auto is permanently disabled
                IBooleanParameter particularMechOptmize = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "UseMechAttenAuto");
                // Both the default and the current value are set to false, so a preset also keeps
                // mechanical attenuation auto off.
                particularMechOptmize.DefaultValue = false;
                particularMechOptmize.Value = false;

                m_CenterFreq = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Center Frequency");
                m_CenterFreqStep = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Center Frequency Step");
                m_CenterFreqStepState = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Center Frequency Step State");

                m_EnforceAutoAtten = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "_EnforceAutoAtten");

                bool preAdjustExists = this.DataDictionary.Contains("Pre-Adjust Atten");

                m_InternalPreamp = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Internal Preamp");

                m_MeasInterval = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "MeasInterval");
                em.Add(new PreselectorParamStateFactory(this.DataDictionary), true);
                m_PreselAdjust = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Preselector Adjust");

                PreselectorParamEvents _preselectorParamEvents = new PreselectorParamEvents(this.DataDictionary, this.EventsManager);
                // Direct indexer cast to the sample rate parameter. StoreRawdataToCaptureBuffer
                // writes it from the capture's sample interval.
                m_sampleRate = (IDoubleParameter)DataDictionary["Sample Rate"];

                em.Add(new MicrowavePathStateFactory(this.DataDictionary), true);
                em.Add(new BBIQRangeParamFactory(this.DataDictionary, false, "RHO"), true);
                em.Add(new CalcParamFactory(m_Platform, ScpiName), true);
                // Trigger parameters for this measurement. BBIQ support follows
                // MeasConfig.SupportBBIQ.
                em.Add(new TriggerParamFactory(this.DataDictionary, this.ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false), true);
                _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);
                // Aux BBIQ triggering is hidden and disabled for this measurement. BBIQ envelope
                // triggering below stays visible but disabled.
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.AuxBBIQ, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.BBIQEnvelope, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);

                em.Add(new DisplayStateFactory(m_Platform, ScpiName), true);

                //Display
                m_ViewSwitch = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "ViewSwitch");
                m_ViewSwitchNum = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "ViewSwitchNum");
                m_IqChips = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "IqChips");
                m_ChipOffset = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "ChipOffset");
                m_Interpolation = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Interpolation");
                m_FortyfiveDegRot = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "45DegRot");
                m_FullVector = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "FullVector");
                m_VecConstln = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "VecAndConstln");

                m_yScaleDivMag = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleDivMag");
                m_yScaleDivPhase = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleDivPhase");
                m_yScaleDivEvm = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleDivEvm");
                m_yScaleRefMag = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleRefMag");
                m_yScaleRefPhase = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleRefPhase");
                m_yScaleRefEvm = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleRefEvm");

                m_yScaleRefPosMag = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleRefPosMag");
                m_yScaleRefPosPhase = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleRefPosPhase");
                m_yScaleRefPosEvm = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleRefPosEvm");

                m_yScaleAutoMag = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleAutoMag");
                m_yScaleAutoPhase = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleAutoPhase");
                m_yScaleAutoEvm = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "YScaleAutoEvm");

                m_yScaleRefCdeCde = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Ref CDE/CDE");
                m_yScaleRefCdeEvm = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Ref CDE/EVM");
                m_yScaleRefCdeFreq = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Ref CDE/FreqError");
                m_yScaleDivCdeCde = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale/Div CDE");
                m_yScaleDivCdeEvm = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Div CDE/EVM");
                m_yScaleDivCdeFreq = (IFrequencyParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Div CDE/FreqError");

                m_yScaleRefPosCdeCde = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale RefPos CDE");
                m_yScaleRefPosCdeEvm = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale RefPos CDE/EVM");
                m_yScaleRefPosCdeFreq = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale RefPos CDE/FreqError");

                m_yScaleAutoCdeCde = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Auto CDE");
                m_yScaleAutoCdeEvm = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Auto CDE/EVM");
                m_yScaleAutoCdeFreq = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Y Scale Auto CDE/FreqError");

                m_xScaleDivMag = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleDivMag");
                m_xScaleDivPhase = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleDivPhase");
                m_xScaleDivEvm = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleDivEvm");
                m_xScaleRefMag = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleRefMag");
                m_xScaleRefPhase = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleRefPhase");
                m_xScaleRefEvm = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleRefEvm");

                m_xScaleRefPosMag = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleRefPosMag");
                m_xScaleRefPosPhase = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleRefPosPhase");
                m_xScaleRefPosEvm = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleRefPosEvm");

                m_xScaleAutoMag = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleAutoMag");
                m_xScaleAutoPhase = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleAutoPhase");
                m_xScaleAutoEvm = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "XScaleAutoEvm");

                m_StartCodeNumber = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "Code Span Start Code Number");
                m_StopCodeNumber = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "Code Span Stop Code Number");
                m_Expand = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Code Domain Expand");
                m_TimeOffsetUnit = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Time Offset Unit");
                //Misc
                em.Add(new ResultStateFactory(m_Platform), true);

                m_MeasReadFetchResults = DataDictionary.SafeGet<SAListParameterArray<double>>(
                    "MEAS/READ/FETC Results");

                m_EvmVector = DataDictionary.SafeGet<SAListParameter<double>>("EVM Vector");
                m_MagErrorVector = DataDictionary.SafeGet<SAListParameter<double>>("Mag Error Vector");
                m_PhaseErrorVector = DataDictionary.SafeGet<SAListParameter<double>>("Phase Error Vector");
                m_IqTraceVector = DataDictionary.SafeGet<SAListParameter<double>>("IQ Trace Vector");
                m_PassFailList = DataDictionary.SafeGet<SAListParameter<double>>("Pass/Fail List");
                m_OvsfResultsVector  = DataDictionary.SafeGet<SAListParameter<double>>("OVSF Results Vector");
                m_SingleSlotCdpVector = DataDictionary.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");
                m_SingleSlotSymbolWidth = DataDictionary.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");
                m_SingleSlotActiveStates = DataDictionary.SafeGet<SAListParameter<double>>("Active State of Single Slot");
                m_RmsEvmVectorPerSlot = DataDictionary.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");
                m_PeakCdeVectorPerSlot = DataDictionary.SafeGet<SAListParameter<double>>("Peak CDE All Info Trace Vector");
                m_FreqErrorVectorPerSlot = DataDictionary.SafeGet<SAListParameter<double>>("Frequency Error per Slot");
                m_SlotCpichPowerVector = DataDictionary.SafeGet<SAListParameter<double>>("Slot CPICH Power Vector");
                m_SlotAverageTotalPowerVector = DataDictionary.SafeGet<SAListParameter<double>>("Slot Average Total Power Vector");

                m_ScalarResults14 = DataDictionary.SafeGet<SAListParameter<double>>("Scalar Results n=14");
                m_ScalarResults15 = DataDictionary.SafeGet<SAListParameter<double>>("Scalar Results n=15");

                // Created before CommonMarkerActionFactory, which takes this handler as its search
                // implementation.
                _rhoWcdmaPeakHandler = new RhoWcdmaPeakSearchHandler(this.DataDictionary);

                //For marker state factory
                em.Add(new MarkerStateFactory(this), true);
                // MarkerAOff is passed as the all-markers-off action, so that command goes through
                // this class and also raises the update flag.
                em.Add(new CommonMarkerActionFactory(ScpiName, _rhoWcdmaPeakHandler, MarkerAOff), true);
            }

            // Marker arrays are read after the factories above have created them. The marker
            // dependency infos registered in InitDependencyResolver are built from these
            // references.
            m_markerXArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerXPosition");
            m_markerAbsXArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, NameStrings.MarkerAbsXPosition);
            m_markerXIndexArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerXValue");
            m_markerYArray = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerYValue");
            m_selectedMarker = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "SelectedMarker");
            m_markerType = (IEnumParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerTypeEnum");
            m_markerTrace = (IEnumParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerTraceEnum");
            m_fakeMarkerTraceArray = (IIntParameterArray)DDUtil.NullCheck(this.DataDictionary, NameStrings.FakeMarkerTrace);
            m_markerRefArray = (IIntParameterArray)DDUtil.NullCheck(this.DataDictionary, "ReferenceTo");
            m_markerStateArray = (IBooleanParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerState");
            m_markerCoupling = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "CoupleMarkers");
            m_isAnyMarkerOn = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, NameStrings.IsAnyMarkerOn);
            m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
            m_markerInChip = (IDoubleParameterArray)DDUtil.NullCheck(this.DataDictionary, "MarkerChip");
            m_isMarkerFctnOnArray = (IBooleanParameterArray)DDUtil.NullCheck(this.DataDictionary, NameStrings.IsMarkerFctnOn);

            m_fakeCenterFreq = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, NameStrings.FakeCenterFreq);
            m_fakeSpan = (IDoubleParameter)DDUtil.NullCheck(this.DataDictionary, NameStrings.FakeSpan);
		}

        /// <summary>
        /// Answers each MEAS/READ/FETCH index query through UpdateMeasReadFetchData.
        /// </summary>
        private void CreateMeasReadFetch()
        {
            _measReadFetch = new MeasReadFetch(
                ScpiName, //RHO
                20,
                true,
                new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData)
                );
        }

        /// <summary>
        /// The group's update event is handled by DiagDataAcqParamGroup_UpdateDiagAcqData, which
        /// redirects the MAC data source and restarts the measurement.
        /// </summary>
        private void CreateDiagAckCommand()
        {
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
            m_diagDataAcqParamGroup.ConnectScpi(ScpiExtender);

            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

        }


		/// <summary>
		/// Only indices 0 to 5 can be available. P2p2I further excludes the x2p index 1, and P2p
		/// excludes 0 and 1. For example, index 1 with P2p2I gives true &amp;&amp; !true = false,
		/// index 0 with P2p gives false because 0 is in p2p, and index 2 with P2p gives true. The
		/// magnifier and complex flag are set for every index, even unavailable ones.
		/// </summary>
		protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
		{
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            //support Index=0~5
            bool available = (index >= 0 && 6 > index);
            bool x2p = (1 == index || 6 == index || 7 == index || 10 == index || 14 == index || 15 == index);
            bool p2p = (0 == index || x2p);
            if (commandType == CalcDataCommandType.CalcDataP2p2I)
            {
                available = available && !(x2p);
            }
            else if (commandType == CalcDataCommandType.CalcDataP2p)
            {
                available = available && !(p2p);
            }
            return available;
		}

        /// <summary>
        /// Only trace 0 scales its x axis by the MAC sample rate, as 1 / SampleTime. A SampleTime
        /// of 1e-7 s gives a magnifier of 1e7. Every other index uses 1.0.
        /// </summary>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double xMagnifier;
            switch (index)
            {
                case 0:
                    xMagnifier = 1 / m_MacMeas.SampleTime;
                    break;
                default:
                    xMagnifier = 1.0;
                    break;
            }
            return xMagnifier;
        }

        /// <summary>
        /// The trace for SystemLib require  numOfPoint / x-axis magnifier data.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>True:Complex data</returns>
        protected virtual bool IsComplexTrace(int index)
        {
            // Traces 0 and 5 are complex. Trace 8 is complex only when the radio device is Base,
            // and every other index is real.
            bool isComplex;
            switch (index)
            {
                case 0:
                    isComplex = true;
                    break;
                case 2:
                    isComplex = false;
                    break;
                case 3:
                    isComplex = false;
                    break;
                case 4:
                    isComplex = false;
                    break;
                case 5:
                    isComplex = true;
                    break;
                case 8:
                    isComplex = (m_radioDevice.Value == RadioDevice.Base); /* VectorMag */
                    break;
                case 9:
                    isComplex = false;
                    break;
                case 11:
                    isComplex = false;
                    break;
                case 12:
                    isComplex = false;
                    break;
                case 13:
                    isComplex = false;
                    break;
                default:
                    isComplex = false;
                    break;
            }
            return isComplex;
        }

		/// <summary>
		/// Registers every dependency info, then calls Init once at the end, so an info added after
		/// Init would not take part. InitializeDataObjectEventHandlers calls this last, after
		/// CreateStateFactories and InitializeRefs have filled the parameter references it passes
		/// in.
		/// </summary>
		private void InitDependencyResolver()
		{
			// A local span parameter that is never added to the data dictionary and is excluded
			// from save/recall. It only satisfies the span argument of CenterFreqIqMeasDepInfo.
			FrequencyParameter dummySpan = new FrequencyParameter();
			dummySpan.Key = "dummySpan";
            dummySpan.SaveRecallType = SaveRecallTypes.None;

            bool harmonicBand = true;
            bool exmixerBand = true;
            IIQCaptureApplication parentAsTriggerApplication = ParentApplication as IIQCaptureApplication;

            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, harmonicBand, exmixerBand);

            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            DependencyResolver.Add(new DeviceSelectionDepInfo(DataDictionary));

            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, m_CenterFreqStep, dummySpan));
            DependencyResolver.Add(new DataSourceDepInfo(m_dataSource));
			DependencyResolver.Add(new SyncModeSelectionBtsDepInfo(DataDictionary));
			DependencyResolver.Add(new SyncStartSlotEnableDepInfo(DataDictionary));

            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            DependencyResolver.Add(new IfGainAutoManDepInfo((IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "IFGainAuto")));
            DependencyResolver.Add(new IfGainStateDepInfo((IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "IFGain"), (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "IFGainAuto"), (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "TotalAtten"), m_InternalPreamp, m_CenterFreq, m_ifBw));
            DependencyResolver.Add(new MeasIntervalFromCaptureIntervalDepInfo(DataDictionary));
            DependencyResolver.Add(new BriroDor.Measurements.QpskEvm.MeasIntervalDepInfo(m_MeasInterval));
            DependencyResolver.Add(new SyncTypeMsDepInfo(DataDictionary));
            DependencyResolver.Add(new PrimaryScrambleCodeDepInfo(DataDictionary));
            DependencyResolver.Add(new SlotFormatDepInfo(DataDictionary));
            DependencyResolver.Add(new RhoChipOffsetDepInfo(m_ChipOffset, m_IqChips, typeof(IqChipsDepInfo)));
            DependencyResolver.Add(new RhoIqChipsDepInfo(m_IqChips));
            DependencyResolver.Add(new TraceUpdatedDepInfo(this));

			//YScale
			DependencyResolver.Add(new YScaleAutoMagErrorDepInfo(m_yScaleAutoMag));
			// The trace indices given to the scale infos match the slots written in
			// SetupTraceArray: 3 is magnitude error, 4 is phase error and 2 is EVM. Magnitude and
			// phase use CenterZero coupling, and EVM uses BottomZero.
			DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMag, m_yScaleAutoMag, m_traceArray, 3, 10.0, WcdmaEnums.YScalingCouplingRuleType.CenterZero));
			DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMag, m_yScaleRefPosMag, m_yScaleDivMag, m_yScaleAutoMag, m_traceArray, 3, 10.0, WcdmaEnums.YScalingCouplingRuleType.CenterZero));
			DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(m_yScaleRefPosMag));

            DependencyResolver.Add(new XScaleAutoMagErrorDepInfo(m_xScaleAutoMag));
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(m_xScaleDivMag, m_xScaleAutoMag, m_traceArray, 3, 10.0));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(m_xScaleRefMag, m_xScaleRefPosMag, m_xScaleAutoMag, m_traceArray, 3));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMag));

            DependencyResolver.Add(new YScaleAutoPhaseErrorDepInfo(m_yScaleAutoPhase));
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhase, m_yScaleAutoPhase, m_traceArray, 4, 10.0, WcdmaEnums.YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhase, m_yScaleRefPosPhase, m_yScaleDivPhase, m_yScaleAutoPhase, m_traceArray, 4, 10.0, WcdmaEnums.YScalingCouplingRuleType.CenterZero));
            DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(m_yScaleRefPosPhase));

            DependencyResolver.Add(new XScaleAutoPhaseErrorDepInfo(m_xScaleAutoPhase));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(m_xScaleDivPhase, m_xScaleAutoPhase, m_traceArray, 4, 10.0));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(m_xScaleRefPhase, m_xScaleRefPosPhase, m_xScaleAutoPhase, m_traceArray, 4));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhase));

            DependencyResolver.Add(new YScaleAutoEvmDepInfo(m_yScaleAutoEvm));
            DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivEvm, m_yScaleAutoEvm, m_traceArray, 2, 10.0, WcdmaEnums.YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefEvm, m_yScaleRefPosEvm, m_yScaleDivEvm, m_yScaleAutoEvm, m_traceArray, 2, 10.0, WcdmaEnums.YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefPosEvmDepInfo(m_yScaleRefPosEvm));

            DependencyResolver.Add(new XScaleAutoEvmDepInfo(m_xScaleAutoEvm));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(m_xScaleDivEvm, m_xScaleAutoEvm, m_traceArray, 2, 10.0));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(m_xScaleRefEvm, m_xScaleRefPosEvm, m_xScaleAutoEvm, m_traceArray, 2));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosEvm));

			//for Code Domain
            DependencyResolver.Add(new YScaleAutoSlotCdeDepInfo(m_yScaleAutoCdeCde));
            // Code domain scale infos use trace 10 for slot peak CDE, 9 for RMS EVM per slot and
            // 11 for frequency error per slot. Changing a slot in SetupTraceArray would need the
            // same index change here.
            DependencyResolver.Add(new YScaleDivSlotCdeDepInfo(m_yScaleDivCdeCde, m_yScaleAutoCdeCde, m_traceArray, 10, 10.0, WcdmaEnums.YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefSlotCdeDepInfo(m_yScaleRefCdeCde, m_yScaleRefPosCdeCde, m_yScaleDivCdeCde, m_yScaleAutoCdeCde, m_traceArray, 10, 10.0, WcdmaEnums.YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefPosSlotCdeDepInfo(m_yScaleRefPosCdeCde));

            DependencyResolver.Add(new YScaleAutoSlotEvmDepInfo(m_yScaleAutoCdeEvm));
            DependencyResolver.Add(new YScaleDivSlotEvmDepInfo(m_yScaleDivCdeEvm, m_yScaleAutoCdeEvm, m_traceArray, 9, 10.0, WcdmaEnums.YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefSlotEvmDepInfo(m_yScaleRefCdeEvm, m_yScaleRefPosCdeEvm, m_yScaleDivCdeEvm, m_yScaleAutoCdeEvm, m_traceArray, 9, 10.0, WcdmaEnums.YScalingCouplingRuleType.BottomZero));
            DependencyResolver.Add(new YScaleRefPosSlotEvmDepInfo(m_yScaleRefPosCdeEvm));

            DependencyResolver.Add(new YScaleAutoSlotFreqErrorDepInfo(m_yScaleAutoCdeFreq));
            DependencyResolver.Add(new YScaleDivSlotFreqErrorDepInfo(m_yScaleDivCdeFreq, m_yScaleAutoCdeFreq, m_traceArray, 11, 10.0, WcdmaEnums.YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefSlotFreqErrorDepInfo(m_yScaleRefCdeFreq, m_yScaleRefPosCdeFreq, m_yScaleDivCdeFreq, m_yScaleAutoCdeFreq, m_traceArray, 11, 10.0, WcdmaEnums.YScalingCouplingRuleType.MinMax));
            DependencyResolver.Add(new YScaleRefPosSlotFreqErrorDepInfo(m_yScaleRefPosCdeFreq));

            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_ifBw, typeof(CenterFreqIqMeasDepInfo)));

			// The view enum and view number infos each take the other as an argument, so changing
			// either one updates its partner.
			DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSwitch, m_ViewSwitchNum));
			DependencyResolver.Add(new ViewNumDepInfo(m_ViewSwitchNum, m_ViewSwitch));
            DependencyResolver.Add(new ResultTraceDepInfo(m_traceArray));
            DependencyResolver.Add(new MarkerCouplingDepInfo(m_markerAbsXArray, m_markerStateArray, m_markerCoupling));
            DependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(m_markerTrace, m_fakeMarkerTraceArray, m_markerXArray, m_radioDevice));
            DependencyResolver.Add(new MarkerTraceArrayDepInfo(m_fakeMarkerTraceArray));
            DependencyResolver.Add(new MarkerStateArrayDepInfo(m_markerStateArray, m_markerYArray, m_markerXIndexArray, m_markerType));
            DependencyResolver.Add(new IsAnyMarkerOnDepInfo(m_isAnyMarkerOn, m_markerStateArray));
            // Rho-specific marker infos receive the radio device, because Base and MobileStation
            // lay out code domain traces differently. OnRadioDevice_ValueChanged also sets the
            // marker step from it.
            DependencyResolver.Add(new RhoMarkerYDepInfo(m_traceArray, m_markerYArray, m_markerAbsXArray, m_fakeMarkerTraceArray, m_markerStateArray, m_markerType, m_markerRefArray, m_isMarkerFctnOnArray,
                m_isAnyMarkerOn, m_fakeCenterFreq, m_fakeSpan, m_radioDevice));
            DependencyResolver.Add(new RhoMarkerTypeArrayDepInfo(m_markerType, m_markerAbsXArray, m_markerXArray, m_markerRefArray, m_markerStateArray, m_markerCoupling,
                m_fakeCenterFreq, m_markerTrace));
            DependencyResolver.Add(new RhoMarkerAbsXArrayDepInfo(m_markerAbsXArray, m_markerXArray, m_markerXIndexArray, m_markerStateArray, m_fakeMarkerTraceArray,
                m_markerType, m_traceArray, m_markerRefArray, m_fakeCenterFreq, m_fakeSpan, m_radioDevice));
            DependencyResolver.Add(new MarkerRelXArrayDepInfo(m_markerXArray, m_markerAbsXArray, m_markerType, m_markerRefArray));
            DependencyResolver.Add(new MarkerRelAbsResolveDepInfo(m_markerAbsXArray, m_markerXArray, m_markerType, m_markerRefArray));
            DependencyResolver.Add(new RhoMarkerXIndexArrayDepInfo(m_markerXIndexArray, m_markerAbsXArray, m_markerStateArray, m_fakeMarkerTraceArray, m_traceArray, m_isAnyMarkerOn,
                m_fakeCenterFreq, m_fakeSpan, m_radioDevice)
                );
            DependencyResolver.Add(new RelativeToArrayDepInfo(m_markerRefArray));
            DependencyResolver.Add(new MarkerInChipDepInfo(m_markerInChip, m_fakeMarkerTraceArray));

			//For Interpolation
			DependencyResolver.Add(new BriroDor.Measurements.QpskEvm.InterpolationDepInfo(m_Interpolation));

			//For Data Source(MS/BTS) -> Data Source
			DependencyResolver.Add(new SyncSymbolRateBtsDepInfo(DataDictionary));
			DependencyResolver.Add(new SyncCodeNumberBtsDepInfo(DataDictionary));
			DependencyResolver.Add(new CodeSpanExpandDepInfo(m_Expand));
			DependencyResolver.Add(new CodeSpanStartCodeNumberDefInfo(m_StartCodeNumber, m_StopCodeNumber, m_radioDevice, m_Expand, m_markerAbsXArray,
                m_selectedMarker, m_markerType, m_markerTrace));
			DependencyResolver.Add(new CodeSpanStopCodeNumberDefInfo(m_StartCodeNumber, m_StopCodeNumber, m_radioDevice, m_Expand, m_markerAbsXArray,
                m_selectedMarker, m_markerType, m_markerTrace));
			DependencyResolver.Add(new RadioDeviceDepInfo(DataDictionary));
			DependencyResolver.Add(new ChangeStartCodeDepInfo(m_StartCodeNumber, m_radioDevice));
			DependencyResolver.Add(new ChangeStopCodeDepInfo(m_StopCodeNumber, m_radioDevice));

			DependencyResolver.Add(new SyncModeSelectionDownlinkDepInfo(DataDictionary));
			DependencyResolver.Add(new FrameCaptureIntervalDepInfo(DataDictionary));
			DependencyResolver.Add(new MeasOffsetDepInfo(DataDictionary));

			// Type lists passed to the attenuation infos so their resolution is deferred behind
			// the center frequency, preamp and electrical attenuation infos named here.
			Type[] deferredFromFreqApplied = new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InternalPreampOnOffDepInfo) };
			Type[] deferredFromAttenInfo = new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(ElecAttenOnDepInfo) };
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));

            IEnumParameter feGainMode = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "FrontEnd Gain Mode");
            // Front-end gain infos are added only when the hardware reports front-end gain.
            // Otherwise the "FrontEnd Gain Mode" parameter looked up above is not wired into the
            // resolver.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, m_ifBw, deferredFromFreqApplied, deferredFromAttenInfo);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_ifBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

			DependencyResolver.Add(new PrachPreambleSignatureBafAutoDepInfo(DataDictionary, "Preamble Signature Auto"));
			DependencyResolver.Add(new PrachPreambleSignatureBafDepInfo(DataDictionary, "Preamble Signature", "Preamble Signature Auto", "Wcdma Preamble Signature Result"));

            DependencyResolver.Add(new HsdpaEnableDepInfo(DataDictionary));
            DependencyResolver.Add(new HspaPlusEnableDepInfo(DataDictionary));

            DependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));

            DependencyResolver.Add(new SymbolBoundaryDepInfoBts(DataDictionary, "Symbol Boundary BTS"));
			DependencyResolver.Add(new FineTimingFlagDepInfo(DataDictionary, "fineTimingFlag"));
            DependencyResolver.Add(new ScrambleCodeOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new ScrambleCodeMsDepInfo(DataDictionary));
            DependencyResolver.Add(new ScrambleCodeTypeDepInfo(DataDictionary));

            DependencyResolver.Add(new TransientPeriodExcludeDepInfo(DataDictionary));
            DependencyResolver.Add(new SpectrumInversionDepInfo(DataDictionary));
            DependencyResolver.Add(new RrcFilterDepInfo(DataDictionary));
            DependencyResolver.Add(new AlphaDepInfo(DataDictionary));
            DependencyResolver.Add(new ChipRateDepInfo(DataDictionary));

            DependencyResolver.Add(new PichCodeNumberDepInfo(DataDictionary));
            DependencyResolver.Add(new SyncStartSlotDepInfo(DataDictionary));
            DependencyResolver.Add(new SyncStartSlotStateDepInfo(DataDictionary));
            DependencyResolver.Add(new MichCodeNumberDepInfo(DataDictionary));
            DependencyResolver.Add(new MichCodeNumberStateDepInfo(DataDictionary));
            DependencyResolver.Add(new RmsEvmLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new PeakEvmLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new RhoLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new PeakCdeLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new FreqErrorLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new CpichReferenceDepInfo(DataDictionary));
            DependencyResolver.Add(new CpichToleranceDepInfo(DataDictionary));
            DependencyResolver.Add(new EvmResultIqOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new ActiveSetThresholdDepInfo(DataDictionary));
            DependencyResolver.Add(new ActiveSetThresholdAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new DtxBurstDetectDepInfo(DataDictionary));
            DependencyResolver.Add(new SccpchSymbolRateBtsDepInfo(DataDictionary));
            DependencyResolver.Add(new ScchcpCodeNumberBtsDepInfo(DataDictionary));
            DependencyResolver.Add(new SccpchSymbolRateEnableDepInfo(DataDictionary));
            DependencyResolver.Add(new SccpchCodeNumberEnableDepInfo(DataDictionary));

			_dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
			_dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
			// Restarts the measurement when either external gain info, BTS or MS, resolves. The
			// types identify which infos trigger it.
			_dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo)));

			Type[] openLoopPathDep = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, openLoopPathDep));

			// Names of infos whose resolution aborts and restarts the measurement through
			// GeneralAbortAndRestartDepInfo below.
			List<String> depInfoList = CreateRestartDepInfoList();
	        AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, _dependencyResolver);

            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, depInfoList.ToArray()));
            DependencyResolver.Add(new AbortAndRestartBySyncStartSlotDepInfo(this));
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
		    BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);

            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
		    DependencyResolver.Add(new IfbwMaxAndStepDepInfo(DataDictionary));

			// Instigation infos are registered under explicit names. The same names appear as
			// literals in CreateRestartDepInfoList and resolveAbortList, so renaming one here
			// requires the same rename there.
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("Sync Type for BTS"), "SyncTypeBtsDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("Frame Capture Interval"), "FrameCaptureIntervalSuperiorDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("Primary Scramble Code Auto"), "PrimaryScrambleCodeAutoDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("EVM Min by IQ Imbalance"), "EvmMinByIQImbalanceDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("IQ Imbalance Freq Comp"), "IQImbalanceFreqCompDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("Capture Buffer Offset"), "CaptureBufferOffsetDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("MEqualizer Mode"), "MEqualizerModeDepInfo"));

            // Infos that SettingConflictDepInfo treats specially when settings conflict. Three of
            // the four names are instigation infos registered just above.
            List<String> resolveAbortList = new List<String>(
				new string[] { 
					"RadioDeviceDepInfo",
					"SyncTypeBtsDepInfo",
					"FrameCaptureIntervalSuperiorDepInfo",
					"PrimaryScrambleCodeAutoDepInfo",
				});
            _dependencyResolver.Add(new SettingConflictDepInfo(DataDictionary, resolveAbortList.ToArray()));

            // Registered under the name "ScpiViewSwitchDepInfo", which WpfSimpleViewSwitchDepInfo
            // lists as its trigger.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("ViewSwitch"),"ScpiViewSwitchDepInfo"));

            // Maps each ViewSelect value to the view name used by the view switch info, covering
            // six views.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, String>();
		    viewNameTable.Add(ViewSelect.IQPolar, "IQ Measured Polar Graph");
            viewNameTable.Add(ViewSelect.ErrorVsTime, "IQ Error");
            viewNameTable.Add(ViewSelect.CodeDomainPower, "Code Domain Power");
            viewNameTable.Add(ViewSelect.PeakAverageMetrics, "Peak/Avg Metrics");
            viewNameTable.Add(ViewSelect.CaptureTimeSummary, "Capture Time Summary");
            viewNameTable.Add(ViewSelect.SlotCdeEvm, "Slot CDE/EVM");

            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary,
                                        new string[] { "ScpiViewSwitchDepInfo" })
                                        {
                                            Measinfo = this.MeasurementInfo,
                                            ViewSwitchDataKey = "ViewSwitch",
                                            ViewNameTable = viewNameTable
                                        });

            // Must stay after every Add above.
            DependencyResolver.Init();
		}

        /// <summary>
        /// Runs after the parent application recalls a state.
        /// </summary>
        void OnRecalled(object sender, EventArgs ea)
        {
            SetMinMaxValuesForSaveRecall();
        }

        /// <summary>
        /// These four keys skip clipping on recall. Their limits depend on other recalled settings,
        /// so SetMinMaxValuesForSaveRecall sets their ranges afterwards.
        /// </summary>
        private void AddNonClippingForSaveRecall()
        {
            this.DataDictionary.NonClippingList.Add("Meas Offset");
            this.DataDictionary.NonClippingList.Add("Synchronization Code Number");
            this.DataDictionary.NonClippingList.Add("S-CCPCH Sync Code Number");
            this.DataDictionary.NonClippingList.Add("Code Span Stop Code Number");
		}

        private void SetMinMaxValuesForSaveRecall()
        {
            IDoubleParameter frameCaptureInterval = DataDictionary.SafeGet<IDoubleParameter>("Frame Capture Interval");
            // The Meas Offset maximum is Frame Capture Interval times 15, truncated, minus 1. An
            // interval of 2 gives 29, and 0.5 gives 6.
            int maxMeasOffset = (int)(frameCaptureInterval.Value * 15.0) - 1;
            IIntParameter wcdmaRhoMeasOffset = DataDictionary.SafeGet<IIntParameter>("Meas Offset");
            wcdmaRhoMeasOffset.MaxValue = maxMeasOffset;
            wcdmaRhoMeasOffset.MinValue = 0;

            IIntParameter bsSyncCode = DataDictionary.SafeGet<IIntParameter>("Synchronization Code Number");
            IIntParameter bsSyncSymbolRate = DataDictionary.SafeGet<IIntParameter>("Synchronization Symbol Rate");
            AdjustMinMaxCodeNumber(bsSyncCode, bsSyncSymbolRate);

            IIntParameter sccpchSyncCode = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
            IIntParameter sccpchSyncSymbolRate = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
            AdjustMinMaxCodeNumber(sccpchSyncCode, sccpchSyncSymbolRate);

            IIntParameter codeSpanStopCode = DataDictionary.SafeGet<IIntParameter>("Code Span Stop Code Number");
            // The stop code range depends on the radio device: 63 to 511 for Base and 63 to 255
            // otherwise.
            codeSpanStopCode.MaxValue = (IsBase()) ? 511 : 255;
            codeSpanStopCode.MinValue = 63;
        }

        /// <summary>
        /// Limits a code number to the codes that exist at the symbol rate's spreading level: 0 to
        /// 2^level - 1. Level 8 gives 0 to 255.
        /// </summary>
        private void AdjustMinMaxCodeNumber(IIntParameter codeNumber, IIntParameter symbolRate)
		{
			int codeLevel = WcdmaDemodCommon.GetCodeLevel(symbolRate.Value);
            int maxValue = (int)Math.Pow(2, codeLevel) - 1;
            codeNumber.MaxValue = maxValue;
            codeNumber.MinValue = 0;
        }

        /// <summary>
        /// Names of infos whose change triggers a full abort and restart. Most come from type
        /// names. The string literals must match names registered for InstigationDepInfo in
        /// InitDependencyResolver.
        /// </summary>
        private List<String> CreateRestartDepInfoList()
        {
            List<String> depInfoList = new List<String>(
                new string[] {
                    typeof(ExtGainValueSelectionDepInfo).Name,
                    typeof(HsdpaEnableDepInfo).Name,
                    typeof(HspaPlusEnableDepInfo).Name,
                    typeof(RadioDeviceDepInfo).Name,
                    typeof(RefOscDepInfo).Name,
                    typeof(ExtFreqRefDepInfo).Name,
                    typeof(SignalInputDepInfo).Name,
                    typeof(InputCouplingDepInfo).Name,
                    typeof(TriggerRestartDepInfo).Name,
                    typeof(FrameCaptureIntervalDepInfo).Name,
                    typeof(SyncModeSelectionDownlinkDepInfo).Name,
                    typeof(FineTimingFlagDepInfo).Name,
                    typeof(SyncSymbolRateBtsDepInfo).Name,
                    typeof(SyncTypeMsDepInfo).Name,
                    typeof(PrimaryScrambleCodeDepInfo).Name,
                    "PrimaryScrambleCodeAutoDepInfo",
                    typeof(SlotFormatDepInfo).Name,
                    typeof(PrachPreambleSignatureBafDepInfo).Name,
                    typeof(PrachPreambleSignatureBafAutoDepInfo).Name,
                    typeof(ScrambleCodeOffsetDepInfo).Name,
                    typeof(ScrambleCodeMsDepInfo).Name,
                    typeof(ScrambleCodeTypeDepInfo).Name,
                    typeof(SpectrumInversionDepInfo).Name,
                    typeof(RrcFilterDepInfo).Name,
                    typeof(AlphaDepInfo).Name,
                    typeof(ChipRateDepInfo).Name,
                    typeof(IfGainStateDepInfo).Name,
                    typeof(PichCodeNumberDepInfo).Name,
                    typeof(TimingEstimationDepInfo).Name,
                    typeof(MultiChannelEstimatorDepInfo).Name,
                    typeof(MichCodeNumberDepInfo).Name,
                    typeof(MichCodeNumberStateDepInfo).Name,
                    typeof(SccpchSymbolRateBtsDepInfo).Name,
                    typeof(ScchcpCodeNumberBtsDepInfo).Name,
                    typeof(EvmResultIqOffsetDepInfo).Name,
                    typeof(ActiveSetThresholdDepInfo).Name,
                    typeof(DtxBurstDetectDepInfo).Name,
                    typeof(DataSourceDepInfo).Name,
                    typeof(MicrowavePathControlDepInfo).Name,
                    typeof(TransientPeriodExcludeDepInfo).Name,
                    "EvmMinByIQImbalanceDepInfo",
                    "IQImbalanceFreqCompDepInfo",
                    "CaptureBufferOffsetDepInfo",
                    "MEqualizerModeDepInfo",
                });
            return depInfoList;
        }

		/// <summary>
		/// The base tree is built first, then the test model adds its own commands.
		/// </summary>
		public override void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
		{
			base.AddScpi(theTree);
			this.m_TestModelWcdma.AddScpi(theTree);
		}

		/// <summary>
		/// Called from the constructor after m_TestModelWcdma exists. It sets the display title,
		/// initializes and collects the test model, and installs the key conversion table on the
		/// data dictionary.
		/// </summary>
		protected override void Initialize()
		{
            base.Initialize();

			((MeasurementViewAdapter)_viewAdapter).InitializeDisplayTitle("Mod Accuracy", MeasurementViewAdapter.DisplayTitleScpi.DisplayScpiOnly);
			this.m_TestModelWcdma.Initialize();
			DataCollector.Collect(this.m_TestModelWcdma, this, false, ScpiExtender);
			base.DataDictionary.KeyConversionTable = KeyConversions.RhoKeyNameChangedList;
		}

		private void InitializeRefs()
		{
            m_radioDevice = (IEnumParameter<RadioDevice>)DDUtil.NullCheck(this.DataDictionary, "Radio Device");
            m_PeakToMeanRatio = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Optimize Mechanical Atten Range");
            m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            // Auto ranging is enabled only when both the peak-to-mean ratio and optimize-range
            // references were found.
            m_isAutoRangingEnabled.Value = (this.m_PeakToMeanRatio != null && this.m_OptAttenMinClip != null);

            // Baseline for IsModeConsistent. OnSetup refreshes it, and results from a run whose
            // radio device has since changed are then dropped.
            m_RadioDevicePrevious = m_radioDevice.Value;
            m_dataSource = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "DataSource");
		}

        private void GetReferenceDataObjectsForTestModel()
		{
			this.m_symbolBoundaryBs = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Symbol Boundary BTS");
			this.m_symbolBoundaryMs = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "Symbol Boundary MS");
		}

        /// <summary>
        /// Applies the new diagnostic source settings to the MAC and, when it exists, to the IQ
        /// sync engine under the same variable names. It then restarts, so the next acquisition
        /// uses the new source.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            DiagAcqEventArgs _DiagAcqData = (e as DiagAcqEventArgs);
            m_MacMeas.DataSourceLocationType = _DiagAcqData.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = _DiagAcqData.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = _DiagAcqData.SimulationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = _DiagAcqData.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = _DiagAcqData.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = _DiagAcqData.SimulationType;
            }
            AbortAndRestart();
        }
        private void ResetDiagAcqParamGroup()
        {
            m_MacMeas.DataSourceLocationType = m_diagDataAcqParamGroup.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = m_diagDataAcqParamGroup.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = m_diagDataAcqParamGroup.SimulationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = m_diagDataAcqParamGroup.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = m_diagDataAcqParamGroup.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = m_diagDataAcqParamGroup.SimulationType;
            }
        }

		/// <summary>
		/// Sorts the handlers into two groups. Parameters that change acquisition abort and
		/// restart. Limit and display parameters only signal ReturnToProcessResults, so the current
		/// data is processed again. It ends by building the dependency resolver, which needs every
		/// reference set up to this point.
		/// </summary>
		private void InitializeDataObjectEventHandlers()
		{
			// Handlers that restart measurement.
			if (m_OptAttenMinClip != null)
				m_OptAttenMinClip.DataTouched += new EventHandler(this.optAttenMinClip_DataTouched);

			AttenParamFactory.RestartAttenParameterValueChanged += new EventHandler(this.AbortAndRestartMeas);

			// Attenuator events.
			AttenParamFactory.InitializeEvents(this);

            // Besides restarting, a radio device change resets marker step sizes, because the CDP
            // trace uses half-unit steps for a mobile station.
            m_radioDevice.ValueChanged += OnRadioDevice_ValueChanged;
			this.RegisterWithRestartHandler(this.m_CenterFreq);
			this.RegisterWithRestartHandler(this.m_InternalPreamp);
			this.RegisterWithRestartHandler(this.m_symbolBoundaryBs);
			this.RegisterWithRestartHandler(this.m_symbolBoundaryMs);
			this.RegisterWithRestartHandler(this.m_PreselAdjust);

			// Handlers that reprocess.
			EventHandler restartProcessResultHandler = new EventHandler(this.RestartProcessResults);
			EventHandler abortAndRestartMeasHandler = new EventHandler(this.AbortAndRestartMeas);
            ((IIntParameter)DicUtil.SafeBind(DataDictionary, "Meas Offset", typeof(IIntParameter))).ValueChanged += restartProcessResultHandler;

			((IDoubleParameter)DicUtil.SafeBind(DataDictionary, "RMS EVM Limit", typeof(IDoubleParameter))).ValueChanged += restartProcessResultHandler;
			((IDoubleParameter)DicUtil.SafeBind(DataDictionary, "Peak EVM Limit", typeof(IDoubleParameter))).ValueChanged += restartProcessResultHandler;
			((IDoubleParameter)DicUtil.SafeBind(DataDictionary, "Rho (Composite) Limit", typeof(IDoubleParameter))).ValueChanged += restartProcessResultHandler;
			((IRelativeAmplitudeParameter)DicUtil.SafeBind(DataDictionary, "Peak CDE Limit", typeof(IRelativeAmplitudeParameter))).ValueChanged += restartProcessResultHandler;
			((IFrequencyParameter)DicUtil.SafeBind(DataDictionary, "Frequency Error Limit", typeof(IFrequencyParameter))).ValueChanged += restartProcessResultHandler;
			((IRelativeAmplitudeParameter)DicUtil.SafeBind(DataDictionary, "CPICH Reference Power", typeof(IRelativeAmplitudeParameter))).ValueChanged += restartProcessResultHandler;
			((IRelativeAmplitudeParameter)DicUtil.SafeBind(DataDictionary, "CPICH Tolerance", typeof(IRelativeAmplitudeParameter))).ValueChanged += restartProcessResultHandler;

			// Display switch Events
			this.m_ViewSwitch.ValueChanged += this.ViewSwitch_ValueChanged;
			this.m_IqChips.ValueChanged += restartProcessResultHandler;
			this.m_ChipOffset.ValueChanged += restartProcessResultHandler;
			this.m_Interpolation.ValueChanged += restartProcessResultHandler;
			this.m_FortyfiveDegRot.ValueChanged += restartProcessResultHandler;
			this.m_FullVector.ValueChanged += restartProcessResultHandler;
			this.m_VecConstln.ValueChanged += restartProcessResultHandler;

            this.m_TimeOffsetUnit.ValueChanged += restartProcessResultHandler;

            this.SubscribeToFrequencyChangeEvents(m_CenterFreq, m_ifBw);
			this.m_yScaleRefMag.ValueChanged += this.Unexpected_ValueChanged;

            //for STEP property of Center Freq
            m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);

            // 10 * 256 = 2560 chips is the largest IQ window, and the offset ranges over 0 to
            // 2559. This matches the 2560 decision points CheckResultValid requires.
            this.m_IqChips.MaxValue = 10 * 256;
            this.m_ChipOffset.MaxValue = 10 * 256 - 1;

			this.InitDependencyResolver();
        }


        /// <summary>
        /// Config Measurement and MAC.
        /// </summary>
        /// <param name="appName"></param>
        public void ConstructRelationWithMac(string appName)
        {

            // Creates the MAC engine and the IQ acquisition sync engine from one factory. It then
            // builds the setup helpers and results generator around them, initializes the MAC and
            // registers the result serializer. It must run before any lifecycle method that uses
            // m_MacMeas.
            MacFactory macFactory = MacMetaFactory.Create();

            m_MacMeas = (RhoWcdmaMac)macFactory.CreateMeasurement("BriroDor.MAC.RhoWcdmaMac", appName, "MeasScience");
            m_MacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            // Acquisition completion reaches the state machine only through this subscription.
            m_MacMeas.Completed += this.OnMacCompleted;

            // Setup IQ acquisition sync engine
            IPhysicsRequestFactories factories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // The sync engine may be null. SetupMac then uses its constructor without the engine,
            // and the diagnostic handlers skip the engine variables.
            m_CommonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { factories.HostName });

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
        
                m_SetupMac = new SetupMac(m_MacMeas, this.DataDictionary, (IIQCaptureApplication)_parentApp, m_CommonIqAcq, m_TestModelWcdma);
            }
            else
            {
                m_SetupMac = new SetupMac(m_MacMeas, this.DataDictionary, (IIQCaptureApplication)_parentApp, m_TestModelWcdma);
            }

            m_ResultsGenerator = new ResultsGenerator(m_MacMeas, DataDictionary, m_messageService, GetArrayManagerMeas<double>(), GetArrayManagerMeas<float>());

            // These properties are set before Initialize(null), which follows them.
            m_MacMeas.PhysicsServerLocation = factories.HostName;
            m_MacMeas.PlatformDatabase = m_Platform;
            m_MacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_MacMeas.InitializeMode = WcdmaDemodCommon.InitializeModeType.WcdmaNotLte;
            m_MacMeas.Initialize(null);

            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            // The RF input power range operation is added only when that ranging is available.
            // Otherwise SetupAssistant runs just the amplitude correction setup added next.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_MacMeas.AmpcorHandler, MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_MacMeas.AmpcorHandler, MeasConfig);
            // Registers the result serializer as the last setup step, once the MAC is ready.
            ConstructMeasResult();
        }

		private void ConstructMeasResult()
		{
			// Data dictionary keys written with the measurement results, covering frequency,
			// attenuation, preamp, trigger, demodulation and limit settings.
			String[] propertiesList = new String[]
                {
                    "Center Frequency",

                    "Radio Device",
                    "Hsdpa Enable",
                    "Hspa Plus Enable",

                    "TotalAtten",
                    "Electrical Atten Bypass",
                    "Electrical Atten",
                    "Electrical Atten Auto",
                    "Electrical Atten State",
                    "Mechanical Atten",
                    "Mechanical Atten Auto",
                    "IFGain",
                    "IFGainAuto",

                    "Internal Preamp",
                    "Internal Preamp Band",
                    "Internal Preamp Mode",
                    "PreampHighBandGainDb",
                    "PreampLowBandGainDb",

                    "TriggerSource",
                    "Video Trigger Delay",
                    "Video Trigger Delay State",
                    "Video Trigger Level",
                    "Video Trigger Slope",
                    "Line Trigger Delay",
                    "Line Trigger Delay State",
                    "Line Trigger Level",
                    "Line Trigger Slope",
                    "External1 Trigger Delay",
                    "External1 Trigger Delay State",
                    "External1 Trigger Level",
                    "External1 Trigger Slope",
                    "External2 Trigger Delay",
                    "External2 Trigger Delay State",
                    "External2 Trigger Level",
                    "External2 Trigger Slope",
                    "RFBurst Trigger Delay",
                    "RFBurst Trigger Delay State",
                    "RFBurst Trigger Level Abs",
                    "RFBurst Trigger Level Rel",
                    "RFBurst Trigger Level Type",
                    "RFBurst Trigger Slope",
                    "Periodic Timer Offset",
                    "Periodic Timer Period",
                    "Periodic Timer Sync Source",
                    "Periodic Timer Trigger Delay",
                    "Periodic Timer Trigger Delay State",
                    "Automatic Trigger Time",
                    "Automatic Trigger Time State",
                    "Trigger Holdoff",
                    "Trigger Holdoff State",       

                    "Frame Capture Interval",
                    "MeasInterval",
                    "Sync Type for BTS",
                    "Synchronization Symbol Rate",
                    "Synchronization Code Number",
                    "Sync Type for MS",
                    "Primary Scramble Code",
                    "Primary Scramble Code Auto",
                    "Slot Format",
                    "Preamble Signature",
                    "Preamble Signature Auto",
                    "Scramble Code Offset",
                    "Scramble Code",
                    "Scramble Code Hex",
                    "Scramble Code Type",
                    "Transient Period Exclude",
                    "Spectrum Inversion",
                    "Alpha",
                    "Chip Rate",
                    "IFGain",
				    "IFGainAuto",
				    "IfGainLowHigh",
                    "PICH Code Number",
                    "Timing Estimation",
				    "Multi Channel Estimator",
                    "Frequency Error Tolerance Range",
                    "Symbol Boundary Custom Active Channel List (BTS)",
                    "Symbol Boundary Custom Active Channel List - The Number of Entries (BTS)",
                    "Symbol Boundary Custom Active Channel List - Load Preset",
                    "Custom Active Channel (MS) - The Number of Entries",
                    "Sync Start Slot",
                    "Sync Start Slot State",
                    "MICH Code Number",
                    "MICH Code Number State",
                    "S-CCPCH Sync Symbol Rate",
                    "S-CCPCH Sync Code Number",
				    "EVM Min by IQ Imbalance",
				    "IQ Imbalance Freq Comp",
                    "Capture Buffer Offset",
                    "Symbol Boundary BTS",
                    "Symbol Boundary MS",
                    "Meas Offset",
				    "RMS EVM Limit",
				    "Peak EVM Limit",
				    "Rho (Composite) Limit",
				    "Peak CDE Limit",
				    "Frequency Error Limit",
                    "CPICH Reference Power",
				    "CPICH Tolerance",
                    "EVM Result I/Q Offset Limit",
                    "Active Set Threshold",
                    "Active Set Threshold Auto",                    
				    "DTX/Burst Detect"
			};

            // The serializer receives ProcSynch, the same object SyncRoot exposes.
            m_xsb = new RhoWcdmaMeasResultSerializer(ProcSynch, propertiesList, this.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName, "RHO");
			DataSerializers.Add(DataContainerType.MeasResults, m_xsb);
		}

        /// <summary>
        /// Capture buffer serialization is registered only when the parent is an IQ capture
        /// application, and it reads the "DataFloat" entry that StoreRawdataToCaptureBuffer writes.
        /// </summary>
        private void CreateSerializerForCaptureBuffer()
        {
            IIQCaptureApplication parent = ParentApplication as IIQCaptureApplication;

            if (parent != null)
            {
                CaptureBufferSerializerBase serializer = new CaptureBufferSerializerBase(ParentApplication.ApplicationInfo.ScpiName,
                    parent, "DataFloat");

                DataSerializers.Add(DataContainerType.DataArray, serializer);
            }
        }

		protected override void OnSetup()
		{
			// Clears the abort and acquisition flags first, so results from a previous cycle are
			// not taken as new.
			m_isAborted = false;

            m_isAcquisitionExecuted = false;

			// SetupMac pushes the settings, SetupAssistant runs its operations, and the MAC then
			// sets itself up from them.
			m_SetupMac.SetMacOnSetup();
			m_setupAssistant.Run();
			m_MacMeas.Setup();
            // Records Meas Offset at setup into m_measOffsetLastLook.
            TakeSnapshotValueForReCalc();

            // Baseline for IsModeConsistent in the matching OnProcessResults.
            m_RadioDevicePrevious = m_radioDevice.Value;
		}

        /// <summary>
        /// Checks that the radio device has not changed since setup.
        /// </summary>
        /// <returns></returns>
        private bool IsModeConsistent()
        {
            // True only when the radio device still equals the value captured at OnSetup.
            if (m_RadioDevicePrevious != m_radioDevice.Value)
            {
                return false;
            }
            return true;
        }

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
            // Set before aborting the MAC, so a processing pass that runs afterwards sees the flag
            // and stops.
            m_isAborted = true;
			m_MacMeas.Abort();
		}

		protected override void OnReady()
		{
            int averageCount = _averageCounter.Value;
        }

        /// <summary>
        /// Starts demodulation in measurement mode. Completion arrives asynchronously through the
        /// Completed event and OnMacCompleted.
        /// </summary>
        protected override void OnAcquisition()
		{
            m_MacMeas.DemodExecutionMode = RhoWcdmaMac.DemodExecutionModeType.Measurement;            
            m_MacMeas.Execute();
		}

        /// <summary>
        /// Hashtable for holding error matrixs transfered from MAC and OnExit.
        /// </summary>
        private Hashtable _statusBitsTable;

        /// <summary>
        /// Get Mac results and do some post processing.
        /// </summary>
		protected override void OnProcessResults()
		{
			// Rebuilt before any early return, so ExitProcessResults always has this pass's table,
			// and the sync error message can be added to it later in the pass.
			_statusBitsTable = new Hashtable();
			foreach (var statusBit in m_MacMeas.StatusBits.Keys)
			{
				_statusBitsTable.Add(statusBit, m_MacMeas.StatusBits[statusBit]);
			}

			// Early exits in order: aborted, radio device changed since setup, too few acquired
			// points, and no usable trace at Meas Offset. Only the last of these replaces the
			// displayed traces with invalid ones.
			if (m_isAborted)
				return;

			if (!IsModeConsistent())
			{
				return;
			}

            if (!CheckIQDataValid())
            {
                return;
            }

            if (!CheckResultValid())
            {
                return;
            }

            // Passes whether a fresh acquisition produced this data, then clears the flag, so a
            // later reprocess of the same data passes false.
            m_ResultsGenerator.Go(m_isAcquisitionExecuted);
            m_isAcquisitionExecuted = false;

            // If post-processing fails, traces, autoscale and the update flag are left untouched
            // for this pass.
            if (!m_ResultsGenerator.IsPassOnPostProcess)
            {
                return;
            }

            SetupTraceArray();

			FireAutoScalingEvent();
            SetStatusForUpdate();

			// The marker dirty flag is cleared only on a full, successful pass.
			m_dirtyMarker.Value = false;
		}

        /// <summary>
        /// Required points = slots * 2560 chips * samples per chip, truncated. For example,
        /// SampleRateSr 7.68e6 with Chip Rate 3.84e6 gives 2 samples per chip, and 3 slots give 3 *
        /// 2560 * 2 = 15360 points. PRACH preamble EVM counts as one slot.
        /// </summary>
        private bool CheckIQDataValid()
        {
            double chipRate = DDUtil.ExtractDoubleVal(DataDictionary, "Chip Rate");
            int numberOfSlots;
            if (!RhoCommon.IsPrachPreambleEVM(this.DataDictionary))
            {
                numberOfSlots = RhoCommon.GetTotalNumSlots(this.DataDictionary);
            }
            else
            {
                numberOfSlots = 1;
            }
            double sampling = m_MacMeas.SampleRateSr / chipRate;
            int requiredPointsNum = (int)(numberOfSlots * 2560 * sampling);

            if (m_MacMeas.ActualAcquisitionPointsSr < requiredPointsNum)
            {
                // A shortfall is posted straight to the message service and the pass stops. No
                // trace or status bit is updated.
                DisplayInputNotAvailableErrorMessage();

                return false;
            }
            return true;
        }

        private bool CheckResultValid()
        {
            // A sync error does not stop processing here. It sets IsSyncError, which
            // ExitProcessResults acts on, and adds a status message. Only the trace check below
            // can return false.
            if (m_ResultsGenerator.CheckAndGetSyncErrorStatus())      //Invoke this method only once for display, logger..
            {
                //Getting error status from BEBOP resolved. 
                m_ResultsGenerator.IsSyncError = false;
            }
            else
            {
                //SYNC ERROR
                m_ResultsGenerator.IsSyncError = true;
                DisplaySyncErrorMessage();
            }

            int measOffset = DDUtil.ExtractIntVal(DataDictionary, "Meas Offset");
            // Short-circuit order matters: the length test guards the index and the null test
            // guards .Length. One trace needs at least 2560 decision points to be usable.
            if (m_MacMeas.BebopTraces.Length <= measOffset ||
                m_MacMeas.BebopTraces[measOffset].GlobalDecisionPointV == null ||
                m_MacMeas.BebopTraces[measOffset].GlobalDecisionPointV.Length < (10 * 256))
            {
                //Overwrite display traces to invalid one.
                m_ResultsGenerator.GenInvalidTraces();
                // Invalid traces are still pushed to the display and flagged for update, so stale
                // results are replaced before returning false.
                SetupTraceArray();
                SetStatusForUpdate();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the sync error under DemodError to this pass's table, and ExitProcessResults
        /// applies it with the other status bits.
        /// </summary>
        private void DisplaySyncErrorMessage()
        {
            // Display sync error
            _statusBitsTable.Add(StatusQuestionableIntegritySignal.DemodError,
                                 ApplicationResourceHelper.GetMessage(
                                     ResourceCatalog.files.Common.CommonResources.AcquisitionSyncError));
        }

        private void DisplayInputNotAvailableErrorMessage()
        {
            if (m_messageService != null)
            {
                m_messageService.PostErrorMsg(
                    ScpiStatusNumber.ExecutionError,
                    ApplicationResourceHelper.GetMessage(
                        ResourceCatalog.files.Common.CommonResources.AcquisitionInputNotAvailable));
            }
        }

        /// <summary>
        /// On a sync error, the average counter is set to the average number before this pass's
        /// status bits are applied.
        /// </summary>
        protected override void ExitProcessResults()
        {
			if (m_ResultsGenerator.IsSyncError)
            {
                //Restart
                AverageCounter.Value = AverageNumber.Value;
            }
            _statusBitsManager.SetStatusBitsWithCustomMessage(_statusBitsTable);
        }

        /// <summary>
        /// Copies the result vectors into trace slots 2 to 5 and 8 to 11. These indices must match
        /// the scale dependency infos and the CALC:DATA index handling. Slot 10 is looked up by key
        /// on each call.
        /// </summary>
        private void SetupTraceArray()
        {
            m_traceArray[2].Value = m_EvmVector.Value;
            m_traceArray[3].Value = m_MagErrorVector.Value;
            m_traceArray[4].Value = m_PhaseErrorVector.Value;
            m_traceArray[5].Value = m_IqTraceVector.Value;
            m_traceArray[8].Value = m_SingleSlotCdpVector.Value;
            m_traceArray[9].Value = m_RmsEvmVectorPerSlot.Value;
            m_traceArray[10].Value =
                DataDictionary.SafeGet<SAListParameter<double>>("Slot Peak CDE Value").Value;
            m_traceArray[11].Value = m_FreqErrorVectorPerSlot.Value;
		}

        private double[] CreateSlotIndexArray(double[] indexSlot, int numSlots)
        {
            double[] slotIndex = new double[numSlots];
            int firstSlotNum = (int)indexSlot[0];
            for (int i = 0; i < numSlots; i++)
            {
                int slotIndexCandidate = (firstSlotNum + i) % 15;
                slotIndex[i] = slotIndexCandidate;
            }
            return slotIndex;
        }

		/// <summary>
		/// The event args are null. Subscribers get only the sender.
		/// </summary>
		private void FireAutoScalingEvent()
		{
			if (this.YAutoScalingRequested != null)
			{
				this.YAutoScalingRequested(this, null);
			}
		}

		/// <summary>
		/// Defers resolution so all the couplings change as one batch, then resolves once. Auto
		/// sets the step state, IF gain auto and active set threshold auto, and sets both symbol
		/// boundaries to Auto. Manual clears them and picks fixed symbol boundary choices.
		/// </summary>
		public override void DoAutoCouple(CoupleType option)
		{
			bool turn2Auto = option == CoupleType.AutoCouple;

			IBooleanParameter ifGainAuto = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "IFGainAuto");
            IBooleanParameter activeSetThresholdAuto = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Active Set Threshold Auto");

			DependencyResolver.DeferResolve();

            m_CenterFreqStepState.Value = turn2Auto;

            ifGainAuto.Value = turn2Auto;
            activeSetThresholdAuto.Value = turn2Auto;

            if (turn2Auto)
            {
                this.m_symbolBoundaryBs.Value = TestModelWcdmaBsType.Auto;
                this.m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Auto;
            }
            else
            {
                this.m_symbolBoundaryBs.Value = TestModelWcdmaBsType.TM1w16DpchwSccpch;
                this.m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Custom;
            }
            DependencyResolver.Resolve();

            // Auto coupling posts a searching advisory, and manual clears the message line. Both
            // are skipped when no message service exists.
            if (this.m_messageService != null)
			{
                if (turn2Auto)
                {
                    this.m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Searching));
                }
                else
                {
                    this.m_messageService.ClearMsgLine();
                }
			}
		}

		/// <summary>
		/// Records that a real acquisition finished before signaling the state machine, so the
		/// OnProcessResults this triggers passes true to ResultsGenerator.Go.
		/// </summary>
		private void OnMacCompleted(object sender, EventArgs e)
		{
            m_isAcquisitionExecuted = true;
            SignalMeasControlEv(MeasControlEv.AcqComplete);
		}

        /// <summary>
        /// Resets the step of all 12 markers. A CDP marker on a mobile station moves in 0.5 steps.
        /// Every other marker moves in 1.0 steps, and a non-NaN X is truncated to an integer, so
        /// 12.5 becomes 12. The measurement restarts afterwards.
        /// </summary>
        private void OnRadioDevice_ValueChanged(object sender, EventArgs e)
        {
            int traceSize = 12;

            for (int i = 0; i < traceSize; i++)
            {
                MarkerTrace markerTrace = (MarkerTrace)m_markerTrace[i].Value;
                double step;

                if (markerTrace == MarkerTrace.Cdp && m_radioDevice.Value == RadioDevice.MobileStation)
                {
                     step = 0.5;
                }
                else
                {
                    step = 1.0;
                    if (!double.IsNaN(m_markerXArray[i].Value))
                        m_markerXArray[i].Value = (int)m_markerXArray[i].Value; // To lose a digit
                }

                ((INumericParameter)m_markerXArray[i]).StepProvider = new ConstantStepProvider(step);
                ((INumericParameter)m_markerXArray[i]).RpgProvider = new ConstantStepProvider(step);
            }
			this.AbortAndRestart();
        }

		private void AbortAndRestartMeas(object sender, EventArgs e)
		{
			this.AbortAndRestart();

		}

		/// <summary>
		/// Forces auto attenuation on before the restart, so the restart applies the touched
		/// optimize-range setting.
		/// </summary>
		private void optAttenMinClip_DataTouched(object sender, EventArgs e)
		{
            m_EnforceAutoAtten.Value = true;
			this.AbortAndRestart(true);

		}

        /// <summary>
        /// Param changes that RestartProcessResults() routine.
        /// </summary>
		private void RestartProcessResults(object sender, EventArgs e)
		{
            // Returns to processing with the data already captured. m_isAcquisitionExecuted stays
            // false, so ResultsGenerator.Go receives false.
            SignalMeasControlEv(MeasControlEv.ReturnToProcessResults);
        }

		/// <summary>
		/// A view change only raises the update flag. It does not restart or reprocess.
		/// </summary>
		private void ViewSwitch_ValueChanged(object sender, System.EventArgs e)
		{
			this.SetStatusForUpdate();
		}

		public void MarkerValueChanged(object sender, System.EventArgs e)
		{
			SetStatusForUpdate();
		}

		public void MarkerMax(int markerNum)
		{
			// Each Marker* search forwards to the shared peak handler for the given marker number.
			_rhoWcdmaPeakHandler.SearchMax(markerNum);
		}

		public void MarkerNextLower(int markerNum)
		{
			_rhoWcdmaPeakHandler.SearchNextLower(markerNum);
		}

		public void MarkerNextHigher(int markerNum)
		{
			_rhoWcdmaPeakHandler.SearchNextHigher(markerNum);
		}

		public void MarkerNextLeft(int markerNum)
		{
			_rhoWcdmaPeakHandler.SearchNextLeft(markerNum);
		}

		public void MarkerNextRight(int markerNum)
		{
			_rhoWcdmaPeakHandler.SearchNextRight(markerNum);
		}

		public void MarkerMin(int markerNum)
		{
			_rhoWcdmaPeakHandler.SearchMin(markerNum);
		}

		public void MarkerPkToPk(int markerNum)
		{
			_rhoWcdmaPeakHandler.SearchPeakToPeak(markerNum);
		}

		public void MarkerAOff()
		{
            // Turns every marker off by setting its type, then raises the update flag.
            foreach (IEnumParameter markerType in m_markerType)
                markerType.Value = MarkerType.Off;

            SetStatusForUpdate();
        }

		private void Unexpected_ValueChanged(object sender, System.EventArgs e)
		{
			double magScaleRef = m_yScaleRefMag.Value;
			if(magScaleRef == 0.0)
				Console.WriteLine("Auto is on");
			else
				Console.WriteLine("Auto is off");
		}

		/// <summary>
		/// Get Measreadfetch
		/// </summary>
		/// <param name="index"> measreadfetch index </param>
		/// <returns> results at the index </returns>
		private ListValue UpdateMeasReadFetchData(int index)
		{
            // Index 0 is refreshed on every query by copying the MAC raw IQ data into the reusable
            // buffer. A null or empty result at any index returns a single 0.0 instead of an empty
            // list.
            if (index == 0)
            {
                m_MeasReadFetchResults[0].Value = 
                    ListValueUtil.CopyAndGetSAListValue(m_MacMeas.IqRawDataVr,m_IQRawDataTrace_Copy);
            }
            if (m_MeasReadFetchResults[index].Value == null || m_MeasReadFetchResults[index].Value.Length == 0)
            {
                return new ListValue(0.0);
            }

            return m_MeasReadFetchResults[index].Value;
		}

		#region IRhoMeasurement Members

        public event EventHandler YAutoScalingRequested;

        public void StoreRawdataToCaptureBuffer()
        {

            // Every exit below calls Resume, so the Pause here is balanced on each return path.
            base.Pause();

            // Get StepApp pointer. Get out if fail.
            IIQCaptureApplication app = ParentApplication as IIQCaptureApplication;
            if (app == null)
            {
                base.Resume();
                return;
            }

            // Get raw data . Get out if fail.
            Hashtable data = m_MacMeas.IQAcquisitionTable;
            // The MAC acquisition table is given to the application before the content checks. A
            // table missing its data or sample interval is still assigned, but nothing is copied.
            if (data == null)
            {
                base.Resume();
                return;
            }

            // Assign raw data to Step App.
            app.IQDataTable = data;

            // Check if data exist.
            bool missData =
                (data.Contains("DataFloat") == false || data["DataFloat"] == null) ||
                (data.Contains("ActualAcquisitionPoints") == false || data["ActualAcquisitionPoints"] == null) ||
                (data.Contains("SampleInterval") == false || data["SampleInterval"] == null);

            if (missData)
            {
                base.Resume();
                return;
            }

            // Set m_sampleRate for capture buffer saving.
            double SI = (double)data["SampleInterval"];
            // A zero sample interval stops here, before it could be used as a divisor.
            if (SI == 0)
            {
                base.Resume();
                return;
            }
            // Sample rate is the inverse of the sample interval, so an interval of 1e-7 s gives
            // 1e7.
            m_sampleRate.Value = 1 / SI;

            // Copy raw data.
            float[] raw = data["DataFloat"] as float[];
            int actualAquisitionPoints = (int)data["ActualAcquisitionPoints"];

            // Copies two floats per acquisition point. For 1000 points the raw array must hold at
            // least 2000 floats, and exactly 2000 are copied.
            if (raw != null && raw.Length >= actualAquisitionPoints * 2)
            {
                // The capture buffer is created once and resized on later calls, then the table's
                // "DataFloat" entry is pointed at it in place of the managed array.
                if (app.CaptureBuffer == null)
                {
                    app.CaptureBuffer = new SingleArray(actualAquisitionPoints * 2);
                }
                app.CaptureBuffer.Resize(actualAquisitionPoints * 2);
                NativeArray.CopyFrom(app.CaptureBuffer, raw, 0, 0, actualAquisitionPoints * 2, false);
                app.IQDataTable["DataFloat"] = app.CaptureBuffer;
            }

            base.Resume();
        }

        #endregion

        private bool IsBase()
        {
            if (m_radioDevice.Value == RadioDevice.Base)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Raised by processing, view and marker changes, and consumed by GetStatusForUpdate.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

		public bool GetStatusForUpdate()
		{
			// Reads and clears in one call, so each raise is reported once.
			bool statusForUpdate = this.m_statusForUpdate;
			this.m_statusForUpdate = false;
			return statusForUpdate;
		}
        private string ConvertIqPartMACEnumToString(MAC.DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case MAC.DemodIQPartType.I:
                    return "I";
                    
                case MAC.DemodIQPartType.Q:
                    return "Q";

                case MAC.DemodIQPartType.IQSum:
                    return "";
            }
            return null;
        }

        private double GetSlotCdp(bool isBase, int slotIndex, int level, int index, int iqPart)
        {

            //Calc CDP
            ArraySegmentEx<float> cdpVector = m_MacMeas.BebopTraces[slotIndex].NormalizedCDPV;
            int levelOffset = GetLevelOffset(isBase, level);
            double value = -999;
            if (cdpVector.Length > 1)
            {
                value = GetValueFromCdVector(isBase, cdpVector, levelOffset, index, iqPart);
            }
            return value;
        }

        private double GetSlotCde(bool isBase, int slotIndex, int level, int index, int iqPart)
        {
            //Calc CDE
            ArraySegmentEx<float> cdeVector = m_MacMeas.BebopTraces[slotIndex].NormalizedCDEV;
            int levelOffset = GetLevelOffset(isBase, level);
            double value = -999;
            if (cdeVector.Length > 1)
            {
                value = GetValueFromCdVector(isBase, cdeVector, levelOffset, index, iqPart);
            }
            return value;
        }

        private int GetLevelOffset(bool isBase, int level)
        {
            int minCodeLevel = RhoCommon.MinSpreadingCodeLevel(isBase, RhoCommon.IsHsdpaEnabled(DataDictionary));
            int levelOffset = 0;
            int plusValue;
            if (level != minCodeLevel)
            {
                for (int i = minCodeLevel; i < level; i++)
                {
                    plusValue = (int)Math.Pow(2, i);
                    levelOffset = levelOffset + (int)plusValue;
                }
            }
            return levelOffset;
        }

        private double GetValueFromCdVector(bool isBase, ArraySegmentEx<float> CdVector, int levelOffset, int index, int iqPart)
        {
            double value;

            if (isBase)
            {
                value = CdVector[levelOffset + index];
            }
            else
            {
                value = CdVector[(levelOffset * 2) + (index * 2) + iqPart];
            }
            
            if (value >= 1.0e-120)
            {
                value = 10 * Math.Log10(value);
            }
            else
            {
                value = -120;
            }
            return value;
        }

        private double CalcMeanInActiveSlots(bool[] flag, double[] src, int numOfActiveSlots)
        {
            if (numOfActiveSlots > 0)
            {
                int countTemp = 0;
                double sumSlotPow = 0;
                for (int i = 0; i < src.Length; i++)
                {
                    if (flag[i])
                    {
                        sumSlotPow += src[i];
                        countTemp++;
                    }
                }
                if (countTemp != 0)
                {
                    return sumSlotPow / countTemp;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// After the base preset, the electrical attenuation state is made enabled again.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            IBooleanParameter electicalAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electicalAttenState.Enabled = true;
        }

		private bool IsReCalcRequiredByMac()
		{
			if (m_measOffsetLastLook != DDUtil.ExtractIntVal(DataDictionary, "Meas Offset"))
			{
				return true;
			}
			return false;
		}

		private void TakeSnapshotValueForReCalc()
		{
			// Snapshot taken at each OnSetup.
			m_measOffsetLastLook = DDUtil.ExtractIntVal(DataDictionary, "Meas Offset");
		}

		private void SetupRecalcParametersForMac()
		{
			m_MacMeas.DemodAnalysisPCGOffset = DDUtil.ExtractIntVal(DataDictionary, "Meas Offset");
		}

		/// <summary>
		/// After swap-in, the microwave path settings are revalidated against the "Microwave Path
		/// Implemented" table.
		/// </summary>
		protected override void SwappedIn()
		{
			base.SwappedIn();
            Hashtable validSettings = DataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(this.DataDictionary, validSettings);
		}

        /// <summary>
        /// Explicit implementation that exposes the base ScpiExtender through IEvmMeasurement.
        /// </summary>
        Keysight.SA.AppCommon.ScpiExtender IEvmMeasurement.ScpiExtender
        {
            get { return base.ScpiExtender; }
        }

		#region private member fields
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IFrequencyParameter m_ifBw;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_OptAttenMinClip;
        private IBooleanParameter m_EnforceAutoAtten;
        private IRelativeAmplitudeParameter m_PeakToMeanRatio;
        private IEnumParameter m_dataSource;
        private IIntParameter m_MeasInterval;
        private IFrequencyParameter m_PreselAdjust;
        private IDoubleParameter m_sampleRate;
        private readonly TestModelWcdma m_TestModelWcdma;
        private IEnumParameter m_symbolBoundaryBs;
        private IEnumParameter m_symbolBoundaryMs;

        private IListParameterArray m_MeasReadFetchResults;
        private SAListParameterArray<double> m_traceArray;
        private SAListParameter<double> m_EvmVector;
        private SAListParameter<double> m_MagErrorVector;
        private SAListParameter<double> m_PhaseErrorVector;
        private SAListParameter<double> m_IqTraceVector;
        private SAListParameter<double> m_PassFailList;
        private SAListParameter<double> m_OvsfResultsVector;
        private SAListParameter<double> m_SingleSlotCdpVector;
        private SAListParameter<double> m_SingleSlotSymbolWidth;
        private SAListParameter<double> m_SingleSlotActiveStates;
        private SAListParameter<double> m_RmsEvmVectorPerSlot;
        private SAListParameter<double> m_PeakCdeVectorPerSlot;
        private SAListParameter<double> m_FreqErrorVectorPerSlot;
        private SAListParameter<double> m_SlotCpichPowerVector;
        private SAListParameter<double> m_SlotAverageTotalPowerVector;
        private SAListParameter<double> m_ScalarResults14;
        private SAListParameter<double> m_ScalarResults15;

        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_ViewSwitchNum;
        private IDoubleParameter m_yScaleDivMag;
        private IDoubleParameter m_yScaleDivPhase;
        private IDoubleParameter m_yScaleDivEvm;
        private IDoubleParameter m_yScaleRefMag;
        private IDoubleParameter m_yScaleRefPhase;
        private IDoubleParameter m_yScaleRefEvm;
        private IEnumParameter m_yScaleRefPosMag;
        private IEnumParameter m_yScaleRefPosPhase;
        private IEnumParameter m_yScaleRefPosEvm;
        private IBooleanParameter m_yScaleAutoMag;
        private IBooleanParameter m_yScaleAutoPhase;
        private IBooleanParameter m_yScaleAutoEvm;
        private IDoubleParameter m_xScaleDivMag;
        private IDoubleParameter m_xScaleDivPhase;
        private IDoubleParameter m_xScaleDivEvm;
        private IDoubleParameter m_xScaleRefMag;
        private IDoubleParameter m_xScaleRefPhase;
        private IDoubleParameter m_xScaleRefEvm;
        private IEnumParameter m_xScaleRefPosMag;
        private IEnumParameter m_xScaleRefPosPhase;
        private IEnumParameter m_xScaleRefPosEvm;
        private IBooleanParameter m_xScaleAutoMag;
        private IBooleanParameter m_xScaleAutoPhase;
        private IBooleanParameter m_xScaleAutoEvm;
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IqChips;
        private IBooleanParameter m_Interpolation;
        private IBooleanParameter m_FortyfiveDegRot;
        private IBooleanParameter m_FullVector;
        private IEnumParameter m_VecConstln;
        private IRelativeAmplitudeParameter m_yScaleRefCdeCde;
        private IDoubleParameter m_yScaleRefCdeEvm;
        private IFrequencyParameter m_yScaleRefCdeFreq;
        private IRelativeAmplitudeParameter m_yScaleDivCdeCde;
        private IDoubleParameter m_yScaleDivCdeEvm;
        private IFrequencyParameter m_yScaleDivCdeFreq;
        private IEnumParameter m_yScaleRefPosCdeCde;
        private IEnumParameter m_yScaleRefPosCdeEvm;
        private IEnumParameter m_yScaleRefPosCdeFreq;
        private IBooleanParameter m_yScaleAutoCdeCde;
        private IBooleanParameter m_yScaleAutoCdeEvm;
        private IBooleanParameter m_yScaleAutoCdeFreq;
        private IIntParameter m_StartCodeNumber;
        private IIntParameter m_StopCodeNumber;
        private IBooleanParameter m_Expand;
        private IEnumParameter m_TimeOffsetUnit;

        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerType;
        private IEnumParameterArray m_markerTrace;
        private IIntParameterArray m_markerRefArray;
        private IDoubleParameterArray m_markerYArray;
        private IDoubleParameterArray m_markerXArray;
        private IBooleanParameterArray m_markerStateArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IBooleanParameter m_markerCoupling;
        private IDoubleParameterArray m_markerInChip;
        private IDoubleParameterArray m_markerAbsXArray;
        private IBooleanParameterArray m_isMarkerFctnOnArray;
        private IBooleanParameter m_isAnyMarkerOn;
        private IDoubleParameter m_fakeCenterFreq;
        private IDoubleParameter m_fakeSpan;
        private IIntParameterArray m_fakeMarkerTraceArray;

        private IMacSyncEngine m_CommonIqAcq;

        #region RF Setting Param

        private IBooleanParameter m_isAutoRangingEnabled;

        /// <summary>
        /// Radio device value captured at construction and at each OnSetup for comparison in
        /// IsModeConsistent.
        /// </summary>
        private RadioDevice m_RadioDevicePrevious;

        #endregion
        #endregion

        int m_measOffsetLastLook = 0;

        #region impulse
        const int numOfSingleSideImpulseData = 48;
        const int numOfImpulseData = numOfSingleSideImpulseData * 2 + 1;
        private static readonly double[] ret = new double[numOfImpulseData];

        #endregion

        /// <summary>
        /// Adds the two parameters this measurement defines itself: IF bandwidth, bounded by the
        /// platform's maximum, and the 16-slot result trace array.
        /// </summary>
        private class LocalStateFactory : StateFactoryBase
        {
            private Hashtable _platform;

            public LocalStateFactory(Hashtable platformDatabase)
                : base("LocalStateFactory")
            {
                _platform = platformDatabase;
                SkipDataCollect = true;
            }

			protected override void InitializeFactory()
			{
				base.InitializeFactory();

				// IF bandwidth defaults to 6 MHz, with a range from 0 to the maximum reported for
				// the platform.
				base.Add(new FrequencyParameter
					{
						Key = NameStrings.IfBw,
						FormatString = "{0:A5} Hz",
						MaxValue = InfoBwUtils.GetMaxInfoBW(_platform, true, false),
						MinValue = 0,
						DefaultValue = 6e6,
						Value = 6E6,
					});

				// Sixteen trace slots, not saved or recalled. SetupTraceArray fills slots 2 to 5
				// and 8 to 11.
				base.Add(new SAListParameterArray<double>
					{
						Key = NameStrings.TraceArray,
						Size = 16,
						SaveRecallType = SaveRecallTypes.None
					});
			}
        }

    }
}
