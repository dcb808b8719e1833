/*
 * Extends the shared spectrum emission mask measurement for multiple carriers. The constructor
 * fixes 12 offsets, and the class adds a carrier-information view. It widens the SCPI result set
 * to 17 indices, taking carrier totals and per-carrier powers from the analysis results in
 * m_MacMeas. It sets up the setup assistant whose operations copy parameters into the analysis
 * variables, ending with an operation that builds frequency regions to suppress around the
 * operating band and any interference. Reads of indices 13 to 17 run under SyncRoot, and the
 * result serializer adds indices 13 and 16 to the stored results.
 */
using Xsa.Measurement.Core;
using Keysight.Ccl.Api;
namespace BriroDor.Measurements.Sem
{
    #region Using directives

    using System;
    using System.Collections.Generic;

    using BriroDor.Application;
    using BriroDor.Common;
    using BriroDor.Data;
    using BriroDor.Dsp;
    using static BriroDor.MAC.Sem;
    using BriroDor.Measurements.Interfaces.MultiCarrier;
    using BriroDor.Measurements.Msr;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using BriroDor.UI;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using BriroDor.Utils;
    #endregion Using directives

    /// <summary>
    /// The McSem class defines methods to configure, initialize, select, measure, and
    /// fetch or get results for the SA SEM measurement.
    /// </summary>
    public abstract class McSem : SemMeasurement
    {
        /// <summary>
        /// Maximum number of offset parameters.
        /// </summary>
        private const int MSR_NUM_OF_OFFSET = 12;
        /// <summary>
        /// Marks a result that has no value, such as a carrier absent from the result table or a
        /// total power that does not apply to the chosen reference.
        /// </summary>
        protected const double NotaNumber = Double.NaN;
        #region Constructor, Destructor, Finalizer
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The parent application that contains this measurement</param>
        /// <param name="measConfig">The measurement configuration information</param>
        /// <param name="measMode">The measurement mode</param>
        public McSem(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode, MSR_NUM_OF_OFFSET)
        {
          // View numbers run 1 to 4; the fourth is the carrier information view added in
          // AddViewNameToTable, and the two view handlers map between these numbers and the view
          // enum.
          m_ViewNumSelection.MaxValue = 4;  
        }
        #endregion Constructor, Destructor, Finalizer

        #region virtual methods

        /// <summary>
        /// Raises the trace count to 17 so the added indices 13 to 17 handled in
        /// UpdateMeasReadFetchData can be read.
        /// </summary>
        protected override int NUM_OF_SCPI_TRACES
        {
            get { return 17; }
        }

        /// <summary>
        /// Posts a warning only when a named operating band is chosen and the measured span lies
        /// entirely at or beyond 10 MHz outside it. The span is center ± max offset span/2. For
        /// example, center 2.0 GHz with 40 MHz span gives 1.98 to 2.02 GHz; against a 2.11 to 2.17
        /// GHz band, 2.02 GHz ≤ 2.10 GHz, so the warning fires.
        /// </summary>
        protected void CheckOperatingBand()
        {
            IEnumParameter mcsemOperatingBand = DataDictionary.SafeGet<IEnumParameter>("OperatingBand");
            if ((OperatingBand)mcsemOperatingBand.Value != OperatingBand.Custom)
            {
                var obStartFreq = DataDictionary.SafeGet<IFrequencyParameter>("OBStartFreq");
                var obStopFreq = DataDictionary.SafeGet<IFrequencyParameter>("OBStopFreq");
                double measureStartFreq = (double)CenterFrequencyDataObject.Value - (double)m_OffsetMaxSpan.Value / 2;
                double measureStopFreq = (double)CenterFrequencyDataObject.Value + (double)m_OffsetMaxSpan.Value / 2;
                // The 10 MHz margin matches the edges that McSemSuppressRegionAssignOperation uses
                // for its suppress regions. A span that only reaches into that margin still gives
                // no warning.
                if ((measureStartFreq >= (double)obStopFreq.Value + 10e6) || (measureStopFreq <= (double)obStartFreq.Value - 10e6))
                {
                    // With no message service, the check ends without a warning.
                    if (m_messageService != null)
                    {
                        m_messageService.PostWarningMsg(ScpiStatusNumber.MEAS_MSR_FREQ_DOES_NOT_CONTAIN_OPERATING_BAND, ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND), ResourceCatalog.files.Common.CommonResources.FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND);
                    }

                }
            }
        }

