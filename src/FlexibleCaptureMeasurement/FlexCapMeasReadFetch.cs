/*
 * Builds the SCPI query tree for a flexible-capture measurement under three headers, MEASure:,
 * FETCh: and READ:, each followed by the measurement's node name. For each header index,
 * ConnectScpi takes the delegate at that index from each public query array. It binds the delegate
 * in a QueryUIAction to shared numeric-suffix elements for the header, the acquisition and the
 * analysis step, and for most nodes to a FetchType value. Callers must fill the delegate arrays
 * before ConnectScpi runs, because each entry is read at that moment. Each helper reconfigures the
 * shared ListQueryParameter, or builds a binary list, before creating its query and assigning
 * suffixes to the nodes along its path.
 */
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data.CdfExtensions;
using Keysight.SA.Data;
using BriroDor.Application.ScpiListQuery;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapMeasReadFetch : MeasReadFetch
    {
        /// <summary>
        /// One delegate per header index, in HEADER_NAMES order (0 MEASure, 1 FETCh, 2 READ).
        /// Entries stay null until the owner assigns them, and ConnectScpi passes whatever is there
        /// when it runs.
        /// </summary>
        public MeasReadFetchSequenceDelegate[] NormalQuery = new MeasReadFetchSequenceDelegate[HEADER_COUNT];
        public MeasReadFetchSequenceDelegate[] WcdmaIlpcQuery = new MeasReadFetchSequenceDelegate[HEADER_COUNT];

        /// <summary>
        /// Acquisition delegates receive two input elements: the header suffix and the acquisition
        /// suffix.
        /// </summary>
        public MeasReadFetchAcqDelegate[] AcqQuery = new MeasReadFetchAcqDelegate[HEADER_COUNT];
        /// <summary>
        /// Acquisition-and-step delegates receive four input elements: the header, acquisition and
        /// analysis-step suffixes plus an EnumDataElement holding the node's FetchType. One
        /// FetchType per node lets many arrays of this kind share one delegate signature.
        /// </summary>
        public MeasReadFetchAcqAndStepDelegate[] AcqAndStepQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] BasicIQIAmpQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] BasicIQQPhaseQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] AcqAndStepAverageNumQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LteEqFreqQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LteRippleQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LtePwrPerRbQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LtePwrMarginPerRbQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LteDetectedSlotNumQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LteTddPvtTraceQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] LteTimingOffsetPerAntennaTraceQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtUpperMarginQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtUpperMarginTimeQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtLowerMarginQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtLowerMarginTimeQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtUsefulUpperMarginQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtUsefulUpperMarginTimeQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtUsefulLowerMarginQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] EPvtUsefulLowerMarginTimeQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] TDPvtTraceQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] TDPvtUpperLimitQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] WlanFlatnessTraceQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        public MeasReadFetchAcqAndStepDelegate[] WlanSemTraceQuery = new MeasReadFetchAcqAndStepDelegate[HEADER_COUNT];
        /// <summary>
        /// Specified-result delegates receive the three suffixes, then a measurement id and an
        /// optional string, instead of a FetchType.
        /// </summary>
        public MeasReadFetchAcqAndStepSpecifiedResultDelegate[] SpecifiedResultQuery = new MeasReadFetchAcqAndStepSpecifiedResultDelegate[HEADER_COUNT];


        /// <summary>
        /// A const, so the array initializers above can use it even though it is declared after
        /// them.
        /// </summary>
        public const int HEADER_COUNT = 3;
        /// <summary>
        /// Header order here sets the meaning of every array index above and the loop order in
        /// ConnectScpi.
        /// </summary>
        private readonly string[] HEADER_NAMES = new string[] { "MEASure:", "FETCh:", "READ:" };

        #region Local Variables to be used for all queries below
        /// <summary>
        /// These suffix elements are single instances shared by every node this class creates. Each
        /// query reads from the same objects the SCPI parser fills, so a suffix in a command
        /// reaches the delegate through them. The acquisition suffix is sized by
        /// FlexCapConstants.MAX_NUM_OF_ACQUISITIONS.
        /// </summary>
        private SANumericSuffixDataElement m_AcquisitionNumericSuffix = new SANumericSuffixDataElement(false, FlexCapConstants.MAX_NUM_OF_ACQUISITIONS, false);
        private SANumericSuffixDataElement m_AnalysisStepNumericSuffix = new SANumericSuffixDataElement(false, FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS, false);
        /// <summary>
        /// The header-level suffix is sized by HEADER_COUNT.
        /// </summary>
        private SANumericSuffixDataElement m_FetchSuffix = new SANumericSuffixDataElement(false, HEADER_COUNT, false);
        #endregion


        /// <summary>
        /// The base class receives the measurement's SCPI name and HEADER_COUNT. The update
        /// delegate goes to the base unchanged.
        /// </summary>
        public FlexCapMeasReadFetch(IMeasurement meas, ListValueQueryDelagate update)
            : base(meas.ScpiName, HEADER_COUNT, false, update)
        { }

        public override void ConnectScpi(ScpiTree theTree)
        {
            // Within one iteration, CreateScpiNode runs first and puts m_FetchSuffix on the
            // header+name node. The extension helpers later find that node again and do not set
            // its suffix themselves, so this order matters.
            for (int i = 0; i < HEADER_COUNT; ++i)
            {
                // A null mnemonic attaches the query to the header+name node itself, for example
                // FETCh: followed by the node name.
                CreateScpiNode(theTree, HEADER_NAMES[i], null, NormalQuery[i]);
                CreateScpiNode(theTree, HEADER_NAMES[i], "ILPControl", WcdmaIlpcQuery[i]);
                // The path ends one level below the header+name node, so CreateAcqScpiNode can
                // reach that node through a single Parent.
                CreateAcqScpiNode(theTree, HEADER_NAMES[i] + _nodeName + ":ACQuire", AcqQuery[i]);
                CreateAcqAndStepScpiNode(theTree, HEADER_NAMES[i] + _nodeName + ":ACQuire:ASTep", AcqAndStepQuery[i], FetchType.ACQ_AND_STEP_SPECIFIED);
                CreateAcqAndStepBinaryScpiNode(theTree, HEADER_NAMES[i] + _nodeName + ":ACQuire:ASTep:BIQData:IAMPlitude", BasicIQIAmpQuery[i], FetchType.BASICIQ_I_PART_BINARY);
                CreateAcqAndStepBinaryScpiNode(theTree, HEADER_NAMES[i] + _nodeName + ":ACQuire:ASTep:BIQData:QPHase", BasicIQQPhaseQuery[i], FetchType.BASICIQ_Q_PART_BINARY);
                // Extension nodes hang below ACQuire:ASTep of the same header+name node, each
                // telling the delegate which result to produce through its FetchType.
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "AVERage", AcqAndStepAverageNumQuery[i], FetchType.ACTUAL_AVERAGE_NUM);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "SFLatness[:ECFRequency]", LteEqFreqQuery[i], FetchType.LTE_SPECTRUM_FLATNESS_TRACE);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "SFLatness:RIPPle", LteRippleQuery[i], FetchType.LTE_SPECTRUM_FLATNESS_RIPPLE);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "IEMission[:POWer]", LtePwrPerRbQuery[i], FetchType.LTE_INBAND_EMISSION);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "IEMission:MARGin", LtePwrMarginPerRbQuery[i], FetchType.LTE_INBAND_EMISSION_MARGIN);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "SLOT[:DETect]", LteDetectedSlotNumQuery[i], FetchType.LTE_DETECTED_SLOT_NUM);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "LTETdd:PVT:TRACe", LteTddPvtTraceQuery[i], FetchType.LTETDD_PVT_TRACE);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "TOPAntenna", LteTimingOffsetPerAntennaTraceQuery[i], FetchType.LTE_TIMINGOFFSETPERANT_TRACE);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:UMARgin", EPvtUpperMarginQuery[i], FetchType.EPVT_UPPER_MARGIN);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:UMARgin:TIME", EPvtUpperMarginTimeQuery[i], FetchType.EPVT_UPPER_MARGIN_TIME);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:LMARgin", EPvtLowerMarginQuery[i], FetchType.EPVT_LOWER_MARGIN);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:LMARgin:TIME", EPvtLowerMarginTimeQuery[i], FetchType.EPVT_LOWER_MARGIN_TIME);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:USEFul:UMARgin", EPvtUsefulUpperMarginQuery[i], FetchType.EPVT_USEFUL_UPPER_MARGIN);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:USEFul:UMARgin:TIME", EPvtUsefulUpperMarginTimeQuery[i], FetchType.EPVT_USEFUL_UPPER_MARGIN_TIME);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:USEFul:LMARgin", EPvtUsefulLowerMarginQuery[i], FetchType.EPVT_USEFUL_LOWER_MARGIN);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "EPVT:USEFul:LMARgin:TIME", EPvtUsefulLowerMarginTimeQuery[i], FetchType.EPVT_USEFUL_LOWER_MARGIN_TIME);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "TDPVt:TRACe", TDPvtTraceQuery[i], FetchType.TDSCDMA_PVT_TRACE);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "TDPVt:ULIMit", TDPvtUpperLimitQuery[i], FetchType.TDSCDMA_PVT_UPPER_LIMIT);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "WLAN:FLATness:TRACe", WlanFlatnessTraceQuery[i], FetchType.WLAN_FLATNESS_TRACE);
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "WLAN:SEM:TRACe", WlanSemTraceQuery[i], FetchType.WLAN_SEM_TRACE);
                // Uses the overload without a FetchType. That overload takes a measurement id and
                // an optional string as command parameters.
                CreateAcqAndStepExtensionScpiNode(theTree, HEADER_NAMES[i], "MEASurement", SpecifiedResultQuery[i]);
            }
        }

        private void CreateScpiNode(ScpiTree theTree, string header, string mnemonic, MeasReadFetchSequenceDelegate listQuery)
        {
            // The shared list parameter is set to ASCII decimal output with Relative(10) accuracy
            // and DoLittleEndian false before it is wrapped in the query.
            ListQueryParameter.OutputFormat = ListResponseFormat.Ascii;
            ListQueryParameter.OutputParameter = new ScpiParameter(new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10))));
            ListQueryParameter.DoLittleEndian = false;
            // The only input element is m_FetchSuffix, so the delegate learns just the
            // header-level suffix given in the command.
            ScpiQuery scpiQuery = new ScpiQuery(null, new QueryUIAction(listQuery, ListQueryParameter.DataElement, new DataElement[] { m_FetchSuffix }), new ScpiParameter[] { ListQueryParameter });

            // The header+name node is found or created and given the header suffix before any
            // query is attached.
            ScpiNode rootNode = ScpiUtil.FindOrCreateChildNode(theTree, header + _nodeName);
            rootNode.NumericSuffix = m_FetchSuffix;
            // With a mnemonic, the query goes on a child such as ILPControl. Without one, the
            // query lands on the header+name path itself.
            if (mnemonic != null)
                ScpiUtil.CreateOrUpdateNode(rootNode, mnemonic, null, scpiQuery);
            else
                ScpiUtil.CreateOrUpdateNode(theTree, header + _nodeName, null, scpiQuery);
        }

        /// <summary>
        /// The created node is returned, though ConnectScpi does not use the return value.
        /// </summary>
        private ScpiNode CreateAcqScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqDelegate listQuery)
        {
            ListQueryParameter.OutputFormat = ListResponseFormat.Ascii;
            ListQueryParameter.OutputParameter = new ScpiParameter(new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10))));
            ListQueryParameter.DoLittleEndian = false;
            ScpiQuery scpiQuery = new ScpiQuery(null, new QueryUIAction(listQuery, ListQueryParameter.DataElement, new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix }), new ScpiParameter[] { ListQueryParameter });

            ScpiNode acqNode = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null, scpiQuery);
            // The mnemonic ends in ACQuire one level below the header+name node. So Parent takes
            // the header suffix and the node itself takes the acquisition suffix.
            acqNode.Parent.NumericSuffix = m_FetchSuffix;
            acqNode.NumericSuffix = m_AcquisitionNumericSuffix;
            return acqNode;
        }

        private ScpiNode CreateAcqAndStepScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqAndStepDelegate listQuery, FetchType fetchType)
        {
            ListQueryParameter.OutputFormat = ListResponseFormat.Ascii;
            ListQueryParameter.OutputParameter = new ScpiParameter(new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10))));
            ListQueryParameter.DoLittleEndian = false;
            EnumDataElement fetchTypeElement = new EnumDataElement(fetchType);
            ScpiQuery scpiQuery = new ScpiQuery(null, new QueryUIAction(listQuery, ListQueryParameter.DataElement, new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, fetchTypeElement }), new ScpiParameter[] { ListQueryParameter });

            ScpiNode analysisStepNode = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null, scpiQuery);
            // The path header+name:ACQuire:ASTep puts the header suffix two levels up, the
            // acquisition suffix one level up and the step suffix on ASTep.
            analysisStepNode.Parent.Parent.NumericSuffix = m_FetchSuffix;
            analysisStepNode.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            analysisStepNode.NumericSuffix = m_AnalysisStepNumericSuffix;
            return analysisStepNode;
        }

        private ScpiNode CreateAcqAndStepBinaryScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqAndStepDelegate listQuery, FetchType fetchType)
        {
            // An empty byte array seeds a separate binary ListParameter. This query's output
            // format is set here and does not come from the shared ASCII parameter.
            byte[] init = new byte[] { };
            IScpiList iScpiList = new ListDataElement(init);
            ListParameter binaryData = new ListParameter(iScpiList);
            binaryData.OutputFormat = ListResponseFormat.Binary;
            EnumDataElement fetchTypeElement = new EnumDataElement(fetchType);
            ScpiQuery scpiQuery = new ScpiQuery(null, new QueryUIAction(listQuery, binaryData.DataElement, new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, fetchTypeElement }), new ScpiParameter[] { binaryData });

            ScpiNode analysisStepNode = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null, scpiQuery);
            // For header+name:ACQuire:ASTep:BIQData:IAMPlitude, four Parent steps reach the
            // header+name node, three reach ACQuire and two reach ASTep. BIQData and the leaf get
            // no suffix.
            analysisStepNode.Parent.Parent.Parent.Parent.NumericSuffix = m_FetchSuffix;
            analysisStepNode.Parent.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            analysisStepNode.Parent.Parent.NumericSuffix = m_AnalysisStepNumericSuffix;
            return analysisStepNode;
        }

        /// <summary>
        /// Creates or finds the ASTep node under the header+name node and puts the step suffix on
        /// it and the acquisition suffix on its parent, ACQuire. The header suffix on the
        /// header+name node is left to CreateScpiNode.
        /// </summary>
        private void CreateAcqAndStepExtensionScpiNode(ScpiTree theTree, string header, string mnemonic, MeasReadFetchAcqAndStepDelegate listQuery, FetchType fetchType)
        {
            ListQueryParameter.OutputFormat = ListResponseFormat.Ascii;
            ListQueryParameter.OutputParameter = new ScpiParameter(new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10))));
            ListQueryParameter.DoLittleEndian = false;
            EnumDataElement fetchTypeElement = new EnumDataElement(fetchType);
            ScpiQuery scpiQuery = new ScpiQuery(null, new QueryUIAction(listQuery, ListQueryParameter.DataElement, new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, fetchTypeElement }), new ScpiParameter[] { ListQueryParameter });

            ScpiNode rootNode = ScpiUtil.FindOrCreateChildNode(theTree, header + _nodeName);
            ScpiNode analysisStepNd = ScpiUtil.FindOrCreateChildNode(rootNode, "ACQuire:ASTep");
            analysisStepNd.NumericSuffix = m_AnalysisStepNumericSuffix;
            analysisStepNd.Parent.NumericSuffix = m_AcquisitionNumericSuffix;

            // With a mnemonic, the query becomes a child of ASTep. With null, it is attached to
            // ACQuire:ASTep itself.
            if (mnemonic != null)
                ScpiUtil.CreateOrUpdateNode(analysisStepNd, mnemonic, null, scpiQuery);
            else
                ScpiUtil.CreateOrUpdateNode(rootNode, "ACQuire:ASTep", null, scpiQuery);
        }

        /// <summary>
        /// Same node layout as the FetchType overload. Here the command carries two parameters: a
        /// measurement id that starts at ListSequencerMeasBitMapNOREQUEST and a string that starts
        /// at FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_DEFAULT.
        /// </summary>
        private void CreateAcqAndStepExtensionScpiNode(ScpiTree theTree, string header, string mnemonic, MeasReadFetchAcqAndStepSpecifiedResultDelegate listQuery)
        {
            ListQueryParameter.OutputFormat = ListResponseFormat.Ascii;
            ListQueryParameter.OutputParameter = new ScpiParameter(new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10))));            
            ListQueryParameter.DoLittleEndian = false;
            
            EnumDataElement measId = new EnumDataElement(ListSequencerMeasBitMap.ListSequencerMeasBitMapNOREQUEST);            
            StringDataElement fetchSpecifiedResultDefault = new StringDataElement(FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_DEFAULT);            
            EnumParameter measIdParam = new EnumParameter(measId);
            StringParameter fetchSpecifiedResultDefaultParam = new StringParameter(fetchSpecifiedResultDefault);
            // Marked optional, so a command may give only the measurement id.
            fetchSpecifiedResultDefaultParam.IsOptional = true;

            // The parsed parameters fill measId and fetchSpecifiedResultDefault. The same objects
            // follow the three suffixes in the delegate's input list, in that order.
            ScpiQuery scpiQuery = new ScpiQuery(new ScpiParameter[] { measIdParam, fetchSpecifiedResultDefaultParam }, new QueryUIAction(listQuery, ListQueryParameter.DataElement, new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, measId, fetchSpecifiedResultDefault }), new ScpiParameter[] { ListQueryParameter });

            ScpiNode rootNode = ScpiUtil.FindOrCreateChildNode(theTree, header + _nodeName);
            ScpiNode analysisStepNd = ScpiUtil.FindOrCreateChildNode(rootNode, "ACQuire:ASTep");
            analysisStepNd.NumericSuffix = m_AnalysisStepNumericSuffix;
            analysisStepNd.Parent.NumericSuffix = m_AcquisitionNumericSuffix;

            if (mnemonic != null)
                ScpiUtil.CreateOrUpdateNode(analysisStepNd, mnemonic, null, scpiQuery);
            else
                ScpiUtil.CreateOrUpdateNode(rootNode, "ACQuire:ASTep", null, scpiQuery);
        }
    }

    #region FlexCapSequenceFileVersionAttribute (Sequence file version attribute).
    /// <summary>
    /// An attribute that holds a major.minor.build Version. The Version is assigned only in the
    /// constructor because its setter is private; (1, 2, 3) yields 1.2.3 with no revision part.
    /// </summary>
    internal class FlexCapSequenceFileVersionAttribute : System.Attribute
    {
        public System.Version Version { get; private set; }
        public FlexCapSequenceFileVersionAttribute(int major, int minor, int build)
        {
            Version = new System.Version(major, minor, build);
        }
    }
    #endregion
}
