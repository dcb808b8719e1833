// Stand-in for the host platform's measurement engines and signal processing: WLANListSequencerMac (BriroDor.MAC),
// the WLAN list sequencer engine. It holds one mode interface a WLAN radio standard (named as the standard, with its
// transmit power, spectrum, modulation and SEM settings), and on Execute measures each capture of its sequence on the
// simulated input: transmit power in the standard's integration bandwidth, and the modulation results of an ideal signal
// at the simulated carrier (its frequency error against the capture's tuning; its SNR, and the EVM that gives, against
// the noise floor of the channel; none where the carrier is outside the channel), then each burst's combined SEM.
namespace BriroDor.MAC
{
    public class WLANListSequencerMac : ListSequencerMac
    {
        public void Abort() { }
        public void AddParentArrayManagerObserver(object observer) { }
        public void Dispose() { }
        public void DoReadyForAcquisition() { }
        public void Execute()
        {
            if (Sequence != null)
                foreach (var acquisition in Sequence.Acquisitions)
                    foreach (var step in acquisition.Steps) Measure(acquisition as BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor, step);
            foreach (var sem in WLANCombinedSemMeasList ?? new System.Collections.Generic.List<WLANCombinedSEMMeasurementDescriptor>()) sem.Measure();
            base.Execute();
        }
        public void Initialize(object p0) { }
        public void Setup() { }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double ListSeqIFGain { get; set; }
        public BriroDor.InstInterfaces.ListSequenceAcquisitionInfo[] ListSequenceAcquisitionInfo { get; set; }
        public double MechAttenuation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double RFIOLoss { get; set; }
        public int SEMAnalysisStepIndex { get; set; }
        public bool SEMEnable { get; set; }
        public BriroDor.MAC.Sequencer.SequenceDescriptor Sequence { get; set; }
        public bool SetupAllParameters { get; set; }
        public int SlowIQAcqNumber { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.IVariables Variables { get; set; } = new BriroDor.MAC.MacVariables();
        public Keysight.Instrument.WLAN11AC20MInterface WLAN11AC20M { get; set; } = Standard<Keysight.Instrument.WLAN11AC20MInterface>("WLAN11AC20M");
        public BriroDor.MAC.ListSequencerMac.WLAN11AC40MInterface WLAN11AC40M { get; set; } = Standard<BriroDor.MAC.ListSequencerMac.WLAN11AC40MInterface>("WLAN11AC40M");
        public BriroDor.Types.WLAN11AGInterface WLAN11AG { get; set; } = Standard<BriroDor.Types.WLAN11AGInterface>("WLAN11AG");
        public BriroDor.Data.WLAN11BGInterface WLAN11BG { get; set; } = Standard<BriroDor.Data.WLAN11BGInterface>("WLAN11BG");
        public Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis.WLAN11N20MInterface WLAN11N20M { get; set; } = Standard<Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis.WLAN11N20MInterface>("WLAN11N20M");
        public Keysight.SA.Data.FlexCap.Settings.WLAN11N40MInterface WLAN11N40M { get; set; } = Standard<Keysight.SA.Data.FlexCap.Settings.WLAN11N40MInterface>("WLAN11N40M");
        public System.Collections.Generic.List<BriroDor.MAC.WLANCombinedSEMMeasurementDescriptor> WLANCombinedSemMeasList { get; set; }
        public BriroDor.GpsaEngine.WLANDSSSOFDMInterface WLANDSSSOFDM { get; set; } = Standard<BriroDor.GpsaEngine.WLANDSSSOFDMInterface>("WLANDSSSOFDM");

        // A radio standard's mode interface, named as the standard, with its measurements' settings.
        static T Standard<T>(string name) where T : BriroDor.MAC.Sequencer.ModeInterfaceBase, new()
        {
            var mode = new T { Name = name };
            ((MacMeasVariablesBase)mode).Name = name;
            foreach (var property in typeof(T).GetProperties())
                if (typeof(BriroDor.MAC.Sequencer.MeasInterfaceBase).IsAssignableFrom(property.PropertyType)) property.SetValue(mode, System.Activator.CreateInstance(property.PropertyType));
            return mode;
        }

        // The mode interface of a capture's radio standard (as the sequence's SEM set-up picks it).
        BriroDor.MAC.Sequencer.ModeInterfaceBase ModeOf(BriroDor.Types.ListSequencerRadioStandard standard)
        {
            switch (standard)
            {
                case BriroDor.Types.ListSequencerRadioStandard.DSSS: return WLAN11BG;
                case BriroDor.Types.ListSequencerRadioStandard.OFDM: return WLANDSSSOFDM;
                case BriroDor.Types.ListSequencerRadioStandard.N20M: return WLAN11N20M;
                case BriroDor.Types.ListSequencerRadioStandard.N40M: return WLAN11N40M;
                case BriroDor.Types.ListSequencerRadioStandard.W11AC20M: return WLAN11AC20M;
                case BriroDor.Types.ListSequencerRadioStandard.W11AC40M: return WLAN11AC40M;
                default: return WLAN11AG;
            }
        }

        void Measure(BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor acquisition, BriroDor.MAC.Sequencer.AnalysisStepDescriptor step)
        {
            if (acquisition == null) return;
            var mode = ModeOf(acquisition.RadioStandard);
            var txPower = (Keysight.Measurement.TxPowerInterface)mode.GetType().GetProperty("TxPower").GetValue(mode);
            double bandwidth = txPower.IntegrationBW > 0 ? txPower.IntegrationBW : 20e6, rbw = txPower.ResolutionBW > 0 ? txPower.ResolutionBW : 100e3;
            double span = System.Math.Max(txPower.Span, bandwidth), offset = SimulatedInput.CarrierHz - acquisition.Frequency;
            var type = (BriroDor.Types.ListSequencerMeasBitMap)step.MeasurementBitmap;
            var measurement = new MeasurementDescriptorBase { NumericMeasurementType = type, AnalysisStep = step, ModeName = mode.Name, MeasurementName = type.ToString() };
            if (type == BriroDor.Types.ListSequencerMeasBitMap.TxPower)
            {
                double power = SimulatedInput.BandPowerDbm(SimulatedInput.SpectrumDbm(acquisition.Frequency, span, rbw, 1001), acquisition.Frequency, span, rbw, txPower.NoiseBwRatio, bandwidth);
                measurement.Results[(int)ListSequencerWLANTxPowerResults.Average] = power;
                measurement.Results[(int)ListSequencerWLANTxPowerResults.Peak] = power;
                measurement.Results[(int)ListSequencerWLANTxPowerResults.BurstWidth] = step.MeasurementInterval;
            }
            else if (type == BriroDor.Types.ListSequencerMeasBitMap.Evm)
            {
                // A carrier outside the channel does not synchronise: the step has no modulation results.
                if (System.Math.Abs(offset) > bandwidth / 2) return;
                double snr = SimulatedInput.CarrierDbm - SimulatedInput.NoiseDbm(bandwidth), evm = 100 * System.Math.Pow(10, -snr / 20);
                foreach (var id in new[] { ListSequencerWLANEVMResults.RmsData, ListSequencerWLANEVMResults.ComponentRmsPilots, ListSequencerWLANEVMResults.DataRms,
                    ListSequencerWLANEVMResults.ComponentRmsDataMax, ListSequencerWLANEVMResults.ComponentRmsPilotsMax, ListSequencerWLANEVMResults.PeakData,
                    ListSequencerWLANEVMResults.ComponentPeakPilots, ListSequencerWLANEVMResults.DataPeak, ListSequencerWLANEVMResults.ComponentPeakDataMax,
                    ListSequencerWLANEVMResults.ComponentPeakPilotsMax })
                    measurement.Results[(int)id] = evm;
                foreach (var id in new[] { ListSequencerWLANEVMResults.DataSnr, ListSequencerWLANEVMResults.ComponentSnrDataMin, ListSequencerWLANEVMResults.ComponentSnrPilotsMin,
                    ListSequencerWLANEVMResults.ComponentSnrMin })
                    measurement.Results[(int)id] = snr;
                measurement.Results[(int)ListSequencerWLANEVMResults.DataEvm] = -snr;
                measurement.Results[(int)ListSequencerWLANEVMResults.FreqError] = offset;
                measurement.Results[(int)ListSequencerWLANEVMResults.SymbolClockError] = 0;
                measurement.Results[(int)ListSequencerWLANEVMResults.IPhaseOffset] = 0;
                measurement.Results[(int)ListSequencerWLANEVMResults.QPhaseOffset] = 0;
            }
            else return;
            step.Measurements[(int)type] = measurement;
        }
    }
}
