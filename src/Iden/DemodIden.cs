/*
 * Sets up and runs a demodulation measurement on top of the VSA demod base. It registers its state
 * factories and routes the preset-to-standard action to Preset. It also registers dependency
 * entries so that changes to slot format, carrier configuration, the BER test flag, result length
 * and playback recompute center frequency, span, result length, search length, carrier index and
 * trigger type. Most dependency classes keep a target parameter and, when the resolver calls
 * Adjust or FirstChange, read other dictionary entries and write that target. Average, span and
 * trigger defaults are written before initialization, and the trigger defaults are written again
 * on the first Start only.
 */
using System;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;
using Common.DR;
using Xsa.Measurement.Core;


//------------------------------------------------------------------------------------------
namespace BriroDor.Measurements.Iden
{
    public class DemodIdenMeasurement : VsaDemodMeasurementBase
    {
        /// <summary>
        /// Passed to the base constructor together with the display name and the short code string.
        /// </summary>
        public static readonly string MeasName = "Iden";
        /// <summary>
        /// Cleared by the first Start, so InitializeTrigger runs there once per instance; it is
        /// read and written only under _ctrlSync.
        /// </summary>
        private bool _firstStart = true;

        public DemodIdenMeasurement(PhysicsRequestFactory phys, IApplication parentApp, IMessageService msgService, MeasConfig measConfig)
            : base(phys, parentApp, msgService, "iDEN Demod", MeasName, "IDEMod", measConfig)
        {
            HelpContext = 24712;
        }

        //------------------------------------------------------------------------------------------
        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            // The base factories are registered before the two added here, and the preset action
            // is looked up only after both are added.
            base.CreateStateFactory(factoryManager);
            DemodIdenStateFactory demodIdenStateFactory = new DemodIdenStateFactory(this);

            factoryManager.Add(demodIdenStateFactory, true);

            SharedIdenStateFactory sharedIdenStateFactory = new SharedIdenStateFactory();
            factoryManager.Add(sharedIdenStateFactory, true);
            // If the entry is missing or is not a VsaImmediateAction, the as-cast gives null and
            // the subscription below throws NullReferenceException.
            VsaImmediateAction presetAction = DataDictionary[NameStringDemodIden.PresetToStd] as VsaImmediateAction;
            presetAction.OnAction += OnPresetToStd;
        }

        /// <summary>
        /// The preset-to-standard action runs the inherited Preset and nothing else.
        /// </summary>
        private void OnPresetToStd()
        {
            Preset();
        }

