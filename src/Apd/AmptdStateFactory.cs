/*
 * Builds the amplitude settings of a measurement, all inside the constructor. Two auto flags get
 * SCPI paths built from the measurement's own SCPI name. The internal preamp state and band are
 * enabled only when the platform database reports a nonzero "PreampMaxFreq", and they use a fixed
 * sensor path. A preamp warning flag is kept out of save and recall.
 */
using System;

using System.Collections;
using System.ComponentModel;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Apd
{
    [DesignerCategory("")]
    public class AmptdStateFactory : StateFactoryBase
    {
        private IBooleanParameter m_autoRange;
        private IBooleanParameter m_autoPreamp;
        private IBooleanParameter m_internalPreampState;
        private IEnumParameter m_internalPreampBand;
        private IBooleanParameter m_internalPreampWarning;

        /// <summary>
        /// Holds the measurement's ScpiName, used only to build the per-measurement SCPI paths of
        /// the two auto parameters.
        /// </summary>
        private string m_measNode;

        public AmptdStateFactory(IMeasurement meas) : base("AmptdStateFactory")
        {
            m_measNode = meas.ScpiName;

            // Automatic Range
            m_autoRange = new BooleanParameter();
            m_autoRange.Key = "AutoRange";
            m_autoRange.DefaultValue = false;
            m_autoRange.SaveRecallType = SaveRecallSetup.AppState;
            // The node is spliced into the path, so a measurement whose ScpiName is X answers to
            // "[:SENSe]:X:ATTenuation:AUTO"; the preamp parameters below use a fixed path with no
            // node.
            SetScpiCommand(m_autoRange, "[:SENSe]:" + m_measNode + ":ATTenuation:AUTO");

            // Automatic Preamp
            m_autoPreamp = new BooleanParameter();
            m_autoPreamp.Key = "AutoPreamp";
            m_autoPreamp.DefaultValue = false;
            m_autoPreamp.SaveRecallType = SaveRecallSetup.AppState;
            SetScpiCommand(m_autoPreamp, "[:SENSe]:" + m_measNode + ":GAIN:AUTO");

            IDataDictionary data = ((IDataContainer)meas).DataDictionary;
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // The unbox needs a boxed double under this key: a missing key gives null and throws
            // NullReferenceException, and a boxed value of another type throws
            // InvalidCastException.
            double preampMaxFreq = (double)platformDatabase["PreampMaxFreq"];
            // Only an exact zero counts as no preamp; any other value, negative ones included,
            // marks the hardware as present.
            bool internalPreampAvailable = !(preampMaxFreq == 0);

            // Internal Preamp
            this.m_internalPreampState = new BooleanParameter();
            this.m_internalPreampState.Key = "Internal Preamp";
            this.m_internalPreampState.DefaultValue = false;
            // The chained assignment gives the current Enabled and the DefaultEnableState the same
            // value, so restoring defaults keeps the preamp disabled on hardware without one.
            this.m_internalPreampState.DefaultEnableState = m_internalPreampState.Enabled = internalPreampAvailable;
            this.m_internalPreampState.SaveRecallType = SaveRecallSetup.AppState;
            this.m_internalPreampState.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HardwareNotPresent);
            SetScpiCommand(m_internalPreampState, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");

            // Internal Preamp Band
            this.m_internalPreampBand = new EnumParameter<BriroDor.Types.PreampBand>(true);
            this.m_internalPreampBand.Key = "Internal Preamp Band";
            // Value and DefaultValue both start at Low, so a fresh state already matches its
            // default.
            this.m_internalPreampBand.Value = this.m_internalPreampBand.DefaultValue = PreampBand.Low;
            this.m_internalPreampBand.DefaultEnableState = this.m_internalPreampBand.Enabled = internalPreampAvailable;
            this.m_internalPreampBand.SaveRecallType = SaveRecallSetup.AppState;
            this.m_internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HardwareNotPresent);
            SetScpiCommand(m_internalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");

            // Has no SCPI command, and its SaveRecallType is NotSaved, so it always starts at
            // false after construction.
            this.m_internalPreampWarning = new BooleanParameter();
            this.m_internalPreampWarning.Key = "InternalPreampWarning";
            this.m_internalPreampWarning.DefaultValue = false;
            this.m_internalPreampWarning.Value = this.m_internalPreampWarning.DefaultValue;
            this.m_internalPreampWarning.SaveRecallType = SaveRecallSetup.NotSaved;
        }


    }
}
