/*
 * Defines the data acquisition keys for the transmit power measurement and a factory that creates
 * the matching parameters. The factory builds each parameter new, with fixed defaults and
 * SaveRecallType.Ignored. It then registers SCPI commands only for the internal preamp settings,
 * and only on the "TXPower" node when the hardware reports an internal preamp.
 */
namespace BriroDor.Measurements.TxPower
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Keysight.SA.Data;
    using BriroDor.Utils;
    using System.ComponentModel;

    [DesignerCategory("")]
    public class NameStringDataAcq
    {
        public const string AcqPoints = "TXP_ActualAcqPoints";
        public const string AdcDither = "TXP_AdcDither";
        public const string AdcDitherAuto = "TXP_AdcDitherAuto";
        public const string MeanPwr = "TXP_MeanPwr";
        public const string PeakToMean = "TXP_PeakToMean";
        public const string MaxCurrentPwr = "TXP_MaxCurrentPwr";
    }

    [DesignerCategory("")]
    public class StateFactoryDataAcq : StateFactoryBase
    {

        #region private Members
        private IIntParameter m_AcqPoints;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;
        private IAmplitudeParameter m_PeakToMean;
        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;
        #endregion

        #region Public Methods

        public StateFactoryDataAcq(IDataDictionary data, string measNode, MeasMode measMode)
            : base("StateFactoryDataAcq")
        {
            // The constructor only hands its arguments on, so all the setup is done in this one
            // helper.
            doStateFactoryDataAcq(data, measNode, measMode);
        }
        #endregion

        private void doStateFactoryDataAcq(IDataDictionary data, string measNode, MeasMode measMode)
        {
            // The acquisition point count has a lower bound of 0 and no upper bound set here.
            m_AcqPoints = new IntParameter();
            m_AcqPoints.Key = NameStringDataAcq.AcqPoints;
            m_AcqPoints.MinValue = 0;
            m_AcqPoints.DefaultValue = 0;
            m_AcqPoints.Value = 0;
            m_AcqPoints.SaveRecallType = SaveRecallType.Ignored;

            m_AdcDither = new BooleanParameter();
            m_AdcDither.Key = NameStringDataAcq.AdcDither;
            m_AdcDither.DefaultValue = false;
            m_AdcDither.Value = false;
            m_AdcDither.SaveRecallType = SaveRecallType.Ignored;

            m_AdcDitherAuto = new BooleanParameter();
            m_AdcDitherAuto.Key = NameStringDataAcq.AdcDitherAuto;
            m_AdcDitherAuto.DefaultValue = false;
            m_AdcDitherAuto.Value = false;
            m_AdcDitherAuto.SaveRecallType = SaveRecallType.Ignored;

            m_PeakToMean = new AmplitudeParameter();
            m_PeakToMean.Key = NameStringDataAcq.PeakToMean;
            m_PeakToMean.MinValue = 0;
            // The peak-to-mean ratio is limited to 0 through 1e6 and starts at 0.
            m_PeakToMean.MaxValue = 1e6;
            m_PeakToMean.DefaultValue = 0;
            m_PeakToMean.Value = 0;
            m_PeakToMean.SaveRecallType = SaveRecallType.Ignored;

            //Internal Preamp
            m_InternalPreampOnOff = new BooleanParameter();
            m_InternalPreampOnOff.Key = "Internal Preamp";
            // When the preamp parameter is disabled, this resource message becomes its error text.
            m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.InternalPreampDisabledError);
            m_InternalPreampOnOff.DefaultValue = false;
            m_InternalPreampOnOff.Value = false;
            m_InternalPreampOnOff.SaveRecallType = SaveRecallType.Ignored;


            // The band is an enum parameter that starts at PreampBand.Low.
            m_InternalPreampBand = new EnumParameter<PreampBand>();
            m_InternalPreampBand.Key = "Internal Preamp Band";
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
            m_InternalPreampBand.SaveRecallType = SaveRecallType.Ignored;

            // SCPI registration comes last because it needs the preamp parameters created above.
            SetupScpiCommand(measNode);
        }

        protected void SetupScpiCommand(string measNode)
        {
            // Both conditions must hold; on any other node, or without an internal preamp, the
            // preamp parameters get no SCPI command.
            if (measNode == "TXPower" && IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat, true, true);
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand, true, true);
            }
        }
    }
}
