using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Class that implements a factory to create setup parameters for LTE TDD CEVM measurements.
    /// StateFactoryBase automatically creates commands/queries/readbacks on every parameter of the 'master StringListSource' tool.
    /// Specific parameters should be created in the derived factory class.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TddLteCevmSetupStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Constructor, which creates the parameters and registers it into the designated data store.
        /// </summary>
        /// <param name="scpiRoot">SCPI namespace</param>
        /// <param name="isLteAdvanced">if LTE advanced measurement</param>
        public TddLteCevmSetupStateFactory(string scpiRoot, bool isLteAdvanced, BriroDor.Application.IMeasurement meas = null, bool isMsr = false)
            : base("TddLteCevmSetupStateFactory")
        {
            // Every command path below is built under the optional SENSe root followed by the
            // caller's SCPI namespace.
            string fullScpiRoot = "[:SENSe]:" + scpiRoot;

            // create parameters

            // DL UL Configuration
            if (isMsr)
            {
                m_UlDlAllocation = LteCevmSetupStateFactory.CreateEnumParam<LteUlDlAllocationType>("DemodLTEUlDlAllocation",
                    TddLteNameStringModeSetupDisp.UlDlAllocationDisp, LteUlDlAllocationType.Alloc0);
                SetScpiCommand(m_UlDlAllocation, fullScpiRoot + ":RADio:STANdard:ULDL");

                // Downlink Guard Period and Uplink Transmit Length
                m_DwGPUpLengthConfig = LteCevmSetupStateFactory.CreateEnumParam<LteDwGPUpConfigType>("DemodLTEDwGPUpLengthConfig",
                    TddLteNameStringModeSetupDisp.DwGPUpLengthConfigDisp, LteDwGPUpConfigType.Config0);
                SetScpiCommand(m_DwGPUpLengthConfig, fullScpiRoot + ":RADio:STANdard:DGPU");
            }
            // DL, PHICH Demodulation
            m_PhichMiDefinition = LteCevmSetupStateFactory.CreateEnumParam<LtePhichMiDef>("DemodLTEPhichMiDefinition", "DL, PHICH Mi Definition",
                                                                                LtePhichMiDef.Standard);
            SetScpiCommand(m_PhichMiDefinition, fullScpiRoot + ":DLINk:PROFile:PHICh:MIDefinition");

            // Multi-Frame Analysis Enable or Disable
            m_MultiFrameAnalysisEnabled = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTETwoFrameAnalysisEnabled", "Multi-Frame Analysis Enable ", false);
            SetScpiCommand(m_MultiFrameAnalysisEnabled, fullScpiRoot + ":PROFile:MFANalysis");

            // Opposite Direction Present
            m_OppositeDirectionPresent = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEOppDirectionPresent", "Opposite Direction Present", false);
            SetScpiCommand(m_OppositeDirectionPresent, fullScpiRoot + ":ODACtive");

            // 2_DL, U, Frame Index Array
            m_DlUserFrameIndexArray = LteCevmSetupStateFactory.CreateEnumParamArray<LteFrameIndexNum>("DemodLTE_DL_U_FrameIndex_Array", "DL User, Frame Index",
                                                                                            50, LteFrameIndexNum.Frame0);
            // The trailing false argument differs from the scalar commands, so array commands are
            // registered with that flag cleared.
            SetScpiCommand(m_DlUserFrameIndexArray, fullScpiRoot + ":DLINk:PROFile:USER<" +
                50 + ">:PDSCh:FINDex", false);
            // 3_DL, U, Frame index couple
            m_DlUserFrameIndexCoupleArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodLTE_DL_U_FrameIndexCpl_Array", "DL User, Frame Index Couple",
                                                                                    50, true);
            SetScpiCommand(m_DlUserFrameIndexCoupleArray, fullScpiRoot + ":DLINk:PROFile:USER<" +
                50 + ">:PDSCh:FINDex:COUPle", false);

            // 3_1_DL, Alloc, frame indexs
            LteFrameIndexNum[] tmpFromatIndexElements = new LteFrameIndexNum[250];
            for (int i = 0; i < tmpFromatIndexElements.Length; i++)
            {
                tmpFromatIndexElements[i] = LteFrameIndexNum.Frame0;
            }
            ListValue tmpFormatIndexListValue = new ListValue(tmpFromatIndexElements);
            // This element parameter only defines the type of each list item; it is not itself
            // registered as a command.
            IEnumParameter tmpFrameIndexEnumParam = LteCevmSetupStateFactory.CreateEnumParam<LteFrameIndexNum>("tmpFrameIndexElement", "",
                                                                                               LteFrameIndexNum.Frame0);
            // The allocation frame index array gets no SCPI command here, so it can be reached
            // only through its key.
            m_DlAllocFrameIndex = LteCevmSetupStateFactory.CreateListParameterArray("DemodLTE_DL_U_Alloc_FrameIndex_Array", "DL User, Alloc Frame Index", 50,
                tmpFrameIndexEnumParam, tmpFormatIndexListValue);

            // 4_1_UL, Auto, PRACH Sync Resource
            m_UlAutoPrachSyncResource = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_UL_U1_PRACH_SyncResource", "UL Auto, PRACH Sync Resource",
                                                                           0, 5, 0, 1);
            SetScpiCommand(m_UlAutoPrachSyncResource, fullScpiRoot + ":ULINk:PROFile:AUTO:PRACh:SRESource");
            // 4_2_UL, U,  PRACH Sync Resource Array,
            m_UlUserPrachSyncResourceArray = LteCevmSetupStateFactory.CreateIntParamArray("DemodLTE_UL_U_PRACH_SyncResource_Array", "UL User, Sync Resource", 50,
                                                                     0, 5, 0, 1);
            SetScpiCommand(m_UlUserPrachSyncResourceArray, fullScpiRoot + ":ULINk:PROFile:USER<" +
            50 + ">:PRACh:SRESource", false);
            // 5_1_UL, Auto, SRS MaxUpPTS
            m_UlAutoSRSMaxUpPTS = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTE_Auto_UL_U1_SRS_MaxUpPTS", "UL Auto, SRS MaxUpPTS", false);
            SetScpiCommand(m_UlAutoSRSMaxUpPTS, fullScpiRoot + ":ULINk:PROFile:AUTO:SRS:MUPTs");
            // 5_2_UL, Auto, SRS Nra Slot 1
            m_UlAutoSRSNraS1 = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_UL_U1_SRS_NraS1", "UL Auto,SRS Nra for Slot1", 0, 6, 0, 1);
            SetScpiCommand(m_UlAutoSRSNraS1, fullScpiRoot + ":ULINk:PROFile:AUTO:SRS:NRA:SONe");
            // 5_3_UL, Auto, SRS Nra Slot 6
            m_UlAutoSRSNraS6 = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_UL_U1_SRS_NraS6", "UL Auto, SRS Nra for Slot6", 0, 6, 0, 1);
            SetScpiCommand(m_UlAutoSRSNraS6, fullScpiRoot + ":ULINk:PROFile:AUTO:SRS:NRA:SSIX");
            // 5_4_UL, U, SRS MaxUpPTS Array,
            m_UlUserSRMaxUpPTSArray = LteCevmSetupStateFactory.CreateBoolParamArray("DemodLTE_UL_U_SRS_MaxUpPTS_Array", "UL User, SRS MaxUpPTS", 50,
                                                                        false);
            SetScpiCommand(m_UlUserSRMaxUpPTSArray, fullScpiRoot + ":ULINk:PROFile:USER<" +
                50 + ">:SRS:MUPTs", false);
            // 5_5_UL, U, SRS Nra S1 Array, 
            m_UlUserSRSNraS1Array = LteCevmSetupStateFactory.CreateIntParamArray("DemodLTE_UL_U_SRS_NraS1_Array", "UL User,SRS Nra for Slot1", 50, 0, 6, 0,
                                                        1);
            SetScpiCommand(m_UlUserSRSNraS1Array, fullScpiRoot + ":ULINk:PROFile:USER<" +
                50 + ">:SRS:NRA:SONe", false);
            // 5_6_UL, U, SRS Nra S6 Array,
            m_UlUserSRSNraS6Array = LteCevmSetupStateFactory.CreateIntParamArray("DemodLTE_UL_U_SRS_NraS6_Array", "UL User, SRS Nra for Slot6", 50, 0, 6, 0,
                                                        1);
            SetScpiCommand(m_UlUserSRSNraS6Array, fullScpiRoot + ":ULINk:PROFile:USER<" +
                50 + ">:SRS:NRA:SSIX", false);
        }

        /// <summary>
        /// Property to access the ScpiExtender managed by the DataFactoryBase.
        /// </summary>
        public ScpiExtender ScpiExtender
        {
            // This exposes the base class extender so callers can attach further commands under
            // this factory.
            get { return _scpiExtender; }
        }

        #region Member data

