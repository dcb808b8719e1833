// platform includes
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    // This class is too small and trivial. We need to have a mode class so sequence can be properly initialized for each mode.
    // Since both FlexCapCommon and mode classes need to deal with mode, individual mode classes have to be seperate classes to avoid recursive problem
    internal class FlexCapLteFddMode : FlexCapLeasedModeBase
    {
        public FlexCapLteFddMode(LteFddInterface lteInterface)
            : base(NameStrings.ModeLTE, lteInterface)
        {}

        /// <summary>
        /// The licence check chooses which SEM and ACP measurement classes wrap the same sequencer
        /// SEM and ACP interfaces.
        /// </summary>
        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            LteFddInterface lteSequencer = modeInterface as LteFddInterface;
            // When "LTEVSA" is licensed, the basic SEM/ACP classes are used. Otherwise the Adv
            // variants are used.
            if (LicenseUtil.IsFeatureLicensed("LTEVSA") == true)
            {
                AddMeas(new FlexCapSemMeasurement(lteSequencer.Sem));
                AddMeas(new FlexCapAcpMeasurement(lteSequencer.Acp));
            }
            else
            {
                AddMeas(new FlexCapLteAdvSemMeasurement(lteSequencer.Sem));
                AddMeas(new FlexCapLteAdvAcpMeasurement(lteSequencer.Acp));
            }

            // OBW and CEVM are registered whatever the licence result.
            AddMeas(new FlexCapObwMeasurement(lteSequencer.Obw));
            AddMeas(new FlexCapLteFddCevmMeasurement(lteSequencer.Cevm));
        }

        /// <summary>
        /// Copies LTE FDD channel condition and demodulation options into the CEVM handler.
        /// </summary>
        protected override void SetupSequenceSpecificParameters()
        {
            LteFddInterface lteSequencer = m_MacInterface as LteFddInterface;

            //Set the channel condition
            ListSequencerLteChannelCondition condition = (ListSequencerLteChannelCondition)((IDataObject)
                DataDictionary.SafeGet<IEnumParameter>("LTE Channel Condition")).Value;
            // The enum value from the data dictionary is cast straight to the sequencer's
            // channel-condition enum.
            lteSequencer.Cevm.BebopHandler.LteChannelCondition = condition;

            //Compute Mag/Phase Error
            lteSequencer.Cevm.BebopHandler.LteComputeMagPhaseErr =
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LTE Compute Mag and Phase Error")).Value;

             // Enable the special carrier detector
            lteSequencer.Cevm.BebopHandler.LteEnableExtSpecialDMRS = 
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LTE Enalbed Ext Special DMRS")).Value;
            
        }
    }
}
