/*
 * Exposes up to six stored limit lines of a measurement through SCPI commands and callbacks, and
 * converts each line to and from a comma-separated text form. The constructor pulls per-limit
 * parameter arrays (units, offsets, margin, type, X points, upper and lower Y points, display,
 * trace, description, comment) out of the shared data dictionary, and every method reads or writes
 * those same objects. SCPI methods take 1-based limit numbers and subtract one before indexing,
 * while ExportLimitString and ImportLimitString take a 0-based index. After construction,
 * ConnectImmediateActions and ConnectSpiderman must still be called to wire the UI actions and the
 * SCPI tree.
 */
using System;
using System.Globalization;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.AppCommon;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.StateFactories;
using BriroDor.MeasCore.Common.StateFactories.Limit.CommandCreators;
using BriroDor.Serialize;
using BriroDor.Utils;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Implements ILimitParamFactory; it registers itself in the data dictionary under
    /// "LimitFunctionality" so other code can find it there.
    /// </summary>
    public class VmaLimitUiFunctionality : ILimitParamFactory
    {
        private IDataDictionary _dict;
        /// <summary>
        /// Held as the concrete VmaLimitsHandler; the constructor casts, so passing any other
        /// IVmaLimitsHandler throws InvalidCastException.
        /// </summary>
        private VmaLimitsHandler _limitsHandler;
        /// <summary>
        /// Taken from the dictionary entry "LimitSerializer" by direct cast; used for file export
        /// and import and loaded during construction.
        /// </summary>
        private VmaLimitSerializer _limitSerializer;

        /// <summary>
        /// Every dictionary key read here must already exist, so the dictionary has to be filled
        /// before this object is built.
        /// </summary>
        public VmaLimitUiFunctionality(IDataDictionary dict, IVmaLimitsHandler limitsHandler)
        {
            _dict = dict;
            _limitsHandler = (VmaLimitsHandler)limitsHandler;
            NumLimits = 6;

            _xUnits = _dict.SafeGet<IEnumParameterArray>("LimitXUnits");
            _yUnits = _dict.SafeGet<IEnumParameterArray>("LimitYUnits");
            _xReference = _dict.SafeGet<IEnumParameterArray>("LimitXReference");
            _xOffset = _dict.SafeGet<IDoubleParameterArray>("LimitXOffset");
            _yOffset = _dict.SafeGet<IDoubleParameterArray>("LimitYOffset");
            _limitType = _dict.SafeGet<IEnumParameterArray>("LimitType");
            _marginState = _dict.SafeGet<IBooleanParameterArray>("LimitMarginState");
            _marginVal = _dict.SafeGet<IDoubleParameterArray>("LimitMarginVal");
            _x = _dict.SafeGet<IListParameterArray>("LimitX");
            _lower = _dict.SafeGet<IListParameterArray>("LimitLower");
            _upper = _dict.SafeGet<IListParameterArray>("LimitUpper");
            _limitDisplay = _dict.SafeGet<IBooleanParameterArray>("LimitDisplay");
            _limitTrace = _dict.SafeGet<IIntParameterArray>("LimitTrace");
            _description = _dict.SafeGet<IListParameter>("LimitDescription");
            _comment = _dict.SafeGet<IListParameter>("LimitComment");

            // The serializer gets this object through SetEventsShim before LoadData runs, so any
            // callback raised while loading already has a target.
            _limitSerializer = (VmaLimitSerializer)_dict["LimitSerializer"];
            _deleteAll = _dict.SafeGet<ImmediateAction>("LimitDeleteAll");
            _deleteLimit = _dict.SafeGet<ImmediateAction>("LimitDelete");
            _offsetUpdate = _dict.SafeGet<ImmediateAction>("LimitApplyOffset");
            _limitSerializer.SetEventsShim(this);
            _limitSerializer.LoadData();
            // The import licence flag is read once here; later changes to "AmpcorLLAllowed" are
            // not seen by ImportLimitFile.
            _licensed = (bool)_dict["AmpcorLLAllowed"];

            _dict.Add("LimitFunctionality", this);
        }

        /// <summary>
        /// Binds the three dictionary actions to DeleteAllLimits, DeleteLimit and UpdateOffset;
        /// until this is called, triggering those actions does not reach this class.
        /// </summary>
        public void ConnectImmediateActions()
        {
            _deleteAll.CallbackDelegate = new Delegate_(DeleteAllLimits);
            _deleteLimit.CallbackDelegate = new HppCclUtil.Delegate_int(DeleteLimit);
            _offsetUpdate.CallbackDelegate = new HppCclUtil.Delegate_int(UpdateOffset);
        }

        private delegate void Delegate_();
        /// <summary>
        /// Resets one limit, given as a 1-based number, to its defaults: the thirteen per-limit
        /// parameters, then description and comment. For example, limitNum1 = 3 clears index 2 of
        /// every array.
        /// </summary>
        public void DeleteLimit(int limitNum1)
        {
            int i = (limitNum1 - 1);
            IDataObject[] dataObjects =
                {
                    _xUnits[i], _yUnits[i], _x[i], _upper[i], _lower[i],
                    _marginVal[i], _marginState[i], _limitType[i], _limitDisplay[i],
                    _xOffset[i], _yOffset[i], _limitTrace[i], _xReference[i]
                };
            // Each element is cast from IDataObject to DataObject, so an array element of another
            // implementation throws here.
            foreach (DataObject obj in dataObjects)
            {
                // Assigns only when the value differs from its default, so parameters already at
                // their defaults are not written again.
                if (obj.Value != obj.DefaultValue)
                {
                    obj.Value = obj.DefaultValue;
                }
            }
            // Clearing goes through the command methods, which rebuild the whole description and
            // comment lists.
            DescriptionCommand(limitNum1, "");
            CommentCommand(limitNum1, "");
        }

        private delegate void Delegate_int_int(int limitNum, int trace);

        /// <summary>
        /// Registers this class's SCPI extender, then adds the standard limit commands, the window
        /// fail query sized by NumLimits and, when disk access is licensed, export and import.
        /// </summary>
        public void ConnectSpiderman(ScpiTree tree, ScpiExtender scpiExtender, string measNode)
        {
            SAScpiFactory container = new SAScpiFactory();
            container.ScpiTree = tree;
            // The extender name is the dictionary's save/recall name plus " Limit SCPI", so the
            // dictionary must also implement ISaveRecallable or the cast throws.
            BriroDor.Utils.ScpiUtil.AddScpiExtender(container, scpiExtender, GetType().Name, ((ISaveRecallable)_dict).Name + " Limit SCPI");

            ConnectSpidermanStandard(tree, measNode);
            CreateWindowFailCommand(tree, measNode, NumLimits);
            ConnectSpidermanExportImport(tree);
        }

        /// <summary>
        /// Builds the limit-line SCPI nodes for measNode through SpidermanStandardCreator, then
        /// adds extra point-count, copy, description and comment nodes only when the
        /// ":CALC:&lt;measNode&gt;:LLIN" node exists.
        /// </summary>
        internal void ConnectSpidermanStandard(ScpiTree tree, string measNode)
        {
            SpidermanStandardCreator safeCreator = new SpidermanStandardCreator(tree, measNode, true);
            safeCreator.AddControlNode();
            safeCreator.AddUpperNode();
            safeCreator.AddLowerNode();

            // One list element and one list parameter are shared by both the upper and lower data
            // commands; the numbers use relative accuracy 4.
            ListDataElement dataElement = new ListDataElement(new ListValue(new double[] { }));
            DoubleDataElement block = new DoubleDataElement(0.0, AccuracyFactory.Relative(4));
            var numParam = new DecimalNumericParameter(block);

            // Input is an ASCII comma list only, because block input is disabled; output is
            // comma-separated numbers.
            ListParameter blockListParam = new ListParameter(dataElement);
            blockListParam.EnableAsciiListInput = true;
            blockListParam.EnableBlockInput = false;
            blockListParam.DoLittleEndian = false;
            blockListParam.OutputFormat = ListResponseFormat.CommaSeparatedNumeric;
            blockListParam.BlockElementType = typeof(byte);
            blockListParam.InputParameter = numParam;
            blockListParam.OutputParameter = numParam;

            safeCreator.CreateUpperDataCommand(new Delegate_int_list(UpperCommand), new list_Delegate_int(UpperQuery), dataElement, blockListParam);
            safeCreator.CreateLowerDataCommand(new Delegate_int_list(LowerCommand), new list_Delegate_int(LowerQuery), dataElement, blockListParam);

            // One integer element and parameter are reused by all three point-count queries.
            IntDataElement numPointsIDEMinimum = new IntDataElement(0);
            var iParamMinimum = new DecimalNumericParameter<int>(numPointsIDEMinimum);

            safeCreator.CreateControlPointsCommand(new int_Delegate_int(QueryXPoints), numPointsIDEMinimum, iParamMinimum);

            safeCreator.CreateUpperPointsCommand(new int_Delegate_int(QueryUpperPoints), numPointsIDEMinimum, iParamMinimum);

            safeCreator.CreateLowerPointsCommand(new int_Delegate_int(QueryLowerPoints), numPointsIDEMinimum, iParamMinimum);
            // The node's numeric suffix is the limit number passed to every callback created
            // inside this block.
            ScpiNode node = tree.FindNode(":CALC:" + measNode + ":LLIN");
            if (null != node)
            {
                QueryUIAction action;
                ScpiQuery newQuery;

                // These register the long ":CALCulate:...:LLINe" forms of the point-count queries,
                // reusing the same query callbacks as the creator.
                action = new QueryUIAction(new int_Delegate_int(QueryXPoints), numPointsIDEMinimum, node.NumericSuffix);
                newQuery = new ScpiQuery(null, action, iParamMinimum);
                tree.AddNodeToRoot(":CALCulate:" + measNode + ":LLINe:X:POINts", null, newQuery);

                action = new QueryUIAction(new int_Delegate_int(QueryUpperPoints), numPointsIDEMinimum, node.NumericSuffix);
                newQuery = new ScpiQuery(null, action, iParamMinimum);
                tree.AddNodeToRoot(":CALCulate:" + measNode + ":LLINe:Y:UPPer:POINts", null, newQuery);

                action = new QueryUIAction(new int_Delegate_int(QueryLowerPoints), numPointsIDEMinimum, node.NumericSuffix);
                newQuery = new ScpiQuery(null, action, iParamMinimum);
                tree.AddNodeToRoot(":CALCulate:" + measNode + ":LLINe:Y:LOWer:POINts", null, newQuery);

                IntDataElement limitNumIDE = new IntDataElement(1);
                var limitNumIParam = new DecimalNumericParameter<int>(limitNumIDE);

                // CopyLimit takes the destination first and the source second; here the node
                // suffix and the integer parameter supply those two arguments.
                CommandUIAction action2 = new CommandUIAction(new Delegate_int_int(CopyLimit), null, node.NumericSuffix, limitNumIDE);
                ScpiCommand newCommand = new ScpiCommand(new ScpiParameter[] { limitNumIParam }, action2);
                tree.AddNodeToRoot(":CALCulate:" + measNode + ":LLINe:COPY", newCommand, null);

                // MAXSTRING is handed to StringParmArray, while DescriptionCommand and
                // CommentCommand themselves cut stored text at 60 characters.
                HppCclUtil.StringParmArray(DescriptionCommand, MAXSTRING, "", node.NumericSuffix,
                                           DescriptionQuery, out newCommand, out newQuery);
                tree.AddNodeToRoot(":CALCulate:" + measNode + ":LLINe:DESCription", newCommand, newQuery);

                HppCclUtil.StringParmArray(CommentCommand, MAXSTRING, "", node.NumericSuffix,
                                           CommentQuery, out newCommand, out newQuery);
                tree.AddNodeToRoot(":CALCulate:" + measNode + ":LLINe:COMMent", newCommand, newQuery);
            }
            // The per-limit fail query is added whether or not the LLIN node was found.
            safeCreator.CreateLimitFailCommand(new bool_Delegate_int(QueryLimitFail));
        }

        /// <summary>
        /// Adds ":CALCulate:&lt;measNode&gt;:WINDow:FAIL?", whose numeric suffix is passed to
        /// QueryTraceFail as a trace number.
        /// </summary>
        internal void CreateWindowFailCommand(ScpiTree tree, string measNode, int numOfLimitLine)
        {
            NumericSuffixDataElement windowSuffix = null;
            // An existing WINDow node keeps its own suffix; only a newly created node gets a
            // suffix built from numOfLimitLine.
            ScpiNode windowNode = tree.FindNode(":CALCulate:" + measNode + ":WINDow");
            if (null != windowNode)
            {
                windowSuffix = windowNode.NumericSuffix;
            }
            else
            {
                windowNode = tree.AddNodeToRoot(":CALCulate:" + measNode + ":WINDow", null, null);
                windowSuffix = new NumericSuffixDataElement(numOfLimitLine);
                windowNode.NumericSuffix = windowSuffix;
            }

            BooleanDataElement failDE = new BooleanDataElement(false);
            var failParam = new BoolParameter(failDE);
            // The query fills failDE from QueryTraceFail for the trace selected by the window
            // suffix.
            QueryUIAction failAction = new QueryUIAction(new bool_Delegate_int(QueryTraceFail), failDE, windowSuffix);
            ScpiQuery failQuery = new ScpiQuery(null, failAction, failParam);
            tree.AddNodeToRoot(":CALCulate:" + measNode + ":WINDow:FAIL", null, failQuery);
        }

        const int MAXSTRING = 300;
        /// <summary>
        /// Stores a description for a 1-based limit by copying the whole list, replacing one entry
        /// and writing back a new list. A 75-character input is stored as its first 60 characters
        /// and a truncation error is posted; a limit number outside the list throws from the array
        /// index.
        /// </summary>
        public void DescriptionCommand(int limitNum, string data)
        {
            string[] descripttions = (string[])_description.Value.ToArray();
            if (data.Length > 60)
            {
                var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusNumber.SA_STRING_DATA_TRUNCATED, "");
                descripttions[limitNum - 1] = data.Substring(0, 60);
            }
            else
            {
                descripttions[limitNum - 1] = data;
            }
            // A new ListValue is assigned, not the existing one changed in place, so the parameter
            // receives a whole new value.
            _description.Value = new ListValue(descripttions);
        }

        /// <summary>
        /// Returns the stored text for a 1-based limit number, after any truncation
        /// DescriptionCommand applied.
        /// </summary>
        public string DescriptionQuery(int limitNum)
        {
            return (string)_description.Value[limitNum - 1];
        }


        /// <summary>
        /// Same rules as DescriptionCommand, applied to the comment list: over 60 characters posts
        /// a truncation error and keeps the first 60.
        /// </summary>
        public void CommentCommand(int limitNum, string data)
        {
            string[] comments = (string[])_comment.Value.ToArray();
            if (data.Length > 60)
            {
                var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusNumber.SA_STRING_DATA_TRUNCATED, "");
                comments[limitNum - 1] = data.Substring(0, 60);
            }
            else
            {
                comments[limitNum - 1] = data;
            }

            _comment.Value = new ListValue(comments);
        }

        public string CommentQuery(int limitNum)
        {
            return (string)_comment.Value[limitNum - 1];
        }

        /// <summary>
        /// Replaces the upper Y points of a 1-based limit; the X list and the point counts of other
        /// lists are not checked or changed.
        /// </summary>
        public void UpperCommand(int limitNum, ListValue lv)
        {
            double[] values = (double[])lv.ToArray();
            _upper[limitNum - 1].Value = new ListValue(values);
        }

        /// <summary>
        /// An empty upper list is reported as a single NaN, so the query always returns at least
        /// one value.
        /// </summary>
        public ListValue UpperQuery(int limitNum)
        {
            double[] values = (double[])_upper[limitNum - 1].Value.ToArray();
            if (values.Length == 0)
                return new ListValue(new double[] { double.NaN });
            return new ListValue(values);
        }

        public void LowerCommand(int limitNum, ListValue lv)
        {
            double[] values = (double[])lv.ToArray();
            _lower[limitNum - 1].Value = new ListValue(values);
        }

        public ListValue LowerQuery(int limitNum)
        {
            double[] values = (double[])_lower[limitNum - 1].Value.ToArray();
            // return NaN if queried limit is empty
            if (values.Length == 0)
                return new ListValue(new double[] { double.NaN });
            return new ListValue(values);
        }

        /// <summary>
        /// Takes the points built by import and replaces positive infinity with 1000.0 and negative
        /// infinity with -1000.0 before storing them. For example, Y values [-50, +∞, +∞, -40]
        /// become [-50, 1000, 1000, -40].
        /// </summary>
        private void ConvertBuildFromXY(int limitNum1, XYList xy)
        {
            double[] x, y;
            xy.toArray(out x, out y);
            // The infinity tests read the untouched copy while y is overwritten.
            double[] original = (double[])y.Clone();
            for (int i = 0; i < y.Length; i++)
            {
                if (Double.IsPositiveInfinity(original[i]))
                    y[i] = 1000.0;
                if (Double.IsNegativeInfinity(original[i]))
                    y[i] = -1000.0;
            }

            BuildFromXY(limitNum1, x, y);
        }

        /// <summary>
        /// Writes X and then only the Y list that matches the limit's current type; the other Y
        /// list is left as it was.
        /// </summary>
        private void BuildFromXY(int limitNum1, double[] x, double[] y)
        {
            bool isUpper = (LimitUpperLower)_limitType[limitNum1 - 1].Value == LimitUpperLower.Upper;

            _x[limitNum1 - 1].Value = new ListValue(x);
            if (isUpper)
                _upper[limitNum1 - 1].Value = new ListValue(y);
            else
                _lower[limitNum1 - 1].Value = new ListValue(y);
        }

        private delegate void Delegate_int_list(int limitNum, ListValue list);

        /// <summary>
        /// Copies one 1-based limit onto another; copying a limit onto itself does nothing.
        /// </summary>
        public void CopyLimit(int limitNumTo, int limitNumFrom)
        {
            if (limitNumFrom == limitNumTo)
                return;
            int nTo = limitNumTo - 1;
            int nFrom = limitNumFrom - 1;

            // These ten scalar parameters are copied by value assignment, one index to the other.
            var doubleArrayList = new IParameterArray[] {_marginVal, _marginState, _limitType, _limitDisplay,
                                _xUnits, _yUnits, _xOffset, _yOffset, _limitTrace, _xReference};
            foreach (var iDoubleParameterArray in doubleArrayList)
            {
                iDoubleParameterArray[nTo].Value = iDoubleParameterArray[nFrom].Value;
            }

            _x[nTo].Value = new ListValue(_x[nFrom].Value.ToArray());
            // Only the source's active Y list is copied, chosen by the source type; the
            // destination's other Y list keeps its previous points.
            if ((LimitUpperLower)_limitType[nFrom].Value == LimitUpperLower.Upper)
                _upper[nTo].Value = new ListValue(_upper[nFrom].Value.ToArray());
            else
                _lower[nTo].Value = new ListValue(_lower[nFrom].Value.ToArray());

            // Going through the command methods means the copied description and comment obey the
            // 60-character cut again.
            DescriptionCommand(limitNumTo, DescriptionQuery(limitNumFrom));
            CommentCommand(limitNumTo, CommentQuery(limitNumFrom));
        }

        /// <summary>
        /// Limit numbers are 1-based, so the loop runs from 1 through NumLimits.
        /// </summary>
        public void DeleteAllLimits()
        {
            for (int i = 1; i <= NumLimits; i++)
                DeleteLimit(i);
        }

        /// <summary>
        /// Point counts come from the stored list length, so an empty list gives 0 here, unlike
        /// UpperQuery and LowerQuery, which return one NaN.
        /// </summary>
        public int QueryXPoints(int limitNum)
        {
            return _x[limitNum - 1].Value.Length;
        }

        public int QueryUpperPoints(int limitNum)
        {
            return _upper[limitNum - 1].Value.Length;
        }

        public int QueryLowerPoints(int limitNum)
        {
            return _lower[limitNum - 1].Value.Length;
        }

        /// <summary>
        /// Reports failure only when the limit is displayed, pass/fail checking is on and the
        /// handler's result is anything other than LimitPass.
        /// </summary>
        public bool QueryLimitFail(int limitNum)
        {
            return _limitsHandler[limitNum - 1].LimitDisplayOn &&
                   _limitsHandler[limitNum - 1].IsCheckPassFailOn &&
                   _limitsHandler[limitNum - 1].PassFail != LimitPassEnum.LimitPass;
        }

        /// <summary>
        /// True when any of the NumLimits limits assigned to traceNum fails under the same three
        /// conditions as QueryLimitFail; it is false when no limit uses that trace.
        /// </summary>
        public bool QueryTraceFail(int traceNum)
        {
            bool fail = false;
            for (int i = 0; i < NumLimits; i++)
            {
                // The loop checks every limit without stopping early, and a single failing limit
                // is enough to make the result true.
                if (_limitsHandler[i].IsCheckPassFailOn &&
                    _limitTrace[i].Value == traceNum &&
                    _limitsHandler[i].LimitDisplayOn &&
                    _limitsHandler[i].PassFail != LimitPassEnum.LimitPass)
                    fail = true;
            }
            return fail;
        }

        /// <summary>
        /// Applies the pending offsets of a 1-based limit using this instance's dictionary.
        /// </summary>
        public void UpdateOffset(int limitNum)
        {
            UpdateOffset(_dict, limitNum);
        }

        /// <summary>
        /// Static so the offset can be applied straight from a data dictionary. Each non-zero
        /// offset is added into the stored points and then reset to zero, so it is applied once.
        /// For example, X offset 1e6 on X [1e6, 2e6] gives [2e6, 3e6] and the offset becomes 0.
        /// </summary>
        public static void UpdateOffset(IDataDictionary data, int limitNum)
        {
            IDoubleParameter xOffPar = (data["LimitXOffset"] as IDoubleParameterArray)[limitNum - 1];
            // An offset of exactly zero leaves the points and the parameter untouched.
            if (xOffPar.Value != 0)
            {
                ApplyOffset((data["LimitX"] as IListParameterArray)[limitNum - 1], xOffPar.Value);
                xOffPar.Value = 0.0;
            }

            IDoubleParameter yOffPar = (data["LimitYOffset"] as IDoubleParameterArray)[limitNum - 1];
            if (yOffPar.Value != 0)
            {
                // With no "LimitType" entry in the dictionary, the Y offset goes to the upper
                // list.
                if (data["LimitType"] != null)
                {
                    var limitType = (data["LimitType"] as IEnumParameterArray)[limitNum - 1];
                    if ((LimitUpperLower)limitType.Value == LimitUpperLower.Upper)
                        ApplyOffset((data["LimitUpper"] as IListParameterArray)[limitNum - 1], yOffPar.Value);
                    else
                        ApplyOffset((data["LimitLower"] as IListParameterArray)[limitNum - 1], yOffPar.Value);
                }
                else
                    ApplyOffset((data["LimitUpper"] as IListParameterArray)[limitNum - 1], yOffPar.Value);
                // The Y offset is cleared only after it has been added, so applying it a second
                // time has no effect.
                yOffPar.Value = 0.0;
            }
        }

        /// <summary>
        /// Adds the offset to every point and stores a new list; an empty list stays empty.
        /// </summary>
        public static void ApplyOffset(IListParameter lp, double offset)
        {
            var doubles = (double[])lp.Value.ToArray();
            for (int i = 0; i < doubles.Length; i++)
                doubles[i] += offset;
            lp.Value = new ListValue(doubles);
        }

        /// <summary>
        /// Returns the X unit names that ImportLimitString accepts after lowercasing, with "Hz" for
        /// any other value.
        /// </summary>
        private string GetXAxisUnitString(LimitXUnit xUnit)
        {
            switch (xUnit)
            {
                case LimitXUnit.Hertz: { return "Hz"; }
                case LimitXUnit.Second: { return "Second"; }
                case LimitXUnit.Symbol: { return "Symbol"; }
                default:
                    break;
            }
            return "Hz";
        }

        /// <summary>
        /// Y unit names match the import switch; dBm and any unlisted unit both fall through to
        /// "dBm".
        /// </summary>
        private string GetYAxisUnitString(LimitYUnit yUnit)
        {
            switch (yUnit)
            {
                case LimitYUnit.None: { return "None"; }
                case LimitYUnit.dB: { return "dB"; }
                case LimitYUnit.V: { return "V"; }
                case LimitYUnit.Hertz: { return "Hz"; }
                case LimitYUnit.Percent: { return "Percent"; }
                case LimitYUnit.Degree: { return "Degree"; }
                case LimitYUnit.Second: { return "Second"; }
                default:
                    break;
            }
            return "dBm";
        }

        /// <summary>
        /// Returns the X control names that import matches case-insensitively, with Fixed as the
        /// fallback.
        /// </summary>
        private string GetXRefString(LimitXReference reference)
        {
            switch (reference)
            {
                case LimitXReference.RelativeToCF: { return "RelToCF"; }
                case LimitXReference.RelativeToTrigger: { return "RelToTrigger"; }
                case LimitXReference.RelativeToSync: { return "RelToSync"; }
                default:
                    break;
            }
            return "Fixed";
        }

        /// <summary>
        /// Writes one limit, given as a 0-based index, as comma-separated lines to sw: type, units,
        /// X control, margin, offsets, a DATA marker, then one X, Y pair per X point. The returned
        /// string is taken from a builder that nothing writes to.
        /// </summary>
        public string ExportLimitString(StreamWriter sw, int limit)
        {
            StringBuilder str = new StringBuilder();
            // The type decides both which Y list is exported and the fill value used for missing Y
            // points.
            bool isUpper = (LimitUpperLower)_limitType[limit].Value == LimitUpperLower.Upper;
            sw.WriteLine("Type, " + _limitType[limit].Value);
            sw.WriteLine("X Axis Unit, " + GetXAxisUnitString((LimitXUnit)_xUnits[limit].Value));
            sw.WriteLine("Y Axis Unit, " + GetYAxisUnitString((LimitYUnit)_yUnits[limit].Value));
            sw.WriteLine("X Control, " + GetXRefString((LimitXReference)_xReference[limit].Value));
            // With margin off, 0 is written whatever the stored margin value is, and import then
            // turns margin off for 0.
            if (_marginState[limit].Value)
                sw.WriteLine("Margin, " + _marginVal[limit].Value.ToString(CultureInfo.InvariantCulture));
            else
                sw.WriteLine("Margin, 0");
            sw.WriteLine("X Offset, " + _xOffset[limit].Value.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("Y Offset, " + _yOffset[limit].Value.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("DATA");
            // When the active Y list has fewer points than X, each missing Y is written as 1000
            // for upper or -1000 for lower, the same values ConvertBuildFromXY uses for infinity.
            double defaultY = isUpper ? 1000 : -1000;
            var x = (double[])_x[limit].Value.ToArray();
            var y = (double[])(isUpper ? _upper[limit] : _lower[limit]).Value.ToArray();
            for (int i = 0; i < x.Length; i++)
            {
                // The values are formatted with the invariant culture, as import parses them. X is
                // written in stored units without any MHz scaling.
                sw.WriteLine(x[i].ToString(CultureInfo.InvariantCulture) + ", " +
                             (i < y.Length ? y[i] : defaultY).ToString(CultureInfo.InvariantCulture));
            }
            return str.ToString();
        }

        public void ImportLimitString(int limit, string text)
        {
            Regex sepRegex = new Regex(@"\s*,\s*");
            Regex repRegex = new Regex(@"\s+");
            string[] lines = text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            // The limit is reset first, so every setting the text omits ends at its default value.
            DeleteLimit(limit + 1);
            // This checks the unit after the reset above, so it sees the default; a later unit
            // line changes xUnit through UnitString.Convert.
            bool isInHertz = (LimitXUnit)_xUnits[limit].Value == LimitXUnit.Hertz;
            double xUnit = isInHertz ? 1e6 : 1;
            bool isUpLow = false;
            var lastUpper = new XYList((LimitUpperLower)_limitType[limit].Value == LimitUpperLower.Upper
                    ? Double.PositiveInfinity : Double.NegativeInfinity);
            // Spaces, tabs and double quotes are trimmed from both ends of the description and
            // comment lines.
            DescriptionCommand(limit + 1, lines[1].Trim(new char[] { ' ', '\"', '\t' }));
            CommentCommand(limit + 1, lines[2].Trim(new char[] { ' ', '\"', '\t' }));

            for (int i = 5; i < lines.Length; i++)
            {
                string[] pair = sepRegex.Split(lines[i].Trim());
                // A blank line only counts as a gap after at least one point has been read; blank
                // lines before the first point are ignored.
                if (pair[0] == "")
                {
                    if (lastUpper.Length > 0 && !isUpLow)
                        isUpLow = true;
                    continue;
                }
                if (pair.Length == 2)
                {
                    double num;
                    if (double.TryParse(pair[0], NumberStyles.Any, CultureInfo.InvariantCulture, out num))
                    {
                        // After a gap, two points at the default value (+∞ for upper, −∞ for
                        // lower) are inserted at the previous X and the new X. With Hz and scale
                        // 1e6, "10, -50", blank, "20, -40" gives (10e6,-50), (10e6,+∞), (20e6,+∞),
                        // (20e6,-40).
                        if (isUpLow)
                        {
                            lastUpper.Add(new XYPair(lastUpper.LastX, lastUpper.DefaultValue));
                            lastUpper.Add(new XYPair(xUnit * double.Parse(pair[0], CultureInfo.InvariantCulture), lastUpper.DefaultValue));
                            isUpLow = false;
                        }
                        double freq, ampl;
                        // A row whose X parses but whose Y does not adds no point of its own, yet
                        // the gap points above are still added.
                        if (double.TryParse(pair[0], NumberStyles.Any, CultureInfo.InvariantCulture, out freq) &&
                            double.TryParse(pair[1], NumberStyles.Any, CultureInfo.InvariantCulture, out ampl))
                        {
                            lastUpper.Add(new XYPair(xUnit * freq, ampl));
                        }
                        continue;
                    }
                    // Keys are lowercased and runs of whitespace collapse to one space before
                    // matching; a key not handled below throws an exception that names it.
                    string parm = repRegex.Replace(pair[0].ToLower(), " ");
                    string value = pair[1].ToLower();
                    if (parm == "type")
                    {
                        // The type is matched by prefix; it also sets the default value used for
                        // later gap points.
                        if (value.Substring(0, 2) == "up")
                        {
                            _limitType[limit].Value = LimitUpperLower.Upper;
                            lastUpper.DefaultValue = Double.PositiveInfinity;
                        }
                        else if (value.Substring(0, 3) == "low")
                        {
                            _limitType[limit].Value = LimitUpperLower.Lower;
                            lastUpper.DefaultValue = Double.NegativeInfinity;
                        }
                    }
                    else if (parm == "x axis unit" || parm == "x-axis unit")
                    {
                        // Any unrecognised X unit is treated as Hertz.
                        switch (value)
                        {
                            case "second":
                                _xUnits[limit].Value = LimitXUnit.Second;
                                xUnit = UnitString.Convert(value);
                                break;
                            case "symbol":
                                _xUnits[limit].Value = LimitXUnit.Symbol;
                                xUnit = UnitString.Convert(value);
                                break;
                            case "hz":
                            default:
                                _xUnits[limit].Value = LimitXUnit.Hertz;
                                // Unlike the other cases, the Hertz case passes the original text
                                // rather than the lowercased value to UnitString.Convert.
                                xUnit = UnitString.Convert(pair[1]);
                                break;
                        }
                    }
                    else if (parm == "y axis unit" || parm == "y-axis unit")
                    {
                        switch (value)
                        {
                            case "dbm": { _yUnits[limit].Value = LimitYUnit.dBm; break; }
                            case "db": { _yUnits[limit].Value = LimitYUnit.dB; break; }
                            case "v": { _yUnits[limit].Value = LimitYUnit.V; break; }
                            case "hz": { _yUnits[limit].Value = LimitYUnit.Hertz; break; }
                            case "percent": { _yUnits[limit].Value = LimitYUnit.Percent; break; }
                            case "degree": { _yUnits[limit].Value = LimitYUnit.Degree; break; }
                            case "second": { _yUnits[limit].Value = LimitYUnit.Second; break; }
                            case "none":
                            default: { _yUnits[limit].Value = LimitYUnit.None; break; }
                        }
                    }
                    else if (parm == "x control")
                    {
                        switch (value)
                        {
                            case "reltocf": { _xReference[limit].Value = LimitXReference.RelativeToCF; break; }
                            case "reltotrigger": { _xReference[limit].Value = LimitXReference.RelativeToTrigger; break; }
                            case "reltosync": { _xReference[limit].Value = LimitXReference.RelativeToSync; break; }
                            case "fixed":
                            default: { _xReference[limit].Value = LimitXReference.Fixed; break; }
                        }
                    }
                    else if (parm == "margin")
                    {
                        // A margin of zero or less turns the margin off but still stores the
                        // number.
                        if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out num))
                        {
                            _marginState[limit].Value = num > Double.Epsilon;
                            _marginVal[limit].Value = num;
                        }
                    }
                    else if (parm == "x offset")
                    {
                        // The X offset is scaled by the current X unit factor, so a unit line
                        // placed after it is not applied to it; the Y offset is stored unscaled.
                        if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out num))
                            _xOffset[limit].Value = num * xUnit;
                    }
                    else if (parm == "y offset")
                    {
                        if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out num))
                            _yOffset[limit].Value = num;
                    }
                    else if (parm == "data")
                    {
                        // do nothing
                    }
                    else
                        throw new Exception("Import limit : Don't understand \"" + parm + "\"");
                }
            }
            // The 0-based index becomes a 1-based number here, and infinities become ±1000 before
            // the points are stored.
            ConvertBuildFromXY(limit + 1, lastUpper);
        }

        private delegate void ExportImportDelegate(WhichLimit trace, string fileName);

        /// <summary>
        /// Adds the export and import commands only when disk access is licensed; otherwise neither
        /// command exists.
        /// </summary>
        internal void ConnectSpidermanExportImport(ScpiTree tree)
        {
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                var spidermanExportImportCreator = new SpidermanExportImportCreator(tree, string.Empty);
                spidermanExportImportCreator.CreateExportImportCommand(
                    new ExportImportDelegate(ExportLimitFile),
                    new ExportImportDelegate(ImportLimitFile)
                    );
            }
        }

        /// <summary>
        /// The WhichLimit value is passed to the serializer as an integer.
        /// </summary>
        private void ExportLimitFile(WhichLimit whichLimit, string filename)
        {
            _limitSerializer.LimitExport(filename, (int)whichLimit);
        }

        /// <summary>
        /// Import is refused when the licence flag read at construction is false: an
        /// unauthorized-access error is posted if a message service exists, and the serializer is
        /// not called.
        /// </summary>
        private void ImportLimitFile(WhichLimit whichLimit, string filename)
        {
            if (!_licensed)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgSvc != null)
                    msgSvc.PostErrorMsg(ScpiStatusNumber.UNAUTHORIZED_ACCESS, CommonResources.DiskOpBLANK);
                return;
            }
            _limitSerializer.LimitImport(filename, (int)whichLimit);
        }

        /// <summary>
        /// Callback signature types for the SCPI actions; each takes a 1-based limit or trace
        /// number.
        /// </summary>
        private delegate ListValue list_Delegate_int(int limitNum);

        private delegate bool bool_Delegate_int(int limitNum);

        private delegate int int_Delegate_int(int limitNum);

        /// <summary>
        /// Each parameter array holds one entry per limit, indexed 0 to NumLimits - 1.
        /// </summary>
        private IEnumParameterArray _xUnits;
        private IEnumParameterArray _yUnits;
        private IEnumParameterArray _xReference;
        private IDoubleParameterArray _xOffset;
        private IDoubleParameterArray _yOffset;
        private IIntParameterArray _limitTrace;
        private IEnumParameterArray _limitType;

        private IBooleanParameterArray _marginState;
        private IDoubleParameterArray _marginVal;
        private IListParameterArray _x;
        private IListParameterArray _upper;
        private IListParameterArray _lower;
        private IBooleanParameterArray _limitDisplay;
        private IListParameter _description;
        private IListParameter _comment;
        /// <summary>
        /// Copied from "AmpcorLLAllowed" in the constructor.
        /// </summary>
        private bool _licensed;

        private ImmediateAction _deleteAll;
        private ImmediateAction _deleteLimit;
        private ImmediateAction _offsetUpdate;

        /// <summary>
        /// Assigned both here and in the constructor; both set the number of limits walked by
        /// DeleteAllLimits, QueryTraceFail and the window suffix to 6.
        /// </summary>
        private readonly int NumLimits = 6;

        /// <summary>
        /// Reacts to a unit change on one limit's X unit parameter: it updates the handler, the
        /// offset suffix and the X display name, and keeps the X reference valid for the new unit.
        /// </summary>
        public void XUnits_ValueChanged(object sender, EventArgs e)
        {
            // The limit index comes from which array element raised the event, so sender must be
            // an element of _xUnits.
            int limit = _xUnits.FindIndex(sender);
            _limitsHandler[limit].XUnit = (LimitXUnit)_xUnits[limit].Value;
            string xOffsetSuffix = "Hz";
            string limitXDispName = "Frequency";
            switch ((LimitXUnit)_xUnits[limit].Value)
            {
                case LimitXUnit.Second:
                    xOffsetSuffix = "s";
                    limitXDispName = "Time";
                    // Time-based units do not allow a center-frequency reference, so RelativeToCF
                    // falls back to Fixed.
                    if ((LimitXReference)_xReference[limit].Value == LimitXReference.RelativeToCF)
                        _xReference[limit].Value = LimitXReference.Fixed;
                    break;
                case LimitXUnit.Symbol:
                    xOffsetSuffix = "symbol";
                    limitXDispName = "Time";
                    if ((LimitXReference)_xReference[limit].Value == LimitXReference.RelativeToCF)
                        _xReference[limit].Value = LimitXReference.Fixed;
                    break;
                // Hertz does not allow trigger or sync references, so those fall back to Fixed;
                // any other reference is kept.
                default: // LimitXUnit.Hertz
                    if ((LimitXReference)_xReference[limit].Value == LimitXReference.RelativeToSync ||
                        (LimitXReference)_xReference[limit].Value == LimitXReference.RelativeToTrigger)
                        _xReference[limit].Value = LimitXReference.Fixed;
                    break;
            }
            _xOffset[limit].FormattedValueSuffix = xOffsetSuffix;
            _x[limit].DisplayName = limitXDispName;
            // Display is switched off after every unit change, so the limit has to be turned on
            // again to be shown.
            _limitDisplay[limit].Value = false;
        }

        /// <summary>
        /// Updates one limit's Y unit in the handler and gives the offset and margin fields the
        /// matching display suffix.
        /// </summary>
        public void YUnits_ValueChanged(object sender, EventArgs e)
        {
            int limit = _yUnits.FindIndex(sender);
            _limitsHandler[limit].YUnit = (LimitYUnit)_yUnits[limit].Value;
            // dBm keeps this initial suffix, and None gives an empty suffix.
            string suffix = "dBm";
            switch ((LimitYUnit)_yUnits[limit].Value)
            {
                case LimitYUnit.dB: { suffix = "dB"; break; }
                case LimitYUnit.V: { suffix = "V"; break; }
                case LimitYUnit.Hertz: { suffix = "Hz"; break; }
                case LimitYUnit.Percent: { suffix = "%"; break; }
                case LimitYUnit.Degree: { suffix = "deg"; break; }
                case LimitYUnit.Second: { suffix = "s"; break; }
                case LimitYUnit.None: { suffix = ""; break; }
            }
            _yOffset[limit].FormattedValueSuffix = suffix;
            _marginVal[limit].FormattedValueSuffix = suffix;
            // As with X units, any Y unit change hides the limit.
            _limitDisplay[limit].Value = false;
        }
    }
}
