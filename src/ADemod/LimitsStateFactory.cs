/*
 * Creates and registers the data objects for six limit lines: per-limit display flags, upper/lower
 * type, frequency and amplitude interpolation, a list of time points, upper and lower amplitude
 * lists, and a trace assignment, plus one description list and one comment list indexed by limit.
 * The constructor builds every object first, binds SCPI commands only when the option license
 * check passes, and then adds itself to the data dictionary under "LimitFunctionality". Command
 * and query methods take 1-based limit numbers and subtract one, while the import and export
 * methods take 0-based indices. Import parses a text file into an XY list, scales it by the file's
 * units and writes it into the time and upper lists; deleting resets a limit to defaults.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Data;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.SA.Data.StringParameter;

namespace BriroDor.Measurements.ADemod
{
	[System.ComponentModel.DesignerCategory("")]
	public class LimitsStateFactory : StateFactoryBase, Measurements.StateFactories.ILimitParamFactory
	{
		#region Constructor & Initializer
        
		/// <summary>
		/// Number of limit lines; every per-limit array, the SelectedLimit range and the SCPI LLINe
		/// suffix text are sized from it, and the six-entry description and comment defaults must
		/// match it so every 1-based limit number has an entry.
		/// </summary>
		protected const int NumLimits = 6;

        private IDataDictionary m_data;
        protected string m_measNode;
        /// <summary>
        /// When false, SetSCPIs binds no SCPI command to the delete-one and delete-all actions;
        /// they still exist and are in the data dictionary.
        /// </summary>
        private bool m_createImmediateCommand;

        protected IIntParameter m_selectedLimit;
		protected IBooleanParameterArray m_limitStateArray;
		protected IEnumParameterArray m_freqInterpArray;
		protected IEnumParameterArray m_ampInterpArray;
        protected IListParameter m_description;
        protected IListParameter m_comment;
		protected ImmediateAction m_deleteLimit;
		protected ImmediateAction m_deleteAllLimits;
		private IEnumParameterArray m_limitType;
		private IIntParameterArray m_limitTrace;

        /// <summary>
        /// Entry i of the time list pairs point by point with entry i of the upper list;
        /// BuildFromXY writes both and ExportLimitString reads them together.
        /// </summary>
        protected IListParameterArray m_limitControlArray;
        protected IFrequencyParameterArray m_absoluteLimitAmpls;
        protected IListParameterArray m_upperLimitArray;
		protected IListParameterArray m_lowerLimitArray;

        public LimitsStateFactory(IDataDictionary data, string measNode, bool createImmediateCommand)
            : base("LimitsStateFactory")
        {
            // Stored before InitializeDataObjects runs, since that method adds the delete actions
            // to this dictionary and hands it to every step provider.
            m_data = data;
            m_measNode = measNode;
            m_createImmediateCommand = createImmediateCommand;

            // Must precede SetSCPIs, which binds commands to fields that are only assigned here.
            InitializeDataObjects();

            // Without the option license the objects are still created and the factory is still
            // registered, but no SCPI commands are bound to them.
            if (LicenseUtils.IsOptionAFPLicensed)
            {
                // Setup limit scpis
                SetSCPIs(measNode);
            }
            m_data.Add("LimitFunctionality", this);
        }

		private void InitializeDataObjects()
		{
			#region INITIALIZE SCALAR DATA OBJECTS

            // Meas menu selection
            m_selectedLimit = new IntParameter();
			// 1-based limit number for menu actions, limited to 1..NumLimits and defaulting to the
			// first limit.
			m_selectedLimit.Key = "SelectedLimit";
			m_selectedLimit.DefaultValue = 1;
			m_selectedLimit.Value = m_selectedLimit.DefaultValue;
			m_selectedLimit.MinValue = 1;
			m_selectedLimit.MaxValue = NumLimits;
            m_selectedLimit.SaveRecallType = SaveRecallTypes.Hardware;


			#region limit display

			m_limitStateArray = new BooleanParameterArray();
			m_limitStateArray.Size = NumLimits;
			m_limitStateArray.Key = "LimitDisplay";
            m_limitStateArray.SaveRecallType = SaveRecallTypes.Hardware;

			for(int i=0; i<NumLimits; i++)
			{
				// Chained assignment sets default and current value to false, so every limit
				// starts hidden and DeleteLimit's reset hides it again.
				m_limitStateArray[i].Value = m_limitStateArray[i].DefaultValue = false;
				m_limitStateArray[i].WrapAround = true;
            }
			#endregion

			#region limit type parameters

			m_limitType = new EnumParameterArray<LimitUpperLower>(null, true);
			m_limitType.Size = NumLimits;
			m_limitType.Key = "LimitType";
			m_limitType.SaveRecallType = SaveRecallTypes.Options;

			for(int i=0; i<NumLimits; i++)
			{
				// Each element gets its own member table built from LimitUpperLower; every limit
				// starts as an upper limit.
				m_limitType[i].Members = new EnumMemberInfoHashtable(typeof(LimitUpperLower), null);
				m_limitType[i].DefaultValue = LimitUpperLower.Upper;
				m_limitType[i].Value = LimitUpperLower.Upper;
			}
			#endregion

			#region Log/Lin Interpolation
			#region frequency interpolation
            m_freqInterpArray = new EnumParameterArray<EnumLogLin>(null, true);
            m_freqInterpArray.Size = NumLimits;
            // Interpolation along the time axis of the control points; ExportLimitString writes it
            // as "Frequency Interpolation" and ImportLimitString sets it from the matching header.
            m_freqInterpArray.Key = "LimitControlInterpolate";

            foreach (IEnumParameter param in m_freqInterpArray)
            {
                param.Members = new EnumMemberInfoHashtable(typeof(EnumLogLin), null);
                param.Value = param.DefaultValue = EnumLogLin.Lin;
            }
            m_freqInterpArray.SaveRecallType = SaveRecallTypes.Options;
			#endregion

			#region amplitude interpolation
			m_ampInterpArray = new EnumParameterArray<EnumLogLin>(null, true);
			m_ampInterpArray.Size = NumLimits;
			m_ampInterpArray.Key = "LimitAmplitudeInterpolate";
            m_ampInterpArray.SaveRecallType = SaveRecallTypes.Options;
			foreach (IEnumParameter param in m_ampInterpArray)
			{
				param.Members = new EnumMemberInfoHashtable(typeof(EnumLogLin), null);
				param.Value = param.DefaultValue = EnumLogLin.Lin;
			}
			#endregion
			#endregion

            // One list holds the description of all limits, indexed by limit number minus one;
            // DescriptionCommand replaces the whole list to change one entry. The braces scope the
            // template element.
            m_description = new ListParameter();
            m_description.Key = "LimitDescription";
            {
                IStringParameter dataObj = new StringParameter();
                dataObj.DisplayName = "Description";
                dataObj.Value = "";
                dataObj.DefaultValue = "";
                m_description.ElementType = dataObj;
            }
            m_description.MaxLength = NumLimits;
            // Six empty strings so DescriptionQuery and DescriptionCommand find an entry for
            // limits 1 through 6 before anything is written.
            m_description.DefaultValue = new ListValue(new string[] { "", "", "", "", "", "" });
            m_description.Value = m_description.DefaultValue;
            m_description.SaveRecallType = SaveRecallTypes.Options;

            m_comment = new ListParameter();
            m_comment.Key = "LimitComment";
            {
                IStringParameter dataObj = new StringParameter();
                dataObj.DisplayName = "Comment";
                dataObj.Value = "";
                dataObj.DefaultValue = "";
                m_comment.ElementType = dataObj;
            }
            m_comment.MaxLength = NumLimits;
            m_comment.DefaultValue = new ListValue(new string[] { "", "", "", "", "", "" });
            m_comment.Value = m_comment.DefaultValue;
            m_comment.SaveRecallType = SaveRecallTypes.Options;

			#endregion

			#region delete current limit

            m_deleteLimit = new ImmediateAction();
            m_data.Add(EMINameStrings.DeleteCurrentLimit, m_deleteLimit);
            // The action registered under DeleteCurrentLimit deletes whichever limit SelectedLimit
            // holds when it fires.
            m_deleteLimit.CallbackDelegate = new ImmediateActionDelegate(() => DeleteLimit(m_selectedLimit.Value));
            // The field then holds a separate action built from DeleteLimit's int signature; this
            // is the object SetSCPIs binds to the numbered DELete command, while the dictionary
            // keeps the earlier one.
            m_deleteLimit = HppCclUtil.ImmediateActionArray(new HppCclUtil.Delegate_int(DeleteLimit));
			#endregion

			#region delete all limits

			m_deleteAllLimits = new ImmediateAction();
            m_data.Add(EMINameStrings.DeleteAllLimits, m_deleteAllLimits);
			// Delete-all resets limits 1 through NumLimits one at a time through DeleteLimit.
			m_deleteAllLimits.CallbackDelegate = new ImmediateActionDelegate(DeleteAllLimits);
			#endregion

            m_limitControlArray = new ListParameterArray();
            m_limitControlArray.Size = NumLimits;
            m_limitControlArray.Key = "LimitX";
            m_limitControlArray.SaveRecallType = SaveRecallTypes.Trace;
            for (int i = 0; i < NumLimits; i++)
            {
                // Each list element is a time in seconds; a list holds at most 999 points and
                // starts empty.
                TimeParameter timeElement = new TimeParameter();
                timeElement.FormatString = "{0:A15} s";
                // Step keys move a time point by a tenth of the sweep time and each knob tick by a
                // hundredth; at 1 ms sweep time that is 100 us per key and 10 us per tick, 240 us
                // per 24-tick revolution.
                timeElement.StepProvider = new LimitXOffsetStepProvider(m_data, i, 0.1);
                timeElement.RpgProvider = new LimitXOffsetStepProvider(m_data, i, 0.01);
                timeElement.Accuracy = AccuracyFactory.Relative(6);
                timeElement.RpgTicksPerRevolution = 24;
                IListParameter limitLine = m_limitControlArray[i] as IListParameter;
                limitLine.ElementType = timeElement;

                limitLine.MaxLength = 999;
                limitLine.DefaultValue = new ListValue(new double[] { });
                limitLine.Value = limitLine.DefaultValue;
                limitLine.DisplayName = "Time";
            }


            // Not a stored setting but a set of element templates: element i becomes the element
            // type of both upper list i and lower list i, giving their points the range -1e9 to
            // 1e9 and the step providers set below.
            m_absoluteLimitAmpls = new FrequencyParameterArray();
            m_absoluteLimitAmpls.Size = NumLimits;
            m_absoluteLimitAmpls.Key = "LimitAbsAmpls";
            m_absoluteLimitAmpls.DefaultValue = 0;            
            m_absoluteLimitAmpls.SaveRecallType = SaveRecallTypes.Trace;
            for (int i = 0; i < NumLimits; i++)
            {
                IFrequencyParameter frequencyElement = m_absoluteLimitAmpls[i] as IFrequencyParameter;
                frequencyElement.StepProvider = new LimitYOffsetStepProvider(m_data, i, 1.0);
                frequencyElement.RpgTicksPerRevolution = 24;
                frequencyElement.RpgProvider = new LimitYOffsetStepProvider(m_data, i, 0.1);
                frequencyElement.MaxValue = 1e9;
                frequencyElement.MinValue = -1e9;
            }

            m_upperLimitArray = new ListParameterArray();
            m_upperLimitArray.Size = NumLimits;
            m_upperLimitArray.Key = "LimitUpper";
            m_upperLimitArray.SaveRecallType = SaveRecallTypes.Trace;
            for (int i = 0; i < NumLimits; i++)
            {
                IAmplitudeParameter ampElement = new AmplitudeParameter();
                IListParameter limitLine = m_upperLimitArray[i] as IListParameter;

                // The upper and lower list for a limit use the same template element, so a limit's
                // upper and lower points share range and step behavior.
                limitLine.ElementType = m_absoluteLimitAmpls[i] as IParameter;
                limitLine.MaxLength = 999;
                limitLine.DefaultValue = new ListValue(new double[] { });
                limitLine.Value = limitLine.DefaultValue;
                limitLine.DisplayName = "Amplitude";
            }

            m_lowerLimitArray = new ListParameterArray();
            m_lowerLimitArray.Size = NumLimits;
            m_lowerLimitArray.Key = "LimitLower";
            m_lowerLimitArray.SaveRecallType = SaveRecallTypes.Trace;
            for (int i = 0; i < NumLimits; i++)
            {
                IAmplitudeParameter ampElement = new AmplitudeParameter();
                IListParameter limitLine = m_lowerLimitArray[i] as IListParameter;

                limitLine.ElementType = m_absoluteLimitAmpls[i] as IParameter;
                limitLine.MaxLength = 999;
                limitLine.DefaultValue = new ListValue(new double[] { });
                limitLine.Value = limitLine.DefaultValue;
                limitLine.DisplayName = "Amplitude";
            }

			
            m_limitTrace = new IntParameterArray();
            m_limitTrace.Size = NumLimits;
            m_limitTrace.Key = "LimitTrace";
            // trace 1,1,2,2,3,3,etc
            for (int i = 0; i < NumLimits; i++)
            {
                // Integer halving pairs limits onto traces: i=0 gives floor(2/2)=1, i=1 gives
                // floor(1.5)=1, i=2 gives 2, and i=5 gives floor(3.5)=3, so limits 1-6 land on
                // traces 1,1,2,2,3,3.
                int traceNum = (int)Math.Floor((double)(i + 2) / (double)2);
                m_limitTrace[i].DefaultValue = traceNum;
                m_limitTrace[i].Value = traceNum;
                m_limitTrace[i].MinValue = 1;
                m_limitTrace[i].MaxValue = 6;
            }
            m_limitTrace.SaveRecallType = SaveRecallTypes.Options;
			#endregion
		}

		private void SetSCPIs(string measNode)
		{
			// Only display, time data and upper data get SCPI commands here, plus delete commands
			// when requested; type, interpolation, lower data, trace, description and comment get
			// none.
			SetScpiCommand(m_limitStateArray,":CALCulate:" + measNode + ":LLINe<" + NumLimits.ToString() + ">:DISPlay");
			if (m_createImmediateCommand)
			{
				SetScpiCommand(m_deleteLimit,":CALCulate:" + measNode + ":LLINe<" + NumLimits.ToString() + ">:DELete");
				SetScpiCommand(m_deleteAllLimits,":CALCulate:" + measNode + ":LLINe<>:ALL:DELete");
			}
            SetScpiCommand(m_limitControlArray, ":CALCulate:" + measNode + ":LLINe<" + NumLimits.ToString() + ">:CONTrol[:DATA]");
            SetScpiCommand(m_upperLimitArray, ":CALCulate:" + measNode + ":LLINe<" + NumLimits.ToString() + ">:UPPer[:DATA]");
		}

        public void ConnectSpiderman(ScpiTree tree)
        {
            // The legacy method is virtual, so a subclass override changes what this public entry
            // point does.
            ConnectSpidermanLegacy(tree);
        }

		public virtual void ConnectSpidermanLegacy(ScpiTree tree)
		{
			// Reuses the numeric suffix of the existing FM limit-line node, so the points queries
			// read the limit number given in the command; the path is fixed to FM whatever
			// measNode was.
			ScpiNode limitNode = tree.FindNode(":CALC:FM:LLIN");
			NumericSuffixDataElement limNumSuffix = limitNode.NumericSuffix;

			// One IntDataElement receives the count for both queries and backs the single returned
			// parameter.
			IntDataElement xPointsQueryReturn = new IntDataElement(0);
			DecimalNumericParameter<int> xPointQueryParam = new DecimalNumericParameter<int>(xPointsQueryReturn);
			QueryUIAction xqueryAction = new  QueryUIAction(new int_Delegate_int(QueryXPoints), xPointsQueryReturn, new IScpiSetting[] { limNumSuffix });
			ScpiQuery xpointsQuery = new ScpiQuery(null, xqueryAction, new ScpiParameter[]{xPointQueryParam});
			tree.AddNodeToRoot(":CALCulate:FM:LLINe:CONTrol:POINts", null, xpointsQuery);


            // Same pattern as the control query but counts upper amplitude points; the two counts
            // can differ because the lists are set separately.
            QueryUIAction upqueryAction = new QueryUIAction(new int_Delegate_int(QueryUpperPoints), xPointsQueryReturn, new IScpiSetting[] { limNumSuffix });
            ScpiQuery upPointsQuery = new ScpiQuery(null, upqueryAction, new ScpiParameter[] { xPointQueryParam });
            tree.AddNodeToRoot(":CALCulate:FM:LLINe:UPPer:POINts", null, upPointsQuery);
		}
            
		#region command/query support functions

        // not used anymore
        private delegate void ExportImportDelegate(WhichLimit trace, String fileName);

        public delegate void ImmediateActionDelegate();

        private delegate int int_Delegate_int(int limitNum);

        /// <summary>
        /// Scales every point before storing: with an "ms" file the x factor is 1e-3, so a point at
        /// 5 becomes 0.005 s; y is scaled the same way by the amplitude unit.
        /// </summary>
        private void ConvertBuildFromXY(int limitNum, GPSA.XYList xy, double xMultiplier, double yMultiplier)
        {
            double[] xArray, yArray;

            xy.toArray(out xArray, out yArray);

            for (int i = 0; i < xy.Length; i++)
            {
                xArray[i] *= xMultiplier;
                yArray[i] *= yMultiplier;
            }

            BuildFromXY(limitNum, xArray, yArray);
        }

        private void BuildFromXY(int limitNum, double[] x, double[] y)
        {
            // Only the time and upper lists are written; the lower list is never set here.
            // limitNum is 1-based.
            m_limitControlArray[limitNum - 1].Value = new ListValue(x);
            m_upperLimitArray[limitNum - 1].Value = new ListValue(y);
        }


        /// <summary>
        ///  Limits Alt-N command
        /// </summary>
        /// <param name="limitNum"></param>
        /// <param name="data"></param>
        public void DescriptionCommand(int limitNum, string data)
        {
            // Copies the whole list, changes one entry and assigns a new list back, so the
            // parameter receives a whole new value rather than an edited entry.
            String[] idList = (String[])m_description.Value.ToArray();
            // Over 100 characters posts a TooMuchData error yet still stores the first 100: a
            // 130-character string keeps characters 0-99. A null data throws here.
            if (data.Length > 100)
            {
                IMessageService errSvs = InstrumentServiceProvider.GetService<IMessageService>();
                errSvs.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.TooMuchData, "");
                idList[limitNum - 1] = data.Substring(0, 100);
            }
            else
                idList[limitNum - 1] = data;

            m_description.Value = new ListValue(idList);
        }


        /// <summary>
        ///  Limits Alt-N command
        /// </summary>
        /// <param name="limitNum"></param>
        /// <param name="data"></param>
        public void CommentCommand(int limitNum, string data)
        {
            // Same truncate-and-store rule as DescriptionCommand, applied to the comment list.
            String[] idList = (String[])m_comment.Value.ToArray();
            if (data.Length > 100)
            {
                IMessageService errSvs = InstrumentServiceProvider.GetService<IMessageService>();
                errSvs.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.TooMuchData, "");
                idList[limitNum - 1] = data.Substring(0, 100);
            }
            else
                idList[limitNum - 1] = data;

            m_comment.Value = new ListValue(idList);
        }


        /// <summary>
        /// /DeleteCurrentLimit
        /// </summary>
        /// <param name="limitNum"></param>
        public void DeleteLimit(int limitNum1)
        {
            // Converts the 1-based number from SCPI or the menu to an array index.
            int limitNum = limitNum1-1;
            // Resets interpolation, time data, upper data and display for this limit; type, lower
            // data and trace assignment keep their values.
            IDataObject[] tempArray = { m_freqInterpArray[limitNum], m_ampInterpArray[limitNum],
                                      m_limitControlArray[limitNum], m_upperLimitArray[limitNum], m_limitStateArray[limitNum] };

            foreach (IDataObject data in tempArray)
            {
                if (data.Value != data.DefaultValue)
                    data.Value = data.DefaultValue;
            }

            // clear description and comment
            DescriptionCommand(limitNum1, "");
            CommentCommand(limitNum1, "");
        }

        public void DeleteAllLimits()
        {
            // Runs 1..NumLimits inclusive because DeleteLimit expects 1-based numbers.
            for (int index = 1; index <= NumLimits; index++)
                DeleteLimit(index);
        }

        public int QueryXPoints(int limitNum)
        {
            // Number of time points in the limit, as a count of list entries, for the
            // CONTrol:POINts query.
            return m_limitControlArray[limitNum - 1].Value.Length;
        }
        public int QueryUpperPoints(int limitNum)
        {
            return m_upperLimitArray[limitNum - 1].Value.Length;
        }

        /// <summary>
        /// Description Query
        /// </summary>
        /// <param name="limitNum"></param>
        public string DescriptionQuery(int limitNum)
        {
            // Returns null when the entry is not a string, because of the as cast.
            return m_description.Value[limitNum - 1] as string;
        }


        /// <summary>
        /// Comment Query
        /// </summary>
        /// <param name="limitNum"></param>
        public string CommentQuery(int limitNum)
        {
            return m_comment.Value[limitNum - 1] as string;
        }
		#endregion

        #region Support for import/export limits
        /**
         * This is the limits file format
        
            Type, Upper
            X Axis Unit, s
            Amplitude Unit, dBm
            Frequency Interpolation, Lin
            Amplitude Interpolation, Lin
            DATA
            0.000000e+000 , -1.107353e+001 
            8.899260e-007 , -1.107353e+001 
            8.899260e-007,  1000
            8.899314e-005 , -1.105392e+001 
            8.899314e-005,  1000
            8.900400e-005 , -1.105392e+001 
            8.900400e-005 , -2.388276e+001 
            1.015054e-004 , -2.388276e+001 
            9.496700e-005 , -1.105392e+001 
            1.344014e-004 , -1.105392e+001 
            1.344014e-004 , -2.388276e+001 
            1.202727e-003 , -2.388276e+001 
            1.202727e-003 , -1.105392e+001 
            1.212563e-003 , -1.105392e+001 
            1.212563e-003 , -2.388276e+001 
            1.337529e-003 , -2.388276e+001 
            1.337529e-003 , -1.105392e+001 
            1.341005e-003 , -1.105392e+001 
            1.341005e-003 , -2.388276e+001 
            1.341005e-003,  1000
            1.341060e-003 , -2.405392e+001 
            1.341060e-003,  1000
            1.342146e-003 , -2.405392e+001 
            1.342146e-003 , -2.422959e+001 
            1.341060e-003 , -2.422959e+001 
            1.341060e-003,  1000
            1.419494e-003,  1000
            
         */

        /// <summary>
        /// This is not actually exposed via SCPI right now.
        /// </summary>
        /// <param name="limit">Should be 0 to 5</param>
        /// <returns></returns>
		public string ExportLimitString(StreamWriter sw, int limit)
        {
            // Build stream of values
            StringBuilder s = new StringBuilder();

            // Header is written fixed: type None, time in seconds, amplitude in Hz, then both
            // interpolation settings and the DATA marker.
            sw.WriteLine("Type, None");
            sw.WriteLine("X Axis Unit, s");
            sw.WriteLine("Amplitude Unit, Hz");
            sw.WriteLine("Frequency Interpolation, " + m_freqInterpArray[limit].Value.ToString());
            sw.WriteLine("Amplitude Interpolation, " + m_ampInterpArray[limit].Value.ToString());
            sw.WriteLine("DATA");

            // An upper value equal to this is treated as a gap rather than a point.
            double unsetPoints = 1000.0;

            double[] xList = (double[])m_limitControlArray[limit].Value.ToArray();
            double[] yList = (double[])m_upperLimitArray[limit].Value.ToArray();

            // copy list
            double[] yList2 = (double[])yList.Clone();

            bool addBlank = false;
            // Only points that have both an x and a y value are written.
            for (int i = 0; i < xList.Length && i < yList.Length; i++)
            {
                // A run of gap values writes one blank line: y = -11, 1000, 1000, -24 gives a
                // point, a blank line, a point.
                if (yList2[i] == unsetPoints)
                {
                    if (!addBlank)
                    {
                        addBlank = true;
                        sw.WriteLine("");
                    }
                }
                else
                {
                    sw.WriteLine(xList[i].ToString() + ", " + yList[i].ToString());
                    addBlank = false;
                }
            }



            return s.ToString();
        }


        /// <summary>
        /// This is not actually exposed via SCPI right now.
        /// </summary>
         /// <param name="limit">Should be 0 to 5</param>
        public void ImportLimitString(int limit, string text)
        {
            // Comma split tolerates spaces around commas; the space regex collapses whitespace in
            // header keys.
            Regex commaRegex = new Regex(@"\s*,\s*");
            Regex spaceRegex = new Regex(@"\s+");

            // Header keys are matched loosely: any word starting "freq" then any starting "int",
            // such as "frequency interpolation".
            Regex FreqInterp = new Regex(@"freq\w* int\w*");
            Regex AmpInterp = new Regex(@"amp\w* int\w*");

            // Splits on CRLF, CR or LF, keeping blank lines because they mark gaps in the limit.
            string[] textCommands = text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            // Clears the target limit first; DeleteLimit takes a 1-based number, hence limit + 1.
            this.DeleteLimit(limit + 1);

            bool useInf = false;
            // Positive infinity is the default value that gap points are filled with.
            GPSA.XYList xyList = new GPSA.XYList(double.PositiveInfinity);

            // The second and third text lines become description and comment, with spaces, quotes
            // and tabs trimmed; text with fewer than three lines throws.
            this.DescriptionCommand(limit + 1, textCommands[1].Trim(new char[]{' ', '"', '\t'}));
            this.CommentCommand(limit + 1, textCommands[2].Trim(new char[]{' ', '"', '\t'}));

            // get past the header
            double xConv = 1, yConv = 1;

            // Parsing starts at the sixth text line; the first, fourth and fifth lines are never
            // read.
            for (int j = 5; j < textCommands.Length; j++)
            {

                // A blank line yields a single empty field, and lines with other than two fields,
                // such as three columns, fall through both branches and are skipped.
                string[] words = commaRegex.Split(textCommands[j].Trim());

                // check for a blank "break" in the limit
                if (words[0] == "")
                {
                    // A blank line only marks a gap after at least one point; blank lines before
                    // any data are ignored, and several in a row mark one gap.
                    if (xyList.Length > 0 && !useInf)
                        useInf = true;
                }
                // if one word, it assumes "lim type " or "x axis unit "
                else if (words.Length == 2)
                {
                    double xVal;
                    double yVal;

                    // if first word is a number, assume we are in x, y coord region
                    if (double.TryParse(words[0], out xVal))
                    {
                        if (useInf)
                        {
                            // A gap becomes two points at the default value, one at the last x and
                            // one at the new x: (1,-11), blank, (2,-24) stores (1,-11), (1,inf),
                            // (2,inf), (2,-24).
                            xyList.Add(new Keysight.SA.Data.XYPair(xyList.LastX, xyList.DefaultValue));
                            xyList.Add(new Keysight.SA.Data.XYPair(double.Parse(words[0]), xyList.DefaultValue));
                            useInf = false;
                        }

                        // only if the regular parse succeeds, insert into xy list
                        if (double.TryParse(words[0], out xVal) && double.TryParse(words[1], out yVal))
                            xyList.Add(new Keysight.SA.Data.XYPair(xVal, yVal));
                    }

                        // otherwise parse the equals commands
                    else
                    {
                        // Lowercases the key and collapses whitespace runs, so "X  Axis Unit"
                        // matches "x axis unit".
                        string limword = spaceRegex.Replace(words[0].ToLower(), " ");
                        string limval = words[1].ToLower();

                        if (limword == "type")
                        {
                            // Values starting "up" or "low" set the type, and both leave the gap
                            // fill at positive infinity; a value too short for these prefixes
                            // throws.
                            if (limval.Substring(0, 2) == "up")
                            {
                                this.m_limitType[limit].Value = LimitUpperLower.Upper;
                                xyList.DefaultValue = double.PositiveInfinity;
                            }
                            else if (limval.Substring(0, 3) == "low")
                            {
                                this.m_limitType[limit].Value = LimitUpperLower.Lower;
                                xyList.DefaultValue = double.PositiveInfinity;
                            }
                        }
                        else
                        {
                            if (limword == "x axis unit" || limword == "x-axis unit")
                            {
                                // continue inside the switch moves to the next text line, and
                                // unknown units fall back to seconds. Scaling happens only after
                                // the loop, so the last unit line applies to every point.
                                switch (limval)
                                {
                                    case "s":
                                        xConv = 1.0;
                                        continue;
                                    case "ms":
                                        xConv = 1e-3;
                                        continue;
                                    case "us":
                                        xConv = 1e-6;
                                        continue;
                                    case "ns":
                                        xConv = 1e-9;
                                        continue;
                                    default:
                                        xConv = 1.0;
                                        continue;
                                }
                            }

                            if (limword == "amplitude unit")
                            {
                                // Amplitude units scale to Hz: with "khz" a value of 2.5 is stored
                                // as 2500.
                                switch (limval)
                                {
                                    case "hz":
                                        yConv = 1.0;
                                        continue;
                                    case "khz":
                                        yConv = 1e+3;
                                        continue;
                                    case "mhz":
                                        yConv = 1e+6;
                                        continue;
                                    case "ghz":
                                        yConv = 1e+9;
                                        continue;
                                    default:
                                        yConv = 1.0;
                                        continue;
                                }
                            }

                            // A value starting "log" selects Log and anything else Lin; any key
                            // other than these, the unit keys, type or data throws, after the
                            // limit has been cleared and its description set but before any points
                            // are stored.
                            if (FreqInterp.IsMatch(limword))
                                this.m_freqInterpArray[limit].Value = (limval.Substring(0, 3) == "log" ? EnumLogLin.Log : EnumLogLin.Lin);
                            else if (AmpInterp.IsMatch(limword))
                                this.m_ampInterpArray[limit].Value = (limval.Substring(0, 3) == "log" ? EnumLogLin.Log : EnumLogLin.Lin);
                            else if (limword != "data")
                                throw new Exception("Import limit : Don't understand \"" + limword + "\"");
                        }
                    }
                }
            }

            // convert from xyList to internal limit line data
            ConvertBuildFromXY(limit + 1, xyList, xConv, yConv);
        }
		#endregion
	}

}
