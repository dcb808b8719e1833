/*
 * Exposes per-trace ACP and OBW settings as SCPI commands and queries under
 * CALCulate:<measurement>:TRACe, plus a matching :WINDow branch when the WPF presentation is
 * active, by mapping each SCPI node onto entries in the measurement's data dictionary. AddScpi
 * must run before any handler fires, because it stores the measurement and its data dictionary in
 * the fields the handlers read. AddScpiCommands attaches each node's command and query, each built
 * by a Create* factory that binds a parameter parser and a private handler to the numeric suffix.
 * Handlers subtract one from the 1-based suffix; most then index a per-trace name array to find
 * the dictionary entry they set or read, while the OBW centroid query reads a trace header
 * instead. Query factories reuse lazily built output parameters, so, for example, the scalar
 * boolean queries all write into one shared data element.
 */
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstConfInterfaces;
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SAPhysics;
using Keysight.SA.Data;
using BriroDor.Vsa;
using Keysight.SA;
using Keysight.SA.Data.CdfExtensions;
using Keysight.SA.Measurements;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;


namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Holds no per-command state of its own beyond the measurement, its data dictionary and four
	/// lazily created query output parameters; the command and query objects it builds keep
	/// delegates to its private handlers, so one instance serves every trace or window node
	/// registered through it.
	/// </summary>
	public class CalcTrace
	{
		#region Fields
		/// <summary>
		/// Set by AddScpi; every handler except the OBW centroid query reaches the measurement only
		/// through _data, and the centroid query uses this field to read trace headers.
		/// </summary>
		private IVsaMeasurementBase _meas = null;
		/// <summary>
		/// Data dictionary of the measurement, keyed by name strings; each handler looks up an
		/// entry here with a name taken from a per-trace array at suffix minus one, so it stays
		/// null until AddScpi has run.
		/// </summary>
		private BriroDor.InstInterfaces.IDataDictionary _data = null;

		/// <summary>
		/// Backing field for BoolQueryParameter; shared by the six single-boolean queries across
		/// both the trace and window branches.
		/// </summary>
		private BoolParameter _boolQueryParameter;
		/// <summary>
		/// Backing field for BoolListQueryParameter, shared by the two boolean offset-list queries
		/// (offset state and RCARrier test).
		/// </summary>
		private ListParameter _boolListQueryParameter;
		/// <summary>
		/// Backing field for DoubleListQueryParameter, shared by the four numeric offset-list
		/// queries (frequency, integration bandwidth, RRC alpha and RCARrier).
		/// </summary>
		private ListParameter _doubleListQueryParameter;
		/// <summary>
		/// Backing field for DoubleQueryParameter, shared by the single-number queries: carrier
		/// frequency, carrier bandwidth, carrier RRC alpha, OBW percent, OBW centroid and OBW
		/// FBLimit.
		/// </summary>
		private DecimalNumericParameter _doubleQueryParameter;
		#endregion Fields


		#region Constructors
		/// <summary>
		/// Builds nothing; the instance has no usable state until AddScpi supplies the measurement.
		/// </summary>
		public CalcTrace()
		{
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Stores the measurement and its data dictionary, builds one numeric suffix sized from the
		/// dictionary's trace count, and registers the TRACe branch; when the WPF presentation is
		/// active it registers a WINDow branch too, reusing the same suffix so window n addresses
		/// the same dictionary entries as trace n.
		/// </summary>
		public void AddScpi(ScpiTree theTree, IVsaMeasurementBase meas)
		{
			// These assignments must come before any command or query is executed, because every
			// handler dereferences _data or _meas without a null check.
			_meas = meas;
			// Taken once here, so later handler calls keep using this dictionary even if the
			// measurement exposes a different one afterwards.
			_data = _meas.DataDictionary;

			// numeric suffix specifies trace/window number
			int numTraces = (int)_data[NameStringTrace.NumTraces];
			// The suffix range is bounded by NumTraces read from the dictionary; with four traces,
			// for example, suffix values run up to 4 and handlers index name arrays at 0 to 3.
			SANumericSuffixDataElement suffix = new SANumericSuffixDataElement(false, numTraces, false);

			// With a ScpiName of M the TRACe branch becomes CALCulate:M:TRACe and the WINDow
			// branch CALCulate:M:WINDow.
			string parentNodeName = "CALCulate:" + meas.ScpiName;

			// add SCPI to the trace/window node

			// get nodes that contain same command for all traces
			ScpiNode traceNode = MeasUtil.AddScpiNode(theTree.Root, parentNodeName + ":TRACe", ref suffix);
			// The ACPower and OBWidth subnodes hang off the suffixed trace node, so a command such
			// as CALCulate:M:TRACe2:ACPower:STATe carries suffix 2 into its handler.
			ScpiNode acpSubNode = MeasUtil.AddScpiNode(traceNode, "ACPower");
			ScpiNode obwSubNode = MeasUtil.AddScpiNode(traceNode, "OBWidth");

			// add SCPI commands and queries to the separate node for trace and window
			AddScpiCommands(traceNode, acpSubNode, obwSubNode, suffix);

			// for WPF presentation, window-specific functions may differ from trace-specific functions
			if (Application.MeasurementBase.IsWpfPresentation())
			{
				// The suffix is passed by ref here as for the trace node, so this call gets
				// whatever suffix object the first AddScpiNode call left in the variable.
				ScpiNode windowNode = MeasUtil.AddScpiNode(theTree.Root, parentNodeName + ":WINDow", ref suffix);
				// The sub-node variables are reused for the window branch; the trace-branch nodes
				// were already handed to AddScpiCommands and are not needed again.
				acpSubNode = MeasUtil.AddScpiNode(windowNode, "ACPower");
				obwSubNode = MeasUtil.AddScpiNode(windowNode, "OBWidth");

				// Builds a second, independent set of command and query objects for the window
				// branch; their handlers and shared query parameters are the same as for the trace
				// branch.
				AddScpiCommands(windowNode, acpSubNode, obwSubNode, suffix);
			}
		}

		/// <summary>
		/// Registers the full command set under one branch; called once for TRACe and, in WPF
		/// presentation, once for WINDow, each call creating fresh commands so the branches do not
		/// share command parameter elements.
		/// </summary>
		void AddScpiCommands(ScpiNode traceNode, ScpiNode acpNode, ScpiNode obwNode, SANumericSuffixDataElement numericSuffix)
		{
			#region ACPower commands
			// The pattern offers BANDwidth and BWIDth as alternative mnemonics for the same
			// carrier integration bandwidth setting.
			MeasUtil.AddScpiNode(acpNode, "CARRier:BANDwidth|BWIDth:INTegration", CreateCalcTraceAcpCarrBandIntCommand(numericSuffix), CreateCalcTraceAcpCarrBandIntQuery(numericSuffix));
			MeasUtil.AddScpiNode(acpNode, "CARRier:FREQuency", CreateCalcTraceAcpCarrFreqCommand(numericSuffix), CreateCalcTraceAcpCarrFreqQuery(numericSuffix));
			// Carrier RRC alpha is parsed as a plain number, while carrier frequency and bandwidth
			// above use frequency data elements.
			MeasUtil.AddScpiNode(acpNode, "CARRier:FILTer:RRC:ALPHa", CreateCalcTraceAcpCarrFiltRrcAlphaCommand(numericSuffix), CreateCalcTraceAcpCarrFiltRrcAlphaQuery(numericSuffix));
			MeasUtil.AddScpiNode(acpNode, "CARRier:FILTer:RRC:STATe", CreateCalcTraceAcpCarrFiltRrcStateCommand(numericSuffix), CreateCalcTraceAcpCarrFiltRrcStateQuery(numericSuffix));
			// Offset RRC state is a single boolean per trace, unlike the OFFSet:LIST commands
			// below, which carry one value per offset.
			MeasUtil.AddScpiNode(acpNode, "OFFSet:FILTer:RRC:STATe", CreateCalcTraceAcpOffsFiltRrcStateCommand(numericSuffix), CreateCalcTraceAcpOffsFiltRrcStateQuery(numericSuffix));
			// The OFFSet:LIST nodes take up to five comma-separated values, one per ACP offset,
			// and answer with a list.
			MeasUtil.AddScpiNode(acpNode, "OFFSet:LIST:BANDwidth|BWIDth:INTegration", CreateCalcTraceAcpOffsListBandIntCommand(numericSuffix), CreateCalcTraceAcpOffsListBandIntQuery(numericSuffix));
			MeasUtil.AddScpiNode(acpNode, "OFFSet:LIST:FILTer:RRC:ALPHa", CreateCalcTraceAcpOffsListFiltRrcAlphaCommand(numericSuffix), CreateCalcTraceAcpOffsListFiltRrcAlphaQuery(numericSuffix));
			MeasUtil.AddScpiNode(acpNode, "OFFSet:LIST:FREQuency", CreateCalcTraceAcpOffsListFreqCommand(numericSuffix), CreateCalcTraceAcpOffsListFreqQuery(numericSuffix));
			// RCARrier values are plain numbers written to the per-trace ACP limits array.
			MeasUtil.AddScpiNode(acpNode, "OFFSet:LIST:RCARrier", CreateCalcTraceAcpOffsListRcarCommand(numericSuffix), CreateCalcTraceAcpOffsListRcarQuery(numericSuffix));
			// RCARrier:TEST switches the per-offset limit tests on or off through the ACP
			// limits-on array.
			MeasUtil.AddScpiNode(acpNode, "OFFSet:LIST:RCARrier:TEST", CreateCalcTraceAcpOffsListRcarTestCommand(numericSuffix), CreateCalcTraceAcpOffsListRcarTestQuery(numericSuffix));
			MeasUtil.AddScpiNode(acpNode, "OFFSet:LIST:STATe", CreateCalcTraceAcpOffsListStateCommand(numericSuffix), CreateCalcTraceAcpOffsListStateQuery(numericSuffix));
			MeasUtil.AddScpiNode(acpNode, "STATe", CreateCalcTraceAcpStateCommand(numericSuffix), CreateCalcTraceAcpStateQuery(numericSuffix));
			#endregion

			#region OBWidth commands
			// Query-only: the command argument is null, so CENTroid accepts no setting.
			MeasUtil.AddScpiNode(obwNode, "CENTroid", null, CreateCalcTraceObwCentQuery(numericSuffix));
			MeasUtil.AddScpiNode(obwNode, "LIMit:FBLimit", CreateCalcTraceObwLimFblCommand(numericSuffix), CreateCalcTraceObwLimFblQuery(numericSuffix));
			// The bracketed TEST keyword is written as optional in the pattern, so the node is
			// meant to answer with or without it.
			MeasUtil.AddScpiNode(obwNode, "LIMit[:TEST]", CreateCalcTraceObwLimTestCommand(numericSuffix), CreateCalcTraceObwLimTestQuery(numericSuffix));
			// The value given here is in percent; the handler divides by 100 before storing it.
			MeasUtil.AddScpiNode(obwNode, "PERCent", CreateCalcTraceObwPercCommand(numericSuffix), CreateCalcTraceObwPercQuery(numericSuffix));
			MeasUtil.AddScpiNode(obwNode, "STATe", CreateCalcTraceObwStateCommand(numericSuffix), CreateCalcTraceObwStateQuery(numericSuffix));
			#endregion

			#region Trace commands
			// add Limit Visible node. Used to show or hide the limit line and test result.
			MeasUtil.AddScpiNode(traceNode, "LIMit:VISible", CreateCalcTraceLimitVisibleCommand(numericSuffix), CreateCalcTraceLimitVisibleQuery(numericSuffix));
			#endregion
		}
		#endregion


		#region Private properties
		/// <summary>
		/// Created on first use and then shared by every single-boolean query in both branches;
		/// each query's handler result lands in this one data element before it is formatted.
		/// </summary>
		private BoolParameter BoolQueryParameter
		{
			get
			{
				if (_boolQueryParameter == null)
				{
					_boolQueryParameter = new BoolParameter(new BooleanDataElement(false));
				}
				return _boolQueryParameter;
			}
		}

		/// <summary>
		/// Created on first use and shared by the offset-state and RCARrier-test queries; its list
		/// element is sized to AcpOffsetCount, while the handlers return a ListValue sized to the
		/// dictionary array's count.
		/// </summary>
		private ListParameter BoolListQueryParameter
		{
			get
			{
				if (_boolListQueryParameter == null)
				{
					// Starts with one false entry per ACP offset.
					bool[] boolArray = new bool[AcpStateFactory.AcpOffsetCount];
					for (int i = 0; i < boolArray.Length; i++)
					{
						boolArray[i] = false;
					}
					_boolListQueryParameter = new ListParameter(new ListDataElement(boolArray));
					// RawString output formats the list through OutputParameter, one element at a
					// time, using the boolean parameter set on the next line.
					_boolListQueryParameter.OutputFormat = ListResponseFormat.RawString;
					_boolListQueryParameter.OutputParameter = new BoolParameter(new BooleanDataElement(false));
				}
				return _boolListQueryParameter;
			}
		}

		/// <summary>
		/// Created on first use and shared by the four numeric offset-list queries; each element is
		/// formatted through a DecimalNumericParameter.
		/// </summary>
		private ListParameter DoubleListQueryParameter
		{
			get
			{
				if (_doubleListQueryParameter == null)
				{
					// Starts with one 0.0 entry per ACP offset.
					double[] doubleArray = new double[AcpStateFactory.AcpOffsetCount];
					for (int i = 0; i < doubleArray.Length; i++)
					{
						doubleArray[i] = 0.0;
					}
					_doubleListQueryParameter = new ListParameter(new ListDataElement(doubleArray));
					_doubleListQueryParameter.OutputFormat = ListResponseFormat.RawString;
					// Each list item is formatted with the same DoubleDataElement settings as the
					// scalar double query parameter.
					_doubleListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
				}
				return _doubleListQueryParameter;
			}
		}

		/// <summary>
		/// Created on first use and shared by the single-number queries in both branches, so its
		/// data element holds the result of whichever of those queries ran last.
		/// </summary>
		private DecimalNumericParameter DoubleQueryParameter
		{
			get
			{
				if (_doubleQueryParameter == null)
				{
					_doubleQueryParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
				}
				return _doubleQueryParameter;
			}
		}
		#endregion


		#region Commands and queries of : Meas->AcpState
		/// <summary>
		/// Builds the ACPower:STATe setter: the parsed boolean lands in boolDataElement, and the
		/// CommandUIAction passes it with the suffix value to CalcTraceAcpStateCommand.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpStateCommand(NumericSuffixDataElement numericSuffix)
		{
			// A new element per call keeps the trace and window branches from parsing into the
			// same object.
			BooleanDataElement boolDataElement = new BooleanDataElement(false);
			BoolParameter boolParam = new BoolParameter(boolDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new BoolInxDelegate(CalcTraceAcpStateCommand), null, numericSuffix, boolDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam }, commandFunction);
			return command;
		}

		/// <summary>
		/// Builds the ACPower:STATe query; CalcTraceAcpStateQuery's return value is placed in the
		/// shared boolean output element and formatted by the shared parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpStateQuery(NumericSuffixDataElement numericSuffix)
		{
			BoolParameter queryParam = this.BoolQueryParameter;
			BooleanDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new BoolInxQueryDelegate(CalcTraceAcpStateQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}
		#endregion


		#region Commands and queries of : Meas->AcpState->AcpCarr
		/// <summary>
		/// Parses the carrier frequency into a FrequencyDataElement and routes it, with the trace
		/// suffix, to CalcTraceAcpCarrFreqCommand.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpCarrFreqCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement doubleDataElement = new FrequencyDataElement(0.0, AccuracyFactory.Relative(10));
		    var decimalNumericParameter = new DecimalNumericParameter(doubleDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new DoubleInxDelegate(CalcTraceAcpCarrFreqCommand), null, numericSuffix, doubleDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter }, commandFunction);
			return command;
		}

		/// <summary>
		/// Uses the shared double output element, so this query's result and the other scalar
		/// double queries' results pass through one element.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpCarrFreqQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = DoubleQueryParameter;
			TypedDataElement<double> outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceAcpCarrFreqQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// Same shape as the carrier frequency setter, but bound to the carrier integration
		/// bandwidth handler.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpCarrBandIntCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement doubleDataElement = new FrequencyDataElement(0.0, AccuracyFactory.Relative(10));
		    var decimalNumericParameter = new DecimalNumericParameter(doubleDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new DoubleInxDelegate(CalcTraceAcpCarrBandIntCommand), null, numericSuffix, doubleDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the carrier integration bandwidth through the shared double query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpCarrBandIntQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = DoubleQueryParameter;
			TypedDataElement<double> outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceAcpCarrBandIntQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// One boolean per trace for the carrier RRC filter state.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpCarrFiltRrcStateCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement booleanDataElement = new BooleanDataElement(false);
		    var boolParam = new BoolParameter(booleanDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new BoolInxDelegate(CalcTraceAcpCarrFiltRrcStateCommand), null, numericSuffix, booleanDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the carrier RRC filter state through the shared boolean query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpCarrFiltRrcStateQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = BoolQueryParameter;
			BooleanDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new BoolInxQueryDelegate(CalcTraceAcpCarrFiltRrcStateQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// Alpha is parsed with a plain DoubleDataElement, not a frequency element, since it is not
		/// a frequency.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpCarrFiltRrcAlphaCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement doubleDataElement = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));
		    var decimalNumericParameter = new DecimalNumericParameter(doubleDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new DoubleInxDelegate(CalcTraceAcpCarrFiltRrcAlphaCommand), null, numericSuffix, doubleDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the carrier RRC alpha through the shared double query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpCarrFiltRrcAlphaQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = DoubleQueryParameter;
			TypedDataElement<double> outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceAcpCarrFiltRrcAlphaQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}
		#endregion


		#region Commands and queries of : Meas->AcpState->AcpOffs
		/// <summary>
		/// Builds one boolean element and parameter per ACP offset; only the first value is
		/// required, because IsOptional is set for every index above zero.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsListStateCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement[] booleanDataElement = new BooleanDataElement[AcpStateFactory.AcpOffsetCount];
			BoolParameter[] boolParam = new BoolParameter[AcpStateFactory.AcpOffsetCount];
			for (int i = 0; i < booleanDataElement.Length; i++)
			{
				booleanDataElement[i] = new BooleanDataElement(false);
				boolParam[i] = new BoolParameter(booleanDataElement[i]);
				boolParam[i].IsOptional = (i > 0);
			}
			// Elements 0 to 4 are passed to the five-argument delegate, so this factory relies on
			// AcpOffsetCount being at least five; elements beyond the fifth are built but not
			// bound.
			CommandUIAction commandFunction = new CommandUIAction(new Bool5InxDelegate(CalcTraceAcpOffsListStateCommand), null, numericSuffix, booleanDataElement[0], booleanDataElement[1], booleanDataElement[2], booleanDataElement[3], booleanDataElement[4]);
			// The parameter order matches the element order, so the first SCPI value feeds value1
			// of the handler, the second value2, and so on.
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam[0], boolParam[1], boolParam[2], boolParam[3], boolParam[4] }, commandFunction);
			return command;
		}

		/// <summary>
		/// The query returns the offset states as one list through the shared boolean list
		/// parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsListStateQuery(NumericSuffixDataElement numericSuffix)
		{
			ListParameter queryParam = this.BoolListQueryParameter;
			ListDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new ListInxQueryDelegate(CalcTraceAcpOffsListStateQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// One frequency element per offset, first value required and the rest optional; the same
		/// five-element binding as the state list applies.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsListFreqCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement[] doubleDataElement = new DoubleDataElement[AcpStateFactory.AcpOffsetCount];
			DecimalNumericParameter[] decimalNumericParameter = new DecimalNumericParameter[AcpStateFactory.AcpOffsetCount];
			for (int i = 0; i < doubleDataElement.Length; i++)
			{
				doubleDataElement[i] = new FrequencyDataElement(0.0, AccuracyFactory.Relative(10));
				decimalNumericParameter[i] = new DecimalNumericParameter(doubleDataElement[i]);
				decimalNumericParameter[i].IsOptional = (i > 0);
			}
			CommandUIAction commandFunction = new CommandUIAction(new Double5InxDelegate(CalcTraceAcpOffsListFreqCommand), null, numericSuffix, doubleDataElement[0], doubleDataElement[1], doubleDataElement[2], doubleDataElement[3], doubleDataElement[4]);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter[0], decimalNumericParameter[1], decimalNumericParameter[2], decimalNumericParameter[3], decimalNumericParameter[4] }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the offset frequencies through the shared double list parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsListFreqQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = this.DoubleListQueryParameter;
		    var outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new ListInxQueryDelegate(CalcTraceAcpOffsListFreqQuery), outputDataElement, numericSuffix);
			ScpiQuery query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return query;
		}

		/// <summary>
		/// Same layout as the offset frequency setter, bound to the offset integration bandwidth
		/// handler.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsListBandIntCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement[] doubleDataElement = new DoubleDataElement[AcpStateFactory.AcpOffsetCount];
			DecimalNumericParameter[] decimalNumericParameter = new DecimalNumericParameter[AcpStateFactory.AcpOffsetCount];
			for (int i = 0; i < doubleDataElement.Length; i++)
			{
				doubleDataElement[i] = new FrequencyDataElement(0.0, AccuracyFactory.Relative(10));
				decimalNumericParameter[i] = new DecimalNumericParameter(doubleDataElement[i]);
				decimalNumericParameter[i].IsOptional = (i > 0);
			}
			CommandUIAction commandFunction = new CommandUIAction(new Double5InxDelegate(CalcTraceAcpOffsListBandIntCommand), null, numericSuffix, doubleDataElement[0], doubleDataElement[1], doubleDataElement[2], doubleDataElement[3], doubleDataElement[4]);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter[0], decimalNumericParameter[1], decimalNumericParameter[2], decimalNumericParameter[3], decimalNumericParameter[4] }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the offset integration bandwidths through the shared double list parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsListBandIntQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = this.DoubleListQueryParameter;
		    var outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new ListInxQueryDelegate(CalcTraceAcpOffsListBandIntQuery), outputDataElement, numericSuffix);
			ScpiQuery query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return query;
		}

		/// <summary>
		/// Alpha values per offset are plain doubles rather than frequencies.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsListFiltRrcAlphaCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement[] doubleDataElement = new DoubleDataElement[AcpStateFactory.AcpOffsetCount];
			DecimalNumericParameter[] decimalNumericParameter = new DecimalNumericParameter[AcpStateFactory.AcpOffsetCount];
			for (int i = 0; i < doubleDataElement.Length; i++)
			{
				doubleDataElement[i] = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));
				decimalNumericParameter[i] = new DecimalNumericParameter(doubleDataElement[i]);
				decimalNumericParameter[i].IsOptional = (i > 0);
			}
			CommandUIAction commandFunction = new CommandUIAction(new Double5InxDelegate(CalcTraceAcpOffsListFiltRrcAlphaCommand), null, numericSuffix, doubleDataElement[0], doubleDataElement[1], doubleDataElement[2], doubleDataElement[3], doubleDataElement[4]);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter[0], decimalNumericParameter[1], decimalNumericParameter[2], decimalNumericParameter[3], decimalNumericParameter[4] }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the offset RRC alphas through the shared double list parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsListFiltRrcAlphaQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = this.DoubleListQueryParameter;
		    var outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new ListInxQueryDelegate(CalcTraceAcpOffsListFiltRrcAlphaQuery), outputDataElement, numericSuffix);
			ScpiQuery query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return query;
		}

		/// <summary>
		/// Relative-to-carrier values per offset are plain doubles, written by the handler to the
		/// ACP limits array.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsListRcarCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement[] doubleDataElement = new DoubleDataElement[AcpStateFactory.AcpOffsetCount];
			DecimalNumericParameter[] decimalNumericParameter = new DecimalNumericParameter[AcpStateFactory.AcpOffsetCount];
			for (int i = 0; i < doubleDataElement.Length; i++)
			{
				doubleDataElement[i] = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));
				decimalNumericParameter[i] = new DecimalNumericParameter(doubleDataElement[i]);
				decimalNumericParameter[i].IsOptional = (i > 0);
			}
			CommandUIAction commandFunction = new CommandUIAction(new Double5InxDelegate(CalcTraceAcpOffsListRcarCommand), null, numericSuffix, doubleDataElement[0], doubleDataElement[1], doubleDataElement[2], doubleDataElement[3], doubleDataElement[4]);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter[0], decimalNumericParameter[1], decimalNumericParameter[2], decimalNumericParameter[3], decimalNumericParameter[4] }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the per-offset limit values through the shared double list parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsListRcarQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = this.DoubleListQueryParameter;
		    var outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new ListInxQueryDelegate(CalcTraceAcpOffsListRcarQuery), outputDataElement, numericSuffix);
			ScpiQuery query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return query;
		}

		/// <summary>
		/// Boolean per offset, written by the handler to the ACP limits-on array.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsListRcarTestCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement[] booleanDataElement = new BooleanDataElement[AcpStateFactory.AcpOffsetCount];
			BoolParameter[] boolParam = new BoolParameter[AcpStateFactory.AcpOffsetCount];
			for (int i = 0; i < booleanDataElement.Length; i++)
			{
				booleanDataElement[i] = new BooleanDataElement(false);
				boolParam[i] = new BoolParameter(booleanDataElement[i]);
				boolParam[i].IsOptional = (i > 0);
			}
			CommandUIAction commandFunction = new CommandUIAction(new Bool5InxDelegate(CalcTraceAcpOffsListRcarTestCommand), null, numericSuffix, booleanDataElement[0], booleanDataElement[1], booleanDataElement[2], booleanDataElement[3], booleanDataElement[4]);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam[0], boolParam[1], boolParam[2], boolParam[3], boolParam[4] }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the per-offset limit test switches through the shared boolean list parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsListRcarTestQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = this.BoolListQueryParameter;
		    var outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new ListInxQueryDelegate(CalcTraceAcpOffsListRcarTestQuery), outputDataElement, numericSuffix);
			ScpiQuery query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return query;
		}

		/// <summary>
		/// A single boolean per trace covers the RRC filter for all offsets, unlike the per-offset
		/// list commands.
		/// </summary>
		public ScpiCommand CreateCalcTraceAcpOffsFiltRrcStateCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement booleanDataElement = new BooleanDataElement(false);
		    var boolParam = new BoolParameter(booleanDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new BoolInxDelegate(CalcTraceAcpOffsFiltRrcStateCommand), null, numericSuffix, booleanDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the offset RRC filter state through the shared boolean query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceAcpOffsFiltRrcStateQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = BoolQueryParameter;
			BooleanDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new BoolInxQueryDelegate(CalcTraceAcpOffsFiltRrcStateQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}
		#endregion


		#region Commands and queries of : Meas->ObwState Commands and Queries
		/// <summary>
		/// The parsed number is a percentage; CalcTraceObwPercCommand converts it to a fraction
		/// before storing it.
		/// </summary>
		public ScpiCommand CreateCalcTraceObwPercCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement doubleDataElement = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));
		    var decimalNumericParameter = new DecimalNumericParameter(doubleDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new DoubleInxDelegate(CalcTraceObwPercCommand), null, numericSuffix, doubleDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the OBW percent, scaled back to a percentage, through the shared double query
		/// parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceObwPercQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = DoubleQueryParameter;
			TypedDataElement<double> outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceObwPercQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// Toggles the per-trace OBW visibility entry.
		/// </summary>
		public ScpiCommand CreateCalcTraceObwStateCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement boolDataElement = new BooleanDataElement(false);
			BoolParameter boolParam = new BoolParameter(boolDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new BoolInxDelegate(CalcTraceObwStateCommand), null, numericSuffix, boolDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the OBW visibility through the shared boolean query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceObwStateQuery(NumericSuffixDataElement numericSuffix)
		{
			BoolParameter queryParam = this.BoolQueryParameter;
			BooleanDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new BoolInxQueryDelegate(CalcTraceObwStateQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// Only a query exists for the centroid; its value comes from the trace header rather than
		/// the data dictionary.
		/// </summary>
		public ScpiQuery CreateCalcTraceObwCentQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = DoubleQueryParameter;
			TypedDataElement<double> outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceObwCentQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// The FBLimit value is parsed as a frequency and stored in the OBW threshold array.
		/// </summary>
		public ScpiCommand CreateCalcTraceObwLimFblCommand(NumericSuffixDataElement numericSuffix)
		{
			DoubleDataElement doubleDataElement = new FrequencyDataElement(0.0, AccuracyFactory.Relative(10));
		    var decimalNumericParameter = new DecimalNumericParameter(doubleDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new DoubleInxDelegate(CalcTraceObwLimFblCommand), null, numericSuffix, doubleDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { decimalNumericParameter }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the OBW threshold frequency through the shared double query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceObwLimFblQuery(NumericSuffixDataElement numericSuffix)
		{
		    var queryParam = DoubleQueryParameter;
			TypedDataElement<double> outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceObwLimFblQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}

		/// <summary>
		/// Toggles the per-trace OBW threshold test entry.
		/// </summary>
		public ScpiCommand CreateCalcTraceObwLimTestCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement boolDataElement = new BooleanDataElement(false);
			BoolParameter boolParam = new BoolParameter(boolDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new BoolInxDelegate(CalcTraceObwLimTestCommand), null, numericSuffix, boolDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the OBW threshold test switch through the shared boolean query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceObwLimTestQuery(NumericSuffixDataElement numericSuffix)
		{
			BoolParameter queryParam = this.BoolQueryParameter;
			BooleanDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new BoolInxQueryDelegate(CalcTraceObwLimTestQuery), outputDataElement, numericSuffix);
			ScpiQuery Query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return Query;
		}
		#endregion

		#region Commands and queries of : Meas->LimVisible Commands and Queries
		/// <summary>
		/// Toggles the per-trace limit visibility entry, which controls whether the limit line and
		/// test result are shown.
		/// </summary>
		public ScpiCommand CreateCalcTraceLimitVisibleCommand(NumericSuffixDataElement numericSuffix)
		{
			BooleanDataElement boolDataElement = new BooleanDataElement(false);
			BoolParameter boolParam = new BoolParameter(boolDataElement);
			CommandUIAction commandFunction = new CommandUIAction(new BoolInxDelegate(CalcTraceLimitVisibleCommand), null, numericSuffix, boolDataElement);
			ScpiCommand command = new ScpiCommand(new ScpiParameter[] { boolParam }, commandFunction);
			return command;
		}

		/// <summary>
		/// Reads the limit visibility through the shared boolean query parameter.
		/// </summary>
		public ScpiQuery CreateCalcTraceLimitVisibleQuery(NumericSuffixDataElement numericSuffix)
		{
			BoolParameter queryParam = this.BoolQueryParameter;
			BooleanDataElement outputDataElement = queryParam.DataElement;
			QueryUIAction queryFunction = new QueryUIAction(new BoolInxQueryDelegate(CalcTraceLimitVisibleQuery), outputDataElement, numericSuffix);
			ScpiQuery query = new ScpiQuery(null, queryFunction, new ScpiParameter[] { queryParam });
			return query;
		}
		#endregion

		#region Command/query delegates
		/// <summary>
		/// In every delegate the first argument is the numeric suffix value from the SCPI header,
		/// which the handlers treat as 1-based.
		/// </summary>
		delegate void Bool5InxDelegate(int index, bool v1, bool v2, bool v3, bool v4, bool v5);
		delegate void BoolInxDelegate(int index, bool value);
		delegate bool BoolInxQueryDelegate(int index);
		delegate void Double5InxDelegate(int index, double v1, double v2, double v3, double v4, double v5);
		delegate void DoubleInxDelegate(int index, double value);
		delegate double DoubleInxQueryDelegate(int index);
		delegate ListValue ListInxQueryDelegate(int index);

		/// <summary>
		/// Suffix 1 maps to AcpVisibleArray[0]; the as cast yields null if the entry is not an
		/// IBooleanParameter, which then throws on .Value.
		/// </summary>
		private void CalcTraceAcpStateCommand(int index, bool value)
		{
			((_data[NameStringAcp.AcpVisibleArray[index - 1]] as IBooleanParameter)).Value = value;
		}
		/// <summary>
		/// Returns the same per-trace ACP visibility entry the setter writes.
		/// </summary>
		private bool CalcTraceAcpStateQuery(int index)
		{
			return ((_data[NameStringAcp.AcpVisibleArray[index - 1]] as IBooleanParameter)).Value;
		}

		/// <summary>
		/// The carrier frequency is stored in the per-trace ACP reference offset entry.
		/// </summary>
		private void CalcTraceAcpCarrFreqCommand(int index, double value)
		{
			((_data[NameStringAcp.AcpRefOffsetArray[index - 1]] as IDoubleParameter)).Value = value;
		}
		/// <summary>
		/// Reads the reference offset entry the setter writes.
		/// </summary>
		private double CalcTraceAcpCarrFreqQuery(int index)
		{
			return (_data[NameStringAcp.AcpRefOffsetArray[index - 1]] as IDoubleParameter).Value;
		}

		/// <summary>
		/// Stores the carrier integration bandwidth in the per-trace ACP reference bandwidth entry.
		/// </summary>
		private void CalcTraceAcpCarrBandIntCommand(int index, double value)
		{
			(_data[NameStringAcp.AcpRefBwArray[index - 1]] as IDoubleParameter).Value = value;
		}
		/// <summary>
		/// Reads the reference bandwidth entry the setter writes.
		/// </summary>
		private double CalcTraceAcpCarrBandIntQuery(int index)
		{
			return ((_data[NameStringAcp.AcpRefBwArray[index - 1]] as IDoubleParameter)).Value;
		}

		/// <summary>
		/// Stores the carrier RRC filter state in the per-trace ACP reference RRC entry.
		/// </summary>
		private void CalcTraceAcpCarrFiltRrcStateCommand(int index, bool value)
		{
			((_data[NameStringAcp.AcpRefRrcArray[index - 1]] as IBooleanParameter)).Value = value;
		}
		/// <summary>
		/// Reads the reference RRC entry the setter writes.
		/// </summary>
		private bool CalcTraceAcpCarrFiltRrcStateQuery(int index)
		{
			return ((_data[NameStringAcp.AcpRefRrcArray[index - 1]] as IBooleanParameter)).Value;
		}

		/// <summary>
		/// Stores the carrier RRC alpha in the per-trace ACP reference alpha entry.
		/// </summary>
		private void CalcTraceAcpCarrFiltRrcAlphaCommand(int index, double value)
		{
			((_data[NameStringAcp.AcpRefAlphaArray[index - 1]] as IDoubleParameter)).Value = value;
		}
		/// <summary>
		/// Reads the reference alpha entry the setter writes.
		/// </summary>
		private double CalcTraceAcpCarrFiltRrcAlphaQuery(int index)
		{
			return ((_data[NameStringAcp.AcpRefAlphaArray[index - 1]] as IDoubleParameter)).Value;
		}

		/// <summary>
		/// Writes all five slots of the per-trace ACP-on array in order, including values the SCPI
		/// command left out, which come from whatever their data elements hold.
		/// </summary>
		private void CalcTraceAcpOffsListStateCommand(int index, bool value1, bool value2, bool value3, bool value4, bool value5)
		{
			bool[] valueArray = new bool[] { value1, value2, value3, value4, value5 };
			IBooleanParameterArray parameterArray = _data[NameStringAcp.AcpOnArray[index - 1]] as IBooleanParameterArray;
			for (int i = 0; i < valueArray.Length; i++)
			{
				parameterArray[i].Value = valueArray[i];
			}
		}

		/// <summary>
		/// Copies each IBooleanParameter in the array into a bool[] whose length follows the
		/// array's count, so the reply has as many items as the dictionary array holds.
		/// </summary>
		private ListValue CalcTraceAcpOffsListStateQuery(int index)
		{
			IBooleanParameterArray arrayParam = _data[NameStringAcp.AcpOnArray[index - 1]] as IBooleanParameterArray;
			ArrayList list = arrayParam.Value;
			bool[] value = new bool[list.Count];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = ((list[i] as IBooleanParameter)).Value;
			}
			return new ListValue(value);
		}

		/// <summary>
		/// Writes five offset frequencies into the per-trace ACP offset array, slot i taking the
		/// i-th value.
		/// </summary>
		private void CalcTraceAcpOffsListFreqCommand(int index, double value1, double value2, double value3, double value4, double value5)
		{
			double[] valueArray = new double[] { value1, value2, value3, value4, value5 };
			IFrequencyParameterArray parameterArray = _data[NameStringAcp.AcpOffsetArray[index - 1]] as IFrequencyParameterArray;
			for (int i = 0; i < valueArray.Length; i++)
			{
				parameterArray[i].Value = valueArray[i];
			}
		}
		/// <summary>
		/// Copies each IFrequencyParameter value out in array order; an empty array yields an empty
		/// list.
		/// </summary>
		private ListValue CalcTraceAcpOffsListFreqQuery(int index)
		{
			IFrequencyParameterArray arrayParam = _data[NameStringAcp.AcpOffsetArray[index - 1]] as IFrequencyParameterArray;
			ArrayList list = arrayParam.Value;
			double[] value = new double[list.Count];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = ((list[i] as IFrequencyParameter)).Value;
			}
			return new ListValue(value);
		}

		/// <summary>
		/// Writes five offset integration bandwidths into the per-trace ACP bandwidth array.
		/// </summary>
		private void CalcTraceAcpOffsListBandIntCommand(int index, double value1, double value2, double value3, double value4, double value5)
		{
			double[] valueArray = new double[] { value1, value2, value3, value4, value5 };
			IFrequencyParameterArray parameterArray = _data[NameStringAcp.AcpBwArray[index - 1]] as IFrequencyParameterArray;
			for (int i = 0; i < valueArray.Length; i++)
			{
				parameterArray[i].Value = valueArray[i];
			}
		}
		/// <summary>
		/// Copies the bandwidth array's values out in order, sized by its count.
		/// </summary>
		private ListValue CalcTraceAcpOffsListBandIntQuery(int index)
		{
			IFrequencyParameterArray arrayParam = _data[NameStringAcp.AcpBwArray[index - 1]] as IFrequencyParameterArray;
			ArrayList list = arrayParam.Value;
			double[] value = new double[list.Count];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = ((list[i] as IFrequencyParameter)).Value;
			}
			return new ListValue(value);
		}

		/// <summary>
		/// Writes five offset RRC alphas into the per-trace ACP alpha array.
		/// </summary>
		private void CalcTraceAcpOffsListFiltRrcAlphaCommand(int index, double value1, double value2, double value3, double value4, double value5)
		{
			double[] valueArray = new double[] { value1, value2, value3, value4, value5 };
			IDoubleParameterArray parameterArray = _data[NameStringAcp.AcpAlphaArray[index - 1]] as IDoubleParameterArray;
			for (int i = 0; i < valueArray.Length; i++)
			{
				parameterArray[i].Value = valueArray[i];
			}
		}
		/// <summary>
		/// Copies the alpha array's values out in order, sized by its count.
		/// </summary>
		private ListValue CalcTraceAcpOffsListFiltRrcAlphaQuery(int index)
		{
			var arrayParam = _data[NameStringAcp.AcpAlphaArray[index - 1]] as IDoubleParameterArray;
			var list = arrayParam.Value;
			double[] value = new double[list.Count];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = ((list[i] as IDoubleParameter)).Value;
			}
			return new ListValue(value);
		}

		/// <summary>
		/// Writes the five RCARrier values into the per-trace ACP limits array.
		/// </summary>
		private void CalcTraceAcpOffsListRcarCommand(int index, double value1, double value2, double value3, double value4, double value5)
		{
			double[] valueArray = new double[] { value1, value2, value3, value4, value5 };
			IDoubleParameterArray parameterArray = _data[NameStringAcp.AcpLimitsArray[index - 1]] as IDoubleParameterArray;
			for (int i = 0; i < valueArray.Length; i++)
			{
				parameterArray[i].Value = valueArray[i];
			}
		}
		/// <summary>
		/// Copies the limits array's values out in order, sized by its count.
		/// </summary>
		private ListValue CalcTraceAcpOffsListRcarQuery(int index)
		{
			IDoubleParameterArray arrayParam = _data[NameStringAcp.AcpLimitsArray[index - 1]] as IDoubleParameterArray;
			ArrayList list = arrayParam.Value;
			double[] value = new double[list.Count];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = ((list[i] as IDoubleParameter)).Value;
			}
			return new ListValue(value);
		}

		/// <summary>
		/// Writes the five limit-test switches into the per-trace ACP limits-on array.
		/// </summary>
		private void CalcTraceAcpOffsListRcarTestCommand(int index, bool value1, bool value2, bool value3, bool value4, bool value5)
		{
			bool[] valueArray = new bool[] { value1, value2, value3, value4, value5 };
			IBooleanParameterArray parameterArray = _data[NameStringAcp.AcpLimitsOnArray[index - 1]] as IBooleanParameterArray;
			for (int i = 0; i < valueArray.Length; i++)
			{
				parameterArray[i].Value = valueArray[i];
			}
		}
		/// <summary>
		/// Copies the limits-on array's values out in order, sized by its count.
		/// </summary>
		private ListValue CalcTraceAcpOffsListRcarTestQuery(int index)
		{
			IBooleanParameterArray arrayParam = _data[NameStringAcp.AcpLimitsOnArray[index - 1]] as IBooleanParameterArray;
			ArrayList list = arrayParam.Value;
			bool[] value = new bool[list.Count];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = ((list[i] as IBooleanParameter)).Value;
			}
			return new ListValue(value);
		}

		/// <summary>
		/// Stores the single offset RRC state in the per-trace ACP offset RRC entry.
		/// </summary>
		private void CalcTraceAcpOffsFiltRrcStateCommand(int index, bool value)
		{
			((_data[NameStringAcp.AcpOffsetRrcArray[index - 1]] as IBooleanParameter)).Value = value;
		}

		/// <summary>
		/// Reads the offset RRC entry the setter writes.
		/// </summary>
		private bool CalcTraceAcpOffsFiltRrcStateQuery(int index)
		{
			return ((_data[NameStringAcp.AcpOffsetRrcArray[index - 1]] as IBooleanParameter)).Value;
		}

		/// <summary>
		/// Converts percent to fraction before storing: a SCPI value of 99 is stored as 0.99.
		/// </summary>
		private void CalcTraceObwPercCommand(int index, double value)
		{
			((_data[NameStringMeas.ObwPercentArray[index - 1]] as IDoubleParameter)).Value = value / 100.0;
		}

		/// <summary>
		/// Scales the stored fraction back to percent, so a stored 0.99 is reported as 99, matching
		/// what the setter accepts.
		/// </summary>
		private double CalcTraceObwPercQuery(int index)
		{
			return ((_data[NameStringMeas.ObwPercentArray[index - 1]] as IDoubleParameter)).Value * 100.0;
		}

		private void CalcTraceObwStateCommand(int index, bool value)
		{
			((_data[NameStringMeas.ObwVisibleArray[index - 1]] as IBooleanParameter)).Value = value;
		}

		/// <summary>
		/// Reads the OBW visibility entry the setter writes.
		/// </summary>
		private bool CalcTraceObwStateQuery(int index)
		{
			return ((_data[NameStringMeas.ObwVisibleArray[index - 1]] as IBooleanParameter)).Value;
		}

		/// <summary>
		/// Reads the ObwCentroid header of trace index minus one; any exception from the lookup or
		/// from unboxing the result to double is swallowed and NaN is returned, so a trace without
		/// a centroid answers NaN rather than an error.
		/// </summary>
		private double CalcTraceObwCentQuery(int index)
		{
			try
			{
				return (double)_meas.Traces[index - 1].HeaderValue("ObwCentroid");
			}
			catch
			{
				// ignore any exceptions
			}
			return Double.NaN;
		}

		/// <summary>
		/// The FBLimit frequency is stored in the per-trace OBW threshold entry as an
		/// IFrequencyParameter.
		/// </summary>
		private void CalcTraceObwLimFblCommand(int index, double value)
		{
			((_data[NameStringMeas.ObwThresholdArray[index - 1]] as IFrequencyParameter)).Value = value;
		}

		/// <summary>
		/// Reads the OBW threshold entry the setter writes, with no scaling.
		/// </summary>
		private double CalcTraceObwLimFblQuery(int index)
		{
			return (_data[NameStringMeas.ObwThresholdArray[index - 1]] as IFrequencyParameter).Value;
		}

		/// <summary>
		/// Stores the OBW limit test switch in the per-trace threshold-on entry.
		/// </summary>
		private void CalcTraceObwLimTestCommand(int index, bool value)
		{
			((_data[NameStringMeas.ObwThresholdOnArray[index - 1]] as IBooleanParameter)).Value = value;
		}

		/// <summary>
		/// Reads the threshold-on entry the setter writes.
		/// </summary>
		private bool CalcTraceObwLimTestQuery(int index)
		{
			return ((_data[NameStringMeas.ObwThresholdOnArray[index - 1]] as IBooleanParameter)).Value;
		}

		/// <summary>
		/// Stores the per-trace limit visibility flag.
		/// </summary>
		private void CalcTraceLimitVisibleCommand(int index, bool value)
		{
			((_data[NameStringMeas.LimVisibleArray[index - 1]] as IBooleanParameter)).Value = value;
		}

		/// <summary>
		/// Reads the limit visibility entry the setter writes.
		/// </summary>
		private bool CalcTraceLimitVisibleQuery(int index)
		{
			return ((_data[NameStringMeas.LimVisibleArray[index - 1]] as IBooleanParameter)).Value;
		}
		#endregion
	}
}
