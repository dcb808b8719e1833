// Stand-in for the host platform's services: EnumDisplayNames (BriroDor.Application.ResourceCatalog), the display
// names of enum members. Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog
{
    public class EnumDisplayNames
    {
        public static string AcpMeasMethodFast => nameof(AcpMeasMethodFast);
        public static string AcpMeasMethodFilteredIBW => nameof(AcpMeasMethodFilteredIBW);
        public static string AcpMeasMethodIBW => nameof(AcpMeasMethodIBW);
        public static string AcpMeasMethodRBW => nameof(AcpMeasMethodRBW);
        public static string AcpMethodFastPower => nameof(AcpMethodFastPower);
        public static string Bpsk => nameof(Bpsk);
        public static string CarrierModeMode1 => nameof(CarrierModeMode1);
        public static string CarrierModeMode2 => nameof(CarrierModeMode2);
        public static string CarrierModeMode3 => nameof(CarrierModeMode3);
        public static string CommonAll => nameof(CommonAll);
        public static string CommonAmptd => nameof(CommonAmptd);
        public static string CommonAuto => nameof(CommonAuto);
        public static string CommonFreq => nameof(CommonFreq);
        public static string CommonLinearLC => nameof(CommonLinearLC);
        public static string CommonLogarithmicLC => nameof(CommonLogarithmicLC);
        public static string CommonMISO => nameof(CommonMISO);
        public static string CommonMan => nameof(CommonMan);
        public static string CommonManual => nameof(CommonManual);
        public static string CommonMedium => nameof(CommonMedium);
        public static string CommonNormal => nameof(CommonNormal);
        public static string CommonOff => nameof(CommonOff);
        public static string CommonOn => nameof(CommonOn);
        public static string CommonSISO => nameof(CommonSISO);
        public static string CommonSpan => nameof(CommonSpan);
        public static string CommonUserDefined => nameof(CommonUserDefined);
        public static string DetectorAverage => nameof(DetectorAverage);
        public static string DetectorNegPeak => nameof(DetectorNegPeak);
        public static string DetectorPeak => nameof(DetectorPeak);
        public static string DetectorSample => nameof(DetectorSample);
        public static string FSK2 => nameof(FSK2);
        public static string FieldFreq50 => nameof(FieldFreq50);
        public static string FieldFreq60 => nameof(FieldFreq60);
        public static string FilterTypeEdge => nameof(FilterTypeEdge);
        public static string FilterTypeGaussian => nameof(FilterTypeGaussian);
        public static string FilterTypeHalfSine => nameof(FilterTypeHalfSine);
        public static string FilterTypeLowPass => nameof(FilterTypeLowPass);
        public static string FilterTypeRaisedCosine => nameof(FilterTypeRaisedCosine);
        public static string FilterTypeRcApcoPhase2 => nameof(FilterTypeRcApcoPhase2);
        public static string FilterTypeRcFourSymbolDuration => nameof(FilterTypeRcFourSymbolDuration);
        public static string FilterTypeRcThreeSymbolDuration => nameof(FilterTypeRcThreeSymbolDuration);
        public static string FilterTypeRectOneSymbolDuration => nameof(FilterTypeRectOneSymbolDuration);
        public static string FilterTypeRectangular => nameof(FilterTypeRectangular);
        public static string FilterTypeRootRaisedCosine => nameof(FilterTypeRootRaisedCosine);
        public static string FilterTypeSoqpskTg => nameof(FilterTypeSoqpskTg);
        public static string GainAutorange => nameof(GainAutorange);
        public static string GainHigh => nameof(GainHigh);
        public static string GainLow => nameof(GainLow);
        public static string GpsaGateTime => nameof(GpsaGateTime);
        public static string LineNum525 => nameof(LineNum525);
        public static string LineNum625 => nameof(LineNum625);
        public static string LtePrach => nameof(LtePrach);
        public static string LtePucchDMRS => nameof(LtePucchDMRS);
        public static string LtePuschDMRS => nameof(LtePuschDMRS);
        public static string LteRsData => nameof(LteRsData);
        public static string LteSrs => nameof(LteSrs);
        public static string MarkerBand => nameof(MarkerBand);
        public static string MarkerDelta => nameof(MarkerDelta);
        public static string MarkerFixed => nameof(MarkerFixed);
        public static string Modulation16QAM => nameof(Modulation16QAM);
        public static string Modulation64QAM => nameof(Modulation64QAM);
        public static string ModulationQPSK => nameof(ModulationQPSK);
        public static string NoiseSourceSNS => nameof(NoiseSourceSNS);
        public static string None => nameof(None);
        public static string OffsetQPSK => nameof(OffsetQPSK);
        public static string PkCriteriaHighest => nameof(PkCriteriaHighest);
        public static string PkCriteriaSameAsNext => nameof(PkCriteriaSameAsNext);
        public static string PkTblReadoutAboveDL => nameof(PkTblReadoutAboveDL);
        public static string PkTblReadoutBelowDL => nameof(PkTblReadoutBelowDL);
        public static string PreampFullRange => nameof(PreampFullRange);
        public static string PreampLowBand => nameof(PreampLowBand);
        public static string PreselectorExternal => nameof(PreselectorExternal);
        public static string PreselectorMWave => nameof(PreselectorMWave);
        public static string PreselectorMmWave => nameof(PreselectorMmWave);
        public static string RadioStdDVBCJ83A => nameof(RadioStdDVBCJ83A);
        public static string RadioStdDVBCJ83B => nameof(RadioStdDVBCJ83B);
        public static string RadioStdDVBCJ83C => nameof(RadioStdDVBCJ83C);
        public static string RadioStdDVBH => nameof(RadioStdDVBH);
        public static string RadioStdDVBT => nameof(RadioStdDVBT);
        public static string RadioStdDVBT2 => nameof(RadioStdDVBT2);
        public static string RadioStdISDBT => nameof(RadioStdISDBT);
        public static string RadioStdISDBTmm => nameof(RadioStdISDBTmm);
        public static string RadioStdISDBTsb => nameof(RadioStdISDBTsb);
        public static string RfCal4800 => nameof(RfCal4800);
        public static string RfCal50M => nameof(RfCal50M);
        public static string RfCalComb => nameof(RfCalComb);
        public static string RfCalUnpreselected => nameof(RfCalUnpreselected);
        public static string SignalInputEMIX => nameof(SignalInputEMIX);
        public static string SignalInputRF => nameof(SignalInputRF);
        public static string SweepDynamicRange => nameof(SweepDynamicRange);
        public static string SweepSpeed => nameof(SweepSpeed);
        public static string TVStandardBGPAL => nameof(TVStandardBGPAL);
        public static string TVStandardDKPAL => nameof(TVStandardDKPAL);
        public static string TVStandardIPAL => nameof(TVStandardIPAL);
        public static string TVStandardJNTSC_Air => nameof(TVStandardJNTSC_Air);
        public static string TVStandardJNTSC_Cable => nameof(TVStandardJNTSC_Cable);
        public static string TVStandardJNTSC_DigCable => nameof(TVStandardJNTSC_DigCable);
        public static string TVStandardMNTSC => nameof(TVStandardMNTSC);
        public static string Time => nameof(Time);
        public class Methods
        {
            public static string CommonAll(System.Enum value) => EnumDisplayNames.CommonAll;
            public static string CommonAmptd(System.Enum value) => EnumDisplayNames.CommonAmptd;
            public static string CommonFreq(System.Enum value) => EnumDisplayNames.CommonFreq;
            public static string CommonLinearLC(System.Enum value) => EnumDisplayNames.CommonLinearLC;
            public static string CommonLogarithmicLC(System.Enum value) => EnumDisplayNames.CommonLogarithmicLC;
            public static string CommonMedium(System.Enum value) => EnumDisplayNames.CommonMedium;
            public static string CommonNormal(System.Enum value) => EnumDisplayNames.CommonNormal;
            public static string CommonOff(System.Enum value) => EnumDisplayNames.CommonOff;
            public static string GainAutorange(System.Enum value) => EnumDisplayNames.GainAutorange;
            public static string GainHigh(System.Enum value) => EnumDisplayNames.GainHigh;
            public static string GainLow(System.Enum value) => EnumDisplayNames.GainLow;
            public static string MarkerDelta(System.Enum value) => EnumDisplayNames.MarkerDelta;
            public static string NoiseSourceSNS(System.Enum value) => EnumDisplayNames.NoiseSourceSNS;
            public static string PkCriteriaHighest(System.Enum value) => EnumDisplayNames.PkCriteriaHighest;
            public static string PkCriteriaSameAsNext(System.Enum value) => EnumDisplayNames.PkCriteriaSameAsNext;
            public static string PkTblReadoutAboveDL(System.Enum value) => EnumDisplayNames.PkTblReadoutAboveDL;
            public static string PkTblReadoutBelowDL(System.Enum value) => EnumDisplayNames.PkTblReadoutBelowDL;
            public static string PreampFullRange(System.Enum value) => EnumDisplayNames.PreampFullRange;
            public static string PreampLowBand(System.Enum value) => EnumDisplayNames.PreampLowBand;
            public static string PreselectorExternal(System.Enum value) => EnumDisplayNames.PreselectorExternal;
            public static string PreselectorMWave(System.Enum value) => EnumDisplayNames.PreselectorMWave;
            public static string PreselectorMmWave(System.Enum value) => EnumDisplayNames.PreselectorMmWave;
            public static string Time(System.Enum value) => EnumDisplayNames.Time;
        }
        public class Other
        {
            public enum YAxisUnits
            {
                Amps_PerMeter,
                Volts,
                Volts2,
                Volts_PerMeter,
                Watts,
                Watts2,
                Watts2_Volts2,
                Watts_PerHertz,
                dBVolts,
                dBm,
                dBmV,
                dBuV,
                dBuV_PerMeter,
            }
        }
    }
}
