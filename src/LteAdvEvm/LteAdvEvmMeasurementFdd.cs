/*
 * Sets up the FDD variant of the LteAdv EVM measurement, which keeps five per-carrier parameter
 * sets inside the measurement's data dictionary. InitializeFormatParamSets fills each set from
 * setup-state factories, drops SCPI entries for unlicensed features and builds ParameterSetScpi.
 * InitializeSerializers then reads that object's dictionaries and mappings, and AddScpi registers
 * it and clears it, so these calls must run in that order. OnPresetting and OnPresetted detach
 * each set's DemodLTEBW entry before the base preset and attach it again afterwards.
 */
namespace BriroDor.Measurements.LteAdvEvm
{
    using System;
    using System.Windows.Forms;
    using BriroDor.Data;
    using BriroDor.Graph.DrawEngine;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.Lte;
    using BriroDor.Measurements.LteAdvCommon;
    using BriroDor.Measurements.LteAdvEvmCommon;
    using BriroDor.Measurements.VSA;
    using BriroDor.Serialize;
    using Keysight.SA.AppCommon;
    using Keysight.SA.Data;

    public class LteAdvEvmMeasurementFdd : LteAdvEvmMeasurement
    {
        /// <summary>
        /// Fixed at false; the license checks, ParameterSetScpi and the serializer all receive it
        /// to pick FDD behavior.
        /// </summary>
        public override bool IsTdd
        {
            get
            {
                return false;
            }
        }

        #region Initialization

        public LteAdvEvmMeasurementFdd(string name, BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
        }
        #endregion //Initialization



        #region Methods

        protected override void InitializeFormatParamSets(ScpiExtender scpiExtender)
        {
            LteCevmSetupStateFactory formatSetupStateFactory = null;
            TddLteCevmSetupStateFactory tddSetupStateFactory = null;
            // Upper carrier index in the node pattern, giving EVM[:CCARrier<0,4>], which lines up
            // with the five sets indexed 0 to 4.
            string carrier = 4.ToString();

            bool isLteAdvLicensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
            bool isLtenbIoTMtcLicensed = LteAdvEvmParamsChecker.IsNBIoT_eMTCLicensed(IsTdd);
            bool isEhancedBLicensed = LteAdvEvmParamsChecker.IsLteEhancedBLicensed(IsTdd);
            // The factories of all five sets share one settings object; HOM and eMtc inclusion
            // follow the licenses read just above.
            LteCevmSetupStateFactorySettings settings = new LteCevmSetupStateFactorySettings();
            settings.IncludeBandWidth = false;
            settings.EnableMcFilter = false;
            settings.EnableSlotAnalysisBoundary = false;
            settings.MaxMeasTimeInSlots = 40;
            settings.MaxMeasOffsetInSlots = 39;
            settings.IsPucchExtFormatEnabled = true;
            settings.IncludeHOM = isLteAdvLicensed;
            settings.IncludeeMtc = isLtenbIoTMtcLicensed;

            // Declared outside the loop so that after the loop the instance from set 4, like the
            // other two factories, is still there for CreateCommandList.
            NBIoTEvmSetupStateFactory nbiotEVMFactory = null;
            for (int i = 0; i < 5; i++)
            {
                // Each pass builds fresh factories bound to set i and collects their parameters
                // into that set's dictionary; only the factories from i = 4 outlive the loop.
                DataDictionary dataDic = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                formatSetupStateFactory = new LteCevmSetupStateFactory(dataDic, "EVM[:CCARrier<0," + carrier + ">]", true, settings);
                // The multi-carrier filter is on for sets 1 to 4 and off for set 0, and default
                // and current value are both set to match.
                formatSetupStateFactory.MultiCarrierFilter.DefaultValue = (i!=0);
                formatSetupStateFactory.MultiCarrierFilter.Value = (i != 0);
                nbiotEVMFactory = new NBIoTEvmSetupStateFactory(dataDic, "EVM[:CCARrier<0," + carrier + ">]:NIOT", true);

                tddSetupStateFactory = new TddLteCevmSetupStateFactory("EVM[:CCARrier<0," + carrier + ">]", true, null);

                DataCollector.Collect(formatSetupStateFactory, dataDic, scpiMode: false, scpiExtender: base.ScpiExtender);
                DataCollector.Collect(tddSetupStateFactory, dataDic, scpiMode: false, scpiExtender: base.ScpiExtender);
                DataCollector.Collect(nbiotEVMFactory, dataDic, scpiMode: false, scpiExtender: base.ScpiExtender);
                // Adds a per-set name parameter reached through the PSET:NAME node; for example,
                // set 2 is named "LTE-A FDD CC 2".
                LteAdvEvmMeasurement.AddFormatParamNameToDic(dataDic, formatSetupStateFactory.ScpiExtender, "LteAdvParamSetName", "LTE-A FDD CC " + i, "Parameter Set Name",
                    "[:SENSe]:EVM[:CCARrier<0," + carrier + ">]:PSET:NAME");
                // Without the license the parameter stays in the dictionary, but its entry is
                // removed from this factory's SCPI table, so no SCPI command maps to it.
                if (!isEhancedBLicensed)
                {
                    IIntParameter iParam = dataDic.SafeGet<IIntParameter>("DemodLTEDlSyncSlot");
                    formatSetupStateFactory.ScpiExtender.ScpiTable.Remove(iParam);
                }
                if (!isLteAdvLicensed)
                {
                    IEnumParameter EnumParam = dataDic.SafeGet<IEnumParameter>("DemodLTEPdschIqRefGenMode");
                    formatSetupStateFactory.ScpiExtender.ScpiTable.Remove(EnumParam);
                }
            }

            // Only disable in Hero app so fPGA does not get disabled
            if (!IsWpfPresentation())
            {
                IBooleanParameter nMeasureParam = _dataDictionary.SafeGet<IBooleanParameter>("NMeasureEnabled");
                nMeasureParam.Value = false;
            }

            // Built after the loop so it sees every populated set; the last argument follows the
            // NB-IoT/eMTC license.
            ParameterSetScpi = new BriroDor.Measurements.LteAdvEvmCommon.LteAdvParameterSetScpi((LteAdvSAMManager)SAMManager, IsTdd, "EVM", isLtenbIoTMtcLicensed);
            ParameterSetScpi.Initialize(DataDictionary,true);

            // The NB-IoT extender joins the command list only when licensed; the caller's extender
            // comes last in both cases.
            if (isLtenbIoTMtcLicensed)
                ParameterSetScpi.CreateCommandList(new[] { formatSetupStateFactory.ScpiExtender, tddSetupStateFactory.ScpiExtender, nbiotEVMFactory.ScpiExtender, scpiExtender });
            else
                ParameterSetScpi.CreateCommandList(new[] { formatSetupStateFactory.ScpiExtender, tddSetupStateFactory.ScpiExtender, scpiExtender });
        }