        /// <summary>
        /// Each entry names the keys it depends on. ResLen depends on TestBer and SlotFormat, and
        /// SearchLen depends on TestBer, ResLen and SlotFormat. A BER toggle therefore reaches both
        /// lengths, and a result length change reaches the search length.
        /// </summary>
        protected override void ConnectRelatedDataObjects()
        {
            base.ConnectRelatedDataObjects();

            IEnumParameter avgMode = DataDictionary[NameStringNewMeas.AvgType] as IEnumParameter;
            DependencyResolver.Add(new AvgTypeNoTimeDepInfo(avgMode));

            // TestBer and SlotFormat are registered with an empty dependency list, so no other
            // entry drives them; they appear here as sources that later entries name.
            DependencyResolver.Add(new SlotDepInfo(DataDictionary.SafeGet<IParameter>(NameStringDemodIden.TestBer)));
            DependencyResolver.Add(new SlotDepInfo(DataDictionary.SafeGet<IParameter>(NameStringSharedIden.SlotFormat)));
            DependencyResolver.Add(new ResLenDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringDemodIden.ResLen), new string[]{ NameStringDemodIden.TestBer, NameStringSharedIden.SlotFormat }));
            DependencyResolver.Add(new SearchLenDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringDemodIden.SearchLen), new string[]{ NameStringDemodIden.TestBer, NameStringDemodIden.ResLen, NameStringSharedIden.SlotFormat }));
            // CarrierConfig is the source named by center frequency, span and both carrier index
            // entries below.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringSharedIden.CarrierConfig)));
            DependencyResolver.Add(new CenterFrequencyDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.InputCenter), new string[] { NameStringSharedIden.SlotFormat, NameStringSharedIden.CarrierConfig}));
            DependencyResolver.Add(new SpanDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.InputSpan), new string[] { NameStringSharedIden.SlotFormat, NameStringSharedIden.CarrierConfig }));

            // Kept in a local so the WCarrier entry can list it by its Name next to CarrierConfig.
            UIWiDENCarrierDepInfo widenUi = new UIWiDENCarrierDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringDemodIden.UIWCarrier), new string[] { NameStringSharedIden.CarrierConfig });
            DependencyResolver.Add(widenUi);
            DependencyResolver.Add(new WiDENCarrierDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringDemodIden.WCarrier), new string[] { NameStringSharedIden.CarrierConfig, widenUi.Name }));
            
	    DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringRecord.PlaybackOn)));            
            // Both trigger type entries share one dependency list, so a change to playback or slot
            // format reaches the live trigger and the record trigger alike.
            string[] trigTypeDependOn = new string[] { NameStringRecord.PlaybackOn, NameStringSharedIden.SlotFormat };
            DependencyResolver.Add(new IdenDemodTriggerTypeDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.TriggerType), trigTypeDependOn));
            DependencyResolver.Add(new IdenDemodRecTriggerTypeDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringRecord.RecTrigType), trigTypeDependOn));
        
	}

        //------------------------------------------------------------------------------------------

        protected override void OnAppPresetted(object sender, EventArgs e)
        {
            // The base preset runs first, and then the three test flags go back to their own
            // defaults.
            base.OnAppPresetted(sender, e);

            IBooleanParameter testBer = DataDictionary[NameStringDemodIden.TestBer] as IBooleanParameter;
            testBer.Value = testBer.DefaultValue;

            IBooleanParameter testEvm = DataDictionary[NameStringDemodIden.TestEvm] as IBooleanParameter;
            testEvm.Value = testEvm.DefaultValue;

            IBooleanParameter testPvt = DataDictionary[NameStringDemodIden.TestPvt] as IBooleanParameter;
            testPvt.Value = testPvt.DefaultValue;
        }

        /// <summary>
        /// Read fresh from the dictionary on each access; ResLenDepInfo uses it to choose the
        /// result length default.
        /// </summary>
        internal bool BerTestOn
        {
            get
            {
                IBooleanParameter testBer = DataDictionary[NameStringDemodIden.TestBer] as IBooleanParameter;
                return testBer.Value;
            }
        }

        internal bool EvmTestOn
        {
            get
            {
                IBooleanParameter testEvm = DataDictionary[NameStringDemodIden.TestEvm] as IBooleanParameter;
                return testEvm.Value;
            }
        }

        internal bool PvtTestOn
        {
            get
            {
                IBooleanParameter testPvt = DataDictionary[NameStringDemodIden.TestPvt] as IBooleanParameter;
                return testPvt.Value;
            }
        }

        private bool IsInboundRandom
        {
            get { return IdenHelper.IsInboundRandom(DataDictionary); }
        }

        private bool IsInboundReserved
        {
            get { return IdenHelper.IsInboundReserved(DataDictionary);}
        }

        private bool IsOutbound
        {
            get { return IdenHelper.IsOutbound(DataDictionary); }
        }

        /// <summary>
        /// Takes the same lock as Start, so these defaults and Start's first-start trigger reset
        /// never interleave. The lock is reentrant, so nested calls on the same thread do not
        /// block.
        /// </summary>
        private void InitializeMeas()
        {
            lock (_ctrlSync)
            {
                InitializeAverage();
                InitializeSpan();
                InitializeTrigger();
            }
        }

        /// <summary>
        /// Each setting writes DefaultValue first and then copies it into Value, so a later reset
        /// to default gives these same values. Averaging is enabled, with exponential mode and the
        /// RmsExp inner style.
        /// </summary>
        internal void InitializeAverage()
        {
            //Average
            IBooleanParameter avgEnableParam = DataDictionary[NameStringNewMeas.AvgEnable] as IBooleanParameter;
            avgEnableParam.DefaultValue = true;
            avgEnableParam.Value = avgEnableParam.DefaultValue;


            IIntParameter numAverageParam = DataDictionary[NameStringMeas.NumberOfAverages] as IIntParameter; //avg
            // The count comes from IdenHelper instead of a literal, so changing it there changes
            // both the default and the current value.
            numAverageParam.DefaultValue = IdenHelper.DefaultAverageNum;
            numAverageParam.Value = numAverageParam.DefaultValue;

            IEnumParameter avgModeParam = DataDictionary[NameStringNewMeas.AvgMode] as IEnumParameter;
            avgModeParam.DefaultValue =  BriroDor.Measurements.VSA.AvgMode.Exponential;
            avgModeParam.Value = avgModeParam.DefaultValue;

            IEnumParameter avgInner = DataDictionary[NameStringMeas.AverageType] as IEnumParameter;
            avgInner.DefaultValue = (object) AverageStyle.RmsExp;
            avgInner.Value = avgInner.DefaultValue;
        }

        /// <summary>
        /// The default is computed from the current dictionary contents, so it depends on settings
        /// made before this call.
        /// </summary>
        internal void InitializeSpan()
        {
            IFrequencyParameter span = DataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
            span.DefaultValue = IdenHelper.DefaultSpan(DataDictionary);
            span.Value = span.DefaultValue;
        }

        /// <summary>
        /// Two parallel trigger setups are written. The record trigger (RecTrig*) comes first, then
        /// the measurement video trigger (TriggerVid*). Both get the same delay and holdoff values,
        /// but the holdoff type is Above for record and Below for video.
        /// </summary>
        internal void InitializeTrigger()
        {
            IDataDictionary dataDic = DataDictionary;

            IEnumParameter trigType = dataDic[NameStringRecord.RecTrigType] as IEnumParameter;
            // GetTriggerType is called again for the measurement trigger type below with the same
            // dictionary, so both trigger types start with the same style.
            trigType.DefaultValue = IdenHelper.GetTriggerType(DataDictionary);
            trigType.Value = trigType.DefaultValue;

            IBooleanParameter dParam = dataDic[NameStringRecord.RecTrigDelayEnable] as IBooleanParameter;
            dParam.DefaultValue = true;
            dParam.Value = dParam.DefaultValue;

            IDoubleParameter dDelayMxaParam = dataDic[NameStringRecord.RecTrigDelayMxa] as IDoubleParameter;
            dDelayMxaParam.DefaultValue = IdenHelper.DefaultTrigDelay;
            dDelayMxaParam.Value = dDelayMxaParam.DefaultValue;

            dParam = dataDic[NameStringRecord.RecTrigHoldoffEnable] as IBooleanParameter;
            dParam.DefaultValue = true;
            dParam.Value = dParam.DefaultValue;
            
            IEnumParameter dHoldoff = dataDic[NameStringRecord.RecTrigHoldoffType] as IEnumParameter;
            dHoldoff.DefaultValue = TriggerHoldoffType.Above;
            dHoldoff.Value = dHoldoff.DefaultValue;

            IDoubleParameter dHoldoffMxaParam = dataDic[NameStringRecord.RecTrigHoldoffMxa] as IDoubleParameter;
            dHoldoffMxaParam.DefaultValue = IdenHelper.DefaultTrigHoldOff;
            dHoldoffMxaParam.Value = dHoldoffMxaParam.DefaultValue;


            // The trigType local is reused here for the measurement trigger type.
            trigType = dataDic[NameStringMeas.TriggerType] as IEnumParameter;
            trigType.DefaultValue = IdenHelper.GetTriggerType(DataDictionary);
            trigType.Value = trigType.DefaultValue;

            dParam = dataDic[NameStringNewMeas.TriggerVidDelayEnable] as IBooleanParameter;
            dParam.DefaultValue = true;
            dParam.Value = dParam.DefaultValue;

            dDelayMxaParam = dataDic[NameStringNewMeas.TriggerVidDelay] as IDoubleParameter;
            dDelayMxaParam.DefaultValue = IdenHelper.DefaultTrigDelay;
            dDelayMxaParam.Value = dDelayMxaParam.DefaultValue;

            dParam = dataDic[NameStringNewMeas.TriggerVidHoldoffEnable] as IBooleanParameter;
            dParam.DefaultValue = true;
            dParam.Value = dParam.DefaultValue;

            dHoldoff = dataDic[NameStringNewMeas.TriggerVidHoldoffType] as IEnumParameter;
            dHoldoff.DefaultValue = TriggerHoldoffType.Below;
            dHoldoff.Value = dHoldoff.DefaultValue;

            dHoldoffMxaParam = dataDic[NameStringNewMeas.TriggerVidHoldoff] as IDoubleParameter;
            dHoldoffMxaParam.DefaultValue = IdenHelper.DefaultTrigHoldOff;
            dHoldoffMxaParam.Value = dHoldoffMxaParam.DefaultValue;
        }

        //------------------------------------------------------------------------------------------
        //IMeasurement Members
        //------------------------------------------------------------------------------------------
        public override void MeasurementBeforeInitialize()
        {
            // Called before initialization, so average, span and trigger defaults are in place
            // when initialization runs.
            InitializeMeas();
        }

        /// <summary>
        /// The trigger defaults are applied on the first start only, so trigger edits made before
        /// a later start are kept.
        /// </summary>
        public override void Start()
        {
            // Only the first-start check and the trigger reset are under the lock. base.Start runs
            // outside it, so the lock is not held for the whole start.
            lock(_ctrlSync)
            {
                if(_firstStart)
                {
                    _firstStart = false;
                    InitializeTrigger();
                }
            }
            base.Start();

        }
        protected override void InitiliazeSummaryResults()
        {
            // The base summaries are added first, then six more with indexes 1 through 6.
            base.InitiliazeSummaryResults();

            AddSummaryResult(1, "MQAM Summary1");
            AddSummaryResult(2, "BER Overall Summary1");
            AddSummaryResult(3, "Comp Error Summary1");
            AddSummaryResult(4, "PvT Summary1");
            AddSummaryResult(5, "BER Slot Summary Errors1");
            AddSummaryResult(6, "Subchan Error Summary1");
        }
        //------------------------------------------------------------------------------------------
        // Derived classes can override this to parse the input string to get a double result
        //------------------------------------------------------------------------------------------
        protected override bool ParseStringResultToDouble( string stringResult, out double doubleResult)
        {
            // Enum.Parse is case-sensitive and throws on null, empty or unknown names. Any such
            // exception is swallowed, and NaN with false is returned. Numeric strings also parse:
            // "2" gives 2 even if no member has that value.
            try
            {
                IdenSubchan subchan = (IdenSubchan)Enum.Parse(typeof(IdenSubchan), stringResult);
                // The result is the member's integer value, so a name such as a defined member
                // maps to its enum number as a double.
                doubleResult = (int)subchan;
                return true;
            }
            catch (Exception)
            {
            }

            doubleResult = double.NaN;
            return false;
        }
    }

    /// <summary>
    /// Sets the center frequency from IdenHelper whenever slot format or carrier configuration
    /// changes.
    /// </summary>
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        DemodIdenMeasurement _meas;
        public CenterFrequencyDepInfo(DemodIdenMeasurement meas, IParameter targetVal, string[] dependsOn)
            : base(targetVal, meas.DataDictionary, dependsOn, targetVal.Key)
        {
            _name = "DemodIdenCenterFrequencyDepInfo";
            _meas = meas;
        }

        public override void Adjust()
        {
            // Acts only when the resolver reports an instigator. Unlike SpanDepInfo it writes
            // Value alone and leaves DefaultValue as it was.
            if (_dependencyResolver.Instigator != null)
            {
                _externalObj.Value = IdenHelper.GetCenterFrequency(_data);
            }
        }
 
        
    }

    /// <summary>
    /// Recomputes span from slot format and carrier configuration on every Adjust, with no
    /// instigator check.
    /// </summary>
    public class SpanDepInfo : DataObjDepInfo
    {
        DemodIdenMeasurement _meas;

        public SpanDepInfo(DemodIdenMeasurement meas, IParameter targetVal, string[] dependsOn) : 
            base(targetVal, meas.DataDictionary, dependsOn,targetVal.Key)
        {
            _name = "DemodIdenSpanDepInfo";
            _meas = meas;
        }

        public override void Adjust()
        {

            // DefaultValue and Value are both overwritten, so any span the user set is replaced
            // whenever a dependency changes.
            _externalObj.DefaultValue = IdenHelper.GetSpan(_data);
            _externalObj.Value = _externalObj.DefaultValue;
        }
    }

    /// <summary>
    /// Has an empty dependency list and no Adjust override, so the base behavior applies to its
    /// parameter.
    /// </summary>
    public class SlotDepInfo: DataObjDepInfo
    {

        public SlotDepInfo(IParameter targetVal) :
                base(targetVal, new String[0], targetVal.Key)
        {
        }

    }

    /// <summary>
    /// Keeps the UI carrier index within the set allowed by the current carrier configuration, and
    /// applies the limit after both Adjust and FirstChange.
    /// </summary>
    public class UIWiDENCarrierDepInfo : DataObjDepInfo
    {
        DemodIdenMeasurement _meas;
        IEnumParameter _carrier;
        public UIWiDENCarrierDepInfo(DemodIdenMeasurement meas, IParameter targetVal, string[] dependsOn)
            : base(targetVal, meas.DataDictionary, dependsOn, targetVal.Key)
        {
            _name = "UIWiDENCarrierDepInfo";
            _meas = meas;
            // Looked up once at construction, so the CarrierConfig entry must already exist when
            // this object is created.
            _carrier = _data[NameStringSharedIden.CarrierConfig] as IEnumParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            Limit();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            Limit();
        }

        /// <summary>
        /// An out-of-range value first falls back to PreviousValue, and then to 0 if that is out of
        /// range too. For example, under W75kHz the allowed range is 0..2: a value of 3 with
        /// previous 1 becomes 1, and with previous 5 it becomes 0.
        /// </summary>
        private void Limit()
        {
            // The direct cast throws InvalidCastException if the target is not an integer
            // parameter.
            IIntParameter widenParam = (IIntParameter)_externalObj;
            WidenCarrierConfig val = (WidenCarrierConfig)_carrier.Value;
            switch (val)
            {
                case WidenCarrierConfig.W50kHz:
                    {
                        if (widenParam.Value < 0 || widenParam.Value > 1)
                        {
                            widenParam.Value = widenParam.PreviousValue;
                        }
                        if (widenParam.Value < 0 || widenParam.Value > 1)
                        {
                            widenParam.Value = 0;
                        }
                        break;
                    }
                case WidenCarrierConfig.W75kHz:
                    {
                        if (widenParam.Value < 0 || widenParam.Value > 2)
                        {
                            widenParam.Value = widenParam.PreviousValue;
                        }
                        if (widenParam.Value < 0 || widenParam.Value > 2)
                        {
                            widenParam.Value = 0;
                        }
                        break;
                    }
                case WidenCarrierConfig.W100kHz:
                    {
                        if (widenParam.Value < 0 || widenParam.Value > 3)
                        {
                            widenParam.Value = widenParam.PreviousValue;
                        }
                        if (widenParam.Value < 0 || widenParam.Value > 3)
                        {
                            widenParam.Value = 0;
                        }
                        break;
                    }
                // Only 0 and 3 are allowed here, not a range, so values such as 1 or 2 fall back.
                case WidenCarrierConfig.W50kHzOuter:
                    {
                        if (widenParam.Value != 0 && widenParam.Value != 3)
                        {
                            widenParam.Value = widenParam.PreviousValue;
                        }
                        if (widenParam.Value != 0 && widenParam.Value != 3)
                        {
                            widenParam.Value = 0;
                        }
                        break;
                    }
                // W25kHz and any unlisted configuration allow only index 0.
                case WidenCarrierConfig.W25kHz:
                default:
                    {
                        if (widenParam.Value != 0)
                        {
                            widenParam.Value = 0;
                        }
                        break;
                    }
            }



        }
    }

    /// <summary>
    /// Copies the UI carrier index into WCarrier, with a remapping for W50kHzOuter only.
    /// </summary>
    public class WiDENCarrierDepInfo : DataObjDepInfo
    {
        DemodIdenMeasurement _meas;
        IEnumParameter _carrier;
        IIntParameter _UICarrier;
        public WiDENCarrierDepInfo(DemodIdenMeasurement meas, IParameter targetVal, string[] dependsOn)
            : base(targetVal, meas.DataDictionary, dependsOn, targetVal.Key)
        {
            _name = "WiDENCarrierDepInfo";
            _meas = meas;
            _carrier = _data[NameStringSharedIden.CarrierConfig] as IEnumParameter;
            _UICarrier = _data[NameStringDemodIden.UIWCarrier] as IIntParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            Limit();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            Limit();
        }

        private void Limit()
        {

            IIntParameter widenParam = (IIntParameter)_externalObj;
            WidenCarrierConfig val = (WidenCarrierConfig)_carrier.Value;
            switch (val)
            {
                // UI index 3 maps to 1 and every other value is copied. Together with the UI
                // entry's {0, 3} limit for this configuration, WCarrier becomes 0 or 1.
                case WidenCarrierConfig.W50kHzOuter:
                    {
                        if (_UICarrier.Value == 3)
                        {
                            widenParam.Value = 1;
                        }
                        else
                        {
                            widenParam.Value = _UICarrier.Value;
                        }
                        break;
                    }
                default:
                    {
                        widenParam.Value = _UICarrier.Value;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Keeps the search length at or above a minimum derived from the result length.
    /// </summary>
    public class SearchLenDepInfo : DataObjDepInfo
    {
        DemodIdenMeasurement _meas;

        /// <summary>
        /// This base constructor receives no dictionary, so _data is assigned here for the base
        /// class members to use.
        /// </summary>
        public SearchLenDepInfo(DemodIdenMeasurement meas, IParameter targetVal, string[] dependsOn) :
            base(targetVal, dependsOn, targetVal.Key)
        {
            _meas = meas;
            _data = meas.DataDictionary;
        }

        public override void Adjust()
        {
            // Nothing happens without an instigator. A SlotFormat change, although it is a listed
            // dependency, matches neither branch and also leaves the value alone.
            if (_dependencyResolver.Instigator != null)
            {
                // A result length change only raises the search length to MinLen, while a TestBer
                // change forces it to exactly MinLen, even when the current value is larger.
                if (_dependencyResolver.Instigator.Name.Equals(NameStringDemodIden.ResLen))
                {
                    // The unboxing cast needs Value to hold a boxed double; any other type throws
                    // InvalidCastException.
                    double val = (double)_externalObj.Value;
                    if (val < MinLen)
                    {
                        _externalObj.Value = MinLen;
                    }
                }
                else if (_dependencyResolver.Instigator.Name.Equals(NameStringDemodIden.TestBer))
                {
                   _externalObj.Value = MinLen; 
                }
            }
        }

        /// <summary>
        /// On first change the value is raised to MinLen but never lowered.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            double val = (double)_externalObj.Value;
            if (val < MinLen)
            {
                _externalObj.Value = MinLen;
            }
        }

        private double MinLen
        {
            get
            {
                IIntParameter resLen = _meas.DataDictionary[NameStringDemodIden.ResLen] as IIntParameter;
                // For example, ResLen 16 gives 16 × 0.015 + 0.02 = 0.26, and ResLen 1 gives 0.035.
                double minVal = (double)resLen.Value * 0.015 + 0.02;
                return minVal;
            }
        }
    }


    /// <summary>
    /// Sets the result length default to 16 when the BER test is on and the format is not outbound,
    /// and to 1 otherwise, then overwrites Value with it. A BER inbound setup therefore leads to a
    /// search length minimum of 0.26.
    /// </summary>
    public class ResLenDepInfo : DataObjDepInfo
    {
        DemodIdenMeasurement _meas;

        public ResLenDepInfo(DemodIdenMeasurement meas, IParameter targetVal, string[] dependsOn) :
            base(targetVal, dependsOn, targetVal.Key)
        {
            _meas = meas;
            _data = meas.DataDictionary;
        }

        public override void Adjust()
        {
            IIntParameter resLen = _meas.DataDictionary[NameStringDemodIden.ResLen] as IIntParameter;
            if (_meas.BerTestOn && !IdenHelper.IsOutbound(_data))
            {
                resLen.DefaultValue = 16;
            }
            else
            {
                resLen.DefaultValue = 1;
            }
            resLen.Value = resLen.DefaultValue;
        }
    }

    /// <summary>
    /// Keeps the live trigger type in line with IdenHelper's choice for the current slot format,
    /// but only while playback is off.
    /// </summary>
    public class IdenDemodTriggerTypeDepInfo : DataObjDepInfo
    {
        private DemodIdenMeasurement _meas;
        private IEnumParameter _trigType;

        public IdenDemodTriggerTypeDepInfo(DemodIdenMeasurement meas, IParameter targetVal,
                                                string[] superior)
            : base(targetVal, meas.DataDictionary, superior, "IdenDemodTriggerTypeDepInfo")
        {
            _meas = meas;
            _trigType = targetVal as IEnumParameter;

        }
        public override void Adjust()
        {
            IBooleanParameter playBackOn = _data[NameStringRecord.PlaybackOn] as IBooleanParameter;
            IEnumParameter slotFormat = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
            IdenSlotFormat slotFmt = (IdenSlotFormat)((IEnumParameter)slotFormat).Value;


            // With playback on, the trigger type is left as it is. Otherwise it is written only
            // when it differs from the computed style, so an unchanged value is not set again.
            if (playBackOn.Value == false)
            {
                TriggerStyle style = IdenHelper.GetTriggerType(_data);
                if ((TriggerStyle)_trigType.Value != style)
                {
                    _trigType.Value = style;
                }
            }
            
        }
    }
}
