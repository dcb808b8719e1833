/*
 * Abstract state factory for amplitude settings. The constructor only stores the data dictionary
 * and measurement node. Derived classes must call AddCommonComponents and
 * AddRfInputCommonComponents to create the parameters; until they do, the protected fields stay
 * null. The first method builds display and ratio parameters whose SCPI paths include the node.
 * The second builds ranging, external loss, mechanical attenuation and preamp parameters on fixed
 * SCPI paths, reading limits and preamp support from the "PlatformDatabase" entry. Every parameter
 * built here gets the same save/recall type and is registered through SetScpiCommand.
 */
using System;
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using ResCat = BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements
{
    /// <summary>
    ///     This class is a MMR STATE FACTORY BASE CLASS
    /// </summary>
    public abstract class MmrAmptdStateFactoryBase : StateFactoryBase
    {
        /// <summary>
        /// The save/recall type given to every parameter that the two Add methods create.
        /// </summary>
        private const int SaveRecallActiveMode = 22;

        /// <summary>
        ///     Contains a reference to the amplitude display mode parameter
        /// </summary>
        protected IEnumParameter _displayMode;

        /// <summary>
        ///     Contains a reference to the ratio reference auto parameter
        /// </summary>
        protected IBooleanParameter _ratioRefMode;

        /// <summary>
        ///     Contains a reference to the ratio mode (not display mode) parameter
        /// </summary>
        protected IEnumParameter _ratioMode;

        /// <summary>
        ///     Contains a reference to the range adjust parameter
        /// </summary>
        protected IBooleanParameter _rfInputRangingMode;

        /// <summary>
        ///     Contains a reference to the external loss parameter.
        /// </summary>
        protected IRelativeAmplitudeParameter _externalAtten;


        /// <summary>
        ///     Contains a reference to the mechanical attenuation parameter
        /// </summary>
        protected IRelativeAmplitudeParameter _mechAtten;

        /// <summary>
        ///     Contains a reference to the Internal Preamp State parameter
        /// </summary>
        protected BooleanParameter _internalPreampState = null;

        /// <summary>
        ///     Contains a reference to the  Internal Preamp Band parameter
        /// </summary>
        protected EnumParameter _internalPreampBand = null;

        /// <summary>
        /// Kept so AddRfInputCommonComponents can read "PlatformDatabase" after construction.
        /// </summary>
        protected IDataDictionary _data;

        /// <summary>
        /// Inserted into the display SCPI paths, for example ":DISPlay:" + node + ":MODE".
        /// </summary>
        protected string _measNode;

        /// <summary>
        /// Abstract hook left to derived classes; nothing in this class calls it.
        /// </summary>
        protected abstract void AddDisplayUnitComponents();

        public MmrAmptdStateFactoryBase(IDataDictionary data, string measNode)
            : base("MmrAmptdStateFactory")
        {
            _data = data;
            _measNode = measNode;
        }

        /// <summary>
        /// Creates display mode (default Log), ratio reference auto (default true) and ratio mode
        /// (default Log), each with its Value set equal to its default.
        /// </summary>
        protected void AddCommonComponents()
        {
            _displayMode = new EnumParameter<DisplayMode>(true);
            _displayMode.CustomerVisible = true;
            _displayMode.DefaultValue = DisplayMode.Log;
            _displayMode.Value = DisplayMode.Log;
            _displayMode.DisabledErrorMessage = string.Empty;
            _displayMode.Key = "DisplayMode";
            _displayMode.SaveRecallType = SaveRecallActiveMode;
            SetScpiCommand(_displayMode, ":DISPlay:" + _measNode + ":MODE");

            _ratioRefMode = new BooleanParameter();
            _ratioRefMode.CustomerVisible = true;
            _ratioRefMode.DisabledErrorMessage = string.Empty;
            _ratioRefMode.DisplayName = string.Empty;
            _ratioRefMode.DefaultValue = true;
            _ratioRefMode.Value = _ratioRefMode.DefaultValue;
            _ratioRefMode.WrapAround = true;
            _ratioRefMode.Key = "RatioReferenceMode";
            _ratioRefMode.SaveRecallType = SaveRecallActiveMode;
            SetScpiCommand(_ratioRefMode, ":DISPlay:" + _measNode + ":RREFerence:AUTO");

            _ratioMode = new EnumParameter<EnumLogLin>(true);
            _ratioMode.CustomerVisible = true;
            _ratioMode.DefaultValue = EnumLogLin.Log;
            _ratioMode.Value = EnumLogLin.Log;
            _ratioMode.DisabledErrorMessage = String.Empty;
            _ratioMode.Key = "RatioMode";
            _ratioMode.SaveRecallType = SaveRecallActiveMode;
            SetScpiCommand(_ratioMode, ":DISPlay:" + _measNode + ":RMODe");
        }

        /// <summary>
        /// isPreampSettable affects only whether the two preamp parameters start enabled and which
        /// disabled message they show. Everything else is built the same either way.
        /// </summary>
        protected void AddRfInputCommonComponents(bool isPreampSettable = true)
        {
            _rfInputRangingMode = new BooleanParameter();
            _rfInputRangingMode.CustomerVisible = true;
            _rfInputRangingMode.DisplayName = string.Empty;
            _rfInputRangingMode.DefaultValue = true;
            _rfInputRangingMode.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(
                ResCat.files.Common.CommonResources.CheckDisplayMode);
            _rfInputRangingMode.Value = _rfInputRangingMode.DefaultValue;
            _rfInputRangingMode.WrapAround = true;
            _rfInputRangingMode.Key = "MmrRfInputAutoRange";
            _rfInputRangingMode.SaveRecallType = SaveRecallActiveMode;
            SetScpiCommand(_rfInputRangingMode, "[:SENSe]:MRECeive:RAUTo");

            _externalAtten = new RelativeAmplitudeParameter();
            // External loss defaults to 0 within -50 to 100 with two decimals. The knob moves it
            // by 0.1 and the step keys by 1.0.
            _externalAtten.Value = _externalAtten.DefaultValue = 0;
            _externalAtten.FormatString = "{0:F2}dB";
            _externalAtten.MaxValue = 100.0;
            _externalAtten.MinValue = -50.0;
            _externalAtten.NanAllowed = false;
            _externalAtten.Key = "ExternalAttenuation";
            _externalAtten.Accuracy = AccuracyFactory.Fixed(2);
            _externalAtten.RpgProvider = new FixedProvider(0.1, true);
            _externalAtten.StepProvider = new FixedProvider(1.0, true);
            SetScpiCommand(_externalAtten, "[:SENSe]:CORRection[:RF]:LOSS");


            // The mechanical attenuation limits come from the platform database keys
            // "MaxMechAttenuation" and "MinMechAttenuation". The default is 30, shown with no
            // decimals.
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            _mechAtten = new RelativeAmplitudeParameter();
            _mechAtten.AllowReentrantCalls = true;
            _mechAtten.Key = "Mechanical Atten";
            _mechAtten.CustomerVisible = true;
            _mechAtten.DefaultValue = 30;
            _mechAtten.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResCat.files.Common.CommonResources.
                CheckDisplayMode);
            _mechAtten.FormatString = "{0:F0}dB";
            _mechAtten.Accuracy = AccuracyFactory.Fixed(0);
            _mechAtten.MaxValue = platformDatabase.SafeGet<double>("MaxMechAttenuation");
            _mechAtten.MinValue = platformDatabase.SafeGet<double>("MinMechAttenuation");
            _mechAtten.NanAllowed = false;
            _mechAtten.SaveRecallType = SaveRecallActiveMode;
            _mechAtten.Value = _mechAtten.DefaultValue;
            SetScpiCommand(_mechAtten, "[:SENSe]:POWer[:RF]:ATTenuation");

            _internalPreampState = new BooleanParameter();
            _internalPreampState.Key = "Internal Preamp";
            _internalPreampState.Value =  _internalPreampState.DefaultValue = false; 
            _internalPreampState.SaveRecallType = SaveRecallActiveMode;
            SetScpiCommand(_internalPreampState, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");

            _internalPreampBand = new EnumParameter<PreampBand>(true);
            _internalPreampBand.Key = "Internal Preamp Band";
            _internalPreampBand.Value = _internalPreampBand.DefaultValue = PreampBand.Low;
            _internalPreampBand.SaveRecallType = SaveRecallActiveMode;
            SetScpiCommand(_internalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");

            Hashtable table = _data.SafeGet<Hashtable>("PlatformDatabase");
            // This is a direct unboxing cast, so the entry must hold a boxed double. A null entry
            // throws NullReferenceException and another type throws InvalidCastException.
            double maxFreq = (double) table["PreampMaxFreq"];
            // A maximum preamp frequency of zero marks a model without a preamp. In that case both
            // preamp parameters start disabled with the English not-on-this-model message.
            bool enabled = maxFreq != 0;
            bool defaultEnableState = enabled;

            string errMsg = ApplicationResourceHelper.GetEnglishMessage(ResCat.files.Common.CommonResources.NotOnThisModel);
            // When the preamp is not settable, both preamp parameters start disabled whatever the
            // model supports, and show the localized auto-preamp message instead.
            if (!isPreampSettable)
            {
                defaultEnableState = false;
                errMsg = ApplicationResourceHelper.GetMessage(ResCat.files.Common.CommonResources.AutoPreamp);
            }

            // Enabled and DefaultEnableState are always set to the same value. For example, a
            // nonzero PreampMaxFreq with isPreampSettable true gives true, and any other
            // combination gives false.
            _internalPreampState.DefaultEnableState = _internalPreampState.Enabled = defaultEnableState;
            _internalPreampState.DisabledErrorMessage = errMsg;

            _internalPreampBand.DefaultEnableState = _internalPreampBand.Enabled = defaultEnableState;
            _internalPreampBand.DisabledErrorMessage = errMsg;
        }
    }
}
