/*
 * Sets up the display and diagnostic settings of a measurement state named "DisplayParams". These
 * cover the view selection, the group delay aperture, the graticule and bar graph toggles, the
 * carrier range, PLP selection, the constellation symbol-type flags, the MISO display type and two
 * diagnostic values. Each constructor first fills in every parameter's key, default, current
 * value, limits and step sizes, then binds most of the parameters to SCPI command paths. The
 * carrier range and PLP index limits are computed once from the "FFTSize" and "PLP Num" entries of
 * the data dictionary, so those entries must already hold values when the factory is built.
 */
using System;
using System.ComponentModel;

using Keysight.SA.Data;

using Agilent.TMFramework.InstrumentIO;

using InstConfiguration;

using BriroDor.Instrument.Shared;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// An empty designer category keeps the Visual Studio designer from opening this class as a
    /// designable component.
    /// </summary>
    [DesignerCategory("")]
    public class DisplayParamsStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Read only during initialization, to size the carrier range from "FFTSize" and the PLP
        /// index range from "PLP Num".
        /// </summary>
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        private IEnumParameter m_ViewType = new EnumParameter<ViewType>();
        private IIntParameter m_ViewTypeNum = new IntParameter();
        private IDoubleParameter m_aperture = new DoubleParameter();
        protected IBooleanParameter m_GraticuleOn = new BooleanParameter();
        protected IBooleanParameter m_BarGraphOn = new BooleanParameter();
        /// <summary>
        /// Number of carrier positions derived from the FFT size; it sets the upper limit of both
        /// carrier-number parameters.
        /// </summary>
        private int m_length;
        /// <summary>
        /// Window focus for the quad IQ layout, keyed separately from the frequency response focus
        /// below so both persist independently.
        /// </summary>
        private IEnumParameter m_WindowFocusIQ = new EnumParameter<QuadWindowTypeEnum>();
        private IEnumParameter m_WindowFocusFR = new EnumParameter<ChannelFreqResponseWindowTypeEnum>();
        private IIntParameter m_StartCarrNum = new IntParameter();
        private IIntParameter m_StopCarrNum = new IntParameter();
        private IIntParameter m_PLPID = new IntParameter();
        private IIntParameter m_PLPIndex = new IntParameter();
        private IBooleanParameter m_dataConstlnFlag = new BooleanParameter();
        private IBooleanParameter m_pilotConstlnFlag = new BooleanParameter();
        private IBooleanParameter m_L1PreConstlnFlag = new BooleanParameter();
        private IBooleanParameter m_L1PostConstlnFlag = new BooleanParameter();

        /// <summary>
        /// Unlike the other enum parameters, this one is built with explicit arguments, and its
        /// members are added one by one in InitializeDataObjects.
        /// </summary>
        private IEnumParameter m_MISODispType = new EnumParameter<MISOModeEnum>(false, null);
        private IDoubleParameter m_SamplingFrequency = new DoubleParameter();

        private IBooleanParameter m_needSaveRawData = new BooleanParameter();
        private IDoubleParameter m_MERDiffLimit = new DoubleParameter();


        /// <summary>
        /// Configures every parameter before binding commands to them, so each binding sees the
        /// final key and limits.
        /// </summary>
        public DisplayParamsStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("DisplayParams")
        {
            m_data = data;
            InitializeDataObjects();
            SetScpis();
        }
        /// <summary>
        /// Runs the same two-step setup as the other constructor, without a data dictionary
        /// argument.
        /// </summary>
        public DisplayParamsStateFactory()
            : base("DisplayParams")
        {
            InitializeDataObjects();
            SetScpis();
        }
        /// <summary>
        /// Most parameters follow the same pattern: key, default, then Value copied from the
        /// default, so a fresh state starts at its defaults. The ones marked Persistent take part
        /// in save and recall.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewType.Key = "DispViewType";
            m_ViewType.DefaultValue = ViewType.Polar; //It is "Evm Polar" in OFDM, but we need to share with amdm.
            m_ViewType.Value = m_ViewType.DefaultValue;
            m_ViewType.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_WindowFocusIQ.Key = "WindowFocus_IQ";
            m_WindowFocusIQ.DefaultValue = QuadWindowTypeEnum.MERVsCarrier;
            m_WindowFocusIQ.Value = m_WindowFocusIQ.DefaultValue;
            m_WindowFocusIQ.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_WindowFocusFR.Key = "WindowFocus_FR";
            m_WindowFocusFR.DefaultValue = BriroDor.Measurements.T2EVMMeasurement.ChannelFreqResponseWindowTypeEnum.AmpvsFreq;
            m_WindowFocusFR.Value = m_WindowFocusFR.DefaultValue;
            m_WindowFocusFR.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_ViewTypeNum.Key = "DispViewTypeNum";
            // Allows nine view numbers, 0 through 8.
            m_ViewTypeNum.MinValue = 0;
            m_ViewTypeNum.MaxValue = 8;
            m_ViewTypeNum.DefaultValue = 0;
            m_ViewTypeNum.Value = 0; //Each measurement will launch and try to override this anyway.  Just set it to avoid validation mechanism for an out-of-range value.

            m_aperture.Key = "Aperture";
            // Aperture is a percentage from 0.1 to 50. The knob moves it by 0.1 and the step keys
            // by 1. The default of 1 displays as "1.0%" through the F1 format and the "%" suffix.
            m_aperture.MinValue = 0.1;
            m_aperture.MaxValue = 50.0;
            m_aperture.DefaultValue = 1;
            m_aperture.Value = m_aperture.DefaultValue;
            m_aperture.RpgProvider = new ConstantStepProvider(0.1);
            m_aperture.StepProvider = new ConstantStepProvider(1);
            m_aperture.FormatString = "{0:F1}";
            m_aperture.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_aperture.FormattedValueSuffix = "%";
            m_aperture.DisplayName = "Group Delay Aperture";

            // FormattedValue is set to "On" to match the true default assigned a few lines below.
            m_GraticuleOn.DisabledErrorMessage = "";
            m_GraticuleOn.FormatProvider = null;
            m_GraticuleOn.FormattedValue = "On";
            m_GraticuleOn.Key = "Evm Graticule On";
            m_GraticuleOn.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;
            m_GraticuleOn.DefaultValue = true;
            m_GraticuleOn.Value = m_GraticuleOn.DefaultValue;
            m_GraticuleOn.WrapAround = true;

            m_BarGraphOn.DisabledErrorMessage = "";
            m_BarGraphOn.FormatProvider = null;
            m_BarGraphOn.FormattedValue = "On";
            m_BarGraphOn.Key = "Bar Graph On";
            m_BarGraphOn.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;
            m_BarGraphOn.DefaultValue = true;
            m_BarGraphOn.Value = m_BarGraphOn.DefaultValue;
            m_BarGraphOn.WrapAround = true;

            // Integer arithmetic multiplies before dividing, so no fraction is lost early. For
            // example, an FFTSize value of 1024 gives 1024 * 213 = 218112, then 218112 / 256 =
            // 852, plus 1 = 853 carriers. Convert.ToInt32 takes the numeric value of the enum held
            // in the "FFTSize" entry.
            m_length = Convert.ToInt32(m_data.SafeGet<IEnumParameter>("FFTSize").Value) * 213 / 256 + 1;

            m_StartCarrNum.Key = "StartCarrNum";
            m_StartCarrNum.DisplayName = "Start Carrier Number";
            m_StartCarrNum.MinValue = 0;
            // Carriers are numbered from zero, so with 853 carriers the valid range is 0 through
            // 852.
            m_StartCarrNum.MaxValue = m_length - 1;
            m_StartCarrNum.DefaultValue = m_StartCarrNum.MinValue;
            m_StartCarrNum.Value = m_StartCarrNum.DefaultValue;
            m_StartCarrNum.RpgProvider = new ConstantStepProvider(1);
            // The knob moves one carrier at a time, and the step keys jump by 50.
            m_StartCarrNum.StepProvider = new ConstantStepProvider(50);

            m_StopCarrNum.Key = "StopCarrNum";
            m_StopCarrNum.DisplayName = "Stop Carrier Number";
            // The stop minimum is taken from the start value as it stands here (0), and the
            // default stop is the last carrier. A new state therefore shows the whole carrier
            // range.
            m_StopCarrNum.MinValue = m_StartCarrNum.Value;
            m_StopCarrNum.MaxValue = m_length - 1;
            m_StopCarrNum.DefaultValue = m_StopCarrNum.MaxValue;
            m_StopCarrNum.Value = m_StopCarrNum.DefaultValue;
            m_StopCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StopCarrNum.StepProvider = new ConstantStepProvider(50);

            m_PLPID.Key = "PLPID";
            m_PLPID.DisplayName = "PLP ID";
            m_PLPID.MinValue = 0;
            // PLP IDs span the range of one byte, 0 to 255.
            m_PLPID.MaxValue = 255;
            m_PLPID.DefaultValue = m_PLPID.MinValue;
            m_PLPID.Value = m_PLPID.DefaultValue;
            m_PLPID.RpgProvider = new ConstantStepProvider(1);
            m_PLPID.StepProvider = new ConstantStepProvider(1);

            m_PLPIndex.Key = "PLPIndex";
            m_PLPIndex.DisplayName = "PLP Index";
            m_PLPIndex.MinValue = 0;
            // The index is zero-based over the PLP count. For example, a "PLP Num" of 3 allows
            // indices 0 through 2.
            m_PLPIndex.MaxValue = m_data.SafeGet<IIntParameter>("PLP Num").Value - 1;
            m_PLPIndex.DefaultValue = m_PLPIndex.MinValue;
            m_PLPIndex.Value = m_PLPIndex.DefaultValue;
            m_PLPIndex.RpgProvider = new ConstantStepProvider(1);
            m_PLPIndex.StepProvider = new ConstantStepProvider(1);

            // The four constellation flags below all default to true, so data, pilot, L1 pre and
            // L1 post symbols all start enabled, and each flag is saved with the state.
            m_dataConstlnFlag.Key = "DataConstlnFlag";
            m_dataConstlnFlag.DisplayName = "DataConstlnFlag";
            m_dataConstlnFlag.DefaultValue = true;
            m_dataConstlnFlag.Value = m_dataConstlnFlag.DefaultValue;
            m_dataConstlnFlag.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_pilotConstlnFlag.Key = "PilotConstlnFlag";
            m_pilotConstlnFlag.DisplayName = "PilotConstlnFlag";
            m_pilotConstlnFlag.DefaultValue = true;
            m_pilotConstlnFlag.Value = m_pilotConstlnFlag.DefaultValue;
            m_pilotConstlnFlag.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_L1PreConstlnFlag.Key = "L1PreConstlnFlag";
            m_L1PreConstlnFlag.DisplayName = "L1PreConstlnFlag";
            m_L1PreConstlnFlag.DefaultValue = true;
            m_L1PreConstlnFlag.Value = m_L1PreConstlnFlag.DefaultValue;
            m_L1PreConstlnFlag.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_L1PostConstlnFlag.Key = "L1PostConstlnFlag";
            m_L1PostConstlnFlag.DisplayName = "L1PostConstlnFlag";
            m_L1PostConstlnFlag.DefaultValue = true;
            m_L1PostConstlnFlag.Value = m_L1PostConstlnFlag.DefaultValue;
            m_L1PostConstlnFlag.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_MISODispType.Key = "MISODispType";
            // Each member pairs a MISOModeEnum value with a display label, a short name and a
            // number (1, 2 or 3).
            m_MISODispType.Members.Add(new EnumMemberInfo(MISOModeEnum.Tx1Only, "Tx1 Only", "TX1", 1, true, true));
            m_MISODispType.Members.Add(new EnumMemberInfo(MISOModeEnum.Tx2Only, "Tx2 Only", "TX2", 2, true, true));
            m_MISODispType.Members.Add(new EnumMemberInfo(MISOModeEnum.Tx1_Tx2, "Tx1 + Tx2", "TX1TX2", 3, true, true));
            // The combined Tx1 + Tx2 view is the starting selection.
            m_MISODispType.DefaultValue = MISOModeEnum.Tx1_Tx2;
            m_MISODispType.Value = m_MISODispType.DefaultValue;
            m_MISODispType.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            // Only the key is assigned here; no default, limits or save/recall type are set for
            // this parameter in this method.
            m_SamplingFrequency.Key = "SamplingFrequency";

            m_needSaveRawData.Key = "NeedSaveRawData";
            m_needSaveRawData.DisplayName = "NeedSaveRawData";
            // Defaults to false, so a new state starts with raw data saving off.
            m_needSaveRawData.DefaultValue = false;
            m_needSaveRawData.Value = m_needSaveRawData.DefaultValue;
            m_needSaveRawData.SaveRecallType = BriroDor.InstInterfaces.StateItem.StateItemTypes.Persistent;

            m_MERDiffLimit.Key = "MERDiffLimit";
            // MER difference limit ranges from 0 to 30 and starts at 5.
            m_MERDiffLimit.MinValue = 0;
            m_MERDiffLimit.MaxValue = 30;
            m_MERDiffLimit.DefaultValue = 5;
            m_MERDiffLimit.Value = m_MERDiffLimit.DefaultValue;
        }
        /// <summary>
        /// Every path is built from a ":DISPlay:" or ":DIAGnostic:" root plus the shared subsystem
        /// name. For example, the bar graph path resolves to ":DISPlay:EVMTtwo:GIRBar[:STATe]".
        /// Square brackets follow the SCPI convention for optional keywords.
        /// </summary>
        private void SetScpis() //Currently all view types use the same ScpiRoot so there is no way to differentiate between VTs here
        {
            string scpiSys = "EVMTtwo";
            SetScpiCommand(m_BarGraphOn, ":DISPlay:" + scpiSys + ":GIRBar[:STATe]"); 
            SetScpiCommand(m_ViewType, ":DISPlay:" + scpiSys + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewTypeNum, ":DISPlay:" + scpiSys + ":VIEW1:NSELect");
            SetScpiCommand(m_StartCarrNum, ":DISPlay:" + scpiSys + ":CARRier:STARt");
            SetScpiCommand(m_StopCarrNum, ":DISPlay:" + scpiSys + ":CARRier:STOP");
            SetScpiCommand(m_PLPID, ":DISPlay:" + scpiSys + ":IDPLp");
            SetScpiCommand(m_dataConstlnFlag, ":DISPlay:" + scpiSys + ":DTYPe:DATA[:STATe]");
            SetScpiCommand(m_pilotConstlnFlag, ":DISPlay:" + scpiSys + ":DTYPe:PILot[:STATe]");
            SetScpiCommand(m_L1PreConstlnFlag, ":DISPlay:" + scpiSys + ":DTYPe:L1Signalling:PRE[:STATe]");
            SetScpiCommand(m_L1PostConstlnFlag, ":DISPlay:" + scpiSys + ":DTYPe:L1Signalling:POST[:STATe]");
            SetScpiCommand(m_MISODispType, ":DISPlay:" + scpiSys + ":MISO:TYPE");

            // These two settings go under the diagnostic subtree rather than the display subtree.
            SetScpiCommand(m_needSaveRawData, ":DIAGnostic:" + scpiSys + ":SDATa:STATe");
            SetScpiCommand(m_MERDiffLimit, ":DIAGnostic:" + scpiSys + ":MERDiff");

            SetScpiCommand(m_aperture, ":DISPlay:" + scpiSys + ":GDELay:APERture");
            // Registers ":GD:APERture" as a second spelling of the same aperture command, so
            // either path reaches m_aperture.
            SetScpiCommandAlias(m_aperture, ":DISPlay:" + scpiSys + ":GD:APERture", true, true);
        }
    }

}