        /// <summary>
        /// The base factories are created first, so the inherited channel power reference auto
        /// parameter exists before it is changed here.
        /// </summary>
        protected override void CreateStateFactories(StateFactoryManager stateFactoryManager)
        {
            base.CreateStateFactories(stateFactoryManager);

            stateFactoryManager.Add(new McSemStateFactory(), true);

            // MC SEM doesn't have Channel Power Reference option
            // Remove the inherited Chan Pwr Ref Auto parameters from the SCPI table.
            ScpiTable.Remove(m_ChanPwrRefAuto);
            //setting the channel power reference to auto off as mc sem doesn have the auto option
            m_ChanPwrRefAuto.DefaultValue = false;
            // Value, default and enable state are all set to false, so the parameter stays in
            // manual mode after a preset and cannot be switched back from the UI.
            m_ChanPwrRefAuto.Value = false;
            m_ChanPwrRefAuto.Enabled = false;
            m_ChanPwrRefAuto.DefaultEnableState = false;
        }

        /// <summary>
        /// Keeps the base view names and adds a name for the carrier information view, which has
        /// view number 4.
        /// </summary>
        protected override void AddViewNameToTable(Dictionary<Enum, String> viewNameTable)
        {
            base.AddViewNameToTable(viewNameTable);
            viewNameTable.Add(ViewSelectionEnum.CarrierInformation, "Carrier Info");
        }

