/*
 * Sets up the TDD variant of the LteAdv EVM measurement, which has five per-carrier parameter sets
 * held in the measurement's data dictionary. InitializeFormatParamSets fills each set from
 * setup-state factories, links in that set's elements of the mode-level UlDlAlloc and DwGP arrays,
 * and builds ParameterSetScpi without NB-IoT/eMTC support. InitializeSerializers reads that
 * object, and AddScpi then clears it, so they must be called in that order. AdjustDefaultValues
 * caps two PDCCH entries in every set, and the preset handlers detach three shared entries before
 * the base preset and attach them again after it.
 */
namespace BriroDor.Measurements.LteAdvEvm
{
    using System;
    using System.Collections.Generic;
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

    public class LteAdvEvmMeasurementTdd : LteAdvEvmMeasurement
    {
        /// <summary>
        /// Fixed at true; the license checks, ParameterSetScpi and the serializer all receive it to
        /// pick TDD behavior.
        /// </summary>
        public override bool IsTdd
        {
            get
            {
                return true;
            }
        }
        #region Initialization

        public LteAdvEvmMeasurementTdd(string name, BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
        }

        #endregion //Initialization

        #region Methods

        protected override void InitializeFormatParamSets(ScpiExtender scpiExtende)
        {
            LteCevmSetupStateFactory formatSetupStateFactory = null;
            TddLteCevmSetupStateFactory tddSetupStateFactory = null;
            // Upper carrier index in the node pattern EVM[:CCARrier<0,4>], which lines up with
            // sets 0 to 4.
            string carrier = 4.ToString();
            LteCevmSetupStateFactorySettings settings = new LteCevmSetupStateFactorySettings();
            settings.IncludeBandWidth = false;
            settings.EnableMcFilter = false;
            settings.EnableSlotAnalysisBoundary = false;
            settings.MaxMeasTimeInSlots = 40;
            settings.MaxMeasOffsetInSlots = 39;
            settings.IsPucchExtFormatEnabled = true;
            bool isLteAdvLicensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
            settings.IncludeHOM = isLteAdvLicensed;
            settings.IncludeeMtc = false;//non-nb-iot
            // The result only controls whether the DemodLTEDlSyncSlot SCPI entry is removed in the
            // loop.
            bool isEhancedBLicensed = LteAdvEvmParamsChecker.IsLteEhancedBLicensed(IsTdd);//For affecting DemodLTEDlSyncSlot which is not in IModelSerializerBase

            // All three arrays are fetched once before the loop, and element i of each belongs to
            // set i; the bandwidth array is attached to the sets only in OnPresetted.
            IEnumParameterArray ParamArrayBW = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            IEnumParameterArray paramArray_UlDlAlloc = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
            IEnumParameterArray paramArray_DwGP = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeDwGPUpLenConfig");
            for (int i = 0; i < 5; i++)
            {
                DataDictionary dataDic = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                formatSetupStateFactory = new LteCevmSetupStateFactory(dataDic, "EVM[:CCARrier<0," + carrier + ">]", true, settings);
                // The multi-carrier filter is on for sets 1 to 4 and off for set 0, with default
                // and current value kept equal.
                formatSetupStateFactory.MultiCarrierFilter.DefaultValue = (i!=0);
                formatSetupStateFactory.MultiCarrierFilter.Value = (i != 0);
                tddSetupStateFactory = new TddLteCevmSetupStateFactory("EVM[:CCARrier<0," + carrier + ">]", true, null);

                // Built with its third argument false, and its ScpiExtender is never passed to
                // CreateCommandList below.
                NBIoTEvmSetupStateFactory NBIoTEVM = new NBIoTEvmSetupStateFactory(dataDic, "EVM[:CCARrier<0," + carrier + ">]:NIOT", false);

                DataCollector.Collect(formatSetupStateFactory, dataDic, scpiMode: false, scpiExtender: base.ScpiExtender);
                DataCollector.Collect(tddSetupStateFactory, dataDic, scpiMode: false, scpiExtender: base.ScpiExtender);
                DataCollector.Collect(NBIoTEVM, dataDic, scpiMode: false, scpiExtender: base.ScpiExtender);

                // Adds the per-set name parameter reached through PSET:NAME; for example, set 3 is
                // named "LTE-A TDD CC 3".
                LteAdvEvmMeasurement.AddFormatParamNameToDic(dataDic, formatSetupStateFactory.ScpiExtender, "LteAdvParamSetName", "LTE-A TDD CC " + i, "Parameter Set Name",
                    "[:SENSe]:EVM[:CCARrier<0," + carrier + ">]:PSET:NAME");
                // Set i stores element i of the mode-level arrays; for example, set 3 gets
                // paramArray_UlDlAlloc[3]. OnPresetting removes these entries and OnPresetted adds
                // them again.
                dataDic.Add("DemodLTEUlDlAllocation", paramArray_UlDlAlloc[i]);
                dataDic.Add("DemodLTEDwGPUpLengthConfig", paramArray_DwGP[i]);
                // Without the license the parameter stays in the dictionary, but this factory's
                // SCPI table loses its entry.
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
            // False turns off NB-IoT/eMTC handling, in line with IncludeeMtc above; the command
            // list uses the factories left over from set 4 plus the caller's extender.
            ParameterSetScpi = new BriroDor.Measurements.LteAdvEvmCommon.LteAdvParameterSetScpi((LteAdvSAMManager)SAMManager, IsTdd, "EVM", false);
            ParameterSetScpi.Initialize(DataDictionary, true);
            ParameterSetScpi.CreateCommandList(new[] { formatSetupStateFactory.ScpiExtender, tddSetupStateFactory.ScpiExtender, scpiExtende });

        }

        protected override void InitializeSerializers()
        {
            // Reads ParameterSetScpi, so this must run after InitializeFormatParamSets and before
            // AddScpi clears it.
            FormatParameterSetSerializer = new LteAdvParameterSetSerializer(this, IsTdd);
            FormatParameterSetSerializer.LteAdvTddDictionaries = ParameterSetScpi.LteDictionaries;
            FormatParameterSetSerializer.LteUserMappings = ParameterSetScpi.LteUserMappings;

            // Change the TraceDataSerializer directory to TDD
            TraceDataSerializer traceSerializer = this.DataSerializers[DataContainerType.TraceData] as TraceDataSerializer;

            // TDD trace files default to this relative folder.
            traceSerializer.InitialDirectory = "LTEATDD\\data\\traces";
            base.DataSerializers.Add(DataContainerType.FormatParameterSet, FormatParameterSetSerializer);
        }

        /// <summary>
        /// Gives every set the same limit: PDCCH allocation entries 1 and 6 get a maximum, default
        /// and current value of 2.
        /// </summary>
        protected override void AdjustDefaultValues()
        {
            for (int i = 0; i < 5; i++)
            {
                IDataDictionary dataDic = base.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);

                IIntParameterArray array = dataDic.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");

                // PDCCH Used Symbols
                array[1].MaxValue = 2;
                array[1].DefaultValue = 2;
                array[1].Value = 2;

                // PDCCH AWGN Used Symbols
                array[6].MaxValue = 2;
                array[6].DefaultValue = 2;
                array[6].Value = 2;
            }
        }

