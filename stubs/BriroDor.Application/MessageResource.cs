// Stand-in for the host platform's services: MessageResource (BriroDor.Application).
// Its strings are not here: each reads as its own name.
namespace BriroDor.Application
{
    public class MessageResource
    {
        public static object Common_AutoCoupled { get; set; }
        public static string Common_FilterBwAlphaNotAvailWithFlattop => nameof(Common_FilterBwAlphaNotAvailWithFlattop);
        public static string Common_FilterTypeSetBwBelow255MHz => nameof(Common_FilterTypeSetBwBelow255MHz);
        public static object Common_HardwareMissing { get; set; }
        public static string Common_IFGainAutorangeWithDBus => nameof(Common_IFGainAutorangeWithDBus);
        public static string Common_LoDitherOnlyWithH1G => nameof(Common_LoDitherOnlyWithH1G);
        public static string Common_NotAvailableWithFlattop => nameof(Common_NotAvailableWithFlattop);
        public static string Common_NotAvailableWithIFPath10and25MHz => nameof(Common_NotAvailableWithIFPath10and25MHz);
        public static string Common_OnlyWithRfInput => nameof(Common_OnlyWithRfInput);
        public static string Common_OptH1GRequired => nameof(Common_OptH1GRequired);
        public static string Common_OptionNotAvailable => nameof(Common_OptionNotAvailable);
        public static object Common_OptionNotInstalled { get; set; }
        public static object Common_PnoChangeWithLoDither { get; set; }
        public static string Common_PnoDisabledWithLoDither => nameof(Common_PnoDisabledWithLoDither);
        public static string Common_PreampUnavailWithEAtten => nameof(Common_PreampUnavailWithEAtten);
        public static object GatedAcquisitionNotSupported { get; set; }
        public static object MsgCorrGroupFreqScanResumeScan { get; set; }
        public static object MsgCorrGroupFreqScanStopScan { get; set; }
        public static string MsgImportNoRbw => nameof(MsgImportNoRbw);
        public static string MsgImportRelUnitMismatch => nameof(MsgImportRelUnitMismatch);
        public static object MsgNFNoPreselection { get; set; }
        public static string MsgNfigUsbPreampNotRequired => nameof(MsgNfigUsbPreampNotRequired);
        public static string MsgNfigUsbPreampRequired => nameof(MsgNfigUsbPreampRequired);
        public static object MsgSetIfbwAboveRangeFirstToIncreaseSampleRate { get; set; }
        public static string ValueClippedGatedAcquisition => nameof(ValueClippedGatedAcquisition);
    }
}
