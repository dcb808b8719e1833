/*
 * Dependency objects for WLAN mode-setup parameters, each bound to one data-dictionary entry
 * looked up by key. When the product family is Swedish, the radio-standard class checks licenses
 * in FirstChange, and the five 11ac modulation-format classes check them in both FirstChange and
 * Adjust. An unlicensed choice posts an error and the parameter is put back to its PreviousValue.
 * A partly licensed choice on a module whose model number is in a fixed list only posts a warning.
 * Other classes set a value from a superior, such as the peak-to-mean ratio from the radio
 * standard, or only bind their entry through the base class.
 */
using System;
using Common.DR;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Measurements.WLANMeasUtil;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    /// <summary>
    /// RadioStandard
    /// </summary>
    public class WlanModeSetupRadioStdDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Looked up by the same WLANRadioStd key as the base object. VerifyACTwo80License writes
        /// PreviousValue back through this reference, while the checks read the current standard
        /// from _externalObj.
        /// </summary>
        private IEnumParameter m_radioStandard = null;

        public WlanModeSetupRadioStdDepInfo(IDataDictionary data): base(DDUtil.NullCheck(data, "WLANRadioStd"))
        {
            m_radioStandard = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        public override void FirstChange()
        {
            // The order matters: the base step runs first, then the license check, then the
            // hardware check. The license check may already have restored PreviousValue, so
            // CheckBeagleHardware reads the standard as it stands after any reset.
            base.FirstChange();
            VerifyACTwo80License();
            CheckBeagleHardware();
        }
        /// <summary>
        /// True only when ModuleModelNumber exactly equals one of the three listed strings. The
        /// string == comparison is ordinal and case-sensitive, so any other spelling or a null
        /// model number gives false.
        /// </summary>
        private bool isBeagle2_0Hardware()
        {
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string hardWareinfo = sysApp.ModuleModelNumber;
            if (hardWareinfo == "M9430A" || hardWareinfo == "M9431A" || hardWareinfo == "M943xA")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Check for 802.11ac Wave 2 license for only Swedish.
        /// </summary>
        private void VerifyACTwo80License()
        {
            // Acts only for the Swedish product family with WLANAcTwo80 selected. The standard is
            // rejected only when neither WLANAcW2 nor WLANAcT80W2 is licensed; either license
            // alone is enough to keep it.
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish
                && (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANAcTwo80)
            {
                if (!WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2)
                    && !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcT80W2))
                {
                    // If no message service is available, the error text is skipped but the reset
                    // to PreviousValue below still happens.
                    IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                    if (sm != null)
                    {
                        sm.PostErrorMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ac Wave2 measurement is not licensed");
                    }
                    ((IDataObject)m_radioStandard).Value = ((IDataObject)m_radioStandard).PreviousValue;
                }
            }
        } 
        /// <summary>
        /// Posts warnings only and never changes the value. Every branch needs the Swedish family
        /// and a module model from the listed set. Any radio standard outside the three groups
        /// tested below falls through with no message.
        /// </summary>
        private void CheckBeagleHardware()
        {
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish)
            {
                // For WLANAcTwo80 the warning needs WLANAcW2 licensed and WLANAcT80W2 not
                // licensed. With WLANAcT80W2 licensed nothing is posted. With neither licensed
                // this inner test is false, so only the earlier error applies.
                if ((WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANAcTwo80)
                {
                    if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2) &&
                        !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcT80W2))
                    {
                        if (isBeagle2_0Hardware())
                        {
                            IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();

                            if (sm != null)
                            {
                                sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 11ac Wave2 measurement may return out of spec results on current hardware configuration");
                            }

                        }
                    }
                }
                else if ((WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANahSwedish1D
                    || (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANahSwedish2D
                    || (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANahSwedish4D
                    || (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANahSwedish4M
                    || (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANahSwedish8M)
                {
                    // The five listed WLANah standards warn on a listed module model whatever the
                    // licenses are. The service is fetched before the model test, and a null
                    // service suppresses only the message.
                    IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                    if (isBeagle2_0Hardware())
                    {                        
                        if (sm != null)
                        {
                            sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ah measurement may return out of spec results on current hardware configuration");
                        }
                    }

                }
                else if ((WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANafSwedish10M
                    || (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANafSwedish5M
                    || (WLANRadioStandard)((IDataObject)_externalObj).Value == WLANRadioStandard.WLANafSwedish6M)
                {
                    // The three listed WLANaf standards follow the same rule as the WLANah group:
                    // a warning on a listed module model, with no license test.
                    IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                    if (isBeagle2_0Hardware())
                    {
                        if (sm != null)
                        {
                            sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11af measurement may return out of spec results on current hardware configuration");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// RadioStd Automatic detection dependency
    /// </summary>
    public class WlanModeSetupRadioStdAutoDetectionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only binds the "WLANRadioStd Auto" entry through the base class. It overrides nothing,
        /// so all its behaviour comes from DataObjDepInfo.
        /// </summary>
        public WlanModeSetupRadioStdAutoDetectionDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "WLANRadioStd Auto"))
        {
        }
    }

    /// <summary>
    /// RadioStd Auto detection available
    /// </summary>
    public class RadioStdAutoDetectionAvailableDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The same object as _externalObj, cast once in the constructor so Adjust can assign a
        /// bool directly.
        /// </summary>
        IBooleanParameter m_RadioStdAutoDetectionAvailable;
        /// <summary>
        /// Static superior list handed to the base constructor together with the data dictionary.
        /// It names the auto-detection class, so this entry is tied to that dependency.
        /// </summary>
        static System.Type[] m_sups = { typeof(WlanModeSetupRadioStdAutoDetectionDepInfo) };

        /// <summary>
        /// Unlike its neighbours, this looks the entry up through the indexer and casts it
        /// explicitly. An entry of another type makes the cast throw InvalidCastException when the
        /// object is constructed.
        /// </summary>
        public RadioStdAutoDetectionAvailableDepInfo(BriroDor.InstInterfaces.IDataDictionary data) :
            base((IBooleanParameter)data[WlanNameStringModeSetup.RadioStdAutoDetectionAvailable], data, m_sups)
        {
            m_RadioStdAutoDetectionAvailable = (IBooleanParameter)_externalObj;
        }
        public override void Adjust()
        {
            // Always sets true, whatever the superior's state; nothing in this class ever sets it
            // back to false.
            m_RadioStdAutoDetectionAvailable.Value = true;
        }
    }
    /// <summary>
    /// Peak To Mean Ratio Dependency Info 
    /// </summary>
    public class WlanPeakToMeanRatioDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Read in Adjust to choose the ratio. It comes from the WLANRadioStd entry, the same key
        /// that the superior class in m_superiors is built on.
        /// </summary>
        private IEnumParameter m_radioStd;
        /// <summary>
        /// Names WlanModeSetupRadioStdDepInfo as the superior passed to the base, linking this
        /// ratio to the radio-standard entry that Adjust reads.
        /// </summary>
        static System.Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo) };
        public WlanPeakToMeanRatioDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "Peak To Mean Ratio For Standard"), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        public override void Adjust()
        {
            // Only WLANDsss gets 2; every other standard, including the 11ac, WLANah and WLANaf
            // ones, gets 10. The entry must be an IRelativeAmplitudeParameter, because the as cast
            // yields null for any other type.
            if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.WLANDsss)
                (_externalObj as IRelativeAmplitudeParameter).Value = 2;
            else
                (_externalObj as IRelativeAmplitudeParameter).Value = 10;
        }
    }

    /// <summary>
    /// ModeFormat11agDepInfo type DepInfo
    /// </summary>
    public class ModFormat11agDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Like the other ModFormat classes here that declare only a constructor, it binds one
        /// ModFormat key through DDUtil.NullCheck and relies on the base class for all behaviour.
        /// </summary>
        public ModFormat11agDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAG"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11gdoDepInfo type DepInfo
    /// </summary>
    public class ModFormatDsssOfdmDepInfo : DataObjDepInfo
    {
        public ModFormatDsssOfdmDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatGDO"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11bgDepInfo type DepInfo
    /// </summary>
    public class ModFormat11bgDepInfo : DataObjDepInfo
    {
        public ModFormat11bgDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatBG"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11n20MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11n20MDepInfo : DataObjDepInfo
    {
        public ModFormat11n20MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatN20"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11n40MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11n40MDepInfo : DataObjDepInfo
    {
        public ModFormat11n40MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatN40"))
        {
        }
    }

    /// <summary>
    /// ModeFormat11ax20MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ax20MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The 11ax formats, from 20M up to Two80M, get no license or hardware checks, unlike the
        /// 11ac formats that follow.
        /// </summary>
        public ModFormat11ax20MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAX20"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11ax40MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ax40MDepInfo : DataObjDepInfo
    {
        public ModFormat11ax40MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAX40"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11ax80MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ax80MDepInfo : DataObjDepInfo
    {
        public ModFormat11ax80MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAX80"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11ax160MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ax160MDepInfo : DataObjDepInfo
    {
        public ModFormat11ax160MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAX160"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11axTwo80MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11axTwo80MDepInfo : DataObjDepInfo
    {
        public ModFormat11axTwo80MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAXT80"))
        {
        }
    }

    /// <summary>
    /// ModeFormat11ac20MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ac20MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Looked up by the same ModFormatAC20 key as the base object. VerifyQAM1024License
        /// restores PreviousValue through this reference and reads the current format from
        /// _externalObj.
        /// </summary>
        private IEnumParameter m_modeFormat;
        public ModFormat11ac20MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAC20"))
        {
            m_modeFormat = data.SafeGet<IEnumParameter>("ModFormatAC20");
        }

        /// <summary>
        /// The base adjustment runs first, then the license check. Checking here as well as in
        /// FirstChange re-tests 1024-QAM each time this parameter is adjusted, not only when it is
        /// first changed.
        /// </summary>
        public override void Adjust()       
        {
            base.Adjust();
            VerifyQAM1024License();
        }
        public override void FirstChange()
        {            
            base.FirstChange();
            VerifyQAM1024License();
        }
        /// <summary>
        /// The same three-model, case-sensitive test as in WlanModeSetupRadioStdDepInfo.
        /// </summary>
        private bool isBeagle2_0Hardware()
        {
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string hardWareinfo = sysApp.ModuleModelNumber;
            if (hardWareinfo == "M9430A" || hardWareinfo == "M9431A" || hardWareinfo == "M943xA")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Acts only for the Swedish family with QAMModeAc1024 selected. With neither WLANAcW2 nor
        /// WLANAcQAM1024W2 licensed, it posts an error and resets to PreviousValue. With WLANAcW2
        /// but not WLANAcQAM1024W2, it keeps the value and warns only on a listed module model.
        /// With WLANAcQAM1024W2 licensed, it posts nothing.
        /// </summary>
        private void VerifyQAM1024License()
        {
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish
                && (WLAN11agnModFormat)((IDataObject)_externalObj).Value == WLAN11agnModFormat.QAMModeAc1024)
            {
                // Fetched before the license test so the error and warning branches share it. A
                // null service only suppresses messages; the reset to PreviousValue still runs.
                IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                if (!WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2)
                    && !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                {
                    if (sm != null)
                    {
                        sm.PostErrorMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ac Wave2 measurement is not licensed");
                    }
                    ((IDataObject)m_modeFormat).Value = ((IDataObject)m_modeFormat).PreviousValue;
                }
                else
                {
                    // Reached when at least one of the two licenses is present. This test narrows
                    // the case to WLANAcW2 alone, so holding WLANAcQAM1024W2 never produces the
                    // warning.
                    if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2) &&
                    !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                    {
                        if (isBeagle2_0Hardware())
                        {
                            if (sm != null)
                            {
                                sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 11ac Wave2 measurement may return out of spec results on current hardware configuration");
                            }

                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// ModeFormat11ac40MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ac40MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The same rules as ModFormat11ac20MDepInfo, applied to the ModFormatAC40 entry; this
        /// field is where PreviousValue is written back.
        /// </summary>
        private IEnumParameter m_modeFormat;
        public ModFormat11ac40MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAC40"))
        {
            m_modeFormat = data.SafeGet<IEnumParameter>("ModFormatAC40");
        }

        /// <summary>
        /// As in the 20M class, the check runs in both Adjust and FirstChange. Removing either call
        /// leaves that path without the 1024-QAM license test.
        /// </summary>
        public override void Adjust()        
        {
            base.Adjust();
            VerifyQAM1024License();
        }
        public override void FirstChange()
        {
            base.FirstChange();
            VerifyQAM1024License();
        }
        private bool isBeagle2_0Hardware()
        {
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string hardWareinfo = sysApp.ModuleModelNumber;
            if (hardWareinfo == "M9430A" || hardWareinfo == "M9431A" || hardWareinfo == "M943xA")
                return true;
            else
                return false;
        }
        /// <summary>
        /// The same decision table as the 20M class: error and reset with neither license, a
        /// warning on a listed model with WLANAcW2 alone, and silence once WLANAcQAM1024W2 is
        /// licensed.
        /// </summary>
        private void VerifyQAM1024License()
        {
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish
                && (WLAN11agnModFormat)((IDataObject)_externalObj).Value == WLAN11agnModFormat.QAMModeAc1024)
            {
                IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                if (!WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2)
                    && !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                {
                    if (sm != null)
                    {
                        sm.PostErrorMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ac Wave2 measurement is not licensed");
                    }
                    ((IDataObject)m_modeFormat).Value = ((IDataObject)m_modeFormat).PreviousValue;
                }
                else
                {
                    if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2) &&
                    !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                    {
                        if (isBeagle2_0Hardware())
                        {
                            if (sm != null)
                            {
                                sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 11ac Wave2 measurement may return out of spec results on current hardware configuration");
                            }

                        }
                    }
                }
            }
        }
        
    }
    /// <summary>
    /// ModeFormat11ac80MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ac80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Bound to ModFormatAC80. The reset target is looked up by the same key as the base
        /// object.
        /// </summary>
        private IEnumParameter m_modeFormat;
        public ModFormat11ac80MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAC80"))
        {
            m_modeFormat = data.SafeGet<IEnumParameter>("ModFormatAC80");
        }

        /// <summary>
        /// Adjust and FirstChange both re-run the 1024-QAM check after the base step, in that
        /// order.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            VerifyQAM1024License();
        }
        public override void FirstChange()
        {
            base.FirstChange();
            VerifyQAM1024License();
        }
        private bool isBeagle2_0Hardware()
        {
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string hardWareinfo = sysApp.ModuleModelNumber;
            if (hardWareinfo == "M9430A" || hardWareinfo == "M9431A" || hardWareinfo == "M943xA")
                return true;
            else
                return false;
        }
        /// <summary>
        /// QAMModeAc1024 is the only format value that triggers any message or reset here; every
        /// other 80M format passes through untouched.
        /// </summary>
        private void VerifyQAM1024License()
        {
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish
                && (WLAN11agnModFormat)((IDataObject)_externalObj).Value == WLAN11agnModFormat.QAMModeAc1024)
            {
                IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                if (!WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2)
                    && !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                {
                    if (sm != null)
                    {
                        sm.PostErrorMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ac Wave2 measurement is not licensed");
                    }
                    ((IDataObject)m_modeFormat).Value = ((IDataObject)m_modeFormat).PreviousValue;
                }
                else
                {
                    if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2) &&
                    !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                    {
                        if (isBeagle2_0Hardware())
                        {
                            if (sm != null)
                            {
                                sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 11ac Wave2 measurement may return out of spec results on current hardware configuration");
                            }

                        }
                    }
                }
            }
        }
       
    }
    /// <summary>
    /// ModeFormat11ac160MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ac160MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Bound to ModFormatAC160, with the same license rules as the other 11ac widths.
        /// </summary>
        private IEnumParameter m_modeFormat;
        public ModFormat11ac160MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAC160"))
        {
            m_modeFormat = data.SafeGet<IEnumParameter>("ModFormatAC160");
        }

        public override void Adjust()
        {
            base.Adjust();
            VerifyQAM1024License();
        }
        public override void FirstChange()
        {
            base.FirstChange();
            VerifyQAM1024License();
        }
        private bool isBeagle2_0Hardware()
        {
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string hardWareinfo = sysApp.ModuleModelNumber;
            if (hardWareinfo == "M9430A" || hardWareinfo == "M9431A" || hardWareinfo == "M943xA")
                return true;
            else
                return false;
        }
        /// <summary>
        /// For example, on a Swedish instrument with only WLANAcW2 licensed and a listed model
        /// number, choosing QAMModeAc1024 keeps the value and posts the out-of-spec warning.
        /// </summary>
        private void VerifyQAM1024License()
        {
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish
                && (WLAN11agnModFormat)((IDataObject)_externalObj).Value == WLAN11agnModFormat.QAMModeAc1024)
            {
                IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                if (!WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2)
                    && !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                {
                    if (sm != null)
                    {
                        sm.PostErrorMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ac Wave2 measurement is not licensed");
                    }
                    ((IDataObject)m_modeFormat).Value = ((IDataObject)m_modeFormat).PreviousValue;
                }
                else
                {
                    if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2) &&
                    !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                    {
                        if (isBeagle2_0Hardware())
                        {
                            if (sm != null)
                            {
                                sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 11ac Wave2 measurement may return out of spec results on current hardware configuration");
                            }

                        }
                    }
                }
            }
        }
        
    }
    /// <summary>
    /// ModeFormat11acTwo80MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11acTwo80MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Bound to ModFormatACT80. Unlike the radio-standard check for WLANAcTwo80, which accepts
        /// WLANAcT80W2, this check tests WLANAcQAM1024W2.
        /// </summary>
        private IEnumParameter m_modeFormat;
        public ModFormat11acTwo80MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatACT80"))
        {
            m_modeFormat = data.SafeGet<IEnumParameter>("ModFormatACT80");
        }

        public override void Adjust()
        {
            base.Adjust();
            VerifyQAM1024License();
        }
        public override void FirstChange()
        {
            base.FirstChange();
            VerifyQAM1024License();
        }
        private bool isBeagle2_0Hardware()
        {
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string hardWareinfo = sysApp.ModuleModelNumber;
            if (hardWareinfo == "M9430A" || hardWareinfo == "M9431A" || hardWareinfo == "M943xA")
                return true;
            else
                return false;
        }
        /// <summary>
        /// For example, with neither WLANAcW2 nor WLANAcQAM1024W2 licensed, choosing QAMModeAc1024
        /// posts the error and the field returns to its PreviousValue.
        /// </summary>
        private void VerifyQAM1024License()
        {
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Swedish
                && (WLAN11agnModFormat)((IDataObject)_externalObj).Value == WLAN11agnModFormat.QAMModeAc1024)
            {
                IMessageService sm = InstrumentServiceProvider.GetService<IMessageService>();
                if (!WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2)
                    && !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                {
                    if (sm != null)
                    {
                        sm.PostErrorMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 802.11ac Wave2 measurement is not licensed");
                    }
                    ((IDataObject)m_modeFormat).Value = ((IDataObject)m_modeFormat).PreviousValue;
                }
                else
                {
                    if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcW2) &&
                    !WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.WLANAcQAM1024W2))
                    {
                        if (isBeagle2_0Hardware())
                        {
                            if (sm != null)
                            {
                                sm.PostWarningMsg(ScpiStatusNumber.ERRNO_221_310, "WLAN 11ac Wave2 measurement may return out of spec results on current hardware configuration");
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// ModeFormat11ah1MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ah1MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The 11ah formats only bind their ModFormatAH key. Any hardware warning for 11ah comes
        /// from the radio-standard check, not from these classes.
        /// </summary>
        public ModFormat11ah1MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAH1"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11ah2MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ah2MDepInfo : DataObjDepInfo
    {
        public ModFormat11ah2MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAH2"))
        {
        }
    }
    /// <summary>
    /// ModeFormat11ah4MDepInfo type DepInfo
    /// </summary>
    public class ModFormat11ah4MDepInfo : DataObjDepInfo
    {
        public ModFormat11ah4MDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(DDUtil.NullCheck(data, "ModFormatAH4"))
        {
        }
    }

}
