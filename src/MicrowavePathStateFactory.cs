/*
 * Builds the microwave path parameters: the path choice and its optional auto switch, preselector
 * bypass BWC, low-band switch bypass and mechanical attenuator bypass. Each constructor stores its
 * flags first and then calls CreateDataObjects. That method reads those flags, the platform table
 * and the data dictionary to set defaults and enable states. SCPI commands are attached only when
 * createScpi is true, as the last step after every parameter exists.
 */
#region Using directives

using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.AppCommon;
using BriroDor.Utils;

#endregion

namespace BriroDor.Measurements
{
    [DesignerCategory("")]

    public class MicrowavePathStateFactory : StateFactoryBase
    {
        #region Data Members
        /// <summary>
        /// Platform table read from the data dictionary; the mechanical attenuator bypass takes its
        /// enable state from a boolean entry here.
        /// </summary>
        protected Hashtable m_platform;
        /// <summary>
        /// Set by the constructor as a request, then replaced in CreateDataObjects by
        /// MicrowavePathStateUtility.GetMpbPathEnabled, so a true request can end up false.
        /// </summary>
        protected bool m_defaultPathToMPB;
        protected bool m_creatMwPathAuto;

        protected IBooleanParameter m_microwavePathAuto;
        protected IEnumParameter<MicrowavePathEnum> m_microwavePath;
        protected IBooleanParameter m_microwavePreselectorBypassBWC;
        protected IBooleanParameter m_lowBandSwitchBypass;

        protected IBooleanParameter m_mechAttenBypass;

        #endregion
        #region Constructor

        public MicrowavePathStateFactory(IDataDictionary data) : base("MicrowavePathStateFactory")
        {
            CreateDataObjects(data, false);
        }

        public MicrowavePathStateFactory(IDataDictionary data, bool createScpi) : base("MicrowavePathStateFactory")
        {
            CreateDataObjects(data, createScpi);
        }
        public MicrowavePathStateFactory(IDataDictionary data, bool createScpi, bool defaultPathToMPB) : base("MicrowavePathStateFactory")
        {
            m_defaultPathToMPB = defaultPathToMPB;
            CreateDataObjects(data, createScpi);
        }
        public MicrowavePathStateFactory(IDataDictionary data, bool createScpi, bool defaultPathToMPB, bool creatAutoMicroPath) : base("MicrowavePathStateFactory")
        {
            m_defaultPathToMPB = defaultPathToMPB;
            m_creatMwPathAuto = creatAutoMicroPath;
            CreateDataObjects(data, createScpi);
        }
        // Callers that name the analog-baseband flags keep them for the derived factories to read.
        public MicrowavePathStateFactory(IDataDictionary data, bool useSupportFunctions, bool useAuxLLO, bool useStartFreq, bool createScpi = false) : base("MicrowavePathStateFactory")
        {
            // Reaching this overload takes five arguments or named ones, because C# prefers the
            // four-argument overload above when no default is needed. Here the MPB and auto-path
            // flags stay false, so the path defaults to Standard and no auto parameter exists.
            m_useSupportFunctions = useSupportFunctions;
            m_useAuxLLO = useAuxLLO;
            m_useStartFreq = useStartFreq;
            CreateDataObjects(data, createScpi);
        }
        protected bool m_useSupportFunctions;
        protected bool m_useAuxLLO;
        protected bool m_useStartFreq;
        #endregion
        #region Methods

