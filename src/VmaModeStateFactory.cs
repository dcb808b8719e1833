/*
 * Creates the mode-level parameters for VMA: a radio standard selector, a preset-to standard
 * selector and a noise floor extension state, and then optionally attaches SCPI to them. The
 * constructor must run CreateParameters before ConnectScpi, because ConnectScpi reads _radioStd
 * and _noiseFloorExtension, and these stay null until they are created. The radio standard enum
 * gets its selectable members from ConfigStdMembers. That method returns 31 entries in order, and
 * each entry pairs a VmaStandard value with a name string, a GUI-name callback, a SCPI name and an
 * index from 0 to 30. Both standard selectors start at Off, and all three parameters are created
 * fresh on every construction.
 */
using System.Collections.Generic;
using BriroDor.Application;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Names = BriroDor.Names;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements {
    /// <summary>
    /// Mode state factory that holds the parameters and hands SCPI wiring to StateFactoryBase
    /// through SetScpiCommand and _scpiExtender.
    /// </summary>
    public class VmaModeStateFactory : StateFactoryBase {
        // Create/access parameters
        IEnumParameter _radioStd = null;
        /// <summary>
        /// A second standard selector that gets no explicit member list and no SCPI in this class.
        /// </summary>
        IEnumParameter _presetTo = null;
        /// <summary>
        /// Created by NoiseReducStateFactory, and its SCPI is added by that same factory in
        /// ConnectScpi.
        /// </summary>
        IOnOffParameter _noiseFloorExtension = null;

        /// <summary>
        /// With allScpi left at its default of true, SCPI is attached right after the parameters
        /// exist; passing false leaves all three parameters without SCPI from this class.
        /// </summary>
        public VmaModeStateFactory(IDataDictionary dict, bool isVmaBaseStdLicensed,
                                   bool allScpi = true) : base("VmaModeStateFactory") {
            CreateParameters(dict);
            ConnectScpi(allScpi);
        }

        private void CreateParameters(IDataDictionary state) {
            // Global standard selection
            _radioStd = new Keysight.SA.Data.EnumParameter<VmaStandard>(false);
            // The members are added in list order, so the first added is Off at index 0 and the
            // last is Soqpsktg at index 30.
            List<EnumMemberInfo> members = ConfigStdMembers();
            foreach (EnumMemberInfo member in members) {
                _radioStd.Members.Add(member);
            }
            _radioStd.Key = Names.RadioStandard;
            // DefaultValue and Value are both Off, so the mode starts with no standard selected.
            _radioStd.DefaultValue = VmaStandard.Off;
            _radioStd.Value = VmaStandard.Off;
            // Machine save/recall type, the same as the preset-to selector.
            _radioStd.SaveRecallType = SaveRecallType.Machine;

            // Preset to digital demod standard selection
            _presetTo = new Keysight.SA.Data.EnumParameter<VmaStandard>(true);
            _presetTo.Key = Names.DigitalDemodPresetTo;
            _presetTo.DefaultValue = VmaStandard.Off;
            _presetTo.Value = VmaStandard.Off;
            _presetTo.SaveRecallType = SaveRecallType.Machine;

            // The false argument is passed straight to NoiseReducStateFactory.CreateNfeState; this
            // field is the one ConnectScpi hands to AddNfeScpi.
            _noiseFloorExtension = NoiseReducStateFactory.CreateNfeState(false);
        }
        /// <summary>
        /// Builds a new list on each call, so callers never share member objects.
        /// </summary>
        private List<EnumMemberInfo> ConfigStdMembers() {
            List<EnumMemberInfo> members = new List<EnumMemberInfo>();

            // Each entry takes the enum value, a name string, a lambda that ignores its argument,
            // the SCPI name and an index. The lambda looks up the GUI name each time it is called,
            // while the SCPI name is looked up once, here, when the entry is built.
            EnumMemberInfo member = new EnumMemberInfo(VmaStandard.Off,
                                            "None",
                                            (value) => EnumUtils.GetGuiName(VmaStandard.Off),
                                            EnumUtils.GetScpiName(VmaStandard.Off),
                                            0);
            // Reassigning "member" later only rebinds the local variable, so entries already added
            // to the list stay unchanged.
            members.Add(member);

            // Entries 1 to 7 cover Dtv8, Dtv16 and Dvb16 through Dvb256, and their name strings
            // match the enum member names exactly.
            member = new EnumMemberInfo(VmaStandard.Dtv8, "Dtv8",
            (value) => EnumUtils.GetGuiName(VmaStandard.Dtv8), 
            EnumUtils.GetScpiName(VmaStandard.Dtv8), 1);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dtv16, "Dtv16",
            (value) => EnumUtils.GetGuiName(VmaStandard.Dtv16), 
            EnumUtils.GetScpiName(VmaStandard.Dtv16), 2);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dvb16, "Dvb16",
            (value) => EnumUtils.GetGuiName(VmaStandard.Dvb16), 
            EnumUtils.GetScpiName(VmaStandard.Dvb16), 3);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dvb32, "Dvb32", 
            (value) => EnumUtils.GetGuiName(VmaStandard.Dvb32), 
            EnumUtils.GetScpiName(VmaStandard.Dvb32), 4);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dvb64, "Dvb64",
            (value) => EnumUtils.GetGuiName(VmaStandard.Dvb64), 
            EnumUtils.GetScpiName(VmaStandard.Dvb64), 5);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dvb128, "Dvb128",
            (value) => EnumUtils.GetGuiName(VmaStandard.Dvb128), 
            EnumUtils.GetScpiName(VmaStandard.Dvb128), 6);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dvb256, "Dvb256",
            (value) => EnumUtils.GetGuiName(VmaStandard.Dvb256), 
            EnumUtils.GetScpiName(VmaStandard.Dvb256), 7);
            members.Add(member);

            // Entries 8 to 12 are the five Apco25 variants.
            member = new EnumMemberInfo(VmaStandard.Apco25Phase1C4Fm, "Apco25Phase1C4Fm",
            (value) => EnumUtils.GetGuiName(VmaStandard.Apco25Phase1C4Fm), 
            EnumUtils.GetScpiName(VmaStandard.Apco25Phase1C4Fm), 8);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Apco25Phase1Cqpsk, "Apco25Phase1Cqpsk",
                                          (value) => EnumUtils.GetGuiName(VmaStandard.Apco25Phase1Cqpsk),
                                          EnumUtils.GetScpiName(VmaStandard.Apco25Phase1Cqpsk), 9);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Apco25Phase2HarmonizedCpm, "Apco25Phase2HarmonizedCpm",
                                          (value) => EnumUtils.GetGuiName(VmaStandard.Apco25Phase2HarmonizedCpm),
                                          EnumUtils.GetScpiName(VmaStandard.Apco25Phase2HarmonizedCpm), 10);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Apco25Phase2HarmonizedDqpsk, "Apco25Phase2HarmonizedDqpsk",
                                          (value) => EnumUtils.GetGuiName(VmaStandard.Apco25Phase2HarmonizedDqpsk),
                                          EnumUtils.GetScpiName(VmaStandard.Apco25Phase2HarmonizedDqpsk), 11);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Apco25Phase2HarmonizedDqpskEvm, "Apco25Phase2HarmonizedDqpskEvm",
                                          (value) => EnumUtils.GetGuiName(VmaStandard.Apco25Phase2HarmonizedDqpskEvm),
                                          EnumUtils.GetScpiName(VmaStandard.Apco25Phase2HarmonizedDqpskEvm), 12);
            members.Add(member);

            // Tetra takes index 13.
            member = new EnumMemberInfo(VmaStandard.Tetra, "Tetra",
                                         (value) => EnumUtils.GetGuiName(VmaStandard.Tetra),
                                         EnumUtils.GetScpiName(VmaStandard.Tetra), 13);
            members.Add(member);

            // The name string "DMR" differs in case from the enum member Dmr, so a lookup by name
            // must use this exact string.
            member = new EnumMemberInfo(VmaStandard.Dmr, "DMR",
              (value) => EnumUtils.GetGuiName(VmaStandard.Dmr),
              EnumUtils.GetScpiName(VmaStandard.Dmr), 14);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dpmr, "Dpmr",
              (value) => EnumUtils.GetGuiName(VmaStandard.Dpmr),
              EnumUtils.GetScpiName(VmaStandard.Dpmr), 15);
            members.Add(member);

            // Entries 16 to 22 are the seven Wisun2Fsk variants, ordered by data rate and then by
            // index suffix.
            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk50KbpsIndexOne, "Wisun2Fsk50KbpsIndexOne",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk50KbpsIndexOne),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk50KbpsIndexOne), 16);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk100KbpsIndexOne, "Wisun2Fsk100KbpsIndexOne",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk100KbpsIndexOne),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk100KbpsIndexOne), 17);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk100KbpsIndexOneHalf, "Wisun2Fsk100KbpsIndexOneHalf",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk100KbpsIndexOneHalf),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk100KbpsIndexOneHalf), 18);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk150KbpsIndexOneHalf, "Wisun2Fsk150KbpsIndexOneHalf",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk150KbpsIndexOneHalf),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk150KbpsIndexOneHalf), 19);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk200KbpsIndexOne, "Wisun2Fsk200KbpsIndexOne",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk200KbpsIndexOne),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk200KbpsIndexOne), 20);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk200KbpsIndexOneHalf, "Wisun2Fsk200KbpsIndexOneHalf",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk200KbpsIndexOneHalf),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk200KbpsIndexOneHalf), 21);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Wisun2Fsk300KbpsIndexOneHalf, "Wisun2Fsk300KbpsIndexOneHalf",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Wisun2Fsk300KbpsIndexOneHalf),
                                        EnumUtils.GetScpiName(VmaStandard.Wisun2Fsk300KbpsIndexOneHalf), 22);
            members.Add(member);

            // From index 23 onward the name strings are upper case. For example, EdgeTx at index
            // 24 is named "EDGE", so these names do not always match the enum member names.
            member = new EnumMemberInfo(VmaStandard.Nadc, "NADC",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Nadc),
                                        EnumUtils.GetScpiName(VmaStandard.Nadc), 23);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.EdgeTx, "EDGE",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.EdgeTx),
                                        EnumUtils.GetScpiName(VmaStandard.EdgeTx), 24);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Pdc, "PDC",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Pdc),
                                        EnumUtils.GetScpiName(VmaStandard.Pdc), 25);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Phs, "PHS",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Phs),
                                        EnumUtils.GetScpiName(VmaStandard.Phs), 26);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Dect, "DECT",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Dect),
                                        EnumUtils.GetScpiName(VmaStandard.Dect), 27);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.Vdl3, "VDL3",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Vdl3),
                                        EnumUtils.GetScpiName(VmaStandard.Vdl3), 28);
            members.Add(member);

            member = new EnumMemberInfo(VmaStandard.MilStdCpm, "MILSTDCPM",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.MilStdCpm),
                                        EnumUtils.GetScpiName(VmaStandard.MilStdCpm), 29);
            members.Add(member);

            // Soqpsktg at index 30 is the last entry. The indices run 0 to 30 with no gaps, so one
            // more standard would follow at 31.
            member = new EnumMemberInfo(VmaStandard.Soqpsktg, "SOQPSKTG",
                                        (value) => EnumUtils.GetGuiName(VmaStandard.Soqpsktg),
                                        EnumUtils.GetScpiName(VmaStandard.Soqpsktg), 30);
            members.Add(member);
            // Returns all 31 entries, in the same order in which they were appended.
            return members;

        }
        /// <summary>
        /// SCPI is attached only when allScpi is true, and _presetTo gets no SCPI in either case.
        /// </summary>
        private void ConnectScpi(bool allScpi) {
            if (allScpi) {
                // The radio standard is bound to "[:SENSe]:RADio:STANdard:PRESet" through the base
                // class helper.
                SetScpiCommand(_radioStd, "[:SENSe]:RADio:STANdard:PRESet");
                // Registers the noise floor extension SCPI on this factory's extender and passes
                // null as the third argument.
                NoiseReducStateFactory.AddNfeScpi(this._scpiExtender, _noiseFloorExtension, null);
            }
        }
    }
}
