using System.Collections.Generic;
using System.ComponentModel;

using Keysight.SA.Data;
using Ccl = Keysight.Ccl.Api.UI;
using Scpi = Keysight.Ccl.Api.UI.Scpi;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Builds the default constellation state maps and their layout descriptions for every
    /// modulation format and publishes both, plus the serializer, through the data dictionary.
    /// UserDefinedConstlnStateUiFunctionality reads them back by key, so this factory must be
    /// constructed first.
    /// </summary>
    [DesignerCategory("")]
    public class UserDefinedConstlnStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Constructor based on Dictionary
        /// </summary>
        /// <param name="measNode">The path to the measurement SCPI node. </param>
        public UserDefinedConstlnStateFactory
            (BriroDor.Application.IMeasurement meas, IDataDictionary dict, string measNode, string dirName)
            : base("UserDefinedConstlnStateFactory")
        {
            // Update our Dictionary data. 
            _dict = dict;

            // Create all the _param and related attributes. 
            CreateParameters(meas, dict, measNode, dirName);

            // Hookup Scpi Node Handlers and Unit Conversion. 
            ConnectScpi(measNode);

        }


        /// <summary>
        /// Fills the shared dictionary under fixed keys. The key strings
        /// "ConstlnStateDefDescriptions", "ConstlnStateDefs" and "ConstlnStateSerializer" must
        /// match the lookups in UserDefinedConstlnStateUiFunctionality exactly, or those lookups
        /// yield null.
        /// </summary>
        private void CreateParameters
            (BriroDor.Application.IMeasurement meas, IDataDictionary dict, string measNode, string dirName)
        {
            // Initialize the default state definitions per modulation format
            InitializeStateDefinitions();
            // The dictionary object itself is stored, not a copy. Edits made later through the UI
            // functionality's import therefore show up in this factory's _stateDefs as well.
            _dict.Add("ConstlnStateDefDescriptions", _stateDefDescriptions);

            // Initialize the current state definitions per modulation format
            InitializeStateDefs();
            _dict.Add("ConstlnStateDefs", _stateDefs);

            // The serializer is built after both maps are in the dictionary. It is handed only
            // meas and dirName here, and reaches the maps later through the events shim.
            _filterCoefSerializer = new ConstlnStateSerializer(meas, dirName);
            _dict.Add("ConstlnStateSerializer", _filterCoefSerializer);
            
            _symbolList = new ListParameter();
            _symbolList.Key = "ConstlnSymbols";
            _symbolList.ElementType = new IntParameter();
            // 4096 is the largest state count of any format defined below (Qam4096), so one symbol
            // list can hold a full map.
            _symbolList.MaxLength = 4096;            // max for 4096 QAM
            // The default holds four symbols, matching a 4-state format such as QPSK.
            _symbolList.DefaultValue = new Ccl.ListValue(new int[] { 0, 1, 2, 3 });
            _symbolList.Value = _symbolList.DefaultValue;
            _symbolList.DisplayName = "Symbols";
            _symbolList.SaveRecallType = Data.SaveRecallTypes.GlobalBinarySetting;
        }

        /// <summary>
        /// This function initializes the state definitions mapping from symbol values
        /// scanning from the upper left to the lower right of the constellation.  
        /// The keys for the stateDefs dictionary should match the ModulationFormat enum;
        /// </summary>
        private void InitializeStateDefs()
        {
            // The following provide symbol to state power mapping from
            // a rectangular constellation, in which symbols are retrieved in
            // values from 0 to (X*Y - 1)
            int[] sixteen = new int[16];
            // Identity map: state i carries symbol i, so for 16 QAM state 0 is 0x0 and state 15 is
            // 0xF.
            for (int i = 0; i < sixteen.Length; ++i)
            {
                sixteen[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam16, sixteen);

            int[] thirtyTwo = new int[32];
            for (int i = 0; i < thirtyTwo.Length; ++i)
            {
                thirtyTwo[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam32, thirtyTwo);

            int[] sixtyFour = new int[64];
            for (int i = 0; i < sixtyFour.Length; ++i)
            {
                sixtyFour[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam64, sixtyFour);

            // The following define the constellation states in a cross pattern,
            // which translate to a unique symbol to state power mapping
            _stateDefs.Add(ModulationFormat.Qam128, new int[]{
                0xa, 0xb, 0x1b, 0x1a, 0x4d, 0x4f, 0x5f, 0x5d,
                0x8, 0x9, 0x19, 0x18, 0x4c, 0x4e, 0x5e, 0x5c,
                0x1d, 0x1c, 0x14, 0x15, 0x11, 0x10, 0x44, 0x46,
                0x56, 0x54, 0x48, 0x4a, 0x1f, 0x1e, 0x16, 0x17,
                0x13, 0x12, 0x45, 0x47, 0x57, 0x55, 0x49, 0x4b,
                0xf, 0xe, 0x6, 0x7, 0x3, 0x2, 0x41, 0x43,
                0x53, 0x51, 0x59, 0x5b, 0xd, 0xc, 0x4, 0x5,
                0x1, 0x0, 0x40, 0x42, 0x52, 0x50, 0x58, 0x5a,
                0x3a, 0x38, 0x30, 0x32, 0x22, 0x20, 0x60, 0x61,
                0x65, 0x64, 0x6c, 0x6d, 0x3b, 0x39, 0x31, 0x33,
                0x23, 0x21, 0x62, 0x63, 0x67, 0x66, 0x6e, 0x6f,
                0x2b, 0x29, 0x35, 0x37, 0x27, 0x25, 0x72, 0x73,
                0x77, 0x76, 0x7e, 0x7f, 0x2a, 0x28, 0x34, 0x36,
                0x26, 0x24, 0x70, 0x71, 0x75, 0x74, 0x7c, 0x7d,
                0x3c, 0x3e, 0x2e, 0x2c, 0x78, 0x79, 0x69, 0x68,
                0x3d, 0x3f, 0x2f, 0x2d, 0x7a, 0x7b, 0x6b, 0x6a
            });

            // 256 QAM differential encoding - Uses consecutive values moving from left to 
            // right, top to bottom because the decoder does not currently
            // use the constellation state definition for mapping.
            int[] twoFiftySix = new int[256];
            for (int i = 0; i < twoFiftySix.Length; ++i)
            {
                twoFiftySix[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam256, twoFiftySix);

            // 512 QAM  - Uses consecutive values moving from left to 
            // right, top to bottom because the decoder does not currently
            // use the constellation state definition for mapping.
            int[] fiveTwelve = new int[512];
            for (int i = 0; i < fiveTwelve.Length; ++i)
            {
                fiveTwelve[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam512, fiveTwelve);

            // 1024 QAM - Uses consecutive values moving from left to 
            // right, top to bottom because the decoder does not currently
            // use the constellation state definition for mapping.
            int[] oneK = new int[1024];
            for (int i = 0; i < oneK.Length; ++i)
            {
                oneK[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam1024, oneK);

            // 2048 QAM - Uses consecutive values moving from top to 
            // bottom, left to right because the decoder does not currently
            // use the constellation state definition for mapping
            int[] twoK = new int[2048];
            for (int i = 0; i < twoK.Length; ++i)
            {
                twoK[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam2048, twoK);

            // 4096 QAM - Uses consecutive values moving from top to 
            // bottom, left to right because the decoder does not currently
            // use the constellation state definition for mapping
            int[] fourK = new int[4096];
            for (int i = 0; i < fourK.Length; ++i)
            {
                fourK[i] = i;
            }
            _stateDefs.Add(ModulationFormat.Qam4096, fourK);

            // Frequency Shift Keying 2 Level
            _stateDefs.Add(ModulationFormat.Fsk2, new int[]{
                0x1, 0x0});

            // Frequency Shift Keying 4 Level
            _stateDefs.Add(ModulationFormat.Fsk4, new int[]{
                0x1, 0x0, 0x2, 0x3});

            // Frequency Shift Keying 8 Level
            _stateDefs.Add(ModulationFormat.Fsk8, new int[]{
                0x7, 0x6, 0x5, 0x4, 0x3, 0x2, 0x1, 0x0});

            // Frequency Shift Keying 16 Level
            int[] ifsk16 = new int[16];
            for (int i = 0; i < ifsk16.Length; ++i)
            {
                // Reversed order: state 0 carries 15 and state 15 carries 0. For 16 entries, 16 -
                // 1 - i gives 15, 14, ..., 0.
                ifsk16[i] = ifsk16.Length - 1 - i;
            }
            _stateDefs.Add(ModulationFormat.Fsk16, ifsk16);

            // Binary Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Bpsk, new int[]{
                0x0, 0x1});

            // Differential Binary Phase Shift Keying
            _stateDefs.Add(ModulationFormat.DifferentialBpsk, new int[]{
                0x0, 0x1});

            // Quadrature Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Qpsk, new int[]{
                0x0, 0x1, 0x2, 0x3});

            // Offset Phase Shift Keying
            _stateDefs.Add(ModulationFormat.OffsetQpsk, new int[]{
                0x0, 0x1, 0x2, 0x3});
  
            // Shaped Offset Phase Shift Keying (same as OffsetQpsk)
            _stateDefs.Add(ModulationFormat.ShapedOffsetQpsk, new int[]{
                0x0, 0x1, 0x2, 0x3});

            // Differential QPSK
            _stateDefs.Add(ModulationFormat.DifferentialQpsk, new int[]{
                0x1, 0x3, 0x0, 0x2});

            // Pi/4 Differential Quadrature Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Pi4DifferentialQpsk, new int[]{
                0x0, 0x1, 0x2, 0x3});

            // Eight Level Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Psk8, new int[]{
                0x1, 0x2, 0x0, 0x3, 0x7, 0x4, 0x6, 0x5});

            // Differential Eight Level Phase Shift Keying
            _stateDefs.Add(ModulationFormat.DifferentialPsk8, new int[]{
                0x3, 0x1, 0x2, 0x0, 0x6, 0x4, 0x7, 0x5});

            // Pi/8 Differential Eight Level Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Pi8DifferentialPsk8, new int[]{
                0x1, 0x5, 0x0, 0x4, 0x2, 0x6, 0x3, 0x7});

            // Sixteen Level Amplitude and Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Apsk16, new int[]{
                0x0008, 0xA, 0x0, 0x2, 0x0004, 0xC, 0x0E, 0x0006, 
                0x5, 0x0D, 0x0F, 0x7, 0x1, 0x3, 0x9, 0xB});

            // Thirty-Two Level Amplitude and Phase Shift Keying
            _stateDefs.Add(ModulationFormat.Apsk32, new int[]{
                0x0009, 0x0D, 0x1D, 0x19, 0x01, 0x05, 0x0C, 0x08, 
                0x00, 0x04, 0x1C, 0x10, 0x11, 0x15, 0x14, 0x18, 
                0x1E, 0x12, 0x13, 0x17, 0x16, 0x1A, 0x02, 0x06, 
                0x0E, 0x0A, 0x03, 0x07, 0x1F, 0x1B, 0x0B, 0x0F});

            // 8VSB (for legacy 8T_4002 compatibility)
            _stateDefs.Add(ModulationFormat.Vsb8, new int[] {
                7, 6, 5, 4, 3, 2, 1, 0});

            // 16VSB (for test solution compatibility) treats the lowest amplitude
            // constellation state as equavalent to low state and the higher
            // amplitude as the high state
            int[] i16vsb = new int[16];
            for (int i = 0; i < i16vsb.Length; ++i)
            {
                // Same reversal as Fsk16: 16 states map to 15 down to 0.
                i16vsb[i] = i16vsb.Length - 1 - i;
            }
            _stateDefs.Add(ModulationFormat.Vsb16, i16vsb);

            // Nonuniform PSK Edge modulation as defined in 3GPP TS 45.005 V6.2.1 (2002-12)
            // page 27 (as DQPSK?? - this was taken from 89601)
            _stateDefs.Add(ModulationFormat.Edge, new int[]{
                0x2, 0x3, 0x0, 0x7, 0x1, 0x6, 0x5, 0x4});

            // CPMFM  (def should be same as QPSK per Synthesizer group)
            _stateDefs.Add(ModulationFormat.CpmFM, new int[]{
                0x0, 0x1, 0x2, 0x3});

            // Amplitude Shift Key 2 level
            _stateDefs.Add(ModulationFormat.Ask2, new int[]{
                0x0, 0x1});

            // Amplitude Shift Key 4 level
            _stateDefs.Add(ModulationFormat.Ask4, new int[]{
                0x0, 0x1, 0x2, 0x3});

            // Minimum Shift Key 1
            _stateDefs.Add(ModulationFormat.Msk, new int[]{
                0x1, 0x0});

            // Minimum Shift Key 2
            _stateDefs.Add(ModulationFormat.Msk2, new int[]{
                0x1, 0x0});

            // This format only has state mappings for the DVB QAMs. The 64 state map
            // includes the maps for the DVB superset. The demod may support the superset 
            // constellations but the superset constellations may not be defined as such.
            
            // 16 QAM DVB Rotated Constellation
            _stateDefs.Add(ModulationFormat.DvbQam16, new int[]{
                0x0, 0x1, 0x2, 0x3,
                0x4, 0x5, 0x6, 0x7,
                0x8, 0x9, 0xA, 0xB,
                0xC, 0xD, 0xE, 0xF});

            // 32 QAM DVB Rotated cross constellation
            _stateDefs.Add(ModulationFormat.DvbQam32, new int[] {
                0x0, 0x1, 0x2, 0x3, 0x4, 0x5,
                0x6, 0x7, 0x8, 0x9, 0xA, 0xB,
                0xC, 0xD, 0xE, 0xF, 0x10, 0x11,
                0x12, 0x13, 0x14, 0x15, 0x16, 0x17,
                0x18, 0x19, 0x1A, 0x1B, 0x1C, 0x1D,
                0x1E, 0x1F });

            // 64 QAM DVB Non-Rotated Constellation from DVS 444
            _stateDefs.Add(ModulationFormat.DvbQam64, new int[]{
                0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
                0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F,
                0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17,
                0x18, 0x19, 0x1A, 0x1B, 0x1C, 0x1D, 0x1E, 0x1F,
                0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27,
                0x28, 0x29, 0x2A, 0x2B, 0x2C, 0x2D, 0x2E, 0x2F,
                0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37,
                0x38, 0x39, 0x3A, 0x3B, 0x3C, 0x3D, 0x3E, 0x3F});
            
            // 128 Constellation
            _stateDefs.Add(ModulationFormat.DvbQam128,new int[]{
                0x0a, 0x0b, 0x1b, 0x1a, 0x4d, 0x4f, 0x5f, 0x5d,
                0x8, 0x9, 0x19, 0x18, 0x4c, 0x4e, 0x5e, 0x5c,
                0x1d, 0x1c, 0x14, 0x15, 0x11, 0x10, 0x44, 0x46,
                0x56, 0x54, 0x48, 0x4a, 0x1f, 0x1e, 0x16, 0x17,
                0x13, 0x12, 0x45, 0x47, 0x57, 0x55, 0x49, 0x4b,
                0x0f, 0x0e, 0x06, 0x07, 0x03, 0x02, 0x41, 0x43,
                0x53, 0x51, 0x59, 0x5b, 0x0d, 0x0c, 0x04, 0x05,
                0x01, 0x00, 0x40, 0x42, 0x52, 0x50, 0x58, 0x5a,
                0x3a, 0x38, 0x30, 0x32, 0x22, 0x20, 0x60, 0x61,
                0x65, 0x64, 0x6C, 0x6D, 0x3B, 0x39, 0x31, 0x33,
                0x23, 0x21, 0x62, 0x63, 0x67, 0x66, 0x6E, 0x6F,
                0x2b, 0x29, 0x35, 0x37, 0x27, 0x25, 0x72, 0x73,
                0x77, 0x76, 0x7E, 0x7F, 0x2A, 0x28, 0x34, 0x36,
                0x26, 0x24, 0x70, 0x71, 0x75, 0x74, 0x7C, 0x7D,
                0x3C, 0x3E, 0x2E, 0x2C, 0x78, 0x79, 0x69, 0x68,
                0x3D, 0x3F, 0x2F, 0x2D, 0x7A, 0x7B, 0x6B, 0x6A});
            
            // 256 QAM DVB differential encoding - Uses consecutive values moving from left to 
            // right, top to bottom because the decoder does not currently
            // use the constellation state definition for mapping.
            int[] idvbTwoFiftySix = new int[256];
            // Identity map, the same as Qam256.
            for (int i = 0; i < idvbTwoFiftySix.Length; ++i)
            {
                idvbTwoFiftySix[i] = i;
            }
            _stateDefs.Add(ModulationFormat.DvbQam256, idvbTwoFiftySix);

        }

        /// <summary>
        /// This function initializes the state definitions to default  
        /// </summary>
        private void InitializeStateDefinitions()
        {
            // NOTE: These linesPerSym numbers are actually the x dimension of the state array.
            // I.E. QPSK = 2 x 2 or linesPerSym = 2
            // Linespersym is equivalent to stateDef value multiplication (x=16)
            _stateDefDescriptions.Add(ModulationFormat.Qam16, 
                                      new StateDefDesc("S_16QAM", 4, 4, new int[] { 4, 4, 4, 4 }));
            // StateDefDesc arguments as used here are: file key root, bits per symbol, x
            // dimension, and states per line. The per-line counts must add up to the number of
            // states. For example, 32 QAM gives 4+6+6+6+6+4 = 32 = 1 << 5.
            _stateDefDescriptions.Add(ModulationFormat.Qam32, 
                                      new StateDefDesc("S_32QAM", 5, 6, new int[] { 4, 6, 6, 6, 6, 4 }));
            // The trailing true marks the format as hexadecimal in the state file. It is set
            // exactly for the formats with more than 5 bits per symbol, which matches the
            // bitsPerSym > 5 test on export.
            _stateDefDescriptions.Add(ModulationFormat.Qam64, 
                                      new StateDefDesc("S_64QAM", 6, 8, new int[] { 8, 8, 8, 8, 8, 8, 8, 8 }, true));
            _stateDefDescriptions.Add(ModulationFormat.Qam128, 
                                      new StateDefDesc("S_128QAM", 7, 12, new int[] 
                                          { 8, 8, 12, 12, 12, 12, 12, 12, 12, 12, 8, 8 }, true));
            _stateDefDescriptions.Add(ModulationFormat.Qam256, 
                                      new StateDefDesc("S_256QAM", 8, 16, new int[] 
                                          { 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16 }, true));
            // 4×16 + 16×24 + 4×16 = 512 = 1 << 9.
            _stateDefDescriptions.Add(ModulationFormat.Qam512, 
                                      new StateDefDesc("S_512QAM", 9, 24, new int[] 
                                          { 16, 16, 16, 16, 24, 24, 24, 24, 24, 24, 
                                            24, 24, 24, 24, 24, 24, 24, 24, 24, 24, 16, 16, 16, 16 }, true));
            _stateDefDescriptions.Add(ModulationFormat.Qam1024, 
                                      new StateDefDesc("S_1024QAM", 10, 32, new int[] 
                                          { 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 
                                            32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32, 32 }, true));
            // 8×32 + 32×48 + 8×32 = 2048 = 1 << 11.
            _stateDefDescriptions.Add(ModulationFormat.Qam2048, 
                                       new StateDefDesc("S_2048QAM", 11, 48, new int[] 
                                           { 32, 32, 32, 32, 32, 32, 32, 32, 48, 48, 48, 48, 48, 48, 48, 48,
                                             48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 48, 
                                             48, 48, 48, 48, 48, 48, 48, 48, 32, 32, 32, 32, 32, 32, 32, 32 }, true));
            _stateDefDescriptions.Add(ModulationFormat.Qam4096, 
                                       new StateDefDesc("S_4096QAM", 12, 64, new int[] 
                                           { 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64,
                                             64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 
                                             64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 
                                             64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64, 64 }, true));
            _stateDefDescriptions.Add(ModulationFormat.Bpsk, new StateDefDesc("S_BPSK", 1, 2, new int[] { 2 }));
            _stateDefDescriptions.Add(ModulationFormat.DifferentialBpsk, new StateDefDesc("S_DBPSK", 1, 2, new int[] { 2 }));
            _stateDefDescriptions.Add(ModulationFormat.Qpsk, new StateDefDesc("S_QPSK", 2, 2, new int[] { 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.OffsetQpsk, new StateDefDesc("S_OQPSK", 2, 2, new int[] { 2, 2 })); // Same as QPSK
            _stateDefDescriptions.Add(ModulationFormat.ShapedOffsetQpsk, new StateDefDesc("S_SOQPSK", 2, 2, new int[] { 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.DifferentialQpsk, new StateDefDesc("S_DQPSK", 2, 2, new int[] { 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.Pi4DifferentialQpsk, new StateDefDesc("S_P4DQPSK", 2, 2, new int[] { 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.Psk8, new StateDefDesc("S_8PSK", 3, 2, new int[] { 2, 2, 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.DifferentialPsk8, new StateDefDesc("S_D8PSK", 3, 2, new int[] { 2, 2, 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.Pi8DifferentialPsk8, new StateDefDesc("S_P8D8PSK", 3, 2, new int[] { 2, 2, 2, 2 }));
            // For 2FSK the counts are { 1, 1 }: two lines of one state each, which gives the 2
            // states.
            _stateDefDescriptions.Add(ModulationFormat.Fsk2, new StateDefDesc("S_2FSK", 1, 1, new int[] { 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Fsk4, new StateDefDesc("S_4FSK", 2, 1, new int[] { 1, 1, 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Fsk8, new StateDefDesc("S_8FSK", 3, 1, new int[] { 1, 1, 1, 1, 1, 1, 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Fsk16, new StateDefDesc("S_16FSK", 4, 1, new int[] 
                { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }));
            // 2+2+4+4+2+2 = 16 states. The lines are not all the same width, so the x dimension
            // (4) alone does not give the state count.
            _stateDefDescriptions.Add(ModulationFormat.Apsk16, new StateDefDesc("S_APSK16", 4, 4, new int[] { 2, 2, 4, 4, 2, 2 }));
            // 3+4+4+4+2+4+4+4+3 = 32 = 1 << 5.
            _stateDefDescriptions.Add(ModulationFormat.Apsk32, new StateDefDesc("S_APSK32", 5, 4, new int[] { 3, 4, 4, 4, 2, 4, 4, 4, 3 }));
            _stateDefDescriptions.Add(ModulationFormat.Vsb8, new StateDefDesc("S_8VSB", 3, 1, new int[] { 1, 1, 1, 1, 1, 1, 1, 1 }));
            // 8 lines of 2 states each give 16 states.
            _stateDefDescriptions.Add(ModulationFormat.Vsb16, new StateDefDesc("S_16VSB", 4, 2, new int[] { 2, 2, 2, 2, 2, 2, 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.Ask2, new StateDefDesc("S_ASK2", 1, 1, new int[] { 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Ask4, new StateDefDesc("S_ASK4", 2, 1, new int[] { 1, 1, 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Msk, new StateDefDesc("S_MSK1", 1, 1, new int[] { 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Msk2, new StateDefDesc("S_MSK2", 1, 1, new int[] { 1, 1 }));
            _stateDefDescriptions.Add(ModulationFormat.Edge, new StateDefDesc("S_PSKEDGE", 3, 2, new int[] { 2, 2, 2, 2 }));
            _stateDefDescriptions.Add(ModulationFormat.CpmFM, new StateDefDesc("S_CPMFM", 2, 1, new int[] { 1, 1 , 1, 1}));

            // The DVB descriptions reuse the same key roots as the plain QAM formats, such as
            // "S_16QAM". On import, a line such as S_16QAM_1 therefore fills both Qam16 and
            // DvbQam16.
            _stateDefDescriptions.Add(ModulationFormat.DvbQam16, new StateDefDesc("S_16QAM", 4, 4, new int[] { 4, 4, 4, 4 }));
            _stateDefDescriptions.Add(ModulationFormat.DvbQam32, new StateDefDesc("S_32QAM", 5, 6, new int[] { 4, 6, 6, 6, 6, 4 }));
            _stateDefDescriptions.Add(ModulationFormat.DvbQam64, new StateDefDesc("S_64QAM", 6, 8, new int[] { 8, 8, 8, 8, 8, 8, 8, 8 }, true));
            _stateDefDescriptions.Add(ModulationFormat.DvbQam128, new StateDefDesc("S_128QAM", 7, 12, new int[] 
                { 8, 8, 12, 12, 12, 12, 12, 12, 12, 12, 8, 8 }, true));
            _stateDefDescriptions.Add(ModulationFormat.DvbQam256, new StateDefDesc("S_256QAM", 8, 16, new int[] 
                { 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16 }, true));
            
        }

        private void ConnectScpi(string measNode)
        {

        }
        #region Member Variables

        private IDataDictionary _dict;

        /// <summary>
        /// Sized for the roughly 32 formats that are added. The capacity is only a starting size,
        /// so adding more formats does not fail.
        /// </summary>
        private Dictionary<ModulationFormat, StateDefDesc> _stateDefDescriptions 
            = new Dictionary<ModulationFormat, StateDefDesc>(32);
        // This dictionary is keyed with the modulation format with each value
        // being an defining the state definition for that format.
        private Dictionary<ModulationFormat, int[]> _stateDefs = new Dictionary<ModulationFormat, int[]>(32);

        private IListParameter _symbolList;
        private ConstlnStateSerializer _filterCoefSerializer;
       
        #endregion
    }
  
     [DesignerCategory("")]
    public class UserDefinedConstlnStateParamEvents
    {
        private UserDefinedConstlnStateUiFunctionality _eventShim;

        public UserDefinedConstlnStateParamEvents(IDataDictionary dict)
        {
            _eventShim = new UserDefinedConstlnStateUiFunctionality(dict);
        }

        public void ConnectSpiderman(Scpi.ScpiTree tree, Keysight.SA.AppCommon.ScpiExtender extender)
        {
            _eventShim.ConnectSpiderman(tree, extender);
        }
    }
}