        protected void CreateDataObjects(IDataDictionary data, bool createScpi)
        {
            m_platform = data.SafeGet<Hashtable>("PlatformDatabase");
            if(m_defaultPathToMPB)
            {
                m_defaultPathToMPB = MicrowavePathStateUtility.GetMpbPathEnabled( data );
            }
            // Without the flag, m_microwavePathAuto stays null, and SetupScpiCommand checks the
            // same flag before binding it.
            if(m_creatMwPathAuto)
            {
                m_microwavePathAuto = new BooleanParameter();
                m_microwavePathAuto.Key = "Microwave Path Control Auto";
                m_microwavePathAuto.DefaultValue = true;
                m_microwavePathAuto.Value = true;
            }
            if(m_creatMwPathAuto)
            {
                // The naming function follows the same flag: GUI-invariant names with the auto
                // switch, nullable display names without it.
                m_microwavePath = new EnumParameter<MicrowavePathEnum>( true, EnumUtils.GetGuiInvariantName );
            }
            else
            {
                m_microwavePath = new EnumParameter<MicrowavePathEnum>( true, EnumUtils.GetEnumNullableDisplayName );
            }
            m_microwavePath.Key = "Microwave Path Control";
            // The path and BWC defaults are linked: with MPB the path is MPB and BWC is false;
            // otherwise the path is Standard and BWC is true.
            m_microwavePath.DefaultValue = m_defaultPathToMPB ? MicrowavePathEnum.MPB : MicrowavePathEnum.Standard;
            m_microwavePath.Value = m_microwavePath.DefaultValue;
            // Enable states are applied after the value is set. Low, MPB and Full also get
            // member-level messages, but Standard gets none here.
            MicrowavePathStateUtility.SetPersistentEnabledStates(data, m_microwavePath);
            m_microwavePath.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage( 
                CommonResources.UnavailableErrorMessage);
            m_microwavePath.GetEnumMemberInfo(MicrowavePathEnum.Low).DisabledErrorMessage =
                ApplicationResourceHelper.GetEnglishMessage( 
                    CommonResources.UnavailableErrorMessage);
            m_microwavePath.GetEnumMemberInfo(MicrowavePathEnum.MPB).DisabledErrorMessage =
                ApplicationResourceHelper.GetEnglishMessage(
                    CommonResources.UnavailableErrorMessage);
            m_microwavePath.GetEnumMemberInfo(MicrowavePathEnum.Full).DisabledErrorMessage =
                ApplicationResourceHelper.GetEnglishMessage(
                    CommonResources.UnavailableErrorMessage);


            m_microwavePreselectorBypassBWC = new BooleanParameter();
            m_microwavePreselectorBypassBWC.Key = "Microwave Preselector Bypass BWC";
            m_microwavePreselectorBypassBWC.DefaultValue = m_defaultPathToMPB ? false : true;
            m_microwavePreselectorBypassBWC.Value = m_microwavePreselectorBypassBWC.DefaultValue;
            MicrowavePathStateUtility.SetPersistentEnabledStatesBWC(data, m_microwavePreselectorBypassBWC);
            // Whatever enable state the utility just set becomes the default enable state, so this
            // copy must follow that call.
            m_microwavePreselectorBypassBWC.DefaultEnableState = m_microwavePreselectorBypassBWC.Enabled;
            m_microwavePreselectorBypassBWC.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage( 
                CommonResources.UnavailableErrorMessage);


            m_lowBandSwitchBypass = new BooleanParameter();
            m_lowBandSwitchBypass.Key = "LowBand Switch Bypass";
            m_lowBandSwitchBypass.DefaultValue = false;
            m_lowBandSwitchBypass.Value = m_lowBandSwitchBypass.DefaultValue;

            m_mechAttenBypass = new BooleanParameter();
            m_mechAttenBypass.Key = "Mechanical Atten Bypass";
            m_mechAttenBypass.DefaultValue = false;
            m_mechAttenBypass.Value = m_mechAttenBypass.DefaultValue;
            // The unboxing cast requires a bool under this key in the platform table; a missing
            // entry or another type throws during construction.
            m_mechAttenBypass.Enabled = (bool)m_platform["Mechanical Atten Bypass"];
            m_mechAttenBypass.DefaultEnableState = m_mechAttenBypass.Enabled;

            if(createScpi)
            {
                SetupScpiCommand();
            }
        }

        /// <summary>
        /// Binds only the path, its auto switch and the BWC; the low-band and mechanical bypass
        /// parameters get no command here. Because this runs inside the constructor, an override
        /// cannot yet see fields that a derived constructor body sets.
        /// </summary>
        protected virtual void SetupScpiCommand()
        {
            if(m_creatMwPathAuto)
            {
                SetScpiCommand(m_microwavePathAuto,
                    "[:SENSe]:POWer[:RF]:MW:PATH:AUTO",
                    true,
                    true);
            }
            SetScpiCommand(m_microwavePath,
                "[:SENSe]:POWer[:RF]:MW:PATH",
                true,
                true);
            SetScpiCommand(m_microwavePreselectorBypassBWC,
                "[:SENSe]:POWer[:RF]:MW:PRESelector[:STATe]",
                true,
                true);
        }
        #endregion
    }
}