        protected override void InitializeSerializers()
        {
            // Reads ParameterSetScpi, so this must run after InitializeFormatParamSets and before
            // AddScpi, which sets it to null.
            FormatParameterSetSerializer = new LteAdvParameterSetSerializer(this, IsTdd);
            FormatParameterSetSerializer.LteAdvFddDictionaries = ParameterSetScpi.LteDictionaries;
            FormatParameterSetSerializer.LteUserMappings = ParameterSetScpi.LteUserMappings;

            // Change the TraceDataSerializer directory to FDD
            TraceDataSerializer traceSerializer = this.DataSerializers[DataContainerType.TraceData] as TraceDataSerializer;

            base.DataSerializers.Add(DataContainerType.FormatParameterSet, FormatParameterSetSerializer);

            // FDD trace files default to this relative folder.
            traceSerializer.InitialDirectory = "LTEAFDD\\data\\traces";
        }

        public override void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
        {
            base.AddScpi(theTree);

            ParameterSetScpi.AddScpi(theTree);

            // Dropped once registered; any later read of ParameterSetScpi, such as in
            // InitializeSerializers, would get null.
            ParameterSetScpi = null;
        }

        /// <summary>
        /// Removes DemodLTEBW from every set before the base preset runs; OnPresetted adds it back.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            for (int i = 0; i < 5; i++)
            {
                IDataDictionary dataDic = base.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);

                dataDic.Remove("DemodLTEBW");
            }
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Element i of this mode-level array becomes set i's DemodLTEBW, so all sets point
            // into one shared array.
            IEnumParameterArray ParamArrayBW = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");

            for (int i = 0; i < 5; i++)
            {
                IDataDictionary dataDic = base.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);

                dataDic.Add("DemodLTEBW", ParamArrayBW[i]);

                // License-based disabling is applied again after each preset, once the bandwidth
                // entry is back.
                LteAdvEvmParamsChecker.DisableEvmParamsWithLteLicense(dataDic, this.IsTdd);
            }
        }

        #endregion // Methods
    }
}
