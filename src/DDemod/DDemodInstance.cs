using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// This interface is used to pass information from Measurment core to the ddemod UI.
    /// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1411")]
    public interface IDDemodMeasInfoProvider
    {
        // Return true for commanding a measure, and false for tests that should use the instruction line status as is
        bool GetStatusForUpdate();

        // If the preset measparams result in a user defined filter, but we prefer a standard eqaulizer
        void DoResetEqualizerCoeffs();

        // Measurement core has a copy of the ResultCollection
        Hashtable ResultTracesCollection { get; }

        // GUI may call the measurement core
        bool IsUserDefinedFilterAvailable { get; }
    }

    /// <summary>
    /// Interface for checking if ddemod marker is added to the active ddemod instance
    /// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1411")]
    public interface IDDemodMarkerHandler 
    {
        /// <summary>
        /// The isReal flag chooses which of the marker's two coordinates is returned.
        /// </summary>
        double GetMarkerPosition(int index, bool isReal);

        // Needed for positionking IQ markers in Eye Diagram
        double GetMarkerXPositionInEyeDiagram(int index);
    }

    // Required for instance manager to check the limit for charts.
    public interface IMeasParamsConfig : ICloneable
    {
        /// <summary>
        /// Each flag tells callers whether the related setting or feature applies to the current
        /// configuration, so the UI can enable or hide it.
        /// </summary>
        bool IsUserDefinedFilterAvailable { get;}
        bool IsMeasFiltersAvailable { get;}
        bool IsSyncSearchAvailable { get; }
        bool IsArbitrarySamplingAvailable { get; }
        bool IsClientCodeWordAvailable { get; }
        bool IsOffsetEvmLimitAvailable { get;}
        /// <summary>
        /// Unit availability is reported separately from the Hz and PPM variants that follow,
        /// because the unit choice and each unit's limit can be offered independently.
        /// </summary>
        bool IsFreqErrorLimitUnitAvailable { get;}
        bool IsFreqErrorLimitInHzAvailable { get;}
        bool IsFreqErrorLimitInPpmAvailable { get;}
        bool IsClockErrorLimitUnitAvailable { get;}
        bool IsClockErrorLimitInHzAvailable { get;}
        bool IsClockErrorLimitInPpmAvailable { get;}
        bool IsFreqDeviationOffsetLimitAvailable { get;}
        bool IsLimitLineAvailable { get;}
        bool IsDecodeAvailable { get;}

    }

    /// <summary>
    /// Interface for checking to translate results trace to equivalent
    /// results page so that active results marker to be translated or moved
    /// to equivalent results page.
    /// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1411")]
    public interface IDDemodMeasPresetToStandard
    {
        /// <summary>
        /// Each numbered method applies one fixed standard preset; the number picks the preset, so
        /// callers must keep the same mapping as the UI.
        /// </summary>
        void DoPresetRadioStd1();

        void DoPresetRadioStd2();

        void DoPresetRadioStd3();

        void DoPresetRadioStd4();

        void DoPresetRadioStd5();

        void DoPresetRadioStd6();
    }

    /// <summary>
    /// PPM is 0, so an unset unit reads as PPM, not Hertz.
    /// </summary>
    public enum HertzPpm
    {
        // Not translated.
        [ScpiName("PPM")]
        [GuiName("PPM")]
        [EnumGuiName("PPM")]
        PPM = 0,

        // Not translated.
        [ScpiName("HERTz")]
        [GuiName("Hertz")]
        [EnumGuiName("Hertz")]
        Hertz,
    }

    /// <summary>
    /// ConstellationStates is 0 and the other members follow in sequence, so declaration order sets
    /// their values.
    /// </summary>
    public enum DemodInfoKind
    {
        [ScpiName("CSTates")]
        [GuiName("Constellation States")]
        [EnumGuiName("Constellation States")]
        ConstellationStates = 0,

        [ScpiName("SPATtern")]
        [GuiName("Sync Pattern")]
        [EnumGuiName("Sync Pattern")]
        SyncPattern,

        [ScpiName("FCOEfficents")]
        [GuiName("Filter Coefficients")]
        [EnumGuiName("Filter Coefficients")]
        FilterCoefficients,
    }

    /// <summary>
    /// Numeric values are not contiguous and not in display order (for example Qam128 = 16 sits
    /// between Qam64 = 2 and Qam256 = 3). Keep each existing number unchanged when reordering or
    /// adding members, since stored or exchanged values map by number.
    /// </summary>
    public enum ModulationFormat
    {
        [ScpiName("QAM16")]
        [EnumGuiName("16-QAM")]
        Qam16 = 0,
        [ScpiName("QAM32")]		
        [EnumGuiName("32-QAM")]	
        Qam32 = 1,
        [ScpiName("QAM64")]			
        [EnumGuiName("64-QAM")]
        Qam64 = 2,
        [ScpiName("QAM128")]			
        [EnumGuiName("128-QAM")]
        Qam128 = 16,
        [ScpiName("QAM256")]			
        [EnumGuiName("256-QAM")]
        Qam256 = 3,
        [ScpiName("QAM512")]
        [EnumGuiName("512-QAM")]
        Qam512 = 17,
        [ScpiName("QAM1024")]
        [EnumGuiName("1024-QAM")]
        Qam1024 = 18,
        [ScpiName("QAM2048")]			
        [EnumGuiName("2048-QAM")]
        Qam2048 = 30,
        [ScpiName("QAM4096")]			
        [EnumGuiName("4096-QAM")]
        Qam4096 = 31,
        [ScpiName("BPSK")]			
        [EnumGuiName("BPSK")]	
        Bpsk = 8,
        [ScpiName("QPSK")]			
        [EnumGuiName("QPSK")]			
        Qpsk = 4,
        [ScpiName("DQPSK")]		
        [EnumGuiName("DQPSK")]	
        DifferentialQpsk = 5,
        /// <summary>
        /// The GUI name holds the π character, so the text must stay in a Unicode encoding.
        /// </summary>
        [ScpiName("PI4DQPSK")]		
        [EnumGuiName("π/4 DQPSK")]	
        Pi4DifferentialQpsk = 6,
        [ScpiName("OQPSK")]		
        [EnumGuiName("Offset QPSK")]
        OffsetQpsk = 7,
        [ScpiName("SOQPSK")]		
        [EnumGuiName("Shaped OQPSK")]
        ShapedOffsetQpsk = 19,
        [ScpiName("PSK8")]			
        [EnumGuiName("8-PSK")]			
        Psk8 = 9,
        /// <summary>
        /// The GUI text begins with a space, so it does not match the ScpiName spelling exactly;
        /// string comparisons against it must allow for that.
        /// </summary>
        [ScpiName("DPSK8")]		
        [EnumGuiName(" D8PSK")]	
        DifferentialPsk8 = 20,
        [ScpiName("PI8DPSK8")]		
        [EnumGuiName("π/8 D8PSK")]	
        Pi8DifferentialPsk8 = 21,
        [ScpiName("MSK1")]			
        [EnumGuiName("MSK Type 1")]
        Msk = 10,
        [ScpiName("MSK2")]			
        [EnumGuiName("MSK Type 2")]
        Msk2 = 11,
        [ScpiName("VSB8")]			
        [EnumGuiName("8-VSB")]			
        Vsb8 = 24,
        [ScpiName("VSB16")]			
        [EnumGuiName("16-VSB")]		
        Vsb16 = 25,
        [ScpiName("FSK2")]			
        [EnumGuiName("2-FSK")]			
        Fsk2 = 12,
        [ScpiName("FSK4")]			
        [EnumGuiName("4-FSK")]			
        Fsk4 = 13,
        [ScpiName("FSK8")]			
        [EnumGuiName("8-FSK")]		
        Fsk8 = 14,
        [ScpiName("FSK16")]		
        [EnumGuiName("16-FSK")]		
        Fsk16 = 15,
        [ScpiName("APSK16")]		
        [EnumGuiName("16-APSK")]	
        Apsk16 = 22,
        [ScpiName("APSK32")]		
        [EnumGuiName("32-APSK")]	
        Apsk32 = 23,
        [ScpiName("CPMFM")]		
        [EnumGuiName("CPM (FM)")]	
        CpmFM = 26,
        [ScpiName("EDGE")]			
        [EnumGuiName("EDGE")]			
        Edge = 27,
        [ScpiName("ASK2")]			
        [EnumGuiName("2-ASK")]			
        Ask2 = 28,
        [ScpiName("ASK4")]			
        [EnumGuiName("4-ASK")]			
        Ask4 = 29,
        /// <summary>
        /// The DVB variants start at 51, leaving a gap after the plain formats that end at 32.
        /// </summary>
        [ScpiName("DVBQAM16")]		
        [EnumGuiName("DVB 16-QAM")]
        DvbQam16 = 51,
        [ScpiName("DVBQAM32")]		
        [EnumGuiName("DVB 32-QAM")]
        DvbQam32 = 52,
        [ScpiName("DVBQAM64")]		
        [EnumGuiName("DVB 64-QAM")]
        DvbQam64 = 53,
        [ScpiName("DVBQAM128")]		
        [EnumGuiName("DVB 128-QAM")]
        DvbQam128 = 54,
        [ScpiName("DVBQAM256")]		
        [EnumGuiName("DVB 256-QAM")]
        DvbQam256 = 55,
        /// <summary>
        /// DifferentialBpsk = 32 comes after the DVB block in the source but is numerically below
        /// it, so source order says nothing about value order.
        /// </summary>
        [ScpiName("DBPSK")]		
        [EnumGuiName("DBPSK")]	
        DifferentialBpsk = 32,
    }

    /// <summary>
    /// Numbering starts at 1, so default(MarkerType) is 0 and matches no named member; initialize
    /// fields explicitly.
    /// </summary>
    public enum MarkerType
   {
      [ScpiName("POSition")]
      [GuiName("Position")]
      [EnumGuiName("CommonNormal")]
      Normal = 1,
      [ScpiName("DELTa")]
      [GuiName("Delta")]
      [EnumGuiName((UIUsage)1008, "MarkerDelta", (UIUsage)12288, "MarkerDeltaWithSymbol")]
      Delta = 2,
      [ScpiName("FIXed")]
      [GuiName("Fixed")]
      [EnumGuiName("MarkerFixed")]
      Fixed = 3,
      [ScpiName("OFF")]
      [GuiName("Off")]
      [EnumGuiName("CommonOff")]
      Off = 4,
   }

    /// <summary>
    /// Off is 0, so an uninitialized value means no marker function.
    /// </summary>
    public enum MarkerFunctionType
    {
        [ScpiName("OFF")]
        [GuiName("Off")]
        [EnumGuiName("CommonOff")]
        Off = 0,
        [ScpiName("NOISe")]
        [GuiName("Noise")]
        [EnumGuiName((UIUsage)32, "MrkrBandFuncNoiseRB", (UIUsage)16, "MrkrBandFuncNoiseLabel", (UIUsage)8192, "MrkrBandFuncNoiseLabel", (UIUsage)4096, "MrkrBandFuncNoiseLabel")]
        Noise = 1,
        [ScpiName("BPOWer")]
        [GuiName("Power")]
        [EnumGuiName((UIUsage)32, "MrkrBandFuncBPowerRB", (UIUsage)16, "MrkrBandFuncBPowerLabel", (UIUsage)8192, "MrkrBandFuncBPowerRB", (UIUsage)4096, "MrkrBandFuncBPowerRB")]
        Power = 2,
        [ScpiName("BDENsity")]
        [GuiName("Density")]
        [EnumGuiName((UIUsage)32, "MrkrBandFuncBDensityRB", (UIUsage)16, "MrkrBandFuncBDensityLabel", (UIUsage)8192, "MrkrBandFuncBDensityRB", (UIUsage)4096, "MrkrBandFuncBDensityRB")]
        Density = 3,
    }

    /// <summary>
    /// Values skip numbers and UserDefined = 6 is listed last while lying between Gaussian = 5 and
    /// LowPass = 7. Keep the explicit numbers rather than relying on declaration order.
    /// </summary>
    public enum MeasFilterType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [EnumGuiName("None")]
        None = 0,
        /// <summary>
        /// Rectangular
        /// </summary>
        [ScpiName("RECTangle")]
        [EnumGuiName("FilterTypeRectangular")]
        Rectangular = 1,
        /// <summary>
        /// RRC
        /// </summary>
        [ScpiName("RRCosine")]
        [EnumGuiName("FilterTypeRootRaisedCosine")]
        RootRaisedCosine = 3,
        /// <summary>
        /// Gaussian
        /// </summary>
        [ScpiName("GAUSsian")]
        [EnumGuiName("FilterTypeGaussian")]
        Gaussian = 5,
        /// <summary>
        /// Low pass
        /// </summary>
        [ScpiName("LPASs")]
        [EnumGuiName("FilterTypeLowPass")]
        LowPass = 7,
        /// <summary>
        /// IS95 Base Phase
        /// </summary>
        [ScpiName("IS95EQ")]
        [EnumGuiName("FilterTypeIs95BasePhaseComp")]
        IS95BasePhaseCompensating = 9,
        /// <summary>
        /// EDGE
        /// </summary>
        [ScpiName("EDGE")]
        [EnumGuiName("FilterTypeEdge")]
        Edge = 11,
        /// <summary>
        /// USER defined
        /// </summary>
        [ScpiName("USER")]
        [EnumGuiName("CommonUserDefined")]
        UserDefined = 6,
    }


    /// <summary>
    /// Members after Uniform take implicit values 1 to 3, so inserting a member earlier renumbers
    /// the later ones.
    /// </summary>
    public enum FftWindowType
    {
        [ScpiName("UNIForm")]
        [EnumGuiName("FftWindowTypeUniform")]
        Uniform = 0,
        [ScpiName("HANNing")]
        [EnumGuiName("FilterTypeHanning")]
        Hanning,
        [ScpiName("GAUSsian")]
        [EnumGuiName("FilterTypeGaussian")]
        Gaussian,
        [ScpiName("FLATtop")]
        [EnumGuiName("FilterTypeFlattop")]
        FlatTop
    }

    /// <summary>
    /// Values are implicit from Normal = 0, so declaration order fixes their numbers.
    /// </summary>
    public enum DDemodView
    {
        [ScpiName("NORMal")]
        Normal = 0,

        [ScpiName("DTRAce")]
        DemodTrace,

        [ScpiName("DERRor")]
        DemodError,

        [ScpiName("DECode")]
        Decode,

        [ScpiName("NRESults")]
        NumericResults,
    }

    /// <summary>
    /// BER is 0 and PER is 1 by order.
    /// </summary>
    public enum DecodeCountType
    {
        /// <summary>
        /// Bit-error rate
        /// </summary>
        [ScpiName("BER")]
        [GuiName("BER")]
        [EnumGuiName("BER")]
        BER = 0,

        /// <summary>
        /// Packet-error rate
        /// </summary>
        [ScpiName("PER")]
        [GuiName("PER")]
        [EnumGuiName("PER")]
        PER,
    }

    /// <summary>
    /// R1 to R3 are 0 to 2 by order; inserting a member shifts the later rates.
    /// </summary>
    public enum DataRateType
    {
        /// <summary>
        /// 1st rate
        /// </summary>
        [ScpiName("R1")]
        [GuiName("R1")]
        [EnumGuiName("R1")]
        R1 = 0,

        /// <summary>
        /// 2nd symbol rate
        /// </summary>
        [ScpiName("R2")]
        [GuiName("R2")]
        [EnumGuiName("R2")]
        R2,

        /// <summary>
        /// 3rd symbol rate
        /// </summary>
        [ScpiName("R3")]
        [GuiName("R3")]
        [EnumGuiName("R3")]
        R3,
    }

    /// <summary>
    /// NoData is kept as the final member, so code can use it as the count of results or as the
    /// upper bound when walking result pages; add new results before it.
    /// </summary>
    public enum DDemodResults
    {
        /// <summary>Spectrum    (spectrum of the trigger to demod frame, used for debugging)</summary>
        [GuiName("Spectrum")]
        Spectrum = 0,

        /// <summary>Inst Spectrum    (max data in demodframe, short internal data set)</summary>
        [GuiName("Inst Spectrum")]
        InstSpectrum,

        /// <summary>
        /// Search Time
        /// (Not a result trace, used to display markers on the intermediate trace from a previous search.
        /// Should be last among the time domain results because it is above 13, as defined below as the last result trace,
        /// except that this enum is involved in the results selection indexing.)
        /// </summary>
        [GuiName("Search Time")]
        SearchTime,

        /// <summary>
        /// Time
        /// (not a result trace, but used to set Time domain marker scaling)
        /// </summary>
        [GuiName("Time")]
        Time,

         /// <summary>Main Time    (demod trace for full trigger to demod frame)</summary>
         [GuiName("Raw Main Time")]
        RawMainTime,

        /// <summary>Time        (measured constellation)</summary>
        [GuiName("IQ Meas Time")]
        IqMeasTime,

        /// <summary>Time        (reference constellation)</summary>
        [GuiName("IQ Ref Time")]
        IqRefTime,

        /// <summary>Spectrum    (measured constellation)</summary>
        [GuiName("IQ Meas Spectrum")]
        IqMeasSpectrum,

        /// <summary>Spectrum    (reference constellation)</summary>
        [GuiName("IQ Ref Spectrum")]
        IqRefSpectrum,

        /// <summary>Polar    (measured and reference constellations: two traces)</summary>
        [GuiName("IQ Polar")]
        IqPolar,

        /// <summary>Eye        (measured and reference eye diagrams: four traces)</summary>
        [GuiName("IQ Eye Diagram")]
        IqEyeDiagram,

        /// <summary>Time        (error vector)</summary>
        [GuiName("Error Vector Time")]
        ErrorVectorTime,

        /// <summary>Spectrum    (error vector)</summary>
        [GuiName("Error Vector Spectrum")]
        ErrorVectorSpectrum,

        /// <summary>MagError    (measured magnitude error)</summary>
        [GuiName("IQ Mag Error")]
        IqMagError,

        /// <summary>Phs Error    (measured phase error)</summary>
          [GuiName("IQ Phase Error")]
        IqPhaseError,

        /// <summary>Freq Response Amptd    (measured channel frequency response transfer function, amptd in dB at each frequency)</summary>
          [GuiName("Ch Freq Response (Amptd vs Freq)")]
        ChFreqRespAmptdVsFreq,
        
        /// <summary>Freq Response Phase    (measured channel frequency response transfer function, phase in degrees at each frequency)</summary>
           [GuiName("Ch Freq Response (Phase vs Freq)")]
        ChFreqRespPhaseVsFreq,
        
        /// <summary>Freq Response Group Delay    (measured channel frequency response transfer function, group delay in seconds at each frequency)</summary>
          [GuiName("Ch Freq Response (Group vs Freq)")]
        ChFreqRespGroupDelayVsFreq,
        
        /// <summary>EQ Impulse    (measured equalizer impulse response at each symbol instant)</summary>
          [GuiName("EQ Impulse Response")]
        EqImpulseResponse,
        
        /// <summary>Demod Error Table</summary>
        [GuiName("Demod Error Table")]
        DemodErrorTable,
        
        /// <summary>Demod Bits</summary>
        [GuiName("Demod Bits")]
        DemodBits,

        /// <summary>Results Summary Table</summary>
        [GuiName("Results Summary Table")]
        ResultsSummaryTable,

        /// <summary>Decode Results</summary>
        [GuiName("Decode Results")]
        DecodeResults,

        /// <summary>MUST BE LAST IN ENUM: No Data    (no valid measured results)</summary>
        [GuiName("No Data")]
        NoData,

    }

    /// <summary>
    /// Values are positions in a trace array, so members must stay in this order; insert new traces
    /// only where every index-based lookup is updated with them.
    /// </summary>
    public enum MarkerTrace
    {
        // Do not change the sequence, this enum is index into trace array. Use MarkerTraceToOffsetMap
        /// <summary>Constellation, polar coordinates</summary>
        IqMeasPolar = 0,

        /// <summary>Constellation, Cartesian Coordinates</summary>
        IqMeasConst,

        /// <summary>Constellation, polar coordinates</summary>
        IqRefPolar,

        /// <summary>Constellation, Cartesian coordinates</summary>
        IqRefConst,

        /// <summary>RF Envelope</summary>
        RfEnvelope,

        /// <summary>RF Spectrum</summary>
        RfSpectrum,

        /// <summary>Error Vector Time</summary>
        EVM,

        /// <summary>mag error</summary>
        MagError,

        /// <summary>phase Error</summary>
        PhaseError,

        /// <summary>I-phase eye diagram</summary>
        IMeasEyeDiagram,

        /// <summary>Q-phase eye Diagram</summary>
        QMeasEyeDiagram,

        /// <summary>Reference I-phase eye diagram</summary>
        IRefEyeDiagram,

        /// <summary>Reference Q-Phase eye diagram</summary>
        QRefEyeDiagram,

        /// <summary>I-Measured time waveform</summary>
        IMeasTime,

        /// <summary>Q-Measured time waveform</summary>
        QMeasTime,

        /// <summary>Reference I Time</summary>
        IRefTime,

        /// <summary>Reference Q Time</summary>
        QRefTime,

        /// <summary>IQ Measured spectrum</summary>
        IqMeasSpectrum,

        /// <summary>IQ Reference spectrum</summary>
        IqRefSpectrum,

        /// <summary>EVM Spectrum</summary>
        EvmSpectrum,

        //  Amplitude vs freq response
        ChFreqRespAmptd,

        //  Phase vs freq response
        ChFreqRespPhase,

        //  Delay vs freq response
        ChFreqRespGroupDelay,

        /// <summary>Equalizer Impluse Response</summary>
        EqImpulse,

        /// <summary>
        /// Search Time
        /// (Not a result trace, used to display markers on the intermediate trace from a previous search.
        /// Should be last among the time domain results because it is above 13, as defined below as the last result trace,
        /// except that this enum is involved in the results selection indexing.)
        /// </summary>
        SearchTime,

        /// <summary>
        /// Should be second to the last. (The VSA main code uses Time instead of SearchTime for time domain markers.)
        /// (not a result trace, but used to set Time domain marker scaling)
        /// </summary>
        Time,

        /// <summary>Symbol Table Decoded or Original Bits table</summary>
        DemodBits,

        /// <summary>Last possible value, though no longer, used for markers</summary>
        NoData,
        // The symbol table may now be derived from a trace, so it is the last possbile value to convert results page GUI enum value to ddemod trace enum index for every result page, in DDemodMarkForm.
    }
}
