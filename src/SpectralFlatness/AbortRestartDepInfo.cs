/*
 * Marks the burst data dirty and restarts the measurement whenever this node is adjusted. The node
 * depends on a long list of superior dependency types, which it hands to the base DependencyInfo.
 * FirstChange and Adjust both end in the same step: they set the "DirtyMarker" boolean in the
 * shared data dictionary, then call AbortAndRestart on the measurement. The measurement and
 * dictionary are captured once by the constructor and reused on every adjustment.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
	/// DependencyInfo for parameters that need to have the measurement
    /// to abort and then restart.
	/// </summary>
    class AbortRestartDepInfo : global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// Measurement whose AbortAndRestart is called at the end of every Adjust; assigned only by
        /// the constructor.
        /// </summary>
        private IMeasurement m_theMeas;
        /// <summary>
        /// Data dictionary that "DirtyMarker" is looked up from on each Adjust rather than cached.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Superior types handed to the base constructor. They cover trigger, frequency, gain and
        /// preamp, reference, input path, radio standard, and the per-standard modulation format,
        /// guard interval, other guard interval, subcarrier spacing and HE-LTF size nodes, plus FFT
        /// size and information bandwidth. A new parameter whose change should force a restart
        /// needs its dependency type added here.
        /// </summary>
        static private Type[] superiors = 
        {
            typeof(TriggerRestartDepInfo),
            typeof(CenterFreqDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(IfGainAutoManDepInfo),
            typeof(IfGainStateDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            typeof(RefOscDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(WlanModeSetupRadioStdAutoDetectionDepInfo),
            typeof(ModFormat11agDepInfo),
            typeof(ModFormatDsssOfdmDepInfo),
            typeof(ModFormat11n20MDepInfo),
            typeof(ModFormat11n40MDepInfo),
            typeof(ModFormat11ac20MDepInfo),
            typeof(ModFormat11ac40MDepInfo),
            typeof(ModFormat11ac80MDepInfo),
            typeof(ModFormat11ac160MDepInfo),
            typeof(ModFormat11acTwo80MDepInfo),
            typeof(ModFormat11ah1MDepInfo),
            typeof(ModFormat11ah2MDepInfo),
            typeof(ModFormat11ah4MDepInfo),
            typeof(ModFormat11ah8MDepInfo),
            typeof(ModFormat11ah16MDepInfo),
            typeof(ModFormat11p10MDepInfo),
            typeof(ModFormat11p5MDepInfo),
            typeof(ModFormat11af6MDepInfo),
            typeof(ModFormat11af7MDepInfo),
            typeof(ModFormat11af8MDepInfo),
            typeof(GuardIntvl11agDepInfo),
            typeof(GuardIntvlDsssOfdmDepInfo),
            typeof(GuardIntvl11n20MDepInfo),
            typeof(GuardIntvl11n40MDepInfo),
            typeof(GuardIntvl11ac20MDepInfo),
            typeof(GuardIntvl11ac40MDepInfo),
            typeof(GuardIntvl11ac80MDepInfo),
            typeof(GuardIntvl11ac160MDepInfo),
            typeof(GuardIntvl11acTwo80MDepInfo),
            typeof(GuardIntvl11ax20MDepInfo),
            typeof(GuardIntvl11ax40MDepInfo),
            typeof(GuardIntvl11ax80MDepInfo),
            typeof(GuardIntvl11ax160MDepInfo),
            typeof(GuardIntvl11axTwo80MDepInfo),
            typeof(GuardIntvl11ah1MDepInfo),
            typeof(GuardIntvl11ah2MDepInfo),
            typeof(GuardIntvl11ah4MDepInfo),
            typeof(GuardIntvl11ah8MDepInfo),
            typeof(GuardIntvl11ah16MDepInfo),
            typeof(GuardIntvl11p10MDepInfo),
            typeof(GuardIntvl11p5MDepInfo),
            typeof(GuardIntvl11af6MDepInfo),
            typeof(GuardIntvl11af7MDepInfo),
            typeof(GuardIntvl11af8MDepInfo),
            typeof(OtherGuardIntvl11agDepInfo),
            typeof(OtherGuardIntvlDsssOfdmDepInfo),
            typeof(OtherGuardIntvl11n20MDepInfo),
            typeof(OtherGuardIntvl11n40MDepInfo),
            typeof(OtherGuardIntvl11ac20MDepInfo),
            typeof(OtherGuardIntvl11ac40MDepInfo),
            typeof(OtherGuardIntvl11ac80MDepInfo),
            typeof(OtherGuardIntvl11ac160MDepInfo),
            typeof(OtherGuardIntvl11acTwo80MDepInfo),
            typeof(OtherGuardIntvl11ax20MDepInfo),
            typeof(OtherGuardIntvl11ax40MDepInfo),
            typeof(OtherGuardIntvl11ax80MDepInfo),
            typeof(OtherGuardIntvl11ax160MDepInfo),
            typeof(OtherGuardIntvl11axTwo80MDepInfo),
            typeof(OtherGuardIntvl11ah1MDepInfo),
            typeof(OtherGuardIntvl11ah2MDepInfo),
            typeof(OtherGuardIntvl11ah4MDepInfo),
            typeof(OtherGuardIntvl11ah8MDepInfo),
            typeof(OtherGuardIntvl11ah16MDepInfo),
            typeof(OtherGuardIntvl11p10MDepInfo),
            typeof(OtherGuardIntvl11p5MDepInfo),
            typeof(OtherGuardIntvl11af6MDepInfo),
            typeof(OtherGuardIntvl11af7MDepInfo),
            typeof(OtherGuardIntvl11af8MDepInfo),
            typeof(SubCarrSpacing11agDepInfo),
            typeof(SubCarrSpacingDsssOfdmDepInfo),
            typeof(SubCarrSpacing11n20MDepInfo),
            typeof(SubCarrSpacing11n40MDepInfo),
            typeof(SubCarrSpacing11ac20MDepInfo),
            typeof(SubCarrSpacing11ac40MDepInfo),
            typeof(SubCarrSpacing11ac80MDepInfo),
            typeof(SubCarrSpacing11ac160MDepInfo),
            typeof(SubCarrSpacing11acTwo80MDepInfo),
            typeof(SubCarrSpacing11ax20MDepInfo),
            typeof(SubCarrSpacing11ax40MDepInfo),
            typeof(SubCarrSpacing11ax80MDepInfo),
            typeof(SubCarrSpacing11ax160MDepInfo),
            typeof(SubCarrSpacing11axTwo80MDepInfo),
            typeof(HESubCarrSpacing11ax20MDepInfo),
            typeof(HESubCarrSpacing11ax40MDepInfo),
            typeof(HESubCarrSpacing11ax80MDepInfo),
            typeof(HESubCarrSpacing11ax160MDepInfo),
            typeof(HESubCarrSpacing11axTwo80MDepInfo),
            typeof(SubCarrSpacing11ah1MDepInfo),
            typeof(SubCarrSpacing11ah2MDepInfo),
            typeof(SubCarrSpacing11ah4MDepInfo),
            typeof(SubCarrSpacing11ah8MDepInfo),
            typeof(SubCarrSpacing11ah16MDepInfo),
            typeof(SubCarrSpacing11p10MDepInfo),
            typeof(SubCarrSpacing11p5MDepInfo),
            typeof(SubCarrSpacing11af6MDepInfo),
            typeof(SubCarrSpacing11af7MDepInfo),
            typeof(SubCarrSpacing11af8MDepInfo),
            typeof(HeLtfSize11ax20MDepInfo),
            typeof(HeLtfSize11ax40MDepInfo),
            typeof(HeLtfSize11ax80MDepInfo),
            typeof(HeLtfSize11ax160MDepInfo),
            typeof(HeLtfSize11axTwo80MDepInfo),
            typeof(NFFTDepInfo),
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(MicrowavePathControlDepInfo),
            typeof(PhaseNoiseOptDepInfo),
        };

        /// <summary>
        /// Stores both references without checking them, so a null measurement or dictionary only
        /// shows up when Adjust runs.
        /// </summary>
        public AbortRestartDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors) 
        {
            m_theMeas = meas;
            m_data = dd;
        }

        public override void FirstChange()
        {
            // The base work runs first, and then the same dirty-and-restart step as Adjust, so the
            // very first change also restarts the measurement.
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            // Base adjustment completes before the flag is set and the restart is requested.
            base.Adjust();
            IBooleanParameter dirtyBurstDsp = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The flag is already true when AbortAndRestart is called, because this assignment
            // comes first.
            dirtyBurstDsp.Value = true;
            m_theMeas.AbortAndRestart();
        }
    }
}
