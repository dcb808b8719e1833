/*
 * Builds the "DisplayParams" state of the EVM digital-video measurement. Each display parameter
 * gets a key, a default and a starting value, and the numeric ones also get limits and step sizes.
 * Several are then bound to :DISPlay:EVM SCPI commands. Both constructors run
 * InitializeDataObjects before SetScpis, so every parameter has its key and limits before its
 * command is registered. The carrier-number limits depend on the "FFT Size" entry of the shared
 * data dictionary.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategory("")]
    public class DisplayParamsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Stores the dictionary before initialization, because InitializeDataObjects reads the FFT
        /// size from m_data.
        /// </summary>
        public DisplayParamsStateFactory(IDataDictionary data):base("DisplayParams")
        {
            m_data = data;
            this.InitializeDataObjects();
            this.SetScpis();
        }

        public DisplayParamsStateFactory()
            : base("DisplayParams")
        {
            this.InitializeDataObjects();
            this.SetScpis();
        }

        /// <summary>
        /// Fills in every parameter object declared at the bottom of the class. Each one starts at
        /// its default, so a fresh state matches a reset state.
        /// </summary>
        void InitializeDataObjects()
        {
            #region ViewType
            m_ViewType.Key = "DispViewType";
            m_ViewType.DefaultValue = Measurements.EVMDigitalVideoMeasurement.ViewType.Polar;
            m_ViewType.Value = m_ViewType.DefaultValue;
            m_ViewType.SaveRecallType = MeasResultsRecallTypes.State;
            #endregion

            #region WindowFocus
            // The two window-focus parameters are separate enums, one per window group, and both
            // are saved with the state.
            m_WindowFocusIQ.Key = "WindowFocus_IQ";
            m_WindowFocusIQ.DefaultValue = IqErrorQuadWindowTypeEnum.MERVsCarrier;
            m_WindowFocusIQ.Value = m_WindowFocusIQ.DefaultValue;
            m_WindowFocusIQ.SaveRecallType = MeasResultsRecallTypes.State;
            m_WindowFocusFR.Key = "WindowFocus_FR";
            m_WindowFocusFR.DefaultValue = ChannelFreqResponseWindowTypeEnum.AmpvsFreq;
            m_WindowFocusFR.Value = m_WindowFocusFR.DefaultValue;
            m_WindowFocusFR.SaveRecallType = MeasResultsRecallTypes.State;
            #endregion
            // Numeric view selector limited to 0..8. Unlike ViewType, it is given no
            // SaveRecallType here.
            m_ViewTypeNum.Key = "DispViewTypeNum";
            m_ViewTypeNum.MinValue = 0;
            m_ViewTypeNum.MaxValue = 8;
            m_ViewTypeNum.DefaultValue = 0;
            m_ViewTypeNum.Value = 0;

            #region GraticuleOn
            this.m_GraticuleOn.DisabledErrorMessage = "";
            this.m_GraticuleOn.FormatProvider = null;
            this.m_GraticuleOn.FormattedValue = "On";
            this.m_GraticuleOn.Key = "Evm Graticule On";
            this.m_GraticuleOn.SaveRecallType = MeasResultsRecallTypes.State;
            this.m_GraticuleOn.DefaultValue = true;
            this.m_GraticuleOn.Value = this.m_GraticuleOn.DefaultValue;
            this.m_GraticuleOn.WrapAround = true;
            #endregion

            #region BarGraphOn
            this.m_BarGraphOn.DisabledErrorMessage = "";
            this.m_BarGraphOn.FormatProvider = null;
            this.m_BarGraphOn.FormattedValue = "On";
            this.m_BarGraphOn.Key = "Bar Graph On";
            this.m_BarGraphOn.SaveRecallType = MeasResultsRecallTypes.State;
            this.m_BarGraphOn.DefaultValue = true;
            this.m_BarGraphOn.Value = this.m_BarGraphOn.DefaultValue;
            this.m_BarGraphOn.WrapAround = true;
            #endregion

            #region VecConstln
            m_VecConstln.Key = "VecAndConstln";
            m_VecConstln.DefaultValue = VecConstlnEnum.Constln;
            m_VecConstln.Value = m_VecConstln.DefaultValue;
            #endregion

            // Carrier count derived from the FFT size enum's integer value. The multiplication
            // comes before the integer division so that precision is not lost; the result is
            // truncated, then 1 is added. For example, an integer value of 8192 gives 8192*213 =
            // 1744896, /256 = 6816, +1 = 6817.
            m_length = ((int)m_data.SafeGet<IEnumParameter>("FFT Size").Value) * 213 / 256 + 1;

            #region StartCarrNum
            m_StartCarrNum.Key = "StartCarrNum";
            m_StartCarrNum.DisplayName = "Start Carrier Number";
            m_StartCarrNum.MinValue = 0;
            // The last valid carrier index is m_length - 1. With 6817 carriers, start runs from 0
            // to 6816.
            m_StartCarrNum.MaxValue = this.m_length - 1;
            m_StartCarrNum.DefaultValue = m_StartCarrNum.MinValue;
            m_StartCarrNum.Value = m_StartCarrNum.DefaultValue;
            // The knob moves one carrier per click, while the step keys jump 50 carriers.
            m_StartCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StartCarrNum.StepProvider = new ConstantStepProvider(50);
            #endregion
            #region m_StopCarrNum
            m_StopCarrNum.Key = "StopCarrNum";
            m_StopCarrNum.DisplayName = "Stop Carrier Number";
            // The stop minimum is copied once from the start value as it is now (0). Nothing in
            // this file updates it when the start value later changes.
            m_StopCarrNum.MinValue = m_StartCarrNum.Value;
            m_StopCarrNum.MaxValue = this.m_length - 1;
            // Stop defaults to the top of its range, so start and stop together cover all carriers
            // by default.
            m_StopCarrNum.DefaultValue = m_StopCarrNum.MaxValue;
            m_StopCarrNum.Value = m_StopCarrNum.DefaultValue;
            m_StopCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StopCarrNum.StepProvider = new ConstantStepProvider(50);
            #endregion

            #region Aperture
            m_aperture.Key = "Aperture";
            m_aperture.DisplayName = "Aperture";
            m_aperture.MinValue = 0.1;
            m_aperture.MaxValue = 50;
            m_aperture.DefaultValue = 1;
            m_aperture.Value = m_aperture.DefaultValue;
            m_aperture.RpgProvider = new ConstantStepProvider(0.1);
            m_aperture.StepProvider = new ConstantStepProvider(1);
            // The value shows one decimal with a "%" suffix, so the default reads "1.0%". Accuracy
            // is fixed at two digits.
            m_aperture.FormatString = "{0:F1}";
            m_aperture.Accuracy = AccuracyFactory.Fixed(2);
            m_aperture.FormattedValueSuffix = "%";
            m_aperture.DisplayName = "Group Delay Aperture";
            #endregion


        }

        /// <summary>
        /// Registers the SCPI commands. It must run after InitializeDataObjects, which sets the
        /// keys these registrations rely on.
        /// </summary>
        void SetScpis()
        {
            this.SetScpiCommand(m_BarGraphOn, ":DISPlay:EVM:GIRBar[:STATe]");
            this.SetScpiCommand(m_ViewType, ":DISPlay:EVM:VIEW1[:SELect]");
            this.SetScpiCommand(m_ViewTypeNum, ":DISPlay:EVM:VIEW1:NSELect");
            this.SetScpiCommand(m_VecConstln, ":DISPlay:EVM:IQPType");
            this.SetScpiCommand(m_StartCarrNum, ":DISPlay:EVM:CARRier:STARt");
            this.SetScpiCommand(m_StopCarrNum, ":DISPlay:EVM:CARRier:STOP");
            this.SetScpiCommand(m_aperture, ":DISPlay:EVM:GDELay:APERture");
            // Registers a second, shorter command string that reaches the same aperture parameter.
            this.SetScpiCommandAlias(m_aperture, ":DISPlay:EVM:GD:APERture", true, true);
        }

        /// <summary>
        /// Assigned only by the constructor that takes a dictionary.
        /// </summary>
        IDataDictionary m_data;
        IEnumParameter m_ViewType = new EnumParameter<ViewType>(true);
        IIntParameter m_ViewTypeNum = new IntParameter();
        IBooleanParameter m_GraticuleOn = new BooleanParameter();
        IBooleanParameter m_BarGraphOn = new BooleanParameter();
        IEnumParameter m_WindowFocusIQ = new EnumParameter<IqErrorQuadWindowTypeEnum>(true);
        IEnumParameter m_WindowFocusFR = new EnumParameter<ChannelFreqResponseWindowTypeEnum>(true);
        IEnumParameter m_VecConstln = new EnumParameter<VecConstlnEnum>(true);
        IIntParameter m_StartCarrNum = new IntParameter();
        IIntParameter m_StopCarrNum = new IntParameter();
        IDoubleParameter m_aperture = new DoubleParameter();
        /// <summary>
        /// Carrier count computed in InitializeDataObjects; it sets the upper limits for start and
        /// stop.
        /// </summary>
        int m_length;
    }
}
