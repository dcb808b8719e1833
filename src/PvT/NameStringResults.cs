/*
 * Defines, as compile-time string constants, the key names under which the PvT measurement's
 * results are identified, and every value here begins with "PVT_". Because these are const, code
 * that references them compiles the text in, so changing a value takes effect elsewhere only once
 * that code is rebuilt.
 */
namespace BriroDor.Measurements.PvT
{
    using System.ComponentModel;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Vsa.LTE.UI;

    /// <summary>
    /// This class defines the data names of the result keys of the PvT measurement.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringResults
    {
        //*******PVT Results
        public const string IFBW = "PVT_IFBW";
        /// <summary>
        /// The key's text, not the constant's name, is what names the result, so each value must
        /// stay unique within this class; two constants sharing a text would name one result.
        /// </summary>
        public const string IFFilterShape = "PVT_IFFilterShape";
        public const string DisplayStartPoint = "PVT_DisplayStartPoint";
        public const string MaxPwr = "PVT_MaxPwr";
        public const string CurrentMaxPwr = "PVT_CurrentMaxPwr";
        public const string CurrentMinPwr = "PVT_CurrentMinPwr";
        public const string CurrentRefPwr = "PVT_CurrentRefPwr";
        public const string PowerRef = "PVT_PowerRef";
        public const string FirstBurstStartPoint = "PVT_FirstBurstStartPoint";
        public const string FirstBurstStopPoint = "PVT_FirstBurstStopPoint";
        public const string FirstBurstWidthTime = "PVT_FirstBurstWidthTime";
        public const string FirstBurstThresholdLvl = "PVT_FirstBurstThresholdLvl";
        public const string FirstErrorPoint = "PVT_FirstErrorPoint";
        public const string FirstErrorTime = "PVT_FirstErrorTime";
        public const string CaptureTime = "PVT_CaptureTime";
        public const string NumOfRegionsInTrace = "PVT_NumOfRegionsInTrace";
        public const string SelectedBurstIndex = "PVT_SelectedBurstIndex";
        public const string SelectedSlotIndex = "PVT_SelectedSlotIndex";
        public const string AutoPowerCtrlLvl = "PVT_AutoPowerCtrlLvl";
        public const string MidambleStartTime = "PVT_MidambleStartTime";
        public const string MidambleStopTime = "PVT_MidambleStopTime";
        public const string MaskRefPwrMidamble = "PVT_MaskRefPwrMidamble";
        public const string MaskRefPwrTailbits = "PVT_MaskRefPwrTailbits";

        public const string AveragedPwr = "PVT_AveragedPwr";
        public const string GsmAbsRefPwr = "PVT_GsmAbsRefPwr";
        public const string DetectedTsc = "PVT_DetectedTsc";
        public const string GsmValidBurstFound = "PVT_GsmValidBurstFound";
        public const string GsmIsLastSlotValid = "PVT_GsmIsLastSlotValid";
        public const string IsSelectedBurstEdge = "PVT_IsSelectedBurstEdge";
        public const string GsmBurstMode = "PVT_GsmBurstMode";
        /// <summary>
        /// This key's text differs from GsmBurstMode's, so the single mode value and the array of
        /// modes are held under separate names.
        /// </summary>
        public const string GsmBurstModeArray = "PVT_GsmBurstModeArray";
        
        public const string EstimatedCarrierPwr = "PVT_EstimatedCarrierPwr";
        /// <summary>
        /// Likewise this array key is distinct from EstimatedCarrierPwr, keeping the single power
        /// and its averaged array apart.
        /// </summary>
        public const string EstimatedCarrierPwrAvgArray = "PVT_EstimatedCarrierPwrAvgArray";
    }
}
