using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using System.Diagnostics;

using BriroDor.Vsa.DemodSettings;

using Agilent.Physics;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.MotoTalk {

	/// <summary>
	/// MotoTalk demod measurement that forces its own average, span and trigger defaults on
	/// initialization and on its first start.
	/// </summary>
	public class DemodMotoTalkMeasurement : VsaDemodMeasurementBase {
        public static readonly string MeasName = "MotoTalk";

        bool _firstStart = true;

		#region Class Construction
        public DemodMotoTalkMeasurement(PhysicsRequestFactory phys,
                                              BriroDor.Application.IApplication parentApp,
                                              BriroDor.InstInterfaces.IMessageService msgService,
                                              MeasConfig measConfig) :
            base(phys, parentApp, msgService, "MotoTalk", MeasName, "MOTotalk", measConfig)
        {
            HelpContext = 25212;
        }

        protected override void CreateStateFactory(StateFactoryManager factoryManager) {
            // Only ConfigDemodType is passed as a string table type to the auto state factory.
            Type[] strTable = { typeof(ConfigDemodType) };
            
            // The base factories have to be in place first, because the PresetToStd action fetched
            // below has to exist in the data dictionary.
            base.CreateStateFactory(factoryManager);
            factoryManager.Add(new VsaAutoStateFactory(this, "MotoTalkDemodAutoStateFactory", new DemodMotoTalkStringsTranslator(), strTable, DemodMotoTalkStateFactory.ResourceManager), true);
            factoryManager.Add(new DemodMotoTalkSpecificStateFactory(this), true);
            
            //Associate the Action (OnPresetToStd) with the state.
            VsaImmediateAction action = DataDictionary[NameStringDemodMotoTalk.PresetToStd] as VsaImmediateAction;
            // A missing PresetToStd entry leaves action null, so this line would throw during
            // state factory creation.
            action.OnAction += new VsaImmediateAction.ActionEventHandler(OnPresetToStd);
        }

        private void OnPresetToStd()
        {
            Preset();
        }

        protected override void ConnectRelatedDataObjects()
        {
            base.ConnectRelatedDataObjects();

            #region Filter enable depinfo
            var filterTypeParam = DataDictionary[NameStringNewMeas.AvgType] as IEnumParameter;
            // Adds the average type dependency so the filter enable follows the chosen average
            // type.
            DependencyResolver.Add(new AvgTypeNoTimeDepInfo(filterTypeParam));
            #endregion

        }

		/// <summary>Restore to default condition by recalling an empty Measurement Save/Recall</summary>
		private void InitializeMeas() {
			// Get access to properties in case they're called early in the initialization process like by the default Temporary/SaveRecall file.
			lock (_ctrlSync) {
				// All three run under the control lock so the defaults are not seen half applied
				// by a caller that arrives early.
				InitializeAverage();
				InitializeSpan();
                InitializeTrigger();
			}
		}

        internal void InitializeAverage()
        {
            //Avg Enable
            IBooleanParameter avgEnableParam = DataDictionary[BriroDor.Measurements.VSA.NameStringNewMeas.AvgEnable] as IBooleanParameter;
            avgEnableParam.DefaultValue = true;
            // Each parameter gets its default set before its value, so a later preset of the
            // parameter restores the same value.
            avgEnableParam.Value = avgEnableParam.DefaultValue;
            //IntParam
            IIntParameter avgIntNumber = DataDictionary[BriroDor.Measurements.VSA.NameStringMeas.NumberOfAverages] as IIntParameter;    // get the interface for the object so we can set the default and save values for the object on first startup.
            // Twenty averages in exponential mode; the average type is exponential RMS.
            avgIntNumber.DefaultValue = 20;
            avgIntNumber.Value = avgIntNumber.DefaultValue;
            //Enum Param --Avg Mode
            IEnumParameter avgModeParam = DataDictionary[BriroDor.Measurements.VSA.NameStringNewMeas.AvgMode] as IEnumParameter;
            avgModeParam.DefaultValue = AvgMode.Exponential;
            avgModeParam.Value = avgModeParam.DefaultValue;

            //Avg Type
            IEnumParameter _average = DataDictionary[NameStringMeas.AverageType] as IEnumParameter;
            _average.DefaultValue = AverageStyle.RmsExp;
            _average.Value = _average.DefaultValue;            

        }
        
        internal void InitializeSpan()
        {
            #region Span
            IFrequencyParameter defaultSpan = DataDictionary.SafeGet<IFrequencyParameter>(BriroDor.Measurements.VSA.NameStringMeas.InputSpan);
            // Span default is 60000, which is 60 kHz when the value is in hertz.
            defaultSpan.DefaultValue = 60000.00;
            defaultSpan.Value = defaultSpan.DefaultValue;
            #endregion 
        }

        internal void InitializeTrigger()
        {
            IDataDictionary dd = DataDictionary;
            //Enum Param
            IEnumParameter recTrigType = dd[BriroDor.Measurements.VSA.NameStringRecord.RecTrigType] as IEnumParameter;
            recTrigType.DefaultValue = BriroDor.Measurements.VSA.TriggerStyle.Magnitude;
            recTrigType.Value = recTrigType.DefaultValue;
            //Boolean Param
            IBooleanParameter recTrigDelayEnable = dd[BriroDor.Measurements.VSA.NameStringRecord.RecTrigDelayEnable] as IBooleanParameter;
            recTrigDelayEnable.DefaultValue = true;
            recTrigDelayEnable.Value = recTrigDelayEnable.DefaultValue;
            //Double Param
            IDoubleParameter recTrigDelay = dd[BriroDor.Measurements.VSA.NameStringRecord.RecTrigDelayMxa] as IDoubleParameter;
            // A delay of -0.001, which is 1 ms of pre-trigger when the unit is seconds; the same
            // numbers are set again for the video trigger below.
            recTrigDelay.DefaultValue = -0.001;
            recTrigDelay.Value = recTrigDelay.DefaultValue;
            //Boolean Param
            recTrigDelayEnable = dd[BriroDor.Measurements.VSA.NameStringRecord.RecTrigHoldoffEnable] as IBooleanParameter;
            recTrigDelayEnable.DefaultValue = true;
            recTrigDelayEnable.Value = recTrigDelayEnable.DefaultValue;
            //IEnumParam
            IEnumParameter recTrigHoldoffType = dd[BriroDor.Measurements.VSA.NameStringRecord.RecTrigHoldoffType] as IEnumParameter;
            recTrigHoldoffType.DefaultValue = TriggerHoldoffType.Above;
            recTrigHoldoffType.Value = recTrigHoldoffType.DefaultValue;
            //DoubleParam
            IDoubleParameter recTrigHoldoff = dd[BriroDor.Measurements.VSA.NameStringRecord.RecTrigHoldoffMxa] as IDoubleParameter;
            // Holdoff of 0.07 with type Above, set both for the record trigger and for the
            // measurement trigger.
            recTrigHoldoff.DefaultValue = 0.07;
            recTrigHoldoff.Value = recTrigHoldoff.DefaultValue;
            //IEnumParam
            recTrigType = dd[BriroDor.Measurements.VSA.NameStringMeas.TriggerType] as IEnumParameter;
            recTrigType.DefaultValue = BriroDor.Measurements.VSA.TriggerStyle.Magnitude;
            recTrigType.Value = recTrigType.DefaultValue;
            //Boolean Param -- Trig Delay Enable
            recTrigDelayEnable = dd[BriroDor.Measurements.VSA.NameStringNewMeas.TriggerVidDelayEnable] as IBooleanParameter;
            recTrigDelayEnable.DefaultValue = true;
            recTrigDelayEnable.Value = recTrigDelayEnable.DefaultValue;
            // Double Param
            recTrigDelay = dd[BriroDor.Measurements.VSA.NameStringNewMeas.TriggerVidDelay] as IDoubleParameter;
            recTrigDelay.DefaultValue = -0.001;
            recTrigDelay.Value = recTrigDelay.DefaultValue;
            //Boolean Param - Trig Hold off Enable
            recTrigDelayEnable = dd[BriroDor.Measurements.VSA.NameStringNewMeas.TriggerVidHoldoffEnable] as IBooleanParameter;
            recTrigDelayEnable.DefaultValue = true;
            recTrigDelayEnable.Value = recTrigDelayEnable.DefaultValue;
            //IEnumParam - Trig Hold off Type
            recTrigHoldoffType = dd[BriroDor.Measurements.VSA.NameStringNewMeas.TriggerVidHoldoffType] as IEnumParameter;
            recTrigHoldoffType.DefaultValue = TriggerHoldoffType.Above;
            recTrigHoldoffType.Value = recTrigHoldoffType.DefaultValue;
            //DoubleParam -Trig Holdoff 
            recTrigHoldoff = dd[BriroDor.Measurements.VSA.NameStringNewMeas.TriggerVidHoldoff] as IDoubleParameter;

            recTrigHoldoff.DefaultValue = 0.07;
            recTrigHoldoff.Value = recTrigHoldoff.DefaultValue;  
        }

        protected override void OnAppPresetted(object sender, EventArgs e) {
            Debug.WriteLine("[DemodMotoTalkMeasurement: OnAppPresetted()] - " + _displayEnable.Value);
            base.OnAppPresetted(sender, e);
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            Debug.WriteLine("[DemodMotoTalkMeasurement: OnPresetted()] - " + _displayEnable.Value);
            base.OnPresetted(sender, e);
        }

		#endregion

		#region Meas. Overrides
		/// <summary>Function gets called before the SCPI interface is up.  All Data values must be created/defaulted here or SCPI will fail
		/// since SCPI buildup occurs before Measurement Construction is called.  However, a DataDictionary shadow element has been created
		/// by this point (Guaranteed).</summary>
		public override void MeasurementBeforeInitialize() {
			// Defaults have to exist here because the SCPI tree is built from the data dictionary
			// before the measurement constructor runs.
			InitializeMeas();
		}

        public override void Start()
        {
            lock (_ctrlSync)
            {
                // Span and trigger defaults are applied on the first start only, so later starts
                // keep the user's span and trigger settings.
                if (_firstStart)
                {
                    _firstStart = false;
                    InitializeSpan();
                    InitializeTrigger();
                }
            }
            // Runs outside the lock so the base start is not holding the control lock.
            base.Start();
        }

		#endregion

        #region Summary Settings
        protected override void InitiliazeSummaryResults()
        {
            base.InitiliazeSummaryResults();
            // Summary results are given fixed indices 1 and 2 after the base entries are added.
            AddSummaryResult(1, "Error Summary1");
            AddSummaryResult(2, "Slot Error Summary1");
        }
        #endregion
    }
}