        /// <summary>
        /// The factory holds the shared trigger parameters for this measurement in the data
        /// dictionary. The events object is kept in _triggerParamEvents and handles changes to
        /// those parameters through the events manager.
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // Create an instance of the shared class that defines shared state factory trigger parameters:
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.TriggerConnector, false, true, false), true);

            // Create an instance of the shared class that handles shared trigger parameter events:
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Registers the shared trigger dependencies with the dependency resolver for this
        /// measurement's data dictionary.
        /// </summary>
        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);
        }
        #endregion virtual methods

        #region public methods

        /// <summary>
        /// Returns 1 only for an upper offset when the reference is the maximum-power carrier,
        /// either overall or within a sub-block. All other cases return 0, so the reference carrier
        /// defaults to index 0.
        /// </summary>
        protected int GetRefCarrierIndexForInnerOffset(PowerRefTypeStateFactory.PowerRefType powerRef, bool isUpperOffset)
        {
            int refCarrierIndex = 0;

            if (isUpperOffset)
            {
                if ((powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier) ||
                    (powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock))
                {
                    refCarrierIndex = 1;
                }
            }

            return refCarrierIndex;
        }

        /// <summary>
        /// Computes each offset's integration bandwidth as its resolution bandwidth times its
        /// integer measurement bandwidth multiplier. For example, 30 kHz × 10 gives 300 kHz. BTS
        /// and MS devices use separate arrays. For inner multi-carrier setups, the RBW and
        /// multiplier come from the inner-offset arrays in the data dictionary, but the result
        /// still goes to the regular integration bandwidth array.
        /// </summary>
        protected override void CalcOffsetIntegBW()
        {
            IFrequencyParameterArray resolutionBWArray;
            IIntParameterArray measIntegBW;
            IFrequencyParameterArray integrationBW;

            if (m_Device.Value == RadioDevice.BTS)
            {
                if (SemUtilities.IsInnerMc(DataDictionary))
                {
                    resolutionBWArray = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS");
                    measIntegBW = DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS");
                }
                else
                {
                    resolutionBWArray = m_OffsetResolutionBWArrayBTS;
                    measIntegBW = m_OffsetMeasBWArrayBTS;
                }
                integrationBW = m_OffsetIntegBWBTS;
            }
            else
            {
                if (SemUtilities.IsInnerMc(DataDictionary))
                {
                    resolutionBWArray = DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS");
                    measIntegBW = DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS");
                }
                else
                {
                    resolutionBWArray = m_OffsetResolutionBWArrayMS;
                    measIntegBW = m_OffsetMeasBWArrayMS;
                }
                integrationBW = m_OffsetIntegBWMS;
            }

            // All three arrays must hold at least NUM_OF_OFFSETS entries.
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                integrationBW[i].Value = resolutionBWArray[i].Value * measIntegBW[i].Value;
            }
        }

        /// <summary>
        /// Builds the list of parameter-copying operations in a fixed order. RF input power ranging
        /// is added only when the hardware supports it. The suppress region operation is added
        /// last, after McSemAssignOperation has set the center frequency.
        /// </summary>
        protected override void ConfigureSetupAssistant()
        {
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));
            m_setupAssistant.AddOperation(new GateParameterAssignOperation());
            m_setupAssistant.AddOperation(new McSemAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
            m_setupAssistant.AddOperation(new McSemSuppressRegionAssignOperation());
        }

        protected override void ConstructMeasResult()
        {
            // The serializer gets the measurement's SyncRoot and a reference back to this object,
            // so AddResults can call ScpiIndex13Results and ScpiIndex16Results.
            m_xsb = new McSemResultSerializer(this.SyncRoot, MeasResultKeys, (DataDictionary)this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "SEM", this);
            DataSerializers.Add(DataContainerType.MeasResult, m_xsb);
        }


        /// <summary>
        /// Maps each view enum to its number 1 to 4; any other view leaves the number unchanged.
        /// Together with m_ViewNumSelection_ValueChanged, this keeps the two view parameters in
        /// step.
        /// </summary>
        protected override void m_ViewSelection_ValueChanged(object sender, EventArgs e)
        {
            ViewSelectionEnum selection = (ViewSelectionEnum)m_ViewSelection.Value;
            switch (selection)
            {
                case ViewSelectionEnum.AbsPwrFreq:
                    m_ViewNumSelection.Value = 1;
                    break;
                case ViewSelectionEnum.RelPwrFreq:
                    m_ViewNumSelection.Value = 2;
                    break;
                case ViewSelectionEnum.IntegPwr:
                    m_ViewNumSelection.Value = 3;
                    break;
                case ViewSelectionEnum.CarrierInformation:
                    m_ViewNumSelection.Value = 4;
                    break;
            }
        }


        /// <summary>
        /// Reverse of m_ViewSelection_ValueChanged: numbers outside 1 to 4 leave the view enum
        /// unchanged.
        /// </summary>
        protected override void m_ViewNumSelection_ValueChanged(object sender, EventArgs e)
        {
            switch (m_ViewNumSelection.Value)
            {
                case 1:
                    m_ViewSelection.Value = ViewSelectionEnum.AbsPwrFreq;
                    break;
                case 2:
                    m_ViewSelection.Value = ViewSelectionEnum.RelPwrFreq;
                    break;
                case 3:
                    m_ViewSelection.Value = ViewSelectionEnum.IntegPwr;
                    break;
                case 4:
                    m_ViewSelection.Value = ViewSelectionEnum.CarrierInformation;
                    break;
            }
        }

        /// <summary>
        /// Indices up to 12 go to the base measurement. Indices 13 to 16 return the arrays built
        /// below. Index 17 returns result trace 3, or a single 0.0 when that trace has no data. Any
        /// other index returns null.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            if (index <= 12)
            {
                return base.UpdateMeasReadFetchData(index);
            }

            // Holds SyncRoot so the result arrays and carrier table are not read while the
            // measurement updates them.
            lock (SyncRoot)
            {
                switch (index)
                {
                    case 13:
                        return new ListValue(ScpiIndex13Results());
                    case 14:
                        return new ListValue(ScpiIndex14Results());
                    case 15:
                        return new ListValue(ScpiIndex15Results());
                    case 16:
                        return new ListValue(ScpiIndex16Results());
                    case 17:
                        if (m_ResultTraceArray[3].Value == null)
                        {
                            return new ListValue(0.0);
                        }

                        return m_ResultTraceArray[3].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts from the base index 1 array and overwrites some entries. Entry 0 becomes the
        /// carrier total power for carrier-based or RF bandwidth references; otherwise it keeps the
        /// base value. Entries 1 and 2 take the first two offset values of whichever kind the
        /// reference type selects. Entry 5 takes the second minimum-margin frequency. NaN values
        /// are then converted to the 999 marker.
        /// </summary>
        public override double[] ScpiIndex1Results()
        {
            var results = base.ScpiIndex1Results();
            PowerRefTypeStateFactory.PowerRefType powerRef = (PowerRefTypeStateFactory.PowerRefType)_dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            switch (powerRef)
            {
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    results[0] = DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPower").Value;
                    break;
            }
            // A reference type not listed here leaves entries 1 and 2 as the base computed them.
            switch ((RefType)m_MeasType.Value)
            {
                case RefType.CarrierPower:
                    results[1] = m_OffsetIntegLevel[0].Value;
                    results[2] = m_OffsetIntegLevel[1].Value;
                    break;
                case RefType.CarrierPSD:
                    results[1] = m_OffsetPSD[0].Value;
                    results[2] = m_OffsetPSD[1].Value;
                    break;
                case RefType.MinimumMarginRef:
                    results[1] = m_OffsetMinMarginLevel[0].Value;
                    results[2] = m_OffsetMinMarginLevel[1].Value;
                    break;
            }
            results[5] = m_OffsetMinMarginFrequency[1].Value;
            return ConvertNaNto999(results);
        }

        /// <summary>
        /// Returns NUM_OF_OFFSETS × 2 + 2 values (26 for 12 offsets), so the chosen offset array
        /// must hold at least that many entries. Unknown reference types fall through to integrated
        /// power.
        /// </summary>
        public override double[] ScpiIndex5Results()
        {
            int nCount = NUM_OF_OFFSETS * 2 + 2;   // Total No. of calculated results
            double[] results = new double[nCount];
            RefType mcsemRefType = (RefType)m_MeasType.Value;

            switch (mcsemRefType)
            {
                case RefType.CarrierPower:
                default:
                    for (int i = 0; i < (int)nCount; i++)
                    {
                        results[i] = m_OffsetIntegLevel[i].Value;
                    }
                    break;

                case RefType.CarrierPSD:
                    for (int i = 0; i < (int)nCount; i++)
                    {
                        results[i] = m_OffsetPSD[i].Value;
                    }
                    break;

                case RefType.MinimumMarginRef:
                    for (int i = 0; i < (int)nCount; i++)
                    {
                        results[i] = m_OffsetMinMarginLevel[i].Value;
                    }
                    break;
            }
            return ConvertNaNto999(results);
        }
        /// <summary>
        /// A single minimum-margin value, given only for the minimum-margin reference and otherwise
        /// -999.0. For the max-power-carrier references, it is the larger of the first two margins.
        /// For example, -12.5 and -8.0 give -8.0. Note that Math.Max returns NaN if either margin
        /// is NaN.
        /// </summary>
        public override double ScpiIndex12Results()
        {
            double minMarginLevelEx;

            if ((RefType)m_MeasType.Value == RefType.MinimumMarginRef)
            {
                PowerRefTypeStateFactory.PowerRefType powerRef = (PowerRefTypeStateFactory.PowerRefType)_dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
                if ((powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier) ||
                    (powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock))
                {
                    double offsetMinMarginLevelA = m_OffsetMinMarginLevel[0].Value;
                    double offsetMinMarginLevelB = m_OffsetMinMarginLevel[1].Value;
                    minMarginLevelEx = Math.Max(offsetMinMarginLevelA, offsetMinMarginLevelB);
                }
                else
                {
                    minMarginLevelEx = m_OffsetMinMarginLevel[0].Value;
                }
            }
            else
            {
                minMarginLevelEx = -999.0;
            }

            return ConvertNaNto999(minMarginLevelEx);
        }

        /// <summary>
        /// Five values: carrier total power (NaN for references that do not use a carrier total),
        /// the first two offset values chosen by reference type, and the first two minimum-margin
        /// frequencies. Unlike ScpiIndex1Results, this array is returned through Convert999toNaN.
        /// </summary>
        internal virtual double[] ScpiIndex13Results()
        {
            double[] results = new double[5];

            PowerRefTypeStateFactory.PowerRefType powerRef = (PowerRefTypeStateFactory.PowerRefType)_dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            switch (powerRef)
            {
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    results[0] = DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPower").Value;
                    break;
                default:
                    results[0] = NotaNumber;
                    break;
            }
            switch ((RefType)m_MeasType.Value)
            {
                case RefType.CarrierPower:
                default:
                    results[1] = m_OffsetIntegLevel[0].Value;
                    results[2] = m_OffsetIntegLevel[1].Value;
                    break;
                case RefType.CarrierPSD:
                    results[1] = m_OffsetPSD[0].Value;
                    results[2] = m_OffsetPSD[1].Value;
                    break;
                case RefType.MinimumMarginRef:
                    results[1] = m_OffsetMinMarginLevel[0].Value;
                    results[2] = m_OffsetMinMarginLevel[1].Value;
                    break;
            }
            results[3] = m_OffsetMinMarginFrequency[0].Value;
            results[4] = m_OffsetMinMarginFrequency[1].Value;
            return Convert999toNaN(results);
        }

        /// <summary>
        /// One power per component carrier, indexed from 0. A carrier missing from the result table
        /// gives NaN. For example, with 3 carriers and table keys 0 and 2, the result is [p0, NaN,
        /// p2]. A count of 0 gives an empty array.
        /// </summary>
        public double[] ScpiIndex16Results()
        {
            var numCarriers = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;
            double[] perCarrierPower = new double[numCarriers];
            for (int result = 0; result < numCarriers; ++result)
            {
                if (m_MacMeas.ResultCarrierTable.ContainsKey(result))
                {
                    perCarrierPower[result] = m_MacMeas.ResultCarrierTable[result].Power;
                }
                else
                {
                    perCarrierPower[result] = NotaNumber;
                }
            }
            return Convert999toNaN(perCarrierPower);
        }

        /// <summary>
        /// One step of a running maximum over carriers. The compared field depends on the
        /// reference: power, PSD, or peak power for the minimum-margin reference. The comparison is
        /// strict, so on a tie the earlier index is kept. The caller sets the starting maxPower and
        /// index.
        /// </summary>
        protected void UpdateMaxPower(RefType refType, ResultCarrier newResult, int resultIndex, ref double maxPower, ref int maxPowerIndex)
        {
            switch (refType)
            {
                case RefType.CarrierPower:
                default:
                    if (maxPower < newResult.Power)
                    {
                        maxPower = newResult.Power;
                        maxPowerIndex = resultIndex;
                    }
                    break;
                case RefType.CarrierPSD:
                    if (maxPower < newResult.Psd)
                    {
                        maxPower = newResult.Psd;
                        maxPowerIndex = resultIndex;
                    }
                    break;
                case RefType.MinimumMarginRef:
                    if (maxPower < newResult.PeakPower)
                    {
                        maxPower = newResult.PeakPower;
                        maxPowerIndex = resultIndex;
                    }
                    break;
            }
        }
        #endregion public methods
    }

    #region Helper classes
    /// <summary>
    /// Replaces the inherited center frequency assignment with the RF bandwidth center from the
    /// common parameters adapter, so the analysis centers on the whole carrier bandwidth.
    /// </summary>
    class McSemAssignOperation : SemAssignOperation
    {
        protected override void AssignCenterFrequency(SetupAssistant setupAssistant)
        {
            ICommonParametersAdapter paramsAdapter = (ICommonParametersAdapter)setupAssistant.DataDictionary.SafeGet("CommonParametersAdapterRef");
            var sgCenterFreqParam = paramsAdapter.RFBWCenterFrequencyParameter(setupAssistant.DataDictionary);
            setupAssistant.MacVariables["CenterFrequency"].Value = sgCenterFreqParam.Value;
        }
    }

    /// <summary>
    /// Adds indices 13 and 16 to the base stored results.
    /// </summary>
    class McSemResultSerializer : SemMeasResultSerializer
    {
        public McSemResultSerializer(Object measSyncObject, String[] keys, DataDictionary dic, String appName, string measName, SemMeasurement theMeas) :
            base(measSyncObject, keys, dic, appName, measName, theMeas)
        {
        }

        protected override void AddResults()
        {
            base.AddResults();
            // When the measurement is not an McSem, only the base results are added.
            var mcSemMeas = m_semMeasurement as McSem;
            if (mcSemMeas != null)
            {
                AddMeasResult(13, mcSemMeas.ScpiIndex13Results());
                AddMeasResult(16, mcSemMeas.ScpiIndex16Results());
            }
        }
    }
    /// <summary>
    /// Computes the frequency regions the analysis should ignore and passes them to the MAC
    /// variables as a list of [start, stop] pairs along with an on/off state.
    /// </summary>
    public class McSemSuppressRegionAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Set at the start of Execute and read by AssignSuppressRegions. It must be assigned
        /// before AssignSuppressRegions runs.
        /// </summary>
        protected ICommonParametersAdapter _paramsAdapter;
        public override void Execute(SetupAssistant setupAssistant)
        {
            // The adapter is fetched before base.Execute, and the regions are assigned after it.
            _paramsAdapter = (ICommonParametersAdapter)setupAssistant.DataDictionary.SafeGet("CommonParametersAdapterRef");
            base.Execute(setupAssistant);
            AssignSuppressRegions(setupAssistant);

        }
        private bool SuppressOperatingBandState { get; set; }
        /// <summary>
        /// For a named operating band, everything outside the band widened by 10 MHz on each side
        /// is suppressed. For example, a 2.11 to 2.17 GHz band suppresses below 2.10 GHz and above
        /// 2.18 GHz. An interference span, if present, is added as another region.
        /// </summary>
        private void AssignSuppressRegions(SetupAssistant setupAssistant)
        {
            List<double[]> suppressRegions = new List<double[]>();
            IEnumParameter mcsemOperatingBand = setupAssistant.DataDictionary.SafeGet<IEnumParameter>("OperatingBand");
            if ((OperatingBand)mcsemOperatingBand.Value == OperatingBand.Custom)
            {
                SuppressOperatingBandState = false;
            }
            else
            {
                SuppressOperatingBandState = true;
            }

            if (SuppressOperatingBandState)
            {
                var obStartFreq = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("OBStartFreq");
                suppressRegions.Add(new double[] { double.NegativeInfinity, (double)obStartFreq.Value - 10e6 });
                var obStopFreq = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("OBStopFreq");
                suppressRegions.Add(new double[] { (double)obStopFreq.Value + 10e6, double.PositiveInfinity });
            }
            if (_paramsAdapter.InterferencePresent)
            {
                suppressRegions.Add(new double[] { _paramsAdapter.InterferenceStartFrequency, _paramsAdapter.InterferenceStopFrequency });
            }
            // The state is on only if at least one region was added; with a custom band and no
            // interference the list is empty and the state is off.
            setupAssistant.MacVariables["SuppressRegionsState"].Value = suppressRegions.Count > 0 ? true : false;
            setupAssistant.MacVariables["SuppressRegions"].Value = suppressRegions;
        }
    }
    #endregion Helper classes
}
