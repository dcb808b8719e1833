/*
 * Builds the MSR variant of the SEM measurement on top of SemMeasurement. At setup, the Create and
 * Add overrides register state factories, trigger settings and many named dependency entries;
 * those entries find each other only through matching name strings, so the names must agree across
 * methods. Before an acquisition, SetMacChannelParameters and SetEachMacOffsetParameters turn
 * carrier, subblock and offset settings in the DataDictionary into the RefCarrier and
 * OffsetParameter lists held by m_MacMeas. After results arrive, UpdateMetrics turns the m_MacMeas
 * result arrays into displayed levels, ratios and carrier powers, and the ScpiIndex methods pack
 * those values for SCPI reads.
 */
using BriroDor.Measurements.VSA;
namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using global::Common.DR;

    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.GPSA.Rules;
    using static BriroDor.MAC.Sem;
    using BriroDor.Measurements.Msr;
    using BriroDor.Msr;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using BriroDor.Utils;
    using BriroDor.Vsa;
    using Agilent.SAPhysics;

    using Keysight.SA.Data;

    using Xsa.Measurement.Core;

    using RadioDevice = BriroDor.Types.RadioDevice;

    /// <summary>
    /// MSR SEM measurement class.
    /// </summary>
    public class MsrSem : SemMeasurement
    {
        /// <summary>
        /// Offset count handed to the base constructor. Elsewhere this class sizes its loops and
        /// result arrays with the inherited NUM_OF_OFFSETS, not with this constant, so changing it
        /// only affects what the base does with it.
        /// </summary>
        private const int MSR_NUM_OF_OFFSET = 12;
        /// <summary>
        /// Marks a carrier parameter that is not a result reference. GetRefResultIndex returns it
        /// for carriers that are not measured, or not the chosen carrier. CreateCarrierParameter
        /// also uses it as the default power-reference carrier index, and no real carrier index
        /// equals -1.
        /// </summary>
        private const int UnusedResultReferenceIndex = -1;
        /// <summary>
        /// Separate marker for the manual, measure-all reference. SetManualRefCarrier stamps it on
        /// every carrier parameter of that reference, so those entries stay distinct from the -1
        /// entries made by the other reference modes.
        /// </summary>
        private const int UnusedManualResultReferenceIndex = -2;
        /// <summary>
        /// NaN stands for "no value" throughout. It fills reference levels that have no measured
        /// source, offsets that are off, and carriers with no result; the SCPI paths then convert
        /// it through ConvertNaNto999 or Convert999toNaN.
        /// </summary>
        private const double NotaNumber = double.NaN;

        /// <summary>
        /// The count of 17 matches UpdateMeasReadFetchData. Indices up to 12 go to the base, and
        /// indices 13 to 17 are answered by this class.
        /// </summary>
        protected override int NUM_OF_SCPI_TRACES => 17;

        /// <summary>
        /// Only the offset count is passed on here. The per-measurement setup lives in the
        /// overridden Create and Add methods further down.
        /// </summary>
        public MsrSem(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
                   : base(parent, measConfig, measMode, MSR_NUM_OF_OFFSET)
        {
        }

        /// <summary>
        /// Checks if the center frequency is outside the operating band and issue a message event if it is.
        /// </summary>
        /// <remarks>
        /// This check can only be performed during an actual acquisition since that is when the
        /// center frequency is changed to actuall acquire data.  Issuing an issue on parameter
        /// change or recall becomes problematic.  A recall can result in an issue being posted
        /// several times if there are several issues being posted...
        /// </remarks>
        private void CheckOperatingBand()
        {
            // A User band has no fixed band edges to compare against, so it is not checked at all.
            // Every other band reads the edges from OBStartFreq and OBStopFreq.
            IEnumParameter band = DataDictionary.SafeGet<IEnumParameter>("OperatingBand");
            if ((Msr.OperatingBand)band.Value != Msr.OperatingBand.User)
            {
                IFrequencyParameter start = DataDictionary.SafeGet<IFrequencyParameter>("OBStartFreq");
                IFrequencyParameter stop = DataDictionary.SafeGet<IFrequencyParameter>("OBStopFreq");
                // The acquired range is taken as the center frequency plus or minus half of
                // m_OffsetMaxSpan. Example: center 2.00e9 and max span 1.0e8 give a range from
                // 1.95e9 to 2.05e9.
                double startFreq = CenterFrequencyDataObject.Value - m_OffsetMaxSpan.Value / 2.0;
                double stopFreq = CenterFrequencyDataObject.Value + m_OffsetMaxSpan.Value / 2.0;
                // It warns only when the whole range lies beyond a band edge by at least 1e7. For
                // band 1.80e9 to 1.90e9 and range 1.95e9 to 2.05e9, the test 1.95e9 >= 1.91e9
                // holds, so it warns. A range that only overlaps an edge, or misses it by less
                // than 1e7, posts nothing.
                if (startFreq >= stop.Value + 1e7 || stopFreq <= start.Value - 1e7)
                {
                    // Report that the center frequency will extend outside the operating band
                    if (m_messageService != null)
                    {
                        // With no message service attached the check has no visible effect.
                        // UpdateMetrics calls this method at its end, so the warning can come
                        // again on every acquisition while the condition holds.
                        m_messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.CurrentFrequencyWillCauseOperatingBandViolation,
                            ApplicationResourceHelper.GetResourceManager(CommonResources.CurrentFrequencyWillCauseOperatingBandViolation),
                            CommonResources.CurrentFrequencyWillCauseOperatingBandViolation);
                    }
                }
            }
        }

        /// <summary>
        /// Creates state factories for the measurement.
        /// </summary>
        /// <param name="stateFactoryManager">State factory manager for this measurement.</param>
        protected override void CreateStateFactories(StateFactoryManager stateFactoryManager)
        {
            // The base factories are added first, and the MSR-specific factories are added after
            // them. The later steps in this method, such as removing m_ChanPwrRefAuto from
            // ScpiTable and aliasing "Center Frequency", work on parameters that must already be
            // in place by then.
            base.CreateStateFactories(stateFactoryManager);

            // SEM specific state factory
            stateFactoryManager.Add(new MsrSemStateFactory(), true);

            // Special state factories for SEM
            // Power Reference special state factory for reference type control
            // Limit the power reference types as per command
            stateFactoryManager.Add(
                    new PowerRefTypeStateFactory(DataDictionary, ScpiName, 100),
                    true);

            // The shared carrier parameters factory is given this measurement itself rather than
            // only the DataDictionary.
            stateFactoryManager.Add(new MsrSharedCarrierParamsStateFactory(this), true);

            // Disable auto power ref since it is implemented in the PowerRefTypeStateFactory
            ScpiTable.Remove(m_ChanPwrRefAuto);
            // The default, current value, enable state and default enable state are all forced to
            // false. The removed auto power reference therefore stays off even after a preset
            // restores defaults; PowerRefTypeStateFactory carries that role instead.
            m_ChanPwrRefAuto.DefaultValue = false;
            m_ChanPwrRefAuto.Value = false;
            m_ChanPwrRefAuto.Enabled = false;
            m_ChanPwrRefAuto.DefaultEnableState = false;

            ////
            //// Add a parameter to make checking the operating band easier
            ////
            DataDictionary.Add("MsrRFBWCenterFrequency", DataDictionary["Center Frequency"]);

            ////
            //// Do not save or recall Center Frequency
            ////
            DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").SaveRecallType = SaveRecallType.NoSave;

            ////
            //// Force setting SEM mask limits based on Carrier settings
            ////
            ImmediateAction applyCarrConfig = DataDictionary.SafeGet<ImmediateAction>("ApplyCarrConfToOffsLimitForSem");
            // The callback reads ParentApplication only when the action fires. If the parent does
            // not implement IMsrLimitPreset, firing the action does nothing. Otherwise it runs
            // LimitPresetSem, which the parameter name ties to carrier-based offset limits.
            applyCarrConfig.CallbackDelegate = new System.Action(
                () =>
                {
                    IMsrLimitPreset p = this.ParentApplication as IMsrLimitPreset;
                    if (p != null)
                    {
                        p.LimitPresetSem();
                    }
                });
        }

        /// <summary>
        /// Creates the triggering parameters.
        /// Have to override this function because the common
        /// creation function passes the wrong enum filter.
        /// </summary>
        /// <param name="factoryManager">Factory.</param>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The factory is registered with IMMEDIATE as its only trigger source and
            // PeriodTrigSyncSource.None. Baseband IQ support follows MeasConfig.SupportBBIQ; the
            // unnamed boolean flags are passed as they stand.
            factoryManager.Add(
                new TriggerParamFactory(
                    true,
                    DataDictionary,
                    ScpiName,
                    true,
                    true,
                    MeasConfig.SupportBBIQ,
                    new TriggerSource[] {
                        TriggerSource.IMMEDIATE},
                    PeriodTrigSyncSource.None,
                    false,
                    true,
                    false), 
                true);
            // The event helper is built after the trigger factory is added, from the same
            // DataDictionary and EventsManager.
            this._triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Adds any extra <see cref="DependencyInfo"/> classes the specific measurement needs.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            // The base dependency entries are registered first. The lines below then replace or
            // remove some of them by name, which only works if the base used exactly these names.
            base.AddDependencyInfos();

            // CenterFreqDepInfo is removed and re-added under the same name as an instigation on
            // CenterFrequencyDataObject, the MsrRFBWCenterFrequency alias. Entries that list that
            // name as a superior keep resolving, now against the MSR center frequency.
            DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);
            DependencyResolver.Add(new InstigationDepInfo(CenterFrequencyDataObject, typeof(CenterFreqDepInfo).Name));

            // The base entries for PSD reference, total power reference and spectrum peak are
            // dropped. MsrSemCarrierRefFreqDepInfo is added in their place on the next lines.
            DependencyResolver.Remove(typeof(PsdRefDepInfo).Name);
            DependencyResolver.Remove(typeof(TpRefDepInfo).Name);
            DependencyResolver.Remove(typeof(SpectrumPeakDepInfo).Name);

            DependencyResolver.Add(new MsrSemCarrierRefFreqDepInfo(DataDictionary));
            // The names "NonContiguousMeasRegionDepInfo" and "MeasAllRefCarriersDepInfo" reappear
            // in the reference-channel superiors lists and in
            // CreateGeneralAbortAndRestartInfoSuperiors. Renaming one side silently breaks the
            // link.
            DependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IEnumParameter>("NonContiguousMeasRegion"), "NonContiguousMeasRegionDepInfo"));
            DependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers"), "MeasAllRefCarriersDepInfo"));

            // Adds an entry for every common dictionary parameter under the key "SEM Integration
            // BW". CreateGeneralAbortAndRestartInfoSuperiors asks a generator of the same type for
            // their names with the same key, so both strings must stay equal.
            MsrParamSetDepInfoGenerator MsrParamSetDepInfoGenerator = new MsrParamSetDepInfoGenerator();
            MsrParamSetDepInfoGenerator.AddAllCommonDictionaryParamDepInfo(this.DependencyResolver, DataDictionary, "SEM Integration BW");
        }

        /// <summary>
        /// Adds reference channel sweep time limit dependency info.
        /// </summary>
        protected override void AddRefChannelBtsSweepTimeLimitDependencyInfo()
        {
            // Superiors for the BTS reference channel, which is device slot 0. The list covers
            // carrier layout, the BTS RBW, VBW, sweep points and filter entries, detector,
            // sweep-type rule, region and gate/path entries. Every name must be registered
            // elsewhere under that exact string.
            string[] superiors =
                new string[]
                    {
                        "PowerReferenceType", 
                        "CarrierRefFreq",
                        "CarrierFreqOffset", 
                        "NumOfCarriers",
                        "CarrierAllocation",
                        "AllocationBreakPoint",
                        "CarrierIndex",
                        "MeasureCarrier",
                        "CarrierRadioFormatAndSet",
                        "ChanRbwFilterTypeDepInfoBTS",
                        "RbwDepInfo_BtsRefCh",
                        "VbwDepInfo_BtsRefCh",
                        "SweepPointsDepInfo_BtsRefCh",
                        "ChannelDetectorDepInfo",
                        "SweepTypeRuleDepInfo",
                        "NonContiguousMeasRegionDepInfo",
                        "MeasAllRefCarriersDepInfo",
                        typeof(GateStateDepInfo).Name,
                        typeof(GateControlDepInfo).Name,
                        typeof(MicrowavePathControlDepInfo).Name 
                    };

            // Copies the shared list rather than changing it, because the FFT-time entry below
            // needs a different extra member. The sweep copy gains the compensated gate delay
            // name; the FFT copy gains the compensated gate length name.
            List<string> superiorsForSweepTime =
                new List<string>(superiors);
            superiorsForSweepTime.Add(typeof(CompensatedGateDelayDepInfo).Name);
            // Device index 0 selects the BTS arrays. The registered name
            // "SweepTimeLimitDepInfo_BtsRefCh" is a superior of both the root sweep-time entry and
            // the BTS MeasUncal entry.
            DependencyResolver.Add(new MsrSemRefChannelSweepTimeDepInfo(DataDictionary, 0, _sweepTimeRule, superiorsForSweepTime.ToArray(), "SweepTimeLimitDepInfo_BtsRefCh"));

            List<string> superiorsForFftTime =
                new List<string>(superiors);
            superiorsForFftTime.Add(typeof(CompensatedGateLengthDepInfo).Name);
            // "FftTimeLimitDepInfo_BtsRefCh" is listed by the root sweep-time entry and by the BTS
            // sweep-type entry, so this name must not change alone.
            DependencyResolver.Add(new MsrSemRefChannelFftTimeDepInfo(DataDictionary, 0, _sweepTimeRule, superiorsForFftTime.ToArray(), "FftTimeLimitDepInfo_BtsRefCh"));
        }

        /// <summary>
        /// Adds reference channel sweep time root dependency info.
        /// </summary>
        protected override void AddRefChannelBtsSweepTimeRootDependencyInfo()
        {
            // The BTS root sweep time depends on the auto flag, the sweep and FFT limits, and the
            // sweep-type entry. Those entries are registered in AddReferenceChannelDependencyInfo
            // and AddRefChannelBtsSweepTimeLimitDependencyInfo.
            string[] superiors =
                new string[] 
                                {
                                    "SweepTimeAutoDepInfo_BtsRefCh",
                                    "SweepTimeLimitDepInfo_BtsRefCh", 
                                    "FftTimeLimitDepInfo_BtsRefCh",
                                    "SweepTypeDepInfo_BtsRefCh"
                                };

            // Every parameter handed over is element 0 of its per-device array, so the root entry
            // couples BTS channel sweep time, its auto flag, both time limits, sweep type and
            // sweep-type auto. _loCanSweep is passed through as it stands.
            DependencyResolver.Add(new SemSweepTimeDepInfo(
                                        m_ChanSweepTime[0],
                                        m_ChanSweepTimeAuto[0],
                                        DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
                                        DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[0],
                                        m_ChanSweepType[0],
                                        DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0],
                                        _SweepTypeRule,
                                        superiors,
                                        "SweepTimeDepInfo_BtsRefCh",
                                        _loCanSweep));
        }

        /// <summary>
        /// Adds reference channel sweep time limit dependency info.
        /// </summary>
        protected override void AddRefChannelMsSweepTimeLimitDependencyInfo()
        {
            // MS counterpart of the BTS list, for device slot 1. It differs only in the
            // MS-suffixed RBW, VBW, sweep points and filter type names.
            string[] superiors =
                new string[]
                    {
                        "PowerReferenceType", 
                        "CarrierRefFreq",
                        "CarrierFreqOffset", 
                        "NumOfCarriers",
                        "CarrierAllocation",
                        "AllocationBreakPoint",
                        "CarrierIndex",
                        "MeasureCarrier",
                        "CarrierRadioFormatAndSet",
                        "ChanRbwFilterTypeDepInfoMS",
                        "RbwDepInfo_MsRefCh",
                        "VbwDepInfo_MsRefCh",
                        "SweepPointsDepInfo_MsRefCh",
                        "ChannelDetectorDepInfo",
                        "SweepTypeRuleDepInfo",
                        "NonContiguousMeasRegionDepInfo",
                        "MeasAllRefCarriersDepInfo",
                        typeof(GateStateDepInfo).Name,
                        typeof(GateControlDepInfo).Name,
                        typeof(MicrowavePathControlDepInfo).Name
                    };

            // Copies the MS list and appends the compensated gate delay name before registering
            // the MS sweep-time limit.
            List<string> superiorsForSweepTime =
                new List<string>(superiors);
            superiorsForSweepTime.Add(typeof(CompensatedGateDelayDepInfo).Name);
            // Device index 1 selects the MS arrays. The registered name must match the superiors
            // in AddRefChannelMsSweepTimeRootDependencyInfo and in the MS MeasUncal entry.
            DependencyResolver.Add(new MsrSemRefChannelSweepTimeDepInfo(DataDictionary, 1, _sweepTimeRule, superiorsForSweepTime.ToArray(), "SweepTimeLimitDepInfo_MsRefCh"));

            // A second copy of the MS list serves the MS FFT-time limit entry.
            List<string> superiorsForFftTime =
                new List<string>(superiors);
            superiorsForFftTime.Add(typeof(CompensatedGateDelayDepInfo).Name);
            DependencyResolver.Add(new MsrSemRefChannelFftTimeDepInfo(DataDictionary, 1, _sweepTimeRule, superiorsForFftTime.ToArray(), "FftTimeLimitDepInfo_MsRefCh"));
        }

        /// <summary>
        /// Adds reference channel sweep time root dependency info.
        /// </summary>
        protected override void AddRefChannelMsSweepTimeRootDependencyInfo()
        {
            // MS root superiors, paired with the names registered by the MS limit method and the
            // MS sweep-type entry.
            string[] superiors =
                new string[]
                                {
                                    "SweepTimeAutoDepInfo_MsRefCh",
                                    "SweepTimeLimitDepInfo_MsRefCh", 
                                    "FftTimeLimitDepInfo_MsRefCh",
                                    "SweepTypeDepInfo_MsRefCh"
                                };

            // Same coupling as the BTS root, but every array is read at element 1.
            DependencyResolver.Add(new SemSweepTimeDepInfo(
                                        m_ChanSweepTime[1],
                                        m_ChanSweepTimeAuto[1],
                                        DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
                                        DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[1],
                                        m_ChanSweepType[1],
                                        DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[1],
                                        _SweepTypeRule,
                                        superiors,
                                        "SweepTimeDepInfo_MsRefCh",
                                        this._loCanSweep));
        }

        /// <summary>
        /// Creation of trigger model.
        /// </summary>
        protected override void AddTriggerDependencyInfo()
        {
            // All four trigger dependency options are enabled; the flags are passed as they stand.
            TriggerDepFactory.AddDeps(this.DependencyResolver, DataDictionary, true, true, true, true);
        }

        /// <summary>
        /// For Gate use SEM version of SweepTimeDependencies
        /// which is using MC pipelined states in UpdateHtRequests
        /// , see for what is needed in detail.
        /// Mc pipelined 6.5.7
        /// </summary>
        protected override void AddGateDependencyInfo()
        {
            // Gate entries. The MsrSem variants take NUM_OF_OFFSETS so they cover every offset,
            // and the compensated gate length variant takes the measurement itself. The sweep-time
            // superiors lists refer to several of these through typeof(...).Name.
            DependencyResolver.Add(new GateStateDepInfo(DataDictionary));
            DependencyResolver.Add(new GateDelayDepInfo(DataDictionary));
            DependencyResolver.Add(new GateLengthDepInfo(DataDictionary));
            DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
            DependencyResolver.Add(new GateViewDepInfo(DataDictionary));
            DependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary, DataDictionary.SafeGet<IIntParameter>("internalSweepPoints")));
            DependencyResolver.Add(new GateViewStartTimeDepInfo(DataDictionary));
            DependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));
            DependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
            DependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new GateMethodDepInfo(DataDictionary));
            DependencyResolver.Add(new MsrSemGateReferenceDepInfo(DataDictionary, NUM_OF_OFFSETS));
            DependencyResolver.Add(new MsrSemGateMinFastDepInfo(DataDictionary, NUM_OF_OFFSETS));
            DependencyResolver.Add(new MsrSemCompensatedGateDelayDepInfo(DataDictionary, NUM_OF_OFFSETS));
            DependencyResolver.Add(new MsrSemCompensatedGateLengthDepInfo(this, NUM_OF_OFFSETS));
            DependencyResolver.Add(new MsrSemGateHoldoffDepInfo(DataDictionary, NUM_OF_OFFSETS));
            DependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));
            DependencyResolver.Add(new MsrSemGateFilterTypeDepInfo(DataDictionary, NUM_OF_OFFSETS));
        }

        /// <summary>
        /// Adds span dependencies.
        /// </summary>
        protected override void AddSpanDependencyInfo()
        {
            // MsrRFBW is registered as a pure superior, so span-related entries can list it. The
            // span-change entry follows it.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "MsrRFBW"));
            DependencyResolver.Add(new MsrSemVariousSpanChangeDepInfo(this.DataDictionary));
        }

        /// <summary>
        /// Adds reference channel dependency info.
        /// </summary>
        protected override void AddReferenceChannelDependencyInfo()
        {
            // Band and reference-selection parameters become pure superiors. The same names are
            // appended to the general abort/restart list in
            // CreateGeneralAbortAndRestartInfoSuperiors.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OperatingBand"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OBStartFreq"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OBStopFreq"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BandCategory"));

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "PowerReferenceType"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierIndex"));
            DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "CarrierRadioFormatAndSet"));
            // Lets mode-level setup parameters restart this measurement.
            // CreateGeneralAbortAndRestartInfoSuperiors adds the matching instigator names through
            // MsrUtils.AddModeSetupParamRestartInstigators.
            MsrUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);

            // Registers one instigation per LTE FDD parameter set, named "DemodLTEBW[i]". The
            // offset time-limit superiors list DemodLTEBW[0] to DemodLTEBW[2] by name, so those
            // entries come from this loop.
            for (int i = 0; i < MsrKeyStrings.LteFddParamSet.Length; i++)
            {
                // Each parameter set is a nested dictionary, and only its DemodLTEBW enum is
                // watched.
                BriroDor.InstInterfaces.IDataDictionary measDataDict = DataDictionary.SafeGet<BriroDor.InstInterfaces.IDataDictionary>(MsrKeyStrings.LteFddParamSet[i]);
                DependencyResolver.Add(new InstigationDepInfo(measDataDict.SafeGet<IEnumParameter>("DemodLTEBW"), "DemodLTEBW[" + i.ToString() + "]"));
            }

            // The BTS reference-channel block uses element 0 of every per-device array, and the MS
            // block further down uses element 1. Slot 0 is BTS and slot 1 is MS, the same device
            // mapping UpdateMetrics uses.
            DependencyResolver.Add(new MsrRefAcquisitionSpanDepInfo(m_ChanSpan[0], 
                                                                    DataDictionary, 
                                                                    "AcquisitionSpanDepInfo_BtsRefCh"));

            // RBW
            DependencyResolver.Add(new VbwRbwRatioDepInfo(m_ChanVbwRbwRatio[0],
                                                          m_ChanVbwRbwRatioAuto[0],
                                                          "VbwRbwRatioDepInfo_BtsRefCh"));
            // The VBW/RBW ratio auto flag gets its own entry next to the ratio entry above, both
            // on slot 0.
            DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_ChanVbwRbwRatio[0],
                                                              m_ChanVbwRbwRatioAuto[0],
                                                              "VbwRbwRatioAutoDepInfo_BtsRefCh"));
            // The RBW auto flag gets a plain entry. The RBW value itself comes from the
            // MSR-specific entry that reads the DataDictionary, registered as
            // "RbwDepInfo_BtsRefCh" judging by the superiors lists that name it.
            DependencyResolver.Add(new RbwAutoDepInfo(m_ChanResBWAuto[0],
                                                      "RbwAutoDepInfo_BtsRefCh"));
            // MSR-specific BTS reference RBW entry, built from the DataDictionary rather than from
            // a single parameter.
            DependencyResolver.Add(new MsrSemRefChannelBtsRbwDepInfo(DataDictionary));
            // BTS VBW auto flag entry, paired with the MSR-specific VBW entry on the next call.
            DependencyResolver.Add(new VbwAutoDepInfo(m_ChanVideoBWAuto[0],
                                                          "VbwAutoDepInfo_BtsRefCh"));
            // MSR-specific BTS reference VBW entry.
            DependencyResolver.Add(new MsrSemRefChannelBtsVbwDepInfo(DataDictionary));
            
            //Integ BW
            DependencyResolver.Add(new MsrChanIntegBWDepInfo(m_ChanIntegBW[0], m_ChanSpan[0], new string[] { "AcquisitionSpanDepInfo_BtsRefCh" }, "ChanIntegBWBTSDepInfo"));

            // Rbw Filter type
            DependencyResolver.Add(new ChanRbwFilterTypeDepInfo(m_ChanRbwFilterType[0],
                                                                DataDictionary,
                                                                "ChanRbwFilterTypeDepInfoBTS"));

            // Sweep Points
            DependencyResolver.Add(new MsrSemRefChannelBtsSweepPointsDepInfo(DataDictionary));

            // Sweep Time
            DependencyResolver.Add(new SweepTimeAutoDepInfo(m_ChanSweepTimeAuto[0],
                                                            "SweepTimeAutoDepInfo_BtsRefCh"));

            // Sweep Time  (various options such as MCPipelined)
            AddRefChannelBtsSweepTimeDependencyInfo();

            // BTS MeasUncal entry. It compares slot 0 sweep and FFT limits against the chosen
            // sweep time and type, and writes element 0 of "OffsetMeasUncalArrayBTS". It hangs off
            // the limit, sweep time and sweep type entries named in its list.
            DependencyResolver.Add(new MeasUncalSegmentDepInfo(
                DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayBTS")[0],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[0],
                m_ChanSweepTime[0],
                m_ChanSweepType[0],
                new string[] 
                            {
                                "SweepTimeLimitDepInfo_BtsRefCh",
                                "FftTimeLimitDepInfo_BtsRefCh",
                                "SweepTimeDepInfo_BtsRefCh", 
                                "SweepTypeDepInfo_BtsRefCh"
                            },
                "OffsetMeasUncalArrayBTS0",
                _loCanSweep));

            // Sweep Type
            IBooleanParameter sweepTypeAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0];
            // The BTS sweep-type entry draws on span, RBW, filter type, detector, both auto flags,
            // the sweep-type rule and the sweep and estimated FFT time limits. The root sweep-time
            // entry lists "SweepTypeDepInfo_BtsRefCh", so the type is settled before the time.
            DependencyResolver.Add(new ChanSweepTypeDepInfo(
                m_ChanSweepType[0],
                DataDictionary,
                m_ChanSpan[0],
                m_ChanResBW[0],
                m_ChanRbwFilterType[0],
                m_ChannelDetector,
                sweepTypeAuto,
                m_ChanSweepTimeAuto[0],
                _SweepTypeRule,
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[0],
                new string[] 
                            {
                                "AcquisitionSpanDepInfo_BtsRefCh",
                                "RbwDepInfo_BtsRefCh",
                                "ChanRbwFilterTypeDepInfoBTS",
                                "ChannelDetectorDepInfo",
                                "SweepTypeAutoDepInfo_BtsRefCh",
                                "SweepTypeRuleDepInfo",
                                "SweepTimeLimitDepInfo_BtsRefCh",
                                "FftTimeLimitDepInfo_BtsRefCh",
                                "SweepTimeAutoDepInfo_BtsRefCh"
                            },
                "SweepTypeDepInfo_BtsRefCh"));
            // The instigation name must match "SweepTypeAutoDepInfo_BtsRefCh" as listed by the BTS
            // sweep-type entry just above.
            DependencyResolver.Add(new InstigationDepInfo(sweepTypeAuto, "SweepTypeAutoDepInfo_BtsRefCh"));

            // The MS reference-channel block starts here and repeats the BTS pattern on element 1
            // of each per-device array.
            DependencyResolver.Add(new MsrRefAcquisitionSpanDepInfo(m_ChanSpan[1], 
                                                                    DataDictionary, 
                                                                    "AcquisitionSpanDepInfo_MsRefCh"));

            // RBW
            DependencyResolver.Add(new VbwRbwRatioDepInfo(m_ChanVbwRbwRatio[1],
                                                          m_ChanVbwRbwRatioAuto[1],
                                                          "VbwRbwRatioDepInfo_MsRefCh"));
            // MS ratio auto entry on slot 1.
            DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_ChanVbwRbwRatio[1],
                                                              m_ChanVbwRbwRatioAuto[1],
                                                              "VbwRbwRatioAutoDepInfo_MsRefCh"));
            // MS RBW auto flag entry, paired with the MSR-specific MS RBW entry.
            DependencyResolver.Add(new RbwAutoDepInfo(m_ChanResBWAuto[1],
                                                      "RbwAutoDepInfo_MsRefCh"));
            // MSR-specific MS reference RBW entry.
            DependencyResolver.Add(new MsrSemRefChannelMsRbwDepInfo(DataDictionary));

            // VBW
            DependencyResolver.Add(new VbwAutoDepInfo(m_ChanVideoBWAuto[1],
                                                          "VbwAutoDepInfo_MsRefCh"));
            // MSR-specific MS reference VBW entry, after its auto flag entry.
            DependencyResolver.Add(new MsrSemRefChannelMsVbwDepInfo(DataDictionary));

            //  Integ BW      
            DependencyResolver.Add(new MsrChanIntegBWDepInfo(m_ChanIntegBW[1], m_ChanSpan[1], new string[] { "AcquisitionSpanDepInfo_MsRefCh" }, "ChanIntegBWMSDepInfo"));

            // Rbw Filter Type
            DependencyResolver.Add(new ChanRbwFilterTypeDepInfo(m_ChanRbwFilterType[1],
                                                                DataDictionary,
                                                                "ChanRbwFilterTypeDepInfoMS"));

            // Sweep Points
            DependencyResolver.Add(new MsrSemRefChannelMsSweepPointsDepInfo(DataDictionary));

            // Sweep Time
            DependencyResolver.Add(new SweepTimeAutoDepInfo(m_ChanSweepTimeAuto[1],
                                                            "SweepTimeAutoDepInfo_MsRefCh"));

            // Sweep Time  (various options such as MCPipelined)
            AddRefChannelMsSweepTimeDependencyInfo();

            // The MS MeasUncal flag is element 0 of "OffsetMeasUncalArrayMS", while its time
            // limits, sweep time and sweep type are read at slot 1.
            DependencyResolver.Add(new MeasUncalSegmentDepInfo(
                DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayMS")[0],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[1],
                m_ChanSweepTime[1],
                m_ChanSweepType[1],
                new string[] 
                            {
                                "SweepTimeLimitDepInfo_MsRefCh",
                                "FftTimeLimitDepInfo_MsRefCh",
                                "SweepTimeDepInfo_MsRefCh", 
                                "SweepTypeDepInfo_MsRefCh"
                            },
                "OffsetMeasUncalArrayMS0",
                _loCanSweep));

            // Sweep Type
            IBooleanParameter msSweepTypeAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[1];
            // MS sweep-type entry with the same inputs as the BTS one, read at slot 1, and
            // depending on the MS-suffixed names.
            DependencyResolver.Add(new ChanSweepTypeDepInfo(
                m_ChanSweepType[1],
                DataDictionary,
                m_ChanSpan[1],
                m_ChanResBW[1],
                m_ChanRbwFilterType[1],
                m_ChannelDetector,
                msSweepTypeAuto,
                m_ChanSweepTimeAuto[1],
                _SweepTypeRule,
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[1],
                new string[] 
                            {
                                "AcquisitionSpanDepInfo_MsRefCh",
                                "RbwDepInfo_MsRefCh",
                                "ChanRbwFilterTypeDepInfoMS",
                                "ChannelDetectorDepInfo",
                                "SweepTypeAutoDepInfo_MsRefCh",
                                "SweepTypeRuleDepInfo",
                                "SweepTimeLimitDepInfo_MsRefCh",
                                "FftTimeLimitDepInfo_MsRefCh",
                                "SweepTimeAutoDepInfo_MsRefCh"
                            },
                "SweepTypeDepInfo_MsRefCh"));
            // Name must match "SweepTypeAutoDepInfo_MsRefCh" in the MS sweep-type superiors above.
            DependencyResolver.Add(new InstigationDepInfo(msSweepTypeAuto, "SweepTypeAutoDepInfo_MsRefCh"));
        }

        /// <summary>
        /// Registers the sweep-time and FFT-time limit entries for BTS offset i. isInner switches
        /// between the "Inner..." parameter family in the DataDictionary and the outer m_Offset...
        /// arrays.
        /// </summary>
        protected override void AddOffsetBtsSweepTimeLimitDependencyInfo(int i, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName
                                                                            , string rbwDepInfoName, string vbwDepInfoName, string sweepPointsDepInfoName
                                                                            , string sweepTimeAutoDepInfoName, bool isInner)
        {
            // Shared superiors for every BTS offset. They include the BTS reference-channel span
            // and RBW names, the carrier layout, DemodLTEBW[0] to [2] from
            // AddReferenceChannelDependencyInfo, and the region entry. Both branches below copy
            // this list, so the array itself never changes.
            string[] superiors =
                new string[]
                    {
                        rbwDepInfoName,
                        "AcquisitionSpanDepInfo_BtsRefCh",
                        "RbwDepInfo_BtsRefCh",
                        vbwDepInfoName,
                        sweepPointsDepInfoName,
                        "OffsetDetectorDepInfo",
                        "SweepTypeRuleDepInfo",
                        typeof(GateStateDepInfo).Name,
                        typeof(GateControlDepInfo).Name,
                        typeof(MicrowavePathControlDepInfo).Name,
                        "CarrierRefFreq",
                        "CarrierFreqOffset",
                        "NumOfCarriers",
                        "CarrierAllocation",
                        "AllocationBreakPoint",
                        "CarrierIndex",
                        "MeasureCarrier",
                        "CarrierRadioFormatAndSet",
                        "DemodLTEBW[0]",
                        "DemodLTEBW[1]",
                        "DemodLTEBW[2]",
                        "NonContiguousMeasRegionDepInfo"                        
                    };

            // The inner branch appends the inner start and stop names with the offset index, e.g.
            // "InnerOffsetStartFreqDepInfo_BTS3" for i = 3, plus the shared inner measure-BW and
            // define-array names.
            if (isInner)
            {
                List<string> superiorsWithInnerOffsetStartFreq =
                    new List<string>(superiors);
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetStartFreqDepInfo_BTS" + i.ToString());
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetStopFrequencyDepInfo_BTS" + i.ToString());
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetMeasBwDepInfo_BTS");
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetFreqDefineArrayDepInfo");
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetRbwFilterTypeDepInfo_BTS" + i.ToString());

                List<string> superiorsForSweepTime =
                    new List<string>(superiorsWithInnerOffsetStartFreq);
                superiorsForSweepTime.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Reads the "Inner...BTS" arrays at i, the BTS reference span and RBW at slot 0,
                // and element 0 of "InnerOffsetFreqDefineArray" for the BTS define type. Sweep
                // points come from m_sweepPointsInnerBts[i], with the same index as the offset.
                DependencyResolver.Add(new MsrSemInnerOffsetSweepTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeLimitBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayBTS")[i],
                    _SweepTypeRule,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS")[i],
                    m_ChanSpan[0],
                    null,
                    m_ChanResBW[0],
                    CenterFrequencyDataObject,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS")[i],
                    DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS")[i],
                    m_sweepPointsInnerBts[i],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    _sweepTimeRule,
                    DataDictionary,
                    superiorsForSweepTime.ToArray(),
                    sweepTimeLimitDepInfoName));

                // The FFT-time copy takes the compensated gate length name instead of the delay
                // name.
                List<string> superiorsForFftTime =
                    new List<string>(superiorsWithInnerOffsetStartFreq);
                superiorsForFftTime.Add(typeof(CompensatedGateLengthDepInfo).Name);

                // Same inputs as the sweep-time entry, plus the estimated FFT time and the FFT LO
                // mode for offset i, and CompensatedGateLength in place of CompensatedGateDelay.
                DependencyResolver.Add(new MsrSemInnerOffsetFftTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetFftTimeLimitBTS")[i],
                    DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetEstimatedFftTimeBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayBTS")[i],
                    _SweepTypeRule,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS")[i],
                    m_ChanSpan[0],
                    null,
                    m_ChanResBW[0],
                    CenterFrequencyDataObject,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS")[i],
                    DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS")[i],
                    m_sweepPointsInnerBts[i],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    _sweepTimeRule, 
                    DataDictionary,
                    superiorsForFftTime.ToArray(),
                    fftTimeLimitDepInfoName));
            }
            else
            {
                // The outer branch builds the same shape of list with the outer names, e.g.
                // "OffsetStartFreqDepInfo_BTS3" for i = 3.
                List<string> superiorsWithOffsetStartFreq =
                    new List<string>(superiors);
                superiorsWithOffsetStartFreq.Add("OffsetStartFreqDepInfo_BTS" + i.ToString());
                superiorsWithOffsetStartFreq.Add("OffsetStopFrequencyDepInfo_BTS" + i.ToString());
                superiorsWithOffsetStartFreq.Add("OffsetMeasBwDepInfo_BTS");
                superiorsWithOffsetStartFreq.Add("OffsetFreqDefineArrayDepInfo");
                superiorsWithOffsetStartFreq.Add("OffsetRbwFilterTypeDepInfo_BTS" + i.ToString());

                List<string> superiorsForSweepTime =
                    new List<string>(superiorsWithOffsetStartFreq);
                superiorsForSweepTime.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Outer offsets use the m_Offset...BTS member arrays at i and element 0 of
                // m_OffsetFreqDefineArray. Sweep points are read at m_sweepPointsBts[i + 1], one
                // slot further on than the offset index, unlike the inner case.
                DependencyResolver.Add(new MsrSemOffsetSweepTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayBTS")[i],
                    _SweepTypeRule,
                    m_OffsetResolutionBWArrayBTS[i],
                    m_ChanSpan[0],
                    null,
                    m_ChanResBW[0],
                    CenterFrequencyDataObject,
                    m_OffsetStartFrequencyArrayBTS[i],
                    m_OffsetStopFrequencyArrayBTS[i],
                    m_OffsetMeasBWArrayBTS[i],
                    m_OffsetFreqDefineArray[0],
                    m_OffsetRbwFilterTypeBTS[i],
                    m_OffsetVideoBWArrayBTS[i],
                    m_sweepPointsBts[i + 1],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    _sweepTimeRule,
                    DataDictionary,
                    superiorsForSweepTime.ToArray(),
                    sweepTimeLimitDepInfoName));

                // Copies the outer list for the FFT-time entry and appends the compensated gate
                // length name.
                List<string> superiorsForFftTime =
                    new List<string>(superiorsWithOffsetStartFreq);
                superiorsForFftTime.Add(typeof(CompensatedGateLengthDepInfo).Name);

                // Outer FFT-time entry. It shares every input with the outer sweep-time entry
                // except the estimated FFT time, the FFT LO mode and the gate length.
                DependencyResolver.Add(new MsrSemOffsetFftTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitBTS")[i],
                    DataDictionary.SafeGet<ITimeParameterArray>("OffsetEstimatedFftTimeBTS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayBTS")[i],
                    _SweepTypeRule,
                    m_OffsetResolutionBWArrayBTS[i],
                    m_ChanSpan[0],
                    null,
                    m_ChanResBW[0],
                    CenterFrequencyDataObject,
                    m_OffsetStartFrequencyArrayBTS[i],
                    m_OffsetStopFrequencyArrayBTS[i],
                    m_OffsetMeasBWArrayBTS[i],
                    m_OffsetFreqDefineArray[0],
                    m_OffsetRbwFilterTypeBTS[i],
                    m_OffsetVideoBWArrayBTS[i],
                    m_sweepPointsBts[i + 1],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    this._sweepTimeRule,
                    DataDictionary,
                    superiorsForFftTime.ToArray(),
                    fftTimeLimitDepInfoName));
            }
        }

        /// <summary>
        /// Root sweep-time entry for BTS offset i. It couples the offset's sweep time and auto flag
        /// with the limit, FFT limit and sweep-type entries named by the caller.
        /// </summary>
        protected override void AddOffsetBtsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName
                                                                            , string fftTimeLimitDepInfoName, string rbwDepInfoName, string vbwDepInfoName
                                                                            , string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
        {
            // The prefix builds both parameter and entry names. For i = 3, an inner offset reads
            // "InnerOffsetSweepTimeBTS" and lists "InnerSweepTypeDepInfo_BtsOffset3", while an
            // outer one reads "OffsetSweepTimeBTS" and lists "SweepTypeDepInfo_BtsOffset3".
            string innerStr = "";
            if (isInner)
            {
                innerStr = "Inner";
            }
            // The sweep-type name is built here rather than passed in, so it must follow the
            // "SweepTypeDepInfo_BtsOffset" plus index pattern used where that entry is registered.
            string[] superiors =
                new string[]
                                {
                                    sweepTimeAutoDepInfoName,
                                    sweepTimeLimitDepInfoName, 
                                    fftTimeLimitDepInfoName,
                                    innerStr + "SweepTypeDepInfo_BtsOffset" + i.ToString()
                                };

            // Every array is read at i under the prefixed name, so the inner and outer families
            // must both define all six arrays.
            DependencyResolver.Add(new SemSweepTimeDepInfo(
                                        DataDictionary.SafeGet<ITimeParameterArray>(innerStr + "OffsetSweepTimeBTS")[i],
                                        DataDictionary.SafeGet<IBooleanParameterArray>(innerStr + "OffsetSweepTimeAutoBTS")[i],
                                        DataDictionary.SafeGet<ITimeParameterArray>(innerStr + "OffsetSweepTimeLimitBTS")[i],
                                        DataDictionary.SafeGet<ITimeParameterArray>(innerStr + "OffsetFftTimeLimitBTS")[i],
                                        DataDictionary.SafeGet<IEnumParameterArray>(innerStr + "OffsetSweepTypeBTS")[i],
                                        DataDictionary.SafeGet<IBooleanParameterArray>(innerStr + "OffsetSweepTypeAutoBTS")[i],
                                        _SweepTypeRule,
                                        superiors,
                                        sweepTimeDepInfoName,
                                        _loCanSweep));
        }

        /// <summary>
        /// MS counterpart of the BTS offset limit method. It uses device slot 1 throughout: the MS
        /// reference-channel names, m_ChanSpan[1], m_ChanResBW[1] and element 1 of the define
        /// arrays.
        /// </summary>
        protected override void AddOffsetMsSweepTimeLimitDependencyInfo(int i, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName
                                                                            , string rbwDepInfoName, string vbwDepInfoName, string sweepPointsDepInfoName
                                                                            , string sweepTimeAutoDepInfoName, bool isInner)
        {
            // Same superiors as the BTS list with the two reference-channel names switched to
            // their MS forms.
            string[] superiors =
                new string[]
                    {
                        rbwDepInfoName,
                        "AcquisitionSpanDepInfo_MsRefCh",
                        "RbwDepInfo_MsRefCh",
                        vbwDepInfoName,
                        sweepPointsDepInfoName,
                        "OffsetDetectorDepInfo",
                        "SweepTypeRuleDepInfo",
                        typeof(GateStateDepInfo).Name,
                        typeof(GateControlDepInfo).Name,
                        typeof(MicrowavePathControlDepInfo).Name,
                        "CarrierRefFreq",
                        "CarrierFreqOffset",
                        "NumOfCarriers",
                        "CarrierAllocation",
                        "AllocationBreakPoint",
                        "CarrierIndex",
                        "MeasureCarrier",
                        "CarrierRadioFormatAndSet",
                        "DemodLTEBW[0]",
                        "DemodLTEBW[1]",
                        "DemodLTEBW[2]",
                        "NonContiguousMeasRegionDepInfo"                        
                    };

            // The inner MS branch appends the MS-suffixed inner names with the offset index.
            if (isInner)
            {
                List<string> superiorsWithInnerOffsetStartFreq =
                    new List<string>(superiors);
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetStartFreqDepInfo_MS" + i.ToString());
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetStopFrequencyDepInfo_MS" + i.ToString());
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetMeasBwDepInfo_MS");
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetFreqDefineArrayDepInfo");
                superiorsWithInnerOffsetStartFreq.Add("InnerOffsetRbwFilterTypeDepInfo_MS" + i.ToString());

                List<string> superiorsForSweepTime =
                    new List<string>(superiorsWithInnerOffsetStartFreq);
                superiorsForSweepTime.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Inner MS sweep-time entry. It reads the "Inner...MS" arrays at i, element 1 of
                // "InnerOffsetFreqDefineArray", and m_sweepPointsInnerMs[i].
                DependencyResolver.Add(new MsrSemInnerOffsetSweepTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeLimitMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayMS")[i],
                    _SweepTypeRule,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS")[i],
                    m_ChanSpan[1],
                    null,
                    m_ChanResBW[1],
                    CenterFrequencyDataObject,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS")[i],
                    DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS")[i],
                    m_sweepPointsInnerMs[i],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    _sweepTimeRule,
                    DataDictionary,
                    superiorsForSweepTime.ToArray(),
                    sweepTimeLimitDepInfoName));

                // Copies the inner MS list for the FFT-time entry.
                List<string> superiorsForFftTime =
                    new List<string>(superiorsWithInnerOffsetStartFreq);
                superiorsForFftTime.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Inner MS FFT-time entry, with the estimated FFT time, the FFT LO mode and
                // CompensatedGateLength.
                DependencyResolver.Add(new MsrSemInnerOffsetFftTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetFftTimeLimitMS")[i],
                    DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetEstimatedFftTimeMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayMS")[i],
                    _SweepTypeRule,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS")[i],
                    m_ChanSpan[1],
                    null,
                    m_ChanResBW[1],
                    CenterFrequencyDataObject,
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS")[i],
                    DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1],
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS")[i],
                    DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS")[i],
                    m_sweepPointsInnerMs[i],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    _sweepTimeRule, 
                    DataDictionary,
                    superiorsForFftTime.ToArray(),
                    fftTimeLimitDepInfoName));
            }
            else
            {
                // The outer MS branch appends the outer MS-suffixed names with the offset index.
                List<string> superiorsWithOffsetStartFreq =
                    new List<string>(superiors);
                superiorsWithOffsetStartFreq.Add("OffsetStartFreqDepInfo_MS" + i.ToString());
                superiorsWithOffsetStartFreq.Add("OffsetStopFrequencyDepInfo_MS" + i.ToString());
                superiorsWithOffsetStartFreq.Add("OffsetMeasBwDepInfo_MS");
                superiorsWithOffsetStartFreq.Add("OffsetFreqDefineArrayDepInfo");
                superiorsWithOffsetStartFreq.Add("OffsetRbwFilterTypeDepInfo_MS" + i.ToString());

                List<string> superiorsForSweepTime =
                    new List<string>(superiorsWithOffsetStartFreq);
                superiorsForSweepTime.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Outer MS offsets read the m_Offset...MS arrays at i, element 1 of
                // m_OffsetFreqDefineArray, and sweep points at m_sweepPointsMs[i+1], matching the
                // one-slot shift of the BTS outer case.
                DependencyResolver.Add(new MsrSemOffsetSweepTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayMS")[i],
                    _SweepTypeRule,
                    m_OffsetResolutionBWArrayMS[i],
                    m_ChanSpan[1],
                    null,
                    m_ChanResBW[1],
                    CenterFrequencyDataObject,
                    m_OffsetStartFrequencyArrayMS[i],
                    m_OffsetStopFrequencyArrayMS[i],
                    m_OffsetMeasBWArrayMS[i],
                    m_OffsetFreqDefineArray[1],
                    m_OffsetRbwFilterTypeMS[i],
                    m_OffsetVideoBWArrayMS[i],
                    m_sweepPointsMs[i+1],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    _sweepTimeRule,
                    DataDictionary,
                    superiorsForSweepTime.ToArray(),
                    sweepTimeLimitDepInfoName));

                // Copies the outer MS list for the FFT-time entry.
                List<string> superiorsForFftTime =
                    new List<string>(superiorsWithOffsetStartFreq);
                superiorsForFftTime.Add(typeof(CompensatedGateDelayDepInfo).Name);

                // Outer MS FFT-time entry, built from the same arrays as its sweep-time sibling.
                DependencyResolver.Add(new MsrSemOffsetFftTimeDepInfo(
                    DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitMS")[i],
                    DataDictionary.SafeGet<ITimeParameterArray>("OffsetEstimatedFftTimeMS")[i],
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayMS")[i],
                    _SweepTypeRule,
                    m_OffsetResolutionBWArrayMS[i],
                    m_ChanSpan[1],
                    null,
                    m_ChanResBW[1],
                    CenterFrequencyDataObject,
                    m_OffsetStartFrequencyArrayMS[i],
                    m_OffsetStopFrequencyArrayMS[i],
                    m_OffsetMeasBWArrayMS[i],
                    m_OffsetFreqDefineArray[1],
                    m_OffsetRbwFilterTypeMS[i],
                    m_OffsetVideoBWArrayMS[i],
                    m_sweepPointsMs[i+1],
                    m_OffsetDetector,
                    DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                    DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                    DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                    this._sweepTimeRule,
                    DataDictionary,
                    superiorsForFftTime.ToArray(),
                    fftTimeLimitDepInfoName));
            }
        }

        /// <summary>
        /// Root sweep-time entry for MS offset i. It mirrors the BTS root with MS-suffixed names.
        /// </summary>
        protected override void AddOffsetMsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName
                                                                            , string fftTimeLimitDepInfoName, string rbwDepInfoName, string vbwDepInfoName
                                                                            , string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
        {
            // For i = 0, inner gives "InnerOffsetSweepTimeMS" and
            // "InnerSweepTypeDepInfo_MsOffset0", and outer drops the "Inner" prefix.
            string innerStr = "";
            if (isInner)
            {
                innerStr = "Inner";
            }
            // The constructed sweep-type name must equal the one registered for MS offset i.
            string[] superiors =
                new string[]
                                {
                                    sweepTimeAutoDepInfoName,
                                    sweepTimeLimitDepInfoName, 
                                    fftTimeLimitDepInfoName,
                                    innerStr + "SweepTypeDepInfo_MsOffset" + i.ToString()
                                };

            // All six arrays are read at i under the prefixed MS names.
            DependencyResolver.Add(new SemSweepTimeDepInfo(
                                        DataDictionary.SafeGet<ITimeParameterArray>(innerStr + "OffsetSweepTimeMS")[i],
                                        DataDictionary.SafeGet<IBooleanParameterArray>(innerStr + "OffsetSweepTimeAutoMS")[i],
                                        DataDictionary.SafeGet<ITimeParameterArray>(innerStr + "OffsetSweepTimeLimitMS")[i],
                                        DataDictionary.SafeGet<ITimeParameterArray>(innerStr + "OffsetFftTimeLimitMS")[i],
                                        DataDictionary.SafeGet<IEnumParameterArray>(innerStr + "OffsetSweepTypeMS")[i],
                                        DataDictionary.SafeGet<IBooleanParameterArray>(innerStr + "OffsetSweepTypeAutoMS")[i],
                                        _SweepTypeRule,
                                        superiors,
                                        sweepTimeDepInfoName,
                                        _loCanSweep));
        }

        /// <summary>
        /// Creates a list of SCPI command that must be aborted and/or restarted when 
        /// changed.
		/// For MCPipelined: Modified GeneralAbortAndRestartInfo to AbortAndRestartInfo
        /// </summary>
        /// <remarks>
        /// The sublist added by this method will not be included in the GA/R list if the
        /// list (whichever parameter is changed) is part of a super/subordinate sublist.
        /// SCPI commands included in a super/subordinate sublist must be included in
        /// only one of those sublists.
        /// </remarks>
        /// <returns>List of parameter names.</returns>
        protected override List<string> CreateGeneralAbortAndRestartInfoSuperiors()
        {
            // Extends the base list instead of replacing it, so everything the base restarts on
            // still restarts.
            List<string> rtnVal =
                base.CreateGeneralAbortAndRestartInfoSuperiors();

            // Band and reference-selection names match the pure superiors registered in
            // AddReferenceChannelDependencyInfo.
            rtnVal.Add("OperatingBand");
            rtnVal.Add("OBStartFreq");
            rtnVal.Add("OBStopFreq");
            rtnVal.Add("BandCategory");
            rtnVal.Add("PowerReferenceType");
            rtnVal.Add("CarrierIndex");
            rtnVal.Add("CarrierRadioFormatAndSet");
            // These two names are the instigations registered in AddDependencyInfos.
            rtnVal.Add("NonContiguousMeasRegionDepInfo");
            rtnVal.Add("MeasAllRefCarriersDepInfo");
            // The resolver is passed along with the list, so this helper can both register LTE
            // bandwidth entries and add their names.
            MsrUtils.AddLteBwParamDepinfoToDR(this._dependencyResolver, DataDictionary, rtnVal);
            MsrUtils.AddModeSetupParamRestartInstigators(rtnVal);

            MsrParamSetDepInfoGenerator MsrParamSetDepInfoGenerator = new MsrParamSetDepInfoGenerator();
            // The key "SEM Integration BW" must match the one used in AddDependencyInfos, or the
            // restart names will not refer to registered entries.
            IList<string> Params = MsrParamSetDepInfoGenerator.CreateAllCommonDictionaryParamDepInfoNames("SEM Integration BW");
            rtnVal.AddRange(Params);

            return rtnVal;
        }

        /// <summary>
        /// Gets the center frequency data object for the measurment.
        /// </summary>
        protected override IFrequencyParameter CenterFrequencyDataObject
        {
            // Reads the alias that CreateStateFactories adds for "Center Frequency". It is the
            // same object, but the lookup fails until CreateStateFactories has run. Center
            // frequency is also not saved or recalled, per the SaveRecallType set there.
            get { return DataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency"); }
        }

        /// <summary>
        /// Gets the ChannelSpanValue property used for normalizing input levels in SoApps clipping
        /// domain.  Carrier channels are generally smaller than the total RFBW.
        /// </summary>
        protected override double ChannelSpanValue
        {
            get
            {
                // Returns the total RFBW over all carriers instead of a single carrier's channel
                // width.
                return MsrEntireCarrierInfo.RFBW;
            }
        }

        /// <summary>
        /// Rebuilds the reference-carrier description in m_MacMeas for the current device. It
        /// clears RefCarriers and ResultCopyPair, picks the channel RBW filter, builds one or more
        /// RefCarrier entries according to PowerReferenceType, and with exactly two subblocks sets
        /// the gap and cumulative-mask frequencies.
        /// </summary>
        protected override void SetMacChannelParameters()
        {
            // The device value doubles as an index into the per-device arrays: 0 for BTS and 1 for
            // MS, the same mapping UpdateMetrics uses.
            int device = (int)m_Device.Value;

            // The lists are created once and cleared on later calls, so repeated setups never keep
            // entries from an earlier configuration. The first RefCarriers list starts with
            // capacity 4.
            if (m_MacMeas.RefCarriers == null)
            {
                m_MacMeas.RefCarriers = new List<RefCarrier>(4);
            }
            else
            {
                m_MacMeas.RefCarriers.Clear();
            }

            // ResultCopyPair gets the same reuse; only the L&R helpers add pairs to it.
            if (m_MacMeas.ResultCopyPair == null)
            {
                m_MacMeas.ResultCopyPair = new List<KeyValuePair<int, int>>();
            }
            else
            {
                m_MacMeas.ResultCopyPair.Clear();
            }

            // The subblock count steers every helper below. Several helpers accept only 1 or 2 and
            // throw NotImplementedException above 2.
            int maxNumOfSubblock = SemUtilities.MaxNumOfSubblock(DataDictionary);

            //
            // Get the FilterType and NoiseBWRatio for SEM integration BW
            //
            MAC.Sem.FilterType filterType = MAC.Sem.FilterType.Gaussian;
            // The channel RBW filter decides both the MAC filter type and the noise bandwidth
            // ratio. GetNbwRatio gets the filter and the current RBW for the device.
            double noiseBwRatio = 1.0;
            switch (this.m_ChanRbwFilterType[device].Value)
            {
                case FilterType.Gaussian:
                    filterType = MAC.Sem.FilterType.Gaussian;
                    noiseBwRatio = GetNbwRatio(
                                        FilterType.Gaussian,
                                        this.m_ChanResBW[device].Value);
                    break;
                case FilterType.Flattop:
                    filterType = MAC.Sem.FilterType.Flattop;
                    noiseBwRatio = GetNbwRatio(
                                        FilterType.Flattop,
                                        this.m_ChanResBW[device].Value);
                    break;
                default:
                    AssertUtil.DebugAssert(
                        "MsrSem.SetMacChannelParameters",
                        false,
                        "Unknown FilterType",
                        "Unknown FilterType: " + this.m_ChanRbwFilterType[device].Value);
                    // An unknown filter type stops the whole setup with InvalidOperationException
                    // after the assert. The offset code instead falls back to Gaussian.
                    throw new InvalidOperationException("MsrSem.SetMacChannelParameters detected unknown FilterType: " + this.m_ChanRbwFilterType[device].Value);
            }

            ////
            //// Set the reference parameter depending on powerReferenceType
            ////
            PowerRefTypeStateFactory.PowerRefType powerReferenceType =
                (PowerRefTypeStateFactory.PowerRefType)this.DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;

            // Each reference type appends its own RefCarrier entries to m_MacMeas.RefCarriers.
            // Manual and RFBandwidth add one; CarrierIndex adds one, or one per subblock with
            // measure-all; MaxPwr and LandR add one or two.
            switch (powerReferenceType)
            {
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    this.SetCarrierIndexRefCarrier(maxNumOfSubblock, device, filterType, noiseBwRatio);
                    break;
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    this.SetManualRefCarrier(device, filterType, noiseBwRatio);
                    break;
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    this.SetRFBandwidthRefCarrier(device, filterType, noiseBwRatio);
                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    // Both max-power types share one method, which gets the type so it can give
                    // subblock 2 result slot 1 only for MaxPwrCarrierInSubBlock.
                    this.SetMaxSubblockRefCarrier(powerReferenceType, maxNumOfSubblock, device, filterType, noiseBwRatio);
                    break;
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                    this.SetLandRRefCarrier(maxNumOfSubblock, device, filterType, noiseBwRatio);
                    break;
                default:
                    AssertUtil.DebugAssert(
                        "MsrSem.SetMacChannelParameters",
                        false,
                        "Unknown PowerRefType",
                        "Unknown PowerRefType: " + powerReferenceType);
                    // An unknown power reference type throws just like an unknown filter type, so
                    // no partial reference list is left behind.
                    throw new InvalidOperationException("MsrSem.SetMacChannelParameters detected unknown PowerRefType: " + powerReferenceType);
            }

            // Gap and cumulative-mask fields are written only with exactly two subblocks. With one
            // subblock they are not touched here.
            if (maxNumOfSubblock == 2)
            {
                // The gap center is the midpoint between subblock 1's upper edge and subblock 2's
                // lower edge. Edges at 1.000e9 and 1.020e9 give 1.010e9.
                double subblockGapFreq =
                    (MsrEntireCarrierInfo.SubBlockUpperEdge(1)
                    + MsrEntireCarrierInfo.SubBlockLowerEdge(2))
                    * 0.5;
                m_MacMeas.GapCenterFrequency = subblockGapFreq;

                //cumulative mask must be applied with this configuration
                m_MacMeas.CumulateMaskEnable = this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerCumulateMaskEnable")[device].Value;
                double cumulateMaskStopFreq = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerCumulateMaskStopFreq")[device].Value;
                InnerOffsetFreqDefineType innerFreqDefine = (InnerOffsetFreqDefineType)this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[device].Value;
                // Both offsets start at the gap center, so a define type not listed below leaves
                // them there.
                double cumulateMaskOffFreqUpper = subblockGapFreq;
                double cumulateMaskOffFreqLower = subblockGapFreq;
                switch (innerFreqDefine)
                {
                    // Center-to-carrier and custom measure from carrier centers. With the highest
                    // subblock-1 carrier at 1.000e9 and a stop frequency of 5e6, the upper value
                    // becomes 1.005e9.
                    case InnerOffsetFreqDefineType.CenterToCarrier:
                    case InnerOffsetFreqDefineType.Custom:
                        {
                            MsrSingleCarrierInfo higherCarrierInfo = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            cumulateMaskOffFreqUpper = higherCarrierInfo.CarrierFrequency + cumulateMaskStopFreq;
                            MsrSingleCarrierInfo lowerCarrierInfo = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            // With no lowest carrier in subblock 2, the subblock-1 carrier stands
                            // in, so the lower value is measured from that carrier instead.
                            if (lowerCarrierInfo == null)
                            {
                                lowerCarrierInfo = higherCarrierInfo;
                            }
                            cumulateMaskOffFreqLower = lowerCarrierInfo.CarrierFrequency - cumulateMaskStopFreq;
                        }
                        break;
                    case InnerOffsetFreqDefineType.SegmentToCarrier:
                    case InnerOffsetFreqDefineType.DBDC3GPP:
                        {
                            MsrSingleCarrierInfo higherCarrierInfo = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            // Segment-to-carrier starts at the carrier edge, one half channel
                            // spacing beyond its center. For a 5e6 spacing that adds 2.5e6 before
                            // the stop frequency.
                            cumulateMaskOffFreqUpper = higherCarrierInfo.CarrierFrequency + higherCarrierInfo.ChannelSpacing / 2 + cumulateMaskStopFreq;
                            MsrSingleCarrierInfo lowerCarrierInfo = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            if (lowerCarrierInfo == null)
                            {
                                lowerCarrierInfo = higherCarrierInfo;
                            }
                            cumulateMaskOffFreqLower = lowerCarrierInfo.CarrierFrequency - lowerCarrierInfo.ChannelSpacing / 2 - cumulateMaskStopFreq;
                        }
                        break;
                    case InnerOffsetFreqDefineType.SegmentToSegment:
                    case InnerOffsetFreqDefineType.SegmentToSegmentMinimalOverlap:
                        {
                            // Segment-to-segment works from the subblock edges, center plus or
                            // minus half the subblock bandwidth, instead of from single carriers.
                            double higherSegCenterFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(1);
                            double higherSegBw = MsrEntireCarrierInfo.SubBlockBw(1);
                            cumulateMaskOffFreqUpper = higherSegCenterFreq + higherSegBw / 2 + cumulateMaskStopFreq;
                            double lowerSegCenterFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(2);
                            double lowerSegBw = MsrEntireCarrierInfo.SubBlockBw(2);
                            cumulateMaskOffFreqLower = lowerSegCenterFreq - lowerSegBw / 2 - cumulateMaskStopFreq;
                        }
                        break;
                }

                // Clamps each value to its side of the gap center: the upper value never passes
                // above it and the lower value never below it. With a gap at 1.010e9 and an upper
                // value of 1.015e9, the upper value becomes 1.010e9.
                if (cumulateMaskOffFreqUpper > subblockGapFreq)
                {
                    cumulateMaskOffFreqUpper = subblockGapFreq;
                }

                if (cumulateMaskOffFreqLower < subblockGapFreq)
                {
                    cumulateMaskOffFreqLower = subblockGapFreq;
                }

                m_MacMeas.CumulateMaskOffFreqLower = cumulateMaskOffFreqUpper;
                m_MacMeas.CumulateMaskOffFreqUpper = cumulateMaskOffFreqLower;
            }
        }

        /// <summary>
        /// Carrier-index reference. With MeasAllRefCarriers set it hands off to the measure-all
        /// variant; otherwise it builds one RefCarrier around the carrier named by "CarrierIndex".
        /// </summary>
        private void SetCarrierIndexRefCarrier(int maxNumOfSubblock, int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            if (DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
            {
                this.SetCarrierIndexRefCarrierMeasAll(maxNumOfSubblock, device, filterType, noiseBwRatio);
            }
            else
            {
                RefCarrier refCarrier = new RefCarrier();
                // "CarrierIndex" is one-based and the carrier list is zero-based, so a setting of
                // 1 selects list entry 0.
                int carrierIndex = DataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value - 1;
                // The spanRatio of 1.0 gives the whole manual channel sweep time to this single
                // reference, and its result goes to slot 0.
                this.GetSingleRefCarrier(ref refCarrier, carrierIndex, device, filterType, noiseBwRatio, 1.0, 0);

                // When the chosen carrier is not measured, the reference turns manual with NaN
                // power, PSD and peak levels, so no measured value stands behind it.
                if (!MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex].MeasureOn)
                {
                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                    refCarrier.PwrRef = NotaNumber;
                    refCarrier.PsdRef = NotaNumber;
                    refCarrier.PeakRef = NotaNumber;
                }

                m_MacMeas.RefCarriers.Add(refCarrier);
            }
        }

        /// <summary>
        /// Measure-all carrier-index reference. It makes one RFBW-wide reference for one subblock,
        /// or one reference per subblock for two.
        /// </summary>
        private void SetCarrierIndexRefCarrierMeasAll(int maxNumOfSubblock, int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            if (maxNumOfSubblock > 2)
            {
                throw new NotImplementedException("Max Num of Subblock must be two or less");
            }

            RefCarrier refCarrier;
            int carrierIndex;

            // With one subblock, every carrier up to NumberOfCarriers is forced in. Since
            // checkRefIndex is true, only a measured carrier whose index equals the zero-based
            // CarrierIndex gets result slot 0, and all others get -1.
            if (maxNumOfSubblock == 1)
            {
                refCarrier = new RefCarrier();
                this.SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;
                carrierIndex = DataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value - 1;
                refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.MsrCarrierInfoList.Take(MsrEntireCarrierInfo.NumberOfCarriers).ToArray(),
                                                                      0,
                                                                      true,
                                                                      true,
                                                                      carrierIndex);
                m_MacMeas.RefCarriers.Add(refCarrier);
            }
            else
            {
                double[] spanArray;
                // CreateSpanArray fills one bandwidth per subblock and returns their sum, which
                // the manual sweep-time split below divides by.
                double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

                for (int i = 0; i < maxNumOfSubblock; i++)
                {
                    refCarrier = new RefCarrier();
                    int carrierInfoSubblockIndex = i + 1;
                    this.SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);
                    ServiceLoModeType serviceLoModeType;
                    // With auto sweep time the time is computed for this subblock's span and RBW.
                    // Otherwise the manual channel sweep time is shared out by span.
                    if (refCarrier.SweepTimeState)
                    {
                        refCarrier.SweepTime = this.SelectSweepTime(refCarrier, device, out serviceLoModeType);
                    }
                    else
                    {
                        // Example: subblock widths 2.0e7 and 1.0e7 give a total of 3.0e7, so a
                        // 0.03 channel sweep time splits into 0.02 and 0.01 before quantizing to
                        // the trace length and span.
                        double estimatedSweepTime = m_ChanSweepTime[device].Value * refCarrier.Span / totalSpan;
                        refCarrier.SweepTime = SweepTimeRule.CalcQuantizedSweepTime(
                                estimatedSweepTime,
                                refCarrier.CalcRefTraceLength,
                                refCarrier.Span);

                        // The LO mode is read from the sweep or FFT parameter to match the
                        // acquisition technique; in the auto branch SelectSweepTime supplies it.
                        string loSweepModeParamName = (refCarrier.AcqTech == AcquisitionTech.Sweep)
                                                            ? "ChanLOMode"
                                                            : "ChanLOModeFft";

                        serviceLoModeType = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loSweepModeParamName)[device].Value;
                    }

                    refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(serviceLoModeType);
                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;
                    carrierIndex = DataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value - 1;
                    // Each subblock reference lists only its own subblock's carriers, all forced
                    // in. Only a measured carrier matching CarrierIndex gets result slot 0.
                    refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.GetSubblockCarrierInfos(carrierInfoSubblockIndex),
                                                                          0,
                                                                          true,
                                                                          true,
                                                                          carrierIndex);
                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
        }

        /// <summary>
        /// Manual reference. The levels come straight from PowerReference, PSDReference and
        /// PeakReference instead of a measurement.
        /// </summary>
        private void SetManualRefCarrier(int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            RefCarrier refCarrier = new RefCarrier();
            // With measure-all, the reference spans the RFBW and lists every carrier, so carrier
            // results are produced, while the user levels are still used as the reference.
            if (this.DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
            {
                this.SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;
                refCarrier.PwrRef = DataDictionary.SafeGet<IAmplitudeParameter>("PowerReference").Value;
                refCarrier.PsdRef = DataDictionary.SafeGet<IAmplitudeParameter>("PSDReference").Value;
                refCarrier.PeakRef = DataDictionary.SafeGet<IAmplitudeParameter>("PeakReference").Value;
                // checkRefIndex is false, so measured carriers first get -2 and unmeasured ones
                // -1. The loop that follows overwrites every entry with -2.
                refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.MsrCarrierInfoList.Take(MsrEntireCarrierInfo.NumberOfCarriers).ToArray(),
                                                                      UnusedManualResultReferenceIndex,
                                                                      true,
                                                                      false);
                for (int i = 0; i < refCarrier.CarrierParameters.Count; i++)
                {
                    SetRefCarrierIndex(ref refCarrier, i, UnusedManualResultReferenceIndex);
                }
            }
            else
            {
                // Without measure-all, one placeholder carrier parameter is built at the RFBW
                // center with table index 0 and result slot 0, only so the reference is not empty.
                refCarrier.CenterFrequency = MsrEntireCarrierInfo.RFBWCenterFrequency;
                refCarrier.Span = MsrEntireCarrierInfo.RFBW;
                refCarrier.IntegBW = refCarrier.Span;
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                refCarrier.PwrRef = DataDictionary.SafeGet<IAmplitudeParameter>("PowerReference").Value;
                refCarrier.PsdRef = DataDictionary.SafeGet<IAmplitudeParameter>("PSDReference").Value;
                refCarrier.PeakRef = DataDictionary.SafeGet<IAmplitudeParameter>("PeakReference").Value;

                RefCarrier.CarrierParameter carrierParam = new RefCarrier.CarrierParameter();
                carrierParam.CarrierTableIndex = 0;
                carrierParam.CenterFrequency = refCarrier.CenterFrequency;
                carrierParam.Span = refCarrier.Span;
                carrierParam.IntegBW = refCarrier.IntegBW;
                carrierParam.ResultReferenceIndex = 0;
                refCarrier.CarrierParameters = new List<RefCarrier.CarrierParameter>();
                refCarrier.CarrierParameters.Add(carrierParam);
            }

            m_MacMeas.RefCarriers.Add(refCarrier);
        }

        /// <summary>
        /// RFBW reference: one RFBW-wide reference. Carriers are included when measured, or all of
        /// them when MeasAllRefCarriers is set. Since checkRefIndex is false, every included
        /// measured carrier gets result slot 0.
        /// </summary>
        private void SetRFBandwidthRefCarrier(int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            RefCarrier refCarrier = new RefCarrier();
            this.SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);
            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBW;
            refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.MsrCarrierInfoList.Take(MsrEntireCarrierInfo.NumberOfCarriers).ToArray(),
                                                                  0,
                                                                  DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value);
            m_MacMeas.RefCarriers.Add(refCarrier);
        }

        /// <summary>
        /// Maximum-power reference, for the whole RFBW with one subblock or per subblock with two.
        /// The type decides whether subblock 2 reports to result slot 1.
        /// </summary>
        private void SetMaxSubblockRefCarrier(PowerRefTypeStateFactory.PowerRefType powerReferenceType, int maxNumOfSubblock, int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            if (maxNumOfSubblock > 2)
            {
                throw new NotImplementedException("Max Num of Subblock must be two or less");
            }

            if (maxNumOfSubblock == 1)
            {
                RefCarrier refCarrier = new RefCarrier();
                this.SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Max;
                refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.MsrCarrierInfoList.Take(MsrEntireCarrierInfo.NumberOfCarriers).ToArray(),
                                                                      0,
                                                                      DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value);
                // The list is empty when no carrier is measured and MeasAllRefCarriers is off. A
                // manual placeholder with NaN levels then keeps the reference from having no
                // carriers.
                if (refCarrier.CarrierParameters.Count == 0)
                {
                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                    refCarrier.PwrRef = NotaNumber;
                    refCarrier.PsdRef = NotaNumber;
                    refCarrier.PeakRef = NotaNumber;
                    RefCarrier.CarrierParameter carrierParam = new RefCarrier.CarrierParameter();
                    carrierParam.CarrierTableIndex = 0;
                    carrierParam.CenterFrequency = refCarrier.CenterFrequency;
                    carrierParam.Span = refCarrier.Span;
                    carrierParam.IntegBW = refCarrier.IntegBW;
                    carrierParam.ResultReferenceIndex = 0;
                    refCarrier.CarrierParameters.Add(carrierParam);
                }

                m_MacMeas.RefCarriers.Add(refCarrier);
            }
            else
            {
                // Subblocks are numbered from 1. The two flags tell whether every carrier in
                // subblock 1 or in subblock 2 is disabled.
                bool lowerCarrierDisabled = MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(1);
                bool upperCarrierDisabled = MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(2);

                double[] spanArray;
                double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

                for (int i = 0; i < maxNumOfSubblock; i++)
                {
                    RefCarrier refCarrier = new RefCarrier();
                    int carrierInfoSubblockIndex = i + 1;
                    this.SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                    string loSweepModeParamName = (refCarrier.AcqTech == AcquisitionTech.Sweep)
                                                        ? "ChanLOMode"
                                                        : "ChanLOModeFft";

                    // The LO mode is read up front; the auto branch below may replace it through
                    // SelectSweepTime.
                    ServiceLoModeType serviceLoModeType = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loSweepModeParamName)[device].Value;

                    // When exactly one subblock is fully disabled, each reference takes the whole
                    // channel sweep time unchanged instead of a share or a computed time.
                    if (lowerCarrierDisabled != upperCarrierDisabled)
                    {
                        refCarrier.SweepTime = m_ChanSweepTime[device].Value;
                    }
                    else if (refCarrier.SweepTimeState)
                    {
                        refCarrier.SweepTime = this.SelectSweepTime(refCarrier, device, out serviceLoModeType);
                    }
                    else
                    {
                        // Manual share by span, as in the carrier-index case: 0.03 over widths
                        // 2.0e7 and 1.0e7 gives 0.02 and 0.01.
                        double estimatedSweepTime = m_ChanSweepTime[device].Value * refCarrier.Span / totalSpan;
                        refCarrier.SweepTime = SweepTimeRule.CalcQuantizedSweepTime(
                                estimatedSweepTime,
                                refCarrier.CalcRefTraceLength,
                                refCarrier.Span);
                    }

                    refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(serviceLoModeType);

                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Max;

                    int carrierIndex = 0;

                    // Only MaxPwrCarrierInSubBlock sends subblock 2 to result slot 1.
                    // MaxPwrCarrier keeps slot 0 for both subblocks, so they feed one reference
                    // result.
                    if ((powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock) &&
                        (carrierInfoSubblockIndex == 2))
                    {
                        carrierIndex = 1;
                    }

                    refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.GetSubblockCarrierInfos(carrierInfoSubblockIndex),
                                                                          carrierIndex,
                                                                          DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value);
                    if (refCarrier.CarrierParameters.Count == 0)
                    {
                        // An empty subblock gets the manual NaN placeholder only for the
                        // in-subblock type or when both subblocks are disabled. Otherwise the
                        // reference is added with no carriers.
                        if (powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock ||
                            (lowerCarrierDisabled & upperCarrierDisabled))
                        {
                            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                            refCarrier.PwrRef = NotaNumber;
                            refCarrier.PsdRef = NotaNumber;
                            refCarrier.PeakRef = NotaNumber;
                            RefCarrier.CarrierParameter carrierParam = new RefCarrier.CarrierParameter();
                            carrierParam.CarrierTableIndex = 0;
                            carrierParam.CenterFrequency = refCarrier.CenterFrequency;
                            carrierParam.Span = refCarrier.Span;
                            carrierParam.IntegBW = refCarrier.IntegBW;
                            // The placeholder keeps the slot chosen above, so subblock 2 still
                            // reports to slot 1 under the in-subblock type.
                            carrierParam.ResultReferenceIndex = carrierIndex;
                            refCarrier.CarrierParameters.Add(carrierParam);
                        }
                    }
                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
        }

        /// <summary>
        /// Left-and-right reference. It picks one lower and one upper reference carrier, writes
        /// their indices to MaxCarrierPowerIndex and MaxCarrierPowerIndexSB2, and builds references
        /// for them, either per carrier or measure-all.
        /// </summary>
        private void SetLandRRefCarrier(int maxNumOfSubblock, int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            if (maxNumOfSubblock > 2)
            {
                throw new NotImplementedException("Max Num of Subblock must be two or less");
            }

            // UpdateMetrics skips writing these two parameters for LandRCarriers, so the values
            // set here are the ones that stay.
            IIntParameter maxPowerParam = DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex");
            IIntParameter maxPower2Param = DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2");

            int subblockNumber = 1;
            // In the inner case, the lower reference is taken from the top of subblock 1 and the
            // upper one from the bottom of subblock 2, so both sit next to the gap.
            if (SemUtilities.IsInnerMsr(DataDictionary))
            {
                double totalBw = 0.0;
                // The highest active carrier in subblock 1 is preferred; its channel spacing
                // counts toward totalBw.
                MsrSingleCarrierInfo lowerActiveCarrierInfo = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(subblockNumber);
                int lowerReferenceCarrierIndex;
                if (lowerActiveCarrierInfo != null)
                {
                    lowerReferenceCarrierIndex = lowerActiveCarrierInfo.Index;
                    totalBw += lowerActiveCarrierInfo.ChannelSpacing;

                }
                else
                {
                    // With no active carrier, the highest carrier in subblock 1 is used anyway,
                    // and the reference is marked manual further down.
                    MsrSingleCarrierInfo highestCarrierInfo = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(subblockNumber);
                    lowerReferenceCarrierIndex = highestCarrierInfo.Index;
                }

                maxPowerParam.Value = lowerReferenceCarrierIndex;

                subblockNumber++;
                int upperReferenceCarrierIndex = 0;
                // The upper reference falls back from the lowest active carrier in subblock 2, to
                // the lowest carrier there, to UpperCarrierIndex.
                MsrSingleCarrierInfo upperActiveCarrierInfo = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(subblockNumber);
                if (upperActiveCarrierInfo != null)
                {
                    upperReferenceCarrierIndex = upperActiveCarrierInfo.Index;
                    totalBw += upperActiveCarrierInfo.ChannelSpacing;
                }
                else
                {
                    MsrSingleCarrierInfo lowestCarrierInfo = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(subblockNumber);
                    if (lowestCarrierInfo != null)
                    {
                        upperReferenceCarrierIndex = lowestCarrierInfo.Index;
                    }
                    else
                    {
                        upperReferenceCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;
                    }
                }
                maxPower2Param.Value = upperReferenceCarrierIndex;

                // Measure-all builds one reference per subblock with every carrier listed, instead
                // of two single-carrier references.
                if (DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                {
                    this.SetLandRRefCarrierInnerMeasAll(maxNumOfSubblock, device, filterType, noiseBwRatio, lowerReferenceCarrierIndex, upperReferenceCarrierIndex, lowerActiveCarrierInfo, upperActiveCarrierInfo);
                }
                else
                {
                    RefCarrier refCarrier = new RefCarrier();
                    // The ratio splits the manual sweep time by active spacing. Spacings 5e6 and
                    // 1.5e7 give ratios 0.25 and 0.75. With only one active carrier, that carrier
                    // gets 1.0 and the missing side keeps the default 1.0.
                    double lowRefBwRatio = 1.0;
                    if (lowerActiveCarrierInfo != null)
                    {
                        lowRefBwRatio = (double)(lowerActiveCarrierInfo.ChannelSpacing) / totalBw;
                    }
                    this.GetSingleRefCarrier(ref refCarrier, lowerReferenceCarrierIndex, device, filterType, noiseBwRatio, lowRefBwRatio, 0);

                    // A side without an active carrier still gets a reference, but with manual NaN
                    // levels.
                    if (null == lowerActiveCarrierInfo)
                    {
                        refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                        refCarrier.PwrRef = NotaNumber;
                        refCarrier.PsdRef = NotaNumber;
                        refCarrier.PeakRef = NotaNumber;
                    }
                    m_MacMeas.RefCarriers.Add(refCarrier);

                    double highRefBwRatio = 1.0;
                    if (upperActiveCarrierInfo != null)
                    {
                        highRefBwRatio = (double)(upperActiveCarrierInfo.ChannelSpacing) / totalBw;
                    }
                    // The upper reference goes to result slot 1 so its offsets can be compared
                    // against it separately from slot 0.
                    this.GetSingleRefCarrier(ref refCarrier, upperReferenceCarrierIndex, device, filterType, noiseBwRatio, highRefBwRatio, 1);
                    if (null == upperActiveCarrierInfo)
                    {
                        refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                        refCarrier.PwrRef = NotaNumber;
                        refCarrier.PsdRef = NotaNumber;
                        refCarrier.PeakRef = NotaNumber;
                    }
                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
            else
            {
                // The outer case uses the lowest and highest active carriers over the whole
                // carrier list instead of the subblock edges.
                int lowerReferenceCarrierIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
                int upperReferenceCarrierIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;

                maxPowerParam.Value = lowerReferenceCarrierIndex;
                maxPower2Param.Value = upperReferenceCarrierIndex;

                if (DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                {
                    this.SetLandRRefCarrierOuterMeasAll(maxNumOfSubblock, device, filterType, noiseBwRatio, lowerReferenceCarrierIndex, upperReferenceCarrierIndex);
                }
                else
                {
                    RefCarrier refCarrier;
                    // When one carrier is both the lower and the upper reference, only one
                    // reference is built. Pair (0, 1) is recorded in ResultCopyPair, and that pair
                    // is the only thing tying result slot 1 to it.
                    if (lowerReferenceCarrierIndex == upperReferenceCarrierIndex)
                    {
                        refCarrier = new RefCarrier();
                        m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>(0, 1));
                        this.GetSingleRefCarrier(ref refCarrier, lowerReferenceCarrierIndex, device, filterType, noiseBwRatio, 1.0, 0);
                        // With every carrier disabled, the single reference falls back to manual
                        // NaN levels.
                        if (MsrEntireCarrierInfo.CheckAllCarriersDisable())
                        {
                            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.Manual;
                            refCarrier.PwrRef = NotaNumber;
                            refCarrier.PsdRef = NotaNumber;
                            refCarrier.PeakRef = NotaNumber;
                        }
                        m_MacMeas.RefCarriers.Add(refCarrier);
                    }
                    else
                    {
                        refCarrier = new RefCarrier();
                        // The channel spacings serve as weights. 5e6 and 2.0e7 sum to 2.5e7, so
                        // the lower reference gets 0.2 of the manual sweep time and the upper one
                        // 0.8.
                        double lowRefBwRatio = MsrEntireCarrierInfo.MsrCarrierInfoList[lowerReferenceCarrierIndex].ChannelSpacing;
                        double highRefBwRatio = MsrEntireCarrierInfo.MsrCarrierInfoList[upperReferenceCarrierIndex].ChannelSpacing;
                        double totalBw = lowRefBwRatio + highRefBwRatio;
                        this.GetSingleRefCarrier(ref refCarrier, lowerReferenceCarrierIndex, device, filterType, noiseBwRatio, lowRefBwRatio / totalBw, 0);
                        m_MacMeas.RefCarriers.Add(refCarrier);

                        refCarrier = new RefCarrier();
                        this.GetSingleRefCarrier(ref refCarrier, upperReferenceCarrierIndex, device, filterType, noiseBwRatio, highRefBwRatio / totalBw, 1);
                        m_MacMeas.RefCarriers.Add(refCarrier);
                    }
                }
            }
        }

        /// <summary>
        /// for maxNumOfSubblock ==2 two reference carriers are used to configure the measurement.
        /// </summary>
        private void SetLandRRefCarrierInnerMeasAll(int maxNumOfSubblock, int device, MAC.Sem.FilterType filterType, double noiseBwRatio, int lowerCarrierIndex, int upperCarrierIndex, MsrSingleCarrierInfo lowerCarrierInfo, MsrSingleCarrierInfo upperCarrierInfo)
        {
            // Spans and their total are computed once for both subblocks, and each subblock
            // reference is then built the same way as in the carrier-index measure-all path.
            double[] spanArray;
            double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

            for (int i = 0; i < maxNumOfSubblock; i++)
            {
                RefCarrier refCarrier = new RefCarrier();
                int carrierInfoSubblockIndex = i + 1;
                this.SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                ServiceLoModeType serviceLoModeType;
                if (refCarrier.SweepTimeState)
                {
                    refCarrier.SweepTime = this.SelectSweepTime(refCarrier, device, out serviceLoModeType);
                }
                else
                {
                    double estimatedSweepTime = m_ChanSweepTime[device].Value * refCarrier.Span / totalSpan;
                    refCarrier.SweepTime = SweepTimeRule.CalcQuantizedSweepTime(
                            estimatedSweepTime,
                            refCarrier.CalcRefTraceLength,
                            refCarrier.Span);

                    string loSweepModeParamName = (refCarrier.AcqTech == AcquisitionTech.Sweep)
                                                        ? "ChanLOMode"
                                                        : "ChanLOModeFft";
                    serviceLoModeType = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loSweepModeParamName)[device].Value;
                }

                refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(serviceLoModeType);
               

                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;
                // Every carrier in the subblock is listed with result slot -1. The loop below
                // promotes only the lower and upper reference carriers, to slots 0 and 1.
                refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.GetSubblockCarrierInfos(carrierInfoSubblockIndex),
                                                                      UnusedResultReferenceIndex,
                                                                      true,
                                                                      false);

                for (int carrierIndex = 0; carrierIndex < refCarrier.CarrierParameters.Count; carrierIndex++)
                {
                    if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == lowerCarrierIndex)
                    {
                        // Slot 0 is assigned only if an active lower carrier was found. A fallback
                        // carrier stays at -1 and so does not act as a reference.
                        if (lowerCarrierInfo != null)
                        {
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 0);
                        }

                        // A single carrier serving as both references is recorded as pair (0, 1),
                        // the same way as in the outer per-carrier path.
                        if (lowerCarrierIndex == upperCarrierIndex)
                        {
                            m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>(0, 1));
                        }
                    }
                    else if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == upperCarrierIndex)
                    {
                        // The upper reference gets slot 1 under the same active-carrier condition.
                        if (upperCarrierInfo != null)
                        {
                            SetRefCarrierIndex(ref refCarrier, carrierIndex, 1);
                        }
                    }
                }

                m_MacMeas.RefCarriers.Add(refCarrier);
            }
        }

        /// <summary>
        /// For maxNumOfSubblock ==2 , two reference carriers are used to configure the measurement
        /// </summary>
        private void SetLandRRefCarrierOuterMeasAll(int maxNumOfSubblock, int device, MAC.Sem.FilterType filterType, double noiseBwRatio, int lowerCarrierIndex, int upperCarrierIndex)
        {
            // Outer measure-all L&R. With one subblock it makes one RFBW reference holding every
            // carrier; with two, one reference per subblock.
            if (maxNumOfSubblock == 1)
            {
                RefCarrier refCarrier = new RefCarrier();
                this.SetRFBWRefCarrier(ref refCarrier, device, filterType, noiseBwRatio);
                refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;
                refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.MsrCarrierInfoList.Take(MsrEntireCarrierInfo.NumberOfCarriers).ToArray(),
                                                                      UnusedResultReferenceIndex,
                                                                      true,
                                                                      false);
                // When every carrier is disabled, no entry is promoted, so all carrier parameters
                // keep result slot -1.
                if (!MsrEntireCarrierInfo.CheckAllCarriersDisable())
                {
                    for (int i = 0; i < refCarrier.CarrierParameters.Count; i++)
                    {
                        if (refCarrier.CarrierParameters[i].CarrierTableIndex == lowerCarrierIndex)
                        {
                            SetRefCarrierIndex(ref refCarrier, i, 0);
                            if (lowerCarrierIndex == upperCarrierIndex)
                            {
                                m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>(0, 1));
                            }
                        }
                        else if (refCarrier.CarrierParameters[i].CarrierTableIndex == upperCarrierIndex)
                        {
                            SetRefCarrierIndex(ref refCarrier, i, 1);
                        }
                    }
                }
                m_MacMeas.RefCarriers.Add(refCarrier);
            }
            else
            {
                // The two-subblock path repeats the per-subblock reference construction used by
                // the other measure-all helpers.
                double[] spanArray;
                double totalSpan = CreateSpanArray(maxNumOfSubblock, out spanArray);

                for (int i = 0; i < maxNumOfSubblock; i++)
                {
                    RefCarrier refCarrier = new RefCarrier();
                    int carrierInfoSubblockIndex = i + 1;
                    this.SetSubblockRefCarrier(ref refCarrier, device, filterType, noiseBwRatio, spanArray, i);

                    ServiceLoModeType serviceLoModeType;
                    if (refCarrier.SweepTimeState)
                    {
                        refCarrier.SweepTime = this.SelectSweepTime(refCarrier, device, out serviceLoModeType);
                    }
                    else
                    {
                        double estimatedSweepTime = m_ChanSweepTime[device].Value * refCarrier.Span / totalSpan;
                        refCarrier.SweepTime = SweepTimeRule.CalcQuantizedSweepTime(
                                estimatedSweepTime,
                                refCarrier.CalcRefTraceLength,
                                refCarrier.Span);

                        string loSweepModeParamName = (refCarrier.AcqTech == AcquisitionTech.Sweep)
                                                            ? "ChanLOMode"
                                                            : "ChanLOModeFft";

                        serviceLoModeType = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loSweepModeParamName)[device].Value;
                    }

                    refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(serviceLoModeType);
                    refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;
                    refCarrier.CarrierParameters = CreateCarrierParameter(MsrEntireCarrierInfo.GetSubblockCarrierInfos(carrierInfoSubblockIndex),
                                                                          UnusedResultReferenceIndex,
                                                                          true,
                                                                          false);

                    for (int carrierIndex = 0; carrierIndex < refCarrier.CarrierParameters.Count; carrierIndex++)
                    {
                        if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == lowerCarrierIndex)
                        {
                            // Here the test is the carrier's own MeasureOn flag rather than an
                            // active-carrier lookup, so an unmeasured reference carrier keeps -1.
                            if (MsrEntireCarrierInfo.MsrCarrierInfoList[refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex].MeasureOn)
                            {
                                SetRefCarrierIndex(ref refCarrier, carrierIndex, 0);
                            }

                            if (lowerCarrierIndex == upperCarrierIndex)
                            {
                                m_MacMeas.ResultCopyPair.Add(new KeyValuePair<int, int>(0, 1));
                            }
                        }
                        else if (refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex == upperCarrierIndex)
                        {
                            if (MsrEntireCarrierInfo.MsrCarrierInfoList[refCarrier.CarrierParameters[carrierIndex].CarrierTableIndex].MeasureOn)
                            {
                                SetRefCarrierIndex(ref refCarrier, carrierIndex, 1);
                            }
                        }
                    }

                    m_MacMeas.RefCarriers.Add(refCarrier);
                }
            }
        }

        /// <summary>
        /// Computes the auto sweep time for a reference built from RFBW or subblock geometry. It
        /// uses the reference's own center, span, RBW, VBW and trace length, and returns the LO
        /// mode chosen with it.
        /// </summary>
        private double SelectSweepTime(RefCarrier refCarrier, int device, out ServiceLoModeType loModeType)
        {
            double sweepTime;
            if (refCarrier.AcqTech == AcquisitionTech.Sweep)
            {
                MsrSemRefChannelSweepTimeDepInfo.CalculateCoupledSweepTime(
                    this._dataDictionary,
                    refCarrier.CenterFrequency,
                    refCarrier.Span,
                    refCarrier.ResBW,
                    refCarrier.VideoBW,
                    refCarrier.CalcRefTraceLength,
                    device,
                    _sweepTimeRule,
                    out sweepTime,
                    out loModeType);
            }
            else
            {
                // For FFT acquisition the coupled calculation also yields an FFT time, which is
                // not used; only the sweep time and LO mode come back.
                double fftTime;
                MsrSemRefChannelFftTimeDepInfo.CalculateCoupledFftTime(
                    this._dataDictionary,
                    refCarrier.CenterFrequency,
                    refCarrier.Span,
                    refCarrier.ResBW,
                    refCarrier.VideoBW,
                    refCarrier.CalcRefTraceLength,
                    device,
                    out sweepTime,
                    out fftTime,
                    out loModeType);
            }

            return sweepTime;
        }

        /// <summary>
        /// Reads the entry, sets its result slot and stores it back at the same position, so the
        /// change is made in the list itself.
        /// </summary>
        private static void SetRefCarrierIndex(ref RefCarrier refCarrier, int carrierParamIndex, int resultRefIndex = 0)
        {
            RefCarrier.CarrierParameter carrierParam = refCarrier.CarrierParameters[carrierParamIndex];
            carrierParam.ResultReferenceIndex = resultRefIndex;
            refCarrier.CarrierParameters[carrierParamIndex] = carrierParam;
        }

        /// <summary>
        /// Builds a reference around one carrier. Its span is the carrier's channel spacing, its
        /// integration bandwidth is the carrier's SEM integration bandwidth, and it holds one
        /// carrier parameter with the given result slot.
        /// </summary>
        private void GetSingleRefCarrier(ref RefCarrier refCarrier, int carrierIndex, int deviceIndex, MAC.Sem.FilterType filterType, double noiseBwRatio, double spanRatio, int resultReferenceIndex)
        {
            MsrSingleCarrierInfo measCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            RefCarrier.CarrierParameter carrierParam = new RefCarrier.CarrierParameter();
            carrierParam.CarrierTableIndex = carrierIndex;
            carrierParam.CenterFrequency = measCarrierInfo.CarrierFrequency;
            carrierParam.Span = measCarrierInfo.ChannelSpacing;
            carrierParam.IntegBW = measCarrierInfo.SEM_IntegBW;
            carrierParam.FilterState = measCarrierInfo.SEM_ACP_Method;
            // Every carrier parameter built here and in CreateCarrierParameter uses the same fixed
            // alpha of 0.22 next to the carrier's SEM_ACP_Method filter state.
            carrierParam.FilterAlpha = 0.22;
            carrierParam.ResultReferenceIndex = resultReferenceIndex;
            refCarrier.CenterFrequency = carrierParam.CenterFrequency;
            refCarrier.Span = carrierParam.Span;
            refCarrier.IntegBW = carrierParam.IntegBW;
            refCarrier.ResBW = m_ChanResBW[deviceIndex].Value;
            refCarrier.VideoBW = m_ChanVideoBW[deviceIndex].Value;
            refCarrier.FilterType = filterType;
            refCarrier.NoiseBWRatio = noiseBwRatio;
            // The trace length comes from a per-carrier MSR sweep-point calculation, while the
            // RFBW and subblock references use a span-based calculation.
            refCarrier.CalcRefTraceLength = SemUtilities.CalculateSweepPointsMsr(base.DataDictionary, carrierIndex, deviceIndex);
            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech((SemSweepType)this.m_ChanSweepType[deviceIndex].Value);
            refCarrier.SweepTimeState = this.m_ChanSweepTimeAuto[deviceIndex].Value;

            ServiceLoModeType serviceLoModeType;
            // With auto sweep time, the coupled calculation runs on the carrier index and device,
            // so the time fits this carrier rather than the whole channel span.
            if (refCarrier.SweepTimeState)
            {
                double sweepTimeEstimated;

                if (refCarrier.AcqTech == AcquisitionTech.Sweep)
                {
                    MsrSemRefChannelSweepTimeDepInfo.CalculateCoupledSweepTime(
                        this.DataDictionary,
                        carrierIndex,
                        deviceIndex,
                        _sweepTimeRule,
                        out sweepTimeEstimated,
                        out serviceLoModeType);
                }
                else
                {
                    double fftTimeEstimated;
                    MsrSemRefChannelFftTimeDepInfo.CalculateCoupledFftTime(
                        this.DataDictionary,
                        carrierIndex,
                        deviceIndex,
                        out sweepTimeEstimated,
                        out fftTimeEstimated,
                        out serviceLoModeType);
                }

                refCarrier.SweepTime = sweepTimeEstimated;
            }
            else
            {
                // With manual sweep time, the channel time is scaled by spanRatio and quantized. A
                // 0.04 sweep time at ratio 0.25 asks for 0.01, before quantizing to this trace
                // length and span.
                double estimatedSweepTime = m_ChanSweepTime[deviceIndex].Value * spanRatio;
                refCarrier.SweepTime = SweepTimeRule.CalcQuantizedSweepTime(estimatedSweepTime, refCarrier.CalcRefTraceLength, refCarrier.Span);

                string loSweepModeParamName = (refCarrier.AcqTech == AcquisitionTech.Sweep)
                                                    ? "ChanLOMode"
                                                    : "ChanLOModeFft";

                serviceLoModeType = (ServiceLoModeType)DataDictionary.SafeGet<IEnumParameterArray>(loSweepModeParamName)[deviceIndex].Value;
            }

            // Both branches set serviceLoModeType before this conversion, so the LO mode always
            // matches the chosen path.
            refCarrier.LoMode = SweepTimeLimitDepInfo.ConvertToPhyEnumsLOMode(serviceLoModeType);

            // Defaults to RFBandWidth. Callers overwrite PowerReferenceType and the levels when
            // the carrier turns out to be inactive.
            refCarrier.PowerReferenceType = PowerReferenceTypeEnum.RFBandWidth;

            refCarrier.AverageType = ConvertAverageType((SemAverageType)this._refAverageType.Value);
            // A fresh list replaces any earlier one, so a RefCarrier reused across calls ends up
            // holding only this carrier.
            refCarrier.CarrierParameters = new List<RefCarrier.CarrierParameter>();
            refCarrier.CarrierParameters.Add(carrierParam);
        }

        /// <summary>
        /// Fills a reference spanning the whole RFBW around its center, with channel RBW, VBW and
        /// sweep time for the device. It does not set carrier parameters or the reference type,
        /// which callers add afterwards.
        /// </summary>
        private void SetRFBWRefCarrier(ref RefCarrier refCarrier, int device, MAC.Sem.FilterType filterType, double noiseBwRatio)
        {
            refCarrier.CenterFrequency = MsrEntireCarrierInfo.RFBWCenterFrequency;
            refCarrier.Span = MsrEntireCarrierInfo.RFBW;
            refCarrier.IntegBW = refCarrier.Span;
            refCarrier.ResBW = this.m_ChanResBW[device].Value;
            refCarrier.VideoBW = this.m_ChanVideoBW[device].Value;
            refCarrier.FilterType = filterType;
            refCarrier.NoiseBWRatio = noiseBwRatio;
            // The trace length is worked out for the RFBW span, not for the channel span
            // parameter.
            refCarrier.CalcRefTraceLength = SemUtilities.CalculateSweepPoints(base.DataDictionary, refCarrier.Span, device);

            refCarrier.SweepTimeState = this.m_ChanSweepTimeAuto[device].Value;
            refCarrier.SweepTime = this.m_ChanSweepTime[device].Value;
            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech((SemSweepType)this.m_ChanSweepType[device].Value);
            // SetAcqTechAndLOMode gets both the sweep and FFT LO modes and picks by sweep type.
            // AcqTech is already set on the line before.
            SetAcqTechAndLOMode(ref refCarrier,
                                (SemSweepType)this.m_ChanSweepType[device].Value, 
                                (ServiceLoModeType)this.DataDictionary.SafeGet<IEnumParameterArray>("ChanLOMode")[device].Value,
                                (ServiceLoModeType)this.DataDictionary.SafeGet<IEnumParameterArray>("ChanLOModeFft")[device].Value);
            refCarrier.AverageType = ConvertAverageType((SemAverageType)this._refAverageType.Value);
        }

        /// <summary>
        /// Returns the summed bandwidth of subblocks 1 to maxNumOfSubblock and fills spanArray in
        /// the same order. Widths of 2.0e7 and 1.0e7 give [2.0e7, 1.0e7] and 3.0e7.
        /// </summary>
        private double CreateSpanArray(int maxNumOfSubblock, out double[] spanArray)
        {
            spanArray = new double[maxNumOfSubblock];
            double totalSpan = 0.0;
            for (int i = 0; i < spanArray.Length; i++)
            {
                spanArray[i] = MsrEntireCarrierInfo.SubBlockBw(i + 1);
                totalSpan += spanArray[i];
            }
            return totalSpan;
        }

        /// <summary>
        /// Fills a subblock reference from the subblock center and the span given by spanArray. It
        /// sets neither SweepTime nor LoMode, so every caller must set both afterwards.
        /// </summary>
        private void SetSubblockRefCarrier(ref RefCarrier refCarrier, int device, MAC.Sem.FilterType filterType, double noiseBwRatio, double[] spanArray, int loopIndex)
        {
            int subblockIndex = loopIndex + 1;
            refCarrier.CenterFrequency = MsrEntireCarrierInfo.SubBlockCenterFreq(subblockIndex);
            refCarrier.Span = spanArray[loopIndex];
            refCarrier.IntegBW = refCarrier.Span;
            refCarrier.ResBW = this.m_ChanResBW[device].Value;
            refCarrier.VideoBW = this.m_ChanVideoBW[device].Value;
            refCarrier.FilterType = filterType;
            refCarrier.NoiseBWRatio = noiseBwRatio;
            refCarrier.CalcRefTraceLength = SemUtilities.CalculateSweepPoints(base.DataDictionary, refCarrier.Span, device);

            refCarrier.AcqTech = SemUtilities.ConvertToAcquisitionTech((SemSweepType)this.m_ChanSweepType[device].Value);
            refCarrier.SweepTimeState = this.m_ChanSweepTimeAuto[device].Value;
            refCarrier.AverageType = ConvertAverageType((SemAverageType)this._refAverageType.Value);
        }

        /// <summary>
        /// Turns carrier info entries into carrier parameters. The result slot of each comes from
        /// GetRefResultIndex, and a carrier is skipped unless it is measured or forceAddCar is set.
        /// </summary>
        private List<RefCarrier.CarrierParameter> CreateCarrierParameter(IList<MsrSingleCarrierInfo> carrierInfoList,
                                                                         int resultReferenceIndex,
                                                                         bool forceAddCar = false,
                                                                         bool checkRefIndex = false,
                                                                         int powerRefCarrierIndex = UnusedResultReferenceIndex)
        {
            List<RefCarrier.CarrierParameter> carriers = new List<RefCarrier.CarrierParameter>();

            foreach (MsrSingleCarrierInfo value in carrierInfoList)
            {
                // With forceAddCar set, disabled carriers are listed too; GetRefResultIndex still
                // gives them slot -1.
                if (value.MeasureOn || forceAddCar)
                {
                    RefCarrier.CarrierParameter carParam = new RefCarrier.CarrierParameter();

                    carParam.CarrierTableIndex = value.Index;
                    carParam.CenterFrequency = value.CarrierFrequency;
                    carParam.Span = value.ChannelSpacing;
                    carParam.IntegBW = value.SEM_IntegBW;
                    carParam.FilterState = value.SEM_ACP_Method;
                    carParam.FilterAlpha = 0.22;
                    carParam.ResultReferenceIndex = GetRefResultIndex(value.MeasureOn, checkRefIndex, value.Index, powerRefCarrierIndex, resultReferenceIndex);

                    carriers.Add(carParam);
                }
            }

            return carriers;
        }

        /// <summary>
        /// Slot rules: an unmeasured carrier gets -1. A measured carrier gets resultReferenceIndex
        /// when checkRefIndex is off, or when its index equals powerRefCarrierIndex, and -1
        /// otherwise. Example: checkRefIndex on, power reference 2, carrier 3 measured, gives -1.
        /// </summary>
        private int GetRefResultIndex(bool measOn, bool checkRefIndex, int carrierInfoIndex, int powerRefCarrierIndex, int resultReferenceIndex)
        {
            int refResultIndex = UnusedResultReferenceIndex;

            if (measOn)
            {
                if (!checkRefIndex || (checkRefIndex && carrierInfoIndex == powerRefCarrierIndex))
                {
                    refResultIndex = resultReferenceIndex;
                }
            }

            return refResultIndex;
        }

        /// <summary>
        /// Chooses between the inner-offset family read from the DataDictionary and the outer
        /// arrays passed in by the base, then builds every OffsetParameter in SetOffsetParameters.
        /// </summary>
        protected override void SetEachMacOffsetParameters( List<OffsetParameter> offsets
            , IEnumParameter offsetFreqDefine
            , IFrequencyParameter chanSpan
            , IIntParameterArray sweepPointsArray
            , IEnumParameterArray offsetSideArray
            , IBooleanParameterArray offsetStateArray
            , IFrequencyParameterArray offsetStartFrequencyArray
            , IFrequencyParameterArray offsetStopFrequencyArray
            , IIntParameterArray offsetMeasBWArray
            , IFrequencyParameterArray offsetResolutionBWArray
            , IRelativeAmplitudeParameterArray offsetRelativeAttenuationArray
            , ITimeParameterArray offsetSweepTimeArray
            , IBooleanParameterArray offsetSweepTimeAutoArray
            , IEnumParameterArray offsetSweepTypeArray
            , IEnumParameterArray offsetRbwFilterType
            , IFrequencyParameterArray offsetVideoBWArray
            , IAmplitudeParameterArray offsetLimitAbsStartArray
            , IAmplitudeParameterArray offsetLimitAbsStopArray
            , IRelativeAmplitudeParameterArray offsetLimitRelStartArray
            , IRelativeAmplitudeParameterArray offsetLimitRelStopArray
            , IEnumParameterArray offsetLimitFailMaskArray
            , IEnumParameterArray offsetLoModeArray
            , IEnumParameterArray offsetLoModeFftArray)
        {
            int maxNumOfSubblock = SemUtilities.MaxNumOfSubblock(base.DataDictionary);

            // Inner offsets are picked by SemUtilities.IsInnerMsr. Their arrays come from the
            // DataDictionary by name, while the caller's arrays describe outer offsets only.
            if (SemUtilities.IsInnerMsr(base.DataDictionary))
            {
                if (this.m_Device.Value == RadioDevice.BTS)
                {
                    // BTS inner offsets use element 0 of "InnerOffsetFreqDefineArray" and
                    // m_sweepPointsInnerBts. The caller's relative attenuation array is passed on,
                    // but SetOffsetParameters sets RelAtten to 0 for inner offsets.
                    this.SetOffsetParameters(offsets, this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0], chanSpan, m_sweepPointsInnerBts, this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS"), this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS"), this.DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS"), offsetRelativeAttenuationArray, this.DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeBTS"), this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetSweepTimeAutoBTS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSweepTypeBTS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS"), this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStartBTS"), this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStopBTS"), this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStartBTS"), this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStopBTS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLimitFailMaskBTS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayBTS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayBTS"), maxNumOfSubblock, true);
                }
                else
                {
                    // MS inner offsets use element 1 of the define array and the MS inner
                    // sweep-point array.
                    this.SetOffsetParameters(offsets, this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1], chanSpan, m_sweepPointsInnerMs, this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideMS"), this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS"), this.DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS"), offsetRelativeAttenuationArray, this.DataDictionary.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeMS"), this.DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetSweepTimeAutoMS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSweepTypeMS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS"), this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS"), this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStartMS"), this.DataDictionary.SafeGet<IAmplitudeParameterArray>("InnerOffsetLimitAbsStopMS"), this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStartMS"), this.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("InnerOffsetLimitRelStopMS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLimitFailMaskMS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeArrayMS"), this.DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetLOModeFftArrayMS"), maxNumOfSubblock, true);
                }
            }
            else
            {
                // Outer offsets go straight through with the caller's arrays.
                this.SetOffsetParameters(offsets, offsetFreqDefine, chanSpan, sweepPointsArray, offsetSideArray, offsetStateArray, offsetStartFrequencyArray, offsetStopFrequencyArray, offsetMeasBWArray, offsetResolutionBWArray, offsetRelativeAttenuationArray, offsetSweepTimeArray, offsetSweepTimeAutoArray, offsetSweepTypeArray, offsetRbwFilterType, offsetVideoBWArray, offsetLimitAbsStartArray, offsetLimitAbsStopArray, offsetLimitRelStartArray, offsetLimitRelStopArray, offsetLimitFailMaskArray, offsetLoModeArray, offsetLoModeFftArray, maxNumOfSubblock, false);
            }
        }

        /// <summary>
        /// Appends OffsetParameter entries for each offset that is on, one per enabled side. Inner
        /// offsets are placed relative to the subblock centers around the gap; outer offsets
        /// relative to the center frequency. All frequencies are kept within the ActiveDB clip
        /// bounds.
        /// </summary>
        private void SetOffsetParameters(List<OffsetParameter> offsets, IEnumParameter offsetFreqDefine, IFrequencyParameter chanSpan, IIntParameterArray sweepPointsArray, IEnumParameterArray offsetSideArray, IBooleanParameterArray offsetStateArray, IFrequencyParameterArray offsetStartFrequencyArray, IFrequencyParameterArray offsetStopFrequencyArray, IIntParameterArray offsetMeasBWArray, IFrequencyParameterArray offsetResolutionBWArray, IRelativeAmplitudeParameterArray offsetRelativeAttenuationArray, ITimeParameterArray offsetSweepTimeArray, IBooleanParameterArray offsetSweepTimeAutoArray, IEnumParameterArray offsetSweepTypeArray, IEnumParameterArray offsetRbwFilterType, IFrequencyParameterArray offsetVideoBWArray, IAmplitudeParameterArray offsetLimitAbsStartArray, IAmplitudeParameterArray offsetLimitAbsStopArray, IRelativeAmplitudeParameterArray offsetLimitRelStartArray, IRelativeAmplitudeParameterArray offsetLimitRelStopArray, IEnumParameterArray offsetLimitFailMaskArray, IEnumParameterArray offsetLoModeArray, IEnumParameterArray offsetLoModeFftArray, int maxNumOfSubblock, bool isInner)
        {
            //// Initialize some variables to NotaNumber unless the measurement instance is configured for inner offsets.
            //// makes the result more obvious.
            double lowerCarrierCenterFrequency = double.NaN;
            double upperCarrierCenterFrequency = double.NaN;
            double lowerCarrierChannelSpacing = double.NaN;
            double upperCarrierChannelSpacing = double.NaN;
            // The index defaults of 0 and the zero center and span are used only by the branch
            // that does not overwrite them.
            int lowerCarrierIndex = 0;
            int upperCarrierIndex = 0;
            double centerFrequency = 0.0;
            double spanValue = 0.0;

            if (isInner)
            {
                // The inner carrier positions are filled only for exactly two subblocks; with any
                // other count they keep the NaN set above.
                if (maxNumOfSubblock == 2)
                {
                    lowerCarrierCenterFrequency = MsrEntireCarrierInfo.SubBlockCenterFreq(1);
                    upperCarrierCenterFrequency = MsrEntireCarrierInfo.SubBlockCenterFreq(2);

                    lowerCarrierChannelSpacing = MsrEntireCarrierInfo.SubBlockBw(1);
                    upperCarrierChannelSpacing = MsrEntireCarrierInfo.SubBlockBw(2);

                    // The carrier next to the gap on each side: the highest in subblock 1 and the
                    // lowest in subblock 2.
                    lowerCarrierIndex = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;
                    upperCarrierIndex = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2).Index;
                }
            }
            else
            {
                // Outer offsets are measured from the measurement center frequency and the channel
                // span passed in.
                centerFrequency = CenterFrequencyDataObject.Value;
                spanValue = chanSpan.Value;
            }

            PowerRefTypeStateFactory.PowerRefType powerReferenceType =
                (PowerRefTypeStateFactory.PowerRefType)this.DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;

            // The hardware clip bounds come from ActiveDB. Every computed start and stop below is
            // clamped to them.
            ActiveDatabase db = this.DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
            double cfHwClipMax = (double)db["CurrentCfHwClipMax"];
            double cfHwClipMin = (double)db["CurrentCfHwClipMin"];

            // Configure each offset
            for (int i = 0; i < offsetStateArray.Size; i++)
            {
                // Disabled offsets add nothing, so the offsets list holds only enabled sides.
                if (offsetStateArray[i].Value == true)
                {
                    // Configure the negative side of the offset
                    if ((OffsetSide)offsetSideArray[i].Value != OffsetSide.Positive)
                    {
                        // The negative side is built for any side setting other than Positive.
                        OffsetParameter offset = new OffsetParameter();

                        // The inner negative side extends downwards from the subblock 2 center
                        // into the gap, so its relative frequencies are computed with subblock 2's
                        // center, bandwidth and carrier index.
                        if (isInner)
                        {
                            double relativeStartFrequency;    // Relative start frequency in respect to center frequency.
                            double relativeStopFrequency;     // Relative stop frequency in respect to center frequency.

                            SemUtilities.CalcRelativeInnerStartAndStopFreqMsr(
                                    offsetStartFrequencyArray[i].Value,
                                    offsetStopFrequencyArray[i].Value,
                                    offsetMeasBWArray[i].Value,
                                    offsetResolutionBWArray[i].Value,
                                    (InnerOffsetFreqDefineType)offsetFreqDefine.Value,
                                    out relativeStartFrequency,
                                    out relativeStopFrequency,
                                    upperCarrierCenterFrequency,
                                    upperCarrierChannelSpacing,
                                    upperCarrierIndex);

                            offset.RefCarrierIndex = this.GetRefCarrierIndexForInnerOffset(powerReferenceType, true);
                            // Negative sides mirror the range: start = center minus relative stop,
                            // stop = center minus relative start. Start is kept at or above the
                            // clip minimum, and stop at or above the minimum plus 100, so a fully
                            // clipped offset still spans 100.
                            offset.StartFreq = System.Math.Max(upperCarrierCenterFrequency - relativeStopFrequency, cfHwClipMin);
                            offset.StopFreq = System.Math.Max(upperCarrierCenterFrequency - relativeStartFrequency, cfHwClipMin + 100.0);
                            offset.RelAtten = 0.0;
                            // Inner offsets read sweep points at i, matching
                            // m_sweepPointsInnerBts[i] in the dependency setup.
                            offset.CalcTraceLength = sweepPointsArray[i].Value;
                        }
                        else
                        {
                            double relativeStartFrequency;    // Relative start frequency in respect to chanFreq.
                            double relativeStopFrequency;     // Relative stop frequency in respect to chanFreq.

                            SemUtilities.CalcRelativeStartAndStopFreqMsr(
                                        offsetStartFrequencyArray[i].Value,
                                        offsetStopFrequencyArray[i].Value,
                                        offsetMeasBWArray[i].Value,
                                        offsetResolutionBWArray[i].Value,
                                        (OffsetFreqDefineType)offsetFreqDefine.Value,
                                        out relativeStartFrequency,
                                        out relativeStopFrequency,
                                        MsrEntireCarrierInfo.LowerCarrierIndex,
                                        centerFrequency,
                                        spanValue);

                            // The outer reference slot depends on the reference type and subblock
                            // count. Lower offsets always use slot 0.
                            offset.RefCarrierIndex = this.GetRefCarrierIndexForOuterOffset(powerReferenceType, maxNumOfSubblock, false);
                            // Example: center 2.00e9 with relative start 5e6 and stop 1.0e7 gives
                            // start 1.990e9 and stop 1.995e9, before clipping.
                            offset.StartFreq = System.Math.Max(centerFrequency - relativeStopFrequency, cfHwClipMin);
                            offset.StopFreq = System.Math.Max(centerFrequency - relativeStartFrequency, cfHwClipMin + 100.0);
                            offset.RelAtten = offsetRelativeAttenuationArray[i].Value;
                            // Outer offsets read sweep points at i + 1, the same shift as
                            // m_sweepPointsBts[i + 1] in the time-limit entries.
                            offset.CalcTraceLength = sweepPointsArray[i + 1].Value;
                        }

                        // Result slots 0 and 1 belong to the reference carriers. Offset i puts its
                        // negative side at 2i+2 and its positive side at 2i+3, so offset 0 fills
                        // slots 2 and 3.
                        offset.ResultOffsetIndex = (i * 2) + 2;
                        offset.IsNeg = true;
                        offset.IsInner = isInner;
                        // Time, auto state and RBW are shared by both sides of the offset.
                        offset.SweepTime = offsetSweepTimeArray[i].Value;
                        offset.SweepTimeState = offsetSweepTimeAutoArray[i].Value;
                        offset.ResBW = offsetResolutionBWArray[i].Value;
                        SetAcqTechAndLOMode(ref offset,
                                            (SemSweepType)offsetSweepTypeArray[i].Value,
                                            (ServiceLoModeType)offsetLoModeArray[i].Value,
                                            (ServiceLoModeType)offsetLoModeFftArray[i].Value);
                        offset.AverageType = ConvertAverageType((SemAverageType)this._offsetAverageType.Value);

                        // An unknown offset filter type falls back to Gaussian after the assert
                        // instead of throwing, unlike the channel filter in
                        // SetMacChannelParameters.
                        switch ((FilterType)offsetRbwFilterType[i].Value)
                        {
                            case FilterType.Gaussian:
                                offset.RbwFilterType = MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                            case FilterType.Flattop:
                                offset.RbwFilterType = MAC.Sem.FilterType.Flattop;
                                offset.NoiseBWRatio = GetNbwRatio(FilterType.Flattop, offsetResolutionBWArray[i].Value);
                                break;
                            default:
                                AssertUtil.DebugAssert("Unknown Filter Type", false);
                                offset.RbwFilterType = MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                        }

                        offset.VideoBW = offsetVideoBWArray[i].Value;
                        offset.MeasBW = offsetMeasBWArray[i].Value;
                        // Since the negative side runs from center minus stop to center minus
                        // start, its low-frequency end matches the user's stop. The absolute and
                        // relative limits are therefore given in swapped order, so LimitStart
                        // stays at the offset's lower frequency.
                        offset.LimitAbsStart = offsetLimitAbsStopArray[i].Value;
                        offset.LimitAbsStop = offsetLimitAbsStartArray[i].Value;
                        offset.LimitRelStart = offsetLimitRelStopArray[i].Value;
                        offset.LimitRelStop = offsetLimitRelStartArray[i].Value;
                        offset.FailMask = (FailMask)offsetLimitFailMaskArray[i].Value;
                        // With more than one measurement bandwidth, the range is widened by half
                        // of (MeasBW - 1) times RBW on each side. MeasBW 5 and RBW 1e5 widen it by
                        // 2e5. On this side only the start is clipped.
                        if (offset.MeasBW > 1)
                        {
                            double bwCenter = (offset.MeasBW - 1) * offset.ResBW * 0.5;
                            offset.StartFreqMultiRbw = System.Math.Max(offset.StartFreq - bwCenter, cfHwClipMin);
                            offset.StopFreqMultiRbw = offset.StopFreq + bwCenter;
                        }

                        offsets.Add(offset);
                    }

                    // Configure the positive side of the offset
                    if ((int)(OffsetSide)offsetSideArray[i].Value != (int)OffsetSide.Negative)
                    {
                        // The positive side is built for any side setting other than Negative, so
                        // a setting that is neither gives both sides.
                        OffsetParameter offset = new OffsetParameter();

                        // The inner positive side extends upwards from the subblock 1 center into
                        // the gap, using subblock 1's center, bandwidth and carrier index.
                        if (isInner)
                        {
                            double relativeStartFrequency;    // Relative start frequency in respect to center frequency.
                            double relativeStopFrequency;     // Relative stop frequency in respect to center frequency.

                            SemUtilities.CalcRelativeInnerStartAndStopFreqMsr(
                                    offsetStartFrequencyArray[i].Value,
                                    offsetStopFrequencyArray[i].Value,
                                    offsetMeasBWArray[i].Value,
                                    offsetResolutionBWArray[i].Value,
                                    (InnerOffsetFreqDefineType)offsetFreqDefine.Value,
                                    out relativeStartFrequency,
                                    out relativeStopFrequency,
                                    lowerCarrierCenterFrequency,
                                    lowerCarrierChannelSpacing,
                                    lowerCarrierIndex);

                            offset.RefCarrierIndex = this.GetRefCarrierIndexForInnerOffset(powerReferenceType, false);
                            // Start is capped at the clip maximum minus 100 and stop at the
                            // maximum, mirroring the negative side's lower clamp.
                            offset.StartFreq = System.Math.Min(lowerCarrierCenterFrequency + relativeStartFrequency, cfHwClipMax - 100.0);
                            offset.StopFreq = System.Math.Min(lowerCarrierCenterFrequency + relativeStopFrequency, cfHwClipMax);
                            offset.RelAtten = 0.0;
                            offset.CalcTraceLength = sweepPointsArray[i].Value;
                        }
                        else
                        {
                            double relativeStartFrequency;    // Relative start frequency in respect to chanFreq.
                            double relativeStopFrequency;     // Relative stop frequency in respect to chanFreq.

                            SemUtilities.CalcRelativeStartAndStopFreqMsr(
                                    offsetStartFrequencyArray[i].Value,
                                    offsetStopFrequencyArray[i].Value,
                                    offsetMeasBWArray[i].Value,
                                    offsetResolutionBWArray[i].Value,
                                    (OffsetFreqDefineType)offsetFreqDefine.Value,
                                    out relativeStartFrequency,
                                    out relativeStopFrequency,
                                    MsrEntireCarrierInfo.UpperCarrierIndex,
                                    centerFrequency, 
                                    spanValue);

                            // For outer upper offsets the slot becomes 1 only for LandR with two
                            // distinct active carriers, or for in-subblock maximum with two or
                            // more subblocks.
                            offset.RefCarrierIndex = this.GetRefCarrierIndexForOuterOffset(powerReferenceType, maxNumOfSubblock, true);
                            offset.StartFreq = System.Math.Min(centerFrequency + relativeStartFrequency, cfHwClipMax - 100.0);
                            offset.StopFreq = System.Math.Min(centerFrequency + relativeStopFrequency, cfHwClipMax);
                            offset.RelAtten = offsetRelativeAttenuationArray[i].Value;
                            offset.CalcTraceLength = sweepPointsArray[i + 1].Value;
                        }

                        // The positive side takes the odd slot next to its negative sibling.
                        offset.ResultOffsetIndex = (i * 2) + 3;
                        offset.IsNeg = false;
                        offset.IsInner = isInner;
                        offset.SweepTime = offsetSweepTimeArray[i].Value;
                        offset.SweepTimeState = offsetSweepTimeAutoArray[i].Value;
                        offset.ResBW = offsetResolutionBWArray[i].Value;
                        SetAcqTechAndLOMode(ref offset,
                                            (SemSweepType)offsetSweepTypeArray[i].Value,
                                            (ServiceLoModeType)offsetLoModeArray[i].Value,
                                            (ServiceLoModeType)offsetLoModeFftArray[i].Value);
                        offset.AverageType = ConvertAverageType((SemAverageType)this._offsetAverageType.Value);

                        switch ((FilterType)offsetRbwFilterType[i].Value)
                        {
                            case FilterType.Gaussian:
                                offset.RbwFilterType = MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                            case FilterType.Flattop:
                                offset.RbwFilterType = MAC.Sem.FilterType.Flattop;
                                offset.NoiseBWRatio = GetNbwRatio(FilterType.Flattop, offsetResolutionBWArray[i].Value);
                                break;
                            default:
                                AssertUtil.DebugAssert("Unknown Filter Type", false);
                                offset.RbwFilterType = MAC.Sem.FilterType.Gaussian;
                                offset.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                        }

                        offset.VideoBW = offsetVideoBWArray[i].Value;
                        offset.MeasBW = offsetMeasBWArray[i].Value;
                        // The positive side keeps the limits in their given order because its
                        // start already lies at the lower frequency.
                        offset.LimitAbsStart = offsetLimitAbsStartArray[i].Value;
                        offset.LimitAbsStop = offsetLimitAbsStopArray[i].Value;
                        offset.LimitRelStart = offsetLimitRelStartArray[i].Value;
                        offset.LimitRelStop = offsetLimitRelStopArray[i].Value;
                        offset.FailMask = (FailMask)offsetLimitFailMaskArray[i].Value;

                        // parameters for multi RBW measurements
                        if (offset.MeasBW > 1)
                        {
                            // The multi-RBW widening is the same as on the negative side, but only
                            // the stop is clipped, against the maximum.
                            double bwCenter = (offset.MeasBW - 1) * offset.ResBW * 0.5;
                            offset.StartFreqMultiRbw = offset.StartFreq - bwCenter;
                            offset.StopFreqMultiRbw = System.Math.Min(offset.StopFreq + bwCenter, cfHwClipMax);
                        }

                        offsets.Add(offset);
                    }
                }
            }
        }

        /// <summary>
        /// Outer offsets: lower offsets always use reference slot 0. Upper offsets move to slot 1
        /// only where a second reference result exists. With LandR and lower equal to upper, the
        /// single reference is shared, so slot 0 stays.
        /// </summary>
        private int GetRefCarrierIndexForOuterOffset(PowerRefTypeStateFactory.PowerRefType powerRef, int maxNumOfSubblock, bool isUpperOffset)
        {
            int refCarrierIndex = 0;

            if (isUpperOffset)
            {
                if (powerRef == PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
                {
                    if (MsrEntireCarrierInfo.LowerActiveCarrierIndex != MsrEntireCarrierInfo.UpperActiveCarrierIndex)
                    {
                        refCarrierIndex = 1;
                    }
                }
                else if (maxNumOfSubblock >= 2
                    && powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
                {
                    refCarrierIndex = 1;
                }
            }

            return refCarrierIndex;
        }

        /// <summary>
        /// Inner offsets: upper offsets use slot 1 for LandR or in-subblock maximum regardless of
        /// carrier layout, and every other case uses slot 0.
        /// </summary>
        private int GetRefCarrierIndexForInnerOffset(PowerRefTypeStateFactory.PowerRefType powerRef, bool isUpperOffset)
        {
            int refCarrierIndex = 0;
            
            if (isUpperOffset)
            {
                if ((powerRef == PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
                    || (powerRef == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock))
                {
                    refCarrierIndex = 1;
                }
            }

            return refCarrierIndex;
        }

        /// <summary>
        /// Sets each offset's integration bandwidth to its RBW times its measurement-bandwidth
        /// count, choosing the BTS or MS and the inner or outer arrays.
        /// </summary>
        protected override void CalcOffsetIntegBW()
        {
            IFrequencyParameterArray offsetResolutionBWArray;
            IIntParameterArray offsetMeasBWArray;
            IFrequencyParameterArray offsetIntegBWArray;

            if (this.m_Device.Value == RadioDevice.BTS)
            {
                if (SemUtilities.IsInnerMsr(base.DataDictionary))
                {
                    offsetResolutionBWArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS");
                    offsetMeasBWArray = this.DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS");
                }
                else
                {
                    offsetResolutionBWArray = this.m_OffsetResolutionBWArrayBTS;
                    offsetMeasBWArray = this.m_OffsetMeasBWArrayBTS;
                }

                // The integration bandwidth target is the same per-device array for inner and
                // outer offsets; only the sources differ.
                offsetIntegBWArray = this.m_OffsetIntegBWBTS;
            }
            else
            {
                if (SemUtilities.IsInnerMsr(base.DataDictionary))
                {
                    offsetResolutionBWArray = this.DataDictionary.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS");
                    offsetMeasBWArray = this.DataDictionary.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS");
                }
                else
                {
                    offsetResolutionBWArray = this.m_OffsetResolutionBWArrayMS;
                    offsetMeasBWArray = this.m_OffsetMeasBWArrayMS;
                }

                offsetIntegBWArray = this.m_OffsetIntegBWMS;
            }


            // Example: RBW 3e4 with a count of 10 gives an integration bandwidth of 3e5. Every
            // offset up to NUM_OF_OFFSETS is written whether it is on or not.
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                offsetIntegBWArray[i].Value = (offsetResolutionBWArray[i].Value * offsetMeasBWArray[i].Value);
            }
        }

        /// <summary>
        /// Configures the measurement specific state changed handlers
        /// required in the support of a measurement.
        /// </summary>
        protected override void ConfigureSetupAssistant()
        {
            // A new setup assistant replaces any earlier one and works on m_MacMeas. The
            // operations are added in this order, with the MSR SEM assignment and
            // suppression-region operations among the general system, diagnostic, gate,
            // amplitude-correction, path and NFE ones.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);

            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));
            m_setupAssistant.AddOperation(new GateParameterAssignOperation());
            m_setupAssistant.AddOperation(new MsrSemAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
            m_setupAssistant.AddOperation(new MsrSemSuppressRegionAssignOperation());

        }

        /// <summary>
        /// Constructs the measurement result and adds it to the 
        /// data serializers collection.
        /// </summary>
        protected override void ConstructMeasResult()
        {
            // The serializer shares SyncRoot with UpdateMeasReadFetchData, so fetch output and
            // SCPI reads lock the same object.
            m_xsb = new MsrSemResultSerializer(SyncRoot, SemMeasurement.MeasResultKeys, (Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "SEM", this);
            // The serializer is registered only for the Fetch container type.
            DataSerializers.Add(DataContainerType.Fetch, m_xsb);
        }

        /// <summary>
        /// Performs the view selection work when the view selction changes from the main view select knob
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void m_ViewSelection_ValueChanged(object sender, EventArgs e)
        {
            // Maps the view enum to view numbers 1 to 4. Other enum values leave the number
            // unchanged.
            switch ((ViewSelectionEnum)m_ViewSelection.Value)
            {
                case ViewSelectionEnum.AbsPwrFreq:
                    this.m_ViewNumSelection.Value = 1;
                    break;
                case ViewSelectionEnum.RelPwrFreq:
                    this.m_ViewNumSelection.Value = 2;
                    break;
                case ViewSelectionEnum.IntegPwr:
                    this.m_ViewNumSelection.Value = 3;
                    break;
                case ViewSelectionEnum.CarrierInformation:
                    this.m_ViewNumSelection.Value = 4;
                    break;
            }
        }

        /// <summary>
        /// Listener for ViewNumSelection value change event.
        /// </summary>
        /// <param name="sender">event source.</param>
        /// <param name="e">event arguments</param>
        protected override void m_ViewNumSelection_ValueChanged(object sender, EventArgs e)
        {
            // Reverse mapping from numbers 1 to 4. The two handlers together keep the selection
            // and the number in step, and any other number leaves the selection unchanged.
            switch (m_ViewNumSelection.Value)
            {
                case 1:
                    this.m_ViewSelection.Value = ViewSelectionEnum.AbsPwrFreq;
                    break;
                case 2:
                    this.m_ViewSelection.Value = ViewSelectionEnum.RelPwrFreq;
                    break;
                case 3:
                    this.m_ViewSelection.Value = ViewSelectionEnum.IntegPwr;
                    break;
                case 4:
                    this.m_ViewSelection.Value = ViewSelectionEnum.CarrierInformation;
                    break;
            }
        }

        /// <summary>
        /// Handles the display update for MeasRead/Fetch.
        /// </summary>
        /// <param name="index">Register index.</param>
        /// <returns>Returns SCPI results.</returns>
        protected override Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            // Indices up to 12 belong to the base. Indices 13 to 17 are answered here under
            // SyncRoot, and any higher index returns null.
            if (index <= 12)
            {
                return base.UpdateMeasReadFetchData(index);
            }

            lock (SyncRoot)
            {
                switch (index)
                {
                    case 13:
                        return new Keysight.Ccl.Api.UI.ListValue(ScpiIndex13Results());
                    case 14:
                        return new Keysight.Ccl.Api.UI.ListValue(ScpiIndex14Results());
                    case 15:
                        return new Keysight.Ccl.Api.UI.ListValue(ScpiIndex15Results());
                    case 16:
                        return new Keysight.Ccl.Api.UI.ListValue(ScpiIndex16Results());
                    case 17:
                        // Index 17 returns trace 3 as it stands, or a single zero when no trace
                        // has been stored yet.
                        return (m_ResultTraceArray[3].Value == null)
                            ? new Keysight.Ccl.Api.UI.ListValue((double)0)
                            :  m_ResultTraceArray[3].Value;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Scpi index 1 results
        /// </summary>
        /// <returns></returns>
        public override double[] ScpiIndex1Results()
        {
            // Starts from the base results and overwrites the leading entries with MSR values.
            double[] results = base.ScpiIndex1Results();

            // Update the carrier power for power reference types that use carriers...
            PowerRefTypeStateFactory.PowerRefType powerReferenceType =
                (PowerRefTypeStateFactory.PowerRefType)this._dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            // Entry 0 becomes the total carrier power only for the reference types that measure
            // carriers. Manual, CarrierIndex and LandR keep the base value.
            switch (powerReferenceType)
            {
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    results[0] = this.DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPower").Value;
                    break;
            }

            // Entries 1 and 2 are reference slots 0 and 1, taken from integrated level, PSD or
            // min-margin level depending on the measurement type.
            switch ((RefType)m_MeasType.Value)
            {
                case RefType.density:
                    results[1] = m_OffsetIntegLevel[0].Value;
                    results[2] = m_OffsetIntegLevel[1].Value;
                    break;

                case RefType.carrier:
                    results[1] = m_OffsetPSD[0].Value;
                    results[2] = m_OffsetPSD[1].Value;
                    break;

                case RefType.minMargin:
                    results[1] = m_OffsetMinMarginLevel[0].Value;
                    results[2] = m_OffsetMinMarginLevel[1].Value;
                    break;


            }
            results[5] = m_OffsetMinMarginFrequency[1].Value;

            return ConvertNaNto999(results);
        }

        /// <summary>
        /// Scpi index 5 results
        /// </summary>
        /// <returns></returns>
        public override double[] ScpiIndex5Results()
        {
            // Two entries per offset plus the two reference slots, in the same order as the
            // OffsetParameter result slots.
            int numberOfValues = NUM_OF_OFFSETS * 2 + 2;
            double[] results = new double[(numberOfValues)];

            // For a measurement type not listed, the array stays all zeros.
            switch ((RefType)m_MeasType.Value)
            {
                case RefType.density:
                    for (int i = 0; i < numberOfValues; ++i)
                    {
                        results[i] = m_OffsetIntegLevel[i].Value;
                    }
                    break;

                case RefType.carrier:
                    for (int i = 0; i < numberOfValues; ++i)
                    {
                        results[i] = m_OffsetPSD[i].Value;
                    }
                    break;

                case RefType.minMargin:
                    for (int i = 0; i < numberOfValues; ++i)
                    {
                        results[i] = m_OffsetMinMarginLevel[i].Value;
                    }
                    break;
            }

            return ConvertNaNto999(results);
        }

        /// <summary>
        /// Single min-margin value for SCPI index 12. Any type other than min-margin returns -999.
        /// </summary>
        public override double ScpiIndex12Results()
        {
            double rtnVal;

            if ((RefType)m_MeasType.Value == RefType.minMargin)
            {
                PowerRefTypeStateFactory.PowerRefType powerReferenceType =
                (PowerRefTypeStateFactory.PowerRefType)this._dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
                // With two reference results, the larger of the two min-margin levels is reported;
                // otherwise slot 0 alone.
                if ((powerReferenceType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
                    || powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
                {
                    double minus1value = m_OffsetMinMarginLevel[0].Value;
                    double plus1value = m_OffsetMinMarginLevel[1].Value;
                    rtnVal = System.Math.Max(minus1value, plus1value);
                }
                else
                {
                    rtnVal = m_OffsetMinMarginLevel[0].Value;
                }
            }
            else
            {
                rtnVal = -999;
            }

            return ConvertNaNto999(rtnVal);
        }

        /// <summary>
        /// Five values: total carrier power, or NaN for reference types that do not measure
        /// carriers; the two reference-slot levels for the measurement type; and the two
        /// reference-slot min-margin frequencies.
        /// </summary>
        internal virtual double[] ScpiIndex13Results()
        {
            double[] results = new double[5];

            PowerRefTypeStateFactory.PowerRefType powerReferenceType =
                (PowerRefTypeStateFactory.PowerRefType)this._dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            switch (powerReferenceType)
            {
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    results[0] = this.DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPower").Value;
                    break;
                default:
                    results[0] = NotaNumber;
                    break;
            }

            switch ((RefType)m_MeasType.Value)
            {
                case RefType.density:
                    results[1] = m_OffsetIntegLevel[0].Value;
                    results[2] = m_OffsetIntegLevel[1].Value;
                    break;

                case RefType.carrier:
                    results[1] = m_OffsetPSD[0].Value;
                    results[2] = m_OffsetPSD[1].Value;
                    break;

                case RefType.minMargin:
                    results[1] = m_OffsetMinMarginLevel[0].Value;
                    results[2] = m_OffsetMinMarginLevel[1].Value;
                    break;
            }

            // The min-margin frequencies for slots 0 and 1 are absolute, because UpdateMetrics
            // does not subtract a carrier center below slot 2.
            results[3] = m_OffsetMinMarginFrequency[0].Value;
            results[4] = m_OffsetMinMarginFrequency[1].Value;

            return Convert999toNaN(results);
        }

        /// <summary>
        /// Scpi index 16 results.
        /// Carrier power results.
        /// </summary>
        internal virtual double[] ScpiIndex16Results()
        {
            // One value per configured carrier. A carrier with no entry in ResultCarrierTable
            // reports NaN.
            int NUM_OF_MAX_CARRIERS = DataDictionary.SafeGet<IIntParameter>("NumOfCarriers").Value;
            double[] results = new double[NUM_OF_MAX_CARRIERS];

            for (int i = 0; i < NUM_OF_MAX_CARRIERS; i++)
            {
                if (m_MacMeas.ResultCarrierTable.ContainsKey(i))
                {
                    results[i] = m_MacMeas.ResultCarrierTable[i].Power;
                }
                else
                {
                    results[i] = NotaNumber;
                }
            }

            return Convert999toNaN(results);
        }

        /// <summary>
        /// Performs client specific "shared" state updates when the measurement
        /// has been restarted but runs before each acquisition and after all new
        /// settings for the acquisition are updated.
        /// </summary>
        protected override void UpdateMetrics()
        {
            // Store relevant max power in datadictionary
            PowerRefTypeStateFactory.PowerRefType powerReferenceType =
                (PowerRefTypeStateFactory.PowerRefType)this.DataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;

            // Reference levels per side. The second set feeds odd, upper-side result slots and the
            // first set feeds even ones.
            double refPower;
            double refPSD;
            double peakRef;
            double refPower2;
            double refPSD2;
            double peakRef2;

            // Manual uses the user levels for both sides. LandR and in-subblock maximum use
            // measured slots 0 and 1 separately. Every other type uses slot 0 for both sides.
            switch (powerReferenceType)
            {
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    refPower = this.m_ChanPwrRef.Value;
                    refPower2 = refPower;
                    refPSD = this.m_ChanPSDRef.Value;
                    refPSD2 = refPSD;
                    peakRef = this.m_ChanPeakRef.Value;
                    peakRef2 = peakRef;
                    break;
                // The default sits with RFBandwidth, so MaxPwrCarrier and CarrierIndex also take
                // their references from slot 0.
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                default:
                    refPower = m_MacMeas.OffsetIntegLevel[0];
                    refPower2 = refPower;
                    refPSD = m_MacMeas.OffsetPSD[0];
                    refPSD2 = refPSD;
                    peakRef = m_MacMeas.OffsetMinMarginLevel[0];
                    peakRef2 = peakRef;
                    break;
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    refPower = m_MacMeas.OffsetIntegLevel[0];
                    refPower2 = m_MacMeas.OffsetIntegLevel[1];
                    refPSD = m_MacMeas.OffsetPSD[0];
                    refPSD2 = m_MacMeas.OffsetPSD[1];
                    peakRef = m_MacMeas.OffsetMinMarginLevel[0];
                    peakRef2 = m_MacMeas.OffsetMinMarginLevel[1];
                    break;
            }

            // MS maps to 1 and everything else to 0, the device index used for every per-device
            // array below.
            int device = 0;
            if (this.m_Device.Value == RadioDevice.MS)
            {
                device = 1;
            }

            //first array is the reference offset == 0
            double[] offsetMinMargin = new double[NUM_OF_OFFSETS * 2 + 2];
            // Every array has two reference slots plus two per offset, matching the result slot
            // layout from SetOffsetParameters.
            double[] offsetMinMarginLevel = new double[NUM_OF_OFFSETS * 2 + 2];
            double[] offsetIntegLevel = new double[NUM_OF_OFFSETS * 2 + 2];
            double[] offsetPSD = new double[NUM_OF_OFFSETS * 2 + 2];
            double[] offsetMinMarginFrequency = new double[NUM_OF_OFFSETS * 2 + 2];

            IBooleanParameterArray macOffsetStateArray;
            IEnumParameterArray macOffsetSideArray;
            bool measThis;

            double centerHigherCarrier;     // Center frequency of carrier for measurement, with higher frequency
            double centerLowerCarrier;      // Center frequency of carrier for measurement, with lower frequency

            // The min-margin frequencies of offsets are shown relative to an edge. The chosen
            // points depend on the define type, and for inner offsets they are taken around the
            // subblock gap.
            if (SemUtilities.IsInnerMsr(base.DataDictionary))
            {
                InnerOffsetFreqDefineType innerOffsetFreqDefine = (InnerOffsetFreqDefineType)DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[device].Value;
                switch (innerOffsetFreqDefine)
                {
                    // Inner center-to-carrier, custom and unknown types use carrier centers:
                    // centerHigherCarrier from the highest subblock-1 carrier and
                    // centerLowerCarrier from the lowest subblock-2 carrier, falling back to the
                    // subblock-1 carrier.
                    case InnerOffsetFreqDefineType.CenterToCarrier:
                    case InnerOffsetFreqDefineType.Custom:
                    default:
                        {
                            MsrSingleCarrierInfo higherCarrierInfo = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            centerHigherCarrier = higherCarrierInfo.CarrierFrequency;
                            MsrSingleCarrierInfo lowerCarrierInfo = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            if (lowerCarrierInfo == null)
                            {
                                lowerCarrierInfo = higherCarrierInfo;
                            }
                            centerLowerCarrier = lowerCarrierInfo.CarrierFrequency;
                        }
                        break;
                    // Segment-to-carrier moves each point half a channel spacing outward from the
                    // carrier center.
                    case InnerOffsetFreqDefineType.SegmentToCarrier:
                    case InnerOffsetFreqDefineType.DBDC3GPP:
                        {
                            MsrSingleCarrierInfo higherCarrierInfo = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
                            centerHigherCarrier = higherCarrierInfo.CarrierFrequency + higherCarrierInfo.ChannelSpacing / 2;
                            MsrSingleCarrierInfo lowerCarrierInfo = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
                            if (lowerCarrierInfo == null)
                            {
                                lowerCarrierInfo = higherCarrierInfo;
                            }
                            centerLowerCarrier = lowerCarrierInfo.CarrierFrequency - lowerCarrierInfo.ChannelSpacing / 2;
                        }
                        break;
                    // Segment-to-segment uses subblock edges: the top of subblock 1 and the bottom
                    // of subblock 2.
                    case InnerOffsetFreqDefineType.SegmentToSegment:
                    case InnerOffsetFreqDefineType.SegmentToSegmentMinimalOverlap:
                        {
                            // Higher carrier... carrier1
                            double centerHigherSegment = MsrEntireCarrierInfo.SubBlockCenterFreq(1);
                            double wtHigherSegment = MsrEntireCarrierInfo.SubBlockBw(1);
                            centerHigherCarrier = centerHigherSegment + wtHigherSegment / 2;
                            // Lower carrier... carrier0

                            double centerLowerSegment = MsrEntireCarrierInfo.SubBlockCenterFreq(2);
                            double wtLowerSegment = MsrEntireCarrierInfo.SubBlockBw(2);
                            centerLowerCarrier = centerLowerSegment - wtLowerSegment / 2;
                        }
                        break;
                }
                // Inner offsets take their on/off and side settings from the DataDictionary per
                // device.
                macOffsetStateArray = (device == 0) ?
                    DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS") :
                    DataDictionary.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS");
                macOffsetSideArray = (device == 0) ?
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS") :
                    DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetSideMS");
            }
            else
            {
                // Outer offsets measure from the outermost carriers, or from the RFBW edges for
                // the segment-to-segment types.
                OffsetFreqDefineType offsetFreqDefine = (OffsetFreqDefineType)m_OffsetFreqDefineArray[device].Value;
                switch (offsetFreqDefine)
                {
                    case OffsetFreqDefineType.CenterToCarrier:
                    case OffsetFreqDefineType.Custom:
                    default:
                        // Center-to-carrier, custom and unknown types use the centers of the upper
                        // and lower carriers.
                        MsrSingleCarrierInfo upperCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.UpperCarrierIndex];
                        centerHigherCarrier = upperCarrierInfo.CarrierFrequency;
                        MsrSingleCarrierInfo lowerCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.LowerCarrierIndex];
                        centerLowerCarrier = lowerCarrierInfo.CarrierFrequency;
                        break;
                    // Segment-to-carrier moves each point outward by half the carrier's spacing.
                    case OffsetFreqDefineType.SegmentToCarrier:
                    case OffsetFreqDefineType.DBDC3GPP:
                        {
                            MsrSingleCarrierInfo upperCarrierInfo1 = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.UpperCarrierIndex];
                            centerHigherCarrier = upperCarrierInfo1.CarrierFrequency + upperCarrierInfo1.ChannelSpacing / 2;
                            MsrSingleCarrierInfo lowerCarrierInfo1 = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.LowerCarrierIndex];
                            centerLowerCarrier = lowerCarrierInfo1.CarrierFrequency - lowerCarrierInfo1.ChannelSpacing / 2;
                        }
                        break;
                    // Segment-to-segment uses the RFBW edges: with center 2.0e9 and RFBW 4.0e7,
                    // these are 1.98e9 and 2.02e9.
                    case OffsetFreqDefineType.SegmentToSegment:
                    case OffsetFreqDefineType.SegmentToSegmentMinimalOverlap:
                        {
                            double centerRfBw = MsrEntireCarrierInfo.RFBWCenterFrequency;
                            double wtRfBw = MsrEntireCarrierInfo.RFBW;
                            centerLowerCarrier = centerRfBw - wtRfBw / 2;
                            centerHigherCarrier = centerRfBw + wtRfBw / 2;
                        }
                        break;
                }
                // Outer on/off and side settings come from the member arrays for the device.
                macOffsetStateArray = (device == 0) ?
                    m_OffsetStateArrayBTS :
                    m_OffsetStateArrayMS;
                macOffsetSideArray = (device == 0) ?
                    m_OffsetSideArrayBTS :
                    m_OffsetSideArrayMS;
            }

            measThis = true;
            for (int i = 0; i < (NUM_OF_OFFSETS * 2 + 2); i++)
            {
                // This if statement checks to see if all the offsets are valid (or on)
                // if all conditions are valid, True will be stored in measThis
                // and it will be send to offsetMinMargin inorder to display it in Scpi and Screen.
                // else false will be stored and nan will be displayed
                measThis = true;
                // Slot i from 2 upwards belongs to offset (i - 2) / 2, with even slots on the
                // negative side and odd slots on the positive side. Slot 5 is offset 1's positive
                // side, and it is dropped if offset 1 is off or set to Negative.
                if (i >= 2)
                {
                    if (!macOffsetStateArray[((i - 2) / 2)].Value)
                    {
                        measThis = false;
                    }

                    if ((int)macOffsetSideArray[((i - 2) / 2)].Value == (int)OffsetSide.Negative && (i % 2) == 1)
                    {
                        measThis = false;
                    }

                    if ((OffsetSide)macOffsetSideArray[((i - 2) / 2)].Value == OffsetSide.Positive && (i % 2) == 0)
                    {
                        measThis = false;
                    }
                }
                else if (i == 1)
                {
                    // Slot 1 holds a result only for LandR, or for in-subblock maximum with
                    // exactly two subblocks. Slot 0 is always kept.
                    if (powerReferenceType != PowerRefTypeStateFactory.PowerRefType.LandRCarriers
                        && powerReferenceType != PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
                    {
                        measThis = false;
                    }
                    else if (powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock
                        && SemUtilities.MaxNumOfSubblock(this.DataDictionary) != 2)
                    {
                        measThis = false;
                    }
                }

                if (measThis == true)
                {
                    offsetMinMargin[i] = m_MacMeas.OffsetMinMargin[i];
                    offsetMinMarginLevel[i] = m_MacMeas.OffsetMinMarginLevel[i];
                    offsetIntegLevel[i] = m_MacMeas.OffsetIntegLevel[i];
                    offsetPSD[i] = m_MacMeas.OffsetPSD[i];

                    // Reference slots keep absolute frequencies. Odd offset slots are made
                    // relative to centerHigherCarrier and even ones to centerLowerCarrier: a
                    // min-margin at 2.025e9 with the point at 2.02e9 reads 5e6.
                    if (i < 2)
                    {
                        offsetMinMarginFrequency[i] = m_MacMeas.OffsetMinMarginFrequency[i];
                    }
                    else if ((i % 2) == 1)
                    {
                        offsetMinMarginFrequency[i] = m_MacMeas.OffsetMinMarginFrequency[i] - centerHigherCarrier;
                    }
                    else
                    {
                        offsetMinMarginFrequency[i] = m_MacMeas.OffsetMinMarginFrequency[i] - centerLowerCarrier;
                    }
                }
                else
                {
                    offsetMinMargin[i] = NotaNumber;
                    offsetMinMarginLevel[i] = NotaNumber;
                    offsetIntegLevel[i] = NotaNumber;
                    offsetPSD[i] = NotaNumber;
                    offsetMinMarginFrequency[i] = NotaNumber;
                }

                // Ratios are level minus reference, written as -(ref - level). A -40 level against
                // a 10 reference gives -50. Odd slots use the second reference set and even slots
                // the first.
                if (measThis == true)
                {
                    if ((i % 2) == 1)
                    {
                        switch ((RefType)m_MeasType.Value)
                        {
                            case RefType.density:
                                // For the density type only the min-margin and integrated ratios
                                // are written; the PSD ratio keeps its earlier value.
                                m_OffsetMinMarginLevelRatio[i].Value = -(refPower2 - offsetMinMarginLevel[i]);
                                break;

                            case RefType.carrier:
                                m_OffsetMinMarginLevelRatio[i].Value = -(refPSD2 - offsetMinMarginLevel[i]);
                                m_OffsetPSDRatio[i].Value = -(refPSD2 - offsetPSD[i]);
                                break;

                            case RefType.minMargin:
                                m_OffsetMinMarginLevelRatio[i].Value = -(peakRef2 - offsetMinMarginLevel[i]);
                                m_OffsetPSDRatio[i].Value = -(peakRef2 - offsetMinMarginLevel[i]);
                                break;

                        }

                        m_OffsetIntegRatio[i].Value = -(refPower2 - offsetIntegLevel[i]);
                    }
                    else
                    {
                        switch ((RefType)m_MeasType.Value)
                        {
                            case RefType.density:
                                m_OffsetMinMarginLevelRatio[i].Value = -(refPower - offsetMinMarginLevel[i]);
                                break;

                            case RefType.carrier:
                                m_OffsetMinMarginLevelRatio[i].Value = -(refPSD - offsetMinMarginLevel[i]);
                                m_OffsetPSDRatio[i].Value = -(refPSD - offsetPSD[i]);
                                break;

                            case RefType.minMargin:
                                m_OffsetMinMarginLevelRatio[i].Value = -(peakRef - offsetMinMarginLevel[i]);
                                m_OffsetPSDRatio[i].Value = -(peakRef - offsetMinMarginLevel[i]);
                                break;

                        }

                        m_OffsetIntegRatio[i].Value = -(refPower - offsetIntegLevel[i]);
                    }
                }
                else
                {
                    // Slots with no result get NaN ratios, so stale values from earlier
                    // acquisitions do not stay on display.
                    m_OffsetMinMarginLevelRatio[i].Value = NotaNumber;
                    m_OffsetIntegRatio[i].Value = NotaNumber;
                    m_OffsetPSDRatio[i].Value = NotaNumber;
                }

                // Values are written for every slot, NaN included, so the displayed arrays always
                // match the latest acquisition.
                m_OffsetMinMarginFrequency[i].Value = offsetMinMarginFrequency[i];
                m_OffsetMinMargin[i].Value = offsetMinMargin[i];
                m_OffsetMinMarginLevel[i].Value = offsetMinMarginLevel[i];
                m_OffsetIntegLevel[i].Value = offsetIntegLevel[i];
                m_OffsetPSD[i].Value = offsetPSD[i];
            }

            IAmplitudeParameterArray carrierPowers =
                this.DataDictionary.SafeGet<IAmplitudeParameterArray>("SemCarrierPowers");
            IIntParameter maxCarrierPowerIndex = this.DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex");
            IIntParameter maxCarrierPowerIndexSB2 = this.DataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2");
            IAmplitudeParameter totalCarrierPower = this.DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPower");
            IFrequencyParameter carrierPsdBandwidth = this.DataDictionary.SafeGet<IFrequencyParameter>("CarrierTotalPsdBandwidth");
            IAmplitudeParameter carrierTotalPsd = this.DataDictionary.SafeGet<IAmplitudeParameter>("CarrierTotalPsd");
            int numberOfCarriers = this.DataDictionary.SafeGet<IIntParameter>("NumOfCarriers").Value;
            IEnumParameter refType = this.DataDictionary.SafeGet<IEnumParameter>("MeasType");
            IBooleanParameter measAllref =
                this.DataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers");


            // The subblock carrier lists are fetched only for in-subblock maximum, the one type
            // that tracks a separate maximum per subblock.
            IList<MsrSingleCarrierInfo> sb1CarrierInfos = null;
            IList<MsrSingleCarrierInfo> sb2CarrierInfos = null;
            if (powerReferenceType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
            {
                sb1CarrierInfos = MsrEntireCarrierInfo.GetSubblockCarrierInfos(1);
                sb2CarrierInfos = MsrEntireCarrierInfo.GetSubblockCarrierInfos(2);
            }

            // The search starts at negative infinity with index -1. If no measured carrier
            // qualifies, -1 is written back as the maximum-power index.
            double maxPower = double.NegativeInfinity;
            double maxPower2 = double.NegativeInfinity;
            int maxPowerIndex = -1;
            int maxPowerIndex2 = -1;
            // The carrier power array is resized to the carrier count before filling, so it never
            // keeps entries for carriers that were removed.
            carrierPowers.Size = (numberOfCarriers);
            for (int i = 0; i < numberOfCarriers; i++)
            {
                carrierPowers[i].FormatString = "{0:F2} dBm";
                // A carrier shows negative infinity when manual mode runs without measure-all, or
                // when no result exists for it. The null check comes before ContainsKey, so a
                // missing table is handled without a lookup.
                if ((powerReferenceType == PowerRefTypeStateFactory.PowerRefType.Manual && !measAllref.Value) ||
                    m_MacMeas.ResultCarrierTable == null || !m_MacMeas.ResultCarrierTable.ContainsKey(i))
                {
                    carrierPowers[i].Value = double.NegativeInfinity;
                }
                else
                {
                    ResultCarrier carPram = m_MacMeas.ResultCarrierTable[i];
                    carrierPowers[i].Value = carPram.Power;

                    // Only measured carriers take part in the maximum search. Unmeasured carriers
                    // still show their power.
                    if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn)
                    {
                        switch (powerReferenceType)
                        {
                            case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                            case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                                {
                                    this.UpdateMaxPower((RefType)refType.Value, carPram, i, ref maxPower, ref maxPowerIndex);
                                    break;
                                }
                            case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                                // A carrier counts toward the subblock-1 maximum if it is listed
                                // there, otherwise toward the subblock-2 maximum if listed there.
                                if (sb1CarrierInfos != null && sb1CarrierInfos.Where(c => c.Index == i).Count() > 0)
                                {
                                    this.UpdateMaxPower((RefType)refType.Value, carPram, i, ref maxPower, ref maxPowerIndex);
                                }
                                else if(sb2CarrierInfos != null && sb2CarrierInfos.Where(c => c.Index == i).Count() > 0)
                                {
                                    this.UpdateMaxPower((RefType)refType.Value, carPram, i, ref maxPower2, ref maxPowerIndex2);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // The CarrierIndex and LandRCarriers power reference types have their own MaxPowerIndex update logic
            // that is outside this common code.
            if (powerReferenceType != PowerRefTypeStateFactory.PowerRefType.CarrierIndex
                && powerReferenceType != PowerRefTypeStateFactory.PowerRefType.LandRCarriers)
            {
                // CarrierIndex and LandR keep the indices set during channel setup, such as those
                // written by SetLandRRefCarrier. Every other type gets the search result.
                maxCarrierPowerIndex.Value = maxPowerIndex;
                maxCarrierPowerIndexSB2.Value = maxPowerIndex2;
            }

            // Total carrier power is the linear total in decibels: a linear 0.01 gives -20.
            totalCarrierPower.Value = (10.0 * System.Math.Log10(m_MacMeas.MsrTotalPowerLinear));
            carrierPsdBandwidth.Value = m_MacMeas.MsrTotalPsdBandwidth;
            // PSD subtracts 10·log10 of the PSD bandwidth from the total: -20 over 1e6 gives -80.
            carrierTotalPsd.Value = totalCarrierPower.Value - 10.0 * System.Math.Log10((double)m_MacMeas.MsrTotalPsdBandwidth);

            // The operating-band check runs last, after a complete acquisition's metrics are
            // updated, which is where its remarks place it.
            this.CheckOperatingBand();
        }

        /// <summary>
        /// Keeps the largest PSD, peak power or total power according to the measurement type, with
        /// unknown types treated as density. The comparison is strict, so on a tie the earlier
        /// carrier index is kept.
        /// </summary>
        private void UpdateMaxPower(RefType refType, ResultCarrier newResult, int resultIndex, ref double maxPower, ref int maxPowerIndex)
        {
            switch (refType)
            {
                case RefType.carrier:
                    if (maxPower < newResult.Psd)
                    {
                        maxPower = newResult.Psd;
                        maxPowerIndex = resultIndex;
                    }
                    break;
                case RefType.minMargin:
                    if (maxPower < newResult.PeakPower)
                    {
                        maxPower = newResult.PeakPower;
                        maxPowerIndex = resultIndex;
                    }
                    break;
                case RefType.density:
                default:
                    if (maxPower < newResult.Power)
                    {
                        maxPower = newResult.Power;
                        maxPowerIndex = resultIndex;
                    }
                    break;
            }
        }
    }
}