#pragma warning disable 414

        // ---------- DL, UL Configuration -----------
        // UL / DL Allocation
        IEnumParameter m_UlDlAllocation;
        // Downlink Guard Period and Uplink Transmit Length
        IEnumParameter m_DwGPUpLengthConfig;
        // ---------- DL, PHICH Demodulation -----------
        // PHICH Mi Definition
        IEnumParameter m_PhichMiDefinition;
        // ------------ Multi-frame Analysis ------------
        // Multi-frame Analysis Enable or Disable
        IBooleanParameter m_MultiFrameAnalysisEnabled;
        // DL User, Frame Index
        IEnumParameterArray m_DlUserFrameIndexArray;
        // DL User, Frame Index Couple
        IBooleanParameterArray m_DlUserFrameIndexCoupleArray;
        // DL User, Alloc Frame Index
        IListParameterArray m_DlAllocFrameIndex;
        // ------------ opposite direction present ----------
        // Opposite Direction Present
        IBooleanParameter m_OppositeDirectionPresent;
        // ------------ PRACH Sync Resource Index ----------
        // UL Auto, PRACH Sync Resource
        IIntParameter m_UlAutoPrachSyncResource;
        // UL User, Sync Resource Array
        IIntParameterArray m_UlUserPrachSyncResourceArray;
        // ------------ SRS MaxUpPTS and Nra ----------
        // UL Auto, SRS MaxUpPTS
        IBooleanParameter m_UlAutoSRSMaxUpPTS;
        // UL Auto, SRS Nra for S1
        IIntParameter m_UlAutoSRSNraS1;
        // UL Auto, SRS Nra for S6
        IIntParameter m_UlAutoSRSNraS6;
        // UL User, SRS MaxUpPTS Array
        IBooleanParameterArray m_UlUserSRMaxUpPTSArray;
        // UL User,  SRS Nra for S1 Array
        IIntParameterArray m_UlUserSRSNraS1Array;
        // UL User, SRS Nra for S6 Array
        IIntParameterArray m_UlUserSRSNraS6Array;

        #endregion

        /// <summary>
        /// This field is not referenced anywhere in this class.
        /// </summary>
        private static FixedAccuracy m_FixedAccuracy3 = AccuracyFactory.Fixed(3);
    }

    /// <summary>
    /// These display strings are shared with the create calls above, so renaming one changes the
    /// shown name of the matching parameter.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TddLteNameStringModeSetupDisp
    {
        #region String Mode Setup Names

        // 1_DL, UL Configurations
        public static readonly string UlDlAllocationDisp = "DLUL, Allocation";                                              // DL UL Configuration
        public static readonly string DwGPUpLengthConfigDisp = "DwGPUp, Config Type";                                       // Downlink Guard Period and Uplink Transmit Length
        #endregion
    }
}
