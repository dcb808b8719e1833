/*
 * Defines the multicarrier spurious emission measurement and the state factory that holds its
 * per-range offset settings. McSpur's constructor creates a limit preset over the shared data
 * dictionary and registers a SCPI immediate action that runs that preset. Its overrides install
 * trigger parameters, trigger dependencies and McSpurStateFactory. McSpurStateFactory builds
 * per-range arrays for frequency type, offset start/stop frequency and offset side, each sized to
 * the spurious range count, plus list parameters that expose the two enum arrays to the SCPI
 * layer.
 */
using System;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Measurements.MultiCarrier;
using BriroDor.Types;
using Xsa.Measurement.Core;
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using StringParam = Keysight.SA.Data.StringParameter;
using Keysight.Ccl.Api.UI.Scpi;
using ListParameter = Keysight.SA.Data.ListParameter;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// This is the instrument for spurious emission measurement for multicarrier
    /// </summary>
    public class McSpur : SpuriousEmissionMeasurement
    {
        /// <summary>
        /// Created once in the constructor from the parent and the dictionary; it is the object the
        /// immediate action below calls.
        /// </summary>
        McLimitPreset _limitPreset;
        /// <summary>
        /// Initializes a new instance of the <see cref="McSpur"/> class.
        /// </summary>
        /// <param name="parent">The application owning this measurement</param>
        public McSpur(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
            // create the preset implementation
            _limitPreset = new McLimitPreset(parent, _dataDictionary);
            // Runs after _limitPreset is set, so the callback registered here finds a preset when
            // it is invoked.
            InitializeMcComponent();
        }

        /// <summary>
        /// This method initializes the component related to MC Spur.
        /// </summary>
        protected void InitializeMcComponent()
        {
            // sets configure carr cmd on 'Spurious:MCond'
            var mcAction = new ImmediateAction();
            // The action is stored in the dictionary under this key and bound to the SCPI command,
            // so sending the command invokes the callback, which calls LimitPresetSpur.
            _dataDictionary.Add("ApplyCarrConfToRangeTableForSpur", mcAction);
            this.ScpiExtender.SetImmediateActionCommand(mcAction, "[:SENSe]:SPURious:MCONdition:IMMediate");
            mcAction.CallbackDelegate = new Action(() =>
            {
                // When 'MCSPUR' is executed, call this method
                _limitPreset.LimitPresetSpur();
            });
        }

        /// <summary>
        /// Section for code specific to the Multicarrier Spurious Emission
        /// </summary>
        /// <param name="manager">The state factory manager</param>
        protected override void AddTriggerParameFactory(StateFactoryManager manager)
        {
            // The factory is added with true as the second argument, like the other factory in
            // this file. BBIQ support comes from the measurement configuration, and the source
            // array holds one default-valued element.
            manager.Add(
                new TriggerParamFactory(
                    true,
                    _dataDictionary,
                    this.ScpiName,
                    true,
                    true,
                    MeasConfig.SupportBBIQ,
                    new TriggerSource[1],
                    Types.PeriodTrigSyncSource.Internal,
                    false,
                    true,
                    false),
                true);

            // Event wiring is created after the trigger factory has been added, over the same
            // dictionary and events manager.
            _triggerParamEvents = new TriggerParamEvents(this._dataDictionary, this.EventsManager);
        }

        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(this.DependencyResolver, this._dataDictionary, true, true, true, true);
        }

        /// <summary>
        /// Method to create the data object.
        /// </summary>
        /// <param name="manager">The state factory manager</param>
        protected override void CreateDataObject(StateFactoryManager manager)
        {
            // Base data objects are created first. The MC state factory then receives the platform
            // database from the dictionary, which it uses for its frequency limits.
            base.CreateDataObject(manager);
            manager.Add(new McSpurStateFactory(_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")), true);
        }
    }

    /// <summary>
    /// State Factory for MC Spur
    /// </summary>
    internal class McSpurStateFactory : StateFactoryBase
    {
        // Frequency parameter per range
        private IEnumParameterArray<McFrequencyType> _frequencyType;
        private IListParameter _frequencyTypeList;
        /// <summary>
        /// Per-range offset start and stop frequencies; the loop in the constructor binds each
        /// element's RPG and step providers to its start/stop pair.
        /// </summary>
        private IFrequencyParameterArray _offsetStartFreq;
        private IFrequencyParameterArray _offsetStopFreq;
        private IEnumParameterArray<McOffsetSide> _offsetSide;
        private IListParameter _offsetSideList;

        /// <summary>
        /// Initializes a new instance of the <see cref="McSpurStateFactory" /> class.
        /// </summary>
        /// <param name="pdb">The pdb.</param>
        public McSpurStateFactory(Hashtable pdb) : base("McSpurStateFactory")
        {
            // Every range starts as Absolute. Save/recall restores this array from instrument
            // state, while the list parameters use TransparentForNonRaw.
            _frequencyType = EnumParameterArray<McFrequencyType>.EasyCreateEnumParameterArray(
                    McFrequencyType.Absolute,
                    true);
            _frequencyType.Key = "McSpurFrequencyTypeArray";
            _frequencyType.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            _frequencyType.DefaultValue = McFrequencyType.Absolute;
            _frequencyType.SaveRecallType = SettingSaveRecallTypes.RecallfromInstrumentState;

            _frequencyTypeList = new ListParameter();
            _frequencyTypeList.Key = "McSpurFrequencyTypeList";
            _frequencyTypeList.SaveRecallType = SettingSaveRecallTypes.TransparentForNonRaw;
            // Creat a list parameter for enum parameter get set for the scpi extender
            _frequencyTypeList.ElementType = _frequencyType[0];
            // The list value is built from the array's contents at this point, before the
            // per-range default overrides at the end of the constructor.
            _frequencyTypeList.Value = ParameterUtility.GetListValueFromEnumParamArray<McFrequencyType>(_frequencyType);

            _offsetStartFreq = new FrequencyParameterArray();
            _offsetStartFreq.Key = "McSpurOffsetStartFreqArray";
            _offsetStartFreq.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            // Start limits run from FreqMin to FreqMax minus c_MinSpan, and stop limits from
            // FreqMin plus c_MinSpan to FreqMax, so each bound leaves room for a pair at least
            // c_MinSpan apart.
            _offsetStartFreq.MinimumValue = (double)pdb["FreqMin"];
            _offsetStartFreq.MaximumValue = (double)pdb["FreqMax"] - SpuriousEmissionRangeParamStateFactory.c_MinSpan;
            _offsetStartFreq.DefaultValue = 30e6;
            _offsetStartFreq.SaveRecallType = SettingSaveRecallTypes.RecallfromInstrumentState;

            _offsetStopFreq = new FrequencyParameterArray();
            _offsetStopFreq.Key = "McSpurOffsetStopFreqArray";
            _offsetStopFreq.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            _offsetStopFreq.MinimumValue = (double)pdb["FreqMin"] + SpuriousEmissionRangeParamStateFactory.c_MinSpan;
            _offsetStopFreq.MaximumValue = (double)pdb["FreqMax"];
            _offsetStopFreq.DefaultValue = 30e6;
            _offsetStopFreq.SaveRecallType = SettingSaveRecallTypes.RecallfromInstrumentState;

            // For each index i, the start element and the stop element get RPG and step providers
            // built over the same start/stop pair of index i.
            for (int i=0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                _offsetStartFreq[i].DisplayName = "Offset Start Freq";
                _offsetStartFreq[i].FormatString = "{0:A13}Hz";
                _offsetStartFreq[i].RpgProvider = new StartStopFrequencyRpgProvider(_offsetStartFreq[i], _offsetStopFreq[i]);
                _offsetStartFreq[i].StepProvider = new StartStopFrequencyStepProvider(_offsetStartFreq[i], _offsetStopFreq[i]);

                _offsetStopFreq[i].DisplayName = "Offset Stop Freq";
                _offsetStopFreq[i].FormatString = "{0:A13}Hz";
                _offsetStopFreq[i].RpgProvider = new StartStopFrequencyRpgProvider(_offsetStartFreq[i], _offsetStopFreq[i]);
                _offsetStopFreq[i].StepProvider = new StartStopFrequencyStepProvider(_offsetStartFreq[i], _offsetStopFreq[i]);
            }

            _offsetSide = EnumParameterArray<McOffsetSide>.EasyCreateEnumParameterArray(McOffsetSide.Positive, true);
            _offsetSide.Key = "McSpurOffsetSideArray";
            _offsetSide.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            _offsetSide.DefaultValue = McOffsetSide.Positive;
            _offsetSide.SaveRecallType = SettingSaveRecallTypes.RecallfromInstrumentState;

            _offsetSideList = new ListParameter();
            _offsetSideList.Key = "McSpurOffsetSideList";
            _offsetSideList.SaveRecallType = SettingSaveRecallTypes.TransparentForNonRaw;
            // Creat a list parameter for enum parameter get set for the scpi extender
            _offsetSideList.ElementType = _offsetSide[0];
            _offsetSideList.Value = ParameterUtility.GetListValueFromEnumParamArray<McOffsetSide>(_offsetSide);


            // setting up ranges defaults to satisfy GS tests
            _offsetStartFreq[0].DefaultValue = 10e6;
            _offsetStartFreq[1].DefaultValue = 20e6;

            _offsetStopFreq[0].DefaultValue = 20e6;

            _offsetSide[0].DefaultValue = McOffsetSide.Negative;
            _offsetSide[1].DefaultValue = McOffsetSide.Negative;
        }
    }
}
