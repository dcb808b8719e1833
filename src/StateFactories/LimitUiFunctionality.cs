/*
 * Connects six limit-line slots, whose parameters are fetched by key from a shared data
 * dictionary, to SCPI handlers, immediate actions and CSV import and export. The constructor pulls
 * every per-limit parameter array out of the dictionary and passes this object to the serializer
 * before loading saved data. It then registers itself back in the dictionary, and
 * ConnectImmediateActions and ConnectSpiderman must be called afterwards to wire the callbacks.
 * SCPI handlers take 1-based limit numbers and index the arrays at number minus one, while the
 * text import and export helpers take 0-based indexes. Amplitudes are kept in dBm unless a limit
 * is relative to reference level, and gaps in a line are stored as ±1000 points that queries and
 * export skip.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using BriroDor.AppCommon;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MeasCore.Common.StateFactories.Limit;
using BriroDor.MeasCore.Common.StateFactories.Limit.CommandCreators;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.Utils;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.Measurements.LogPlot;
using WhichLimit = BriroDor.Measurements.LogPlot.WhichLimit;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// Holds no limit data itself: each field is a reference to a parameter object held in m_state,
    /// so values set here are the same objects any other reader of those dictionary keys sees.
    /// </summary>
    public class LimitUiFunctionality : ILimitParamFactory
    {
        #region member variables

        /// <summary>
        /// The dictionary every parameter below is read from; DataList and DataDictionary both
        /// return it unchanged.
        /// </summary>
        IDataDictionary m_state;
        BriroDor.GPSA.GpsaEngine m_engine;
        /// <summary>
        /// Read with the indexer and a direct cast rather than SafeGet, so the "LimitSerializer"
        /// entry must exist and be a LimitSerializer; it handles file-level export and import by
        /// limit index.
        /// </summary>
        LimitSerializer m_limitSerializer;
        /// <summary>
        /// One setting shared by all limits, choosing whether X values are frequency or time;
        /// XUnits_ValueChanged clears every limit when it changes.
        /// </summary>
        IEnumParameter m_xUnits;
        ITimeFreqParameterArray m_xOffset;
        /// <summary>
        /// Per-limit X (control) points; the amplitude at the same index sits in m_upper or
        /// m_lower, whichever m_limitType selects.
        /// </summary>
        IListParameterArray m_x;
        /// <summary>
        /// Amplitude lists, stored in dBm unless the limit's m_relativeToRL flag is set; the build
        /// and copy paths write only the list selected by the limit's type and leave the other as
        /// it was.
        /// </summary>
        IListParameterArray m_upper;
        IListParameterArray m_lower;
        IBooleanParameterArray m_marginState;
        IRelativeAmplitudeParameterArray m_marginVal;
        IBooleanParameterArray m_limitDisplay;
        IEnumParameterArray m_limitType;
        IRelativeAmplitudeParameterArray m_yOffset;
        /// <summary>
        /// Holds the connect flag of the first legacy data triple, which can never create a gap, so
        /// LegacyDataQuery can report it back in the first triple.
        /// </summary>
        IDoubleParameterArray m_firstConnected;
        /// <summary>
        /// Trace number each limit is tied to; QueryTraceFail compares it directly with the queried
        /// trace number.
        /// </summary>
        IIntParameterArray m_limitTrace;
        IEnumParameterArray m_controlInterpolate;
        IEnumParameterArray m_amplitudeInterpolate;
        /// <summary>
        /// CMode sets this together with m_relativeToRL, but QueryCMode reports from this flag
        /// alone.
        /// </summary>
        IBooleanParameterArray m_relativeToCF;
        /// <summary>
        /// When true, amplitudes pass through the SCPI setters and queries without dBm conversion,
        /// and export labels the amplitude unit as dB.
        /// </summary>
        IBooleanParameterArray m_relativeToRL;
        /// <summary>
        /// A single list holding one string per limit rather than a parameter array, so each edit
        /// rebuilds the whole list; entries are held to at most 60 characters by the SCPI setters.
        /// </summary>
        IListParameter m_description;
        IListParameter m_comment;

        IBooleanParameterArray m_limitThresholdState;
        IAmplitudeParameterArray m_limitThreshold;

        /// <summary>
        /// Read once in the constructor; when false, SCPI file import posts an error and loads
        /// nothing, while export does not check it.
        /// </summary>
        bool m_licensed;

        /// <summary>
        /// Slot count used by DeleteAllLimits, QueryTraceFail and XUnits_ValueChanged, and passed
        /// to SpidermanTraceCreator.
        /// </summary>
        const int NumLimits = 6;

        /// <summary>
        /// These actions only call into this class after ConnectImmediateActions assigns their
        /// callbacks.
        /// </summary>
        ImmediateAction m_deleteAll;
        ImmediateAction m_deleteLimit;
        ImmediateAction m_offsetUpdate;
        #endregion

        #region Accessor Properties
        public IIntParameterArray LimitTrace
        {
            get { return m_limitTrace; }
        }
        public IListParameter Description
        {
            get { return m_description; }
        }
        public IListParameter Comment
        {
            get { return m_comment; }
        }
        public IBooleanParameterArray LimitDisplay
        {
            get { return m_limitDisplay; }
        }

        public IRelativeAmplitudeParameterArray MarginVal
        {
            get { return m_marginVal; }
        }
        public IBooleanParameterArray MarginState
        {
            get { return m_marginState; }
        }
        public IEnumParameterArray LimitType
        {
            get { return m_limitType; }
        }
        public IEnumParameterArray ControlInterpolate
        {
            get { return m_controlInterpolate; }
        }
        public IEnumParameterArray AmplitudeInterpolate
        {
            get { return m_amplitudeInterpolate; }
        }
        public IBooleanParameterArray RelativeToCF
        {
            get { return m_relativeToCF; }
        }
        public IBooleanParameterArray RelativeToRL
        {
            get { return m_relativeToRL; }
        }
        public IRelativeAmplitudeParameterArray YOffset
        {
            get { return m_yOffset; }
        }
        public ITimeFreqParameterArray XOffset
        {
            get { return m_xOffset; }
        }
        public IBooleanParameterArray LimitThresholdState
        {
            get { return m_limitThresholdState; }
        }
        public IAmplitudeParameterArray LimitThreshold
        {
            get { return m_limitThreshold; }
        }
        /// <summary>
        /// ControlLimit returns the X point array, the list that pairs index by index with
        /// UpperLimit or LowLimit.
        /// </summary>
        public IListParameterArray ControlLimit
        {
            get { return m_x; }
        }
        public IListParameterArray LowLimit
        {
            get { return m_lower; }
        }
        public IListParameterArray UpperLimit
        {
            get { return m_upper; }
        }
        public ImmediateAction DeleteLimitImmAction
        {
            get { return m_deleteLimit; }
        }

        /// <summary>
        /// Returns the same dictionary passed to the constructor, giving other code access to all
        /// limit parameters by key.
        /// </summary>
        public IDataDictionary DataList
        {
            get { return m_state; }
        }

        public IEnumParameter XUnits
        {
            get { return m_xUnits; }
        }

        #endregion

        /// <summary>
        /// Each parameter is fetched by key; the serializer and the license flag use the indexer
        /// with casts, so those two entries must already be in the dictionary with the expected
        /// types.
        /// </summary>
        public LimitUiFunctionality(IDataDictionary data, GpsaLimitParamFactory lpf, BriroDor.GPSA.GpsaEngine engine)
        {
            m_state = data;

            m_engine = engine;
            m_xUnits = m_state.SafeGet<IEnumParameter>("LimitXUnits");
            m_xOffset = m_state.SafeGet<ITimeFreqParameterArray>("LimitXOffset");
            m_x = m_state.SafeGet<IListParameterArray>("LimitX");
            m_lower = m_state.SafeGet<IListParameterArray>("LimitLower");
            m_upper = m_state.SafeGet<IListParameterArray>("LimitUpper");
            m_marginState = m_state.SafeGet<IBooleanParameterArray>("LimitMarginState");
            m_marginVal = m_state.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
            m_limitDisplay = m_state.SafeGet<IBooleanParameterArray>("LimitDisplay");
            m_limitType = m_state.SafeGet<IEnumParameterArray>("LimitType");
            m_yOffset = m_state.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
            m_firstConnected = m_state.SafeGet<IDoubleParameterArray>("LimitConnected");
            m_limitTrace = m_state.SafeGet<IIntParameterArray>("LimitTrace");
            m_controlInterpolate = m_state.SafeGet<IEnumParameterArray>("LimitControlInterpolate");
            m_amplitudeInterpolate = m_state.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate");
            m_relativeToCF = m_state.SafeGet<IBooleanParameterArray>("LimitRelToCF");
            m_relativeToRL = m_state.SafeGet<IBooleanParameterArray>("LimitRelToRL");
            m_description = m_state.SafeGet<IListParameter>("LimitDescription");
            m_comment = m_state.SafeGet<IListParameter>("LimitComment");
            m_limitSerializer = (LimitSerializer)m_state["LimitSerializer"];
            m_deleteAll = m_state.SafeGet<ImmediateAction>("LimitDeleteAll");
            m_deleteLimit = m_state.SafeGet<ImmediateAction>("LimitDelete");
            m_offsetUpdate = m_state.SafeGet<ImmediateAction>("LimitApplyOffset");
            m_limitThresholdState = m_state.SafeGet<IBooleanParameterArray>("LimitThresholdState");
            m_limitThreshold = m_state.SafeGet<IAmplitudeParameterArray>("LimitThreshold");

            // The serializer receives this object before LoadData runs, so it already holds the
            // handlers when saved limits are loaded.
            m_limitSerializer.SetEventsShim(this);
            m_limitSerializer.LoadData();
            // The double cast unboxes the stored value, so the entry must be a boxed bool; any
            // other type throws InvalidCastException.
            m_licensed = (bool)(object)m_state["AmpcorLLAllowed"];
            // Registered last, after every field is set and saved data is loaded, so whatever
            // finds it under "LimitFunctionality" gets a fully built instance.
            m_state.Add("LimitFunctionality", this);
        }

        private IDataDictionary DataDictionary
        {
            get { return m_state; }
        }

        /// <summary>
        /// Must be called after construction for the delete, delete-all and apply-offset actions to
        /// reach these methods; DeleteLimit and UpdateOffset both expect a 1-based limit number.
        /// </summary>
        public void ConnectImmediateActions()
        {
            m_deleteAll.CallbackDelegate = new Delegate_(DeleteAllLimits);
            m_deleteLimit.CallbackDelegate = new HppCclUtil.Delegate_int(DeleteLimit);

            m_offsetUpdate.CallbackDelegate = new HppCclUtil.Delegate_int(UpdateOffset);
        }

        #region control functions

        delegate void Delegate_();
        /// <summary>
        /// Resets one 1-based limit to defaults across fifteen per-limit parameters, then blanks
        /// its title and comment; threshold state and threshold value are not in the list and keep
        /// their values.
        /// </summary>
        public void DeleteLimit(int limitNum1)
        {

            // Converts to the 0-based index the parameter arrays use; limit 1 maps to element 0,
            // limit 6 to element 5.
            int limitNum = limitNum1 - 1;
            IDataObject[] dolist =
			{
				m_x[limitNum],
				m_upper[limitNum],
				m_lower[limitNum],
				m_marginVal[limitNum],
				m_marginState[limitNum],
				m_limitType[limitNum],
				m_limitDisplay[limitNum],
				m_xOffset[limitNum],
				m_yOffset[limitNum],
				m_firstConnected[limitNum],
				m_limitTrace[limitNum],
				m_amplitudeInterpolate[limitNum],
				m_controlInterpolate[limitNum],
				m_relativeToCF[limitNum],
				m_relativeToRL[limitNum]
			};

            // The foreach casts every IDataObject to DataObject, so each element must be a
            // DataObject or the cast throws.
            foreach (DataObject dobj in dolist)
            {
                // Writes only when the value differs from the default, so parameters already at
                // default are not set again.
                if (dobj.Value != dobj.DefaultValue)
                {
                    dobj.Value = dobj.DefaultValue;
                }
            }

            // Reset title/comment
            DescriptionCommand(limitNum1, "");
            // Goes through the SCPI setters, which rebuild the shared title and comment lists with
            // this limit's entry emptied.
            CommentCommand(limitNum1, "");
        }
        #endregion

        #region Spiderman

        /// <summary>
        /// Registers a SCPI extender named after this class and the dictionary's save/recall name,
        /// then adds legacy, standard, trace and export/import commands to the same tree; the
        /// dictionary must implement ISaveRecallable or the cast throws.
        /// </summary>
        public void ConnectSpiderman(ScpiTree tree, ScpiExtender scpiExtender)
        {
            var scpiFactory = new SAScpiFactory();
            scpiFactory.ScpiTree = tree;

            ScpiUtil.AddScpiExtender(scpiFactory, scpiExtender, this.GetType().Name, ((ISaveRecallable) m_state).Name + " Limit SCPI");

            ConnectSpidermanLegacy(tree);
            ConnectSpidermanStandard(tree);
            ConnectSpidermanTrace(tree);
            ConnectSpidermanExportImport(tree);
        }

        internal void ConnectSpidermanLegacy(ScpiTree tree)
        {
            // Legacy commands cover build-from-trace, title, comment, fail state, triple-based
            // data and merge, control mode and copy.
            LegacyCommandCreator legacyCreator = new LegacyCommandCreator(tree, string.Empty);

            legacyCreator.CreateBuildFromTraceCommand(new Delegate_BuildFromTraceEnum(BuildFromTraceEnum));
            legacyCreator.CreateTitleCommand(new HppCclUtil.Delegate_int_string(DescriptionCommand), new HppCclUtil.str_Delegate_int(DescriptionQuery));
            legacyCreator.CreateCommentCommand(new HppCclUtil.Delegate_int_string(CommentCommand), new HppCclUtil.str_Delegate_int(CommentQuery));
            legacyCreator.CreateLimitFailCommand(new bool_Delegate_int(QueryLimitFail));

            // The legacy list parameter accepts comma-separated ASCII only, with block input off,
            // and answers in ASCII; its numbers use a relative accuracy setting of 10 where the
            // standard upper/lower commands use 4.
            var dataElement = new ListDataElement(new ListValue(new double[] {}));
            var decimalElement = new DoubleDataElement(0d, AccuracyFactory.Relative(10));
            var decimalParam = new DecimalNumericParameter(decimalElement);
            var listParam = new ListParameter(dataElement);
            listParam.EnableAsciiListInput = true;
            listParam.EnableBlockInput = false;
            listParam.DoLittleEndian = false;
            listParam.OutputFormat = ListResponseFormat.Ascii;
            listParam.BlockElementType = typeof (Byte);
            listParam.InputParameter = decimalParam;
            listParam.OutputParameter = decimalParam;
            // The data and merge commands share one element and list parameter, so both parse
            // incoming lists the same way.
            legacyCreator.CreateLegacyDataCommand(new Delegate_int_list(LegacyDataCommand), new list_Delegate_int(LegacyDataQuery), dataElement, listParam);
            legacyCreator.CreateLegacyMergeCommand(new Delegate_int_list(LegacyMergeCommand), dataElement, listParam);
            legacyCreator.CreateLegacyControlModeCommand(new Delegate_CModeEnum(CModeEnum), new cmode_Delegate_int(QueryCMode));
            legacyCreator.CreateLimitLineCopyCommand(new Delegate_int_int(CopyLimit));
        }


        public void ConnectSpidermanStandard(ScpiTree tree)
        {
            // Adds the upper and lower nodes first, then their data commands, point-count queries
            // and a fail query bound to the same handler as the legacy one.
            SpidermanStandardCreator standardCreator = new SpidermanStandardCreator(tree, string.Empty, false);
            standardCreator.AddUpperNode();
            standardCreator.AddLowerNode();

            var dataElement = new ListDataElement(new ListValue(new double[] {}));
            var decimalElement = new DoubleDataElement(0d, AccuracyFactory.Relative(4));
            var decimalParam = new DecimalNumericParameter(decimalElement);
            var listParam = new ListParameter(dataElement);
            listParam.EnableAsciiListInput = true;
            listParam.EnableBlockInput = false;
            listParam.DoLittleEndian = false;
            listParam.OutputFormat = ListResponseFormat.Ascii;
            listParam.BlockElementType = typeof (Byte);
            listParam.InputParameter = decimalParam;
            listParam.OutputParameter = decimalParam;
            standardCreator.CreateUpperDataCommand(new Delegate_int_list(UpperCommand), new list_Delegate_int(UpperQuery), dataElement, listParam);
            standardCreator.CreateLowerDataCommand(new Delegate_int_list(LowerCommand), new list_Delegate_int(LowerQuery), dataElement, listParam);

            // One int element and parameter serve all three point-count queries.
            var intElement = new IntDataElement(0);

            var intParam = new DecimalNumericParameter<int>(intElement);
            standardCreator.CreateControlPointsCommand(new int_Delegate_int(QueryXPoints), intElement, intParam);
            standardCreator.CreateUpperPointsCommand(new int_Delegate_int(QueryUpperPoints), intElement, intParam);
            standardCreator.CreateLowerPointsCommand(new int_Delegate_int(QueryLowerPoints), intElement, intParam);

            standardCreator.CreateLimitFailCommand(new bool_Delegate_int(QueryLimitFail));
        }

        public void ConnectSpidermanTrace(ScpiTree tree)
        {
            // The trace creator receives NumLimits; each trace fail query runs QueryTraceFail.
            SpidermanTraceCreator traceCreator = new SpidermanTraceCreator(tree, string.Empty, NumLimits);
            traceCreator.CreateTraceFailCommand(new bool_Delegate_int(QueryTraceFail));
        }

        public void ConnectSpidermanExportImport(ScpiTree tree)
        {
            // The license check runs only when the tree is connected; if disk access is not
            // allowed then, the export and import commands are never added.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                SpidermanExportImportCreator expimpCreator = new SpidermanExportImportCreator(tree, string.Empty);
                expimpCreator.CreateExportImportCommand(new ExportImportDelegate(ExportLimitFile), new ExportImportDelegate(ImportLimitFile));
            }
        }

        #endregion

        #region Legacy commands
        #region Title/Comment Commands
        /// <summary>
        /// Replaces one 1-based limit's title. A string longer than 60 characters posts TooMuchData
        /// and is still stored cut to its first 60; for example a 75-character title keeps
        /// characters 0 to 59. The limit number must fall inside the list, and a null string throws
        /// on Length.
        /// </summary>
        public void DescriptionCommand(int limitNum, string data)
        {
            string[] tmplist = (string[])m_description.Value.ToArray();
            if (data.Length > 60)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.TooMuchData, "");
                tmplist[limitNum - 1] = data.Substring(0, 60);
            }
            else
                tmplist[limitNum - 1] = data;

            m_description.Value = new ListValue(tmplist);
        }

        /// <summary>
        /// Returns the stored title for a 1-based limit; the cast requires the list elements to be
        /// strings.
        /// </summary>
        public string DescriptionQuery(int limitNum)
        {
            return (string)m_description.Value[limitNum - 1];
        }


        /// <summary>
        /// Same 60-character rule as DescriptionCommand, applied to the comment list.
        /// </summary>
        public void CommentCommand(int limitNum, string data)
        {
            string[] tmplist = (string[])m_comment.Value.ToArray();
            if (data.Length > 60)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.TooMuchData, "");
                tmplist[limitNum - 1] = data.Substring(0, 60);
            }
            else
                tmplist[limitNum - 1] = data;

            m_comment.Value = new ListValue(tmplist);
        }

        /// <summary>
        /// Returns the stored comment for a 1-based limit.
        /// </summary>
        public string CommentQuery(int limitNum)
        {
            return (string)m_comment.Value[limitNum - 1];
        }
        #endregion

        #region Upper/Lower Command

        /// <summary>
        /// Stores amplitudes entered in the current Y axis unit as dBm, using the Impedance
        /// parameter, unless the limit is relative to reference level, when values go in as given.
        /// It writes the upper list whatever the limit type and leaves the X list alone, so the two
        /// point counts can differ.
        /// </summary>
        public void UpperCommand(int limitNum, ListValue lv)
        {
            // Conversion works on this array in place, and the converted array is what gets
            // stored.
            double[] amp = (double[])lv.ToArray();

            if (!m_relativeToRL[limitNum - 1].Value)
            {
                YAxisConversion.ConvertToDbm(amp, m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), m_state.SafeGet<IImpedanceParameter>("Impedance"));
            }

            m_upper[limitNum - 1].Value = new ListValue(amp);
        }

        /// <summary>
        /// Converts stored dBm back to the current Y axis unit unless the limit is relative to
        /// reference level; an empty list is answered as the single value NaN.
        /// </summary>
        public ListValue UpperQuery(int limitNum)
        {
            double[] amp = (double[])m_upper[limitNum - 1].Value.ToArray();
            if (amp.Length == 0) return new ListValue(new double[] { Double.NaN });

            if (!m_relativeToRL[limitNum - 1].Value)
            {
                YAxisConversion.ConvertFromDbm(amp, m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), m_state.SafeGet<IImpedanceParameter>("Impedance"));
            }

            return new ListValue(amp);
        }

        /// <summary>
        /// Mirror of UpperCommand for the lower amplitude list.
        /// </summary>
        public void LowerCommand(int limitNum, ListValue lv)
        {
            double[] amp = (double[])lv.ToArray();
            if (!m_relativeToRL[limitNum - 1].Value)
            {
                YAxisConversion.ConvertToDbm(amp, m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), m_state.SafeGet<IImpedanceParameter>("Impedance"));
            }

            m_lower[limitNum - 1].Value = new ListValue(amp);
        }

        /// <summary>
        /// Mirror of UpperQuery for the lower amplitude list, with the same single-NaN answer when
        /// empty.
        /// </summary>
        public ListValue LowerQuery(int limitNum)
        {
            double[] amp = (double[])m_lower[limitNum - 1].Value.ToArray();
            if (amp.Length == 0) return new ListValue(new double[] { Double.NaN });

            if (!m_relativeToRL[limitNum - 1].Value)
            {
                YAxisConversion.ConvertFromDbm(amp, m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), m_state.SafeGet<IImpedanceParameter>("Impedance"));
            }

            return new ListValue(amp);
        }

        public void UpdateLimitByThreshold(int limitNum)
        {
        }

        #endregion

        #region Legacy Data Command

        delegate void Delegate_int_list(int limitNum, ListValue list);
        /// <summary>
        /// Reads flat (x, y, connect) triples into an XY list. A later triple with connect 0 first
        /// adds two default-valued points, at the previous X and at its own X, which end up stored
        /// as the ±1000 gap. For an upper limit [1,-10,1, 2,-20,1, 3,-30,0] gives
        /// (1,-10),(2,-20),(2,+inf),(3,+inf),(3,-30). Leftover values short of a full triple are
        /// ignored.
        /// </summary>
        public void LegacyDataCommand(int limitNum1, ListValue lv)
        {
            // The XY default is +infinity for an upper limit and -infinity for a lower one, so gap
            // points land outside the limit's pass region.
            bool upper = (LimitUpperLower) m_limitType[limitNum1 - 1].Value == LimitUpperLower.upper;
            XYList xyl = new XYList(upper ? Double.PositiveInfinity : Double.NegativeInfinity);
            double[] data = (double[])lv.ToArray();
            for (int i = 0; i < data.Length - 2; i += 3)
            {
                if (i != 0 && data[i + 2] == 0.0)
                {
                    xyl.Add(new XYPair(xyl.LastX, xyl.DefaultValue));
                    xyl.Add(new XYPair(data[i], xyl.DefaultValue));
                }
                xyl.Add(new XYPair(data[i], data[i + 1]));
            }
            // Converts from the current Y axis unit to dBm, replaces the infinities with ±1000,
            // stores the lists and switches the limit on.
            ConvertBuildFromXY(limitNum1, xyl);
            // The first triple's flag is only kept here, because the gap logic skips index 0.
            if(data.Length > 2)
                m_firstConnected[limitNum1 - 1].Value = data[2];
        }


        /// <summary>
        /// Rebuilds triples from the stored X list and the amplitude list selected by type. Points
        /// whose stored value equals the sentinel (1000 upper, -1000 lower) are dropped, and the
        /// next kept point gets connect 0. Stored upper y [-10, 1000, 1000, -30] at x [1, 2, 2, 3]
        /// gives [1,-10,1, 3,-30,0] before the first flag is replaced from m_firstConnected.
        /// </summary>
        public ListValue LegacyDataQuery(int limitNum1)
        {
            bool upper = (LimitUpperLower) m_limitType[limitNum1 - 1].Value == LimitUpperLower.upper;
            double def = upper ? 1000 : -1000;

            ArrayList xars = new ArrayList();
            ArrayList yars = new ArrayList();
            ArrayList ars = new ArrayList();
            double[] x = (double[])m_x[limitNum1 - 1].Value.ToArray();
            // The sentinel test uses this unconverted copy, since unit conversion of y would move
            // a 1000 value off the sentinel.
            double[] raw = (double[])(upper ? m_upper[limitNum1 - 1] : m_lower[limitNum1 - 1]).Value.ToArray();
            double[] y = (double[])raw.Clone();
            if (m_relativeToRL[limitNum1 - 1].Value == false)
            {
                YAxisConversion.ConvertFromDbm(y, m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), m_state.SafeGet<IImpedanceParameter>("Impedance"));
            }

            // Either list empty answers one NaN; LegacyMergeCommand treats a one-value answer as
            // no existing data.
            if (x.Length == 0 || y.Length == 0) return new ListValue(new double[] { Double.NaN });

            bool connected = true;
            // Stops at the shorter of the two lists if their lengths differ.
            for (int i = 0; i < x.Length && i < y.Length; i++)
            {
                if (raw[i] == def)
                {
                    connected = false;
                    continue;
                }
                xars.Add(x[i]);
                yars.Add(y[i]);
                ars.Add(connected ? 1.0 : 0.0);
                connected = true;
            }

            // Packs the kept points back into flat x, y, connect order, three values per point.
            double[] lims = new double[xars.Count * 3];
            for (int i = 0; i < xars.Count; i++)
            {
                lims[3 * i] = (double)xars[i];
                lims[3 * i + 1] = (double)yars[i];
                lims[3 * i + 2] = (double)ars[i];
            }

            // The first triple's flag always comes out as 1 from the loop, so the stored first
            // flag is put back.
            if(lims.Length > 2)
                lims[2] = m_firstConnected[limitNum1 - 1].Value;

            return new ListValue(lims);
        }

        // merges the given points into the existing point list, ordered by x
        public void LegacyMergeCommand(int limitNum1, ListValue lv)
        {
            // Uses only whole triples from the input; 10 values merge as 9.
            double[] mergelist = (double[])lv.ToArray();
            int mergeparse = (mergelist.Length / 3) * 3;
            // Existing points are read back through LegacyDataQuery, in display units and triple
            // form, so both lists share format and units before merging.
            double[] oldlist = (double[])LegacyDataQuery(limitNum1).ToArray();

            if (oldlist.Length == 1) // for error condition ( NaN is returned )
                oldlist = new double[] { };

            double[] tmplist = new double[mergeparse + oldlist.Length];

            int merge_count = 0;
            int old_count = 0;
            int tmp_count = 0;
            // Two-way merge of triples by X; an old triple is taken only when its X is strictly
            // smaller, so equal X puts the new point first. Old x 1 and 5 with new x 3 give 1, 3,
            // 5. The result is ordered only if both inputs already are.
            while (tmp_count < tmplist.Length)
            {
                if (merge_count >= mergeparse || (old_count < oldlist.Length) && (oldlist[old_count] < mergelist[merge_count]))
                {
                    tmplist[tmp_count++] = oldlist[old_count++];
                    tmplist[tmp_count++] = oldlist[old_count++];
                    tmplist[tmp_count++] = oldlist[old_count++];
                }
                else
                {
                    tmplist[tmp_count++] = mergelist[merge_count++];
                    tmplist[tmp_count++] = mergelist[merge_count++];
                    tmplist[tmp_count++] = mergelist[merge_count++];
                }
            }

            // The merged triples replace the limit through the normal legacy write path, which
            // rebuilds the gaps and the first connect flag from them.
            LegacyDataCommand(limitNum1, new ListValue(tmplist));
        }


        /// <summary>
        /// Stores X and Y exactly as given, with no unit conversion or infinity replacement, unlike
        /// ConvertBuildFromXY.
        /// </summary>
        public void BuildFromXY(int limitNum1, XYList xy)
        {
            double[] x;
            double[] y;
            xy.toArray(out x, out y);
            BuildFromXY(limitNum1, x, y);
        }
        private void ConvertBuildFromXY(int limitNum1, XYList xy)
        {
            // Converts from the Y axis unit currently selected in the dictionary.
            ConvertBuildFromXY(limitNum1, xy, (m_state["Y Axis Unit"] as IAmplitudeUnitParameter).Value);
        }
        /// <summary>
        /// Converts Y from yUnit to dBm in place, then puts ±1000 wherever the original was
        /// ±infinity; the clone keeps the pre-conversion values for that test. A gap point of
        /// +infinity is therefore stored as 1000.
        /// </summary>
        private void ConvertBuildFromXY(int limitNum1, XYList xy, AntennaAmplitudeUnit yUnit)
        {
            double[] x;
            double[] y;
            xy.toArray(out x, out y);
            double[] orig = (double[])y.Clone();
            YAxisConversion.ConvertToDbm(y, yUnit, m_state["Impedance"] as IImpedanceParameter);
            for (int i = 0; i < y.Length; i++)
            {
                if (orig[i] == double.PositiveInfinity) y[i] = 1000.0d;
                if (orig[i] == double.NegativeInfinity) y[i] = -1000.0d;
            }
            BuildFromXY(limitNum1, x, y);
        }
        /// <summary>
        /// Writes the X list and the amplitude list chosen by the limit's type, leaves the other
        /// amplitude list as it was, then turns the engine's limit handler for that slot on.
        /// </summary>
        private void BuildFromXY(int limitNum1, double[] x, double[] y)
        {
            bool upper = (LimitUpperLower) m_limitType[limitNum1 - 1].Value == LimitUpperLower.upper;
            m_x[limitNum1 - 1].Value = new ListValue(x);
            if (upper)
                m_upper[limitNum1 - 1].Value = new ListValue(y);
            else
                m_lower[limitNum1 - 1].Value = new ListValue(y);
            m_engine.LimitHandler[limitNum1 - 1].On = true;
        }

        delegate void Delegate_BuildFromTraceEnum(int limitNum, TraceWOAll trace);
        /// <summary>
        /// The enum value is used directly as the index into the engine's user traces.
        /// </summary>
        public void BuildFromTraceEnum(int limitNum1, TraceWOAll fromTrace)
        {
            BuildFromTrace(limitNum1, (int)fromTrace);
        }

        /// <summary>
        /// Creates the XY list with the ±1000 sentinel as its default and fills it from the trace's
        /// current result through XYList.Build; the values are stored without unit conversion.
        /// </summary>
        public void BuildFromTrace(int limitNum1, int fromTrace)
        {
            UserTrace trace = m_engine.UserTraces[fromTrace];
            bool upper = (LimitUpperLower) m_limitType[limitNum1 - 1].Value == LimitUpperLower.upper;
            XYList xy = new XYList(upper ? 1000 : -1000);
            xy.Build(trace.Result, upper);
            BuildFromXY(limitNum1, xy);
        }
        #endregion

        #region Multi-Limit Commands
        delegate void Delegate_int_int(int limitNum, int trace);
        /// <summary>
        /// Copies one 1-based limit onto another; identical numbers return at once. Twelve
        /// per-limit settings are copied by value, then the X list and the amplitude list for the
        /// source's type, while the target's other amplitude list keeps its old contents. The title
        /// is copied; the comment and thresholds are not.
        /// </summary>
        public void CopyLimit(int limitNumTo, int limitNumFrom)
        {
            if (limitNumFrom == limitNumTo)
                return;

            int ito = limitNumTo - 1;
            int ifrom = limitNumFrom - 1;

            IParameterArray[] dolist =
			{
				m_marginVal,
				m_marginState,
				m_limitType,
				m_limitDisplay,
				m_xOffset,
				m_yOffset,
				m_firstConnected,
				m_limitTrace,
				m_amplitudeInterpolate,
				m_controlInterpolate,
				m_relativeToCF,
				m_relativeToRL
			};

            foreach (IParameterArray dolist1 in dolist)
            {
                ((IDataObject) dolist1[ito]).Value = ((IDataObject) dolist1[ifrom]).Value;
            }

            // Each copied list is stored as a new ListValue built from the source's contents.
            m_x[ito].Value = new ListValue(m_x[ifrom].Value.ToArray());

            // Checks the source's type, which the loop above has just copied onto the target.
            if ((LimitUpperLower)m_limitType[ifrom].Value == LimitUpperLower.upper)
            {
                m_upper[ito].Value = new ListValue(m_upper[ifrom].Value.ToArray());
            }
            else
            {
                m_lower[ito].Value = new ListValue(m_lower[ifrom].Value.ToArray());
            }


            // Copy title
            DescriptionCommand(limitNumTo, DescriptionQuery(limitNumFrom));
        }

        #endregion
        #endregion

        #region Simplified Commands
        /// <summary>
        /// Counts from 1 to NumLimits because DeleteLimit takes 1-based numbers.
        /// </summary>
        public void DeleteAllLimits()
        {
            for (int i = 1; i <= NumLimits; i++)
            {
                DeleteLimit(i);
            }
        }

        delegate int int_Delegate_int(int limitNum);
        /// <summary>
        /// Point counts are list lengths; the standard upper and lower lists hold one value per
        /// point.
        /// </summary>
        public int QueryXPoints(int limitNum)
        {
            return m_x[limitNum - 1].Value.Length;
        }
        public int QueryUpperPoints(int limitNum)
        {
            return m_upper[limitNum - 1].Value.Length;
        }
        public int QueryLowerPoints(int limitNum)
        {
            return m_lower[limitNum - 1].Value.Length;
        }
        delegate bool bool_Delegate();
        delegate bool bool_Delegate_int(int limitNum);
        /// <summary>
        /// A failing limit or one within its margin counts as true, so a limit that is off or
        /// passing reports false.
        /// </summary>
        public bool QueryLimitFail(int limitNum)
        {
            return m_engine.LimitHandler[limitNum - 1].PassFail == LimitPassEnum.Fail || m_engine.LimitHandler[limitNum - 1].PassFail == LimitPassEnum.Margin;
        }
        /// <summary>
        /// True if any limit assigned to this trace number fails or is within its margin.
        /// The trace number is compared directly with the LimitTrace value, without index
        /// adjustment.
        /// </summary>
        public bool QueryTraceFail(int traceNum)
        {
            bool fail = false;

            // Checks every slot without stopping at the first match; the result is true if at
            // least one matching slot is in Fail or Margin.
            for (int i = 0; i < NumLimits; i++)
            {
                if (m_limitTrace[i].Value == traceNum && (m_engine.LimitHandler[i].PassFail == LimitPassEnum.Fail || m_engine.LimitHandler[i].PassFail == LimitPassEnum.Margin))
                {
                    fail = true;
                }
            }
            return fail;
        }

        delegate ListValue list_Delegate_int(int limitNum);
        #endregion

        #region Apply Offset
        /// <summary>
        /// Instance entry point for the apply-offset action, working on this object's dictionary.
        /// </summary>
        public void UpdateOffset(int limitNum)
        {
            UpdateOffset(DataDictionary, limitNum);
        }

        /// <summary>
        /// Folds pending offsets into the stored points and zeroes them. A nonzero X offset is
        /// added to every X value, and a nonzero Y offset to the amplitude list chosen by type, or
        /// to the upper list when the dictionary has no LimitType entry. X [1e6, 2e6] with offset
        /// 5e5 becomes [1.5e6, 2.5e6] with the offset reset to 0.
        /// </summary>
        static public void UpdateOffset(IDataDictionary data, int limitNum)
        {
            ITimeFreqParameter xoff = ((data["LimitXOffset"]) as ITimeFreqParameterArray)[limitNum - 1];
            if (xoff.Value != 0)
            {
                ApplyOffset(((data["LimitX"]) as IListParameterArray)[limitNum - 1], xoff.Value);
                // Zeroing after the apply keeps a second call from adding the same offset again.
                xoff.Value = 0;
            }

            IRelativeAmplitudeParameter yoff = ((data["LimitYOffset"]) as IRelativeAmplitudeParameterArray)[limitNum - 1];
            if (yoff.Value != 0)
            {
                if (data["LimitType"] != null)
                {
                    IEnumParameter limType = ((data["LimitType"]) as IEnumParameterArray)[limitNum - 1];
                    if ((LimitUpperLower)(limType.Value) == LimitUpperLower.upper)
                        ApplyOffset(((data["LimitUpper"]) as IListParameterArray)[limitNum - 1], yoff.Value);
                    else
                        ApplyOffset(((data["LimitLower"]) as IListParameterArray)[limitNum - 1], yoff.Value);
                }
                else
                {
                    ApplyOffset(((data["LimitUpper"]) as IListParameterArray)[limitNum - 1], yoff.Value);
                }

                yoff.Value = 0;
            }
        }

        /// <summary>
        /// Adds the offset to every element and stores a new list; an empty list stays empty.
        /// </summary>
        static public void ApplyOffset(IListParameter lp, double offset)
        {
            double[] dblLst = (double[])lp.Value.ToArray();
            for (int i = 0; i < dblLst.Length; i++)
                dblLst[i] += offset;
            lp.Value = new ListValue(dblLst);
        }
        #endregion

        #region CMode Simple

        delegate void Delegate_CModeEnum(int limitNum, LimitControlMode cMode);
        delegate LimitControlMode cmode_Delegate_int(int limitNum);

        /// <summary>
        /// Casts the enum to its integer value for CMode.
        /// </summary>
        public void CModeEnum(int limitNum, LimitControlMode cMode)
        {
            CMode(limitNum, (int)cMode);
        }

        /// <summary>
        /// A value of 1 turns both relative flags on; any other value turns both off.
        /// </summary>
        public void CMode(int limitNum, int cMode)
        {
            m_relativeToCF[limitNum - 1].Value = cMode == 1;
            m_relativeToRL[limitNum - 1].Value = cMode == 1;
        }

        /// <summary>
        /// Reports Relative or Fixed from the center-frequency flag only.
        /// </summary>
        public LimitControlMode QueryCMode(int limitNum)
        {
            return m_relativeToCF[limitNum - 1].Value ? LimitControlMode.Relative : LimitControlMode.Fixed;
        }

        #endregion

        #region Import/Export
        // Exports the specified limit to a CSV file in a format that is readable from Excel
        public string ExportLimitString(StreamWriter sw, int limit)
        {
            var sb = new StringBuilder();

            // The limit index here is 0-based. Frequency X values go out in MHz by multiplying
            // stored Hz by 1e-06, so 1.5e9 Hz is written as 1500; time values stay in seconds.
            var msg = (EnumFreqTime)m_xUnits.Value == EnumFreqTime.Frequency ? "MHz" : "S";
            var unit = (EnumFreqTime)m_xUnits.Value == EnumFreqTime.Frequency ? 1e-06 : 1;

            // Writes the enum's text form; ImportLimitString reads it back by its first two or
            // three letters.
            sw.WriteLine("Type, " + m_limitType[limit].Value);
            bool upper = (LimitUpperLower)m_limitType[limit].Value == LimitUpperLower.upper;
            sw.WriteLine("X Axis Unit, " + msg);

            // Relative-to-reference limits are labelled dB, which the importer maps to dBm.
            if (m_relativeToRL[limit].Value)
            {
                sw.WriteLine("Amplitude Unit, dB");
            }
            else
            {
                // Every dBuV-family unit is written as plain dBuV, so on import it comes back as
                // dBuV rather than the per-meter or per-hertz variant.
                switch ((m_state["Y Axis Unit"] as IAmplitudeUnitParameter).Value)
                {
                    case AntennaAmplitudeUnit.dBuV:
                    case AntennaAmplitudeUnit.dBuVperM:
                    case AntennaAmplitudeUnit.dBuVperM2:
                    case AntennaAmplitudeUnit.dBuVperM2perHz:
                    case AntennaAmplitudeUnit.dBuVperM3perHz:
                    case AntennaAmplitudeUnit.dBuVperMperHz:
                        sw.WriteLine("Amplitude Unit, dBuV");
                        break;

                    case AntennaAmplitudeUnit.dBuA:
                        sw.WriteLine("Amplitude Unit, dBuA");
                        break;

                    default:
                        // This writes the name of the current unit value.
                        sw.WriteLine("Amplitude Unit, " + (m_state["Y Axis Unit"] as IAmplitudeUnitParameter).Value);
                        break;
                }
            }

            sw.WriteLine("Frequency Interpolation, " + m_controlInterpolate[limit].Value);
            sw.WriteLine("Amplitude Interpolation, " + m_amplitudeInterpolate[limit].Value);

            sw.WriteLine("X Control, " + (m_relativeToCF[limit].Value ? "Relative" : "Fixed"));
            sw.WriteLine("Y Control, " + (m_relativeToRL[limit].Value ? "Relative" : "Fixed"));

            // A disabled margin is written as 0, and the importer sets margin state only for a
            // nonzero value, so the on/off state survives a round trip.
            if (m_marginState[limit].Value)
            {
                sw.WriteLine("Margin, " + m_marginVal[limit].Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                sw.WriteLine("Margin, 0");
            }

            // The X offset is scaled like the X points; the Y offset is written unconverted.
            sw.WriteLine("X Offset, " + (unit * m_xOffset[limit].Value).ToString(System.Globalization.CultureInfo.InvariantCulture));
            sw.WriteLine("Y Offset, " + m_yOffset[limit].Value.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Marks the start of points; the importer accepts a "DATA" header and carries on.
            sw.WriteLine("DATA");

            // Output data
            double def = (upper) ? 1000 : -1000;

            double[] x = (double[])m_x[limit].Value.ToArray();
            // The sentinel test uses the unconverted values, while the converted copy is what is
            // written out.
            double[] raw = (double[])(upper ? m_upper[limit] : m_lower[limit]).Value.ToArray();
            double[] y = (double[])raw.Clone();
            if (m_relativeToRL[limit].Value == false)
            {
                YAxisConversion.ConvertFromDbm(y, m_state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), m_state.SafeGet<IImpedanceParameter>("Impedance"));
            }

            // needSep turns each run of gap points into one blank line, which the importer reads
            // as a gap. Upper y [-10, 1000, 1000, -30] writes the first point, one empty line,
            // then the last point.
            bool needSep = false;
            for (int i = 0; i < x.Length && i < y.Length; i++)
            {
                if (raw[i] == def)
                {
                    if (!needSep)
                    {
                        needSep = true;
                        sw.WriteLine("");
                    }
                    continue;
                }
                sw.WriteLine((x[i] * unit).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + y[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
                needSep = false;
            }

            return sb.ToString();
        }


        // Imports the specified limit from a CSV file
        public void ImportLimitString(int limit, string text)
        {
            // The limit index is 0-based here, and calls that take 1-based numbers get limit + 1;
            // a first text line of exactly [DESCRIPTION] sends the text to the older format
            // parser.
            Regex comsep = new Regex(@"\s*,\s*");
            Regex oneSep = new Regex(@"\s+");

            // Headers are matched loosely, so "frequency interpolation" or "freq interp" both
            // select control interpolation after spaces are collapsed.
            Regex fregInt = new Regex(@"freq\w* int\w*");
            Regex ampInt = new Regex(@"amp\w* int\w*");

            // Split lines with CSV data


            string[] alllines = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            if (alllines[0].Equals("[DESCRIPTION]"))
            {
                ImportOldLimitString(limit, text);
                return;
            }

            // Clearing the slot also resets the type, so the XY default below follows the default
            // type until a Type line changes it.
            DeleteLimit(limit + 1);
            bool ghz = (EnumFreqTime)m_xUnits.Value == EnumFreqTime.Frequency;
            // The default multiplier of 1e6 undoes the MHz scaling export applies to frequency X
            // values; an X Axis Unit line replaces it.
            double constMul_x = ghz ? 1e6 : 1;
            bool gap = false;

            XYList xy = new XYList(((LimitUpperLower)m_limitType[limit].Value == LimitUpperLower.upper) ? Double.PositiveInfinity : Double.NegativeInfinity);

            // The second and third text lines, indexes 1 and 2, become the title and comment, with
            // spaces, quotes and tabs trimmed from both ends.
            DescriptionCommand(limit + 1, alllines[1].Trim(new char[] { ' ', '"', '\t' }));
            CommentCommand(limit + 1, alllines[2].Trim(new char[] { ' ', '"', '\t' }));

            // Amplitudes are taken as dBm when no Amplitude Unit line appears.
            AntennaAmplitudeUnit aau = AntennaAmplitudeUnit.dBm; // Default

            // Find start of limit values
            for (int i = 5; i < alllines.Length; i++)
            {
                // Scanning starts at index 5, skipping the first five text lines, and each line is
                // split on commas along with the whitespace around them.
                string[] tokens = comsep.Split(alllines[i].Trim());

                // A blank line marks a gap only once a point exists, and several blank lines in a
                // row set the same single flag.
                if (tokens[0] == "")
                {
                    if (xy.Length > 0 && !gap)
                    {
                        gap = true;
                    }
                    continue;
                }

                // Only lines with exactly two fields are used; anything else is skipped silently.
                if (tokens.Length == 2)
                {
                    double d;
                    // A numeric first field makes the line a data row; otherwise it is read as a
                    // header and its value.
                    if (double.TryParse(tokens[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d))
                    {
                        // A pending gap adds two default-valued points, at the last X and at the
                        // new X, before the new point, matching the legacy data path.
                        if (gap)
                        {
                            xy.Add(new XYPair(xy.LastX, xy.DefaultValue));
                            xy.Add(new XYPair(constMul_x * double.Parse(tokens[0], System.Globalization.CultureInfo.InvariantCulture), xy.DefaultValue));
                            gap = false;
                        }
                        double x;
                        double y;
                        // A row whose second field is not numeric is dropped, though any gap it
                        // triggered has already been added.
                        if (double.TryParse(tokens[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out x)
                            && double.TryParse(tokens[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out y))
                            xy.Add(new XYPair(constMul_x * x, y));
                        continue;
                    }
                    // Header names are lowercased with runs of whitespace collapsed to one space
                    // before matching.
                    string header = oneSep.Replace(tokens[0].ToLower(), " ");
                    string param = tokens[1].ToLower();

                    if (header == "type")
                    {
                        // The type is chosen by prefix: "up" gives upper with a +infinity default,
                        // "low" gives lower with -infinity; any other value leaves both unchanged.
                        if (param.Substring(0, 2) == "up")
                        {
                            m_limitType[limit].Value = LimitUpperLower.upper;
                            xy.DefaultValue = Double.PositiveInfinity;
                        }
                        else if (param.Substring(0, 3) == "low")
                        {
                            m_limitType[limit].Value = LimitUpperLower.lower;
                            xy.DefaultValue = Double.NegativeInfinity;
                        }
                    }
                    else if (header == "x axis unit" || header == "x-axis unit")
                    {
                        // An X unit ending in "s" means time; the multiplier comes from
                        // UnitString.Convert of the lowercased text for time and of the original
                        // text for frequency.
                        if (param.Substring(param.Length - 1, 1) == "s")
                        {
                            m_xUnits.Value = EnumFreqTime.Time;
                            constMul_x = BriroDor.Instrument.Shared.Utils.UnitString.Convert(param);
                        }
                        else
                        {
                            m_xUnits.Value = EnumFreqTime.Frequency;
                            constMul_x = BriroDor.Instrument.Shared.Utils.UnitString.Convert(tokens[1]);
                        }
                    }
                    else if (header == "amplitude unit")
                    {
                        // "db", which export writes for relative limits, maps to dBm; any unit not
                        // listed falls back to dBuV.
                        switch (param)
                        {
                            case "a": aau = AntennaAmplitudeUnit.dBA; break;
                            case "dbm": aau = AntennaAmplitudeUnit.dBm; break;
                            case "dbma": aau = AntennaAmplitudeUnit.dBmA; break;
                            case "dbmv": aau = AntennaAmplitudeUnit.dBmV; break;
                            case "dbua": aau = AntennaAmplitudeUnit.dBuA; break;
                            case "dbpw": aau = AntennaAmplitudeUnit.dBpW; break;
                            case "dbuv": aau = AntennaAmplitudeUnit.dBuV; break;
                            case "v": aau = AntennaAmplitudeUnit.V; break;
                            case "w": aau = AntennaAmplitudeUnit.W; break;
                            case "db": aau = AntennaAmplitudeUnit.dBm; break;
                            default: aau = AntennaAmplitudeUnit.dBuV; break;
                        }
                    }
                    else if (fregInt.IsMatch(header))
                    {
                        // Frequency interpolation is Lin unless the value starts with "log", while
                        // amplitude interpolation is Log unless it starts with "lin".
                        m_controlInterpolate[limit].Value = param.Substring(0, 3) == "log" ? EnumLogLin.Log : EnumLogLin.Lin;
                    }
                    else if (ampInt.IsMatch(header))
                    {
                        m_amplitudeInterpolate[limit].Value = param.Substring(0, 3) == "lin" ? EnumLogLin.Lin : EnumLogLin.Log;
                    }
                    else if (header.Length >= 6 && header.Substring(0, 6) == "x cont")
                    {
                        // A control setting counts as relative only when its value starts with
                        // "rel".
                        m_relativeToCF[limit].Value = param.Substring(0, 3) == "rel";
                    }
                    else if (header.Length >= 6 && header.Substring(0, 6) == "y cont")
                    {
                        m_relativeToRL[limit].Value = param.Substring(0, 3) == "rel";
                    }
                    else if (header == "margin")
                    {
                        double d4;
                        if (double.TryParse(param, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d4))
                        {
                            // A nonzero margin turns margin state on; a margin of 0 stores 0 and
                            // turns it off.
                            m_marginState[limit].Value = d4 != 0 ? true : false;
                            m_marginVal[limit].Value = d4;
                        }
                    }
                    else if (header == "x offset")
                    {
                        double d4;
                        if (double.TryParse(param, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d4))
                        {
                            // Scaled by the multiplier in force when this line is read, so it
                            // follows the X Axis Unit line only if that line comes first, as
                            // export writes it.
                            m_xOffset[limit].Value = d4 * constMul_x;
                        }
                    }
                    else if (header == "y offset")
                    {
                        double d4;
                        if (double.TryParse(param, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d4))
                        {
                            m_yOffset[limit].Value = d4;
                        }
                    }
                    else if (header != "data")
                    {
                        // An unrecognised header throws, leaving the slot already cleared and
                        // holding whatever settings were read up to that point.
                        throw new Exception("Import limit : Don't understand \"" + header + "\"");
                    }
                }
            }

            // Converts from the file's amplitude unit, not the current display unit, to dBm; the
            // infinite gap points become ±1000.
            ConvertBuildFromXY(limit + 1, xy, aau);
        }


        // Imports an old-style ASCII limit line file
        public void ImportOldLimitString(int limit, string text)
        {
            // Old format: "key = value" header lines up to a line of exactly [DATA], then rows of
            // four whitespace-separated numbers.
            Regex equEqu = new Regex(@"\s*=\s*");
            Regex oneSep = new Regex(@"\s+");
            Regex sep = new Regex(@"\s+");

            string[] alllines = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            DeleteLimit(limit + 1);
            bool ghz = (EnumFreqTime)m_xUnits.Value == EnumFreqTime.Frequency;
            double constMul_x = ghz ? 1e6 : 1;
            // Only ever added to the Y values, so with 0.0 the amplitudes pass through unchanged.
            double constMul_y = 0.0;

            XYList xy = new XYList(((LimitUpperLower)m_limitType[limit].Value == LimitUpperLower.upper) ? Double.PositiveInfinity : Double.NegativeInfinity);

            // The second text line becomes the title at first; a non-empty "limit line name"
            // header replaces it.
            DescriptionCommand(limit + 1, alllines[1].Trim(new char[] { ' ', '"', '\t' }));

            // With the pre-increment below, header scanning starts at index 2, just after the
            // title line.
            int i = 1;
            AntennaAmplitudeUnit aau = AntennaAmplitudeUnit.dBm; // Default
            // Find start of limit values
            while (++i < alllines.Length)
            {
                // Stops at [DATA]; the data loop's own pre-increment then starts on the line after
                // it.
                if (alllines[i] == "[DATA]") break;

                string[] tokens = equEqu.Split(alllines[i].Trim());
                // Lines that do not split into exactly two parts around "=" are skipped.
                if (tokens.Length == 2)
                {
                    string header = oneSep.Replace(tokens[0].ToLower(), " ");
                    string param = tokens[1].ToLower();
                    if (header == "header")
                    {
                        // ignore
                    }
                    else if (header == "frequency unit")
                    {
                        m_xUnits.Value = EnumFreqTime.Frequency;
                        constMul_x = UnitString.Convert(tokens[1]);
                    }
                    else if (header == "time unit")
                    {
                        m_xUnits.Value = EnumFreqTime.Time;
                        constMul_x = UnitString.Convert(tokens[1]);
                    }
                    else if (header.Contains("limit line name"))
                    {
                        if (tokens[1] != "")
                        {
                            DescriptionCommand(limit + 1, tokens[1].Trim(new char[] { ' ', '"', '\t' }));
                        }
                    }
                    else if (header == "delimiter")
                    {
                        // ignore
                    }
                    else if (header == "amplitude unit")
                    {
                        switch (param)
                        {
                            case "a":
                                aau = AntennaAmplitudeUnit.dBA;
                                break;
                            case "dbm":
                                aau = AntennaAmplitudeUnit.dBm;
                                break;
                            case "dbma":
                                aau = AntennaAmplitudeUnit.dBmA;
                                break;
                            case "dbmv":
                                aau = AntennaAmplitudeUnit.dBmV;
                                break;
                            case "dbua":
                                aau = AntennaAmplitudeUnit.dBuA;
                                break;
                            case "dbpw":
                                aau = AntennaAmplitudeUnit.dBpW;
                                break;
                            case "dbuv":
                                aau = AntennaAmplitudeUnit.dBuV;
                                break;
                            case "v":
                                aau = AntennaAmplitudeUnit.V;
                                break;
                            case "w":
                                aau = AntennaAmplitudeUnit.W;
                                break;
                            default:
                                aau = AntennaAmplitudeUnit.dBuV;
                                break;
                        }
                    }
                    else if (header == "margin")
                    {
                        double d4;
                        if (double.TryParse(param, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d4))
                        {
                            m_marginState[limit].Value = d4 != 0 ? true : false;
                            m_marginVal[limit].Value = d4;
                        }
                    }
                    else if (header == "frequency interpolation")
                    {
                        m_controlInterpolate[limit].Value =
                            param.Substring(0, 3) == "log" ? EnumLogLin.Log : EnumLogLin.Lin;
                    }
                    else if (header == "amplitude interpolation")
                    {
                        m_amplitudeInterpolate[limit].Value =
                            param.Substring(0, 3) == "lin" ? EnumLogLin.Lin : EnumLogLin.Log;
                    }

                    else if (header == "domain")
                    {
                        // Sets the X domain only; the multiplier stays whatever the unit lines
                        // gave.
                        m_xUnits.Value = param.Substring(0, 4) == "freq" ? EnumFreqTime.Frequency : EnumFreqTime.Time;
                    }
                    else if (header == "type")
                    {
                        if (param.Substring(0, 2) == "up")
                        {
                            m_limitType[limit].Value = LimitUpperLower.upper;
                            xy.DefaultValue = Double.PositiveInfinity;
                        }
                        else if (param.Substring(0, 3) == "low")
                        {
                            m_limitType[limit].Value = LimitUpperLower.lower;
                            xy.DefaultValue = Double.NegativeInfinity;
                        }
                    }
                    else if (header == "mode")
                    {
                        // Only the exact value "fixed" clears both relative flags; any other mode
                        // value sets both.
                        if (param == "fixed")
                        {
                            m_relativeToCF[limit].Value = false;
                            m_relativeToRL[limit].Value = false;
                        }
                        else
                        {
                            m_relativeToCF[limit].Value = true;
                            m_relativeToRL[limit].Value = true;
                        }
                    }
                    else
                    {
                        // Unlike the CSV parser, no "data" header is accepted here; any unknown
                        // header throws.
                        throw new Exception("Import limit : Don't understand \"" + header + "\"");
                    }
                }
            }


            // One four-value buffer is reused for every data row.
            double[] data = new double[4];
            while (++i < alllines.Length)
            {
                // Each row is a segment x1 y1 x2 y2; rows without four fields, or with any
                // non-numeric field, are skipped.
                string[] tokens = sep.Split(alllines[i].Trim());
                if (tokens.Length == 4)
                {
                    bool bad = false;
                    for (int d = 0; d < 4; d++)
                    {
                        if (!double.TryParse(tokens[d], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture,
                            out data[d]))
                        {
                            bad = true;
                        }
                    }
                    if (!bad)
                    {
                        data[0] *= constMul_x;
                        data[2] *= constMul_x;
                        data[1] += constMul_y;
                        data[3] += constMul_y;
                        // When a segment starts right of the last point, a gap goes in first.
                        // Segments (1,-10,2,-10) then (3,-20,4,-20) give
                        // (1,-10),(2,-10),(2,+inf),(3,+inf),(3,-20),(4,-20).
                        if (xy.Length > 0 && xy[xy.Length - 1].X < data[0])
                        {
                            xy.Add(new XYPair(xy[xy.Length - 1].X, xy.DefaultValue));
                            xy.Add(new XYPair(data[0], xy.DefaultValue));
                        }
                        // The start point is skipped when its Y equals the previous point's Y;
                        // segments (1,-10,2,-10) and (2,-10,3,-10) join as
                        // (1,-10),(2,-10),(3,-10).
                        if (xy.Length == 0 || xy[xy.Length - 1].Y != data[1])
                        {
                            xy.Add(new XYPair(data[0], data[1]));
                        }
                        // A segment whose two X values are equal adds only its start point.
                        if (data[0] != data[2])
                        {
                            xy.Add(new XYPair(data[2], data[3]));
                        }
                    }
                }
            }

            // Converts from the file's amplitude unit to dBm, with gap infinities stored as ±1000.
            ConvertBuildFromXY(limit + 1, xy, aau);
        }
        #region Export/Import (Traces/Limits)
        delegate void ExportImportDelegate(WhichLimit trace, string fileName);
        /// <summary>
        /// Passes the limit selection's integer value to the serializer, with no license check.
        /// </summary>
        private void ExportLimitFile(WhichLimit whichLimit, string filename)
        {
            m_limitSerializer.LimitExport(filename, (int)whichLimit);
        }

        private void ImportLimitFile(WhichLimit whichLimit, string filename)
        {
            // Without the license flag the import is refused; the error is posted only when a
            // message service is available, and nothing is loaded either way.
            if (!m_licensed)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgService != null)
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.MessageNoSpecAmp);

                return;
            }
            else
                m_limitSerializer.LimitImport(filename, (int)whichLimit);
        }
        #endregion
        #endregion



        /// <summary>
        /// All limits are cleared first, so no stored X values or offsets are read in the new unit.
        /// Then each slot's X offset and X list element take Hz or seconds as their internal unit,
        /// and the X list is renamed Frequency or Time.
        /// </summary>
        public void XUnits_ValueChanged(object sender, EventArgs e)
        {
            DeleteAllLimits();
            var isFreq = (EnumFreqTime) m_xUnits.Value == EnumFreqTime.Frequency;
            var unitValue = isFreq ? TimeFrequencyUnit.Hz : TimeFrequencyUnit.Sec;

            for (int i = 0; i < NumLimits; i++)
            {
                m_xOffset[i].InternalUnit = unitValue;
                ((ITimeFreqParameter)m_x[i].ElementType).InternalUnit = unitValue;
                m_x[i].DisplayName = isFreq ? "Frequency" : "Time";
            }
        }

        /// <summary>
        /// Fits the instrument's X range to the selected limit, where SelectedLimit is 1-based. The
        /// first and last X values are taken as the span. For frequency the span is padded by one
        /// eighth on each side, and for time only the sweep time is changed.
        /// </summary>
        public void ScaleXAxis()
        {
            int limit = (m_state.SafeGet<IIntParameter>("SelectedLimit")).Value - 1;
			
            double[] selectedData = (double[])((m_state["LimitX"] as IListParameterArray)[limit]).Value.ToArray();
            // A limit with no points leaves the range alone.
            if (selectedData.Length == 0) return;

            double start = selectedData[0];
            double stop = selectedData[selectedData.Length - 1];
            EnumFreqTime xUnits = (EnumFreqTime)(m_state["LimitXUnits"] as IEnumParameter).Value;

            if (xUnits == EnumFreqTime.Frequency)
            {
                IFrequencyParameter freqStart = m_state["Start Frequency UI"] as IFrequencyParameter;
                IFrequencyParameter freqStop = m_state["Stop Frequency UI"] as IFrequencyParameter;
                double vStart = freqStart.Value;
                double vStop = freqStop.Value;

                // For a single-point limit the current range is widened only as far as needed to
                // include it; with range 1 to 2 GHz and a point at 3 GHz, only stop moves, to 3
                // GHz.
                if (start == stop)
                {
                    if (freqStart.Value > start) vStart = start;
                    if (freqStop.Value < stop) vStop = stop;
                }
                else
                {
                    // For start 100 MHz and stop 900 MHz the offset is 100 MHz, giving a 0 to 1000
                    // MHz range.
                    double offset = Math.Abs(stop - start) * 0.125; //offset to be added to min/max of frequency or time range of limit line.
                    vStart = start - offset;
                    vStop = stop + offset;
                }

                // Make sure we don't settled on values that don't make sense
                if (vStart < freqStart.MinValue && start >= freqStart.MinValue)
                    vStart = freqStart.MinValue;

                // Padding that overshoots a bound is pulled back to the bound as long as the
                // limit's own end is inside it; the start check above works the same way against
                // MinValue.
                if (vStop > freqStop.MaxValue && stop <= freqStop.MaxValue)
                    vStop = freqStop.MaxValue;

                // If either value is still out of range, an error is posted and neither start nor
                // stop is changed.
                if (vStart < freqStart.MinValue || vStart > freqStart.MaxValue || vStop < freqStop.MinValue || vStop > freqStop.MaxValue)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Start or Stop Freq out of range for current input settings");
                    return;
                }

                // Start is set before stop.
                freqStart.Value = vStart;
                freqStop.Value = vStop;
            }
            else
            {
                // In the time domain the sweep time is the only setting changed.
                ITimeParameter tp = m_state["Sweep Time"] as ITimeParameter;

                if (tp.Value > 0)
                {
                    // Applied only while the current sweep time is positive; the last X value
                    // becomes the new sweep time.
                    tp.Value = stop;
                }
            }
        }
    }
}
