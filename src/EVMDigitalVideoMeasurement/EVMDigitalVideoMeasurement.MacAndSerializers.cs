/*
 * Connects the EVM digital video measurement to its data serializers and its measurement-science
 * (MAC) engine, and sets up the averaging parameters and a MER timer. ConstructRelationWithMac
 * builds the MAC measurement and an IQ acquisition sync engine through the MAC factory and hooks
 * both to the base array-manager observer. It builds the auto attenuator only when that sync
 * engine exists. Each serializer builder registers one serializer in base.DataSerializers under
 * its own container type.
 */
namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    using BriroDor.Application;
    using BriroDor.BackusDsp;
    using Keysight.SA.Data;
    using BriroDor.Dsp;
    using BriroDor.FrameworkPresentation;
    using BriroDor.GpsaEngine;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Physics;
    using BriroDor.Serialize;
    using System;
    using System.Timers;

    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        private void ConstructMeasResult()
        {
            // Setup parameter names handed unchanged to the result serializer, together with the
            // "EVM" name.
            string[] resultSetupList = new string[] { 
                "Center Frequency", "TotalAtten", "Electrical Atten Bypass", "Electrical Atten", "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten", "Mechanical Atten Auto", "IFGain", "IFGainAuto", 
                "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb", "PreampLowBandGainDb", "TriggerSource", "Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope", 
                "Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope", "External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope", "External2 Trigger Delay", "External2 Trigger Delay State", 
                "External2 Trigger Level", "External2 Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "Periodic Timer Offset", "Periodic Timer Period", 
                "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State", "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State", "Average Number", "Average State", "Average Mode", 
                "Radio Std", "Radio BW", "Guard Interval", "FFT Size", "Transmission", "Mod Format", "Alpha", "NumDemodSymbols", "TPSAutoDetectorState", "InnerInterlvType", 
                "HPCodeRate", "LPCodeRate", "BERCountType", "BERBitCount", "EVMRef", "IQMismatchEstType", "DVBMirrorSpecFlag", "PayloadType", "BlindEqualizationFlag", "OutofBandFilteringFlag", 
                "SampleRate", "SampleRateState"
             };
            this.m_xsb = new DVBEvmMeasResultSerializer(this.SyncRoot, resultSetupList, (Keysight.SA.Data.DataDictionary) base.DataDictionary, this, base.ParentApplication.ApplicationInfo.ScpiName, "EVM");
            base.DataSerializers.Add(DataContainerType.MeasResult, this.m_xsb);
        }

        public void ConstructRelationWithMac(string appName)
        {
            BriroDor.MAC.MacFactory factory = MacMetaFactory.Create();
            IPhysicsRequestFactories requestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The explicit cast requires the factory to return an EVMDigitalVideoMac; any other
            // type throws InvalidCastException here.
            this.m_macMeas = (EVMDigitalVideoMac) factory.CreateMeasurement("BriroDor.MAC.EVMDigitalVideoMac", appName + "/BebopHandling", "MeasScience");
            this.m_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            this.m_macMeas.Completed += new EventHandler(this.OnMacCompleted);
            this.m_CommonIqAcq = (IMacSyncEngine) factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { requestFactories.HostName });
            // The sync engine can be null; then it gets no observer, and CreateAutoAtten below
            // returns null.
            if (this.m_CommonIqAcq != null)
            {
                this.m_CommonIqAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            }
            // Must follow the creation of m_CommonIqAcq, because CreateAutoAtten reads that field.
            this.m_AutoAtten = this.CreateAutoAtten();
            // A second, separate IQAcqHandler is made for the MAC measurement's Initialize call.
            // It is cast to MacEngineBase only to attach the observer.
            IMac iqacqHandler = new IQAcqHandler(requestFactories.HostName);
            ((MacEngineBase) iqacqHandler).AddParentArrayManagerObserver(base.ArrayManagerObserver);
            // The server is assigned before Initialize, so it is already in place when the
            // measurement initializes.
            this.m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            this.m_macMeas.Initialize(iqacqHandler);
            // The setup assistant wraps the initialized MAC measurement. Amplitude correction then
            // reaches the AmpcorHandler through a MacIQMeasBase cast.
            this.m_setupAssistant = new SetupAssistant(this, this.m_macMeas);
            this.m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            AmplitudeCorrectionUtilities.InitSetupAssistant(this.m_setupAssistant, ((MacIQMeasBase)this.m_macMeas).AmpcorHandler, base.MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(((MacIQMeasBase)this.m_macMeas).AmpcorHandler, base.MeasConfig);
        }

        private void CreateChanTableSerializer()
        {
            this.m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary) base.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName);
            base.DataSerializers.Add(DataContainerType.ChannelTable, this.m_ChanPlanSerializer);
        }

        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator CreateAutoAtten()
        {
            BriroDor.Measurements.MeasurementOperation.AutoAttenuator atten = null;
            // Without a sync engine there is nothing to drive attenuation, so the method returns
            // null and switches auto attenuation off.
            if (this.m_CommonIqAcq != null)
            {
                atten = new BriroDor.Measurements.MeasurementOperation.AutoAttenuator(this.m_CommonIqAcq, base.DataDictionary);
            }
            else
            {
                this.m_IsAutoAtten = false;
            }
            return atten;
        }

        private void CreateMapSerializer()
        {
        }

        private void CreateSerializerForCaptureBuffer()
        {
            IIQCaptureApplication application = base.ParentApplication as IIQCaptureApplication;
            // The IQDataFloat serializer is registered only when the parent application implements
            // IIQCaptureApplication; otherwise none is added.
            if (application != null)
            {
                CaptureBufferSerializerBase captureBufferSerializer = new CaptureBufferSerializerBase(base.ParentApplication.ApplicationInfo.ScpiName, application, "DataFloat");
                base.DataSerializers.Add(DataContainerType.IQDataFloat, captureBufferSerializer);
            }
        }

        /// <summary>
        /// The timer interval converts the "MERMonitorTime" value from hours to milliseconds: 0.5
        /// gives 0.5 × 60 × 60 × 1000 = 1,800,000 ms. The timer starts disabled. Averaging defaults
        /// to Repeat mode with averaging off. The average and set-point counters use
        /// SaveRecallType.Run and get null SCPI command and query strings. The count parameters are
        /// saved with the setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.timer_MER = new System.Timers.Timer();
            this.timer_MER.Interval = ((IParameter<double>) base.DataDictionary.SafeGet<IDoubleParameter>("MERMonitorTime")).Value * 60.0 * 60.0 * 1000.0;
            this.timer_MER.Enabled = false;
            this._averageMode.SaveRecallType = SaveRecallType.Setup;
            this._averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            this._averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
            base.ScpiExtender.SetScpiCommand(this._averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            base.ScpiExtender.SetScpiQuery(this._averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            this._averageState.SaveRecallType = SaveRecallType.Setup;
            this._averageState.DefaultValue = false;
            this._averageState.Value = false;
            base.ScpiExtender.SetScpiCommand(this._averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            base.ScpiExtender.SetScpiQuery(this._averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            this._averageNumber.SaveRecallType = SaveRecallType.Setup;
            base.ScpiExtender.SetScpiCommand(this._averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            base.ScpiExtender.SetScpiQuery(this._averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            this._averageCounter.SaveRecallType = SaveRecallType.Run;
            base.ScpiExtender.SetScpiCommand(this._averageCounter, null);
            base.ScpiExtender.SetScpiQuery(this._averageCounter, null);
            this._numSetPoints.SaveRecallType = SaveRecallType.Setup;
            base.ScpiExtender.SetScpiCommand(this._numSetPoints, null);
            base.ScpiExtender.SetScpiQuery(this._numSetPoints, null);
            this._setPointCounter.SaveRecallType = SaveRecallType.Run;
            base.ScpiExtender.SetScpiCommand(this._setPointCounter, null);
            base.ScpiExtender.SetScpiQuery(this._setPointCounter, null);
        }
    }
}
