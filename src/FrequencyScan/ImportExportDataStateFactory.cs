/*
 * Sets up the frequency-scan import and export state as ten enum parameters. Eight of them hold
 * the data type, trace, amplitude correction and limit line chosen on the export and import sides.
 * Two more hold default directories. Each one gets a key, a default and a current value equal to
 * that default. Each is marked not to be saved or recalled, and everything is set up in the
 * constructor.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
	public class ImportExportDataStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The base constructor receives a fixed name string. Each parameter below follows the same
        /// steps: create it, hide it from the customer, give it a NameStrings key, exclude it from
        /// save and recall, then set its value.
        /// </summary>
        public ImportExportDataStateFactory(IDataDictionary data):base("ImportExportDataStateFactory")
		{
            m_exportDataType = new EnumParameter<FScanImportExportDataType>();
                       m_exportDataType.CustomerVisible = false;
            m_exportDataType.Key = NameStrings.FreqScanExportDataType;
            m_exportDataType.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            // The chained assignment sets DefaultValue first and then gives Value the same enum
            // value, so each parameter starts out at its default. In this case both are
            // SignalList.
            m_exportDataType.Value = m_exportDataType.DefaultValue = FScanImportExportDataType.SignalList;

            // Export trace selection uses the TraceWAll enum, while import trace selection uses
            // TraceWOAll. The two sides therefore take different sets of trace values.
            m_exportTraceSelected = new EnumParameter<TraceWAll>();
            m_exportTraceSelected.CustomerVisible = false;
            m_exportTraceSelected.Key = NameStrings.FreqScanExportSelectedTrace;
            m_exportTraceSelected.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_exportTraceSelected.Value = m_exportTraceSelected.DefaultValue = TraceWAll.Trace1;

            m_exportAmptdCorrSelected = new EnumParameter<AmptdCorr>();
            m_exportAmptdCorrSelected.CustomerVisible = false;
            m_exportAmptdCorrSelected.Key = NameStrings.FreqScanExportSelectedAmptdCorr;
            m_exportAmptdCorrSelected.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_exportAmptdCorrSelected.Value = m_exportAmptdCorrSelected.DefaultValue = AmptdCorr.Corr1;

            m_exportLimitSelected = new EnumParameter<LimitLines>();
            m_exportLimitSelected.CustomerVisible = false;
            m_exportLimitSelected.Key = NameStrings.FreqScanExportSelectedLimit;
            m_exportLimitSelected.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_exportLimitSelected.Value = m_exportLimitSelected.DefaultValue = LimitLines.Limit1;

            // The import data type uses the same enum and default as the export data type but has
            // its own key. The two can be set independently.
            m_importDataType = new EnumParameter<FScanImportExportDataType>();
            m_importDataType.CustomerVisible = false;
            m_importDataType.Key = NameStrings.FreqScanImportDataType;
            m_importDataType.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_importDataType.Value = m_importDataType.DefaultValue = FScanImportExportDataType.SignalList;

            m_importTraceSelected = new EnumParameter<TraceWOAll>();
            m_importTraceSelected.CustomerVisible = false;
            m_importTraceSelected.Key = NameStrings.FreqScanImportSelectedTrace;
            m_importTraceSelected.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_importTraceSelected.Value = m_importTraceSelected.DefaultValue = TraceWOAll.Trace1;

            m_importAmptdCorrSelected = new EnumParameter<AmptdCorr>();
            m_importAmptdCorrSelected.CustomerVisible = false;
            m_importAmptdCorrSelected.Key = NameStrings.FreqScanImportSelectedAmptdCorr;
            m_importAmptdCorrSelected.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_importAmptdCorrSelected.Value = m_importAmptdCorrSelected.DefaultValue = AmptdCorr.Corr1;

            m_importLimitSelected = new EnumParameter<LimitLines>();
            m_importLimitSelected.CustomerVisible = false;
            m_importLimitSelected.Key = NameStrings.FreqScanImportSelectedLimit;
            m_importLimitSelected.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
            m_importLimitSelected.Value = m_importLimitSelected.DefaultValue = LimitLines.Limit1;

            // Emi specific keys, thus not being use in FScan
            m_importAmptdCorrDefDir = new EnumParameter<DefaultDirectory>();
            // Unlike the eight parameters above, this one and the limit directory parameter use
            // literal string keys rather than NameStrings. Their CustomerVisible flag is not set
            // here, so it stays at whatever EnumParameter starts with.
            m_importAmptdCorrDefDir.Key = "Emi Import Amptd Corr Def Directory";
            m_importAmptdCorrDefDir.DefaultValue = DefaultDirectory.Preloaded;
            // Value is read from DefaultValue, so this line must come after the DefaultValue
            // assignment. Otherwise it would copy whatever default the parameter had before.
            m_importAmptdCorrDefDir.Value = m_importAmptdCorrDefDir.DefaultValue;
            m_importAmptdCorrDefDir.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;

            // Emi specific keys, thus not being use in FScan
            m_importLimitDefDir = new EnumParameter<DefaultDirectory>();
            m_importLimitDefDir.Key = "Emi Import Limit Def Directory";
            m_importLimitDefDir.DefaultValue = DefaultDirectory.Preloaded;
            m_importLimitDefDir.Value = m_importLimitDefDir.DefaultValue;
            m_importLimitDefDir.SaveRecallType = SaveRecallTypes.NotToBeSavedOrRecalled;
		}
        /// <summary>
        /// The fields are typed as IEnumParameter, so code in this class sees only the interface
        /// and not the generic enum type used to create them.
        /// </summary>
        private IEnumParameter m_exportDataType;
        private IEnumParameter m_exportTraceSelected;
        private IEnumParameter m_exportAmptdCorrSelected;
        private IEnumParameter m_exportLimitSelected;
        private IEnumParameter m_importDataType;
        private IEnumParameter m_importTraceSelected;
        private IEnumParameter m_importAmptdCorrSelected;
        private IEnumParameter m_importLimitSelected;
        private IEnumParameter m_importAmptdCorrDefDir;
        private IEnumParameter m_importLimitDefDir;
    }
}