        public override void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
        {
            base.AddScpi(theTree);

            ParameterSetScpi.AddScpi(theTree);

            // Dropped once registered; any later read of ParameterSetScpi would get null.
            ParameterSetScpi = null;
        }

        /// <summary>
        /// Removes the three entries linked to mode-level arrays before the base preset;
        /// OnPresetted restores them from the same arrays by index.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            for (int i = 0; i < 5; i++)
            {
                IDataDictionary dataDic = base.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);

                dataDic.Remove("DemodLTEBW");
                dataDic.Remove("DemodLTEUlDlAllocation");
                dataDic.Remove("DemodLTEDwGPUpLengthConfig");
            }
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            // Fetched again after the base preset so that the entries attached below come from the
            // arrays as they stand now.
            IEnumParameterArray ParamArrayBW = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            IEnumParameterArray paramArray_UlDlAlloc = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
            IEnumParameterArray paramArray_DwGP = base.DataDictionary.SafeGet<IEnumParameterArray>("ModeDwGPUpLenConfig");

            for (int i = 0; i < 5; i++)
            {
                IDataDictionary dataDic = base.DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                // Uses the same index pairing as initialization; for example, set 0 gets element 0
                // of each array.
                dataDic.Add("DemodLTEBW", ParamArrayBW[i]);
                dataDic.Add("DemodLTEUlDlAllocation", paramArray_UlDlAlloc[i]);
                dataDic.Add("DemodLTEDwGPUpLengthConfig", paramArray_DwGP[i]);

                // License-based disabling is applied again once all three linked entries are back
                // in the set.
                LteAdvEvmParamsChecker.DisableEvmParamsWithLteLicense(dataDic, this.IsTdd);
            }
        }
        #endregion // Methods
    }
}
