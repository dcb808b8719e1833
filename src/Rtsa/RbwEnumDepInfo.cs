/*
 * Decides which RBW enum members are enabled, given the RBW shape, the FFT width and the window
 * table from the platform database, and moves the current selection off any member it disables.
 * LimitRbwEnums first re-enables everything. When export is allowed, it disables BW6, BW5 or BW4
 * if a matching 32-, 64- or 128-length window would give an RBW above the platform maximum. A
 * Gaussian shape then forces the Gaussian member, and above the switchover IF bandwidth any length
 * with no covering window is disabled. Adjust resets the value to the default when RBW mode is on
 * and the shape is not Gaussian.
 */
namespace BriroDor.Measurements.Rtsa
{
    using System;
    using System.Collections;

    using BriroDor.Data;
    using BriroDor.GPSA.Rules;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics.RealTimeSA;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using Keysight.Ccl.Api;
    using Keysight.SA.Data;

    /// <summary>
    /// Determines RBW Enum and Shape options which are available based on physics table
    /// </summary>
    public class RbwEnumDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// These member-info handles are fetched once, but their Enabled flags and messages are
        /// rewritten on every LimitRbwEnums pass.
        /// </summary>
        private EnumMemberInfo m_rbw6info;
        private EnumMemberInfo m_rbw5info;
        private EnumMemberInfo m_rbw4info;
        private EnumMemberInfo m_rbw3info;
        private EnumMemberInfo m_rbw2info;
        private IFrequencyParameter m_fftWidth;
        private IEnumParameter m_rbwEnum;
        private IEnumParameter m_rbwShape;
        private IBooleanParameter m_rbwMode;
        /// <summary>
        /// Each element is cast to Hashtable and read through its "Enum", "MaxIFBW", "Length" and
        /// "RBWRatio" keys.
        /// </summary>
        private object[] m_physicsWindows;
        private double m_maxRBW;
        /// <summary>
        /// FFT widths above this value trigger the window-availability pass at the end of
        /// LimitRbwEnums.
        /// </summary>
        private double m_switchoverIFBW;
        /// <summary>
        /// When false, the max-RBW checks are skipped completely, and only the Gaussian and
        /// switchover rules apply.
        /// </summary>
        private bool m_exportAllowed;
       

        static string[] m_superiors = { "RtsaRBWShape", "RbwModeDepInfo", "FftWidthDepInfo" };

