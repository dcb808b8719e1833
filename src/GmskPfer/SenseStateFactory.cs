/*
 * Defines the Pfer sense parameters (average type, burst sync source, internal preamp state and
 * band, IF gain auto and state) and binds them to SCPI commands. The constructor reads the
 * platform table, builds the parameters and then registers the commands. Registration has to come
 * last because it reads the fields built before it. Preamp and IF gain commands are registered
 * only when the instrument reports those features.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    ///   A class to create Sense data objects.
    ///   Since the Sense code is defined in the scpi diag interface
    ///   this class needs to merge the common data objects that are defined
    ///   in the CommonSenseStateFactory - see the constructor for how this is done.
    /// </summary>
    [DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="SenseStateFactory" /> class.
        /// </summary>
        public SenseStateFactory(StateFactoryManager parent, IDataDictionary data)
            : base("SenseStateFactory")
        {
            m_Platform = (Hashtable)data["PlatformDatabase"];
            DefineDataObjects(parent, data);
            // Runs after DefineDataObjects because SetupScpiCommand passes the parameter fields to
            // SetScpiCommand; if it ran earlier, those fields would still be null.
            Initialize();
        }

        #endregion

        #region Methods

        private void DefineDataObjects(StateFactoryManager parent, IDataDictionary data)
        {
            // remove the avg type from the common grouping- since the EnumParameter CAN have different definitions,
            // and pfer requires less members
            if (data.Contains("Average Type"))
            {
                // Removes the common definition registered under this key from the parent, before
                // a Pfer-specific parameter with the same key is created below.
                parent.Unsubscribe("Average Type");
            }
            m_averageType = new EnumParameter<AverageType>()
                            {
                                Key = "Average Type",
                                DefaultValue = AverageType.Maximum,
                                SaveRecallType = SaveRecallTypes.ModeSetup,
                            };
            m_averageType.Value = m_averageType.DefaultValue;

            // Only the two members added below are listed for burst sync. Each EnumMemberInfo
            // pairs an enum value with a display label and its SCPI token.
            m_burstSyncType = new EnumParameter<GsmBurstSyncType>(false)
                                  {
                                      Key = "Burst Sync",
                                      DefaultValue = GsmBurstSyncType.TrainingSequence,
                                      SaveRecallType = SaveRecallTypes.ModeSetup,
                                  };
            m_burstSyncType.Members.Add(new EnumMemberInfo(GsmBurstSyncType.TrainingSequence, "Training Seq",
                                                           "TSEQuence"));
            m_burstSyncType.Members.Add(new EnumMemberInfo(GsmBurstSyncType.RfAmplitude, "RF Amptd", "RFBurst"));
            m_burstSyncType.Value = m_burstSyncType.DefaultValue;

            // DisabledErrorMessage supplies text from the common resources, shown when this
            // parameter is disabled.
            m_internalPreamp = new BooleanParameter
                                   {
                                       Key = "Internal Preamp",
                                       DisabledErrorMessage =
                                           ApplicationResourceHelper.GetMessage(CommonResources.noInternalPreamp),
                                       DefaultValue = false,
                                       SaveRecallType = SaveRecallTypes.ModeSetup
                                   };
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;

            m_internalPreampBand = new EnumParameter<PreampBand>()
                                       {
                                           Key = "Internal Preamp Band",
                                           DefaultValue = PreampBand.Full,
                                           SaveRecallType = SaveRecallTypes.ModeSetup,
                                       };
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;

            // Both IF gain parameters set Value directly in the initializer rather than copying
            // DefaultValue afterwards, and both start as false.
            m_ifGainAuto = new BooleanParameter
            {
                Key = "IFGainAuto",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallTypes.ModeSetup
            };

            m_ifGainState = new BooleanParameter
            {
                Key = "IFGain",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallTypes.ModeSetup
            };
        }

        private void Initialize()
        {
            // Square brackets mark an optional SCPI keyword, so commands built from this node
            // accept the form with or without :SENSe. For example, the average type command
            // becomes [:SENSe]:PFERror:AVERage:TYPE.
            string scpiNode = "[:SENSe]:PFERror";

            SetupScpiCommand(scpiNode);
        }

        protected void SetupScpiCommand(string node)
        {
            SetScpiCommand(m_averageType, node + ":AVERage:TYPE", true, true);
            SetScpiCommand(m_burstSyncType, node + ":BSYNc:SOURce", true, true);
            // The preamp commands use the shared ScpiStrings entries rather than the PFERror node,
            // and they are registered only when IoUtils reports an internal preamp.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
            // The IF gain commands are registered only when IF gain is available. Otherwise the
            // two parameters still exist but get no SCPI command here.
            if (IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(m_ifGainAuto, node + ":IF:GAIN:AUTO[:STATe]", true, true);
                SetScpiCommand(m_ifGainState, node + ":IF:GAIN[:STATe]", true, true);
            }
        }

        #endregion

        #region Member Data

        private IEnumParameter m_averageType;
        private IEnumParameter m_burstSyncType;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private Hashtable m_Platform;

        private IBooleanParameter m_ifGainAuto;
        private IBooleanParameter m_ifGainState;

        #endregion
    }
}
