/*
 * Creates the strip chart's import and export selections as enum parameters with State
 * save-recall. They record which data category is being moved and which trace, amplitude
 * correction or limit line is chosen on each side, plus the default directory used when importing
 * corrections and limits. All are set up once in the constructor with each Value equal to its
 * DefaultValue, and the eight selection parameters are hidden from the customer. No parameter here
 * gets a SCPI command, display name or range.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
    [System.ComponentModel.DesignerCategory("")]
    public class ImportExportDataStateFactory : StateFactoryBase
    {

        /// <summary>
        /// Export-side selections: data category plus one chosen trace, amplitude correction and
        /// limit line.
        /// </summary>
        private IEnumParameter m_exportDataType;
        private IEnumParameter m_exportTraceSelected;
        private IEnumParameter m_exportAmptdCorrSelected;
        private IEnumParameter m_exportLimitSelected;

        /// <summary>
        /// Import-side counterparts of the export selections above.
        /// </summary>
        private IEnumParameter m_importDataType;
        private IEnumParameter m_importTraceSelected;
        private IEnumParameter m_importAmptdCorrSelected;
        private IEnumParameter m_importLimitSelected;
        /// <summary>
        /// Default directories for importing amplitude corrections and limit lines; unlike the
        /// selections, these leave CustomerVisible at whatever the parameter type starts with.
        /// </summary>
        private IEnumParameter m_importAmptdCorrDefDir;
        private IEnumParameter m_importLimitDefDir;


        /// <summary>
        /// Each selection is hidden, keyed and set to State, then given its default through one
        /// chained assignment that stores the enum value in DefaultValue first and then the same
        /// value in Value.
        /// </summary>
        public ImportExportDataStateFactory(IDataDictionary data)
            : base("ImportExportDataStateFactory")
        {
            m_exportDataType = new EnumParameter<StripChartImportExportDataType>();
            m_exportDataType.CustomerVisible = false;
            // The two data-type keys are literal strings, while the other selections take their
            // keys from NameStrings.
            m_exportDataType.Key = "StripChartExportDataType";
            m_exportDataType.SaveRecallType = eDeviceSaveRecallType.State;
            m_exportDataType.Value = m_exportDataType.DefaultValue = StripChartImportExportDataType.Trace;

            m_exportTraceSelected = new EnumParameter<SCHTraceWAll>();
            m_exportTraceSelected.CustomerVisible = false;
            m_exportTraceSelected.Key = NameStrings.SCHExportSelectedTrace;
            m_exportTraceSelected.SaveRecallType = eDeviceSaveRecallType.State;
            m_exportTraceSelected.Value = m_exportTraceSelected.DefaultValue  = SCHTraceWAll.Trace1;

            m_exportAmptdCorrSelected = new EnumParameter<SCHAmptdCorr>();
            m_exportAmptdCorrSelected.CustomerVisible = false;
            m_exportAmptdCorrSelected.Key = NameStrings.SCHExportSelectedAmptdCorr;
            m_exportAmptdCorrSelected.SaveRecallType = eDeviceSaveRecallType.State;
            m_exportAmptdCorrSelected.Value = m_exportAmptdCorrSelected.DefaultValue = SCHAmptdCorr.Corr1;

            m_exportLimitSelected = new EnumParameter<SCHLimitLines>();
            m_exportLimitSelected.CustomerVisible = false;
            m_exportLimitSelected.Key = NameStrings.SCHExportSelectedLimit;
            m_exportLimitSelected.SaveRecallType = eDeviceSaveRecallType.State;
            m_exportLimitSelected.Value = m_exportLimitSelected.DefaultValue = SCHLimitLines.Limit1;

            m_importDataType = new EnumParameter<StripChartImportExportDataType>();
            m_importDataType.CustomerVisible = false;
            m_importDataType.Key = "SCHImportDataType";
            m_importDataType.SaveRecallType = eDeviceSaveRecallType.State;
            m_importDataType.Value = m_importDataType.DefaultValue = StripChartImportExportDataType.Trace;

            // Import trace choices come from SCHTraceWOAll whereas export uses SCHTraceWAll, so
            // the two trace selections draw values from different enum types.
            m_importTraceSelected = new EnumParameter<SCHTraceWOAll>();
            m_importTraceSelected.CustomerVisible = false;
            m_importTraceSelected.Key = NameStrings.SCHImportSelectedTrace;
            m_importTraceSelected.SaveRecallType = eDeviceSaveRecallType.State;
            m_importTraceSelected.Value = m_importTraceSelected.DefaultValue = SCHTraceWOAll.Trace1;

            m_importAmptdCorrSelected = new EnumParameter<SCHAmptdCorr>();
            m_importAmptdCorrSelected.CustomerVisible = false;
            m_importAmptdCorrSelected.Key = NameStrings.SCHImportSelectedAmptdCorr;
            m_importAmptdCorrSelected.SaveRecallType = eDeviceSaveRecallType.State;
            m_importAmptdCorrSelected.Value = m_importAmptdCorrSelected.DefaultValue = SCHAmptdCorr.Corr1;

            m_importLimitSelected = new EnumParameter<SCHLimitLines>();
            m_importLimitSelected.CustomerVisible = false;
            m_importLimitSelected.Key = NameStrings.SCHImportSelectedLimit;
            m_importLimitSelected.SaveRecallType = eDeviceSaveRecallType.State;
            m_importLimitSelected.Value = m_importLimitSelected.DefaultValue = SCHLimitLines.Limit1;

            m_importAmptdCorrDefDir = new EnumParameter<DefaultDirectory>();
            m_importAmptdCorrDefDir.Key = "Emi Import Amptd Corr Def Directory";
            m_importAmptdCorrDefDir.DefaultValue = DefaultDirectory.Preloaded;
            // Here Value is read back from DefaultValue after it is set, so both start at
            // Preloaded.
            m_importAmptdCorrDefDir.Value = m_importAmptdCorrDefDir.DefaultValue;
            m_importAmptdCorrDefDir.SaveRecallType = eDeviceSaveRecallType.State;

            m_importLimitDefDir = new EnumParameter<DefaultDirectory>();
            m_importLimitDefDir.Key = "Emi Import Limit Def Directory";
            m_importLimitDefDir.DefaultValue = DefaultDirectory.Preloaded;
            m_importLimitDefDir.Value = m_importLimitDefDir.DefaultValue;
            m_importLimitDefDir.SaveRecallType = eDeviceSaveRecallType.State;
        }
    }
}
