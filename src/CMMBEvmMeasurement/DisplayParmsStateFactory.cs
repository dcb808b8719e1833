/*
 * Builds the CMMB EVM display settings state group named "DisplayParams". Each constructor first
 * fills in the keys, limits, defaults and step sizes of the view, window-focus, graticule,
 * bar-graph, carrier-range, timeslot and aperture parameters. It then binds a subset of them to
 * SCPI commands. All parameter objects are created where the fields are declared, so
 * InitializeDataObjects only configures existing objects. SetScpis runs after it, so the commands
 * attach to parameters that already carry their final keys and limits.
 */
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    using System.ComponentModel;

    [DesignerCategory("")]
    public class DisplayParmsStateFactory : StateFactoryBase
    {
        IEnumParameter m_ViewType = new EnumParameter<ViewType>(true, null);
        IIntParameter m_ViewTypeNum = new IntParameter();
        IEnumParameter m_WindowFocusIQ = new EnumParameter<QuadWindowTypeEnum>(true, null);
        IEnumParameter m_WindowFocusFR = new EnumParameter<ChannelFreqResponseWindowTypeEnum>(true, null);
        IEnumParameter m_WindowFocusSF = new EnumParameter<SpectralFlatnessWindowTypeEnum>(true, null);
        protected IBooleanParameter m_GraticuleOn = new BooleanParameter();
        protected IBooleanParameter m_BarGraphOn = new BooleanParameter();
        IEnumParameter m_VecConstln = new EnumParameter<VecConstlnEnum>(true, null);
        IIntParameter m_StartCarrNum = new IntParameter();
        IIntParameter m_StopCarrNum = new IntParameter();
        IIntParameter m_TSIndex = new IntParameter();
        IIntParameter m_currentTSStart = new IntParameter();
        IIntParameter m_currentTSStop = new IntParameter();
        IDoubleParameter m_aperture = new DoubleParameter();

        /// <summary>
        /// Takes a data dictionary but builds exactly the same state as the parameterless
        /// constructor: both run InitializeDataObjects and then SetScpis.
        /// </summary>
        public DisplayParmsStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("DisplayParams")
        {
            this.InitializeDataObjects();

            this.SetScpis();
        }

        public DisplayParmsStateFactory()
            : base("DisplayParams")
        {
            this.InitializeDataObjects();

            this.SetScpis();
        }

        /// <summary>
        /// Every parameter gets its DefaultValue before Value is read from it, so each starts at
        /// its default. Swapping those two lines would copy whatever default the parameter held
        /// before.
        /// </summary>
        void InitializeDataObjects()
        {
            m_ViewType.Key = "DispViewType";
            m_ViewType.DefaultValue = ViewType.Polar;
            m_ViewType.Value = m_ViewType.DefaultValue;
            m_ViewType.SaveRecallType = (reSaveRecallType.Original);

            m_ViewTypeNum.Key = "DispViewTypeNum";
            // The numeric view index allows 0 through 6 and starts at 0. Nothing here ties it to
            // m_ViewType or its Polar default.
            m_ViewTypeNum.MinValue = 0;
            m_ViewTypeNum.MaxValue = 6;
            m_ViewTypeNum.DefaultValue = 0;
            m_ViewTypeNum.Value = 0;

            m_WindowFocusIQ.Key = "WindowFocus_IQ";
            m_WindowFocusIQ.DefaultValue = QuadWindowTypeEnum.MERVsCarrier;
            m_WindowFocusIQ.Value = m_WindowFocusIQ.DefaultValue;            
            m_WindowFocusIQ.SaveRecallType = (reSaveRecallType.Original);

            m_WindowFocusFR.Key = "WindowFocus_FR";
            m_WindowFocusFR.DefaultValue = ChannelFreqResponseWindowTypeEnum.AmpvsFreq;
            m_WindowFocusFR.Value = m_WindowFocusFR.DefaultValue;
            m_WindowFocusFR.SaveRecallType = (reSaveRecallType.Original);

            m_WindowFocusSF.Key = "WindowFocus_SF";
            m_WindowFocusSF.DefaultValue = SpectralFlatnessWindowTypeEnum.SpectralFlatnessControl;
            m_WindowFocusSF.Value = m_WindowFocusSF.DefaultValue;
            m_WindowFocusSF.SaveRecallType = (reSaveRecallType.Original);

            m_GraticuleOn.DisabledErrorMessage = "";
            m_GraticuleOn.FormatProvider = null;
            m_GraticuleOn.FormattedValue = "On";
            m_GraticuleOn.Key = "Evm Graticule On";
            m_GraticuleOn.SaveRecallType = (reSaveRecallType.Original);
            m_GraticuleOn.DefaultValue = true;
            m_GraticuleOn.Value = m_GraticuleOn.DefaultValue;
            m_GraticuleOn.WrapAround = true;

            m_BarGraphOn.DisabledErrorMessage = "";
            m_BarGraphOn.FormatProvider = null;
            m_BarGraphOn.FormattedValue = "On";
            m_BarGraphOn.Key = "Bar Graph On";
            m_BarGraphOn.SaveRecallType = reSaveRecallType.Original;
            m_BarGraphOn.DefaultValue = true;
            m_BarGraphOn.Value = m_BarGraphOn.DefaultValue;
            m_BarGraphOn.WrapAround = true;            

            // Unlike the neighbouring enum parameters, this one gets no SaveRecallType, so it
            // keeps whatever save/recall setting the parameter has by default.
            m_VecConstln.Key = "VecAndConstln";
            m_VecConstln.DefaultValue = VecConstlnEnum.Constln;
            m_VecConstln.Value = m_VecConstln.DefaultValue;

            m_StartCarrNum.Key = "Start Carrier Number";
            m_StartCarrNum.DisplayName = "Start Carrier Number";
            // Start defaults to the lowest carrier and stop to the highest, so the initial span
            // covers the whole -1538..1538 range: 3077 carrier numbers, counting zero. Both use an
            // RpgProvider step of 1 and a StepProvider step of 50.
            m_StartCarrNum.MinValue =  -1538;
            m_StartCarrNum.MaxValue = 1538;
            m_StartCarrNum.DefaultValue = m_StartCarrNum.MinValue;
            m_StartCarrNum.Value = m_StartCarrNum.DefaultValue;
            m_StartCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StartCarrNum.StepProvider = new ConstantStepProvider(50);

            m_StopCarrNum.Key = "Stop Carrier Number";
            m_StopCarrNum.DisplayName = "Stop Carrier Number";
            m_StopCarrNum.MinValue = -1538;
            m_StopCarrNum.MaxValue = 1538;
            m_StopCarrNum.DefaultValue = m_StopCarrNum.MaxValue;
            m_StopCarrNum.Value = m_StopCarrNum.DefaultValue;
            m_StopCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StopCarrNum.StepProvider = new ConstantStepProvider(50);

            m_TSIndex.Key = "Timeslot Index";
            m_TSIndex.DisplayName = "Timeslot Index";
            // Min and max are both 1, so 1 is the only value this index can hold, whatever step
            // sizes are set below.
            m_TSIndex.MinValue = 1;
            m_TSIndex.MaxValue = 1;
            m_TSIndex.DefaultValue = 1;
            m_TSIndex.Value = m_TSIndex.DefaultValue;
            m_TSIndex.RpgProvider = new ConstantStepProvider(1);
            m_TSIndex.StepProvider = new ConstantStepProvider(5);

            // The current timeslot start and stop accept 0 through 39 but default to 1. SetScpis
            // binds neither of them to a SCPI command.
            m_currentTSStart.Key = "Current TS Start";
            m_currentTSStart.MinValue = 0;
            m_currentTSStart.MaxValue = 39;
            m_currentTSStart.DefaultValue = 1;
            m_currentTSStart.Value = m_currentTSStart.DefaultValue;
            m_currentTSStart.SaveRecallType = (reSaveRecallType.Original);

            m_currentTSStop.Key = "Current TS Stop";
            m_currentTSStop.MinValue = 0;
            m_currentTSStop.MaxValue = 39;
            m_currentTSStop.DefaultValue = 1;
            m_currentTSStop.Value = m_currentTSStop.DefaultValue;
            m_currentTSStop.SaveRecallType = (reSaveRecallType.Original);

            // The aperture is limited to 0.1..50.0 and defaults to 1.0. It is formatted with one
            // decimal and a "%" suffix, so a value of 2.5 shows as 2.5%, while its accuracy is
            // fixed at two places.
            m_aperture.Key = "Aperture";
            m_aperture.MinValue = 0.1;
            m_aperture.MaxValue = 50.0;
            m_aperture.DefaultValue = 1.0;
            m_aperture.Value = m_aperture.DefaultValue;
            m_aperture.RpgProvider = new ConstantStepProvider(0.1);
            m_aperture.StepProvider = new ConstantStepProvider(1.0);
            m_aperture.FormatString = "{0:F1}";
            m_aperture.Accuracy = AccuracyFactory.Fixed(2);
            m_aperture.FormattedValueSuffix = "%";
            m_aperture.DisplayName = "Group Delay Aperture";
        }

        /// <summary>
        /// Only the bar graph, view, view number, carrier start/stop, timeslot index and aperture
        /// get commands here. Bracketed nodes such as [:STATe] follow the SCPI convention for
        /// optional keywords. The aperture is registered twice, under GDELay and under the GD
        /// alias, so both paths reach the same parameter.
        /// </summary>
        void SetScpis()
        {
            this.SetScpiCommand(m_BarGraphOn, ":DISPlay:EVM:CPRBar[:STATe]");
            this.SetScpiCommand(m_ViewType, ":DISPlay:EVM:VIEW1[:SELect]");
            this.SetScpiCommand(m_ViewTypeNum, ":DISPlay:EVM:VIEW1:NSELect");
            this.SetScpiCommand(m_StartCarrNum, ":DISPlay:EVM:CARRier:STARt");
            this.SetScpiCommand(m_StopCarrNum, ":DISPlay:EVM:CARRier:STOP");
            this.SetScpiCommand(m_TSIndex, ":DISPlay:EVM:TS:INDex");
            this.SetScpiCommand(m_aperture, ":DISPlay:EVM:GDELay:APERture");
            this.SetScpiCommandAlias(m_aperture, ":DISPlay:EVM:GD:APERture", true, true);
        }
    }
}
