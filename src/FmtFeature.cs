/*
 * Holds the non-drawing side of the frequency mask trigger: two masks (upper and lower), each
 * stored as a frequency list and an amplitude list in data-dictionary parameter arrays, in an
 * absolute and a relative form. The FmtRelToCF and FmtRelToRL flags choose which form every read
 * or write uses. The constructor looks up all parameters, wires immediate actions and registers
 * the instance under "Fmt". ConnectScpi then attaches handlers under :TRIGger[:SEQuence]:FMT:MASK,
 * and also under MMEMory when disk access is licensed. SCPI handlers receive a 1-based header
 * suffix and subtract one, while the other helpers take the 0-based array index directly. Export
 * and Import turn the whole setup into comma-separated text and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data.CdfExtensions;
using BriroDor.Utils;
using BriroDor.InstrumentGui.Shared;
using System.Globalization;
using System.Text.RegularExpressions;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Serialize;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;


namespace BriroDor.Measurements
{
    /// <summary>
    /// This is a free-standing object that can handle all of the non-pixel parts
    /// of FMT.  It does its business to operate on masks, but all of its functions
    /// can be easily plugged into a GUI, or an SCPI set.
    /// </summary>
    public class FmtFeature: IFmtFeature, IDisposable
    {
        /// <summary>
        /// Callback signatures handed to ImmediateAction and to the SCPI command and query actions;
        /// in the SCPI-bound ones the int argument is the header numeric suffix as typed, not yet
        /// converted to an array index.
        /// </summary>
        private delegate void Delegate_PresetAllMasks();

        /// <summary>
        /// This delegate defines the signature for a method that will be called
        /// whenever we initiate a preset of a single mask.
        /// </summary>
		/// <param name="mask">Either eUpperMask or eLowerMask</param>
        public delegate void Delegate_PresetMask(int mask);
        private delegate void Delegate_CreateNewMask();
        private delegate void Delegate_BuildFromTrace();
        private delegate void Delegate_NewMask(int mask);
        private delegate void Delegate_BuildFromTraceEnum(int mask);
        private delegate void Delegate_ApplyOffsets(int mask);
        private delegate void Delegate_ApplyOffsetsEnum(int mask);
        private delegate void Delegate_DeleteMask(int mask);

        /// <summary>
        /// Name handlers read or write one entry of the per-mask name array.
        /// </summary>
        private delegate string Delegate_NameQuery(int mask);
        private delegate void Delegate_NameCmd(int mask, string val);
        /// <summary>
        /// Signatures for the :MASK command and query, which carry the FmtTriggerMask enum rather
        /// than a mask index.
        /// </summary>
        private delegate FmtTriggerMask GetMaskDelegate(int mask);
        private delegate void SetMaskDelegate(int mask, FmtTriggerMask triggerMask);

        /// <summary>
        /// The offset queries take a QueryParameterValue so one query can report the current,
        /// minimum or maximum value.
        /// </summary>
        private delegate void Delegate_XOffsetCmd(int mask, double val);
        private delegate double Delegate_XOffsetQuery(int mask, QueryParameterValue defMinMax);
        private delegate void Delegate_YOffsetCmd(int mask, double val);
        private delegate double Delegate_YOffsetQuery(int mask, QueryParameterValue defMinMaxSuffix);

        /// <summary>
        /// List callbacks for :MASK:DATA, which moves a whole mask as one flat list of interleaved
        /// frequency and amplitude values.
        /// </summary>
        private delegate void Delegate_int_list(int mask, ListValue list);
        private delegate ListValue list_Delegate_int(int mask);

        /// <summary>
        /// File-name callbacks for the MMEMory FMT store and load nodes.
        /// </summary>
        private delegate void MmemStorFMTDelegate(string path);
        private delegate void MmemLoadFMTDelegate(string path);

        private const int NumMasks = 2;
        private IBooleanParameter m_fmtAvail;
        private IEnumParameter m_fmtMaskType;
        private IEnumParameter m_fmtTrigCriteria;
        private IEnumParameter m_fmtTrigMask;
        private ITimeParameter m_fmtTrigDelay;
        private IBooleanParameter m_fmtTrigDelayState;
        /// <summary>
        /// Per-mask point lists, indexed by 0-based mask. The Abs arrays hold absolute frequency
        /// and amplitude, and the Rel arrays hold values relative to center frequency and reference
        /// level. A mask's frequency list and amplitude list are read in parallel, so they are kept
        /// at equal length.
        /// </summary>
        private IListParameterArray m_fmtAbsFreqValues;
        private IListParameterArray m_fmtRelFreqValues;
        private IListParameterArray m_fmtAbsAmplValues;
        private IListParameterArray m_fmtRelAmplValues;
        private IListParameterArray m_fmtAbsFreqValuesPop;
        private IListParameterArray m_fmtRelFreqValuesPop;
        private IListParameterArray m_fmtAbsAmplValuesPop;
        private IListParameterArray m_fmtRelAmplValuesPop;
        /// <summary>
        /// One name string per mask, written by :MASK:NAME and by Import.
        /// </summary>
        private IStringParameterArray m_fmtMaskName;
        /// <summary>
        /// Selects the Rel frequency lists when true and the Abs ones when false, at every read and
        /// write in this class.
        /// </summary>
        private IBooleanParameter m_relativeToCF;
        /// <summary>
        /// Selects the Rel amplitude lists when true and the Abs ones when false.
        /// </summary>
        private IBooleanParameter m_relativeToRL;
        /// <summary>
        /// Per-mask X and Y offsets. ApplyOffsets adds them into the Abs point lists, and the SCPI
        /// OFFSet nodes read and write them.
        /// </summary>
        private ITimeFreqParameterArray m_fmtXOffset;
        private IRelativeAmplitudeParameterArray m_fmtYOffset;
        /// <summary>
        /// Actions created in the constructor, each bound to one of the methods below, so that the
        /// user interface can fire them without arguments.
        /// </summary>
        private ImmediateAction m_fmtOffsetApply;
        private IBooleanParameter m_fmtViewOn;
        /// <summary>
        /// Set to true after most mask edits so that listeners can tell that the setup changed.
        /// </summary>
        private IBooleanParameter m_fmtsetupChanged;
        /// <summary>
        /// Fetched with an `as` cast, so it is null when the dictionary entry is missing or is of
        /// another type.
        /// </summary>
        private Agilent.SAPhysics.FrequencyMaskTrigger.FrequencyMaskTriggerSetup m_fmtSetup;
        private ImmediateAction m_fmtDeleteAll;
        private ImmediateAction m_fmtDelete;
        private IBooleanParameter m_fmtLeavingSetup;
        private ImmediateAction m_fmtBuildFromTrace;
        private ImmediateAction m_fmtNewMask;

        // SCPI helpers
        private IBooleanParameter m_fmtNewMaskCheckBoxChecked;
        private IBooleanParameter m_fmtDeleteMaskCheckBoxChecked;
        private IBooleanParameter m_fmtDeleteAllMasksCheckBoxChecked;
        private IBooleanParameter m_fmtImportMaskCheckBoxChecked;
        private IBooleanParameter m_fmtBuildFromTraceCheckBoxChecked;

        // Mask display opacity/transparency params
        // FmtSpectralRed/FmtDensityRed etc.
        private IIntParameter m_fmtSpectralRed;
        private IIntParameter m_fmtSpectralGreen;
        private IIntParameter m_fmtSpectralBlue;
        private IIntParameter m_fmtSpectralTransparency;
        private IIntParameter m_fmtSpectralEditorTransparency;
        private IDoubleParameter m_fmtSpectralMaskHue;
        private IDoubleParameter m_fmtSpectralMaskEditorOpacity;
        private IDoubleParameter m_fmtSpectralMaskOpacity;

        private IIntParameter m_fmtDensityRed;
        private IIntParameter m_fmtDensityGreen;
        private IIntParameter m_fmtDensityBlue;
        private IIntParameter m_fmtDensityTransparency;
        private IIntParameter m_fmtDensityEditorTransparency;
        private IDoubleParameter m_fmtDensityMaskHue;
        private IDoubleParameter m_fmtDensityMaskEditorOpacity;
        private IDoubleParameter m_fmtDensityMaskOpacity;

        private IBooleanParameter m_fmtMaskOpacityPreview;

        private IBooleanParameter m_fmtGetPeaks;
        private IIntParameter m_fmtNumAcqPerTrigger;

        /// <summary>
        /// Looked up together with FmtAcqPerTrigger in the constructor.
        /// </summary>
        private ITimeParameter m_fmtTotalTime; // FmtTotalTime

        // Mask Qualify
        private IEnumParameter m_fmtTqtCriteria;
        private ITimeParameter m_fmtTqtTime1;
        private ITimeParameter m_fmtTqtTime2;

        /// <summary>
        /// Dictionary the parameters come from; it also holds this instance under "Fmt" for as long
        /// as the instance lives.
        /// </summary>
        protected IDataDictionary DataDictionary
        {
            get;
            private set;
        }

        /// <summary>
        /// Source of user traces for BuildFromTrace; it may be null, in which case
        /// XyDataCreationCallback supplies the data.
        /// </summary>
        protected BriroDor.GPSA.GpsaEngine Engine
        {
            get;
            private set;
        }

        /// <summary>
        /// Fallback trace source, used by BuildFromTrace only when Engine is null.
        /// </summary>
        public Func<IXYData> XyDataCreationCallback { get; set; }

        /// <summary>
        /// Takes every parameter by name from the dictionary, creates the immediate actions, and
        /// registers itself last under "Fmt" so that Dispose can find and remove it.
        /// </summary>
        public FmtFeature(IDataDictionary data, BriroDor.GPSA.GpsaEngine engine)
        {
            DataDictionary = data;
            Engine = engine;
            m_fmtAvail = data.SafeGet<IBooleanParameter>("Freq Mask Trigger Available");
            m_fmtViewOn = data.SafeGet<IBooleanParameter>("FmtViewState");
            m_fmtMaskType = data.SafeGet<IEnumParameter>("FmtMaskType");
            m_fmtTrigCriteria = data.SafeGet<IEnumParameter>("FmtTriggerCriteria");
            m_fmtTrigMask = data.SafeGet<IEnumParameter>("FmtTriggerMask");
            m_fmtTrigDelay = data.SafeGet<ITimeParameter>("FmtTriggerDelay");
            m_fmtTrigDelayState = data.SafeGet<IBooleanParameter>("FmtTriggerDelayState");
            m_fmtMaskName = data.SafeGet<IStringParameterArray>("FmtMaskNames");
            m_relativeToCF = data.SafeGet<IBooleanParameter>("FmtRelToCF");
            m_relativeToRL = data.SafeGet<IBooleanParameter>("FmtRelToRL");
            // The relative-to-reference-level flag is given its save/recall type and a default of
            // true, and is reset to that default, so each new instance starts with amplitudes in
            // relative form.
            m_relativeToRL.SaveRecallType = (Keysight.SA.Data.SaveRecallType)22;
            m_relativeToRL.DefaultValue = true;
            m_relativeToRL.Value = m_relativeToRL.DefaultValue;
            m_fmtAbsFreqValues = data.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            m_fmtRelFreqValues = data.SafeGet<IListParameterArray>("FmtRelFreqValues");
            m_fmtAbsAmplValues = data.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            m_fmtRelAmplValues = data.SafeGet<IListParameterArray>("FmtRelAmplValues");
            m_fmtAbsFreqValuesPop = data.SafeGet<IListParameterArray>("FmtAbsFreqValuesPop");
            m_fmtRelFreqValuesPop = data.SafeGet<IListParameterArray>("FmtRelFreqValuesPop");
            m_fmtAbsAmplValuesPop = data.SafeGet<IListParameterArray>("FmtAbsAmplValuesPop");
            m_fmtRelAmplValuesPop = data.SafeGet<IListParameterArray>("FmtRelAmplValuesPop");

            m_fmtYOffset = data.SafeGet<IRelativeAmplitudeParameterArray>("FmtYOffsets");
            m_fmtXOffset = data.SafeGet<ITimeFreqParameterArray>("FmtXOffsets");
            m_fmtsetupChanged = data.SafeGet<IBooleanParameter>("FmtSetupChanged");
            m_fmtLeavingSetup = data.SafeGet<IBooleanParameter>("FmtLeavingSetup");

            // The offset action is the only one made customer-visible and enabled explicitly here.
            // Its callback applies the offsets of a given 0-based mask.
            m_fmtOffsetApply = new ImmediateAction();
            m_fmtOffsetApply.CustomerVisible = true;
            m_fmtOffsetApply.DisabledErrorMessage = "";
            m_fmtOffsetApply.Enabled = true;
            m_fmtOffsetApply.CallbackDelegate = new Delegate_ApplyOffsets(ApplyOffsets);

            // The delete, delete-all, build and new-mask actions call the overloads that choose
            // the mask themselves or take an int, as their delegate types show.
            m_fmtDelete = new ImmediateAction();
            m_fmtDelete.CallbackDelegate = new Delegate_PresetMask(this.PresetMask);

            m_fmtDeleteAll = new ImmediateAction();
            m_fmtDeleteAll.CallbackDelegate = new Delegate_PresetAllMasks(this.PresetAllMasks);

            m_fmtBuildFromTrace = new ImmediateAction();
            m_fmtBuildFromTrace.CallbackDelegate = new Delegate_BuildFromTrace(this.BuildMaskFromTrace);

            m_fmtNewMask = new ImmediateAction();
            m_fmtNewMask.CallbackDelegate = new Delegate_CreateNewMask(this.CreateNewMask);
     

            // SCPI helper
            m_fmtNewMaskCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtNewMaskCheckBoxChecked");
            m_fmtDeleteMaskCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtDeleteMaskCheckBoxChecked");
            m_fmtDeleteAllMasksCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtDeleteAllMaskCheckBoxChecked");
            m_fmtImportMaskCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtImportMaskCheckBoxChecked");
            m_fmtBuildFromTraceCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtBuildFromTraceCheckBoxChecked");

            // mask display params
            m_fmtSpectralRed = data.SafeGet<IIntParameter>("FmtSpectralRed");
            m_fmtSpectralGreen = data.SafeGet<IIntParameter>("FmtSpectralGreen");
            m_fmtSpectralBlue = data.SafeGet<IIntParameter>("FmtSpectralBlue");
            m_fmtSpectralTransparency = data.SafeGet<IIntParameter>("FmtSpectralTransparency");
            m_fmtSpectralEditorTransparency = data.SafeGet<IIntParameter>("FmtSpectralEditorTransparency");
            m_fmtSpectralMaskHue = data.SafeGet<IDoubleParameter>("FmtSpectralMaskHue");
            m_fmtSpectralMaskOpacity = data.SafeGet<IDoubleParameter>("FmtSpectralMaskOpacity");
            m_fmtSpectralMaskEditorOpacity = data.SafeGet<IDoubleParameter>("FmtSpectralMaskEditorOpacity");

            m_fmtDensityRed = data.SafeGet<IIntParameter>("FmtDensityRed");
            m_fmtDensityGreen = data.SafeGet<IIntParameter>("FmtDensityGreen");
            m_fmtDensityBlue = data.SafeGet<IIntParameter>("FmtDensityBlue");
            m_fmtDensityTransparency = data.SafeGet<IIntParameter>("FmtDensityTransparency");
            m_fmtDensityEditorTransparency = data.SafeGet<IIntParameter>("FmtDensityEditorTransparency");
            m_fmtDensityMaskHue = data.SafeGet<IDoubleParameter>("FmtDensityMaskHue");
            m_fmtDensityMaskOpacity = data.SafeGet<IDoubleParameter>("FmtDensityMaskOpacity");
            m_fmtDensityMaskEditorOpacity = data.SafeGet<IDoubleParameter>("FmtDensityMaskEditorOpacity");

            m_fmtMaskOpacityPreview = data.SafeGet<IBooleanParameter>("FmtMaskOpacityPreview");

            m_fmtGetPeaks = data.SafeGet<IBooleanParameter>("FmtGetPeaks");

            m_fmtNewMaskCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtNewMaskCheckBoxChecked");
            m_fmtDeleteMaskCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtDeleteMaskCheckBoxChecked");
            m_fmtDeleteAllMasksCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtDeleteAllMaskCheckBoxChecked");
            m_fmtImportMaskCheckBoxChecked = data.SafeGet<IBooleanParameter>("FmtImportMaskCheckBoxChecked");

            // mask display
            m_fmtSpectralRed = data.SafeGet<IIntParameter>("FmtSpectralRed");
            m_fmtSpectralGreen = data.SafeGet<IIntParameter>("FmtSpectralGreen");
            m_fmtSpectralBlue = data.SafeGet<IIntParameter>("FmtSpectralBlue");
            m_fmtSpectralTransparency = data.SafeGet<IIntParameter>("FmtSpectralTransparency");
            m_fmtSpectralEditorTransparency = data.SafeGet<IIntParameter>("FmtSpectralEditorTransparency");

            m_fmtDensityRed = data.SafeGet<IIntParameter>("FmtDensityRed");
            m_fmtDensityGreen = data.SafeGet<IIntParameter>("FmtDensityGreen");
            m_fmtDensityBlue = data.SafeGet<IIntParameter>("FmtDensityBlue");
            m_fmtDensityTransparency = data.SafeGet<IIntParameter>("FmtDensityTransparency");
            m_fmtDensityEditorTransparency = data.SafeGet<IIntParameter>("FmtDensityEditorTransparency");

            // total acq time
            m_fmtNumAcqPerTrigger = data.SafeGet<IIntParameter>("FmtAcqPerTrigger");
            m_fmtTotalTime = data.SafeGet<ITimeParameter>("FmtTotalTime");

            // Plain indexer lookups with `as` give null instead of failing when an entry is
            // absent, unlike the SafeGet calls above.
            m_fmtSetup = data["FmtSetup"] as Agilent.SAPhysics.FrequencyMaskTrigger.FrequencyMaskTriggerSetup;

            // Mask Qualified Time
            m_fmtTqtTime1 = data["FmtTqtTimeDuration1"] as ITimeParameter;
            m_fmtTqtTime2 = data["FmtTqtTimeDuration2"] as ITimeParameter;
            m_fmtTqtCriteria = data["FmtTqtCriteria"] as IEnumParameter;

            // Registration happens after every field is set, so anything that finds "Fmt" in the
            // dictionary sees a fully built instance.
            DataDictionary.Add("Fmt", this);
        }

        /// <summary>
        /// Public entry point that attaches all FMT SCPI nodes to the given tree.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            ConnectFmtScpi(tree);
        }

        /// <summary>
        /// Builds the :TRIGger[:SEQuence]:FMT:MASK subtree with NEW, BUILd, OFFSet:X, OFFSet:Y,
        /// OFFSet:UPDate, NAME, DELete, DELete:ALL and DATA. It then hides the suffix on some nodes
        /// that already exist, and adds MMEMory FMT store and load when disk access is allowed.
        /// </summary>
        private void ConnectFmtScpi(ScpiTree tree)
        {
            // root  --- level 1  --- level 2
            // ":TRIGger[:SEQuence]"
            // trig command 

            SANumericSuffixDataElement sNsuffixDataElement = new SANumericSuffixDataElement(false, 2, false);

            // MASK command and query exchange an FmtTriggerMask value, with eUpper as the
            // element's starting value. Their handlers reject a suffix of 2.
            EnumDataElement de_mask = new EnumDataElement(FmtTriggerMask.eUpper);
            var enumParameter5 = new EnumParameter(de_mask);
            var actionCmd5 = new CommandUIAction(new SetMaskDelegate(SetMaskSCPI), null, sNsuffixDataElement, enumParameter5.DataElement);
            var command5 = new ScpiCommand(new ScpiParameter[] { enumParameter5 }, actionCmd5);
            // the ":query" action
            var enumParameter5b = new EnumParameter(new EnumDataElement(FmtTriggerMask.eUpper));
            var actionQuery5 = new QueryUIAction(new GetMaskDelegate(this.GetMaskSCPI), enumParameter5b.DataElement, sNsuffixDataElement);
            var query5 = new ScpiQuery(null, actionQuery5, enumParameter5b);
            // The actual piece of hierarchy in SCPI-land:  
            var level1 = BriroDor.Utils.ScpiUtil.FindOrCreateChildNode(tree, ":TRIGger[:SEQuence]:FMT");
            var level2 = BriroDor.Utils.ScpiUtil.CreateOrUpdateNode(level1, "MASK", command5, query5);
            level2.NumericSuffix = sNsuffixDataElement;

            // level 3  --- level 4
            // new command
            var actionCmd = new CommandUIAction(new Delegate_NewMask(this.NewMask), null, sNsuffixDataElement);
            var command = new ScpiCommand(new ScpiParameter[0], actionCmd);
            ScpiNode level3 = new ScpiNode("NEW", command, null);
            level2.AddChild(level3);

            // build command
            actionCmd = new CommandUIAction(new Delegate_BuildFromTraceEnum(this.BuildMaskFromTrace), null, sNsuffixDataElement);
            command = new ScpiCommand(new ScpiParameter[0], actionCmd);
            ScpiNode level4 = new ScpiNode("BUILd", command, null);
            level2.AddChild(level4);

            // X and Y offsets' optional parameters
            EnumDataElement de_onlyDefault = new EnumDataElement(QueryParameterValue.ApDefault);
            ScpiParameter pOminDefOnlyMaxed = new EnumParameter(de_onlyDefault);
            pOminDefOnlyMaxed.IsOptional = true;

            // X offset first
            DoubleDataElement de = new FrequencyDataElement(0, AccuracyFactory.Complex(15, 0), -500 * 1E9, 500 * 1E9);
            ScpiNumericParameter<double> nOffsetFreq = new ScpiNumericParameter<double>(de);
            nOffsetFreq.DefaultEnabled = true;

            Delegate_XOffsetCmd aXOffsetCmd = new Delegate_XOffsetCmd(this.XOffsetCmd);
            actionCmd = new CommandUIAction(aXOffsetCmd, null, sNsuffixDataElement, de); // empty onCanConnect
            command = new ScpiCommand(new ScpiParameter[] { nOffsetFreq }, actionCmd);

            Delegate_XOffsetQuery aXOffsetQuery = new Delegate_XOffsetQuery(this.XOffsetQuery);
            QueryUIAction actionQuery = new QueryUIAction(aXOffsetQuery, nOffsetFreq.DataElement, sNsuffixDataElement, de_onlyDefault); // empty onCanConnect
            ScpiQuery query = new ScpiQuery(new ScpiParameter[] { pOminDefOnlyMaxed }, actionQuery, nOffsetFreq);

            // level 3 is "OFFSet" 
            var levelOffset = ScpiUtil.CreateOrUpdateNode(level2, "OFFSet", null, null);
            // level 4 "X" ":OFFSet:X"
            ScpiNode levelXoffset = new ScpiNode("X", command, query);
            levelOffset.AddChild(levelXoffset);

            // Y offset next
            de = new DecibelDataElement(0); //dB
            nOffsetFreq = new ScpiNumericParameter<double>(de);
            nOffsetFreq.DefaultEnabled = true;

            var aYOffsetCmd = new Delegate_YOffsetCmd(this.YOffsetCmd);
            actionCmd = new CommandUIAction(aYOffsetCmd, null, sNsuffixDataElement, de); // empty onCanConnect
            command = new ScpiCommand(new ScpiParameter[] { nOffsetFreq }, actionCmd);

            var aYOffsetQuery = new Delegate_YOffsetQuery(this.YOffsetQuery);
            actionQuery = new QueryUIAction(aYOffsetQuery, nOffsetFreq.DataElement, sNsuffixDataElement, de_onlyDefault); // empty onCanConnect
            query = new ScpiQuery(new ScpiParameter[] { pOminDefOnlyMaxed }, actionQuery, nOffsetFreq);

            ScpiNode levelYoffset = new ScpiNode("Y", command, query);
            levelOffset.AddChild(levelYoffset);  // ":OFFSet:Y"

            // The update command is ":OFFSet:UPDate"
            var actionCmd4a = new CommandUIAction(new Delegate_ApplyOffsetsEnum(this.ApplyOffsetsEnum), null, sNsuffixDataElement);
            var command4a = new ScpiCommand(new ScpiParameter[0], actionCmd4a);
            ScpiNode level4a = new ScpiNode("UPDate", command4a, null);
            levelOffset.AddChild(level4a);

            // ":NAME"
            StringDataElement strDataElemName = new StringDataElement("");
            StringParameter sNameParameter = new StringParameter(strDataElemName);

            Delegate_NameCmd aNameCmd = new Delegate_NameCmd(this.NameCmd);
            actionCmd = new CommandUIAction(aNameCmd, null, sNsuffixDataElement, strDataElemName); // empty onCanConnect
            command = new ScpiCommand(new ScpiParameter[] { sNameParameter }, actionCmd);

            Delegate_NameQuery aNameQuery = new Delegate_NameQuery(this.NameQuery);
            actionQuery = new QueryUIAction(aNameQuery, sNameParameter.DataElement, sNsuffixDataElement); // empty onCanConnect
            query = new ScpiQuery(null, actionQuery, sNameParameter);

            var levelName = new ScpiNode("NAME", command, query);
            level2.AddChild(levelName);
            // ":DELete"
            actionCmd = new CommandUIAction(new Delegate_DeleteMask(this.DeleteMask), null, sNsuffixDataElement);
            command = new ScpiCommand(new ScpiParameter[0], actionCmd);
            var levelDelete = new ScpiNode("DELete", command, null);
            level2.AddChild(levelDelete);
            // ":ALL"
            actionCmd = new CommandUIAction(new Delegate_PresetAllMasks(this.PresetAllMasks), null, null);
            command = new ScpiCommand(new ScpiParameter[0], actionCmd);
            ScpiNode levelAll = new ScpiNode("ALL", command, null);
            levelDelete.AddChild(levelAll);

            // MASK:DATA takes ASCII lists, refuses block input and replies in big-endian block
            // format. The decibel element sets the numeric format for every list element.
            ListDataElement listDataElement = new ListDataElement(new ListValue(new double[0]));
            DecimalNumericParameter decimalNumericParameter = new DecimalNumericParameter((IScpiNumeric<double>)de);

            ListParameter listParameter = new ListParameter((IScpiList)listDataElement);
            listParameter.EnableAsciiListInput = true;
            listParameter.EnableBlockInput = false;
            listParameter.DoLittleEndian = false;
            listParameter.OutputFormat = ListResponseFormat.Block;
            listParameter.BlockElementType = typeof(byte);
            listParameter.InputParameter = (ScpiParameter)decimalNumericParameter;
            listParameter.OutputParameter = (ScpiParameter)decimalNumericParameter;
            Delegate_int_list dIntListCB = new Delegate_int_list(this.FmtDataCommand);
            actionCmd = new CommandUIAction(dIntListCB, null, sNsuffixDataElement, listDataElement); // empty onCanConnect
            command = new ScpiCommand(new ScpiParameter[] { listParameter }, actionCmd);
            list_Delegate_int dIntListQueryCB = new list_Delegate_int(this.FmtDataQuery);
            actionQuery = new QueryUIAction(dIntListQueryCB, listDataElement, sNsuffixDataElement); // empty onCanConnect
            query = new ScpiQuery(null, actionQuery, listParameter);

            var levelData = new ScpiNode("DATA", command, query);
            level2.AddChild(levelData);


            // For the following SCPI nodes, if the node is found,
            // its numeric suffix is made not customer visible
            ScpiNode level_maskselect;
            ScpiNode level_mask;
            ScpiNode level_maskdelete;
            ScpiNode level_maskhue;
            ScpiNode level_maskopacity;
            ScpiNode level_opacitypreview;

            level_maskselect = tree.FindNode(":TRIGger[:SEQuence]:FMTMASK:SELect");
            level_mask       = tree.FindNode(":TRIGger[:SEQuence]:FMT:MASK:TYPe");
            level_maskdelete = tree.FindNode(":TRIGger[:SEQuence]:FMT:MASK:DELete:ALL");
            level_maskhue    = tree.FindNode(":TRIGger[:SEQuence]:FMT:MASK:HUE");
            level_maskopacity = tree.FindNode(":TRIGger[:SEQuence]:FMT:MASK:OPACity");
            level_opacitypreview = tree.FindNode(":TRIGger[:SEQuence]:FMT:MASK:OPACity:PREView");

            if (level_maskselect != null)
            {
                level_maskselect.NumericSuffixCustomerVisible = false;
            }

            if (level_mask != null)
            {
                level_mask.NumericSuffixCustomerVisible = false;
            }

            if (level_maskdelete != null)
            {
                level_maskdelete.NumericSuffixCustomerVisible = false;
            }

            if (level_maskhue != null)
            {
                level_maskhue.NumericSuffixCustomerVisible = false;
            }

            if (level_maskopacity != null)
            {
                level_maskopacity.NumericSuffixCustomerVisible = false;
            }

            if (level_opacitypreview != null)
            {
                level_opacitypreview.NumericSuffixCustomerVisible = false;
            }

            // MMEMory:STORe:FMT and MMEMory:LOAD:FMT take a string parameter as a file name
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                StringDataElement filename = new StringDataElement("");
                StringParameter fileParam = new StringParameter(filename);
                fileParam.IsOptional = false;

                // Find the MMEMory:STORe node and add the FMT data type to it
                ScpiNode level_mmemstorfmt = tree.FindNode("MMEMory:STORe");
                actionCmd = new CommandUIAction(new MmemStorFMTDelegate(this.DoMmemStorFMT), null, filename);
                command = new ScpiCommand(new ScpiParameter[] { fileParam }, actionCmd);
                level_mmemstorfmt.AddChild(new ScpiNode("FMT", command, null));

                // The load command gets its own element and parameter, so store and load keep
                // separate value holders.
                filename = new StringDataElement("");
                fileParam = new StringParameter(filename);
                fileParam.IsOptional = false;

                // Find the MMEMory:LOAD node and add the FMT data type to it
                level_mmemstorfmt = tree.FindNode("MMEMory:LOAD");
                // The load command reuses the store delegate type, whose string signature matches
                // DoMmemLoadFMT.
                actionCmd = new CommandUIAction(new MmemStorFMTDelegate(this.DoMmemLoadFMT), null, filename);
                command = new ScpiCommand(new ScpiParameter[] { fileParam }, actionCmd);
                level_mmemstorfmt.AddChild(new ScpiNode("FMT", command, null));
            }
        }

        /// <summary>
        /// Handles :MASK:DATA. It takes a flat list x0,y0,x1,y1,…, sorts the pairs by frequency,
        /// and stores them in the Rel or Abs lists of mask suffix-1. For example, [3e9,-10,1e9,-20]
        /// becomes frequencies [1e9,3e9] and amplitudes [-20,-10]. The setup-changed flag is then
        /// raised.
        /// </summary>
        void FmtDataCommand(int mask, ListValue lv)
        {
            double[] dbuff = (double[])lv.ToArray();
            double[] freq1, power1;

            System.Collections.Generic.List<XYPair> tempPairs = new System.Collections.Generic.List<XYPair>();
            // A list of odd length returns here, before EmptyMask, so the mask stays exactly as it
            // was.
            if (dbuff.Length % 2 != 0)
            {
                return;
            }
            // Clears both the Abs and the Rel lists of the mask, so the form not written below is
            // left at its default.
            EmptyMask(mask - 1);
            int j = 0;
            // Because how ListValue class exported, its odd + even.
            // FMT need separate two data is better.
            for (int i = 1; i < dbuff.Length; i += 2)
            {
                XYPair pair = new XYPair();
                pair.X = dbuff[j];
                pair.Y = dbuff[i];
                tempPairs.Add(pair);
                j = j + 2;
            }

            // Sorting by X keeps each amplitude paired with its frequency. Only the order of the
            // points changes.
            tempPairs.Sort(new XYPair.SortByX());

            int index = 0; 
            freq1 = new double[(dbuff.Length / 2)];
            power1 = new double[(dbuff.Length / 2)];

            foreach (var pair in tempPairs)
            {
                freq1[index] = pair.X;
                power1[index] = pair.Y;
                index += 1;
            }

            // The relative flags in force at this moment decide which storage receives the new
            // points.
            if (m_relativeToCF.Value)
            {
                m_fmtRelFreqValues[mask-1].Value = new ListValue(freq1);
            }
            else
            {
                m_fmtAbsFreqValues[mask-1].Value = new ListValue(freq1);
            }

            if (m_relativeToRL.Value)
            {
                m_fmtRelAmplValues[mask-1].Value = new ListValue(power1);
            }
            else
            {
                m_fmtAbsAmplValues[mask-1].Value = new ListValue(power1);
            }

            m_fmtsetupChanged.Value = true;
        }

        /// <summary>
        /// Answers :MASK:DATA? by reading the Rel or Abs lists of mask suffix-1 and interleaving
        /// them as frequency, amplitude, frequency, amplitude. For example, frequencies [1e9,3e9]
        /// and amplitudes [-20,-10] give [1e9,-20,3e9,-10].
        /// </summary>
        ListValue FmtDataQuery(int mask)
        {
            double[] freq1, power1;
            if (m_relativeToCF.Value)
            {
                freq1 = (double[])m_fmtRelFreqValues[mask-1].Value.ToArray();
            }
            else
            {
                freq1 = (double[])m_fmtAbsFreqValues[mask-1].Value.ToArray();
            }

            // Next Amplitude
            if (m_relativeToRL.Value)
            {
                power1 = (double[])m_fmtRelAmplValues[mask-1].Value.ToArray();
            }
            else
            {
                power1 = (double[])m_fmtAbsAmplValues[mask-1].Value.ToArray();
            }

            // The output holds two slots per frequency point. The amplitude list is indexed by the
            // same j, so it must hold at least as many entries as the frequency list.
            double[] ddata = new double[freq1.Length*2];
            int j = 0;
            int i = 0;
            int uMaskSize = 1;
            // i walks the even slots and uMaskSize the odd ones, always one ahead of i.
            while(j<freq1.Length)
            {
               ddata[i] = freq1[j];
               ddata[uMaskSize]=power1[j];
                j += 1;
                i = i+2;
                uMaskSize = uMaskSize+2;
            }    
            
            return new ListValue(ddata);
        }

        /// <summary>
        /// Resolves the file name against the save/recall service's default frequency-mask-trigger
        /// folder and exports there. Path.Combine returns the name unchanged when it is already
        /// rooted, so full paths bypass the default folder.
        /// </summary>
        private void DoMmemStorFMT(string filename)
        {
            ISaveRecallService srs = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string fileStr = System.IO.Path.Combine(srs.GetDataDefaultDirectory(DataContainerType.FrequencyMaskTrigger, (IApplicationInfo)null), filename);

            // The path is passed by ref, so the service may hand back a changed path.
            srs.DoExportDataToFile(ref fileStr, DataContainerType.FrequencyMaskTrigger, 0);
        }

        /// <summary>
        /// Resolves the file name the same way as the store command, then imports the frequency
        /// mask trigger data from that path.
        /// </summary>
        private void DoMmemLoadFMT(string filename)
        {
            ISaveRecallService srs = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string fileStr = System.IO.Path.Combine(srs.GetDataDefaultDirectory(DataContainerType.FrequencyMaskTrigger, (IApplicationInfo)null), filename);

            srs.DoImportDataFromFile(fileStr, DataContainerType.FrequencyMaskTrigger, 0);
        }

        /// <summary>
        /// Query side of :MASK. A suffix of 2 posts a header-suffix-out-of-range error through the
        /// message service, and the current trigger mask is returned for every suffix.
        /// </summary>
        private FmtTriggerMask GetMaskSCPI(int mask)
        {
            // Errors are posted through the message service instead of
            // throwing exceptions.
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();

            if (mask == 2)
            {
                ms.PostErrorMsg(ScpiStatusNumber.HeaderSuffixOutOfRange, "");
            }

            return (FmtTriggerMask)m_fmtTrigMask.Value;
        }

        /// <summary>
        /// Command side of :MASK. A suffix of 2 posts the suffix error and returns without changing
        /// anything; any other suffix sets the trigger mask.
        /// </summary>
        private void SetMaskSCPI(int mask, FmtTriggerMask triggerMask)
        {
            // Errors are posted through the message service instead of
            // throwing exceptions.
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();

            if (mask == 2)
            {
                ms.PostErrorMsg(ScpiStatusNumber.HeaderSuffixOutOfRange, "");
                return;
            }
            // Otherwise change the current trigger mask to the local value we got:
            m_fmtTrigMask.Value = (FmtTriggerMask)triggerMask;
            return;
        }

        /// <summary>
        /// SCPI MASK:NEW: converts the suffix to a 0-based index, builds the default mask and
        /// raises the setup-changed flag.
        /// </summary>
        private void NewMask(int mask)
        {
            CreateNewMask(mask-1);
            m_fmtsetupChanged.Value = true;
        }

        /// <summary>
        /// Attempts to generate a mask from the selected trace
        /// </summary>
        public void BuildMaskFromTrace()
        {
            IIntParameter p1 = DataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            IAmplitudeParameter p2 = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            BuildFromTrace(p1.Value - 1, (int)m_fmtMaskType.Value, p2.Value);
        }

        /// <summary>
        /// SCPI MASK:BUILd: same as the no-argument overload, but the target mask is suffix-1 and
        /// the setup-changed flag is raised afterwards.
        /// </summary>
        public void BuildMaskFromTrace(int mask)
        {
            IIntParameter p1 = DataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            IAmplitudeParameter p2 = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            BuildFromTrace(p1.Value - 1, mask-1, p2.Value);
            m_fmtsetupChanged.Value = true;
        }

        /// <summary>
        /// Clears out the current mask and resets the trigger parameters.
        /// </summary>
        public void PresetMask()
        {
            PresetMask((int)m_fmtMaskType.Value);
        }
        /// <summary>
        /// Takes a 0-based index. The trigger criteria, delay, delay state and trigger mask are
        /// shared by both masks, so presetting either mask resets all four before emptying that
        /// mask's point lists.
        /// </summary>
        public void PresetMask(int mask)
        {
            m_fmtTrigCriteria.Value = (FmtMaskTrigCriteria)m_fmtTrigCriteria.DefaultValue;
            m_fmtTrigDelay.Value = m_fmtTrigDelay.DefaultValue;
            m_fmtTrigDelayState.Value = m_fmtTrigDelayState.DefaultValue;
            m_fmtTrigMask.Value = (FmtTriggerMask)m_fmtTrigMask.DefaultValue;
            EmptyMask(mask);
        }

        /// <summary>
        /// Runs the single-mask preset for both masks, so the shared trigger settings are reset
        /// twice and both point sets end up empty.
        /// </summary>
        public void PresetAllMasks()
        {
            PresetMask((int)Mask.eUpperMask);
            PresetMask((int)Mask.eLowerMask);
        }

        /// <summary>
        /// SCPI MASK:DELete: converts the 1-based suffix and presets that mask.
        /// </summary>
        public void DeleteMask(int mask)
        {
            PresetMask(mask - 1);
        }

        /// <summary>
        /// Returns true if the mask is empty
        /// </summary>
        public bool IsEmpty(int mask)
        {
            if ((m_fmtAbsFreqValues[mask].Value.Length == 0
                   && m_fmtAbsAmplValues[mask].Value.Length == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a "new" mask i.e. a default one.
        /// </summary>
        public void CreateNewMask()
        {
            CreateNewMask(DataDictionary, (int)m_fmtMaskType.Value);
        }
        public void CreateNewMask(int mask)
        {
            CreateNewMask(DataDictionary, mask);
        }
        /// <summary>
        /// A defaultSpan of 0 means the current Span parameter is used; any other value replaces
        /// it.
        /// </summary>
        public void CreateNewMask(int mask, double defaultSpan)
        {
            CreateNewMask(DataDictionary, mask, defaultSpan);
        }

        /// <summary>
        /// SCPI OFFSet:UPDate: applies the offsets to mask suffix-1 and raises the setup-changed
        /// flag.
        /// </summary>
        public void ApplyOffsetsEnum(int mask)
        {
            ApplyOffsets(DataDictionary, mask-1);
            m_fmtsetupChanged.Value = true;
        }
        /// <summary>
        /// Applies the current X and Y offsets to all points in the specified mask
        /// </summary>
        public void ApplyOffsets(int mask)
        {
            ApplyOffsets(DataDictionary, mask);
        }

        /// <summary>
        /// Adds mask's X offset to every Abs frequency and its Y offset to every Abs amplitude,
        /// writing each point back one at a time. For example, [1e9,2e9] with X offset 1e6 becomes
        /// [1.001e9,2.001e9], and [-10,-20] with Y offset 3 becomes [-7,-17]. The offsets
        /// themselves are not cleared, so each further call shifts the points again.
        /// </summary>
        public static void ApplyOffsets(IDataDictionary data, int mask)
        {
            IListParameterArray fmtAbsFreqValues = data.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            IListParameterArray fmtAbsAmplValues = data.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            IRelativeAmplitudeParameterArray fmtYOffset = data.SafeGet<IRelativeAmplitudeParameterArray>("FmtYOffsets");
            ITimeFreqParameterArray fmtXOffset = data.SafeGet<ITimeFreqParameterArray>("FmtXOffsets");
            IBooleanParameter fmtsetupChanged = data.SafeGet<IBooleanParameter>("FmtSetupChanged");

            double[] freqMaskValues = (double[])fmtAbsFreqValues[mask].Value.ToArray();
            double[] amplMaskValuess = (double[])fmtAbsAmplValues[mask].Value.ToArray();

            // The loop runs over the frequency count and indexes the amplitudes with the same k,
            // which relies on the two lists having equal length. The Rel lists are not touched.
            for (int k = 0; k < freqMaskValues.Length; k++)
            {
                freqMaskValues[k] += fmtXOffset[mask].Value;
                amplMaskValuess[k] += fmtYOffset[mask].Value;

                HppCclUtil.SetListValue(fmtAbsFreqValues[mask], k, freqMaskValues[k]);
                HppCclUtil.SetListValue(fmtAbsAmplValues[mask], k, amplMaskValuess[k]);
            }
        }

        /// <summary>
        /// SCPI NAME: the suffix is converted to a 0-based index before the name is stored.
        /// </summary>
        public void NameCmd(int mask, string val)
        {
            m_fmtMaskName[mask - 1].Value = val;
        }

        public string NameQuery(int mask)
        {
            return m_fmtMaskName[mask - 1].Value;
        }

        /// <summary>
        /// Writes the setup as "Key, value" lines, then an "Upper Mask Data" block and, when
        /// present, a "Lower Mask Data" block of "x, y" rows. Points come from the Rel or Abs lists
        /// chosen by the relative flags. Values are formatted with plain ToString, which follows
        /// the current culture.
        /// </summary>
        public string Export()
        {
            StringBuilder sb = new StringBuilder();
            // The RBW filter shape is exported with the mask because Import restores it under the
            // "Filter Type" key.
            IEnumParameter uFilter = DataDictionary.SafeGet<IEnumParameter>("RtsaRBWShape");
            double[] value_x, value_x2;
            double value_y, value_y2;
            double[] y_value = null;
            double[] y_value2 = null;

            if (m_relativeToCF.Value)
            {
                value_x = (double[])m_fmtRelFreqValues[(int)Mask.eUpperMask].Value.ToArray();
                value_x2 = (double[])m_fmtRelFreqValues[(int)Mask.eLowerMask].Value.ToArray();
            }
            else
            {
                value_x = (double[])m_fmtAbsFreqValues[(int)Mask.eUpperMask].Value.ToArray();
                value_x2 = (double[])m_fmtAbsFreqValues[(int)Mask.eLowerMask].Value.ToArray();
            }
            if (m_relativeToRL.Value)
            {
                y_value = (double[])m_fmtRelAmplValues[(int)Mask.eUpperMask].Value.ToArray();
                y_value2 = (double[])m_fmtRelAmplValues[(int)Mask.eLowerMask].Value.ToArray();
            }
            else
            {
                y_value = (double[])m_fmtAbsAmplValues[(int)Mask.eUpperMask].Value.ToArray();
                y_value2 = (double[])m_fmtAbsAmplValues[(int)Mask.eLowerMask].Value.ToArray();
            }
            sb.AppendLine("Trigger Criteria, " + m_fmtTrigCriteria.Value.ToString());
            sb.AppendLine("Trigger Type, " + m_fmtTrigMask.Value.ToString());
            sb.AppendLine("Trigger Delay, " + m_fmtTrigDelay.Value.ToString());
            sb.AppendLine("Trigger Delay State, " + m_fmtTrigDelayState.Value.ToString());
            sb.AppendLine("X Relative, " + m_relativeToCF.Value.ToString());
            sb.AppendLine("Y Relative, " + m_relativeToRL.Value.ToString());

            // Only the density hue and opacity are written; the spectral display settings are not
            // part of the export.
            sb.AppendLine("Mask Hue, " + m_fmtDensityMaskHue.Value.ToString());
            sb.AppendLine("Mask Opacity, " + m_fmtDensityMaskOpacity.Value.ToString());
            sb.AppendLine("Opacity Preview, " + m_fmtMaskOpacityPreview.Value.ToString());
            sb.AppendLine("Filter Type, " + uFilter.Value.ToString());
            // The upper mask name is always written. Lower-mask name and offset lines appear only
            // when the lower mask has frequency points.
            sb.AppendLine("Mask Name for Upper Mask, " + m_fmtMaskName[(int)Mask.eUpperMask].Value);
            if (value_x2.Length != 0)
            {
                sb.AppendLine("Mask Name for Lower Mask, " + m_fmtMaskName[(int)Mask.eLowerMask].Value);
            }
            sb.AppendLine("X Offset for Upper Mask, " + m_fmtXOffset[(int)Mask.eUpperMask].Value.ToString());
            sb.AppendLine("Y Offset for Upper Mask, " + m_fmtYOffset[(int)Mask.eUpperMask].Value.ToString());
            if (value_x2.Length != 0)
            {
                sb.AppendLine("X Offset for Lower Mask, " + m_fmtXOffset[(int)Mask.eLowerMask].Value.ToString());
                sb.AppendLine("Y Offset for Lower Mask, " + m_fmtYOffset[(int)Mask.eLowerMask].Value.ToString());
            }
            // The time-qualified lines are written only when that parameter exists. Time2 and the
            // criteria are assumed to exist alongside Time1.
            if (m_fmtTqtTime1 != null)
            {
                sb.AppendLine("Trigger Qualified Time1, " + m_fmtTqtTime1.Value.ToString());
                sb.AppendLine("Trigger Qualified Time2, " + m_fmtTqtTime2.Value.ToString());
                sb.AppendLine("Trigger Qualified Criteria, " + m_fmtTqtCriteria.Value.ToString());
            }
            // Each data row pairs frequency i with amplitude i, so the amplitude list must be at
            // least as long as the frequency list.
            if (value_x.Length != 0)
            {
                sb.AppendLine("Upper Mask Data");
                for (int i = 0; i < value_x.Length; i++)
                {
                    value_y = y_value[i];
                    sb.AppendLine(value_x[i].ToString() + ", " + value_y.ToString());
                }
            }
            if (value_x2.Length != 0)
            {
                sb.AppendLine("Lower Mask Data");
                for (int i = 0; i < value_x2.Length; i++)
                {
                    value_y2 = y_value2[i];
                    sb.AppendLine(value_x2[i].ToString() + ", " + value_y2.ToString());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads text in the Export layout. It first presets both masks, which clears the points
        /// and resets the shared trigger settings, and then parses line by line. Keys are matched
        /// in lower case with whitespace runs collapsed, values are lower-cased, and any unknown
        /// key throws. Data rows gather into upper or lower point lists according to the most
        /// recent section header. After the loop, each section that appeared is written into its
        /// mask and the setup-changed flag is raised.
        /// </summary>
        public void Import(string text)
        {
            {
                // The comma pattern splits on a comma together with any surrounding whitespace;
                // the ws pattern collapses whitespace runs inside keys to a single space.
                Regex comma = new Regex(@"\s*,\s*"), ws = new Regex(@"\s+");
                string[] rows = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                // Uses the 1-based SCPI form, so this presets masks 0 and 1.
                DeleteMask(1);
                DeleteMask(2);

                bool gotUpper = false, gotLower = false, putInUpper = true;

                // Row 1, trimmed of spaces, quotes and tabs, becomes the upper mask name before
                // parsing starts. A later "mask name for upper mask" row overwrites it.
                NameCmd(1, rows[1].Trim(new char[] { ' ', '"', '\t' }));

                XYList xyList = new XYList(double.NegativeInfinity);
                XYList xyList2 = new XYList(double.NegativeInfinity);

                // Parsing starts at row 4, so rows 0 to 3 are never checked as keys or data.
                for (int i = 4; i < rows.Length; i++)
                {
                    string[] pair = comma.Split(rows[i].Trim());
                    if (pair.Length != 2)
                    {
                        // Section headers must match the whole row after lower-casing, without
                        // trimming. A header with surrounding spaces is not recognised, and its
                        // following rows go to whichever list was last selected, which is upper by
                        // default.
                        if (rows[i].ToLower() == "upper mask data")
                        {
                            gotUpper = true;
                            putInUpper = true;
                        }
                        else if (rows[i].ToLower() == "lower mask data")
                        {
                            gotLower = true;
                            putInUpper = false;
                        }
                        continue;
                    }
                    // Keys become lower case with single spaces ("Trigger   Type" becomes "trigger
                    // type"). Values are lower-cased too, so the string settings below receive
                    // lower-case text.
                    string intestazione = ws.Replace(pair[0].ToLower(), " "), contenuto = pair[1].ToLower();

                    double freqNum, amplNum;
                    // A numeric first field marks a data row, which ends here whether or not it is
                    // stored. "1e9, -20" adds the point (1e9,-20) to the current list, while "1e9,
                    // abc" is dropped.
                    if (double.TryParse(pair[0], NumberStyles.Any, CultureInfo.InvariantCulture, out amplNum))
                    {
                        if (double.TryParse(pair[0], NumberStyles.Any, CultureInfo.InvariantCulture, out freqNum)
                            && double.TryParse(pair[1], NumberStyles.Any, CultureInfo.InvariantCulture, out amplNum))
                        {
                            if (putInUpper) xyList.Add(new XYPair(freqNum, amplNum));
                            else xyList2.Add(new XYPair(freqNum, amplNum));
                        }
                        continue;
                    }

                    // Criteria text maps to the enum; "enter" and any unrecognised text both give
                    // eEntering.
                    if (intestazione == "trigger criteria")
                    {
                        switch (contenuto)
                        {
                            case "leave":
                                m_fmtTrigCriteria.Value = FmtMaskTrigCriteria.eLeaving;
                                break;
                            case "inside":
                                m_fmtTrigCriteria.Value = FmtMaskTrigCriteria.eInside;
                                break;
                            case "outside":
                                m_fmtTrigCriteria.Value = FmtMaskTrigCriteria.eOutside;
                                break;
                            case "enterleave":
                                m_fmtTrigCriteria.Value = FmtMaskTrigCriteria.eEnterAndLeaving;
                                break;
                            case "leaveenter":
                                m_fmtTrigCriteria.Value = FmtMaskTrigCriteria.eLeaveAndEnter;
                                break;
                            case "enter":
                            default:
                                m_fmtTrigCriteria.Value = FmtMaskTrigCriteria.eEntering;
                                break;
                        }
                    }
                    else if (intestazione == "trigger type")
                    {
                        switch (contenuto)
                        {
                            case "lower":
                                m_fmtTrigMask.Value = FmtTriggerMask.eLower;
                                break;
                            case "both":
                                m_fmtTrigMask.Value = FmtTriggerMask.eBoth;
                                break;
                            case "upper":
                            default:
                                m_fmtTrigMask.Value = FmtTriggerMask.eUpper;
                                break;
                        }
                    }
                    else if (intestazione == "trigger delay")
                    {
                        // This parse, like the other scalar parses below, uses the current
                        // culture, whereas data rows above are parsed with the invariant culture.
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtTrigDelay.Value = amplNum;
                        }
                    }
                    else if (intestazione == "trigger delay state")
                    {
                        // Booleans are true only for the exact text "true" after lower-casing; any
                        // other value sets false.
                        m_fmtTrigDelayState.Value = (contenuto == "true");
                    }
                    else if (intestazione == "x relative")
                    {
                        // These flags decide where BuildFromXYImport stores the points after the
                        // loop, so their rows take effect wherever they appear in the file.
                        m_relativeToCF.Value = (contenuto == "true");
                    }
                    else if (intestazione == "y relative")
                    {
                        m_relativeToRL.Value = (contenuto == "true");
                    }
                    else if (intestazione == "x offset for upper mask")
                    {
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtXOffset[(int)Mask.eUpperMask].Value = amplNum;
                        }
                    }
                    else if (intestazione == "y offset for upper mask")
                    {
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtYOffset[(int)Mask.eUpperMask].Value = amplNum;
                        }
                    }
                    else if (intestazione == "x offset for lower mask")
                    {
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtXOffset[(int)Mask.eLowerMask].Value = amplNum;
                        }
                    }
                    else if (intestazione == "y offset for lower mask")
                    {
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtYOffset[(int)Mask.eLowerMask].Value = amplNum;
                        }
                    }
                    else if (intestazione == "mask hue")
                    {
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtDensityMaskHue.Value = amplNum;
                        }
                    }
                    else if (intestazione == "mask opacity")
                    {
                        if (double.TryParse(contenuto, out amplNum))
                        {
                            m_fmtDensityMaskOpacity.Value = amplNum;
                        }
                    }
                    else if (intestazione == "opacity preview")
                    {
                        m_fmtMaskOpacityPreview.Value = (contenuto == "true");
                    }
                    else if (intestazione == "mask name for upper mask")
                    {
                        // The stored name is the lower-cased value, so the original capitalisation
                        // is lost.
                        m_fmtMaskName[(int)Mask.eUpperMask].Value = contenuto;
                    }
                    else if (intestazione == "mask name for lower mask")
                    {
                        m_fmtMaskName[(int)Mask.eLowerMask].Value = contenuto;
                    }
                    else if (intestazione == "filter type")
                    {
                        // Filter names map to RtsaFilterType; any text not listed selects Kaiser.
                        IEnumParameter uFilter = DataDictionary.SafeGet<IEnumParameter>("RtsaRBWShape");
                        switch (contenuto)
                        {
                            case "gaussian": uFilter.Value = RtsaFilterType.eRtsaFilterGaussian; break;
                            case "flattop": uFilter.Value = RtsaFilterType.eRtsaFilterFlatTop; break;
                            case "blackmanharris": uFilter.Value = RtsaFilterType.eRtsaFilterBlackmanharris; break;
                            case "rectangular": uFilter.Value = RtsaFilterType.eRtsaFilterRectangular; break;
                            case "hanning": uFilter.Value = RtsaFilterType.eRtsaFilterHanning; break;
                            default: // kaiser
                                uFilter.Value = RtsaFilterType.eRtsaFilterKaiser; break;
                        }
                    }
                    else
                    {
                        // trigger qualified time and criteria

                        if (intestazione == "trigger qualified time1" && m_fmtTqtTime1 != null)
                        {
                            if (double.TryParse(contenuto, out amplNum))
                            {
                                m_fmtTqtTime1.Value = amplNum;
                            }
                        }
                        else if (intestazione == "trigger qualified time2" && m_fmtTqtTime2 != null)
                        {
                            if (double.TryParse(contenuto, out amplNum))
                            {
                                m_fmtTqtTime2.Value = amplNum;
                            }
                        }
                        else if (intestazione == "trigger qualified criteria" && m_fmtTqtCriteria != null)
                        {
                            // Criteria text maps to TimeQualifiedCriteria; "disabled" and any
                            // unrecognised text give Disabled.
                            switch (contenuto)
                            {
                                case "lessthantime1":
                                    m_fmtTqtCriteria.Value = TimeQualifiedCriteria.LessThanTime1;
                                    break;
                                case "morethantime1":
                                    m_fmtTqtCriteria.Value = TimeQualifiedCriteria.MoreThanTime1;
                                    break;
                                case "morethantime1lessthantime2":
                                    m_fmtTqtCriteria.Value = TimeQualifiedCriteria.MoreThanTime1LessThanTime2;
                                    break;
                                case "lessthantime1morethantime2":
                                    m_fmtTqtCriteria.Value = TimeQualifiedCriteria.LessThanTime1MoreThanTime2;
                                    break;
                                case "disabled":
                                default:
                                    m_fmtTqtCriteria.Value = TimeQualifiedCriteria.Disabled;
                                    break;
                            }
                        }
                        else throw new Exception("Import fmt : Don't understand \"" + intestazione + "\"");
                    }
                }

                // Only sections whose header was seen are built. A header with no data rows
                // produces an empty point list.
                if (gotUpper)
                {
                    BuildFromXYImport(xyList, (int)Mask.eUpperMask, 0);
                }

                if (gotLower)
                {
                    BuildFromXYImport(xyList2, (int)Mask.eLowerMask, 0);
                }
                m_fmtsetupChanged.Value = true;
            }
        }

        /// <summary>
        /// Writes imported points into the Rel or Abs lists chosen by the relative flags as they
        /// stand after parsing. It overwrites element 0 of the emptied list and inserts the rest in
        /// order, so at least one point is needed. The offset is added to every amplitude; Import
        /// passes 0.
        /// </summary>
        private void BuildFromXYImport(XYList xy, int mask, double offset)
        {
            double[] x, y;
            xy.toArray(out x, out y);

            if (m_relativeToCF.Value)
            {
                HppCclUtil.SetListValue(m_fmtRelFreqValues[mask], 0, x[0]);
            }
            else
            {
                HppCclUtil.SetListValue(m_fmtAbsFreqValues[mask], 0, x[0]);
            }

            if (m_relativeToRL.Value)
            {
                HppCclUtil.SetListValue(m_fmtRelAmplValues[mask], 0, ((y[0] + offset)));
            }
            else
            {
                HppCclUtil.SetListValue(m_fmtAbsAmplValues[mask], 0, ((y[0] + offset)));
            }

            // The frequency and amplitude inserts at the same index keep the two lists aligned
            // point for point.
            for (int j = 1; j < x.Length; j++)
            {
                if (m_relativeToCF.Value)
                {
                    HppCclUtil.InsertListValue(m_fmtRelFreqValues[mask], j, x[j]);
                }
                else
                {
                    HppCclUtil.InsertListValue(m_fmtAbsFreqValues[mask], j, x[j]);
                }
                if (m_relativeToRL.Value)
                {
                    HppCclUtil.InsertListValue(m_fmtRelAmplValues[mask], j, ((y[j] + offset)));
                }
                else
                {
                    HppCclUtil.InsertListValue(m_fmtAbsAmplValues[mask], j, ((y[j] + offset)));
                }
            }
        }

        /// <summary>
        /// Always writes the Abs lists, whatever the relative flags are. Callers empty the mask
        /// first, so overwriting slot 0 and inserting from 1 rebuilds the list with exactly
        /// x.Length points. Each amplitude is raised by the offset.
        /// </summary>
        private void BuildFromXY(double[] x, double[] y, int mask, double offset)
        {
            HppCclUtil.SetListValue(m_fmtAbsFreqValues[mask], 0, x[0]);
            HppCclUtil.SetListValue(m_fmtAbsAmplValues[mask], 0, (y[0] + offset));
            for (int i = 1; i < x.Length; i++)
            {
                HppCclUtil.InsertListValue(m_fmtAbsFreqValues[mask], i, x[i]);
                HppCclUtil.InsertListValue(m_fmtAbsAmplValues[mask], i, (y[i] + offset));
            }
        }

        /// <summary>
        /// Splits the XYList into parallel arrays and writes them through the array overload.
        /// </summary>
        private void BuildFromXY(XYList xy, int mask, double offset)
        {
            double[] x, y;
            xy.toArray(out x, out y);

            BuildFromXY(x, y, mask, offset);
        }

        /// <summary>
        /// Empties the mask, then takes trace data from Engine's user trace at the 0-based
        /// fromTrace, or else from XyDataCreationCallback. An XYList is built from that data, with
        /// the positive variant for every mask except the lower one. The points are stored in the
        /// Abs lists with 1 added to each amplitude.
        /// </summary>
        private void BuildFromTrace(int fromTrace, int mask, double refLev)
        {
            EmptyMask(mask);

            // Engine has the traces
            IXYData data = null;
            if (Engine != null)
            {
                data = Engine.UserTraces[fromTrace].Result;
            }
            else if (XyDataCreationCallback != null)
            {
                data = XyDataCreationCallback();
            }

            // Only the lower mask uses the non-positive variant; every other index, including the
            // upper, is positive.
            bool positive = (mask == (int)Mask.eLowerMask) ? false : true;

            XYList xy = new XYList((positive) ? 1000 : -1000);
            xy.Build(data, positive, 5, refLev);

            BuildFromXY(xy, mask, 1);
        }

        /// <summary>
        /// Resets both frequency lists and both amplitude lists of one 0-based mask. The Rel lists
        /// receive the Abs default value through the chained assignment.
        /// </summary>
        private void EmptyMask(int mask)
        {
            m_fmtAbsFreqValues[mask].Value = m_fmtRelFreqValues[mask].Value = m_fmtAbsFreqValues[mask].DefaultValue;
            m_fmtAbsAmplValues[mask].Value = m_fmtRelAmplValues[mask].Value = m_fmtAbsAmplValues[mask].DefaultValue;
        }

        /// <summary>
        /// Presets the mask, which also resets the shared trigger settings, then lays out four
        /// points around center at ±0.2 and ±0.1 of the span. For example, with center 1 GHz and
        /// span 100 MHz in absolute mode, the frequencies are 980, 990, 1010 and 1020 MHz.
        /// </summary>
        private void CreateNewMask(IDataDictionary data, int mask, double defaultSpan = 0)
        {
            PresetMask(mask);
            IFrequencyParameter pCenterFreq = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter pSpan = data.SafeGet<IFrequencyParameter>("Span");

            // set initial span
            double newMaskSpan = pSpan.Value;
            if (defaultSpan != 0)
            {
                newMaskSpan = defaultSpan;
            }

            IStringParameter windowName = data["ActiveWindowName"] as IStringParameter;
            IAmplitudeParameter pRefValue = data.SafeGet<IAmplitudeParameter>("YRefValue");
            IRelativeAmplitudeParameter yScalePerDiv;
            // When the active window's name contains "PVT" in any letter case, the PVT scale per
            // division replaces the normal Y scale.
            if (windowName != null && windowName.Value.ToUpper().Contains("PVT"))
            {
                yScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("PvtScalePerDivison");
            }
            else
            {
                yScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            }
            IBooleanParameter fmtsetupChanged = data.SafeGet<IBooleanParameter>("FmtSetupChanged");

            double[] freqMaskValues = new double[4];
            double[] amplMaskValuess = new double[4];
            // In relative mode the frequencies are offsets from center, for example -20, -10, +10
            // and +20 MHz for a 100 MHz span.
            if (m_relativeToCF.Value)
            {
                freqMaskValues[0] = -newMaskSpan * .2;
                freqMaskValues[1] = -newMaskSpan * .1;
                freqMaskValues[2] = +newMaskSpan * .1;
                freqMaskValues[3] = +newMaskSpan * .2;
            }
            else
            {
                freqMaskValues[0] = pCenterFreq.Value - newMaskSpan * .2;
                freqMaskValues[1] = pCenterFreq.Value - newMaskSpan * .1;
                freqMaskValues[2] = pCenterFreq.Value + newMaskSpan * .1;
                freqMaskValues[3] = pCenterFreq.Value + newMaskSpan * .2;
            }

            // Index 0 gets a shape dipping from 0 down to -3 divisions and back; every other index
            // gets a shape rising from -10 to -7 divisions and back. With a 10 dB/div scale, that
            // gives 0, -30, -30, 0 and -100, -70, -70, -100. In absolute mode the reference level
            // is added to each value.
            if (m_relativeToRL.Value)
            {
                if (mask == 0)
                {
                    amplMaskValuess[0] = 0;
                    amplMaskValuess[1] = yScalePerDiv.Value * (-3);
                    amplMaskValuess[2] = yScalePerDiv.Value * (-3);
                    amplMaskValuess[3] = 0;
                }
                else
                {
                    amplMaskValuess[0] = yScalePerDiv.Value * (-10);
                    amplMaskValuess[1] = yScalePerDiv.Value * (-7);
                    amplMaskValuess[2] = yScalePerDiv.Value * (-7);
                    amplMaskValuess[3] = yScalePerDiv.Value * (-10);
                }
            }
            else
            {
                if (mask == 0)
                {
                    amplMaskValuess[0] = pRefValue.Value;
                    amplMaskValuess[1] = pRefValue.Value - yScalePerDiv.Value * 3;
                    amplMaskValuess[2] = pRefValue.Value - yScalePerDiv.Value * 3;
                    amplMaskValuess[3] = pRefValue.Value;
                }
                else
                {
                    amplMaskValuess[0] = pRefValue.Value - yScalePerDiv.Value * 10;
                    amplMaskValuess[1] = pRefValue.Value - yScalePerDiv.Value * 7;
                    amplMaskValuess[2] = pRefValue.Value - yScalePerDiv.Value * 7;
                    amplMaskValuess[3] = pRefValue.Value - yScalePerDiv.Value * 10;
                }
            }

            // Slot 0 is overwritten and slots 1 to 3 are inserted into the list chosen by the
            // relative flags, leaving exactly four points after the preset.
            HppCclUtil.SetListValue((m_relativeToCF.Value ? m_fmtRelFreqValues[mask] : m_fmtAbsFreqValues[mask]), 0, freqMaskValues[0]);
            HppCclUtil.SetListValue((m_relativeToRL.Value ? m_fmtRelAmplValues[mask] : m_fmtAbsAmplValues[mask]), 0, amplMaskValuess[0]);
            for (int i = 1; i < freqMaskValues.Length; i++)
            {
                HppCclUtil.InsertListValue((m_relativeToCF.Value ? m_fmtRelFreqValues[mask] : m_fmtAbsFreqValues[mask]), i, freqMaskValues[i]);
                HppCclUtil.InsertListValue((m_relativeToRL.Value ? m_fmtRelAmplValues[mask] : m_fmtAbsAmplValues[mask]), i, amplMaskValuess[i]);
            }
        }

        /// <summary>
        /// SCPI OFFSet:X: stores the value for mask suffix-1.
        /// </summary>
        private void XOffsetCmd(int mask, double val)
        {
            m_fmtXOffset[mask - 1].Value = val;
        }

        /// <summary>
        /// Reports the minimum or maximum bound of mask suffix-1's X offset on request; for the
        /// default case, or when the optional argument is omitted, it reports the current value
        /// rather than the parameter's default.
        /// </summary>
        private double XOffsetQuery(int mask, QueryParameterValue defMinMax)
        {
            double retVal;
            switch (defMinMax)
            {
                case QueryParameterValue.ApMinimum:
                    retVal = m_fmtXOffset[mask - 1].MinValue;
                    break;
                case QueryParameterValue.ApMaximum:
                    retVal = m_fmtXOffset[mask - 1].MaxValue;
                    break;
                case QueryParameterValue.ApDefault:
                default:
                    retVal = m_fmtXOffset[mask - 1].Value;
                    break;
            }
            return retVal;
        }

        private void YOffsetCmd(int mask, double val)
        {
            m_fmtYOffset[mask - 1].Value = val;
        }

        /// <summary>
        /// Same selection for the Y offset: the bound on request, otherwise the current value.
        /// </summary>
        private double YOffsetQuery(int mask, QueryParameterValue defMinMaxSuffix)
        {
            double retVal;
            switch (defMinMaxSuffix)
            {
                case QueryParameterValue.ApMinimum:
                    retVal = m_fmtYOffset[mask - 1].MinValue;
                    break;
                case QueryParameterValue.ApMaximum:
                    retVal = m_fmtYOffset[mask - 1].MaxValue;
                    break;
                case QueryParameterValue.ApDefault:
                default:
                    retVal = m_fmtYOffset[mask - 1].Value;
                    break;
            }
            return retVal;
        }

        #region IDisposable Members

        /// <summary>
        /// Removes the "Fmt" entry only when it still refers to this instance, so a newer instance
        /// registered under the same key is left in place.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            if (DataDictionary != null && DataDictionary["Fmt"] == this)
            {
                DataDictionary.Remove("Fmt");
            }
        }

        /// <summary>
        /// Override hook for subclasses; this class has nothing of its own to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }

        #endregion
    }
}