        /// <summary>
        /// Constructor sets up dependencies
        /// </summary>
        public RbwEnumDepInfo(IDataDictionary info)
            : base(info["RtsaRBWs"], info, m_superiors, "RbwEnumDepInfo")
        {
            ConnectDataTouchedEvent();
            m_rbwEnum = (IEnumParameter)_externalObj;
            m_rbwShape = (IEnumParameter)info["RtsaRBWShape"];
            m_rbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
            m_fftWidth = _data.SafeGet<IFrequencyParameter>("FftWidth");
            m_rbw6info = m_rbwEnum.GetEnumMemberInfo(RtsaBWType.BW6);
            // BW6 to BW4 start with the generic message, and BW3 and BW2 start with the
            // resolution-view message. The Disable helpers and the Gaussian branch later overwrite
            // these messages.
            m_rbw6info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DlgNotAvailable);
            m_rbw5info = m_rbwEnum.GetEnumMemberInfo(RtsaBWType.BW5);
            m_rbw5info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DlgNotAvailable);
            m_rbw4info = m_rbwEnum.GetEnumMemberInfo(RtsaBWType.BW4);
            m_rbw4info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DlgNotAvailable);
            m_rbw3info = m_rbwEnum.GetEnumMemberInfo(RtsaBWType.BW3);
            m_rbw3info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableInResView);
            m_rbw2info = m_rbwEnum.GetEnumMemberInfo(RtsaBWType.BW2);
            m_rbw2info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableInResView);
            Hashtable platDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_physicsWindows = (object[])platDB["RTSAWindows"];
            m_maxRBW = (double)platDB["MaxRBW"];
            m_switchoverIFBW = (double)platDB["RTSAIFBW255"];
            m_exportAllowed = (bool)platDB["ExportAllowed"];
        }

        /// <summary>
        /// For example, an FFT width of 20 MHz with a ratio of 2 gives 10 MHz. A zero ratio gives
        /// infinity for a positive width, which exceeds any finite maximum.
        /// </summary>
        private double GetRbw(double fftWidth, double ratio)
        {
            return fftWidth / ratio;
        }

        /// <summary>
        /// The value only moves when BW6 is currently selected. It falls back to BW5 if enabled,
        /// then BW4 if enabled, then BW3 without checking BW3.
        /// </summary>
        private void DisableRbw6()
        {
            if (m_rbwEnum.Value.Equals(RtsaBWType.BW6) && m_rbw5info.Enabled)
            {
                m_rbwEnum.Value = RtsaBWType.BW5;
            }
            else if (m_rbwEnum.Value.Equals(RtsaBWType.BW6) && m_rbw4info.Enabled)
            {
                m_rbwEnum.Value = RtsaBWType.BW4;
            }
            else if (m_rbwEnum.Value.Equals(RtsaBWType.BW6))
            {
                m_rbwEnum.Value = RtsaBWType.BW3;
            }
            m_rbw6info.Enabled = false;
            m_rbw6info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DlgNotAvailable);
        }

        /// <summary>
        /// This uses the same fallback as DisableRbw6, one step shorter: BW4 if enabled, otherwise
        /// BW3.
        /// </summary>
        private void DisableRbw5()
        {
            if (m_rbwEnum.Value.Equals(RtsaBWType.BW5) && m_rbw4info.Enabled)
            {
                m_rbwEnum.Value = RtsaBWType.BW4;
            }
            else if (m_rbwEnum.Value.Equals(RtsaBWType.BW5))
            {
                m_rbwEnum.Value = RtsaBWType.BW3;
            }
            m_rbw5info.Enabled = false;
            m_rbw5info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DlgNotAvailable);
        }

        private void DisableRbw4()
        {
            if (m_rbwEnum.Value.Equals(RtsaBWType.BW4))
            {
                m_rbwEnum.Value = RtsaBWType.BW3;
            }
            m_rbw4info.Enabled = false;
            m_rbw4info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DlgNotAvailable);
        }
        /// <summary>
        /// LimitRbwEnums
        /// </summary>
        private bool LimitRbwEnums()
        {
            // Each pass starts from everything enabled with BW2 as the default, so a restriction
            // from an earlier pass is dropped once its condition clears.
            m_rbw2info.Enabled = true;
            m_rbwEnum.DefaultValue = RtsaBWType.BW2;
            m_rbw3info.Enabled = true;
            m_rbw4info.Enabled = true;
            m_rbw5info.Enabled = true;
            m_rbw6info.Enabled = true;

            var filterType = PhysicsTypeRules.MapUItoPhysicsType((RtsaFilterType)m_rbwShape.Value);
            if (m_exportAllowed)
            {
                // Entries are tested independently, so several windows of one length can call the
                // same Disable helper. A repeat call only rewrites the flag and the message.
                foreach (Hashtable window in m_physicsWindows)
                {
                    // The three branches differ only in length: 32 maps to BW6, 64 to BW5 and 128
                    // to BW4. For example, an RBW ratio of 2 at a 20 MHz FFT width gives 10 MHz,
                    // which disables BW6 if MaxRBW is 8 MHz.
                    if ((FFTWindowType)window["Enum"] == filterType && m_fftWidth.Value <= (double)window["MaxIFBW"] && (int)window["Length"] == 32)
                    {
                        var rbw = GetRbw(m_fftWidth.Value, (double)window["RBWRatio"]);

                        if (rbw > m_maxRBW)
                        {
                            DisableRbw6();
                        }
                    }
                    else if ((FFTWindowType)window["Enum"] == filterType && m_fftWidth.Value <= (double)window["MaxIFBW"] && (int)window["Length"] == 64)
                    {
                        var rbw = GetRbw(m_fftWidth.Value, (double)window["RBWRatio"]);

                        if (rbw > m_maxRBW)
                        {
                            DisableRbw5();
                        }
                    }
                    else if ((FFTWindowType)window["Enum"] == filterType && m_fftWidth.Value <= (double)window["MaxIFBW"] && (int)window["Length"] == 128)
                    {
                        var rbw = GetRbw(m_fftWidth.Value, (double)window["RBWRatio"]);

                        if (rbw > m_maxRBW)
                        {
                            DisableRbw4();
                        }
                    }
                }
            }
            // The Gaussian shape overrides everything decided above, including the messages the
            // Disable helpers set. It returns true so that Adjust skips the default reset.
            if (m_rbwShape.Value.Equals(RtsaFilterType.Gaussian))
            {
                m_rbwEnum.DefaultValue = RtsaBWType.Gaussian;
                m_rbw2info.Enabled = false;
                m_rbw3info.Enabled = false;
                m_rbw4info.Enabled = false;
                m_rbw4info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableInResView);
                m_rbw5info.Enabled = false;
                m_rbw5info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableInResView);
                m_rbw6info.Enabled = false;
                m_rbw6info.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableInResView);
                // The settings-conflict error is posted only when the value actually had to be
                // moved to Gaussian.
                if (!m_rbwEnum.Value.Equals(RtsaBWType.Gaussian))
                {
                    m_rbwEnum.Value = RtsaBWType.Gaussian;
                    var messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    messageSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.NotAvailableInResView);
                }
                return true;
            }

            // Above the switchover, a length stays usable only if some window of the current
            // filter type has a MaxIFBW covering the FFT width. The three flags record which
            // lengths were found.
            if (m_fftWidth.Value > m_switchoverIFBW)
            {
                bool bw128Enabled = false;
                bool bw64Enabled = false;
                bool bw32Enabled = false;

                foreach (Hashtable window in m_physicsWindows)
                {
                    if ((FFTWindowType)window["Enum"] == filterType && m_fftWidth.Value <= (double)window["MaxIFBW"])
                    {
                        switch ((int)window["Length"])
                        {
                            case (64):
                                bw64Enabled = true;
                                continue;
                            case (32):
                                bw32Enabled = true;
                                continue;
                            case (128):
                                bw128Enabled = true;
                                continue;
                            default:
                                continue;
                        }
                    }
                }
                // BW4 is disabled first, so the fallbacks in DisableRbw5 and DisableRbw6 already
                // see it as disabled. For example, if the 64 and 32 lengths are missing with BW6
                // selected, BW5 is disabled first and BW6 then falls back to BW4.
                if (!bw128Enabled)
                {
                    DisableRbw4();
                }
                if (!bw64Enabled)
                {
                    DisableRbw5();
                }
                if (!bw32Enabled)
                {
                    DisableRbw6();
                }
            }
            return false;
        }


        /// <summary>
        /// The result of LimitRbwEnums is ignored here, and the value is not reset to the default
        /// as it is in Adjust.
        /// </summary>
        public override void FirstChange()
        {
            //turn rbw mode off for filter to do auto coupling
            m_rbwMode.Value = false;
            LimitRbwEnums();
        }

        public override void Adjust()
        {
            var isGaussian = LimitRbwEnums();

            if (!isGaussian && m_rbwMode.Value)
            {
                // On the non-Gaussian path the default is always BW2, and BW2 is never disabled on
                // that path.
                m_rbwEnum.Value = m_rbwEnum.DefaultValue;
            }
        }
    }
}
