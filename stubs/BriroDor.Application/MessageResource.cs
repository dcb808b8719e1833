// Stand-in for the host platform's services: MessageResource (BriroDor.Application).
// Its strings are not here: each reads as its own name.
namespace BriroDor.Application
{
    public class MessageResource
    {
        public static string Common_AutoCoupled => nameof(Common_AutoCoupled);
        public static string Common_FilterBwAlphaNotAvailWithFlattop => nameof(Common_FilterBwAlphaNotAvailWithFlattop);
        public static string Common_FilterTypeSetBwBelow255MHz => nameof(Common_FilterTypeSetBwBelow255MHz);
        public static string Common_HardwareMissing => nameof(Common_HardwareMissing);
        public static string Common_IFGainAutorangeWithDBus => nameof(Common_IFGainAutorangeWithDBus);
        public static string Common_LoDitherOnlyWithH1G => nameof(Common_LoDitherOnlyWithH1G);
        public static string Common_NotAvailableWithFlattop => nameof(Common_NotAvailableWithFlattop);
        public static string Common_NotAvailableWithIFPath10and25MHz => nameof(Common_NotAvailableWithIFPath10and25MHz);
        public static string Common_OnlyWithRfInput => nameof(Common_OnlyWithRfInput);
        public static string Common_OptH1GRequired => nameof(Common_OptH1GRequired);
        public static string Common_OptionNotAvailable => nameof(Common_OptionNotAvailable);
        public static string Common_OptionNotInstalled => nameof(Common_OptionNotInstalled);
        public static string Common_PnoChangeWithLoDither => nameof(Common_PnoChangeWithLoDither);
        public static string Common_PnoDisabledWithLoDither => nameof(Common_PnoDisabledWithLoDither);
        public static string Common_PreampUnavailWithEAtten => nameof(Common_PreampUnavailWithEAtten);
        public static string GatedAcquisitionNotSupported => nameof(GatedAcquisitionNotSupported);
        public static string MsgCorrGroupFreqScanResumeScan => nameof(MsgCorrGroupFreqScanResumeScan);
        public static string MsgCorrGroupFreqScanStopScan => nameof(MsgCorrGroupFreqScanStopScan);
        public static string MsgImportNoRbw => nameof(MsgImportNoRbw);
        public static string MsgImportRelUnitMismatch => nameof(MsgImportRelUnitMismatch);
        public static string MsgNFNoPreselection => nameof(MsgNFNoPreselection);
        public static string MsgNfigUsbPreampNotRequired => nameof(MsgNfigUsbPreampNotRequired);
        public static string MsgNfigUsbPreampRequired => nameof(MsgNfigUsbPreampRequired);
        public static string MsgSetIfbwAboveRangeFirstToIncreaseSampleRate => nameof(MsgSetIfbwAboveRangeFirstToIncreaseSampleRate);
        public static string ValueClippedGatedAcquisition => nameof(ValueClippedGatedAcquisition);
    }
}
