/*
 * Builds the spurious-emission setup parameters: measurement type, spur number, report mode and a
 * fast-measurement flag, each given a key, default, save/recall type and SCPI command. The
 * constructor runs InitializeComponent before ConfigureComponent, and the second step reassigns
 * m_spur's key and SCPI command, so it depends on m_spur already existing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurement;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class SpuriousEmissionMeasSetupParamStateFactory : StateFactoryBase
    {
        public SpuriousEmissionMeasSetupParamStateFactory()
            : base("SpuriousEmissionMeasSetupParamStateFactory")
        {
            InitializeComponent();
            // This must follow InitializeComponent, because m_spur is only created there;
            // reversing the order would leave m_spur null when ConfigureComponent uses it.
            ConfigureComponent();
        }

        /// <summary>
        /// Creates m_spur with a range of 1 to 200 and a default of 1; its placeholder key and null
        /// SCPI bindings are replaced in ConfigureComponent.
        /// </summary>
        private void InitializeComponent()
        {
            m_spur = new IntParameter();
            m_spur.CustomerVisible = true;
            m_spur.DefaultValue = 1;
            m_spur.DisabledErrorMessage = "";
            m_spur.DisplayName = "Spur";
            m_spur.EntryQuantizer = null;
            m_spur.FormatString = "{0:D}";
            m_spur.FormattedValue = "1";
            m_spur.Key = "m_spur";
            m_spur.MaxValue = 200;
            m_spur.MinValue = 1;
            m_spur.SaveRecallType = SaveRecallType.Normal;
            _scpiExtender.SetScpiCommand(m_spur, (string)null);
            _scpiExtender.SetScpiQuery(m_spur, (string)null);
            m_spur.Value = 1;
        }

        private void ConfigureComponent()
        {
            m_measType = new EnumParameter<MeasTypeSelection>(true, null);
            m_measType.CustomerVisible = true;
            m_measType.DefaultValue = MeasTypeSelection.Examine;
            m_measType.DisabledErrorMessage = "";
            m_measType.FormatProvider = null;
            m_measType.Key = SpuriousEmissionNameStrings.MeasType;
            m_measType.SaveRecallType = SaveRecallType.Mandatory;
            m_measType.Value = MeasTypeSelection.Examine;
            m_measType.WrapAround = true;
            SetScpiCommand(m_measType, "[:SENSe]:SPURious:TYPE");


            // Overrides the placeholder key set in InitializeComponent.
            m_spur.Key = SpuriousEmissionNameStrings.Spur;
            SetScpiCommand(m_spur, "[:SENSe]:SPURious:SPUR");

            // Members are added explicitly, so the choices are All and LimitTest, plus
            // MinimumMargin only when the named feature is licensed; that check runs once, when
            // the factory is constructed.
            m_reportModeSelection = new EnumParameter<ReportMode>(false, null);
            m_reportModeSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ReportMode.All, true));
            m_reportModeSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ReportMode.LimitTest, true));
            if (LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
            {
                m_reportModeSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ReportMode.MinimumMargin, true));
            }

            m_reportModeSelection.CustomerVisible = true;
            m_reportModeSelection.DefaultValue = ReportMode.All;
            m_reportModeSelection.DisabledErrorMessage = "";
            m_reportModeSelection.FormatProvider = null;
            m_reportModeSelection.Key = SpuriousEmissionNameStrings.ReportModeSelection;
            m_reportModeSelection.SaveRecallType = SaveRecallType.Mandatory;
            m_reportModeSelection.Value = ReportMode.All;
            m_reportModeSelection.WrapAround = true;
            SetScpiCommand(m_reportModeSelection, "[:SENSe]:SPURious:REPT:MODE");

            // Fast mode defaults to off and, unlike m_spur, is Mandatory for save/recall.
            m_fastSpuriousMeas = new BooleanParameter();
            m_fastSpuriousMeas.Key = SpuriousEmissionNameStrings.FastSpuriousMeas;
            m_fastSpuriousMeas.DefaultValue = false;
            m_fastSpuriousMeas.Value = false;
            m_fastSpuriousMeas.SaveRecallType = SaveRecallType.Mandatory;
            SetScpiCommand(m_fastSpuriousMeas, "[:SENSe]:SPURious:FSMeas");
        }

        IEnumParameter m_measType;
        IIntParameter m_spur;
        IEnumParameter m_reportModeSelection;
        IBooleanParameter m_fastSpuriousMeas;
    }
}
