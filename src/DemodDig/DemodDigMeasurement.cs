/*
 * Implements digital demodulation on top of the VSA demod base. The constructor hooks preset
 * handling, and CreateStateFactory, ConnectDisplay and ConnectRelatedDataObjects then add a state
 * factory, a serializer and dependency entries. Those entries tie the equalizer, CPM index,
 * reference filter and EVM normalization settings to each other and to the demod format. Several
 * members read the format on demand: IsFskMod switches trace data names between internal IQ names
 * and FSK names, BitsPerSymbol derives the symbol width, and PresetRefFilterEnumEnabled enables
 * only the reference filters that suit the format, both on preset and through
 * ReferenceFilterDepInfo.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.Physics;
using Common.DR;
using Xsa.Measurement.Core;

using Keysight.SA.Data;
using Keysight.SA.Hooks;

using BriroDor.Application;
using BriroDor.Application.Controls;
using BriroDor.Application.StateFactories;
using BriroDor.Dsp;
using BriroDor.FPGA;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.VSA;


namespace BriroDor.Measurements.DemodDig
{
    public class DemodDigMeasurement : VsaDemodMeasurementBase
    {
        public static readonly string MeasName = "Digital";

        /// <summary>
        /// intFskDataNames and extFskDataNames are parallel arrays: entry i of one matches entry i
        /// of the other, so both must keep the same length and order.
        /// </summary>
        private static readonly string[] intFskDataNames = { "Inst IQ Meas Spec1", "Inst IQ Ref Spec1", "Inst Err Vect Spec1" };
        private static readonly string[] extFskDataNames = { "Inst FSK Meas Spec1", "Inst FSK Ref Spec1", "Inst FSK Err Spec1" };

        /// <summary>
        /// Passes the display name, MeasName and the short name to the base, then subscribes to the
        /// dictionary's Presetted event so PresetToStandard is preset each time.
        /// </summary>
        public DemodDigMeasurement(PhysicsRequestFactory phys, IApplication parentApp, IMessageService msgService, VsaBaseMeasConfig measConfig) :
            base(phys, parentApp, msgService, "Digital Demod", MeasName, "DDEMod", measConfig)
        {
            DataDictionary.Presetted += OnMeasPresetted;
            HelpContext = 22212;                // DemodDig.chm!VSADemodDigMeas
        }

        /// <summary>
        /// The direct cast requires an IEnumParameter under PresetToStandard; a missing entry or
        /// another type makes this handler throw.
        /// </summary>
        private void OnMeasPresetted(object sender, System.EventArgs e)
        {
            IEnumParameter presetToStandard = (IEnumParameter)DataDictionary[NameStringDemod.PresetToStandard];
            presetToStandard.Preset();  // call Preset instead of Reset so that it stays back to PresetValue even at recall
        }

        protected override void OnApplicationStateRecalling(object sender, System.EventArgs e)
        {
            // Don't restore 'PresetToStandard' setting. On preset-to-standard preset-group, we have 'PresetToStandard=off'. When we switch from
            // preset-to-default to preset-to-standard, this effectively on identification presets-to-standard.
            // But on SCPI preset (*RST) we use recall-to-preset-standard. This recall restore 'PresetToStandard=?'. If setting was 'off' we would presetted on
            // subsequent standard switching. Also you don't recall, but preset a different measurement, now the recall restores 'PresetToStandard' and
            // preset to standard preset wouldn't identify standard variable setting. Inconsistent states. Better don't recall that setting.
            if (this.Measurement != null && this.Measurement.State != null)
            {
                // The key is removed from the recalled state before the base recall runs, so the
                // base never sees it. When there is no measurement or state, nothing is removed.
                this.Measurement.State.Remove(NameStringDemod.PresetToStandard);
            }

            base.OnApplicationStateRecalling(sender, e);
        }

        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            // Base factories are added before DemodStateFactory, and the lookups below cast
            // directly, so both keys must already be in the dictionary when they run.
            base.CreateStateFactory(factoryManager);
            factoryManager.Add(new DemodStateFactory(this), true);

            // looks like the default value is "Standard2" for Single-Offset demod format (General Accelerator/OQPSK). Change it to "Grid2x2"
            IEnumParameter displayLayoutParam = (IEnumParameter)DataDictionary[NameStringMeas.DisplayLayout];
            // Only the default changes; the current layout value is left alone.
            displayLayoutParam.DefaultValue = DisplayLayoutType.Grid2x2;

            VsaImmediateAction resetEqrAction = (VsaImmediateAction)DataDictionary[NameStringDemod.EqualizerResetStrobe];
            // From here on, firing the equalizer reset strobe sets the EqualizerReset flag through
            // OnEqualizerReset.
            resetEqrAction.OnAction += OnEqualizerReset;
            
        }

        /// <summary>
        /// Connect the Measurement to the Acquisition Display
		/// </summary>
		/// <param name="resultCtls">the display control that shows results</param>
		/// <param name="traceCtls">the display control that shows traces</param>
		/// <param name="uiSync">sync object for access to UI thread</param>
        public override void ConnectDisplay(ResultControl[] resultCtls, DrawEngineCtl[] traceCtls, ISynchronizeInvoke uiSync)
        {
            base.ConnectDisplay(resultCtls, traceCtls, uiSync);


            // The serializer is registered for the measurement container after the base display
            // setup and is imported once straight away.
            ConstStateDefSerializer stateDefSer = new ConstStateDefSerializer(this);
            this.DataSerializers.Add(DataContainerType.Measurement, stateDefSer);
            stateDefSer.Import("", 0, null);
        }

        /// <summary>
        /// Called in case the normalization equalizer is reset. Usually when normalization reference is anything but 'Rms'
        /// </summary>
        private void OnEqualizerReset()
        {
            // If the entry is absent or not a boolean, the strobe does nothing.
            IBooleanParameter eqrReset = DataDictionary[NameStringDemod.EqualizerReset] as IBooleanParameter;
            if (eqrReset != null)
            {
                eqrReset.Value = true;
            }
        }

        /// <summary>
        /// VSA-Table for 'SetChanged'
        /// </summary>
        protected override ArrayList TouchRestart
        {
            get
            {
                ArrayList touchRestart = base.TouchRestart;
                touchRestart.Add(NameStringDemod.PresetToStandard);

                return touchRestart;
            }
        }

        /// <summary>
        /// VSA-Table for 'SetChanged'
        /// </summary>
        protected override ArrayList NoValueChanged
        {
            get
            {
                ArrayList noValueChanged = base.NoValueChanged;

                // 'CpmIndexUI' is passthrough of 'CpmIndex' or 'CpmIndexAuto'. nobody is talking to this.
                noValueChanged.Add("^" + NameStringDemod.CpmIndexUI);

                return noValueChanged;
            }
        }

        //override for the specific dependencies
        protected override void ConnectRelatedDataObjects()
        {
            // Base dependencies are registered first, and each pure superior below is added ahead
            // of the entries that read it.
            base.ConnectRelatedDataObjects();

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemod.NormEqConvergence));

            DependencyResolver.Add(
                new ScaledPairDepInfo(DataDictionary, NameStringDemod.EqualizerConvergence, NameStringDemod.NormEqConvergence, 1e-7));

            DependencyResolver.Add(
                new PureSuperiorDepInfo(DataDictionary, NameStringDemod.EqualizerRunHold));

            DependencyResolver.Add(
                new BinaryInvertDepInfo(DataDictionary, NameStringDemod.EqualizerAdapt, NameStringDemod.EqualizerRunHold));

            DependencyResolver.Add(
                new PureSuperiorDepInfo(DataDictionary, NameStringDemod.CpmIndexAuto));

            DependencyResolver.Add(
                new AutoManDepInfo(DataDictionary, NameStringDemod.CpmIndex, NameStringDemod.CpmIndexAuto, true));

            // The superior order matters, because CpmIndexUIDepInfo reads index 0 as CpmIndex and
            // index 1 as CpmIndexAuto.
            DependencyResolver.Add(
                new CpmIndexUIDepInfo(DataDictionary, NameStringDemod.CpmIndexUI, new[] { NameStringDemod.CpmIndex, NameStringDemod.CpmIndexAuto }));

            DependencyResolver.Add(
                new PureSuperiorDepInfo(DataDictionary, NameStringDemod.Type));

            // RefFilterType depends on both Type and CpmIndex because PresetRefFilterEnumEnabled,
            // which ReferenceFilterDepInfo runs, reads both to decide which filters are enabled.
            DependencyResolver.Add(
                new ReferenceFilterDepInfo(DataDictionary, NameStringDemod.RefFilterType, new[] {NameStringDemod.Type, NameStringDemod.CpmIndex}));

            DependencyResolver.Add(
                new AutoManDepInfo(DataDictionary, NameStringDemod.DemodFSKDevRef, NameStringDemod.DemodFSKDevRefAuto, true));

            DependencyResolver.Add(
                new EvmNormalizationRefDepInfo(DataDictionary, NameStringDemod.EvmNormalizeRef, new[] { NameStringDemod.Type }));

        }

        /// <summary>
        /// True only for the four FSK formats; every other format, CPM ones included, counts as not
        /// FSK. The cast result is not null-checked, so Type must be an enum parameter.
        /// </summary>
        public override bool IsFskMod
        {
            get
            {
                IEnumParameter type = DataDictionary[NameStringDemod.Type] as IEnumParameter;
                Format fmt = (Format)type.Value;
                switch (fmt)
                {
                    case Format.FSK2:
                    case Format.FSK4:
                    case Format.FSK8:
                    case Format.FSK16:
                        return true;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Linear search that returns the name at the same index of toNames for the first match, or
        /// the input unchanged when nothing matches. toNames must be at least as long as fromNames.
        /// </summary>
        public string ConvertDataName(string name, string[] fromNames, string[] toNames)
        {
            for (int nameIndex = 0; nameIndex < fromNames.Length; nameIndex++)
            {
                if (name == fromNames[nameIndex])
                {
                    return toNames[nameIndex];
                }
            }
            return name;
        }

        /// <summary>
        /// Returns an empty string when there is no trace or no names. Under an FSK format,
        /// internal names are replaced before joining, so "Inst Err Vect Spec1" is reported as
        /// "Inst FSK Err Spec1".
        /// </summary>
        public override string CalcDataNamesQuery(int index1)
        {
            ITraceView trace = this.TraceAt(index1);
            if (trace == null) return "";

            string[] dataNames = trace.DataNames;
            if (dataNames == null) return "";

            if (IsFskMod)
            {
                for (int dataIndex = 0; dataIndex < dataNames.Length; dataIndex++)
                {
                    // Names are rewritten in the array returned by DataNames itself.
                    dataNames[dataIndex] = ConvertDataName(dataNames[dataIndex], intFskDataNames, extFskDataNames);
                }
            }
            return string.Join(",", dataNames);
        }

        public override string ValidateDataName(int index1, string dataName)
        {
            // The mapping here runs external to internal, the reverse of the query. An internal
            // name is not in the external list and passes through unchanged, so under FSK either
            // form validates as the internal name.
            var intDataName = dataName;
            if (IsFskMod)
            {
                intDataName = ConvertDataName(dataName, extFskDataNames, intFskDataNames);
            }
            return base.ValidateDataName(index1, intDataName);
        }

        // translate internal error vector traces to external name for status bar
        public override string TranslateDataName(string intName)
        {
            if (IsFskMod)
            {
                return ConvertDataName(intName, intFskDataNames, extFskDataNames);
            }
            return intName;
        }

        protected override string SummaryTraceName(int index)
        {
            // Only the CCDF error summary gets its own label; every other index uses the base
            // name.
            if (index == (int)ActiveTrace.ErrSummaryCCDF)
            {
                return "Syms/Errs1";    // shorter name to fit
            }
            return base.SummaryTraceName(index);
        }

        public int BitsPerSymbol()
        {
            IEnumParameter type = DataDictionary[NameStringDemod.Type] as IEnumParameter;
            Format fmt = (Format)type.Value;
            return BitsPerSymbol(fmt);
        }

        /// <summary>
        /// Maps each listed format to its bits per symbol, such as 6 for QAM64 and 1 for FSK2.
        /// Formats not listed, CPMFM and SOQPSK among them, give 0.
        /// </summary>
        public static int BitsPerSymbol(Format fmt)
        {
            switch (fmt)
            {
                case Format.BPSK:
                case Format.MSK:
                case Format.MSK2:
                case Format.FSK2:
                    return 1;
                case Format.QPSK:
                case Format.DQPSK:
                case Format.Pi4DQPSK:
                case Format.OffsetQPSK:
                case Format.FSK4:
                case Format.MQAM4:
                    return 2;
                case Format.PSK8:
                case Format.VSB8:
                case Format.PSKEDGE:
                case Format.FSK8:
                case Format.D8PSK:
                case Format.Pi8D8PSK:
                    return 3;
                case Format.QAM16:
                case Format.MQAM16:
                case Format.DVBQAM16:
                case Format.VSB16:
                case Format.FSK16:
                case Format.APSK16:
                case Format.APSK16DVB:
                    return 4;
                case Format.QAM32:
                case Format.DVBQAM32:
                case Format.APSK32:
                case Format.APSK32DVB:
                    return 5;
                case Format.QAM64:
                case Format.MQAM64:
                case Format.DVBQAM64:
                    return 6;
                case Format.QAM128:
                case Format.DVBQAM128:
                    return 7;
                case Format.QAM256:
                case Format.DVBQAM256:
                    return 8;
                case Format.QAM512:
                    return 9;
                case Format.QAM1024:
                    return 10;
            }
            return 0;
        }

        public override bool UWPathControlEnabled
        {
            get { return true; }
        }

        public override PhNoiseOptHwParmType PhNoiseOptDefault
        {
            get { return PhNoiseOptHwParmType.WideOffset; }
        }

        /// <summary>
        /// The base is not called here, so these two registrations are the whole max-span setup.
        /// SymbolRate is added as a pure superior before InputSpan, which depends on it and on
        /// IFType.
        /// </summary>
        protected override void ConnectMaxSpan()
        {
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemod.SymbolRate));
            DependencyResolver.Add(new MaxSpanDepInfo(DataDictionary, NameStringMeas.InputSpan,
                new[] { NameStringIFPath.IFType, NameStringDemod.SymbolRate }));
        }

        protected override double? SoftMaxSpan
        {
            get
            {
                IFrequencyParameter symbolRate = DataDictionary[NameStringDemod.SymbolRate] as IFrequencyParameter;
                // The soft span limit is 15.625 times the symbol rate, so a 1 MHz symbol rate
                // gives 15.625 MHz. If SymbolRate is missing or not a frequency parameter, the
                // base limit applies.
                if (symbolRate != null) return (double)symbolRate.Value * 15.625;
                return base.SoftMaxSpan;
            }
        }

        protected override void DoAutoCouple(bool coupleMode)
        {
            base.DoAutoCouple(coupleMode);
            IDataDictionary dict = base.DataDictionary;
            // The SafeGet result is used without a null check, so CpmIndexAuto must exist. The CPM
            // index auto flag then follows the couple mode after the base has coupled its own
            // settings.
            IParameter cpmIndexAuto = dict.SafeGet<IParameter>(NameStringDemod.CpmIndexAuto);

            cpmIndexAuto.Value = coupleMode;
        }

        protected override void OnPresetted(object sender, System.EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Re-evaluates which reference filters are enabled once the base preset handling has
            // finished.
            PresetRefFilterEnumEnabled();
        }

        /// <summary>
        /// Also called by ReferenceFilterDepInfo. It only sets Enabled on members and never changes
        /// the selected filter; members not named in the switch keep their current state.
        /// </summary>
        internal void PresetRefFilterEnumEnabled()
        {
            IEnumParameter filterType = DataDictionary[NameStringDemod.RefFilterType] as IEnumParameter;
            IEnumParameter type = DataDictionary[NameStringDemod.Type] as IEnumParameter;

            if (filterType == null || type == null)
            {
                return;
            }

            var requireCpmSupport = ((Format)type.Value == Format.CPMFM || (Format)type.Value == Format.SOQPSK);
            EnumMemberInfo[] enums = filterType.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo enumItem in enums)
            {
                // For SOQPSK with CpmIndex not HCPM, Rectangular1Symbol, RaisedCosine3Symbol and
                // SoqpskTg are enabled, while RaisedCosine4Symbol and the seven general filters
                // are disabled. For a non-CPM format, the general filters are enabled and all four
                // CPM filters are disabled.
                switch ((RefFilterType)(enumItem.EnumValue))
                {
                    case RefFilterType.Rectangular:
                    case RefFilterType.RaisedCosine:
                    case RefFilterType.RootRaisedCosine:
                    case RefFilterType.UserDefined:
                    case RefFilterType.Is95Baseband:
                    case RefFilterType.Edge:
                    case RefFilterType.HalfSine:
                        enumItem.Enabled = !requireCpmSupport;
                        break;

                    case RefFilterType.Rectangular1Symbol:
                    case RefFilterType.RaisedCosine3Symbol:
                    case RefFilterType.SoqpskTg:
                        enumItem.Enabled = requireCpmSupport;
                        break;

                    case RefFilterType.RaisedCosine4Symbol:
                        // RaisedCosine4Symbol needs both a CPM format and CpmIndex HCPM. The
                        // SafeGet result is used unchecked, so CpmIndex must exist when this
                        // member is present.
                        if ((CpmIndex)DataDictionary.SafeGet<IEnumParameter>(NameStringDemod.CpmIndex).Value == CpmIndex.HCPM)
                            enumItem.Enabled = requireCpmSupport;
                        else
                            enumItem.Enabled = false;
                        break;

                }
            }
        }

    }

}
