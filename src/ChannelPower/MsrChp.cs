/*
 * Configures and runs a multi-carrier channel power measurement by overriding the setup hooks of
 * the shared ChpMeasurement base. Initialization takes averaging, span and center frequency from
 * the entire-carrier info, with the span widened by BW_SPAN_RATIO. The dependency hooks swap the
 * standard center-frequency and span dependency infos for multi-carrier ones, register LTE and
 * format integration-bandwidth dependencies, and add restart instigators. SetCarrierInfo copies
 * the carrier list into MacMeas, and UpdateResults copies the per-carrier and per-format power
 * lists back into dictionary result entries. ConstructMeasResults registers a trace-data
 * serializer.
 */
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.TMFrameworkInternal;
using global::Common.DR;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.ChannelPower
{
    public class MsrChp : ChpMeasurement
    {
        /// <summary>
        /// Factor that widens the carriers' channel power span into the analyzer span: a ChpSpan of
        /// 20 MHz gives a 24 MHz span in Initialize.
        /// </summary>
        internal const double BW_SPAN_RATIO = 1.2;

        public MsrChp(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        /// <summary>
        /// Reports five SCPI result entries; UpdateResults itself writes entries 3 and 4 of the
        /// "MEAS/READ/FETC Results" array.
        /// </summary>
        protected override int NumScpiResults
        {
            get { return 5; }
        }
        /// <summary>
        /// Points the base class at the measurement-specific "MsrChpCenterFrequency" entry, so base
        /// code that uses CenterFrequency reads and writes that parameter rather than "Center
        /// Frequency".
        /// </summary>
        protected override IFrequencyParameter CenterFrequency
        {
            get { return DataDictionary.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency"); }
        }

        protected override void Initialize()
        {
            base.Initialize();

            _averageNumber.DefaultValue = 200;
            _averageNumber.Value = 200;
            // The default span stays fixed at 5 MHz while the current value follows the carrier
            // configuration, so the preset default and the initial value can differ.
            Span.DefaultValue = 5.0e6;
            Span.Value = MsrEntireCarrierInfo.ChpSpan * BW_SPAN_RATIO;
            // Unlike the span, the center frequency is taken from the carrier info without any
            // scaling.
            CenterFrequency.Value = MsrEntireCarrierInfo.ChpCenterFrequency;
        }

        protected override void SubscribeToChangeEvents()
        {
            // Change events are wired to the same measurement-specific center frequency that the
            // CenterFrequency override returns, together with Span.
            SubscribeToFrequencyChangeEvents(DataDictionary.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency"), DataDictionary.SafeGet<IFrequencyParameter>("Span"));
        }

        protected override void CreateMarkerDataHandler()
        {
            m_markerHandler = new MsrChpMarkerDataHandler(12, DataDictionary);
        }

        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            base.CreateStateFactories(factoryManager);

            factoryManager.Add(new MsrChpStateFactory(), true);
            factoryManager.Add(new MsrSharedCarrierParamsStateFactory(this), true);

            // Stores the object already held under "Center Frequency" under a second key, so both
            // names refer to one parameter.
            DataDictionary.Add("MsrRFBWCenterFrequency", DataDictionary["Center Frequency"]);
            // Sets the save/recall type of that shared parameter to the enum's default value.
            DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").SaveRecallType = default(SaveRecallType);
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The trigger source argument is a one-element array whose element is the enum's
            // default value.
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
                new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        protected override void AddPreselectorDepInfo()
        {
            IFrequencyParameter centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency");

            // The band-zero check reads the measurement-specific center frequency and Span, and it
            // is given the multi-carrier center and span dependency info types that
            // AddDependencyInfo registers.
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, centerFrequency, Span,
                typeof(PureSuperiorCenterFrequencyDepInfo),
                typeof(MultiCarrierChpSpanDepInfo)));
        }

        protected override void AddMicrowaePathControlDepInfos()
        {
            IFrequencyParameter centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency");
            // Preamp, center-frequency and multi-carrier span dependency info types are passed to
            // LowBandSwitchBypassDepInfo together with the measurement-specific center frequency.
            Type[] originalRangeParamTypes = new Type[] { typeof (InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo),
                typeof(PureSuperiorCenterFrequencyDepInfo), typeof(MultiCarrierChpSpanDepInfo) };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassDepInfo(DataDictionary, centerFrequency, originalRangeParamTypes)); 
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, this.DataDictionary, true, true, true, true);
        }

        protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
        {
            base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
            MsrUtils.AddLteBwParamDepinfoToDR(_dependencyResolver, DataDictionary, abortAndRestartInstigators);
            // Entries are type names from typeof(...).Name, the same naming that AddDependencyInfo
            // uses when it removes CenterFreqDepInfo.
            abortAndRestartInstigators.AddRange(new string[]
            {
                typeof (CarrierRadioFormatAndPSetDepInfo).Name,
                typeof (NumberOfCarriersDepInfo).Name,
                typeof (MultiCarrierChpSpanDepInfo).Name
            });

            MsrParamSetDepInfoGenerator depInfoGenerator = new MsrParamSetDepInfoGenerator();
            // Names are generated for the "CHP Integration BW" parameter across the common
            // dictionaries; AddFormatChpIntegBwDepInfosForRestart registers dependency infos for
            // the same parameter with the same generator.
            IList<string> chpIntegBwParamSetDepinfoNames = depInfoGenerator.CreateAllCommonDictionaryParamDepInfoNames("CHP Integration BW");
            abortAndRestartInstigators.AddRange(chpIntegBwParamSetDepinfoNames);
            MsrUtils.AddModeSetupParamRestartInstigators(abortAndRestartInstigators);
        }

        protected override void InitializeSweptCommonParams()
        {
            base.InitializeSweptCommonParams();
            // Resolution bandwidth becomes manual with a 100 kHz default, and each current value
            // is reset to its new default.
            m_ResBWAutoMan.DefaultValue = false;
            m_ResBWAutoMan.Value = m_ResBWAutoMan.DefaultValue;
            m_ResBW.DefaultValue = 100.0e3;
            m_ResBW.Value = m_ResBW.DefaultValue;
        }

        protected override void AddDependencyInfo()
        {
            base.AddDependencyInfo();

            DependencyResolver.Add(new ViewSwitchNselDepInfo(DataDictionary));
            DependencyResolver.Add(new ViewSwitchDepInfo(DataDictionary));
            DependencyResolver.Add(new CarrierRadioFormatAndPSetDepInfo(DataDictionary));
            DependencyResolver.Add(new CarrierFreqOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new CarrierRefFrequencyDepInfo(DataDictionary));
            DependencyResolver.Add(new NumberOfCarriersDepInfo(DataDictionary));
            DependencyResolver.Add(new ChpCarrierResultDepInfo(DataDictionary));
            DependencyResolver.Add(new MsrChpCurrentRefFreqMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new MsrIntegBwDepInfo(DataDictionary));

            MsrUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);

            // Removing by name before adding means any entry already in the resolver under this
            // name is replaced by this instance instead of being registered twice.
            MultiCarrierChpSpanDepInfo multiCarrierChpSpanDepInfo = new MultiCarrierChpSpanDepInfo(DataDictionary);
            DependencyResolver.Remove(multiCarrierChpSpanDepInfo.Name);
            DependencyResolver.Add(multiCarrierChpSpanDepInfo);

            IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency");

            // The pure-superior dependency tracks the measurement-specific center frequency, and
            // the generic CenterFreqDepInfo is then removed by its type name.
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(centerFrequency));
            DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);

            AddLteFddChpIntegBwDepInfos();
            AddLteTddChpIntegBwDepInfos();
            AddFormatChpIntegBwDepInfosForRestart();
        }

        private void AddFormatChpIntegBwDepInfosForRestart()
        {
            MsrParamSetDepInfoGenerator depInfoGenerator = new MsrParamSetDepInfoGenerator();
            depInfoGenerator.AddAllCommonDictionaryParamDepInfo(DependencyResolver, DataDictionary, "CHP Integration BW");
        }

        private void AddLteFddChpIntegBwDepInfos()
        {
            // Each LTE FDD parameter set gets its loop index as a name suffix, giving instigation
            // names such as "CevmModeBWDepInfo0" tied to that set's "DemodLTEBW".
            for (int i = 0; i < MsrKeyStrings.LteFddParamSet.Length; i++)
            {
                string index = i.ToString(CultureInfo.InvariantCulture);
                string lteFddParamSet = MsrKeyStrings.LteFddParamSet[i];
                IDataDictionary dictionary = DataDictionary.SafeGet<IDataDictionary>(lteFddParamSet);
                DependencyResolver.Add(new ChpIntegBwLteFddDepInfo(dictionary, index));
                DependencyResolver.Add(new InstigationDepInfo(
                    dictionary.SafeGet<IParameter>("DemodLTEBW"),
                    "CevmModeBWDepInfo" + index));
            }
        }

        private void AddLteTddChpIntegBwDepInfos()
        {
            for (int i = 0; i < MsrKeyStrings.LteTddParamSet.Length; i++)
            {
                // The "LteTdd" prefix keeps TDD names such as "CevmModeBWDepInfoLteTdd0" apart
                // from the FDD ones, although both loops build ChpIntegBwLteFddDepInfo.
                string index = "LteTdd" + i.ToString(CultureInfo.InvariantCulture);
                string lteTddParamSet = MsrKeyStrings.LteTddParamSet[i];
                IDataDictionary dictionary = DataDictionary.SafeGet<IDataDictionary>(lteTddParamSet);
                DependencyResolver.Add(new ChpIntegBwLteFddDepInfo(dictionary, index));
                DependencyResolver.Add(new InstigationDepInfo(
                    dictionary.SafeGet<IParameter>("DemodLTEBW"),
                    "CevmModeBWDepInfo" + index));
            }
        }

        protected override void SetCarrierInfo()
        {
            MacMeas.MultiCarrierMeasEnabled = true;
            MacMeas.CenterFrequency = CenterFrequency.Value;
            MacMeas.Span = Span.Value;
            MacMeas.NumberOfCarriers = MsrEntireCarrierInfo.NumberOfCarriers;
            // The number of formats is the count of MsrRadioFormat enum members, not the count of
            // formats actually in use.
            MacMeas.NumberOfFormats = Enum.GetValues(typeof(MsrRadioFormat)).Length;
            IList<BriroDor.MAC.ChannelPower.InfoPerCarrier> infoPerCarrierCollection = new List<BriroDor.MAC.ChannelPower.InfoPerCarrier>(MsrEntireCarrierInfo.NumberOfCarriers);

            // Builds one InfoPerCarrier per carrier in list order, with i as its carrier index;
            // ChpIntegBw is passed in two positions and RadioFormat is passed as its integer enum
            // value.
            for (int i = 0; i < MsrEntireCarrierInfo.NumberOfCarriers; i++)
            {
                BriroDor.MAC.ChannelPower.InfoPerCarrier infoPerCarrier = new BriroDor.MAC.ChannelPower.InfoPerCarrier(
                   MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn,
                   MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency,
                   MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw,
                   1.0, 
                   false,
                   MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw,
                   0.22,
                   Convert.ToInt32(MsrEntireCarrierInfo.MsrCarrierInfoList[i].RadioFormat),
                   i
                );
                infoPerCarrierCollection.Add(infoPerCarrier);
            }

            // The collection is assigned only after every carrier has been added.
            MacMeas.InfoPerCarrierCollection = infoPerCarrierCollection;
        }

        protected override void UpdateResults()
        {
            base.UpdateResults();
            // The `as` cast yields null when the variable is not a List<float>, and the assertion
            // below checks for this only in debug builds.
            List<float> channelPowerPerCarrier = MacMeas.Variables["ChannelPowerPerCarrier"].Value as List<float>;
            AssertUtil.DebugAssert("Invalid Power Values", channelPowerPerCarrier != null);
            _dataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Results")[3].Value = new SAListValue<float>(channelPowerPerCarrier.ToArray());
            List<float> channelPowerPerFormat = MacMeas.Variables["ChannelPowerPerFormat"].Value as List<float>;
            AssertUtil.DebugAssert("Invalid Power Values", channelPowerPerFormat != null);
            // The complete per-format list is stored first; ToArray copies it, so this result
            // keeps every element.
            _dataDictionary.SafeGet<SAListParameter<Single>>("MsrChpCompletePowerResultPerFormat").Value = new SAListValue<float>(channelPowerPerFormat.ToArray());
            // RemoveAt changes the list held in MacMeas.Variables itself, so entry 4 gets the
            // per-format powers without the first element: [a, b, c] becomes [b, c].
            channelPowerPerFormat.RemoveAt(0);
            _dataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Results")[4].Value = new SAListValue<float>(channelPowerPerFormat.ToArray());
        }

        protected override void ConstructMeasResults()
        {
            // Display names of the parameters that are passed to the result serializer along with
            // the trace data.
            string[] activeDisplayNames = new string[]
            {
                "MsrChpCenterFrequency",
                "Span",
                "Internal Preamp",
                "Internal Preamp Band",
                "Detector",
                "Resolution Band Width",
                "Resolution Bandwidth Shape",
                "Video Bandwidth",
                "Average Number",
                "Average State",
                "Average Mode",
                "Integ BW",
                "IFGainAuto",
                "IFGain",
                "RRC Filter State",
                "RRC Filter BW",
                "RRC Filter Alpha",
                "PSD Unit",
                "TriggerSource",
                "Sweep Time",
                "Sweep Time Auto",
                "Auto Sweep Time Rules",
                "Sweep Points",
                "Y Axis Unit",
                "Impedance"
            };

            // The dictionary is cast to the concrete Keysight.SA.Data.DataDictionary, and the
            // results are tagged "CHP" under the application's SCPI name.
            var msrResSerializer = new ChpMeasResultSerializer(this.SyncRoot, activeDisplayNames, (Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CHP");
            DataSerializers.Add(DataContainerType.Tracedata, msrResSerializer);
        }

        protected override void SetIntegBwScpi()
        {
            // Adds the integration-bandwidth query command and a BWIDth alias for it on the same
            // parameter.
            ScpiExtender.SetScpiQuery(m_IntegBW, "[:SENSe]:CHPower:BANDwidth:INTegration");
            ScpiExtender.SetScpiAlias(m_IntegBW, "[:SENSe]:CHPower:BWIDth:INTegration", false, true);
        }
    }

}
