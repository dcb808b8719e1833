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
    internal class FlexCapLteTddMode : FlexCapLeasedModeBase
    {
        public FlexCapLteTddMode(LteTddInterface lteInterface)
            : base(NameStrings.ModeLTE_TDD, lteInterface)
        { }

        /// <summary>
        /// This follows the same licence split as FDD but checks "TDDLTEVSA". TDD also registers a
        /// PvT measurement.
        /// </summary>
        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            LteTddInterface lteSequencer = modeInterface as LteTddInterface;
            // When "TDDLTEVSA" is licensed, the basic ACP/SEM classes are used. Otherwise the Adv
            // variants are used.
            if (LicenseUtil.IsFeatureLicensed("TDDLTEVSA") == true)
            {
                AddMeas(new FlexCapAcpMeasurement(lteSequencer.Acp));
                AddMeas(new FlexCapSemMeasurement(lteSequencer.Sem));
            }
            else
            {
                AddMeas(new FlexCapLteAdvAcpMeasurement(lteSequencer.Acp));
                AddMeas(new FlexCapLteAdvSemMeasurement(lteSequencer.Sem));
            }

            AddMeas(new FlexCapObwMeasurement(lteSequencer.Obw));
            AddMeas(new FlexCapLteTddCevmMeasurement(lteSequencer.Cevm));
            AddMeas(new FlexCapLteTddPvTMeasurement(lteSequencer.Pvt));
        }

        /// <summary>
        /// Reads the TDD-specific keys ("LTE TDD ..."), not the FDD ones, into the CEVM handler.
        /// </summary>
        protected override void SetupSequenceSpecificParameters()
        {
            LteTddInterface lteSequencer = m_MacInterface as LteTddInterface;

            //Set the channel condition
            ListSequencerLteChannelCondition condition = (ListSequencerLteChannelCondition)((IDataObject)
                DataDictionary.SafeGet<IEnumParameter>("LTE TDD Channel Condition")).Value;
            // The enum value is cast directly, so the dictionary enum must line up with the
            // sequencer's channel-condition enum.
            lteSequencer.Cevm.BebopHandler.LteChannelCondition = condition;

            //Compute Mag/Phase Error
            lteSequencer.Cevm.BebopHandler.LteComputeMagPhaseErr =
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LTE TDD Compute Mag and Phase Error")).Value;

             // Enable the special carrier detector
            lteSequencer.Cevm.BebopHandler.LteEnableExtSpecialDMRS = 
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LTE TDD Enalbed Ext Special DMRS")).Value;
        }
    }
}
