/*
 * Builds the remote-command tree entries for external LO control in a noise figure measurement and
 * routes every set and query to either a DUT-side or a system-side LO setting. Generate first adds
 * PARameter and COMMand under the sense LO node and builds the SYSTem:CONFigure:LOSCillator and
 * SOURce:EXTernal branches, and the later generators look those nodes up, so that order must hold.
 * Each generator builds one data element shared by a query action and a command action, then hangs
 * the same command and query objects under several paths, so every alias reads and writes through
 * the same getter and setter. Every getter and setter chooses its target the same way: the
 * ElcMeasurements DUT type uses the system setting; ConvertingGain, FrequencyConvertingDevice or
 * DownConverter with system downconversion off uses the DUT setting; any other case posts a
 * settings-conflict error.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Holds no values of its own: every read and write goes through parameters fetched from the
    /// data dictionary, so the SCPI view stays in step with the rest of the measurement.
    /// </summary>
    public class ExtLOControlBWCCScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        /// <summary>
        /// Looks up each DUT/system parameter pair once and keeps the references; the getters and
        /// setters read the current Value on every call, so routing follows later changes to the
        /// DUT type and downconverter flag.
        /// </summary>
        public ExtLOControlBWCCScpiGenerator(IDataDictionary dic) : base(dic)
        {
            // The downconverter flag and DUT type are the two inputs to the routing decision in
            // every getter and setter.
            m_SystDownconv = dic.SafeGet<IBooleanParameter>("SysDownConv");

            m_DUT = dic.SafeGet<IEnumParameter>("DUT");

            m_DutLOCtl = dic.SafeGet<IBooleanParameter>("LOControlOnOff");
            m_SysLOCtl = dic.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff);
            m_DUTLOPower = dic.SafeGet<IAmplitudeParameter>(NameStrings.LOPower);
            m_SysLOPower = dic.SafeGet<IAmplitudeParameter>(NameStrings.SysLOPower);
            m_DUTLOSettlingTime = dic.SafeGet<ITimeParameter>(NameStrings.LOSettlingTime);
            m_SysLOSettlingTime = dic.SafeGet<ITimeParameter>(NameStrings.SysLOSettlingTime);
            m_DUTLOMultiNum = dic.SafeGet<IDoubleParameter>(NameStrings.MultiplierNumerator);
            m_SysLOMultiNum = dic.SafeGet<IDoubleParameter>(NameStrings.SysMultiplierNumerator);
            m_DUTLOMultiDen = dic.SafeGet<IDoubleParameter>(NameStrings.MultiplierDenominator);
            m_SysLOMultiDen = dic.SafeGet<IDoubleParameter>(NameStrings.SysMultiplierDenominator);
            m_DUTLOMinFreq = dic.SafeGet<IFrequencyParameter>(NameStrings.LOMinFreq);
            m_DUTLOMaxFreq = dic.SafeGet<IFrequencyParameter>(NameStrings.LOMaxFreq);
            m_SysLOMinFreq = dic.SafeGet<IFrequencyParameter>(NameStrings.SysLOMinFreq);
            m_SysLOMaxFreq = dic.SafeGet<IFrequencyParameter>(NameStrings.SysLOMaxFreq);
            m_DutLOCommandSet = dic.SafeGet<IEnumParameter>(NameStrings.CommandSet);
            m_SysLOCommandSet = dic.SafeGet<IEnumParameter>(NameStrings.SysCommandSet);
            m_DutLOAuxiliary = dic.SafeGet<IStringParameter>(NameStrings.Auxiliary);
            m_SysLOAuxiliary = dic.SafeGet<IStringParameter>(NameStrings.SysAuxiliary);
            m_DutLOPowerPrefix = dic.SafeGet<IStringParameter>(NameStrings.PowerPrefix);
            m_SysLOPowerPrefix = dic.SafeGet<IStringParameter>(NameStrings.SysPowerPrefix);
            m_DutLOPowerSuffix = dic.SafeGet<IStringParameter>(NameStrings.PowerSuffix);
            m_SysLOPowerSuffix = dic.SafeGet<IStringParameter>(NameStrings.SysPowerSuffix);
            m_DutLOFreqPrefix = dic.SafeGet<IStringParameter>(NameStrings.FreqPrefix);
            m_SysLOFreqPrefix = dic.SafeGet<IStringParameter>(NameStrings.SysFreqPrefix);
            m_DutLOFreqSuffix = dic.SafeGet<IStringParameter>(NameStrings.FreqSuffix);
            m_SysLOFreqSuffix = dic.SafeGet<IStringParameter>(NameStrings.SysFreqSuffix);

            // Used only to post the settings-conflict error when a command or query arrives in a
            // state where neither LO setting applies.
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public override void Generate(ScpiTree tree)
        {
            // The sense LO node is looked up here, not created; PARameter and COMMand must be
            // added before the generators below call FindChild on them.
            tree.FindNode("SENS:NFIG:MODE:LOSC").AddChild("PARameter");
            tree.FindNode("SENS:NFIG:MODE:LOSC").AddChild("COMMand");
            // Must run before the other generators, since they all reach
            // SYSTem:CONFigure:LOSCillator through GetBWCCNode and the LO power and multiplier use
            // SOURce:EXTernal.
            CreateBWCCNode(tree);
            GenerateLOOnOff(tree);
            GenerateLOPower(tree);
            GenerateSettlingTime(tree);
            GenerateExtLOMultiplier(tree);
            GenerateMinMaxFreq(tree);
            GenerateCommandSet(tree);
            GenerateAuxiliary(tree);
            GeneratePowerCommand(tree);
            GenerateFreqCommand(tree);
        }

        private void CreateBWCCNode(ScpiTree tree)
        {
            // Creates CONFigure under SYSTem; GenerateLOOnOff later finds this same child to add
            // GENerator, so removing it breaks that path.
            tree.FindNode("SYSTem").AddChild("CONFigure").AddChild("LOSCillator");
            GetBWCCNode(tree).AddChild("COMMand");
            GetBWCCNode(tree).AddChild("PARameter");
            tree.FindNode("SOURce").AddChild("EXTernal");
        }

        /// <summary>
        /// Walks the path again on each call instead of caching the node, so it returns whatever
        /// node CreateBWCCNode placed there.
        /// </summary>
        private ScpiNode GetBWCCNode(ScpiTree tree)
        {
            return tree.FindNode("SYSTem").FindChild("CONFigure").FindChild("LOSCillator");
        }
        private void GenerateLOOnOff(ScpiTree tree)
        {
            // The CONTrol node is created under the existing sense LO node; the state leaf is
            // added to it below.
            ScpiNode CustomNode = tree.FindNode("SENSe").FindChild("NFIGure").FindChild("MODE").FindChild("LOSCillator").AddChild("CONTrol");

            // The element only carries the parameter type and default for the SCPI layer; the
            // value actually reported or stored comes from GetElcOnOff and SetElcOnOff.
            var setting = new BooleanDataElement(false);
            var p_onoff = new BoolParameter(setting);

            var g = new QueryUIAction(null, new GetOnOffDelegate(GetElcOnOff), setting);
            var s = new CommandUIAction(new SetOnOffDelegate(SetElcOnOff), null, setting);

            ScpiQuery Q = new ScpiQuery(null, g, p_onoff);
            ScpiCommand C = new ScpiCommand(new[] { p_onoff }, s);

            // The same command and query objects go under four paths, so any of these spellings
            // reaches the same routed setting.
            CustomNode.AddChild(new ScpiNode("[STATe]", command: C, query: Q));
            tree.FindNode("SYSTem").AddChild("NFIGure").AddChild("CONFigure").AddChild("LOSCillator").AddChild("CONTrol").AddChild(new ScpiNode("[STATe]", command: C, query: Q));
            // Unlike the other three paths, STATe here is not bracketed, so under SCPI convention
            // the keyword is required on this path rather than optional.
            tree.FindNode("SYSTem").FindChild("CONFigure").AddChild("GENerator").AddChild("CONTrol").AddChild(new ScpiNode("STATe", command: C, query: Q));
            GetBWCCNode(tree).AddChild("CONTrol").AddChild(new ScpiNode("[STATe]", command: C, query: Q));
        }

        private void GenerateLOPower(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // Numeric element for LO power: the constructor gets 0, -100 and 100, and a linear
            // step of 1; the SCPI numeric parameter below is built from it.
            var setting = new DbmDataElement(0, AccuracyFactory.Fixed(4), -100, 100){StepProvider = new LinearSequenceProvider(1)};
            // The cast exposes the element as the numeric interface ScpiNumericParameter takes;
            // DefaultEnabled is switched on for this parameter.
            var p_LOPower = new ScpiNumericParameter((IScpiNumeric<double>)setting) { DefaultEnabled = true };
            var g = new QueryUIAction(null, new GetDoubleDelegate(GetLOPower), setting);
            var s = new CommandUIAction(new SetDoubleDelegate(SetLOPower), null, setting);
            ScpiQuery Q = new ScpiQuery(null, g, p_LOPower);
            ScpiCommand C = new ScpiCommand(new[] { p_LOPower }, s);

            // LO power is reachable by three paths: the sense LO parameter branch, the system LO
            // branch and the external source branch.
            CustomNode.FindChild("PARameter").AddChild("POWer").AddChild(new ScpiNode("[LEVel]", command: C, query: Q));
            GetBWCCNode(tree).FindChild("PARameter").AddChild("POWer").AddChild("[LEVel]", command: C, query: Q);
            tree.FindNode("SOURce").FindChild("EXTernal").AddChild("POWer").AddChild("[LEVel]", command: C, query: Q);
        }
        private void GenerateSettlingTime(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // Settling time is built from 0.1, true, 0 and 1, with steps from SixPPDStepProvider
            // rather than a fixed linear step.
            var setting = new TimeDataElement(0.1,AccuracyFactory.Fixed(4),true,0, 1) { StepProvider = new SixPPDStepProvider() };
            var p_LOSettlingTime = new ScpiNumericParameter((IScpiNumeric<double>)setting) { DefaultEnabled = true };
            var g = new QueryUIAction(null, new GetDoubleDelegate(GetSettlingTime), setting);
            var s = new CommandUIAction(new SetDoubleDelegate(SetSettlingTime), null, setting);
            ScpiQuery Q = new ScpiQuery(null, g, p_LOSettlingTime);
            ScpiCommand C = new ScpiCommand(new[] { p_LOSettlingTime }, s);
            //SCPI node
            CustomNode.FindChild("PARameter").AddChild("SETTling").AddChild(new ScpiNode("[TIME]", command: C, query: Q));
            //backus node
            GetBWCCNode(tree).FindChild("PARameter").AddChild("SETTling").AddChild("[TIME]", command: C, query: Q);
        }

        private void GenerateExtLOMultiplier(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // Numerator element built from 1 and 2e10 with a linear step of 10; Fixed(0) is passed
            // here where the power and time elements pass Fixed(4).
            var setting = new DoubleDataElement(1,AccuracyFactory.Fixed(0),true,1,2e10) { StepProvider = new LinearSequenceProvider(10)};
            var p_LOMultiplier = new ScpiNumericParameter((IScpiNumeric<double>)setting) { DefaultEnabled = true };
            var g = new QueryUIAction(null, new GetDoubleDelegate(GetMultiNumerator), setting);
            var s = new CommandUIAction(new SetDoubleDelegate(SetMultiNumerator), null, setting);
            ScpiQuery Q = new ScpiQuery(null, g, p_LOMultiplier);
            ScpiCommand C = new ScpiCommand(new[] { p_LOMultiplier }, s);
            //SCPI node
            CustomNode = CustomNode.FindChild("PARameter").AddChild("MULTiplier");
            CustomNode.AddChild(new ScpiNode("NUMerator", command: C, query: Q));
            //backus node
            GetBWCCNode(tree).FindChild("PARameter").AddChild("MULTiplier").AddChild("NUMerator", command: C, query: Q);
            // Depends on CreateBWCCNode having added EXTernal under SOURce; the factor node
            // created here receives both numerator and denominator.
            CustomNode = tree.FindNode("SOUR:EXT").AddChild("FREQuency").AddChild("[FACTor]");
            CustomNode.AddChild("NUMerator", command: C, query: Q);

            // A separate element, parameter and delegate pair for the denominator, so its default
            // and value are kept apart from the numerator's.
            setting = new DoubleDataElement(1, AccuracyFactory.Fixed(0), true, 1, 2e10) { StepProvider = new LinearSequenceProvider(10) };
            p_LOMultiplier = new ScpiNumericParameter((IScpiNumeric<double>)setting) { DefaultEnabled = true };
            g = new QueryUIAction(null, new GetDoubleDelegate(GetMultiDenominator), setting);
            s = new CommandUIAction(new SetDoubleDelegate(SetMultiDenominator), null, setting);
            Q = new ScpiQuery(null, g, p_LOMultiplier);
            C = new ScpiCommand(new[] { p_LOMultiplier }, s);
            //SCPI node
            CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC").FindChild("PARameter").FindChild("MULTiplier");
            CustomNode.AddChild("DENominator", command: C, query: Q);
            //backus node
            GetBWCCNode(tree).FindChild("PARameter").FindChild("MULTiplier").AddChild("DENominator", command: C, query: Q);
            CustomNode = tree.FindNode("SOUR:EXT").FindChild("FREQuency").FindChild("FACTor");
            CustomNode.AddChild("DENominator", command: C, query: Q);
        }

        private void GenerateMinMaxFreq(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // Minimum-frequency limits are 1 to 325e9-1 while the maximum's are 2 to 325e9, each
            // one unit lower, so the highest allowed minimum (325e9-1) still sits below the
            // highest allowed maximum (325e9).
            var setting = new FrequencyDataElement(10e6, AccuracyFactory.Fixed(12), true, 1, 325e9-1) { StepProvider = new LinearSequenceProvider(100e6) };
            var p_LOMinFreq = new ScpiNumericParameter((IScpiNumeric<double>)setting) { DefaultEnabled = true };
            var g = new QueryUIAction(null, new GetDoubleDelegate(GetMinFreq), setting);
            var s = new CommandUIAction(new SetDoubleDelegate(SetMinFreq), null, setting);
            ScpiQuery Q = new ScpiQuery(null, g, p_LOMinFreq);
            ScpiCommand C = new ScpiCommand(new[] { p_LOMinFreq }, s);
            CustomNode.FindChild("PARameter").AddChild("MINimum").AddChild(new ScpiNode("[FREQuency]", command: C, query: Q));
            GetBWCCNode(tree).FindChild("PARameter").AddChild("MINimum").AddChild(new ScpiNode("[FREQuency]", command: C, query: Q));
            // The p_LOMinFreq variable is reused for the maximum-frequency parameter; the command
            // and query built next use GetMaxFreq and SetMaxFreq.
            setting = new FrequencyDataElement(10e6, AccuracyFactory.Fixed(12), true, 2, 325e9) { StepProvider = new LinearSequenceProvider(100e6) };
            p_LOMinFreq = new ScpiNumericParameter((IScpiNumeric<double>)setting) { DefaultEnabled = true };
            g = new QueryUIAction(null, new GetDoubleDelegate(GetMaxFreq), setting);
            s = new CommandUIAction(new SetDoubleDelegate(SetMaxFreq), null, setting);
            Q = new ScpiQuery(null, g, p_LOMinFreq);
            C = new ScpiCommand(new[] { p_LOMinFreq }, s);
            CustomNode.FindChild("PARameter").AddChild("MAXimum").AddChild(new ScpiNode("[FREQuency]", command: C, query: Q));
            GetBWCCNode(tree).FindChild("PARameter").AddChild("MAXimum").AddChild("[FREQuency]", command: C, query: Q);
        }

        private void GenerateCommandSet(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // Enum element with SCPI as its default; it gives the TYPE command its parameter kind.
            var setting = new EnumDataElement(NoiseFigureEnums.CommandSet.SCPI);
            var p_CommandSet = new EnumParameter(setting);
            var s = new CommandUIAction(new SetCommandSetDelegate(SetCommmandSet), null, setting);
            var q = new QueryUIAction(new GetCommandSetDelegate(GetCommmandSet), setting);
            ScpiQuery Q = new ScpiQuery(null, q, p_CommandSet);
            ScpiCommand C = new ScpiCommand(new[] { p_CommandSet }, s);
            // TYPE sits directly under the sense LO node and the system LO node, not under
            // PARameter or COMMand.
            CustomNode.AddChild(new ScpiNode("TYPE", command: C, query: Q));
            GetBWCCNode(tree).AddChild(new ScpiNode("TYPE", command: C, query: Q));
        }

        private void GenerateAuxiliary(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // String element whose default is the text shown; stored values still come from the
            // auxiliary DUT or system parameter.
            var setting = new StringDataElement("OUTP:STAT ON");
            var p_Aux = new StringParameter(setting);
            var s = new CommandUIAction(new SetStringDelegate(SetAuxiliary), null, setting);
            var q = new QueryUIAction(new GetStringDelegate(GetAuxiliary), setting);
            ScpiQuery Q = new ScpiQuery(null, q, p_Aux);
            ScpiCommand C = new ScpiCommand(new[] { p_Aux }, s);
            // Both paths need the COMMand child added in Generate and CreateBWCCNode respectively.
            CustomNode.FindChild("COMMand").AddChild(new ScpiNode("AUXiliary", command: C, query: Q));
            GetBWCCNode(tree).FindChild("COMMand").AddChild(new ScpiNode("AUXiliary", command: C, query: Q));
        }

        private void GeneratePowerCommand(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // The prefix and suffix below each get their own element and parameter, with defaults
            // POW and DBM.
            var setting = new StringDataElement("POW");
            var p_Pow_Prefix = new StringParameter(setting);
            var s = new CommandUIAction(new SetStringDelegate(SetPowerPrefix), null, setting);
            var q = new QueryUIAction(new GetStringDelegate(GetPowerPrefix), setting);
            ScpiQuery Q = new ScpiQuery(null, q, p_Pow_Prefix);
            ScpiCommand C = new ScpiCommand(new[] { p_Pow_Prefix }, s);
            // Creates the POWer node under COMMand; the suffix half later finds it again instead
            // of adding it twice.
            CustomNode.FindChild("COMMand").AddChild("POWer").AddChild(new ScpiNode("PREFix", command: C, query: Q));
            GetBWCCNode(tree).FindChild("COMMand").AddChild("POWer").AddChild(new ScpiNode("PREFix", command: C, query: Q));
            setting = new StringDataElement("DBM");
            var p_Pow_Suffix = new StringParameter(setting);
            s = new CommandUIAction(new SetStringDelegate(SetPowerSuffix), null, setting);
            q = new QueryUIAction(new GetStringDelegate(GetPowerSuffix), setting);
            Q = new ScpiQuery(null, q, p_Pow_Suffix);
            C = new ScpiCommand(new[] { p_Pow_Suffix }, s);
            CustomNode.FindChild("COMMand").FindChild("POWer").AddChild(new ScpiNode("SUFFix", command: C, query: Q));
            GetBWCCNode(tree).FindChild("COMMand").FindChild("POWer").AddChild(new ScpiNode("SUFFix", command: C, query: Q));
        }

        private void GenerateFreqCommand(ScpiTree tree)
        {
            ScpiNode CustomNode = tree.FindNode(":SENS:NFIG:MODE:LOSC");
            // Same shape as the power command pair, with defaults FREQ and Hz and its own
            // FREQuency node under COMMand.
            var setting = new StringDataElement("FREQ");
            var p_Freq_Prefix = new StringParameter(setting);
            var s = new CommandUIAction(new SetStringDelegate(SetFreqPrefix), null, setting);
            var q = new QueryUIAction(new GetStringDelegate(GetFreqPrefix), setting );
            ScpiQuery Q = new ScpiQuery(null, q, p_Freq_Prefix);
            ScpiCommand C = new ScpiCommand(new[] { p_Freq_Prefix }, s);
            CustomNode.FindChild("COMMand").AddChild("FREQuency").AddChild(new ScpiNode("PREFix", command: C, query: Q));
            GetBWCCNode(tree).FindChild("COMMand").AddChild("FREQuency").AddChild(new ScpiNode("PREFix", command: C, query: Q));
            setting = new StringDataElement("Hz");
            var p_Freq_Suffix = new StringParameter(setting);
            s = new CommandUIAction(new SetStringDelegate(SetFreqSuffix), null, setting);
            q = new QueryUIAction(new GetStringDelegate(GetFreqSuffix), setting);
            Q = new ScpiQuery(null, q, p_Freq_Suffix);
            C = new ScpiCommand(new[] { p_Freq_Suffix }, s);
            CustomNode.FindChild("COMMand").FindChild("FREQuency").AddChild(new ScpiNode("SUFFix", command: C, query: Q));
            GetBWCCNode(tree).FindChild("COMMand").FindChild("FREQuency").AddChild(new ScpiNode("SUFFix", command: C, query: Q));
        }

        /// <summary>
        /// Worked cases: DUT ElcMeasurements writes the system LO control flag whatever the
        /// downconverter flag is; DownConverter with system downconversion off writes the DUT flag;
        /// DownConverter with it on writes nothing and posts the error.
        /// </summary>
        private void SetElcOnOff(bool value)
        {
            // Checked first, so the ElcMeasurements case never looks at the downconverter flag.
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                m_SysLOCtl.Value = value;
                return;
            }
            // With system downconversion on, none of the converting DUT types qualifies and
            // control falls through to the error.
            if (!m_SystDownconv.Value)
            {
                if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                    (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                    (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                {
                    m_DutLOCtl.Value = value;
                    return;
                }
            }

            // Reached for every state not matched above; neither flag is changed.
            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
        }

        /// <summary>
        /// Same routing as SetElcOnOff, so a query reads back the flag that a command in the same
        /// state would write.
        /// </summary>
        private bool GetElcOnOff()
        {
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                return m_SysLOCtl.Value;
            }
            else
            {
                if (!m_SystDownconv.Value)
                {
                    if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                        (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                        (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                    {
                        return m_DutLOCtl.Value;
                    }
                }
            }

            // After posting the error the query answers false, which cannot be told apart from a
            // real off setting by value alone.
            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
            return new bool();
        }

        /// <summary>
        /// LO power passes amplitude parameters where IDoubleParameter is expected, so they must
        /// convert to that interface for this to compile.
        /// </summary>
        private void SetLOPower(double value)
        {
            SetDoubleValue(value, m_DUTLOPower, m_SysLOPower);
        }

        private double GetLOPower()
        {
            return GetDoubleValue(m_DUTLOPower, m_SysLOPower);
        }

        /// <summary>
        /// Thin wrapper: routing and error handling live in SetDoubleValue.
        /// </summary>
        private void SetSettlingTime(double value)
        {
            SetDoubleValue(value, m_DUTLOSettlingTime, m_SysLOSettlingTime);
        }

        private double GetSettlingTime()
        {
            return GetDoubleValue(m_DUTLOSettlingTime, m_SysLOSettlingTime);
        }

        /// <summary>
        /// Numerator and denominator are stored separately on each side, so each SCPI node touches
        /// only its own half of the ratio.
        /// </summary>
        private void SetMultiNumerator(double value)
        {
            SetDoubleValue(value, m_DUTLOMultiNum, m_SysLOMultiNum);
        }

        private double GetMultiNumerator()
        {
            return GetDoubleValue(m_DUTLOMultiNum, m_SysLOMultiNum);
        }

        private void SetMultiDenominator(double value)
        {
            SetDoubleValue(value, m_DUTLOMultiDen, m_SysLOMultiDen);
        }

        private double GetMultiDenominator()
        {
            return GetDoubleValue(m_DUTLOMultiDen, m_SysLOMultiDen);
        }

        /// <summary>
        /// Min and max frequency wrappers pass frequency parameters to the double helpers in the
        /// same way as LO power.
        /// </summary>
        private void SetMinFreq(double value)
        {
            SetDoubleValue(value, m_DUTLOMinFreq, m_SysLOMinFreq);
        }

        private double GetMinFreq()
        {
            return GetDoubleValue(m_DUTLOMinFreq, m_SysLOMinFreq);
        }

        private void SetMaxFreq(double value)
        {
            SetDoubleValue(value, m_DUTLOMaxFreq, m_SysLOMaxFreq);
        }

        private double GetMaxFreq()
        {
            return GetDoubleValue(m_DUTLOMaxFreq, m_SysLOMaxFreq);
        }

        /// <summary>
        /// Repeats the routing instead of calling SetValue; the enum value is assigned straight to
        /// the chosen enum parameter's Value.
        /// </summary>
        private void SetCommmandSet(NoiseFigureEnums.CommandSet value)
        {
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                m_SysLOCommandSet.Value = value;
                return;
            }
            if (!m_SystDownconv.Value)
            {
                if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                    (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                    (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                {
                    m_DutLOCommandSet.Value = value;
                    return;
                }
            }

            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
        }

        /// <summary>
        /// Follows the same selection order as the setter so command and query agree on which
        /// parameter they use.
        /// </summary>
        private NoiseFigureEnums.CommandSet GetCommmandSet()
        {
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                return (NoiseFigureEnums.CommandSet)m_SysLOCommandSet.Value;
            }
            else
            {
                if (!m_SystDownconv.Value)
                {
                    if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                        (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                        (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                    {
                        return (NoiseFigureEnums.CommandSet)m_DutLOCommandSet.Value;
                    }
                }
            }

            // Unlike the other getters, the conflict case still returns a real value: the DUT-side
            // command set, after the error is posted.
            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
            return (NoiseFigureEnums.CommandSet)m_DutLOCommandSet.Value;
        }

        /// <summary>
        /// Auxiliary, prefix and suffix strings all go through SetStringValue and GetStringValue,
        /// sharing the same routing and error.
        /// </summary>
        private void SetAuxiliary(string value)
        {
            SetStringValue(value, m_DutLOAuxiliary, m_SysLOAuxiliary);
        }

        private string GetAuxiliary()
        {
            return GetStringValue(m_DutLOAuxiliary, m_SysLOAuxiliary);
        }

        private void SetPowerPrefix(string value)
        {
            SetStringValue(value, m_DutLOPowerPrefix, m_SysLOPowerPrefix);
        }

        private string GetPowerPrefix()
        {
            return GetStringValue(m_DutLOPowerPrefix, m_SysLOPowerPrefix);
        }

        private void SetPowerSuffix(string value)
        {
            SetStringValue(value, m_DutLOPowerSuffix, m_SysLOPowerSuffix);
        }

        private string GetPowerSuffix()
        {
            return GetStringValue(m_DutLOPowerSuffix, m_SysLOPowerSuffix);
        }

        private void SetFreqPrefix(string value)
        {
            SetStringValue(value, m_DutLOFreqPrefix, m_SysLOFreqPrefix);
        }

        private string GetFreqPrefix()
        {
            return GetStringValue(m_DutLOFreqPrefix, m_SysLOFreqPrefix);
        }

        private void SetFreqSuffix(string value)
        {
            SetStringValue(value, m_DutLOFreqSuffix, m_SysLOFreqSuffix);
        }

        private string GetFreqSuffix()
        {
            return GetStringValue(m_DutLOFreqSuffix, m_SysLOFreqSuffix);
        }

        #region Basic Method
        /// <summary>
        /// Shared setter core: TParam must implement IParameter so Value can be assigned through
        /// it; the generic value is stored as given with no range check here.
        /// </summary>
        private void SetValue<TValue, TParam>(TValue value, TParam dutLOParam, TParam sysLOParam)
            where TParam : IParameter
        {
            // DUT type is read fresh on every call, so a change of DUT type redirects later writes
            // with no rebuild of the tree.
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                sysLOParam.Value = value;
                return;
            }
            if (!m_SystDownconv.Value)
            {
                if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                    (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                    (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                {
                    dutLOParam.Value = value;
                    return;
                }
            }

            // A rejected write leaves both parameters as they were; the caller gets no return
            // value, only the posted message.
            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
        }

        /// <summary>
        /// Fixes TParam to IStringParameter so string settings can only be routed to string
        /// parameters.
        /// </summary>
        private void SetStringValue(string value, IStringParameter dutLOParam, IStringParameter sysLOParam)
        {
            SetValue(value, dutLOParam, sysLOParam);
        }

        /// <summary>
        /// Fixes TParam to IDoubleParameter; amplitude, time and frequency parameters reach it
        /// through that interface.
        /// </summary>
        private void SetDoubleValue(double value, IDoubleParameter dutLOParam, IDoubleParameter sysLOParam)
        {
            SetValue(value, dutLOParam, sysLOParam);
        }

        /// <summary>
        /// String getter with the same routing as SetValue, so a query reads the parameter a
        /// command would write.
        /// </summary>
        private string GetStringValue(IStringParameter dutLOParam, IStringParameter sysLOParam)
        {
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                return sysLOParam.Value;
            }
            else
            {
                if (!m_SystDownconv.Value)
                {
                    if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                        (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                        (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                    {
                        return dutLOParam.Value;
                    }
                }
            }

            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
            // Empty string is the answer when the state rules out both parameters.
            return string.Empty;
        }

        /// <summary>
        /// Numeric getter matching SetValue's routing; used for power, settling time, multiplier
        /// and frequency limits.
        /// </summary>
        private double GetDoubleValue(IDoubleParameter dutLOParam, IDoubleParameter sysLOParam)
        {
            if ((DUTTypes)m_DUT.Value == DUTTypes.ElcMeasurements)
            {
                return sysLOParam.Value;
            }
            else
            {
                if (!m_SystDownconv.Value)
                {
                    if ((DUTTypes)m_DUT.Value == DUTTypes.ConvertingGain ||
                        (DUTTypes)m_DUT.Value == DUTTypes.FrequencyConvertingDevice ||
                        (DUTTypes)m_DUT.Value == DUTTypes.DownConverter)
                    {
                        return dutLOParam.Value;
                    }
                }
            }

            m_MessageService.PostErrorMsg((ScpiStatusNumber.ExecutionErrorSettingsConflict), "Command invalid when measuring freq converting devices with system downconverter.");
            // NaN marks the conflict case for numeric queries, so it cannot be mistaken for a
            // stored setting the way 0 could.
            return double.NaN;
        }
        #endregion

        /// <summary>
        /// Typed delegates that wrap the private getters and setters for the QueryUIAction and
        /// CommandUIAction constructors.
        /// </summary>
        private delegate double GetDoubleDelegate();

        private delegate string GetStringDelegate();

        private delegate NoiseFigureEnums.CommandSet GetCommandSetDelegate();

        private delegate bool GetOnOffDelegate();

        private delegate void SetDoubleDelegate(double value);

        private delegate void SetStringDelegate(string value);

        private delegate void SetCommandSetDelegate(NoiseFigureEnums.CommandSet commandSet);

        private delegate void SetOnOffDelegate(bool value);

        /// <summary>
        /// When true, the converting DUT types no longer route to the DUT parameters and only
        /// ElcMeasurements is accepted.
        /// </summary>
        private IBooleanParameter m_SystDownconv;

        /// <summary>
        /// Read as a DUTTypes value in every getter and setter to pick the system or DUT parameter.
        /// </summary>
        private IEnumParameter m_DUT;

        /// <summary>
        /// Each remaining field pairs a DUT-side parameter with its system-side twin;
        /// ElcMeasurements uses the Sys field and the converting DUT types use the DUT one.
        /// </summary>
        private IBooleanParameter m_SysLOCtl;

        private IBooleanParameter m_DutLOCtl;

        private IAmplitudeParameter m_DUTLOPower;

        private IAmplitudeParameter m_SysLOPower;

        private ITimeParameter m_DUTLOSettlingTime;

        private ITimeParameter m_SysLOSettlingTime;

        private IDoubleParameter m_DUTLOMultiNum;

        private IDoubleParameter m_SysLOMultiNum;

        private IDoubleParameter m_DUTLOMultiDen;

        private IDoubleParameter m_SysLOMultiDen;

        private IFrequencyParameter m_DUTLOMinFreq;

        private IFrequencyParameter m_SysLOMinFreq;

        private IFrequencyParameter m_DUTLOMaxFreq;

        private IFrequencyParameter m_SysLOMaxFreq;

        /// <summary>
        /// Enum pair handled by SetCommmandSet and GetCommmandSet rather than the generic helpers.
        /// </summary>
        private IEnumParameter m_DutLOCommandSet;

        private IEnumParameter m_SysLOCommandSet;

        /// <summary>
        /// String pairs for the auxiliary text and the power and frequency prefixes and suffixes,
        /// all routed through SetStringValue and GetStringValue.
        /// </summary>
        private IStringParameter m_DutLOAuxiliary;

        private IStringParameter m_SysLOAuxiliary;

        private IStringParameter m_DutLOPowerPrefix;

        private IStringParameter m_SysLOPowerPrefix;

        private IStringParameter m_DutLOPowerSuffix;

        private IStringParameter m_SysLOPowerSuffix;

        private IStringParameter m_DutLOFreqPrefix;

        private IStringParameter m_SysLOFreqPrefix;

        private IStringParameter m_DutLOFreqSuffix;

        private IStringParameter m_SysLOFreqSuffix;

        /// <summary>
        /// Taken from InstrumentServiceProvider in the constructor; every settings-conflict error
        /// is posted through it.
        /// </summary>
        private IMessageService m_MessageService;
    }
}
