using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
#pragma warning disable 1587
namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class ResultsStateFactory: BriroDor.Application.StateFactoryBase
    {
        #region Private Members
        private DigitalCATVEvmMeasurement m_evmMeas=null;
        
        private IBooleanParameter m_IsResultsUpdated = new BooleanParameter();
        private IDoubleParameter m_EvmRms = new DoubleParameter();
        private IDoubleParameter m_EvmPk = new DoubleParameter();
        private IIntParameter m_EvmPkPos = new IntParameter();
        private IDoubleParameter m_MerRms = new DoubleParameter();
        private IDoubleParameter m_MerPk = new DoubleParameter();
        private IIntParameter m_MerPkPos = new IntParameter();
        private IDoubleParameter m_MagErrRms = new DoubleParameter();
        private IDoubleParameter m_MagErrPk = new DoubleParameter();
        private IIntParameter m_MagErrPkPos = new IntParameter();
        private IDoubleParameter m_PhaseErrRms = new DoubleParameter();
        private IDoubleParameter m_PhaseErrPk = new DoubleParameter();
        private IIntParameter m_PhaseErrPkPos = new IntParameter();
        private IDoubleParameter m_FreqErr = new DoubleParameter();
        private IDoubleParameter m_IqOffset = new DoubleParameter();
        private IDoubleParameter m_QuadErr = new DoubleParameter();
        private IDoubleParameter m_GainErr = new DoubleParameter();
        private IDoubleParameter m_SNR = new DoubleParameter();
        
        private IDoubleParameter m_ChannelPower = new DoubleParameter();
        private IDoubleParameter m_ClkErr = new DoubleParameter();
        private IDoubleParameter m_actAcqSampleInterval = new DoubleParameter();

        private SAListParameterArray<float> m_ResultsVectors = new SAListParameterArray<float>();


        private SAListParameter<float> m_IqRawDataV;
        private SAListParameter<float> m_IqMeasDataV;
        private SAListParameter<float> m_IqRefMeasDataV;
        private SAListParameter<float> m_EvmV;
        private SAListParameter<float> m_MagErrV;
        private SAListParameter<float> m_PhaseErrV;
        private SAListParameter<float> m_AmpVsFreqV;
        private SAListParameter<float> m_PhaseVsFreqV;
        private SAListParameter<float> m_GroupDelayVsFreqV;
        private SAListParameter<float> m_CIRAmpVsTimeV;
        private SAListParameter<float> m_MerV;

        private SAListParameterArray<float> m_InvalidResults = new SAListParameterArray<float>();

        private IDoubleParameter m_BitErrCountAfterRS = new DoubleParameter();
        private IDoubleParameter m_BitErrCountBeforeRS = new DoubleParameter();
        private IDoubleParameter m_BERBeforeRS = new DoubleParameter();
        private IDoubleParameter m_BERAfterRS = new DoubleParameter();
        private IDoubleParameter m_BitNumberBeforeRS = new DoubleParameter();
        private IDoubleParameter m_BitNumberAfterRS = new DoubleParameter();
        private IDoubleParameter m_PacketCountBeforeRS = new DoubleParameter();
        private IDoubleParameter m_PacketErrCountAfterRS = new DoubleParameter();
        private IDoubleParameter m_PacketErrorRatio = new DoubleParameter();
        private IIntParameter m_InterleaverControlWord = new IntParameter();
        #endregion


        #region Constructors & Destructors
        /// <summary>
        ///  Constructor with Data Dictionary
        /// </summary>
        public ResultsStateFactory(DigitalCATVEvmMeasurement meas, BriroDor.InstInterfaces.IDataDictionary data):base("ResultsStateFactory")
        {
            m_evmMeas = meas;
            InitializeDataObjects();
        }

        /// <summary>
        /// Constructor for use in a custom state
        /// </summary>
        public ResultsStateFactory()
        {
            InitializeDataObjects();
        }

        /// <summary>
        /// Initializes all of the rri data objects.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ResultsVectors = new SAListParameterArray<float>();
            m_ResultsVectors.Key = "MeasReadFetchResults";
            m_ResultsVectors.Size = 11;
            ((Keysight.SA.Data.ISetting)m_ResultsVectors).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;


            m_InvalidResults = new SAListParameterArray<float>();
            m_InvalidResults.Key = "MeasReadFetchInvalidResults";
            m_InvalidResults.Size = 11;
            ((Keysight.SA.Data.ISetting)m_InvalidResults).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            
            SAListValue<float> invalidValue = new SAListValue<float>(new float[] { float.NaN });
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.IqRawDataV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.IqRefMeasDataV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.IqMeasDataV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.EvmV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.MagErrV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.PhaseErrV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.AmpVsFreqV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.PhaseVsFreqV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.GroupDelayVsFreqV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.CIRAmpVsTimeV].Value = invalidValue;
            m_InvalidResults[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.MerV].Value = invalidValue;
            

            m_IqRawDataV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.IqRawDataV];
            m_IqMeasDataV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.IqMeasDataV];
            m_EvmV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.EvmV];
            m_MagErrV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.MagErrV];
            m_PhaseErrV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.PhaseErrV];
            m_AmpVsFreqV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.AmpVsFreqV];
            m_PhaseVsFreqV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.PhaseVsFreqV];
            m_GroupDelayVsFreqV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.GroupDelayVsFreqV];
            m_CIRAmpVsTimeV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.CIRAmpVsTimeV];
            m_MerV = m_ResultsVectors[(int)DigitalCATVEvmMeasurement.StmEvmMeasurementEnum.MerV];
            
            m_IsResultsUpdated.Key = "IsResultsUpdated";
            m_IsResultsUpdated.DefaultValue = false;
            m_IsResultsUpdated.Value = m_IsResultsUpdated.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_IsResultsUpdated).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_EvmRms.Key = "ResEvmRms";
            m_EvmRms.FormatString = "{0:F2}";
            m_EvmRms.DefaultValue = -999d;
            m_EvmRms.Value = m_EvmRms.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_EvmRms).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_EvmRms.NanAllowed = true;

            m_EvmPk.Key = "ResEvmPk";
            m_EvmPk.FormatString = "{0:F2}";
            m_EvmPk.DefaultValue = -999d;
            m_EvmPk.Value = m_EvmPk.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_EvmPk).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_EvmPk.NanAllowed = true;

            m_EvmPkPos.Key = "ResEvmPkPos";
            m_EvmPkPos.FormatString = "{0:D}";
            m_EvmPkPos.DefaultValue = -999;
            m_EvmPkPos.Value = m_EvmPkPos.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_EvmPkPos).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;



            m_MerRms.Key = "ResMerRms";
            m_MerRms.FormatString = "{0:F2}";
            m_MerRms.DefaultValue = -999d;
            m_MerRms.Value = m_MerRms.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_MerRms).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_MerRms.NanAllowed = true;

            m_MerPk.Key = "ResMerPk";
            m_MerPk.FormatString = "{0:F2}";
            m_MerPk.DefaultValue = -999d;
            m_MerPk.Value = m_MerPk.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_MerPk).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_MerPk.NanAllowed = true;

            m_MerPkPos.Key = "ResMerPkPos";
            m_MerPkPos.FormatString = "{0:D}";
            m_MerPkPos.DefaultValue = -999;
            m_MerPkPos.Value = m_MerPkPos.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_MerPkPos).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;


            m_MagErrRms.Key = "ResMagErrRms";
            m_MagErrRms.FormatString = "{0:F2}";
            m_MagErrRms.DefaultValue = -999d;
            m_MagErrRms.Value = m_MagErrRms.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_MagErrRms).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_MagErrRms.NanAllowed = true;

            m_MagErrPk.Key = "ResMagErrPk";
            m_MagErrPk.FormatString = "{0:F2}";
            m_MagErrPk.DefaultValue = -999d;
            m_MagErrPk.Value = m_MagErrPk.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_MagErrPk).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_MagErrPk.NanAllowed = true;

            m_MagErrPkPos.Key = "ResMagErrPkPos";
            m_MagErrPkPos.FormatString = "{0:D}";
            m_MagErrPkPos.DefaultValue = -999;
            m_MagErrPkPos.Value = m_MagErrPkPos.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_MagErrPkPos).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;


            m_PhaseErrRms.Key = "ResPhaseErrRms";
            m_PhaseErrRms.FormatString = "{0:F2}";
            m_PhaseErrRms.DefaultValue = -999d;
            m_PhaseErrRms.Value = m_PhaseErrRms.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_PhaseErrRms).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_PhaseErrRms.NanAllowed = true;

            m_PhaseErrPk.Key = "ResPhaseErrPk";
            m_PhaseErrPk.FormatString = "{0:F2}";
            m_PhaseErrPk.DefaultValue = -999d;
            m_PhaseErrPk.Value = m_PhaseErrPk.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_PhaseErrPk).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_PhaseErrPk.NanAllowed = true;

            m_PhaseErrPkPos.Key = "ResPhaseErrPkPos";
            m_PhaseErrPkPos.FormatString = "{0:D}";
            m_PhaseErrPkPos.DefaultValue = -999;
            m_PhaseErrPkPos.Value = m_PhaseErrPkPos.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_PhaseErrPkPos).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;


            m_FreqErr.Key = "ResFreqErr";
            m_FreqErr.FormatString = "{0:F2}";
            m_FreqErr.DefaultValue = -999d;
            m_FreqErr.Value = m_FreqErr.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_FreqErr).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_FreqErr.NanAllowed = true;

            m_IqOffset.Key = "ResIqOffset";
            m_IqOffset.FormatString = "{0:F2}";
            m_IqOffset.DefaultValue = -999d;
            m_IqOffset.Value = m_IqOffset.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_IqOffset).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_IqOffset.NanAllowed = true;

            m_QuadErr.Key = "ResQuadErr";
            m_QuadErr.FormatString = "{0:F3}";
            m_QuadErr.DefaultValue = -999d;
            m_QuadErr.Value = m_QuadErr.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_QuadErr).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_QuadErr.NanAllowed = true;

            m_GainErr.Key = "ResGainImb";
            m_GainErr.FormatString = "{0:F3}";
            m_GainErr.DefaultValue = -999d;
            m_GainErr.Value = m_GainErr.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_GainErr).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_GainErr.NanAllowed = true;

            m_SNR.Key = "ResSNR";
            m_SNR.FormatString = "{0:F2}";
            m_SNR.DefaultValue = -999d;
            m_SNR.Value = m_SNR.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_SNR).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_SNR.NanAllowed = true;

            m_ClkErr.Key = "ResClkErr";
            m_ClkErr.FormatString = "{0:F2}";
            m_ClkErr.DefaultValue = -999d;
            m_ClkErr.Value = m_FreqErr.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_ClkErr).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_ClkErr.NanAllowed = true;


            m_ChannelPower.FormatString = "{0:F2}";           
            m_ChannelPower.Key = "ResChannelPower";
            m_ChannelPower.FormattedValueSuffix = "dBm";
            ((Keysight.SA.Data.ISetting)m_ChannelPower).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_ChannelPower.NanAllowed = true;

            m_IqRawDataV.Key = "ResIqRawDataV";
            ((Keysight.SA.Data.ISetting)m_IqRawDataV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_IqMeasDataV.Key = "ResIqMeasDataV";
            ((Keysight.SA.Data.ISetting)m_IqMeasDataV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;
            m_IqRefMeasDataV = new SAListParameter<float>();
            m_IqRefMeasDataV.Key = "ResIqRefMeasDataV";
            ((Keysight.SA.Data.ISetting)m_IqRefMeasDataV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_EvmV.Key = "ResEvmV";
            ((Keysight.SA.Data.ISetting)m_EvmV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_MagErrV.Key = "ResMagErrV";
            ((Keysight.SA.Data.ISetting)m_MagErrV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_PhaseErrV.Key = "ResPhaseErrV";
            ((Keysight.SA.Data.ISetting)m_PhaseErrV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_AmpVsFreqV.Key = "ResAmpVsFreqV";
            ((Keysight.SA.Data.ISetting)m_AmpVsFreqV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_PhaseVsFreqV.Key = "ResPhaseVsFreqV";
            ((Keysight.SA.Data.ISetting)m_PhaseVsFreqV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_GroupDelayVsFreqV.Key = "ResGroupDelayVsFreqV";
            ((Keysight.SA.Data.ISetting)m_GroupDelayVsFreqV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_CIRAmpVsTimeV.Key = "ResChannelResponseV";
            ((Keysight.SA.Data.ISetting)m_CIRAmpVsTimeV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;
            
            m_MerV.Key = "ResMerV";
            ((Keysight.SA.Data.ISetting)m_MerV).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;


            m_BitErrCountAfterRS.Key = "ResBitErrCountAfterRS";
            m_BitErrCountAfterRS.FormatString = "{0:E2}";
            m_BitErrCountAfterRS.DefaultValue = 0d;
            m_BitErrCountAfterRS.Value = m_BitErrCountAfterRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_BitErrCountAfterRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_BitErrCountAfterRS.NanAllowed = true;

            m_BitErrCountBeforeRS.Key = "ResBitErrCountBeforeRS";
            m_BitErrCountBeforeRS.FormatString = "{0:E2}";
            m_BitErrCountBeforeRS.DefaultValue = 0d;
            m_BitErrCountBeforeRS.Value = m_BitErrCountBeforeRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_BitErrCountBeforeRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_BitErrCountBeforeRS.NanAllowed = true;

            m_BERBeforeRS.Key = "ResBERBeforeRS";
            m_BERBeforeRS.FormatString = "{0:E2}";
            m_BERBeforeRS.DefaultValue = 0d;
            m_BERBeforeRS.Value = m_BERBeforeRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_BERBeforeRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_BERBeforeRS.NanAllowed = true;

            m_BERAfterRS.Key = "ResBERAfterRS";
            m_BERAfterRS.FormatString = "{0:E2}";
            m_BERAfterRS.DefaultValue = 0d;
            m_BERAfterRS.Value = m_BERAfterRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_BERAfterRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_BERAfterRS.NanAllowed = true;

            m_BitNumberBeforeRS.Key = "ResBitNumberBeforeRS";
            m_BitNumberBeforeRS.FormatString = "{0:E2}";
            m_BitNumberBeforeRS.DefaultValue = 0d;
            m_BitNumberBeforeRS.Value = m_BitNumberBeforeRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_BitNumberBeforeRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_BitNumberBeforeRS.NanAllowed = true;

            m_BitNumberAfterRS.Key = "ResBitNumberAfterRS";
            m_BitNumberAfterRS.FormatString = "{0:E2}";
            m_BitNumberAfterRS.DefaultValue = 0d;
            m_BitNumberAfterRS.Value = m_BitNumberAfterRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_BitNumberAfterRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.SaveRecallTypes.
                                     DoNotSave;

            m_BitNumberAfterRS.NanAllowed = true;

            m_InterleaverControlWord.Key = "ResInterleaverControlWord";
            m_InterleaverControlWord.FormatString = "{0:D}";
            m_InterleaverControlWord.DefaultValue = -1;
            m_InterleaverControlWord.Value = m_InterleaverControlWord.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_InterleaverControlWord).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.
                                     SaveRecallTypes.
                                     DoNotSave;

            m_PacketCountBeforeRS.Key = "ResPacketCountBeforeRS";
            m_PacketCountBeforeRS.FormatString = "{0:E2}";
            m_PacketCountBeforeRS.DefaultValue = 0d;
            m_PacketCountBeforeRS.Value = m_PacketCountBeforeRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_PacketCountBeforeRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.
                                     SaveRecallTypes.
                                     DoNotSave;

            m_PacketCountBeforeRS.NanAllowed = true;

            m_PacketErrCountAfterRS.Key = "ResPacketErrCountAfterRS";
            m_PacketErrCountAfterRS.FormatString = "{0:E2}";
            m_PacketErrCountAfterRS.DefaultValue = 0d;
            m_PacketErrCountAfterRS.Value = m_PacketErrCountAfterRS.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_PacketErrCountAfterRS).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.
                                     SaveRecallTypes.
                                     DoNotSave;

            m_PacketErrCountAfterRS.NanAllowed = true;

            m_PacketErrorRatio.Key = "ResPacketErrorRatio";
            m_PacketErrorRatio.FormatString = "{0:E2}";
            m_PacketErrorRatio.DefaultValue = 0d;
            m_PacketErrorRatio.Value = m_PacketErrorRatio.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_PacketErrorRatio).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.
                                     SaveRecallTypes.
                                     DoNotSave;

            m_PacketErrorRatio.NanAllowed = true;
            
            m_actAcqSampleInterval.Key = "ResActualAcqSampleInterval";
            m_actAcqSampleInterval.DefaultValue = -999d;
            m_actAcqSampleInterval.Value = m_actAcqSampleInterval.DefaultValue;
            ((Keysight.SA.Data.ISetting)m_actAcqSampleInterval).SaveRecallType = (BriroDor.Data.SaveRecallTypes)BriroDor.Data.
                                     SaveRecallTypes.
                                     DoNotSave;

            m_actAcqSampleInterval.NanAllowed = true;
        }


        #endregion

        
    }   
}
#pragma warning restore 1591
#pragma warning restore 1587
