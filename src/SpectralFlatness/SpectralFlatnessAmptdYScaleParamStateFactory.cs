/*
 * Defines the Y-axis scale parameters of the flatness display and binds them to SCPI commands. The
 * parameters are reference value (-20 to 20 dB, default 4), scale per division (0.1 to 5, default
 * 1, fixed accuracy of 1), auto-scaling (default on) and reference position (default Top).
 * InitializeComponent creates and sets each parameter. ConfigureComponent then sets their
 * save/recall type and commands.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Measurements.Common;
using BriroDor.Application;
using SoftpanelResources = BriroDor.Application.ResourceCatalog.SoftpanelResources;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa;
using BriroDor.Types;
using BriroDor.Utils;
using System.Resources;
using BriroDor.Vsa.Assets;
using BriroDor.Common;

namespace BriroDor.Measurements.SpectralFlatness
{
    [DesignerCategory("")]
    public class SpectralFlatnessAmptdYScaleParamStateFactory : StateFactoryBase
    {
        #region YScale
        private IRelativeAmplitudeParameter m_refValue;
        private IRelativeAmplitudeParameter m_scaleDiv;
        private IBooleanParameter m_autoScaling;
        private IEnumParameter m_refYPosition;
        #endregion

        public SpectralFlatnessAmptdYScaleParamStateFactory(IDataDictionary data)
            : base("SpectralFlatnessAmptdYScaleParamStateFactory")
        {
            // InitializeComponent must come first because ConfigureComponent uses the parameter
            // fields it creates.
            InitializeComponent();
            ConfigureComponent(data);

        }
        /// <summary>
        /// Reference value and scale per division both step by 1.0 per step key and 0.1 per RPG
        /// tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_refValue = new RelativeAmplitudeParameter();
            this.m_scaleDiv = new RelativeAmplitudeParameter();
            this.m_autoScaling = new BooleanParameter();
            this.m_refYPosition = new EnumParameter<BriroDor.Types.YRefPosition>();
            #region YScale


            m_refValue.CustomerVisible = true;
            m_refValue.DisabledErrorMessage = "";
            m_refValue.DisplayName = SoftpanelResources.RefValue;
            m_refValue.Key = NameStrings.YRefLevel_RfEnv;
            m_refValue.FormatString = "{0:A4}dB";
            m_refValue.FormattedValue = "0.0dB";
            INumericStepProvider m_refValue_stepProvider = new ConstantStepProvider(1.0);
            INumericStepProvider m_refValue_rpgProvider = new ConstantStepProvider(0.1);
            m_refValue.StepProvider = m_refValue_stepProvider;
            m_refValue.RpgProvider = m_refValue_rpgProvider;
            m_refValue.MaxValue = 20;
            m_refValue.MinValue = -20;
            m_refValue.NanAllowed = false;
            m_refValue.DefaultValue = 4;
            m_refValue.Value = 4;
            m_scaleDiv.CustomerVisible = true;
            m_scaleDiv.DisabledErrorMessage = "";
            m_scaleDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scaleDiv.FormatString = "{0:A5}dB";
            m_scaleDiv.FormattedValue = "1.0dB";
            m_scaleDiv.Key = NameStrings.YScalePerDiv_RfEnv;
            FixedAccuracy fixedAccuracy = AccuracyFactory.Fixed(1);
            m_scaleDiv.Accuracy = fixedAccuracy;
            INumericStepProvider m_scaleDiv_stepProvider = new ConstantStepProvider(1.0);
            INumericStepProvider m_scaleDiv_rpgProvider = new ConstantStepProvider(0.1);
            ((INumericParameter)m_scaleDiv).StepProvider = m_scaleDiv_stepProvider;
            ((INumericParameter)m_scaleDiv).RpgProvider = m_scaleDiv_rpgProvider;
            m_scaleDiv.MaxValue = 5;
            m_scaleDiv.MinValue = 0.1;
            m_scaleDiv.NanAllowed = false;
            m_scaleDiv.DefaultValue = 1;
            m_scaleDiv.Value = m_scaleDiv.DefaultValue;



            this.m_autoScaling.CustomerVisible = true;
            this.m_autoScaling.DisplayName = SoftpanelResources.AutoScaling;
            this.m_autoScaling.DisabledErrorMessage = "";
            this.m_autoScaling.Key = NameStrings.YAutoScale_RfEnv;
            this.m_autoScaling.DefaultValue = true;
            this.m_autoScaling.Value = this.m_autoScaling.DefaultValue;
            this.m_autoScaling.WrapAround = true;



            this.m_refYPosition.CustomerVisible = true;
            this.m_refYPosition.DisplayName = SoftpanelResources.ReferencePosition;
            this.m_refYPosition.DisabledErrorMessage = "";
            this.m_refYPosition.Key = NameStrings.YRefPosition_RfEnv;
            this.m_refYPosition.DefaultValue = YRefPosition.Top;
            this.m_refYPosition.FormattedValue = "Top";
            this.m_refYPosition.Value = YRefPosition.Top;
            #endregion
        }

        private void ConfigureComponent(IDataDictionary data)
        {
            #region YScale
            this.m_refValue.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            this.SetScpiCommand(this.m_refValue,
            				":DISPlay:FLATness:VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            // The alias lets the SENSe RF power level command set the same reference value.
            this.SetScpiCommandAlias(this.m_refValue,
                               ":[SENSe]:FLATness:POWer[:RF]:LEVel");

            this.m_scaleDiv.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            this.SetScpiCommand(this.m_scaleDiv,
            				":DISPlay:FLATness:VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision");


            this.m_autoScaling.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            // Auto-scaling is bound to the COUPle command. Its alias means the SENSe RF range auto
            // command sets the same parameter.
            this.SetScpiCommand(this.m_autoScaling,
                                  ":DISPlay:FLATness:VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle");
            this.SetScpiCommandAlias(this.m_autoScaling,
                                  ":[SENSe]:FLATness:POWer[:RF]:RANGe:AUTO");

            this.m_refYPosition.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            // Reference position has no alias, so only this DISPlay command reaches it.
            this.SetScpiCommand(this.m_refYPosition,
            				":DISPlay:FLATness:VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            #endregion
        }
    }
}
