/*
 * Extends the CDMA rho state factory with cdma2000 settings. It reuses the base parameters, gives
 * several of them keys, and adds sync type, RRC filter, radio configuration and long code mask
 * parameters. The constructor creates all parameter objects first and then binds SCPI commands to
 * them, because binding needs the objects to exist. The base constructor does neither step, so
 * this class drives both.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.AppCommon;
using BriroDor.Application;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class Cdma2kRhoStateFactory : CdmaRhoStateFactory
    {
        #region Data members
        private IBooleanParameter _rrcFilter;
        private IEnumParameter _syncType;
        private IEnumParameter _radioConfig;
        private IDoubleParameter _longCodeMaskMs;
        #endregion

        #region Constructors and Init code
        public Cdma2kRhoStateFactory(string scpiName)
            : base(scpiName)
        {
            CreateDataObjects();
            CreateScpiNodes(scpiName);
        }

        /// <summary>
        /// The base call has to come first, because it creates the inherited parameters; setting a
        /// Key on them before that would hit null fields.
        /// </summary>
        protected override void CreateDataObjects()
        {
            // Inherited
            base.CreateDataObjects();

            //Setting names
            _activeSetThreshold.Key = "Active Set Threshold";
            _activeSetThresholdAuto.Key = "Active Set Threshold Auto";
            _evmResultIqOffset.Key = "EVM Result I/Q Offset Limit";

            _pnOffset.Key = "PN Offset";
            _alpha.Key = "Alpha";
            _chipRate.Key = "Chip Rate";

            _multiChannelEstimator.Key = "Multi Channel Estimator";

            // Local
            _syncType = new EnumParameter<Cdma2kEnums.SyncType>(true, null);
            _syncType.Key = "Sync Type";
            _syncType.DefaultValue = Cdma2kEnums.SyncType.F_PICH;
            _syncType.Value = _syncType.DefaultValue;
            _syncType.SaveRecallType = 22;

            _rrcFilter = new BooleanParameter();
            _rrcFilter.Key = "RRC Filter";
            _rrcFilter.DefaultValue = true;
            _rrcFilter.Value = _rrcFilter.DefaultValue;          
            _rrcFilter.SaveRecallType = 22;

            _radioConfig = new EnumParameter<Cdma2kEnums.RadioConfig>(true, null);
            _radioConfig.Key = "Radio Config";
            _radioConfig.DefaultValue = Cdma2kEnums.RadioConfig.CDMA2000;
            _radioConfig.Value = _radioConfig.DefaultValue;
            _radioConfig.SaveRecallType = 22;

            _longCodeMaskMs = new DoubleParameter();
            _longCodeMaskMs.FormatString = "{0:A42}";
            // A double holds every integer up to 2^53 exactly, so the full 42-bit range 0 to
            // 4398046511103 is stored without rounding, and zero fixed decimals keeps entries
            // whole.
            _longCodeMaskMs.MaxValue = 4398046511103.0; // 2 ^ 42 - 1
            _longCodeMaskMs.MinValue = 0;
            _longCodeMaskMs.Accuracy = (Keysight.Ccl.Api.UI.Accuracy)Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _longCodeMaskMs.Key = "Long Code Mask";
            _longCodeMaskMs.DefaultValue = 0;
            _longCodeMaskMs.Value = _longCodeMaskMs.DefaultValue;
            _longCodeMaskMs.SaveRecallType = 22;
        }

        protected override void CreateScpiNodes(string scpiName)
        {
            // Inherited
            base.CreateScpiNodes(scpiName);

            // Local
            const string MeasPath = "[:SENSe]:";
            // With a name such as RHO, the sync type command becomes [:SENSe]:RHO:SYNC[:BTS];
            // bracketed SCPI parts are optional, so :RHO:SYNC also matches.
            string measPath = string.Concat(MeasPath, scpiName);
         
            SetScpiCommand(_syncType, measPath + ":SYNC[:BTS]");
            SetScpiCommand(_rrcFilter, measPath + ":FILTer[:RRC][:STATe]");
            SetScpiCommand(_radioConfig, measPath + ":RCONfig");
            SetScpiCommand(_longCodeMaskMs, measPath + ":SYNC:LCMask");
        }
        #endregion
    }
}
