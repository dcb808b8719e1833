/*
 * Builds the carrier-tracking and DANL-method state variables for phase noise measurements, and
 * binds each one to a SCPI command through the base class. The constructor reads the platform
 * database from the supplied data dictionary to set the tracking span's upper bound and its step
 * sequence. All parameters use FrameworkOnly save/recall and are held in private fields.
 */
namespace BriroDor.Measurements
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using BriroDor.PlatformDatabase;
    using BriroDor.Types;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog.files;
    using BriroDor.Physics;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;

    /// <summary>
    /// PhaseNoiseCommonStateFactory specific StateFactoryBase.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // Represses the Visual Studio Designer
    public class PhaseNoiseCommonStateFactory : StateFactoryBase
    {
        private IBooleanParameter m_signalTracking;
        private IFrequencyParameter m_trackingSpan;
        private IBooleanParameter m_trackingSpanAuto;
        private IEnumParameter m_trackingAccuracy;
        private IEnumParameter m_danlMethod;

        public PhaseNoiseCommonStateFactory(IDataDictionary data) : base("PhaseNoiseCommonStateFactory")
        {
            // The dictionary must hold a Hashtable under "PlatformDatabase" with "MaxIFBW" and
            // "RbwSetTenPercent" entries. The cast throws if the entry has another type, and the
            // lookups below throw if it is null.
            Hashtable platformDBase = (Hashtable)data["PlatformDatabase"];

            // Signal Track = Tracking Enable
            this.m_signalTracking = new BooleanParameter
            {
                Key = "SignalTracking",
                DefaultValue = true,
				SaveRecallType = SaveRecallType.FrameworkOnly,
            };
            // Bracketed SCPI nodes are optional, so the command is accepted with or without the
            // leading :SENSe and the trailing :STATe.
            this.SetScpiCommand(this.m_signalTracking, "[:SENSe]:FREQuency:CARRier:TRACk[:STATe]");
            
            // Tracking Span
            this.m_trackingSpan = new FrequencyParameter
            {
                Key = "TrackingSpan",
                DisplayName = "Tracking Span",
                DefaultValue = 51e3,
                MinValue = TrackingSpanMinValue,
                MaxValue = Math.Min((double)platformDBase["MaxIFBW"], 2.5e7),
                StepProvider = new ExplicitSequenceProvider((ExplicitSequence<double>)(new ExplicitSequence((double[])platformDBase["RbwSetTenPercent"]))),
                RpgProvider = new ExplicitSequenceProvider((ExplicitSequence<double>)(new ExplicitSequence((double[])platformDBase["RbwSetTenPercent"]))),
                RpgTicksPerRevolution = 24,
				SaveRecallType = SaveRecallType.FrameworkOnly,
            };
            // The span runs from TrackingSpanMinValue up to the smaller of the platform's MaxIFBW
            // and 25 MHz. A 40e6 MaxIFBW caps it at 2.5e7, while a 1e7 MaxIFBW caps it at 1e7.
            // Step and knob moves follow the platform's RbwSetTenPercent sequence, with 24 ticks
            // per knob revolution, and the span starts at 51 kHz.
            this.SetScpiCommand(this.m_trackingSpan, "[:SENSe]:FREQuency:CARRier:TRACk:SPAN");

            // Tracking Span Auto/Manual
            this.m_trackingSpanAuto = new BooleanParameter
            {
                Key = "TrackingSpanAuto",
                DefaultValue = true,
				SaveRecallType = SaveRecallType.FrameworkOnly,
            };
            // Auto defaults to on, matching signal tracking, which is also enabled by default.
            this.SetScpiCommand(this.m_trackingSpanAuto, "[:SENSe]:FREQuency:CARRier:TRACk:SPAN:AUTO");

            // Tracking Accuracy
            this.m_trackingAccuracy = new EnumParameter<TrackingAccuracy>(true)
            {
                Key = "TrackingAccuracy",
                DefaultValue = TrackingAccuracy.Medium,
				SaveRecallType = SaveRecallType.FrameworkOnly,
            };
            // Accuracy starts at Medium, the middle of the three levels.
            this.SetScpiCommand(this.m_trackingAccuracy, "[:SENSe]:FREQuency:CARRier:TRACk:ACCuracy");

            // DANL Method
            this.m_danlMethod = new EnumParameter<DANLMethod>(true)
            {
                Key = "DANLMethod",
                DefaultValue = DANLMethod.Atten,
				SaveRecallType = SaveRecallType.FrameworkOnly,
            };
            // The DANL method defaults to the attenuator-based method (SCPI mnemonic ATTenuator)
            // rather than removal.
            this.SetScpiCommand(this.m_danlMethod, "[:SENSe]:DANL:METHod");
		}


		#region Parameters

        /// <summary>
        /// ScpiName gives the mnemonic the SCPI command accepts and returns for each member.
        /// </summary>
        public enum DANLMethod
        {
            [ScpiName("ATTenuator")]
            Atten = 0,
            [ScpiName("REMoval")]
            Removal = 1,
        }

        /// <summary>
        /// Values start at 1, so no member maps to 0. EnumGuiName supplies the resource key used
        /// for the display text of each level.
        /// </summary>
        public enum TrackingAccuracy
        {
            [EnumGuiName(UIUsage.Default, "AccuracyTypeLow")]
            [ScpiName("LOW")]
            Low = 1,

            [EnumGuiName(UIUsage.Default, "AccuracyTypeMedium")]
            [ScpiName("MED")]
            Medium = 2,

            [EnumGuiName(UIUsage.Default, "AccuracyTypeHigh")]
            [ScpiName("HIGH")]
            High = 3,
        }

        #endregion
        /// <summary>
        /// Lower bound of the tracking span in Hz, which is 10 kHz.
        /// </summary>
        public const double TrackingSpanMinValue = 10000;
    }
}
