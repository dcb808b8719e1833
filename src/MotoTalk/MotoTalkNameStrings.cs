/*
 * Defines the MotoTalk demod's data dictionary keys, display names and SCPI node, plus the two
 * pieces that turn them into states. DemodMotoTalkStringsTranslator maps short names to those
 * keys, labels and node for the auto state factory that DemodMotoTalkMeasurement builds.
 * DemodMotoTalkSpecificStateFactory puts the PresetView action straight into the data dictionary
 * and binds its SCPI command. The measurement adds both factories in CreateStateFactory, after the
 * base factories.
 */
using System;
using System.ComponentModel;

using Keysight.SA.Data;

using BriroDor.InstInterfaces;
using BriroDor.Application;

using BriroDor.Measurements.VSA;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.MotoTalk
{
    #region Demod MotoTalk Specific State Factory
    #region Demod MotoTalk Specific State Factory Definition
    /// <summary>Demod MotoTalk specfic State Factory.</summary>
    [DesignerCategory("")]
    public class DemodMotoTalkSpecificStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// One instance serves both as the data dictionary entry and as the target of the SCPI
        /// command.
        /// </summary>
        VsaImmediateActionEnum<MotoTalkDemodPresetViewEnum> _PresetView;
        
        public DemodMotoTalkSpecificStateFactory(VsaMeasurementBase meas)
            : base(meas, "DemodMotoTalkSpecificStateFactory") {
            System.Resources.ResourceManager rmSfm = new System.Resources.ResourceManager(this.GetType());

            _PresetView = new VsaImmediateActionEnum<MotoTalkDemodPresetViewEnum>((Enum)MotoTalkDemodPresetViewEnum.TestStandard);

            // The action is registered here directly, not through the translator, which has no
            // PresetView entry.
            meas.DataDictionary[NameStringDemodMotoTalk.PresetView] = _PresetView;
            // This call runs after _PresetView is created, because the SCPI binding takes that
            // instance. DISP is the display node inherited from the base factory.
            SetupDisplayScpiCommand(DISP);
        }

        /// <summary> Setting up the SCPI display command. </summary>
        /// <param name="node"></param>
        protected void SetupDisplayScpiCommand(string node) {
            // The resulting command is the given node followed by :VIEW:PRESet.
            MyScpiCommand(_PresetView, node, ":VIEW:PRESet");
        }
    }
    #endregion
    #endregion

    #region Demod MotoTalk Naming Constants
    public class NameStringDemodMotoTalk
    {
        public static readonly string SearchLength = "DemodMotoTalkSearchLen";
        public static readonly string ResultLength = "DemodMotoTalkResLen";
        public static readonly string Normalize = "DemodMotoTalkNormalize";
        public static readonly string GaussianBT = "DemodMotoTalkGaussianBT";
        public static readonly string SymbolRate = "DemodMotoTalkSymbolRate";
        public static readonly string BurstSearch = "DemodMotoTalkBurstSearch";
        public static readonly string AnalysisSlot = "DemodMotoTalkAnalysisSlot";
        /// <summary>
        /// DemodMotoTalkMeasurement fetches the PresetToStd entry as a VsaImmediateAction and hooks
        /// it to its preset handler.
        /// </summary>
        public static readonly string PresetView = "PresetView";
        public static readonly string PresetToStd = "DemodPresetToStd";

        /// <summary>
        /// These are the user-facing labels, paired with the keys above through the translator's
        /// display table.
        /// </summary>
        public static readonly string SearchLengthDisplay = "Search Length";
        public static readonly string ResultLengthDisplay = "Result Length";
        public static readonly string NormalizeDisplay = "Normalize";
        public static readonly string GaussianBTDisplay = "Gaussian BT";
        public static readonly string SymbolRateDisplay = "Symbol Rate";
        public static readonly string BurstSearchDisplay = "Burst Search";
        public static readonly string AnalysisSlotDisplay = "Analysis Slot";

        /// <summary>
        /// The bracketed [:SENSe] is optional in SCPI, so commands work with or without it.
        /// </summary>
        public static readonly string SCPINode = "[:SENSe]:MOTotalk";

        // Constructors.
        public NameStringDemodMotoTalk() { }
    }
    #endregion

    #region Demod MotoTalk Strings Translator
    /// <summary>Demod MotoTalk Specific String Translator Define</summary>
    public class DemodMotoTalkStringsTranslator : VsaAutoStateFactoryTranslater
    {
        /// <summary>Initialize specific Dictionary for Demod MotoTalk State Factory</summary>
        protected override void InitializeTranslateTable() 
        {
            // Each short name on the left maps to a full dictionary key defined in
            // NameStringDemodMotoTalk.
            _keyStringsTable.Add("SearchLength", NameStringDemodMotoTalk.SearchLength);
            _keyStringsTable.Add("ResultLength", NameStringDemodMotoTalk.ResultLength);
            _keyStringsTable.Add("Normalize", NameStringDemodMotoTalk.Normalize);
            _keyStringsTable.Add("GaussianBT", NameStringDemodMotoTalk.GaussianBT);
            _keyStringsTable.Add("SymbolRate", NameStringDemodMotoTalk.SymbolRate);
            _keyStringsTable.Add("BurstSearch", NameStringDemodMotoTalk.BurstSearch);
            _keyStringsTable.Add("AnalysisSlot", NameStringDemodMotoTalk.AnalysisSlot);
            _keyStringsTable.Add("PresetToStd", NameStringDemodMotoTalk.PresetToStd);
            // ConfigDemod maps to the shared NameStringMeas key rather than to a MotoTalk one.
            _keyStringsTable.Add("ConfigDemod", NameStringMeas.ConfigDemod);
            // Only the seven settings get labels; PresetToStd and ConfigDemod have keys but no
            // display string.
            this._displayStringsTable.Add   ("SearchLength", NameStringDemodMotoTalk.SearchLengthDisplay   );
            this._displayStringsTable.Add   ("ResultLength", NameStringDemodMotoTalk.ResultLengthDisplay   );
            this._displayStringsTable.Add   ("Normalize",    NameStringDemodMotoTalk.NormalizeDisplay      );
            this._displayStringsTable.Add   ("GaussianBT",   NameStringDemodMotoTalk.GaussianBTDisplay     );
            this._displayStringsTable.Add   ("SymbolRate",   NameStringDemodMotoTalk.SymbolRateDisplay     );
            this._displayStringsTable.Add   ("BurstSearch",  NameStringDemodMotoTalk.BurstSearchDisplay );
            this._displayStringsTable.Add   ("AnalysisSlot",  NameStringDemodMotoTalk.AnalysisSlotDisplay);
            // The measurement's SCPI root is registered under the name MeasScpiNode.
            _scpiStringsTable.Add("MeasScpiNode", NameStringDemodMotoTalk.SCPINode);
        }
        /// <summary> Constructor. </summary>
        public DemodMotoTalkStringsTranslator() { }
    }
    #endregion
}
