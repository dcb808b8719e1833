/*
 * Builds the noise figure measurement's state parameters in the constructor: trace visibility
 * flags, continuous peak search and search type, measurement-validity flags, the data types chosen
 * for import and export of results, loss, ENR, limits and uncertainty traces, a status-message
 * switch and the calibration status. Each parameter gets a key, a default and a save/recall type,
 * and most also set their current value equal to the default. Only five of them are bound to SCPI
 * mnemonics here, and most are hidden from the customer.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    [System.ComponentModel.DesignerCategory("")]
    public class NoiseFigureParameterStateFactory : StateFactoryBase
    {
        IBooleanParameter m_refTraceVisible;
        IBooleanParameter m_gaussTraceVisible;
        IBooleanParameter m_continuousPeakSearch;
        IEnumParameter m_PeakSearchType;
        IBooleanParameter m_MeasValid;
        IBooleanParameter m_CheckMeasValid;
        IEnumParameter m_exportDataType;
        IEnumParameter m_exportLossDataType;
        IEnumParameter m_exportENRDataType;
        IEnumParameter m_exportLimitSelected;
        IEnumParameter m_exportUncertTraceDataType;
        IEnumParameter m_importDataType;
        IEnumParameter m_importLossDataType;
        IEnumParameter m_importENRDataType;
        IEnumParameter m_importLimitSelected;
        IBooleanParameter m_suppressStatusMessages;
        IEnumParameter m_calStatus;

        public NoiseFigureParameterStateFactory(IDataDictionary dd) : base("NoiseFigureParameterStateFactory")
        {   
            // Unlike the other parameters, the two trace-visibility flags get no Value assignment
            // here, so they rely on DefaultValue alone.
            m_refTraceVisible = new BooleanParameter();
            m_refTraceVisible.Key = NameStrings.RefTraceVisible;
            m_refTraceVisible.DefaultValue = false;
            m_refTraceVisible.SaveRecallType = SaveRecallTypes.ByInstState;
            SetScpiCommand(m_refTraceVisible, "[:SENSe][:NFIGure]:RTRace[:STATe]", true, true);
   
            // The Gaussian trace defaults on, the opposite of the reference trace, so a fresh
            // state shows the Gaussian trace and hides the reference trace.
            m_gaussTraceVisible = new BooleanParameter();
            m_gaussTraceVisible.Key = NameStrings.GaussTraceVisible;
            m_gaussTraceVisible.DefaultValue = true;
            m_gaussTraceVisible.SaveRecallType = SaveRecallTypes.ByInstState;
            SetScpiCommand(m_gaussTraceVisible, "[:SENSe][:NFIGure]:GAUSsian[:STATe]", true, true);

            m_continuousPeakSearch = new BooleanParameter();
            m_continuousPeakSearch.CustomerVisible = true;
            m_continuousPeakSearch.DefaultValue = false;
            m_continuousPeakSearch.DisabledErrorMessage = string.Empty;
            // The display name joins the two resource label parts directly with no separator, so
            // any spacing must come from the resources themselves.
            m_continuousPeakSearch.DisplayName = NoiseFigureResources.ContinuousPkSearchKeyLabel1 +
                                                NoiseFigureResources.ContinuousPkSearchKeyLabel2;
            m_continuousPeakSearch.Key = NameStrings.ContinuousPkSearch;
            m_continuousPeakSearch.SaveRecallType = SaveRecallTypes.ByInstState;
            m_continuousPeakSearch.Value = false;
            // This parameter is registered through the SCPI extender directly instead of the base
            // helper used for the other SCPI parameters, and its mnemonic keeps an empty "<>" slot
            // in the MARKer node.
            _scpiExtender.SetScpiCommand(m_continuousPeakSearch,
                                        ":CALCulate[:NFIGure]:MARKer<>:CPEak[:STATe]");
            
            // The search type starts at Peak for both default and value, and its display name
            // comes from the shared soft panel resources rather than the noise figure resources.
            m_PeakSearchType = new EnumParameter<PeakSearchType>();
            m_PeakSearchType.CustomerVisible = true;
            m_PeakSearchType.DefaultValue = PeakSearchType.Peak;
            m_PeakSearchType.DisabledErrorMessage = string.Empty;
            m_PeakSearchType.DisplayName = Application.ResourceCatalog.SoftpanelResources.PeakSearch;
            m_PeakSearchType.Key = NameStrings.PeakSearchType;
            m_PeakSearchType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_PeakSearchType.Value = PeakSearchType.Peak;
            SetScpiCommand(m_PeakSearchType,
                            ":CALCulate[:NFIGure]:MARKer<>:SEARch:TYPE", true, true);

            // The two validity flags start in opposite states, CheckMeasValid false and MeasValid
            // true; both are hidden and get no SCPI binding here.
            m_CheckMeasValid = new BooleanParameter();
            m_CheckMeasValid.CustomerVisible = false;
            m_CheckMeasValid.DefaultValue = false;
            m_CheckMeasValid.DisabledErrorMessage = string.Empty;
            m_CheckMeasValid.Key = NameStrings.CheckMeasValid;
            m_CheckMeasValid.SaveRecallType = SaveRecallTypes.ByInstState;
            m_CheckMeasValid.Value = false;
            
            m_MeasValid = new BooleanParameter();
            m_MeasValid.CustomerVisible = false;
            m_MeasValid.DefaultValue = true;
            m_MeasValid.DisabledErrorMessage = string.Empty;
            m_MeasValid.Key = NameStrings.MeasValid;
            m_MeasValid.SaveRecallType = SaveRecallTypes.ByInstState;
            m_MeasValid.Value = true;

            // The import/export selectors below use literal string keys rather than NameStrings
            // entries, except the uncertainty-trace exporter, so renaming one of these literals
            // changes the key the parameter is stored under.
            m_exportDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_exportDataType.CustomerVisible = false;
            m_exportDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.MeasResults;
            m_exportDataType.Key = "ExportDataType";
            m_exportDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_exportDataType.Value = NoiseFigureEnums.ImportExportDataType.MeasResults;

            m_exportLossDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_exportLossDataType.CustomerVisible = false;
            m_exportLossDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.LossCompBeforeDUT;
            m_exportLossDataType.Key = "ExportLossDataType";
            m_exportLossDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_exportLossDataType.Value = NoiseFigureEnums.ImportExportDataType.LossCompBeforeDUT;

            m_exportENRDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_exportENRDataType.CustomerVisible = false;
            m_exportENRDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.ENRMeasTable;
            m_exportENRDataType.Key = "ExportENRDataType";
            m_exportENRDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_exportENRDataType.Value = NoiseFigureEnums.ImportExportDataType.ENRMeasTable;

            // The limit selectors use LimitEnum rather than ImportExportDataType, and both the
            // export and the import selector start at Limit1.
            m_exportLimitSelected = new EnumParameter<NoiseFigureEnums.LimitEnum>();
            m_exportLimitSelected.CustomerVisible = false;
            m_exportLimitSelected.DefaultValue = NoiseFigureEnums.LimitEnum.Limit1;
            m_exportLimitSelected.Key = "ExportSelectedLimit";
            m_exportLimitSelected.SaveRecallType = SaveRecallTypes.ByInstState;
            m_exportLimitSelected.Value = NoiseFigureEnums.LimitEnum.Limit1;

            m_exportUncertTraceDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_exportUncertTraceDataType.CustomerVisible = false;
            m_exportUncertTraceDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.UserCalUncertaintyTrace;
            m_exportUncertTraceDataType.Key = NameStrings.ExportUncertTraceDataType;
            m_exportUncertTraceDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            // Value is copied from DefaultValue so the two stay in step if the default enum member
            // is changed.
            m_exportUncertTraceDataType.Value = m_exportUncertTraceDataType.DefaultValue;

            m_importDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_importDataType.CustomerVisible = false;
            // Import defaults to Limits while export defaults to MeasResults, so the general
            // import and export selectors do not start on the same data type; the loss and ENR
            // pairs do share their defaults.
            m_importDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.Limits;
            m_importDataType.Key = "ImportDataType";
            m_importDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_importDataType.Value = NoiseFigureEnums.ImportExportDataType.Limits;

            m_importLossDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_importLossDataType.CustomerVisible = false;
            m_importLossDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.LossCompBeforeDUT;
            m_importLossDataType.Key = "ImportLossDataType";
            m_importLossDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_importLossDataType.Value = NoiseFigureEnums.ImportExportDataType.LossCompBeforeDUT;

            m_importENRDataType = new EnumParameter<NoiseFigureEnums.ImportExportDataType>();
            m_importENRDataType.CustomerVisible = false;
            m_importENRDataType.DefaultValue = NoiseFigureEnums.ImportExportDataType.ENRMeasTable;
            m_importENRDataType.Key = "ImportENRDataType";
            m_importENRDataType.SaveRecallType = SaveRecallTypes.ByInstState;
            m_importENRDataType.Value = NoiseFigureEnums.ImportExportDataType.ENRMeasTable;

            m_importLimitSelected = new EnumParameter<NoiseFigureEnums.LimitEnum>();
            m_importLimitSelected.CustomerVisible = false;
            m_importLimitSelected.DefaultValue = NoiseFigureEnums.LimitEnum.Limit1;
            m_importLimitSelected.Key = "ImportSelectedLimit";
            m_importLimitSelected.SaveRecallType = SaveRecallTypes.ByInstState;
            m_importLimitSelected.Value = NoiseFigureEnums.LimitEnum.Limit1;

            m_suppressStatusMessages = new BooleanParameter();
            m_suppressStatusMessages.CustomerVisible = false;
            m_suppressStatusMessages.DefaultValue = false;
            m_suppressStatusMessages.Enabled = true;
            m_suppressStatusMessages.Key = NameStrings.SuppressStatusMessages;
            // Unlike every other parameter in this class, this one is saved as Static rather than
            // with the instrument state, and it is the only one whose Enabled flag is set
            // explicitly.
            m_suppressStatusMessages.SaveRecallType = SaveRecallTypes.Static;
            m_suppressStatusMessages.Value = false;

            m_calStatus = new EnumParameter<NoiseFigureEnums.CalStatus>();
            m_calStatus.CustomerVisible = false;
            m_calStatus.DefaultValue = NoiseFigureEnums.CalStatus.Uncal;
            m_calStatus.Key = NameStrings.CalibrationStatus;
            m_calStatus.SaveRecallType = SaveRecallTypes.ByInstState;
            m_calStatus.Value = NoiseFigureEnums.CalStatus.Uncal;
            // Calibration status starts Uncal; this SetScpiCommand call passes false as the first
            // flag, where the other three base-helper calls pass true.
            SetScpiCommand(m_calStatus,
                    "[:SENSe][:NFIGure]:CALibration:CONDition", false, true);
        }
    }
}
