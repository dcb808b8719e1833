/*
 * Builds the averaging parameters of the "AverGroup" state group and binds them to SCPI and
 * save/recall. The constructor creates new average-type, average-type-auto and "BWCCAverageState"
 * parameters and adjusts the existing "Average Number" parameter taken from the state dictionary.
 * It then calls ConnectScpi and ConnectRecall in that order. The allScpi flag decides whether the
 * type, auto and state parameters get SCPI commands; the count is bound in every case.
 */
using BriroDor.Messaging;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    [DesignerCategory("")]
    public class AverParamFactory : StateFactoryBase
    {
        private IEnumParameter m_averType;
        private IIntParameter m_averageNumber;
        private IBooleanParameter m_averTypeAuto;
        private IBooleanParameter m_averState;

        public AverParamFactory(GPSAMeasurement gpsaMeas, IDataDictionary state, bool allScpi) : base("AverGroup")
        {
            //***** Average Type Parameter ********
            m_averType = new EnumParameter<AverageType>(true);
            m_averType.Key = "Average Type";
            m_averType.DefaultValue = AverageType.LogPower;
            m_averType.DisplayName = "Aver Type";

            //***** Average Type Auto Parameter ********
            m_averTypeAuto = new BooleanParameter();
            m_averTypeAuto.Key = "Average Type Auto";   // Auto's key name
            m_averTypeAuto.DefaultValue = true;
            // Only the auto flag gets its Value set here, so it starts true; the type parameter is
            // given a default only.
            m_averTypeAuto.Value = m_averTypeAuto.DefaultValue;

            //***** Average Number ********
            m_averageNumber = state.SafeGet<IIntParameter>("Average Number");
            // This parameter is shared through the state dictionary, so the new display name and
            // general "{0:G}" number format apply wherever it is used.
            m_averageNumber.DisplayName = "Average/Hold Number";
            m_averageNumber.FormatString = "{0:G}";
            m_averState = new BooleanParameter { Key = "BWCCAverageState", DefaultValue = false };

            // Connect Scpi Commands
            ConnectScpi(allScpi);
            ConnectRecall();
        }

        private void ConnectScpi(bool allScpi)
        {
            ScpiExtender scpiExt = _scpiExtender as ScpiExtender;
            // When allScpi is false, only :AVERage:COUNt is registered and the three parameters
            // created here have no SCPI binding.
            if (allScpi)
            {
                scpiExt.SetScpiCommand(m_averType, "[:SENSe]:AVERage:TYPE");
                scpiExt.SetScpiQuery(m_averType, "[:SENSe]:AVERage:TYPE");

                scpiExt.SetScpiCommand(m_averTypeAuto, "[:SENSe]:AVERage:TYPE:AUTO");
                scpiExt.SetScpiQuery(m_averTypeAuto, "[:SENSe]:AVERage:TYPE:AUTO");

                scpiExt.SetScpiCommand(m_averState, "[:SENSe]:AVERage:[STATe]");
                scpiExt.SetScpiQuery(m_averState, "[:SENSe]:AVERage:[STATe]");
            }
            scpiExt.SetScpiCommand(m_averageNumber, "[:SENSe]:AVERage:COUNt");
            scpiExt.SetScpiQuery(m_averageNumber, "[:SENSe]:AVERage:COUNt");
        }

        private void ConnectRecall()
        {
            // Average Number is not given a recall type here, so its save/recall keeps whatever
            // setting it already had.
            m_averType.SaveRecallType = SaveRecallType.SaveRecallInInstrumentStateAndDeviceState;
            m_averTypeAuto.SaveRecallType = SaveRecallType.SaveRecallInInstrumentStateAndDeviceState;
            m_averState.SaveRecallType = SaveRecallType.SaveRecallInInstrumentStateAndDeviceState;
        }
    }
}
