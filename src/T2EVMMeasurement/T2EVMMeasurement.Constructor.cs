/*
 * Builds and tears down one DVB-T2 modulation-accuracy measurement on top of MeasurementBase. The
 * constructor sets the SCPI root "EVMTtwo" and the display name, then configures the averaging
 * parameters. It then runs the setup helpers in a fixed order: it reads the application database,
 * adjusts SCPI and save/recall wiring, builds data objects and handlers, marks the measurement
 * dirty, builds read/fetch and results, and creates the serializers. Dispose detaches from and
 * releases the MAC measurement and the IQ acquisition object. A helper ties the step sizes of the
 * baseband trigger levels to the Y-scale-per-division parameters.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

// Scpi
using Keysight.Ccl.Api.UI.Scpi;

// TM architecutures and Dev Tools
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.DataVisualization;

// SA architecture and Dev Tools
using Keysight.Instrument;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using Agilent.Common.MemoryManager;

using BriroDor.Application;
using BriroDor.Measurements; // Used for SCPI catalog namespace.
using BriroDor.InstConfiguration;
using BriroDor.Physics;
using BriroDor.MAC;
using BriroDor.GpsaTypes;


//Measurement Analysis Components
using BriroDor.Dsp;
using BriroDor.Vsa;
using BriroDor.Measurements.T2EVMMeasurement;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Uses DataObjectHandler, PhysicsRequestHandler, and PhysicsRequestFactory classes to connect parameters to physics modules.
    /// </summary>
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region member variables

        /// <summary>
        /// Lock object available to this class's other parts; nothing in this file takes it.
        /// </summary>
        private Object m_lock = new object();
        private bool m_syncFrameFlag = true;

        /// <summary>
        /// This placeholder instance is replaced at the end of the constructor by the
        /// "SamplingFrequency" entry from the data dictionary.
        /// </summary>
        IDoubleParameter m_SamplingFrequency = new DoubleParameter();
        private bool m_IsAutoAtten = true;
                
        /// <summary>
        /// Per-instance float buffers, all created when the measurement is constructed.
        /// </summary>
        ArraySegmentEx<float> m_IqRawData = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MeasuredV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_ReferenceV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_SpecialRefV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataTypeV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MeasFECDataV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_RefFECDataV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_FECDataLenV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MeasL1DataV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_RefL1DataV = new ArraySegmentEx<float>();
        
        ArraySegmentEx<float> m_EVMvsCarr = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MERvsCarr = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsFreqV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PhasevsFreqV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_GDvsFreqV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsFreq2V = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PhasevsFreq2V = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_GDvsFreq2V = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsTimeV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsTime2V = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MERvsTimeV = new ArraySegmentEx<float>();
        ArraySegmentEx<double> m_MERXTimeArray = new ArraySegmentEx<double>();
        ArraySegmentEx<float> m_DataEVMV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataMERV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataMagEV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPEV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPeakEVMV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPeakMERV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPeakMagEV = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPeakPEV = new ArraySegmentEx<float>();
       
        /// <summary>
        /// Buffers with _Accumulated and _Avg suffixes are separate instances from the same-named
        /// per-acquisition buffers above, so filling one never touches the other.
        /// </summary>
        ArraySegmentEx<float> m_DataMERV_Accumulated = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPeakMERV_Accumulated = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MERCountV_Accumulated = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_EVMvsCarr_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_MERvsCarr_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsFreqV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PhasevsFreqV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_GDvsFreqV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsTimeV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsFreq2V_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PhasevsFreq2V_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_GDvsFreq2V_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_AmpvsTime2V_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataEVMV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataMERV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataMagEV_Avg = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_DataPEV_Avg = new ArraySegmentEx<float>();

        /// <summary>
        /// The current and previous trace buffers for each CFR trace are kept as distinct
        /// instances.
        /// </summary>
        ArraySegmentEx<float> m_CurrentCFRTrace = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PreviousCFRTrace = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_CurrentCFR2Trace = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_PreviousCFR2Trace = new ArraySegmentEx<float>();

        #endregion

        /// <summary>
        /// Measurement Constructor.
        /// </summary>
        public T2EVMMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {            
            // This must match the base command string built in InitializeComponent, where every
            // averaging SCPI path starts with "[:SENSe]:EVMTtwo".
            this.ScpiName = "EVMTtwo"; 
            this.DisplayName = "DVB-T2|Mod Accuracy";
            this.HelpContext = 41400;
            // InitializeComponent runs before Initialize, so the averaging parameters already
            // carry their SCPI bindings and defaults when the base initialization runs.
            InitializeComponent();
            Initialize();

            IPhysicsRequestFactories iPhysicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();                             

            //change avg max setting from 100000 back to 10000
            _averageNumber.MaxValue = MERvsTIME_MAX_NUM;           

            // The range is 1 up to MERvsTIME_MAX_NUM with a default of 10. The knob (RPG) moves by
            // 1 and the step keys move by 10, so from 10 one step-up gives 20.
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;
            _averageNumber.RpgProvider = new ConstantStepProvider(1);
            _averageNumber.StepProvider = new ConstantStepProvider(10);
            _averageNumber.DisplayName = "Avg/Hold Number";

            // This must follow the MaxValue assignment above so that the counter can reach the
            // same limit as the configured average count.
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            //instrument message
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        
            // GetAppDatabase runs first among these helpers; it fills m_data and m_platformDB, or
            // throws if the parent application is null.
            GetAppDatabase();
            // This runs after InitializeComponent and overrides it, so _setPointCounter ends up
            // with GlobalData save/recall instead of None.
            ConnectWithScpiAndSaveRecall();										 
            CreateDataObjects();
            InitializeRefs();
            InitializeDataObjectHandlers();
            InitDependencyResolver();            
            // Setting the dirty marker after the dependency resolver is initialized and before
            // read/fetch is created flags the measurement as needing a fresh run.
            _dirtyMarker.Value = true;
          
            CreateMeasReadFetch();
            ConstructMeasResult();						

            CreateSerializerForCaptureBuffer();			
            CreateSerializerForPLPSettings();			
            CreateChanTableSerializer();      
           
            // This looks up the parameter registered in the data dictionary and replaces the
            // field's initial placeholder.
            m_SamplingFrequency = this.DataDictionary.SafeGet<IDoubleParameter>("SamplingFrequency"); 
        }
        #region Trigger level helpers

        /// We should setup the Step and RpgProviders based on the
        /// Y Scale Per Division parameters. In that way the step and rpg 
        /// providers will incriment the values in trigger level by a multiple
        /// of the Y Scale Per Division.
        protected void BindTriggerLevelsToScalePerDiv()
        {

            // Both magnitude trigger levels bind to YScalePerDivisionMag with the flag set to
            // true.
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                    "BBIQ Mag Trigger Level",
                    "YScalePerDivisionMag",
                    true);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                    "BBIQ I Trigger Level",
                    "YScalePerDivisionIQ",
                    false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                     "BBIQ Q Trigger Level",
                     "YScalePerDivisionIQ",
                     false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ I Input Trigger Level",
                "YScalePerDivisionIQ",
                false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ Q Input Trigger Level",
                "YScalePerDivisionIQ",
                false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ Aux Mag Trigger Level",
                "YScalePerDivisionMag",
                true);
        }
        #endregion

        /// <summary>
        /// The MER timer is created here but left disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.timer_MER = new System.Timers.Timer();
            this.timer_MER.Enabled = false;
            

            #region Scpi-Parameter Map            
            
            String theBaseScpiCommand = "EVMTtwo";

		
            _averageMode.SaveRecallType = SaveRecallType.GlobalData;
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exp;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Exp;
            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:" + theBaseScpiCommand + ":AVERage:TCONtrol");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:" + theBaseScpiCommand + ":AVERage:TCONtrol");

            //64 bit scpi change
            _averageState.SaveRecallType = SaveRecallType.GlobalData;
            _averageState.DefaultValue = false; //THE PRESET VALUE IS OFF
            _averageState.Value = false;
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:" + theBaseScpiCommand + ":AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:" + theBaseScpiCommand + ":AVERage[:STATe]");

            _averageNumber.SaveRecallType = SaveRecallType.GlobalData;            
            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:" + theBaseScpiCommand + ":AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:" + theBaseScpiCommand + ":AVERage:COUNt");

            _averageCounter.SaveRecallType = SaveRecallType.None;            
            this.ScpiExtender.SetScpiCommand(_averageCounter, null);
            this.ScpiExtender.SetScpiQuery(_averageCounter, null);


            _numSetPoints.SaveRecallType = SaveRecallType.GlobalData;
            this.ScpiExtender.SetScpiCommand(_numSetPoints, null);
            this.ScpiExtender.SetScpiQuery(_numSetPoints, null);

            _setPointCounter.SaveRecallType = SaveRecallType.None;
            this.ScpiExtender.SetScpiCommand(_setPointCounter, null);
            this.ScpiExtender.SetScpiQuery(_setPointCounter, null);

            

            #endregion
        }


        /// <summary>
        /// Framework Virtual method.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only when disposing is true; otherwise only the
            // references are cleared.
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    // The Completed handler is removed before disposal so that OnMacCompleted is
                    // not invoked on this instance through the disposed object.
                    m_macMeas.Completed -= new EventHandler(OnMacCompleted);
                    m_macMeas.Dispose();
                }
                if (m_CommonIqAcq != null)
                {
                    m_CommonIqAcq.Dispose();
                }
            }

            // The references are nulled in every case, so a repeated Dispose call skips both
            // null-checked blocks and goes straight to the base.
            m_macMeas = null;
            m_CommonIqAcq = null;

            base.Dispose(disposing);
        }




        /// <summary>
        /// Called when TM Framework application is starting measurements.  This is usually called only once per app startup.
        /// </summary>


        protected override void Initialize()
        {
            // The base initialization runs first, and then the display title is set with the Root
            // SCPI form.
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("T2 Mod Accuracy", MeasurementViewAdapter.DisplayTitleScpi.Root);   // "Measname" makes ":DISPlay:..." not ":DISPlay:MEASname:..."
        }

        private void GetAppDatabase()
        {
            // The implicit conversion to IDataContainer gives a null reference only when
            // _parentApp is null, and in that case the else branch throws.
            IDataContainer iIdataContainer = _parentApp;
            if (iIdataContainer != null)
            {
                m_data = iIdataContainer.DataDictionary;
                // The platform database is read as a Hashtable stored under the key
                // "PlatformDatabase" in the application's dictionary.
                m_platformDB = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            }
            else
                throw new Exception("Could not cast m_parentApp into IDataContainer");
        }

        private void ConnectWithScpiAndSaveRecall()
        {
            // This repeats the set-point wiring from InitializeComponent and also assigns the Key
            // "Number of Set Points".
            _numSetPoints.SaveRecallType = SaveRecallType.GlobalData;
            this.ScpiExtender.SetScpiCommand(_numSetPoints, null);
            this.ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";

            // This replaces the SaveRecallType.None set in InitializeComponent, so the set-point
            // counter is saved and recalled as global data under the key "Set Point Counter".
            _setPointCounter.SaveRecallType = SaveRecallType.GlobalData;
            this.ScpiExtender.SetScpiCommand(_setPointCounter, null);
            this.ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Set Point Counter";
            

        }
    }  // End Class 
} // End Namespace
