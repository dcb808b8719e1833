/*
 * Ties the WLAN operating mode and modulation format to the radio standard. The radio standard is
 * the root, operating mode follows it, and modulation format follows both. Operating mode is
 * enabled only for STD_G, and modulation format is forced to AUTO whenever its integer value is
 * not zero.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency for WLAN Radio Standard Change
    /// </summary>
    public class WLANRadioStdDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for WLAN Radio Standard Dependency
        /// </summary>
        public WLANRadioStdDepInfo(IDataDictionary data)
            : base((IParameter)(IEnumParameter)DDUtil.NullCheck(data, "RadioStd"))
        {

        }
    }
    /// <summary>
    /// Dependency for WLAN OperMode Change
    /// </summary>
    public class WLANOperModeDepInfo : DataObjDepInfo
    {
        protected IEnumParameter m_radioStd;
        protected IEnumParameter m_operMode;
        /// <summary>
        /// This list is static and shared by all instances; it makes operating mode adjust after a
        /// radio standard change.
        /// </summary>
        protected static Type[] m_superiors = new Type[] { typeof(WLANRadioStdDepInfo) };
        /// <summary>
        /// Constructor for WLAN OperMode Dependency
        /// </summary>
        public WLANOperModeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("OperMode"),
            data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("RadioStd");
            m_operMode = data.SafeGet<IEnumParameter>("OperMode");
        }

        /// <summary>
        /// An empty override, so nothing runs at the first-change step for this dependency.
        /// </summary>
        public override void FirstChange()
        {
        }

        public override void Adjust()
        {

            // Only the value is compared here. Operating mode is enabled or disabled, but its
            // value is never changed.
            if ((WlanParamFactory.RadioStd)m_radioStd.Value ==
                WlanParamFactory.RadioStd.STD_G)
            {
                m_operMode.Enabled = true;
            }
            else
            {
                m_operMode.Enabled = false;
            }
        }
    }
    /// <summary>
    /// Dependency for WLAN ModFormat Change
    /// </summary>
    public class WLANModFormatDepInfo : DataObjDepInfo
    {
        protected IEnumParameter m_radioStd;
        protected IEnumParameter m_modFormat;
        protected IEnumParameter m_operMode;
        /// <summary>
        /// Listing both superiors means that a change to either the radio standard or the operating
        /// mode leads to this Adjust.
        /// </summary>
        protected static Type[] m_superiors = new Type[] { typeof(WLANRadioStdDepInfo), typeof(WLANOperModeDepInfo) };
        /// <summary>
        /// Constructor for WLAN ModFormat Dependency
        /// </summary>
        public WLANModFormatDepInfo(IDataDictionary data)
            :
            base((IParameter)data.SafeGet<IEnumParameter>("ModFormat"),
            data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("RadioStd");
            m_modFormat = data.SafeGet<IEnumParameter>("ModFormat");
            m_operMode = data.SafeGet<IEnumParameter>("OperMode");
        }

        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
            // Compares the enum's integer value: a value whose integer is 0 is left as it is, and
            // any other value is replaced with AUTO.
            if ((int)(WlanParamFactory.ModFormatTYPE)m_modFormat.Value != 0)
            {
                m_modFormat.Value = WlanParamFactory.ModFormatTYPE.AUTO;
            }
        }
    }
}
