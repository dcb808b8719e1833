#region References
using System;
using System.Collections;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data.CdfExtensions;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Agilent.TMFrameworkInternal;

using FrameworkApp = Agilent.TMFrameworkInternal.Application;
using Keysight.Ccl.Api.ApplicationFramework;
using BriroDor.Utils;
#endregion

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    //===================================================================
    /// <summary>
    /// Encapsulates the calls to register the TcpIpScpiServer commands
    /// available through the Measurement Framework /Platform.
    /// </summary>
    //===================================================================
    internal class FlexCapScpiBuilder : FeatureScpiBuilder
    {
        //===================================
        #region Constructors

        //==================================================
        /// <summary>
        /// Constructor.
        /// </summary>
        //==================================================
        public FlexCapScpiBuilder(ScpiTree tree, IDataDictionary dd)
            : base(tree)
        {
            // Only the setup command reads this table, using FreqMin and FreqMax; a null table
            // passes the debug assert in release builds and fails later, when that command is
            // registered.
            platformDatabase = dd["PlatformDatabase"] as Hashtable;
            AssertUtil.DebugAssert("SequenceAnalyzer", platformDatabase != null, "Couldn't get Platform Database");
            m_ScpiTree = tree;
        }

        #endregion
        
        //===================================
        #region Public Methods

        //==================================================
        /// <summary>
        /// Add SCPI for Async Fetch Acquistion Results query.
        /// </summary>
        //==================================================
        public void AddAsynchFetchAcquisitionResultsQuery(Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the query
            IntDataElement intDataElementEmpty = new IntDataElement(int.MaxValue); // this is an invalid value; it means the input arg is not specified
            // The acquisition suffix sits first and the optional-argument element second, so the
            // delegate always receives them in that order; int.MaxValue means the argument was
            // omitted, so a handler must test for it before using the value as an index.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, intDataElementEmpty };
            // The result list starts as a single NaN, so a query answered before the delegate
            // fills it returns NaN rather than an empty response.
            ListDataElement listDataElement = new ListDataElement(new double[] { double.NaN });
            // The same list element is passed as the query result below, so whatever the delegate
            // writes into listDataElement is what this parameter formats; responses use the
            // asterisk list format, big-endian byte order, and ten relative digits per value.
            ListParameter resultsParam = new ListParameter(listDataElement)
            {
                OutputFormat = ListResponseFormat.Asterisk,
                OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true,
            };

            // listDataElement is the result target and myDataElements are the inputs, so the query
            // reads the suffix and the optional argument and writes only the list.
            QueryUIAction queryAction = new QueryUIAction(qryDelegate, listDataElement, myDataElements);

            // Construct query
            ScpiQuery query = new ScpiQuery(
                new ScpiParameter[] 
                { 
                    new DecimalNumericParameter<int> (intDataElementEmpty){IsOptional = true}
                }, queryAction, 
                new ScpiParameter[] { resultsParam });

            // Create or reference ASYNCH node
            ScpiNode node1 = ScpiUtil.FindOrCreateChildNode(m_ScpiTree, "FETCh:WLSequence:ASYNc");

            // Create or update ACQUire keyword node. Update Node with Query.
            ScpiNode node = ScpiUtil.CreateOrUpdateNode(
                node1,
                "ACQuire",
                null,
                query);

            // Add Active Acquisition NumericSuffixDataElement to node
            node.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Async Fetch Acquistion Results Available query.
        /// </summary>
        //==================================================
        public void AddAsynchFetchAcquisitionResultsAvailableQuery(Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the query
            BooleanDataElement booleanDataElement = new BooleanDataElement(false); // default false (results not available)
            // The acquisition suffix comes first so the delegate knows which acquisition to report
            // on; the boolean is both the value it sets and the value the query returns.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, booleanDataElement };

            // No separate result element is given; the response is taken from booleanDataElement,
            // which is also the parameter of the node built below.
            QueryUIAction queryAction = new QueryUIAction(qryDelegate, null, myDataElements);

            // STATe is the leaf, so its parent is the ACQuire keyword, and that is where the
            // acquisition suffix must sit for the path to read ACQuire<n>:STATe.
            string cmdname = "FETCh:WLSequence:ASYNc:ACQuire:STATe";

            // Create query node
            ScpiNode node = AddSimpleCommandQueryNode(cmdname, null, queryAction, booleanDataElement);

            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Acquisition Setup command
        /// </summary>
        //==================================================
        public void AddAcquisitionSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            EnumDataElement radioStd = new EnumDataElement(ListSequencerRadioStandard.OTHER);
            // The frequency limits come from the platform database, so this cast throws if
            // "FreqMin" or "FreqMax" is missing or not stored as a double; the constructor only
            // debug-asserts that the database itself exists.
            FrequencyDataElement centerFreq = new FrequencyDataElement(1e9, AccuracyFactory.Fixed(10),
                false, (double)platformDatabase["FreqMin"], (double)platformDatabase["FreqMax"]);
            // Both levels are clamped to -100 to 100 dBm with five fixed digits.
            DbmDataElement measLvl = new DbmDataElement(0.0, AccuracyFactory.Fixed(5), -100.0, 100.0);
            DbmDataElement rfLvl = new DbmDataElement(0.0, AccuracyFactory.Fixed(5), -100.0, 100.0);
            
            // Acquisition time and duration share the range 0 to 4000 seconds, with nine fixed
            // digits, so one nanosecond is the finest step.
            TimeDataElement maxAcqTime = new TimeDataElement(0.0, AccuracyFactory.Fixed(9), false, 0.0, 4000.0);
            TimeDataElement maxDuration = new TimeDataElement(0.0, AccuracyFactory.Fixed(9), false, 0.0, 4000.0);
            // Holdoff is limited to at most one second.
            TimeDataElement trigHoldoff = new TimeDataElement(0.0, AccuracyFactory.Fixed(9), false, 0.0, 1.0);
            EnumDataElement trigInput = new EnumDataElement(ListSequencerTriggerInput.NONE);
            DbmDataElement trigLvl = new DbmDataElement(-20.0, AccuracyFactory.Fixed(5), -100.0, 100.0);
            // Delay may be negative, down to -0.15 s, to start before the trigger, and can reach
            // 0.5 s after it.
            TimeDataElement trigDelay = new TimeDataElement(0.0, AccuracyFactory.Fixed(9), false, -0.15, 0.5);
            
            // The suffix must come first and the rest must stay in the same order as the SCPI
            // parameters below, because the command and the query share this array and the
            // delegates read it by position.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, radioStd, centerFreq, measLvl, rfLvl, maxAcqTime,
                                             maxDuration, trigHoldoff, trigInput, trigLvl, trigDelay };

            // Construct command and query
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // The query uses the same elements as the command, so a query response lists the
            // fields in the order in which they were set.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                "[:SENSe]:WLSequence:ACQuire:SETup",
                cmdAction,
                qryAction,
                new EnumParameter(radioStd),
                new DecimalNumericParameter(centerFreq),
                new DecimalNumericParameter(measLvl),
                new DecimalNumericParameter(rfLvl),
                new DecimalNumericParameter(maxAcqTime),
                new DecimalNumericParameter(maxDuration),
                new DecimalNumericParameter(trigHoldoff),
                new EnumParameter(trigInput),
                new DecimalNumericParameter(trigLvl),
                new DecimalNumericParameter(trigDelay)
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Number of Analysis Steps command
        /// </summary>
        //==================================================
        public void AddNumberAnalysisStepsCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            IntDataElement numberAnalysisSteps = new IntDataElement(1);
            // This node gets no numeric suffix of its own, yet the suffix element is still passed,
            // so the delegate sees whatever acquisition suffix was last parsed on another node.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, 
                                             numberAnalysisSteps };

            // Construct command and query
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // Command and query share the step-count element, so a query returns the last value
            // set, or 1 before any set.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);

            // create the command and/or query and add it to the tree
            AddSimpleCommandQueryNode(
                "[:SENSe]:WLSequence:ACQuire:NUMBer:ASTeps",
                cmdAction,
                qryAction,
                numberAnalysisSteps
                );
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Analysis Step Setup command
        /// </summary>
        //==================================================
        public void AddAnalysisStepSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            TimeDataElement analysisStepStart = new TimeDataElement(0.0, AccuracyFactory.Fixed(9), false, 0.0, 4000.0);
            // Start and duration each range from 0 to 4000 seconds, the same limit as the
            // acquisition times.
            TimeDataElement analysisStepDuration = new TimeDataElement(0.0, AccuracyFactory.Fixed(9), false, 0.0, 4000.0);
            // analysisMsr is a plain integer with no range check here; any bounds are left to the
            // delegate.
            IntDataElement analysisMsr = new IntDataElement(0);
            // The level is clamped to -100 to 100 dBm like the acquisition levels.
            DbmDataElement analysisMsrLvl = new DbmDataElement(0.0, AccuracyFactory.Fixed(5), -100.0, 100.0);
            // Both suffixes come first, acquisition then step, so the delegate can index step n of
            // acquisition m; the four values follow in SCPI order.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix,
                                              analysisStepStart, analysisStepDuration, 
                                             analysisMsr, analysisMsrLvl };

            // Construct command and query
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // The query echoes the same four values for the selected acquisition and step.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);

            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                "[:SENSe]:WLSequence:ACQuire:ASTep:SETup",
                cmdAction,
                qryAction,
                analysisStepStart,
                analysisStepDuration,
                analysisMsr,
                analysisMsrLvl
                );
            // Add Active Acquisition NumericSuffixDataElement to greatgrandparent node
            node.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            // Add Active Analysis Step NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AnalysisStepNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Phase Calibration Center Time Setup command
        /// </summary>
        //==================================================
        public void AddPhaseCalibrationCenterTimeSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the command and query
            ListDataElement pctCenterTimeList = new ListDataElement(new ListValue(new double[] { }));

            // Construct list parameter
            ListParameter cmdListParam = new ListParameter(pctCenterTimeList)
            {
                EnableAsciiListInput = true,
                InputParameter = new DecimalNumericParameter(new TimeDataElement(0.0, AccuracyFactory.Relative(6))),
                OutputFormat = ListResponseFormat.Asterisk,
                OutputParameter = new DecimalNumericParameter(new TimeDataElement(0.0, AccuracyFactory.Relative(6))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true,
            };

            // Construct command
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, new IScpiSetting[] { pctCenterTimeList });
            // Reading ASCII list input is enabled, so the center times can be sent as
            // comma-separated numbers as well as a block, each value parsed to six relative
            // digits.
            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { cmdListParam }, cmdAction);

            // Construct query
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, pctCenterTimeList, null);
            // The query takes no input and answers with the same list parameter, so it returns the
            // center times in the same format in which they were accepted.
            ScpiQuery qry = new ScpiQuery(null, qryAction,
                new ScpiParameter[] { cmdListParam });

            // Create parent command and query node and add it to the tree
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:WLSequence:PCALibration:STEP:CENTer", cmd, qry);
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Phase Calibration Interval Width Setup command
        /// </summary>
        //==================================================
        public void AddPhaseCalibrationIntervalWidthSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the command and query
            ListDataElement pctWidthBoundsList = new ListDataElement(new ListValue(new double[] { }));

            // Construct list parameter
            ListParameter cmdListParam = new ListParameter(pctWidthBoundsList)
            {
                EnableAsciiListInput = true,
                InputParameter = new DecimalNumericParameter(new TimeDataElement(0.0, AccuracyFactory.Relative(6))),
                OutputFormat = ListResponseFormat.Asterisk,
                OutputParameter = new DecimalNumericParameter(new TimeDataElement(0.0, AccuracyFactory.Relative(6))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true,
            };

            // Construct command
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, new IScpiSetting[] { pctWidthBoundsList });
            // The width list accepts the same ASCII or block input and returns the same six-digit
            // format as the center-time list.
            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { cmdListParam }, cmdAction);

            // Construct query
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, pctWidthBoundsList, null);
            // No suffix is set on this node, so the width list applies across all steps rather
            // than to a single acquisition.
            ScpiQuery qry = new ScpiQuery(null, qryAction,
                new ScpiParameter[] { cmdListParam });

            // Create parent command and query node and add it to the tree
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:WLSequence:PCALibration:STEP:WIDTh", cmd, qry);
        }

        //==================================================
        /// <summary>
        /// Add SCPI for PVT Time Offsets Setup command
        /// </summary>
        //==================================================
        public void AddPvtTimeOffsetsSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the command and query
            ListDataElement pvtTimeOffsetList = new ListDataElement(new ListValue(new double[] { }));

            // Construct list parameter
            ListParameter cmdListParam = new ListParameter(pvtTimeOffsetList)
            {
                EnableAsciiListInput = true,
                InputParameter = new DecimalNumericParameter(new TimeDataElement(0.0, AccuracyFactory.Relative(6))),
                OutputFormat = ListResponseFormat.Asterisk,
                OutputParameter = new DecimalNumericParameter(new TimeDataElement(0.0, AccuracyFactory.Relative(6))),
                DoLittleEndian = false,
                UseSadSingleDoublePatch = true,
            };

            // Construct command
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, new IScpiSetting[] { pvtTimeOffsetList });
            // Offsets go into one list with no per-acquisition suffix, so a new command replaces
            // the whole list.
            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { cmdListParam }, cmdAction);

            // Construct query
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, pvtTimeOffsetList, null);
            // The query echoes the stored list; an empty list gives an empty response, since the
            // element starts with no values.
            ScpiQuery qry = new ScpiQuery(null, qryAction,
                new ScpiParameter[] { cmdListParam });

            // Create parent command and query node and add it to the tree
            ScpiUtil.CreateOrUpdateNode(m_ScpiTree, "[:SENSe]:WLSequence:ASETup:GSM:PVT:TIME[:OFFSet]", cmd, qry);
        }

        //==================================================
        /// <summary>
        /// Results Specifier Command.  
        /// This command is only needed for SA and PSA ESA (rev.A.10.xx, A.11.xx).  
        /// These rev are analysis only, hence there is no supplemental form to display.
        /// These rev do not support the WLAN Flexible Capture Measurement,
        /// but will instead use the WLAN waveform measurement with Analysis Library.
        /// Parameters: &lt;Meas&gt;&lt;,Subview&gt;
        /// </summary>
        //==================================================
        public void AddResultsSpecifyCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Both selectors default to 1.
            IntDataElement winOrMeasSelIDType =
                new IntDataElement(1);
            IntDataElement subviewType =
                new IntDataElement(1);

            // The measurement selector comes before the subview to match the order of the SCPI
            // parameters.
            DataElement[] dataelements =
                {
                    winOrMeasSelIDType, 
                    subviewType
                };

            // These actions are built here but are never attached to a node, so calling this
            // method registers no SCPI.
            QueryUIAction resultsQuery =
                new QueryUIAction(qryDelegate, null, dataelements);

            CommandUIAction resultsCommand =
                new CommandUIAction(cmdDelegate, null, dataelements);
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition Actual Sample Rate.
        /// </summary>
        //==================================================
        public void AddSlowIQActualSampleRateQuery(Delegate qryDelegate)
        {
            // The element starts at 500000 with one fixed decimal; this is only the value reported
            // before the delegate writes the actual rate.
            DoubleDataElement sampleRate = new DoubleDataElement(500000.0, AccuracyFactory.Fixed(1));
            // Here SRATe is the leaf and ACQuire its parent, so the suffix goes on the parent to
            // give ACQuire<n>:SRATe.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, sampleRate };

            // This is query-only; no command action is given, so the rate cannot be set through
            // this node.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ACQuire:SRATe",
                null,
                qryAction,
                sampleRate
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition Actual Acquistion IQ Points.
        /// </summary>
        //==================================================
        public void AddSlowIQAcqPointsrQuery(Delegate qryDelegate)
        {
            // The point count reads 0 until the delegate reports the actual count.
            IntDataElement points = new IntDataElement(0);
            // The suffix first tells the delegate which acquisition's point count to report.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, points };

            // This is query-only; a null command action leaves the node without a set form.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ACQuire:IQPNumber",
                null,
                qryAction,
                points
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition IF Bandwidth 
        /// </summary>
        //==================================================
        public void AddSlowIQAcqIFBwSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            FrequencyDataElement IFBandwidth = new FrequencyDataElement(1.0e+6, AccuracyFactory.Fixed(1));
            // The bandwidth starts at 1 MHz for each acquisition; no range limits are given, so
            // checking them is left to the delegate.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, IFBandwidth };

            // Construct command and query
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // The query returns the same element that the command sets for the chosen acquisition.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);

            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ACQuire:IFBWidth",
                cmdAction,
                qryAction,
                IFBandwidth
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition All IF Bandwidth 
        /// </summary>
        //==================================================
        public void AddSlowIQAllIFBwSetupCommand(Delegate cmdDelegate)
        {
            // Construct UIActions to be provided to the command and query
            FrequencyDataElement IFBandwidth = new FrequencyDataElement(1.0e+6, AccuracyFactory.Fixed(1));
            // Without the acquisition suffix the delegate cannot pick an acquisition, which fits
            // the ALL node; it takes a single value for every acquisition.
            DataElement[] myDataElements = { IFBandwidth };

            // Construct command
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);

            // Create the command and/or query and add it to the tree
            AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ALL:IFBWidth",
                cmdAction,
                null,
                IFBandwidth
                );
        }        

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition Sample Interval command
        /// </summary>
        //==================================================
        public void AddSlowIQAcqSampleIntervalSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            TimeDataElement sampleInterval = new TimeDataElement(800e-9, AccuracyFactory.Fixed(9));
            // The interval starts at 800 ns and is held to nine fixed digits, so a step finer than
            // 1 ns is rounded.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, sampleInterval };

            // Construct command and query
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // The query reads back the interval for the acquisition named by the suffix.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ACQuire:SINTerval",
                cmdAction,
                qryAction,
                sampleInterval
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition All Sample Interval
        /// </summary>
        //==================================================
        public void AddSlowIQAllSampleIntervalSetupCommand(Delegate cmdDelegate)
        {
            // Construct UIActions to be provided to the command and query
            TimeDataElement sampleInterval = new TimeDataElement(800e-9, AccuracyFactory.Fixed(9));
            // This is command only, with no suffix; the interval applies to every acquisition, so
            // there is nothing per-acquisition to query.
            DataElement[] myDataElements = { sampleInterval };

            // Construct command
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);

            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ALL:SINTerval",
                cmdAction,
                null,
                sampleInterval
                );
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition DFACtor command
        /// </summary>
        //==================================================
        public void AddSlowIQAcqDFactorSetupCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            IntDataElement dFactor = new IntDataElement(1);
            // The factor starts at 1, with no range limit set on the element.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, dFactor };

            // Construct command and query
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // Command and query share dFactor, so a query reports the last value set for the
            // suffix.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ACQuire:DFACtor",
                cmdAction,
                qryAction,
                dFactor
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition All DFACtor command
        /// </summary>
        //==================================================
        public void AddSlowIQAllDFACtorSetupCommand(Delegate cmdDelegate)
        {
            // Construct UIActions to be provided to the command and query
            IntDataElement dFactor = new IntDataElement(1);
            // This is a single factor for all acquisitions, set only, with no query.
            DataElement[] myDataElements = { dFactor };

            // Construct command
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:SIQData:ALL:DFACtor",
                cmdAction, 
                null,
                dFactor
                );
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition Capture Timestamp Setup command.
        /// </summary>
        //==================================================
        public void AddDiagnosticTimeStampStateCommand(Delegate cmdDelegate, Delegate qryDelegate)
        {
            // Construct UIActions to be provided to the command and query
            BooleanDataElement bOnOff = new BooleanDataElement(false);
            // Command and query are bound to the same boolean, so the query reflects the last
            // state set; it starts off.
            CommandUIAction cmdAction = new CommandUIAction(cmdDelegate, null, bOnOff);
            // No suffix is involved, so this is one switch for all acquisitions.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, bOnOff);
            // create the command and/or query and add it to the tree
            AddSimpleCommandQueryNode(
                ":DIAGnostic:ACQ:WLSequence:TSTamp",
                cmdAction,
                qryAction,
                bOnOff
                );           
        }

        //==================================================
        /// <summary>
        /// Add SCPI for SlowIQ Acquisition Actual Acquistion Channel Number.
        /// </summary>
        //==================================================
        public void AddDiagnosticAcqChannelNumberQuery(Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the query
            IntDataElement channelNumber = new IntDataElement(0);
            // The channel reads 0 until the delegate fills it in for the chosen acquisition.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, channelNumber };

            // This is query-only diagnostic data, with no command action.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":DIAGnostic:ACQ:WLSequence:ACQuire:CHANnel",
                null,
                qryAction,
                channelNumber
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Acquisition Actual Inst Frequency.
        /// </summary>
        //==================================================
        public void AddDiagnosticAcqFrequencyQuery(Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the query
            FrequencyDataElement instrumentFrequency = new FrequencyDataElement(0.0, AccuracyFactory.Fixed(1));
            // The frequency starts at 0 Hz with one fixed decimal; it holds the actual frequency
            // the delegate reports.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, instrumentFrequency };

            // CHANnel and FREQuency share the same ACQuire parent, so both assignments set the
            // suffix on that one node.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":DIAGnostic:ACQ:WLSequence:ACQuire:FREQuency",
                null,
                qryAction,
                instrumentFrequency
                );
            // Add Active Acquisition NumericSuffixDataElement to grandparent node
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }

        //==================================================
        /// <summary>
        /// Add SCPI for Acquisition Actual Inst Gain Setup.
        /// </summary>
        //==================================================
        public void AddActualAcqInstrumentGainSetupQuery(Delegate qryDelegate)
        {
            // Construct UIAction to be provided to the query
            DoubleDataElement instrumentOffset = new DoubleDataElement(0.0, AccuracyFactory.Fixed(0));
            // Zero fixed digits means the value is reported as a whole number.
            DataElement[] myDataElements = { m_AcquisitionNumericSuffix, instrumentOffset };

            // The path is ACQuire:INSTrument:GAIN:ACTual, so the suffix must go three levels up
            // from the leaf, on ACQuire, and not on the parent.
            QueryUIAction qryAction = new QueryUIAction(qryDelegate, null, myDataElements);
            // create the command and/or query and add it to the tree
            ScpiNode node = AddSimpleCommandQueryNode(
                ":SERVice" + "[:PRODuction]:WLSequence:ACQuire:INSTrument:GAIN:ACTual",
                null,
                qryAction,
                instrumentOffset
                );
            // Add Active Acquisition NumericSuffixDataElement to greatgrandparent node
            node.Parent.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
        }
        #endregion

        //===================================
        #region Private member variables
        private Hashtable platformDatabase = null;
        /// <summary>
        /// The tree is kept so nodes can be created directly with ScpiUtil as well as through the
        /// base helper.
        /// </summary>
        private ScpiTree m_ScpiTree;
        //Numeric Suffixes   
        SANumericSuffixDataElement m_AcquisitionNumericSuffix = new SANumericSuffixDataElement(false, 512, false);
        /// <summary>
        /// The acquisition and step suffixes are each shared by every node built here, so a suffix
        /// parsed on one command is the value the next delegate reads; steps allow up to 1000 and
        /// acquisitions up to 512.
        /// </summary>
        SANumericSuffixDataElement m_AnalysisStepNumericSuffix = new SANumericSuffixDataElement(false, 1000, false);
        #endregion       
    }
}
