/*
 * Defines the VSA state factories. uWPathStateFactory builds the microwave-path enum parameters,
 * picks their defaults and enables each path member according to the path availability read from
 * the data dictionary. VsaAutoStateFactory builds its parameters by parsing an XML string resource
 * through AutoStateFactoryHelper. It uses a translator, and VsaAutoStateFactoryTranslater extends
 * that translator so it can also produce a VsaImmediateAction. Only the VsaMeasurementBase
 * constructors run that parsing. SharingCollection maps the microwave-path parameter onto a shared
 * SCPI path.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Application;

namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]
    public class uWPathStateFactory : VsaStateFactoryBase
    {
        private IEnumParameter _microwavePath;
        private IEnumParameter _uWPathControl;

        /// <summary>
        /// The preselector default applies only when the caller asks for bypass and the MPB path is
        /// enabled. In that case the defaults become SaMpb and PreselBypass; otherwise they are
        /// SaStd and Std.
        /// </summary>
        public uWPathStateFactory(VsaMeasurementBase meas, bool UWPathDefaultToBypass)
            : base(meas, "uWPathStateFactory")
        {
            bool preselectorEnabled = (UWPathDefaultToBypass && MicrowavePathStateUtility.GetMpbPathEnabled(_data));

            // Adds four path members with display text, a mnemonic and indexes 0 to 3.
            // SetupDefaults later overrides the enabled state of each one.
            _microwavePath = new EnumParameter<MicrowavePathEnum>(false, null);
            _microwavePath.Members.Add(new EnumMemberInfo(MicrowavePathEnum.SaStd, "Standard Path", "STD", 0, true, true));
            _microwavePath.Members.Add(new EnumMemberInfo(MicrowavePathEnum.LowNoise, "Low Noise", "LNPath", 1, true, true));
            _microwavePath.Members.Add(new EnumMemberInfo(MicrowavePathEnum.SaMpb, "µW Preselector", "MPBypass", 2, true, true));
            _microwavePath.Members.Add(new EnumMemberInfo(MicrowavePathEnum.SaFull, "Full Bypass", "FULL", 3, true, true));
            // This key must match the name used in SharingCollection.
            _microwavePath.Key = "Microwave Path Control";
            _microwavePath.DefaultValue = (preselectorEnabled) ? MicrowavePathEnum.SaMpb : MicrowavePathEnum.SaStd;
            _microwavePath.Value = _microwavePath.DefaultValue;

            // No members are added to the control parameter here; only its key and default are
            // set.
            _uWPathControl = new EnumParameter<uWPathControlType>(true, null);
            _uWPathControl.Key = NameStringUWPathControl.uWPathControl;
            _uWPathControl.DefaultValue = (preselectorEnabled) ? uWPathControlType.PreselBypass : uWPathControlType.Std;
            _uWPathControl.Value = _uWPathControl.DefaultValue;

            // SetupDefaults runs last because it rewrites defaults and member states on both
            // parameters created above.
            SetupDefaults();
        }

        public static bool GetVxaLnpPathEnabled(IDataDictionary data)
        {
            return MicrowavePathStateUtility.GetLnpPathEnabled(data);
        }

        /// <summary>
        /// This always returns false, so SetupDefaults always leaves the SaFull member disabled.
        /// </summary>
        public static bool GetVxaFullPathEnabled(IDataDictionary data)
        {
            return false;
        }

        private void SetupDefaults()
        {
            // Reads MPB availability again, this time without the UWPathDefaultToBypass flag that
            // the constructor also checked.
            bool preselectorEnabled = MicrowavePathStateUtility.GetMpbPathEnabled(_data);
            bool lnpEnabled = MicrowavePathStateUtility.GetLnpPathEnabled(_data);
            bool vxaFullEnabled = GetVxaFullPathEnabled(_data);

            //If preselector is not supported, only Std should be mapped as possible values
            if (!preselectorEnabled)
            {
                _uWPathControl.DefaultValue = uWPathControlType.Std;
                _microwavePath.DefaultValue = MicrowavePathEnum.SaStd;
            }

            // The switch gives each member its enabled state from the availability flags. For
            // example, LNP available with MPB unavailable leaves SaStd and LowNoise enabled and
            // SaMpb and SaFull disabled.
            EnumMemberInfo[] enumMembers = _microwavePath.Members.GetEnumMemberInfo();

            //To maintain the enabled states of option and archived XSAs, don't
            //allow enum entries to skip around. Set each individually as enabled
            //or disabled.
            foreach (EnumMemberInfo enumMem in enumMembers)
            {
                switch ((MicrowavePathEnum)enumMem.EnumValue)
                {
                    case MicrowavePathEnum.SaStd:
                        enumMem.Enabled = true;  //standard is always enabled
                        enumMem.DefaultEnableState = true;
                        break;
                    case MicrowavePathEnum.LowNoise:  //lownoise path
                        enumMem.Enabled = lnpEnabled;
                        enumMem.DefaultEnableState = lnpEnabled;
                        break;
                    case MicrowavePathEnum.SaMpb:  //preselector path
                        enumMem.Enabled = preselectorEnabled;
                        enumMem.DefaultEnableState = preselectorEnabled;
                        break;
                    case MicrowavePathEnum.SaFull: //full path
                        enumMem.Enabled = vxaFullEnabled;
                        enumMem.DefaultEnableState = vxaFullEnabled;
                        break;
                }

                // Every member gets the same English disabled message, whether or not it ended up
                // enabled.
                enumMem.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(ResourceCatalog.files.Common.CommonResources.EnumDisabled);
            }
        }



        /// <summary>
        /// Returns a collection with one entry that links the "Microwave Path Control" key to the
        /// shared SENSe root and the ":POWer[:RF]:MW:PATH" path.
        /// </summary>
        public static NameValueCollection SharingCollection()
        {
            string SENSEshared = VsaStateFactoryBase.SENSEshared;

            NameValueCollection param = new NameValueCollection();

            VsaStateFactoryBase.MyShare(param, "Microwave Path Control",  SENSEshared, ":POWer[:RF]:MW:PATH");

            return param;
        }

        /// <summary>
        /// Reads the new and previous path values, the save/recall category and the member list
        /// from the sender into locals. The sender must be an IEnumParameter, because the as cast
        /// yields null for any other type and the next line then dereferences it.
        /// </summary>
        private void OnUWPathChange(object sender, EventArgs e)
        {
            IEnumParameter savedVar = sender as IEnumParameter;

            MicrowavePathEnum value = (MicrowavePathEnum)savedVar.Value;
            MicrowavePathEnum valueLast = (MicrowavePathEnum)savedVar.PreviousValue;
            Keysight.SA.Data.SaveRecallType saveRecallType = (Keysight.SA.Data.SaveRecallType)savedVar.SaveRecallType;

            EnumMemberInfo[] membersBefore = savedVar.Members.GetEnumMemberInfo();
        }
    }

    [DesignerCategory("")]
    public class NameStringUWPathControl
    {
        public static readonly string uWPathControl = "uWPathControl";
    }

    [DesignerCategory("")]
    public class VsaAutoStateFactoryTranslater : AutoStateFactoryTranslater
    {
        /// <summary>
        /// The name is trimmed before the one exact match on "VsaImmediateAction", which ignores
        /// dataKey. Any other name goes to the base translator in its untrimmed form.
        /// </summary>
        public override object GetObject(string objectName, string dataKey)
        {
            string name = objectName.Trim();

            if (name.Equals("VsaImmediateAction"))
            {
                VsaImmediateAction immediate = new VsaImmediateAction();

                return immediate;
            }
            else
            {
                return base.GetObject(objectName, dataKey);
            }
        }
    }

    [DesignerCategory("")]
    public class VsaAutoStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// Name of the string resource that CreateParameters reads the XML from.
        /// </summary>
        public static string StateFactoryResouceName = "StateFactoryResouce";

        private AutoStateFactoryTranslater m_translator;
        private Type[] m_enumTypes;
        private System.Resources.ResourceManager m_resourceManager;
        /// <summary>
        /// Stays null when CreateParameters is not run, or when it finds no string resource.
        /// </summary>
        private AutoStateFactoryHelper m_helper = null;

        /// <summary>
        /// The fields are set before CreateParameters because it reads m_resourceManager,
        /// m_translator and m_enumTypes. Because CreateParameters is virtual, a derived override
        /// runs before the derived constructor's body.
        /// </summary>
        public VsaAutoStateFactory(VsaMeasurementBase meas, string factoryName, 
            AutoStateFactoryTranslater translator,
            Type[] enumTypes, 
            System.Resources.ResourceManager resources) : base(meas, factoryName)
		{
            m_translator = translator;
            m_enumTypes = enumTypes;
            m_resourceManager = resources;
            CreateParameters();
        }

        /// <summary>
        /// Chains to the main measurement constructor with an empty enum-type array.
        /// </summary>
        public VsaAutoStateFactory(VsaMeasurementBase meas, string factoryName,
            AutoStateFactoryTranslater translator, System.Resources.ResourceManager resources) 
            : this(meas, factoryName, translator, new Type[] {}, resources)
		{
        }

        /// <summary>
        /// Chains with a new VsaAutoStateFactoryTranslater as the translator.
        /// </summary>
        public VsaAutoStateFactory(VsaMeasurementBase meas, string factoryName, 
            System.Resources.ResourceManager resources) 
            : this(meas, factoryName, new VsaAutoStateFactoryTranslater(), resources)
        {
        }

        /// <summary>
        /// This constructor and the other ApplicationBase and name-only ones store the same fields
        /// but do not call CreateParameters, so they parse nothing.
        /// </summary>
        public VsaAutoStateFactory(ApplicationBase app, string factoryName,
            AutoStateFactoryTranslater translator,
            Type[] enumTypes,
            System.Resources.ResourceManager resources) : base(app, factoryName)
        {
            m_translator = translator;
            m_enumTypes = enumTypes;
            m_resourceManager = resources;
        }

        public VsaAutoStateFactory(ApplicationBase app, string factoryName,
            AutoStateFactoryTranslater translator, System.Resources.ResourceManager resources)
            : this(app, factoryName, translator, new Type[] { }, resources)
        {
        }

        public VsaAutoStateFactory(ApplicationBase app, string factoryName,
            System.Resources.ResourceManager resources)
            : this(app, factoryName, new VsaAutoStateFactoryTranslater(), resources)
        {
        }

        public VsaAutoStateFactory(string factoryName,
            AutoStateFactoryTranslater translator,
            Type[] enumTypes,
            System.Resources.ResourceManager resources)
            : base(factoryName)
        {
            m_translator = translator;
            m_enumTypes = enumTypes;
            m_resourceManager = resources;
        }

        public VsaAutoStateFactory(string factoryName,
            AutoStateFactoryTranslater translator, System.Resources.ResourceManager resources)
            : this(factoryName, translator, new Type[] { }, resources)
        {
        }

        public VsaAutoStateFactory(string factoryName,
            System.Resources.ResourceManager resources)
            : this(factoryName, new VsaAutoStateFactoryTranslater(), resources)
        {
        }

        /// <summary>
        /// Looks up the resource; if it is missing or is not a string, the as cast gives null and
        /// the method returns with m_helper left as it was. Otherwise it builds a helper from the
        /// XML text, the data dictionary, the SCPI extender, the translator and the enum types,
        /// then calls Parse on it.
        /// </summary>
        protected virtual void CreateParameters()
        {
            String xmlText = m_resourceManager.GetObject(StateFactoryResouceName) as string;
            if (xmlText == null)
            {
                return;
            }

            m_helper = new AutoStateFactoryHelper(xmlText, DataDictionary, _scpiExtender,
                m_translator, m_enumTypes);

            // parse the string, create the parameters, etc
            m_helper.Parse();
        }
    }
}
