/*
 * Contract wrapping a swept-bucket acquisition request. Read-only members report the client and
 * server versions, the physics algorithm and its parameters. A long list of get/set properties
 * holds the acquisition setup, from frequency, span and bandwidths through attenuation, detectors,
 * triggering, gating, the tracking generator, LISN, the RF preselector and external mixing.
 * Operations process, abort, read sweep data, save and recall the request, and dispose it. Events
 * report completion, aborts, new data and triggers.
 */
using Agilent.Physics;
using LOMode = Agilent.Physics.LOMode;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.SAPhysics.DataMarshalling;
using Agilent.SAPhysics.ExternalMixing;
using Agilent.SAPhysics.SweptBuckets;
using System;
using Agilent.SAPhysics.CompatibleSources;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public interface ISweptBucketRequestWrapper
    {
        void Reset();
        /// <summary>
        /// Qualified because System is also imported, and an unqualified Version could otherwise
        /// clash with System.Version.
        /// </summary>
        Agilent.Physics.Version ClientVersion
        { get; }
        Agilent.Physics.Version ServerVersion
        { get; }
        /// <summary>
        /// Algorithm and PhysicsParameters are get-only, like the two version properties, unlike
        /// the setup properties that follow.
        /// </summary>
        IPhysicsAlgorithm Algorithm
        { get; }
        SweptBucketsParameters PhysicsParameters
        { get;}

        ADCAutoRangeMode ADCAutoRangeMode
        { get;  set; }
        ADCDitherMode ADCDither
        { get;  set; }
        bool AutoTriggerMode
        { get;set; }
        double AutoTriggerTime
        { get; set; }
        int BandLock
        { get; set; }
        double CenterFrequency
        { get; set; }
        bool DCCoupled
        { get; set; }
        int DataAmount
        { get; set; }
        /// <summary>
        /// DataSourceLocation is a string, while its location and simulation kinds use the enums
        /// nested in DataSource.
        /// </summary>
        string DataSourceLocation
        { get; set; }
        DataSource.LocationType DataSourceLocationType
        { get; set; }
        DataSource.SimulationType DataSourceSimulationType
        { get; set; }
        int DataOffset
        { get; set; }
        /// <summary>
        /// There are three detector slots, numbered 1 to 3. NumDetectors holds a separate int count
        /// alongside them, and VideoBW and VBWAverageType use the same 1-to-3 numbering.
        /// </summary>
        DetectorMode DetectorMode1
        { get; set; }
        DetectorMode DetectorMode2
        { get; set; }
        DetectorMode DetectorMode3
        { get;set; }
        double ElecAttenuation
        { get; set; }
        bool ElecAttBypass
        { get; set; }
        double FrameTrigPeriod
        { get; set; }
        PeriodTrigSyncSource FrameTrigSync
        { get; set; }
        double FrameTrigOffsetOnce
        { get; set; }
        /// <summary>
        /// GainBalanceMode is typed as a string, unlike ADCAutoRangeMode or GateHoldOffMode, which
        /// are enums.
        /// </summary>
        string GainBalanceMode
        { get; set; }
        GateHoldOffMode GateHoldOffMode
        { get; set; }
        double GateHoldOff
        { get; set; }
        double GateDelay
        { get; set; }
        double GateDuration
        { get; set; }
        double GateLevel
        { get; set; }
        GateMethod GateMethod
        { get; set; }
        GateSlope GateSlope
        { get; set; }
        GateSource GateSource
        { get; set; }
        GateType GateType
        { get; set; }
        double IFGain
        { get; set; }
        bool IFWideMax
        { get; set; }
        bool IFMixACPFilter
        { get; set; }
        LOMode LOMode
        { get; set; }
        int LOBandLock
        { get; set; }
        double AutoFeGain
        { get; set; }
        bool AutoFeGainMode
        { get; set; }
        double MechAttenuation
        { get; set; }
        bool NarrowBurstTrigger
        { get; set; }
        int NumDetectors
        { get; set; }
        ParkLOMode ParkLO
        { get; set; }
        double ParkLOFrequency
        { get; set; }
        bool ParkPreselector
        { get; set; }
        double PreSelectorOffset
        { get; set; }
        bool Repeat
        { get; set; }
        double ResolutionBW
        { get; set; }
        RBWType RBWType
        { get; set; }
        SignalInput SignalInput
        { get; set; }
        double Span
        { get; set; }
        double SweepTime
        { get; set; }
        double TGOffset
        { get; set; }
        bool TGState
        { get; set; }
        /// <summary>
        /// Trigger outputs 1 and 2 each pair an output type with a polarity.
        /// </summary>
        TriggerOutType Trigger1Output
        { get; set; }
        TriggerOutPolarity Trigger1OutputPolarity
        { get; set; }
        TriggerOutType Trigger2Output
        { get; set; }
        TriggerOutPolarity Trigger2OutputPolarity
        { get; set; }
        TVTriggerField TVTriggerField
        { get; set; }
        int TVTriggerLine
        { get; set; }
        TVTriggerSource TVTriggerSource
        { get; set; }
        TVTriggerStandard TVTriggerStandard
        { get; set; }
        double TriggerDelay
        { get; set; }
        bool TriggerDelayMode
        { get; set; }
        double TriggerGlitchMaskHigh
        { get; set; }
        double TriggerGlitchMaskLow
        { get; set; }
        double TriggerHoldoff
        { get; set; }
        bool TriggerHoldoffMode
        { get; set; }
        double TriggerLevel
        { get; set; }
        TriggerSlope TriggerSlope
        { get; set; }
        TriggerSource TriggerSource
        { get; set; }
        double UpdateInterval
        { get; set; }
        bool UseACP
        { get; set; }
        PreAmpMode PreAmpMode
        { get; set; }
        bool UsePreSelector
        { get; set; }
        double VideoBW1
        { get; set; }
        double VideoBW2
        { get; set; }
        double VideoBW3
        { get; set; }
        VBWAverageType VBWAverageType1
        { get; set; }
        VBWAverageType VBWAverageType2
        { get; set; }
        VBWAverageType VBWAverageType3
        { get; set; }
        FrequencyReferenceType FrequencyReferenceSource
        { get; set; }
        double ExternalReferenceFrequency
        { get; set; }
        bool SweepAccuracyMode
        { get; set; }
        double FrameTrigSyncGlitchMaskHigh
        { get; set; }
        double FrameTrigSyncGlitchMaskLow
        { get; set; }
        double TGFrequencyStart
        { get; set; }
        double TGFrequencyStop
        { get; set; }
        double TGAmplitudeStart
        { get; set; }
        double TGAmplitudeStop
        { get; set; }
        SourceTriggerSource TGTriggerSource
        { get; set; }
        CompatibleSource TGSelectedSource
        { get; set; }
        /// <summary>
        /// The setter takes a whole HWAccListSweepInfo array, so this interface offers no way to
        /// add a single entry.
        /// </summary>
        HWAccListSweepInfo[] HWAccListSweepConfig
        { get; set; }
        GateRecoveryMode GateRecoveryMode
        { get; set; }
        double GateRecovery
        { get; set; }
        GateCompensationMode GateCompensationMode
        { get; set; }
        bool ForceFrameTrigSync
        { get; set; }
        bool NoiseCorrectionOn
        { get; set; }
        /// <summary>
        /// ResourceHandle is a Guid, the same type DataRead and DataReadFloat take as
        /// resourceHandle.
        /// </summary>
        Guid ResourceHandle
        { get; set; }
        AuxIFOutType AuxIFOutType
        { get; set; }
        double ArbIFOutFreq
        { get; set; }
        AnalogOutType AnalogOutType
        { get; set; }
        ScaleType ScaleType
        { get; set; }
        double ScalePerDiv
        { get; set; }
        double RefLevel
        { get; set; }
        Guid SweepIdentifier
        { get; set; }
        ExternalReferenceLockBWType ExternalReferenceLockBWType
        { get; set; }
        bool LowBandSwitchBypass
        { get; set; }
        bool MechanicalAttenuatorBypass
        { get; set; }
        bool RelativeWBBurstTrigger
        { get; set; }
        double RelativeWBBurstTriggerPeakHoldTime
        { get; set; }
        bool YtfLowNoise
        { get; set; }
        bool NoiseFactorBucketsRequested
        { get; set; }
        double NoiseCorrectionLimit
        { get; set; }
        DataFormat DataFormat
        { get; set; }
        DataMarshallingObject DataMarshallingObject
        { get; set; }
        /// <summary>
        /// InternalTGState is separate from TGState, and InternalTGBandLock is separate from
        /// BandLock and LOBandLock; each is its own property.
        /// </summary>
        bool InternalTGState
        { get; set; }
        bool TGRFOn
        { get; set; }
        int InternalTGBandLock
        { get; set; }
        double GateGlitchMaskHigh
        { get; set; }
        double GateGlitchMaskLow
        { get; set; }
        bool StripChartMode 
        { get; set; }
        bool EMIDetInitialSettlingMode 
        { get; set; }
        bool UseRFPreselector
        { get; set; }
        /// <summary>
        /// LISN settings follow. Transceiver mode, protective earth and LISN type are LISN enums,
        /// the high pass filter is a bool, and the user port has a direction, an enable flag and a
        /// line.
        /// </summary>
        LISNTransceiverMode Transceiver1Mode
        { get; set; }
        LISNPEarth ProtectiveEarthMode 
        { get; set; }
        LISNType LISNType 
        { get; set; }
        bool HighPassFilterMode
        { get; set; }
        LISNUserPortDirection UserPort1Direction 
        { get; set; }
        bool CustomUserPortEnabled 
        { get; set; }
        UserPortLine UserPortLine 
        { get; set; }
        /// <summary>
        /// RF preselector settings combine an enum band lock and calibration path with double
        /// tuning and DDS frequencies and a bool step mode.
        /// </summary>
        RFPresel_BandLockEnum RFPresel_BandLock 
        { get; set; }
        RFPresel_CalPathEnum RFPresel_CalPath 
        { get; set; }
        double RFPresel_FilterTuningFrequency 
        { get; set; }
        double RFPresel_DDSFrequency 
        { get; set; }
        bool RFPreselStepMode 
        { get; set; }
        bool InternalTGTemperatureGainSwitch 
        { get; set; }
        /// <summary>
        /// The internal tracking generator's DAC, attenuator and bridge channel are set as raw
        /// ints.
        /// </summary>
        int InternalTGDACValue 
        { get; set; }
        int InternalTGAttenuatorValue 
        { get; set; }
        int InternalTGBridgeChannel 
        { get; set; }
        double ManualTrackDelayTime 
        { get; set; }
        bool ImageShiftMixing
        {get; set; }
        /// <summary>
        /// Fully qualified because no using directive imports Keysight.Physics.
        /// </summary>
        Keysight.Physics.ImageProtectMode ImageProtect 
        { get; set; }
        MixerSetup MixerSetup
        {get; set; }
        bool UseExternalSwitchBox
        {get; set; }
        ExternalSignalInput ExternalRxInSwitch 
        { get; set; }
        bool ExternalRxPreampOn 
        { get; set; }
        bool CompensateZeroSpanTriggerDelay
        { get; set; }
        /// <summary>
        /// Summary from CleanPhysics--
        /// This command is used to read the sweep data that results from a sweep that was initiated by the Process command.
        /// NOTE: this command reads data from a memory buffer that is shared with data acquired from all previous sweeps. 
        /// It has no way of first synchronizing on the data from the most recent sweep (given the resourceHandle), 
        /// it won't wait for the sweep to complete, it won't abort the sweep. In other words you have to program this 
        /// command to read the data and NOT set some property that affects the data being readd (ie. this function Reads). 
        /// Ultimately you may want to k it from your class??? - Close not Request.
        /// </summary>
        /// <param name="channel">SweptBucketChannel =? (1 based, 1=time, 2=RBW,3=freq,4=power,5=VBW, 6=PSD)</param>
        /// <param name="offset">64-bit double dountle = usually zero</param>
        /// <param name="length">may not exceed = SweepPoints</param>
        /// <param name="resourceHandle">= set by SweptBuckets.Algorithm.ResourceHandle (call it before calling this method).</param>
        /// <returns>Data</returns>
        double[] DataRead(int channel, int offset, int length, Guid resourceHandle);
        /// <summary>
        /// Takes the same parameters as DataRead but returns float values instead of double.
        /// </summary>
        float[] DataReadFloat(int channel, int offset, int length, Guid resourceHandle);
        /// <summary>
        /// Takes no channel or resource handle and returns a single int length.
        /// </summary>
        int DataReadLength();
        void ChangeParameters();
        void Abort();
        /// <summary>
        /// Returns object, so callers must cast the result to the requested interfaceType.
        /// </summary>
        object GetRequestInterface(Type interfaceType);
        /// <summary>
        /// Save and Recall both take a file name string and return nothing.
        /// </summary>
        void Save(string filename);
        void Recall(string filename);
        void Process();
        /// <summary>
        /// Overload of Process that takes a bool ASAP flag.
        /// </summary>
        void Process(bool ASAP);
        /// <summary>
        /// Dispose is a plain member here. The interface does not extend IDisposable, so a using
        /// statement over this interface type does not compile, and callers must call Dispose
        /// directly.
        /// </summary>
        void Dispose();
        /// <summary>
        /// BaseComplete, AbortComplete, Complete, NewData, Trigger and WaitForTrigger are the
        /// notifications declared here. Each uses its own delegate type except Trigger, which uses
        /// EventHandler.
        /// </summary>
        event BaseCompleteEventHandler BaseComplete;
        event AbortCompleteEventHandler AbortComplete;
        /// <summary>
        /// Returns CompleteEventArgs, the same type the gate utilities' PreviewSettings return.
        /// </summary>
        CompleteEventArgs PreviewSettings();
        /// <summary>
        /// Both the property name and its value arrive as strings.
        /// </summary>
        void ParsePropertyFromString(string name, string val);
        event CompleteEventHandler Complete;
        event NewDataEventHandler NewData;
        event EventHandler Trigger;
        event WaitForTriggerEventHandler WaitForTrigger;
    }
}
