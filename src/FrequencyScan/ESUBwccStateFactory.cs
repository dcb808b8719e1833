/*
 * Adds remote-command support to a frequency-scan measurement by creating extra instrument
 * settings and attaching SCPI commands and queries to an existing command tree. The constructor
 * pulls the measurement's shared data dictionary and platform database, then builds each setting
 * with its default, range and, for some, a SCPI command string. ConnectScpi then walks the tree,
 * adds child nodes and binds each one to a private getter or setter through a delegate. Most of
 * those handlers do not keep their own state. Instead they look up parameters in the shared
 * dictionary by key on every call and translate between the command-side enums and the
 * measurement's internal enums. Because of this, the values a command writes are the same ones the
 * rest of the measurement reads.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using System.Threading;
using System.ComponentModel;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.Measurements.FrequencyScan
{
    using TraceType = BriroDor.Types.TraceType;
    [DesignerCategory("")]
    public class ESUBwccStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Sets the size of m_CMAPPdefine and the bound of its fill loop in the constructor. Being
        /// internal static, other code in the same assembly can read it without an instance.
        /// </summary>
        internal static readonly int numberOfCMAP = 34;

        /// <summary>
        /// Holds the last string written through DISPlay:WINDow:TEXT. Only SetScreenText writes it
        /// and only GetScreenText reads it, so it starts empty and simply echoes back what was
        /// sent.
        /// </summary>
        string m_screenText = "";

        /// <summary>
        /// Refers to the same object as the constructor's meas argument. Handlers use it to reach
        /// the trace detector factory, the signal list factory and the signal list data handler.
        /// </summary>
        FreqScanMeasurement m_freqScanMeas;
        /// <summary>
        /// Shared dictionary of measurement parameters. Nearly every handler below fetches its
        /// targets here by key on each call instead of caching them.
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// Each of the following parameters is created and owned by this factory. Only some of them
        /// get a SCPI command string in the constructor; the rest are changed through the handlers
        /// that ConnectScpi binds.
        /// </summary>
        IIntParameter m_speakerVolumn;
        IEnumParameter m_presetCompatibility;
        IEnumParameter m_blockDataTrans;
        IBooleanParameter m_userPortInOut;
        IBooleanParameter m_displayOnOff;
        IEnumParameter m_freqMode;
        IAmplitudeParameter m_bottomGridLevel;
        IAmplitudeParameter m_topGridLevel;
        IEnumParameter m_stepSpacing;
        IBooleanParameter m_logoState;
        IEnumParameterArray m_CMAPPdefine;
        IEnumParameter m_searchMethod;
        IIntParameter m_tracePointLimit;

        /// <summary>
        /// Resource manager for the resource named "EMIReceiver", obtained through the instrument
        /// service provider when the object is built.
        /// </summary>
        ISAResourceManager m_resources;

        /// <summary>
        /// Read once from the platform database. It decides whether time-domain frequency mode can
        /// be selected in SetFreqMode and reported in GetFreqMode.
        /// </summary>
        bool m_tdsAvailable;

        /// <summary>
        /// The argument must be both an IDataContainer and a FreqScanMeasurement; either cast
        /// throws InvalidCastException otherwise. Every parameter is built with its current value
        /// equal to its default.
        /// </summary>
        public ESUBwccStateFactory(IMeasurement meas)
            : base("ESUBwccStateFactory")
        {
            m_data = ((IDataContainer)meas).DataDictionary;
            m_freqScanMeas = (FreqScanMeasurement)meas;

            // The platform database is itself a Hashtable stored in the data dictionary. Here it
            // is used only for the time-domain availability flag.
            Hashtable hash = m_data.SafeGet<Hashtable>("PlatformDatabase");

            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            m_tdsAvailable = hash.SafeGet<bool>("TdsAvailable");


            // Speaker volume accepts only 0 or 1 and starts at 0.
            this.m_speakerVolumn = new IntParameter();
            m_speakerVolumn.Value = m_speakerVolumn.DefaultValue = 0;
            m_speakerVolumn.MinValue = 0;
            m_speakerVolumn.MaxValue = 1;
            this.m_speakerVolumn.Key = NameStrings.ESUSpeakerVolumn;
            SetScpiCommand(m_speakerVolumn, ":SYSTem:SPEaker:VOLume");

            m_presetCompatibility = new EnumParameter<ESUBwccPresetCompatibility>(true);
            m_presetCompatibility.Value = m_presetCompatibility.DefaultValue = ESUBwccPresetCompatibility.Off;
            this.m_presetCompatibility.Key = NameStrings.ESUPresetCompatibility;
            SetScpiCommand(m_presetCompatibility, "SYSTem:PRESet:COMPatible");

            m_userPortInOut = new BooleanParameter();
            m_userPortInOut.Value = m_userPortInOut.DefaultValue = false;
            this.m_userPortInOut.Key = NameStrings.ESUUserPortInOut;
            SetScpiCommand(m_userPortInOut, "OUTPut:UPORt:STATe");

            // No SCPI command string is attached here. The value is changed through the
            // TRACe:FEED:CONTrol handler DoSetBlockDataTransmission and read back by
            // DoGetBlockDataTransmission.
            m_blockDataTrans = new EnumParameter<ESUBwccBlockDataTrans>(true);
            m_blockDataTrans.Value = m_blockDataTrans.DefaultValue = ESUBwccBlockDataTrans.Never;
            this.m_blockDataTrans.Key = NameStrings.ESUBlockDataTrans;

            m_displayOnOff = new BooleanParameter();
            m_displayOnOff.Value = m_displayOnOff.DefaultValue = false;
            this.m_displayOnOff.Key = NameStrings.ESUDisplayState;
            SetScpiCommand(m_displayOnOff, "SYSTem:DISPlay:UPDate");

            // Only a key is set. The FREQuency:MODE command built in ConnectScpi reads and writes
            // the dictionary's scan type rather than this parameter.
            m_freqMode = new EnumParameter<ESUBwccFrequencyMode>(true);
            m_freqMode.Value = m_freqMode.DefaultValue = ESUBwccFrequencyMode.Sweep;
            this.m_freqMode.Key = NameStrings.ESUFreqMode;

            // Takes its amplitude unit and impedance from the shared dictionary entries, so the
            // unit shown follows the Y axis unit setting while the value is held internally in
            // dBm. The allowed range is -350 to 150, and both the knob increment and the step size
            // come from the "YScalePerDiv" entry.
            m_bottomGridLevel = new AmplitudeParameter();
            m_bottomGridLevel.AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_bottomGridLevel.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_bottomGridLevel.DefaultValue = m_bottomGridLevel.Value = -100;
            m_bottomGridLevel.Accuracy = AccuracyFactory.Fixed(2);
            m_bottomGridLevel.InternalUnit = AntennaAmplitudeUnit.Dbm;
            m_bottomGridLevel.Key = NameStrings.ESUGridBottomLevel;
            m_bottomGridLevel.MaxValue = 150.0d;
            m_bottomGridLevel.MinValue = -350.0d;
            m_bottomGridLevel.NanAllowed = false;
            m_bottomGridLevel.SaveRecallType = 22;
            m_bottomGridLevel.RpgProvider = new RefValueRpgProvider(m_data, "YScalePerDiv");
            m_bottomGridLevel.StepProvider = new RefValueStepProvider(m_data, "YScalePerDiv");

            // Set up like the bottom level but with a range of -250 to 250, a default of 0 and 24
            // knob ticks per revolution. The format string shows two decimals followed by the
            // unit; for example, -12.5 appears as "-12.50dBm".
            m_topGridLevel = new AmplitudeParameter();
            m_topGridLevel.AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_topGridLevel.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_topGridLevel.DefaultValue = m_topGridLevel.Value = 0.0d;
            m_topGridLevel.FormatString = "{0:F2}dBm";
            m_topGridLevel.Accuracy = AccuracyFactory.Fixed(2);
            m_topGridLevel.InternalUnit = AntennaAmplitudeUnit.Dbm;
            m_topGridLevel.Key = NameStrings.ESUGridTopLevel;
            m_topGridLevel.MaxValue = 250.0d;
            m_topGridLevel.MinValue = -250.0d;
            m_topGridLevel.NanAllowed = false;
            m_topGridLevel.SaveRecallType = 22;
            m_topGridLevel.RpgTicksPerRevolution = 24;
            m_topGridLevel.RpgProvider = new RefValueRpgProvider(m_data, "YScalePerDiv");
            m_topGridLevel.StepProvider = new RefValueStepProvider(m_data, "YScalePerDiv");

            m_stepSpacing = new EnumParameter<ESUBwccStepSpacing>(true);
            m_stepSpacing.Value = m_stepSpacing.DefaultValue = ESUBwccStepSpacing.Linear;
            this.m_stepSpacing.Key = NameStrings.ESUStepSpacing;

            m_logoState = new BooleanParameter();
            m_logoState.Value = m_logoState.Value = false;
            this.m_logoState.Key = NameStrings.ESULogoState;
            SetScpiCommand(m_logoState, "DISPlay:LOGO");

            // The size is set before the loop, so indices 0 through numberOfCMAP-1 exist when each
            // element's value and default are set to Black.
            m_CMAPPdefine = EnumParameterArray<ESUCMAPPDefine>.EasyCreateEnumParameterArray(ESUCMAPPDefine.Black, true);
            this.m_CMAPPdefine.Key = NameStrings.ESUCMAPPdefine;
            this.m_CMAPPdefine.Size = numberOfCMAP;
            for (int i = 0; i < numberOfCMAP; i++)
            {
                m_CMAPPdefine[i].Value = m_CMAPPdefine[i].DefaultValue = ESUCMAPPDefine.Black;
            }

            // The size of the CMAP PDEFind parameter is expected in the underlying measurement factory.
            // Therefore the settings as passed through as parameters.
            SetScpiCommand(m_CMAPPdefine, "DISPlay:CMAP<34>:PDEFined", false);

            m_searchMethod = new EnumParameter<ESUBwccSearchMethod>(true);
            m_searchMethod.Value = m_searchMethod.DefaultValue = ESUBwccSearchMethod.Peak;
            this.m_searchMethod.Key = NameStrings.ESUSearchMethod;

            // The range of 1000 to 10000 matches the IntDataElement that ConnectScpi builds for
            // TRACe:POINts, so values accepted by the command also fit this parameter.
            m_tracePointLimit = new IntParameter();
            m_tracePointLimit.Value = m_tracePointLimit.DefaultValue = 1000;
            m_tracePointLimit.MinValue = 1000;
            m_tracePointLimit.MaxValue = 10000;
            this.m_tracePointLimit.Key = NameStrings.TracePointLimit;
        }

        /// <summary>
        /// Every FindNode and FindChild result is used without a null check, so the tree passed in
        /// must already contain the SENSe SCAN, SWEep and FREQuency nodes, DISPlay with WINDow,
        /// TRACe, CONFigure, both DISPlay TRACe forms, and CALCulate with PEAKsearch and PSEarch.
        /// Each block follows the same pattern. A data element holds the parsed argument or the
        /// query result, a parameter wraps it for parsing and formatting, and a Command or Query UI
        /// action calls the bound handler with the current values of the data elements it was
        /// given.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            ScpiNode sweep = tree.FindNode("[:SENSe]:SCAN");

            #region Range
            // The range count starts at 1 and is bounded 0 to 10, which matches the ten
            // range-state slots that GetRangeCount and SetRangeCount walk.
            IntDataElement rangeCount = new IntDataElement(1, 0, 10);
            var rangeCountParm = new DecimalNumericParameter<int>(rangeCount);

            CommandUIAction command = new CommandUIAction(new SetRangeCountDelegate(SetRangeCount), rangeCount);
            ScpiCommand rangeCountComm = new ScpiCommand(rangeCountParm, command);

            QueryUIAction query = new QueryUIAction(new GetRangeCountDelegate(GetRangeCount), rangeCount);
            ScpiQuery rangeCountQ = new ScpiQuery(null, query, rangeCountParm);

            // Produces [:SENSe]:SCAN:RANGes[:COUNt] for both setting and querying how many ranges
            // are enabled.
            ScpiNode ranges = sweep.AddChild("RANGes");

            ScpiNode rangeCountNode = new ScpiNode("[COUNt]", rangeCountComm, rangeCountQ);

            ranges.AddChild(rangeCountNode);
            #endregion


            #region Detector
            // The DETector node is added and then fetched again, so a numeric suffix can be
            // attached to it. The suffix value is the trace number that is passed to the detector
            // handlers.
            tree.AddNodeToRoot("[:SENSe]:DETector");
            ScpiNode detectorNode = tree.FindNode("[:SENSe]:DETector");
            NumericSuffixDataElement detSuffix = new NumericSuffixDataElement(3);
            detectorNode.NumericSuffix = detSuffix;

            EnumDataElement detector = new EnumDataElement(ESUBwccDetector.Positive);
            EnumParameter detectorParm = new EnumParameter(detector);

            command = new CommandUIAction(new SetDetectorTypeDelegate(SetDetectorType), detSuffix, detector);
            ScpiCommand detectorComm = new ScpiCommand(detectorParm, command);

            // The query writes its result into its own element, detectorType, which is separate
            // from the element the command parses into.
            EnumDataElement detectorType = new EnumDataElement(ESUBwccDetector.Positive);
            EnumParameter detectorTypePar = new EnumParameter(detectorType);

            query = new QueryUIAction(new GetDetectorTypeDelegate(GetDetectorType), detectorType, detSuffix);
            ScpiQuery detectorQuery = new ScpiQuery(null, query, detectorTypePar);

            ScpiNode detectorFunc = new ScpiNode("[FUNCtion]", detectorComm, detectorQuery);
            detectorNode.AddChild(detectorFunc);

            ScpiNode detectorNoSuffixFunc = new ScpiNode("[FUNCtion]", detectorComm, detectorQuery);
            #endregion

            #region Display
            // MMEMory:LOAD:AUTO is registered only when the license allows disk access; otherwise
            // the tree has no such command.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                IntDataElement mmemLoadAutoParam = new IntDataElement(0);
                ScpiNumericParameter<int> mmemLoadAutoParamNum = new ScpiNumericParameter<int>(mmemLoadAutoParam);
                StringDataElement mmemLoadAutoParam2 = new StringDataElement(string.Empty);
                StringParameter mmemLoadAutoParamStr = new StringParameter(mmemLoadAutoParam2);

                command = new CommandUIAction(new MmemLoadAutoDelegate(DoMmemLoadAuto), mmemLoadAutoParam, mmemLoadAutoParam2);
                ScpiCommand mmemLoadAutoComm = new ScpiCommand(mmemLoadAutoParamNum, mmemLoadAutoParamStr, command);

                tree.AddNodeToRoot("MMEMory:LOAD:AUTO", mmemLoadAutoComm);
            }

            // The command and the query share one string element, so DISPlay:WINDow:TEXT[:DATA]
            // sets m_screenText and its query form returns it.
            StringDataElement screenTextParm = new StringDataElement(string.Empty);
            StringParameter screenTextParam = new StringParameter(screenTextParm);

            command = new CommandUIAction(new ScreenTextDelegate(SetScreenText), screenTextParm);
            ScpiCommand screenTextComm = new ScpiCommand(screenTextParam, command);

            query = new QueryUIAction(new GetScreenTextDelegate(GetScreenText), screenTextParm);
            ScpiQuery screenTextQ = new ScpiQuery(null, query, screenTextParam);

            ScpiNode displayNode = tree.FindNode("DISPlay");
            ScpiNode windowNode = displayNode.FindChild("WINDow");
            ScpiNode textNode = windowNode.AddChild("TEXT");
            textNode.AddChild("[DATA]", screenTextComm, screenTextQ);
            #endregion

            #region I/O Interface
            // The command and query are built here but attached under TRACe in the next region.
            // Their handlers take no trace number.
            EnumDataElement blockTrans = new EnumDataElement(ESUBwccBlockDataTrans.Never);
            EnumParameter blockTransType = new EnumParameter(blockTrans);

            command = new CommandUIAction(new SetBlockDataTransmissionDelegate(DoSetBlockDataTransmission), blockTrans);
            ScpiCommand blockTransComm = new ScpiCommand(blockTransType, command);

            query = new QueryUIAction(new GetBlockDataTransmissionDelegate(DoGetBlockDataTransmission), blockTrans);
            ScpiQuery blockTransQuery = new ScpiQuery(null, query, blockTransType);
            #endregion

            #region Trace
            ScpiNode traceNode = tree.FindNode("TRACe");
            ScpiNode feedNode = traceNode.AddChild("FEED");
            ScpiNode feedControlNode = new ScpiNode("CONTrol", blockTransComm, blockTransQuery);
            // This node reuses the detector's suffix element, so a trace number is accepted after
            // CONTrol, but the bound handlers take only the transmission type and never read it.
            feedControlNode.NumericSuffix = detSuffix;
            feedNode.AddChild(feedControlNode);
            #endregion

            #region Frequency
            // Adds [:SENSe]:FREQuency:MODE, which GetFreqMode and SetFreqMode map onto the
            // dictionary's scan type.
            ScpiNode freqNode = tree.FindNode("[:SENSe]:FREQuency");
            EnumDataElement fModeDataElement = new EnumDataElement(ESUBwccFrequencyMode.Sweep);
            EnumParameter fMode = new EnumParameter(fModeDataElement);

            command = new CommandUIAction(new SetFreqModeDelegate(SetFreqMode), fModeDataElement);
            ScpiCommand fModeComm = new ScpiCommand(fMode, command);

            query = new QueryUIAction(new GetFreqModeDelegate(GetFreqMode), fModeDataElement);
            ScpiQuery fModeQ = new ScpiQuery(null, query, fMode);

            ScpiNode freqModeNode = new ScpiNode("MODE", fModeComm, fModeQ);
            freqNode.AddChild(freqModeNode);
            #endregion

            #region Input
            // Reuses the SCAN node's existing numeric suffix as the range number for GAIN, LNA and
            // TYPE. The handlers subtract one; for example, SCAN3:INPut:GAIN ON writes index 2.
            NumericSuffixDataElement rangeGain = sweep.NumericSuffix;

            // One boolean parameter and its element serve both the GAIN and the LNA command and
            // query pairs.
            BoolParameter boolRange = new BoolParameter(new BooleanDataElement(false));

            command = new CommandUIAction(new SetGainStateDelegate(SetRangeGain), rangeGain, boolRange.DataElement);
            ScpiCommand rangeGainComm = new ScpiCommand(boolRange, command);

            query = new QueryUIAction(new GetGainStateDelegate(GetRangeGain), (BooleanDataElement)boolRange.DataElement, rangeGain);
            ScpiQuery rangeGainQ = new ScpiQuery(null, query, boolRange);

            ScpiNode input = tree.FindNode("[:SENSe]:SCAN:INPut");

            ScpiNode rangeStateNode = new ScpiNode("[STATe]", rangeGainComm, rangeGainQ);

            // GAIN is added by name and then looked up by its full path to get the node object, so
            // the [STATe] child can be attached to it.
            input.AddChild("GAIN");
            ScpiNode gainNode = tree.FindNode("[:SENSe]:SCAN:INPut:GAIN");

            gainNode.AddChild(rangeStateNode);

            // Same shape as GAIN, but bound to the LNA handlers, which also check and set the
            // low-noise preamp band.
            command = new CommandUIAction(new SetGainStateDelegate(SetRangeGainLNA), rangeGain, boolRange.DataElement);
            rangeGainComm = new ScpiCommand(boolRange, command);

            query = new QueryUIAction(new GetGainStateDelegate(GetRangeGainLNA), (BooleanDataElement)boolRange.DataElement, rangeGain);
            rangeGainQ = new ScpiQuery(null, query, boolRange);

            rangeStateNode = new ScpiNode("[STATe]", rangeGainComm, rangeGainQ);

            ScpiNode int2node = gainNode.AddChild("LNA");
            int2node.AddChild(rangeStateNode);

            // Adds SCAN<n>:INPut:TYPE, which picks the RF input for range n.
            EnumDataElement rfInputDataElement = new EnumDataElement(ESUBwccRFInput.Input1);
            EnumParameter rfInput = new EnumParameter(rfInputDataElement);

            command = new CommandUIAction(new SetRFInputDelegate(SetRangeRFInput), rangeGain, rfInputDataElement);
            ScpiCommand rfInputComm = new ScpiCommand(rfInput, command);

            query = new QueryUIAction(new GetRFInputDelegate(GetRangeRFInput), rfInputDataElement, rangeGain);
            ScpiQuery rfInputQ = new ScpiQuery(null, query, rfInput);

            ScpiNode rfInputNode = new ScpiNode("TYPE", rfInputComm, rfInputQ);
            input.AddChild(rfInputNode);
            #endregion

            #region Remeasure
            // CONFigure:EMI:SLISt is a command only; no query form is registered.
            ScpiNode configureNode = tree.FindNode("CONFigure");
            ScpiNode emiNode = configureNode.AddChild("EMI");

            EnumDataElement remeasureDataElement = new EnumDataElement(RemeasureType.Current);
            EnumParameter remeasure = new EnumParameter(remeasureDataElement);
            command = new CommandUIAction(new SetRemeasureTypeDelegate(SetRemeasureType), remeasureDataElement);
            ScpiCommand remeasureComm = new ScpiCommand(remeasure, command);

            ScpiNode remeasureNode = new ScpiNode("SLISt", remeasureComm);
            emiNode.AddChild(remeasureNode);
            #endregion

            #region TraceType

            // Two MODE nodes are added, one under the optional-WINDow form and one under the plain
            // form. Each uses its parent node's own suffix for the trace number. Commands take
            // ESUBwccTraceTypeView values, but queries return the internal TraceType.
            ScpiNode dispWTraceS = tree.FindNode(":DISPlay[:WINDow]:TRACe");
            NumericSuffixDataElement dispWTraceSType = dispWTraceS.NumericSuffix;
            EnumDataElement traceDispType = new EnumDataElement(ESUBwccTraceTypeView.MaxHold);
            EnumParameter traceType = new EnumParameter(traceDispType);

            command = new CommandUIAction(new SetTraceTypeViewDelegate(SetTraceTypeView), dispWTraceSType, traceDispType);
            ScpiCommand traceTypeComm = new ScpiCommand(traceType, command);

            EnumDataElement traceDispTypeQ = new EnumDataElement(TraceType.MaxHold);
            EnumParameter traceTypeQ = new EnumParameter(traceDispTypeQ);

            query = new QueryUIAction(new GetTraceTypeDelegate(GetTraceType), traceDispTypeQ, dispWTraceSType);
            ScpiQuery traceTypeQuery = new ScpiQuery(null, query, traceTypeQ);

            ScpiNode dispWTraceModeNode = new ScpiNode("MODE", traceTypeComm, traceTypeQuery);
            dispWTraceS.AddChild(dispWTraceModeNode);

            ScpiNode dispTraceS = tree.FindNode(":DISPlay:TRACe");
            NumericSuffixDataElement dispTraceSType = dispTraceS.NumericSuffix;
            traceDispType = new EnumDataElement(ESUBwccTraceTypeView.MaxHold);
            traceType = new EnumParameter(traceDispType);

            command = new CommandUIAction(new SetTraceTypeViewDelegate(SetTraceTypeView), dispTraceSType, traceDispType);
            traceTypeComm = new ScpiCommand(traceType, command);

            traceDispTypeQ = new EnumDataElement(TraceType.MaxHold);
            traceTypeQ = new EnumParameter(traceDispTypeQ);

            query = new QueryUIAction(new GetTraceTypeDelegate(GetTraceType), traceDispTypeQ, dispTraceSType);
            traceTypeQuery = new ScpiQuery(null, query, traceTypeQ);

            ScpiNode dispTraceModeNode = new ScpiNode("MODE", traceTypeComm, traceTypeQuery);
            dispTraceS.AddChild(dispTraceModeNode);
            #endregion

            #region Search Method
            // The search method, SUBRanges, ADD and CLEar commands are added under both PEAKsearch
            // and PSEarch. Each pair shares the same command and query objects, so either spelling
            // acts on the same settings.
            ScpiNode calculateNode = tree.FindNode("CALCulate");
            ScpiNode peakSearchNode = calculateNode.FindChild("PEAKsearch");
            ScpiNode pSearchNode = calculateNode.FindChild("PSEarch");

            EnumDataElement searchDataElement = new EnumDataElement(ESUBwccSearchMethod.Peak);
            EnumParameter searchMethod = new EnumParameter(searchDataElement);

            command = new CommandUIAction(new SetSearchMethodDelegate(SetSearchMethod), searchDataElement);
            ScpiCommand searchComm = new ScpiCommand(searchMethod, command);

            query = new QueryUIAction(new GetSearchMethodDelegate(GetSearchMethod), searchDataElement);
            ScpiQuery searchQ = new ScpiQuery(null, query, searchMethod);

            ScpiNode methodNode = new ScpiNode("METHod", searchComm, searchQ);

            ScpiNode methodN = new ScpiNode("METHod", searchComm, searchQ);

            peakSearchNode.AddChild(methodNode);
            pSearchNode.AddChild(methodN);

            // The peak or subrange count starts at 1 and is bounded 1 to 500. SetNoPeak writes it
            // to both the peak and subrange counts.
            IntDataElement noPeakDataElement = new IntDataElement(1, 1, 500);
            ScpiNumericParameter<int> noPeakParm = new DecimalNumericParameter<int>(noPeakDataElement);

            command = new CommandUIAction(new SetNoPeakDelegate(SetNoPeak), noPeakDataElement);
            ScpiCommand noPeakComm = new ScpiCommand(noPeakParm, command);

            query = new QueryUIAction(new GetNoPeakDelegate(GetNoPeak), noPeakDataElement);
            ScpiQuery noPeakQ = new ScpiQuery(null, query, noPeakParm);

            peakSearchNode.AddChild("SUBRanges", noPeakComm, noPeakQ);
            pSearchNode.AddChild("SUBRanges", noPeakComm, noPeakQ);

            // The frequency to add to the signal list; ADD is a command with no query form.
            FrequencyDataElement frequency = new FrequencyDataElement(0.0, AccuracyFactory.Fixed(20));
            DecimalNumericParameter freqParm = new DecimalNumericParameter(frequency);

            command = new CommandUIAction(new AddFreqToListDelegate(AddFreqToList), frequency);
            ScpiCommand addFreqComm = new ScpiCommand(freqParm, command);

            peakSearchNode.AddChild("ADD", addFreqComm);
            pSearchNode.AddChild("ADD", addFreqComm);

            // CLEar[:IMMediate] takes no argument and empties the signal list.
            command = new CommandUIAction(new ClearAllSignalDelegate(ClearAllSignal));
            ScpiCommand clearAllSignalComm = new ScpiCommand(command);

            ScpiNode ClearNode = peakSearchNode.AddChild("CLEar");
            ScpiNode CclearNode = pSearchNode.AddChild("CLEar");

            ClearNode.AddChild("[IMMediate]", clearAllSignalComm);
            CclearNode.AddChild("[IMMediate]", clearAllSignalComm);
            #endregion

            #region Trace Point Limit
            // TRACe:POINts takes an enum followed by an integer. The query takes the enum and
            // returns the integer. Both handlers ignore the enum.
            EnumDataElement tpt = new EnumDataElement(TracePointLimit.Limit);
            EnumParameter tplimType = new EnumParameter(tpt);

            IntDataElement tpl = new IntDataElement(1000, 1000, 10000);
            ScpiNumericParameter<Int32> intTpLimit = new DecimalNumericParameter<Int32>(tpl);

            command = new CommandUIAction(new SetTracePointLimitDelegate(SetTracePointLimit), tpt, tpl);
            ScpiCommand tplimitComm = new ScpiCommand(tplimType, intTpLimit, command);

            query = new QueryUIAction(new GetTracePointLimitDelegate(GetTracePointLimit), tpl, tpt);
            ScpiQuery setTPLimitQ = new ScpiQuery(tplimType, query, intTpLimit);

            traceNode.AddChild("POINts", tplimitComm, setTPLimitQ);
            #endregion

            #region Sweep
            // Adds [:SENSe]:SWEep:SPACing, bound to the step spacing handlers.
            ScpiNode sweepNode = tree.FindNode("[:SENSe]:SWEep");
            EnumDataElement spacingDataElement = new EnumDataElement(ESUBwccStepSpacing.Linear);
            EnumParameter stepSpacing = new EnumParameter(spacingDataElement);
            command = new CommandUIAction(new SetStepSpacingDelegate(SetStepSpacing), spacingDataElement);
            ScpiCommand spacingComm = new ScpiCommand(stepSpacing, command);

            query = new QueryUIAction(new GetStepSpacingDelegate(GetStepSpacing), spacingDataElement);
            ScpiQuery stepSpacingQ = new ScpiQuery(null, query, stepSpacing);

            ScpiNode spacing = new ScpiNode("SPACing", spacingComm, stepSpacingQ);
            sweepNode.AddChild(spacing);
            #endregion
        }

        /// <summary>
        /// Turns the 1-based trace suffix into an index and maps the internal detector to the
        /// command enum. Unlisted detectors report Positive. The mapping is not a round trip. For
        /// example, setting trace 2 to Sample stores Peak, so the query then returns Positive;
        /// setting RMS stores RmsAverage, so the query returns CisprRMS.
        /// </summary>
        private delegate ESUBwccDetector GetDetectorTypeDelegate(int trace);
        private ESUBwccDetector GetDetectorType(int trace)
        {
            int traceIndex = (int)trace - 1;
            IEnumParameterArray detectorType = m_data["Detector"] as IEnumParameterArray;

            switch ((Detector)detectorType[traceIndex].Value)
            {
                case Detector.EMIAverage:
                    return ESUBwccDetector.CisprAverage;
                case Detector.Average:
                    return ESUBwccDetector.Average;
                case Detector.Peak:
                    return ESUBwccDetector.Positive;
                case Detector.Pit:
                    return ESUBwccDetector.Negative;
                case Detector.QuasiPeak:
                    return ESUBwccDetector.QuasiPeak;
                case Detector.RmsAverage:
                    return ESUBwccDetector.CisprRMS;
                default:
                    return ESUBwccDetector.Positive;
            }
        }

        private delegate void SetDetectorTypeDelegate(int trace, ESUBwccDetector detector);
        /// <summary>
        /// Passes the 1-based trace number unchanged to the trace detector factory. APeak, Positive
        /// and Sample all become Peak, and RMS and CisprRMS both become RmsAverage. Any value not
        /// in the switch leaves the detector as it was.
        /// </summary>
        private void SetDetectorType(int trace, ESUBwccDetector detType)
        {
            IEnumParameterArray detectorType = m_data["Detector"] as IEnumParameterArray;

            switch (detType)
            {
                case ESUBwccDetector.APeak:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.Peak);
                    break;
                case ESUBwccDetector.Positive:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.Peak);
                    break;
                case ESUBwccDetector.Negative:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.Pit);
                    break;
                case ESUBwccDetector.Sample:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.Peak);
                    break;
                case ESUBwccDetector.Average:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.Average);
                    break;
                case ESUBwccDetector.QuasiPeak:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.QuasiPeak);
                    break;
                case ESUBwccDetector.CisprAverage:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.EmiAverage);
                    break;
                case ESUBwccDetector.RMS:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.RmsAverage);
                    break;
                case ESUBwccDetector.CisprRMS:
                    m_freqScanMeas.TraceDetStateFactory.SetDetectorType(trace, TraceDetector.RmsAverage);
                    break;
            }
        }

        private delegate void MmemLoadAutoDelegate(int num, string name);
        private void DoMmemLoadAuto(int num, string name)
        {
        }

        private delegate void ScreenTextDelegate(string name);
        /// <summary>
        /// Stores the text for GetScreenText to return.
        /// </summary>
        private void SetScreenText(string name)
        {
            m_screenText = name;
        }

        private delegate string GetScreenTextDelegate();
        private string GetScreenText()
        {
            return m_screenText;
        }

        private delegate void SetBlockDataTransmissionDelegate(ESUBwccBlockDataTrans transType);
        /// <summary>
        /// Always records the requested type in m_blockDataTrans. Only Never changes another
        /// setting, forcing the dictionary's byte order to LowHigh; Auto, Off and Always leave the
        /// byte order as it is.
        /// </summary>
        private void DoSetBlockDataTransmission(ESUBwccBlockDataTrans type)
        {
            IEnumParameter byteOrder = m_data["ByteOrder"] as IEnumParameter;
            m_blockDataTrans.Value = type;

            switch (type)
            {
                case ESUBwccBlockDataTrans.Auto:
                    break;
                case ESUBwccBlockDataTrans.Off:
                    break;
                case ESUBwccBlockDataTrans.Always:
                    break;
                case ESUBwccBlockDataTrans.Never:
                    byteOrder.Value = ByteOrderType.LowHigh;
                    break;
            }
        }

        private delegate ESUBwccBlockDataTrans GetBlockDataTransmissionDelegate();
        /// <summary>
        /// Returns the value last set through the command, which starts as Never.
        /// </summary>
        private ESUBwccBlockDataTrans DoGetBlockDataTransmission()
        {
            return (ESUBwccBlockDataTrans)m_blockDataTrans.Value;
        }

        private delegate ESUBwccFrequencyMode GetFreqModeDelegate();
        /// <summary>
        /// Stepped reports Scan and Swept reports Sweep. TimeDomain reports TDomain only when
        /// time-domain support is available, and Sweep otherwise. Any other scan type also reports
        /// Sweep. Since CW and Fixed are stored as Swept, querying after setting either of them
        /// returns Sweep.
        /// </summary>
        private ESUBwccFrequencyMode GetFreqMode()
        {
            IEnumParameter scanType = m_data[NameStrings.ScanType] as IEnumParameter;
            switch ((ScanType)scanType.Value)
            {
                case ScanType.Stepped:
                    return ESUBwccFrequencyMode.Scan;
                case ScanType.Swept:
                    return ESUBwccFrequencyMode.Sweep;
                case ScanType.TimeDomain:
                    if (!m_tdsAvailable)
                    {
                        return ESUBwccFrequencyMode.Sweep;
                    }
                    else
                    {
                        return ESUBwccFrequencyMode.TDomain;
                    }
                default:
                    return ESUBwccFrequencyMode.Sweep;
            }
        }

        private delegate void SetFreqModeDelegate(ESUBwccFrequencyMode freqMode);
        /// <summary>
        /// CW, Fixed and Sweep all select swept scanning. Scan selects stepped scanning unless
        /// IsCXA is true, in which case it stays swept. TDomain switches the EMC standard to CISPR
        /// before selecting time-domain scanning, and falls back to swept when time-domain support
        /// is missing.
        /// </summary>
        private void SetFreqMode(ESUBwccFrequencyMode freqMode)
        {
            IEnumParameter scanType = m_data[NameStrings.ScanType] as IEnumParameter;
            IIntParameter numberOfPoints = m_data["Sweep Points"] as IIntParameter;
            IEnumParameter standardsParam = m_data.SafeGet<IEnumParameter>(Names.EmcStandard);

            switch (freqMode)
            {
                case ESUBwccFrequencyMode.CW:
                case ESUBwccFrequencyMode.Fixed:
                    scanType.Value = ScanType.Swept;
                    break;
                case ESUBwccFrequencyMode.Scan:
                    if (IsCXA())
                    {
                        scanType.Value = ScanType.Swept;
                    }
                    else
                    {
                        scanType.Value = ScanType.Stepped;
                    }
                    break;
                case ESUBwccFrequencyMode.TDomain:
                    if (m_tdsAvailable)
                    {
                        standardsParam.Value = EmcStandard.CISPR;
                        scanType.Value = ScanType.TimeDomain;
                    }
                    else
                    {
                        scanType.Value = ScanType.Swept;
                    }
                    break;
                case ESUBwccFrequencyMode.Sweep:
                    scanType.Value = ScanType.Swept;
                    break;
            }
        }

        /// <summary>
        /// Returns true only when a license handler exists and its model number equals the first
        /// literal compared here. A missing handler, the strings in the second test and any other
        /// model number all leave the result false.
        /// </summary>
        private bool IsCXA()
        {
            bool CXA = false;
            BriroDor.LicenseHandlerInterfaces.ILicenseHandler m_licenseHandler = BriroDor.LicenseHandlerInterfaces.LicenseHandlerHelper.GetLicenseHandler();
            if (m_licenseHandler != null)
            {
                string modelNum = m_licenseHandler.GetModelNumber();

                if (modelNum == "N9000A")
                {
                    CXA = true;
                }
                else if (modelNum == "MXA" || modelNum == "P9000A")
                {
                    CXA = false;
                }
            }
            return CXA;
        }

        private delegate int GetRangeCountDelegate();
        /// <summary>
        /// Counts enabled states among the first ten range slots, whether or not they are
        /// contiguous. For example, slots 0, 1 and 4 enabled gives a count of 3.
        /// </summary>
        private int GetRangeCount()
        {
            IBooleanParameterArray rangeStates = m_data[NameStrings.RangeState] as IBooleanParameterArray;
            int tmpCount = 0;
            for (int i = 0; i < 10; i++)
            {
                if (rangeStates[i].Value)
                {
                    tmpCount++;
                }
            }

            return tmpCount;
        }

        private delegate void SetRangeCountDelegate(int Count);
        /// <summary>
        /// First disables all ten slots from index 9 down to 0 and pauses 2 ms. It then enables
        /// states in the array's enumeration order until Count of them are on. Because the check
        /// follows the assignment, a Count of 0 still enables one range, and a Count of 3 enables
        /// the first three.
        /// </summary>
        private void SetRangeCount(int Count)
        {
            IBooleanParameterArray rangeStates = m_data[NameStrings.RangeState] as IBooleanParameterArray;

            for (int i = 9; i >= 0; i--)
            {
                rangeStates[i].Value = false;
            }

            Thread.Sleep(2);

            int tmpCount = 0;
            foreach (IBooleanParameter state in rangeStates)
            {
                state.Value = true;
                tmpCount++;
                if (tmpCount >= Count)
                {
                    break;
                }
            }
        }

        private delegate ESUBwccRFInput GetRFInputDelegate(int range);
        /// <summary>
        /// The range number is 1-based. Any input other than Input1 is reported as Input2.
        /// </summary>
        private ESUBwccRFInput GetRangeRFInput(int range)
        {
            IEnumParameterArray rfInput = m_data[NameStrings.RangeInput] as IEnumParameterArray;
            if ((RFInput)rfInput[range - 1].Value == RFInput.Input1)
            {
                return ESUBwccRFInput.Input1;
            }
            else
            {
                return ESUBwccRFInput.Input2;
            }
        }

        private delegate void SetRFInputDelegate(int range, ESUBwccRFInput rfInput);
        /// <summary>
        /// The range number is 1-based. Input1 is stored as is, and every other value is stored as
        /// Input2.
        /// </summary>
        private void SetRangeRFInput(int range, ESUBwccRFInput rfInput)
        {
            IEnumParameterArray rfInputState = m_data[NameStrings.RangeInput] as IEnumParameterArray;
            if (rfInput == ESUBwccRFInput.Input1)
            {
                rfInputState[range - 1].Value = RFInput.Input1;
            }
            else
            {
                rfInputState[range - 1].Value = RFInput.Input2;
            }
        }

        private delegate bool GetGainStateDelegate(int range);
        /// <summary>
        /// Reports only whether the preamp is on, ignoring the band. So GAIN? also returns true
        /// after LNA was switched on.
        /// </summary>
        private bool GetRangeGain(int range)
        {
            IBooleanParameterArray preampState = m_data[NameStrings.RangeIntPreampState] as IBooleanParameterArray;
            if (preampState[range - 1].Value)
            {
                return true;
            }

            return false;
        }

        private delegate void SetGainStateDelegate(int range, bool gainState);
        /// <summary>
        /// Switching on also sets the band to Normal. So GAIN ON after LNA ON turns the LNA query
        /// false. Switching off clears only the state and leaves the band as it was.
        /// </summary>
        private void SetRangeGain(int range, bool state)
        {
            IBooleanParameterArray preampState = m_data[NameStrings.RangeIntPreampState] as IBooleanParameterArray;
            IEnumParameterArray preampBand = m_data[NameStrings.RangeIntPreampBand] as IEnumParameterArray;

            if (state == true)
            {
                preampState[range - 1].Value = true;
                preampBand[range - 1].Value = PreampBand.Normal;
            }
            else
            {
                preampState[range - 1].Value = false;
            }
        }

        /// <summary>
        /// True only when the preamp is on and its band is LowNoise.
        /// </summary>
        private bool GetRangeGainLNA(int range)
        {
            IBooleanParameterArray preampState = m_data[NameStrings.RangeIntPreampState] as IBooleanParameterArray;
            IEnumParameterArray preampBand = m_data[NameStrings.RangeIntPreampBand] as IEnumParameterArray;

            if (preampState[range - 1].Value && (PreampBand)preampBand[range - 1].Value == PreampBand.LowNoise)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Switching on selects the LowNoise band, which makes the GAIN query true as well.
        /// Switching off clears the preamp state shared with GAIN and leaves the band unchanged.
        /// </summary>
        private void SetRangeGainLNA(int range, bool state)
        {
            IBooleanParameterArray preampState = m_data[NameStrings.RangeIntPreampState] as IBooleanParameterArray;
            IEnumParameterArray preampBand = m_data[NameStrings.RangeIntPreampBand] as IEnumParameterArray;

            if (state == true)
            {
                preampState[range - 1].Value = true;
                preampBand[range - 1].Value = PreampBand.LowNoise;
            }
            else
            {
                preampState[range - 1].Value = false;
            }
        }

        private delegate void SetRemeasureTypeDelegate(RemeasureType type);
        /// <summary>
        /// The remeasure type is written first, then the scan sequence is set to Remeasure, so the
        /// sequence change happens with the requested type already in place.
        /// </summary>
        private void SetRemeasureType(RemeasureType type)
        {
            IEnumParameter measTypePar = m_data[NameStrings.RemeasureType] as IEnumParameter;
            IEnumParameter scanSequence = m_data[NameStrings.ScanSequence] as IEnumParameter;

            measTypePar.Value = type;
            scanSequence.Value = ScanSequence.Remeasure;
        }

        private delegate TraceType GetTraceTypeDelegate(int trace);
        /// <summary>
        /// Reads the "Trace Type" array at the 1-based trace index. The four known types pass
        /// through unchanged, and any other value reports MaxHold.
        /// </summary>
        private TraceType GetTraceType(int trace)
        {
            int traceIndex = (int)trace - 1;
            IEnumParameterArray detectorType = m_data["Trace Type"] as IEnumParameterArray;

            switch ((TraceType)detectorType[traceIndex].Value)
            {
                case TraceType.ClearWrite:
                    return TraceType.ClearWrite;
                case TraceType.MaxHold:
                    return TraceType.MaxHold;
                case TraceType.MinHold:
                    return TraceType.MinHold;
                case TraceType.Video:
                    return TraceType.Video;
                default:
                    return TraceType.MaxHold;
            }
        }

        private delegate void SetTraceTypeViewDelegate(Int32 trace, ESUBwccTraceTypeView type);
        /// <summary>
        /// MaxHold, MinHold and Write turn updating and display on and set the matching trace type.
        /// View turns updating off but keeps the trace displayed, and leaves its type unchanged.
        /// For example, TRACe2 with MODE VIEW freezes index 1.
        /// </summary>
        private void SetTraceTypeView(Int32 trace, ESUBwccTraceTypeView type)
        {
            int traceIndex = (int)trace - 1;
            IEnumParameterArray typeMode = m_data["Trace Type"] as IEnumParameterArray;
            IBooleanParameterArray traceUpdate = m_data["Trace Update"] as IBooleanParameterArray;
            IBooleanParameterArray traceDisplay = m_data["Trace Display"] as IBooleanParameterArray;

            switch (type)
            {
                case ESUBwccTraceTypeView.MaxHold:
                    traceUpdate[traceIndex].Value = true;
                    traceDisplay[traceIndex].Value = true;
                    typeMode[traceIndex].Value = TraceType.MaxHold;
                    break;
                case ESUBwccTraceTypeView.MinHold:
                    traceUpdate[traceIndex].Value = true;
                    traceDisplay[traceIndex].Value = true;
                    typeMode[traceIndex].Value = TraceType.MinHold;
                    break;
                case ESUBwccTraceTypeView.View:
                    traceUpdate[traceIndex].Value = false;
                    traceDisplay[traceIndex].Value = true;
                    break;
                case ESUBwccTraceTypeView.Write:
                    traceUpdate[traceIndex].Value = true;
                    traceDisplay[traceIndex].Value = true;
                    typeMode[traceIndex].Value = TraceType.ClearWrite;
                    break;
            }
        }

        private delegate ESUBwccSearchMethod GetSearchMethodDelegate();
        /// <summary>
        /// Only SubrangesAndLimits reports Subrange. PeakCriteriaAndLimits, which SetSearchMethod
        /// writes for Peak, falls to the default branch and reports Peak.
        /// </summary>
        private ESUBwccSearchMethod GetSearchMethod()
        {
            IEnumParameter searchCrieria = m_data[NameStrings.SearchCriteria] as IEnumParameter;
            switch ((SearchCriteria)searchCrieria.Value)
            {
                case SearchCriteria.None:
                    return ESUBwccSearchMethod.Peak;
                case SearchCriteria.LimitsAndListLimits:
                    return ESUBwccSearchMethod.Peak;
                case SearchCriteria.SubrangesAndLimits:
                    return ESUBwccSearchMethod.Subrange;
                default:
                    return ESUBwccSearchMethod.Peak;
            }
        }

        private delegate void SetSearchMethodDelegate(ESUBwccSearchMethod searchMethod);
        /// <summary>
        /// Both methods select the highest-peak criterion. Only Peak also turns the peak-count
        /// state on; Subrange leaves it as it was.
        /// </summary>
        private void SetSearchMethod(ESUBwccSearchMethod searchMethod)
        {
            IEnumParameter searchCrieria = m_data[NameStrings.SearchCriteria] as IEnumParameter;
            IEnumParameter peakSearchCrieria = m_data["PeakSearchCriteria"] as IEnumParameter;
            IBooleanParameter numOfPeaksState = m_data[NameStrings.NumOfPeaksState] as IBooleanParameter;

            switch (searchMethod)
            {
                case ESUBwccSearchMethod.Subrange:
                    searchCrieria.Value = SearchCriteria.SubrangesAndLimits;
                    peakSearchCrieria.Value = PeakSearchCriteria.HighestPeak;
                    break;
                case ESUBwccSearchMethod.Peak:
                    searchCrieria.Value = SearchCriteria.PeakCriteriaAndLimits;
                    peakSearchCrieria.Value = PeakSearchCriteria.HighestPeak;
                    numOfPeaksState.Value = true;
                    break;
            }
        }

        private delegate int GetNoPeakDelegate();
        /// <summary>
        /// Returns the subrange count only while the criteria are SubrangesAndLimits, and the peak
        /// count otherwise. Since SetNoPeak writes both counts, they agree unless another path
        /// changes one of them.
        /// </summary>
        private int GetNoPeak()
        {
            IEnumParameter searchCrieria = m_data[NameStrings.SearchCriteria] as IEnumParameter;
            IIntParameter numOfPeaks = m_data[NameStrings.NumOfPeaks] as IIntParameter;
            IIntParameter numOfSubranges = m_data[NameStrings.NumOfSubranges] as IIntParameter;

            switch ((SearchCriteria)searchCrieria.Value)
            {
                case SearchCriteria.None:
                    return numOfPeaks.Value;
                case SearchCriteria.LimitsAndListLimits:
                    return numOfPeaks.Value;
                case SearchCriteria.SubrangesAndLimits:
                    return numOfSubranges.Value;
                default:
                    return numOfPeaks.Value;
            }
        }

        private delegate void SetNoPeakDelegate(int noPeaks);
        /// <summary>
        /// Writes one value to both counts. For example, SUBRanges 25 sets the peak count and the
        /// subrange count to 25, so GetNoPeak returns 25 whatever the criteria.
        /// </summary>
        private void SetNoPeak(int noPeak)
        {
            IIntParameter numOfPeaks = m_data[NameStrings.NumOfPeaks] as IIntParameter;
            IIntParameter numOfSubranges = m_data[NameStrings.NumOfSubranges] as IIntParameter;

            numOfPeaks.Value = noPeak;
            numOfSubranges.Value = noPeak;
        }

        private delegate void AddFreqToListDelegate(double freq);
        /// <summary>
        /// Turns the peak-count state on before handing the frequency to the signal list factory to
        /// be added.
        /// </summary>
        private void AddFreqToList(double freq)
        {
            IBooleanParameter numOfPeaksState = m_data[NameStrings.NumOfPeaksState] as IBooleanParameter;
            numOfPeaksState.Value = true;

            m_freqScanMeas.SignalListStateFactory.DoMetersToList(freq);
        }

        private delegate void ClearAllSignalDelegate();
        /// <summary>
        /// Turns the peak-count state on, then deletes every entry through the signal list data
        /// handler.
        /// </summary>
        private void ClearAllSignal()
        {
            IBooleanParameter numOfPeaksState = m_data[NameStrings.NumOfPeaksState] as IBooleanParameter;
            numOfPeaksState.Value = true;
            
            m_freqScanMeas.SignalListDataHandler.DeleteAll(true);
        }

        private delegate void SetTracePointLimitDelegate(TracePointLimit type, int limit);
        /// <summary>
        /// The type argument is ignored. The limit has already been bounded 1000 to 10000 by the
        /// command's data element.
        /// </summary>
        private void SetTracePointLimit(TracePointLimit type, int limit)
        {
            m_tracePointLimit.Value = limit;
        }

        private delegate int GetTracePointLimitDelegate(TracePointLimit type);
        /// <summary>
        /// The type argument is ignored; the stored limit is returned for every type.
        /// </summary>
        private int GetTracePointLimit(TracePointLimit type)
        {
            return m_tracePointLimit.Value;
        }

        private delegate ESUBwccStepSpacing GetStepSpacingDelegate();
        /// <summary>
        /// Reads the step spacing from the dictionary entry under the ESUStepSpacing key, which
        /// SetStepSpacing writes.
        /// </summary>
        private ESUBwccStepSpacing GetStepSpacing()
        {
            IEnumParameter stepSpacing = m_data[NameStrings.ESUStepSpacing] as IEnumParameter;
            return (ESUBwccStepSpacing)stepSpacing.Value;   
        }

        private delegate void SetStepSpacingDelegate(ESUBwccStepSpacing spacing);
        /// <summary>
        /// Stores the choice, then adjusts all ten ranges. Auto sets Even auto-step, a preselector
        /// bandwidth of 3 and step mode on. Linear does the same but leaves step mode as it was.
        /// Logarithmic only switches auto-step to UniformLogFreq and leaves the bandwidth alone.
        /// </summary>
        private void SetStepSpacing(ESUBwccStepSpacing spacing)
        {
            IEnumParameter stepSpacing = m_data[NameStrings.ESUStepSpacing] as IEnumParameter;
            IEnumParameterArray autoStepMode = m_data[NameStrings.RangeAutoStepMode] as IEnumParameterArray;
            IIntParameterArray PreselectBW = m_data[NameStrings.RangePPRBW] as IIntParameterArray;
            IBooleanParameterArray rangeStepMode = m_data[NameStrings.RangeStepMode] as IBooleanParameterArray;

            switch (spacing)
            {
                case ESUBwccStepSpacing.Auto:
                    stepSpacing.Value = ESUBwccStepSpacing.Auto;
                    for (int i = 0; i < 10; i++)
                    {
                        autoStepMode[i].Value = RangeAutoStepMode.Even;
                        PreselectBW[i].Value = 3;
                        rangeStepMode[i].Value = true;
                    }
                    break;
                case ESUBwccStepSpacing.Linear:
                    stepSpacing.Value = ESUBwccStepSpacing.Linear;
                    for (int i = 0; i < 10; i++)
                    {
                        autoStepMode[i].Value = RangeAutoStepMode.Even;
                        PreselectBW[i].Value = 3;
                    }
                    break;
                case ESUBwccStepSpacing.Logarithmic:
                    stepSpacing.Value = ESUBwccStepSpacing.Logarithmic;
                    for (int i = 0; i < 10; i++)
                    {
                        autoStepMode[i].Value = RangeAutoStepMode.UniformLogFreq;
                    } 
                    break;
            }
        }
    }
}
