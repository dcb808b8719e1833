// Stand-in for the host platform's services: MessageResource (BriroDor.Application).
namespace BriroDor.Application
{
    public class MessageResource
    {
        public static object Common_AutoCoupled { get; set; }
        public static string Common_FilterBwAlphaNotAvailWithFlattop { get; set; }
        public static string Common_FilterTypeSetBwBelow255MHz { get; set; }
        public static object Common_HardwareMissing { get; set; }
        public static string Common_IFGainAutorangeWithDBus { get; set; }
        public static object Common_LoDitherOnlyWithH1G { get; set; }
        public static string Common_NotAvailableWithFlattop { get; set; }
        public static string Common_NotAvailableWithIFPath10and25MHz { get; set; }
        public static object Common_OnlyWithRfInput { get; set; }
        public static object Common_OptH1GRequired { get; set; }
        public static string Common_OptionNotAvailable { get; set; }
        public static object Common_OptionNotInstalled { get; set; }
        public static object Common_PnoChangeWithLoDither { get; set; }
        public static object Common_PnoDisabledWithLoDither { get; set; }
        public static object Common_PreampUnavailWithEAtten { get; set; }
        public static object GatedAcquisitionNotSupported { get; set; }
        public static object MsgCorrGroupFreqScanResumeScan { get; set; }
        public static object MsgCorrGroupFreqScanStopScan { get; set; }
        public static string MsgImportNoRbw { get; set; }
        public static object MsgImportRelUnitMismatch { get; set; }
        public static object MsgNFNoPreselection { get; set; }
        public static string MsgNfigUsbPreampNotRequired { get; set; }
        public static string MsgNfigUsbPreampRequired { get; set; }
        public static object MsgSetIfbwAboveRangeFirstToIncreaseSampleRate { get; set; }
        public static object ValueClippedGatedAcquisition { get; set; }
    }
}
