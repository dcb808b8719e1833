/*
 * Holds the disturbance analyzer's import and export selections as six enumeration parameters
 * built in the constructor: for each direction a data type, a trace and an amplitude correction.
 * Every parameter is hidden from the customer, keyed by a NameStrings entry and marked for
 * automatic save and recall, so the selections are stored with the instrument state. Export and
 * import pick their trace from different enumeration types, DANTraceWAll and DANTraceWOAll, while
 * both share DANAmptdCorr for the correction.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// An empty DesignerCategory keeps Visual Studio from opening this component class in its
    /// designer view.
    /// </summary>
    [DesignerCategory("")]
    public class ImportExportDataStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportExportDataStateFactory() : base("ImportExportDataStateFactory")
        {
            m_exportDataType = new EnumParameter<DisturbanceAnalyzerImportExportDataType>();
            m_exportDataType.CustomerVisible = false;
            m_exportDataType.Key = NameStrings.DANExportDataType;
            m_exportDataType.SaveRecallType = SaveRecallTypes.Auto;
            // The chained assignment gives DefaultValue and Value the same member, so a new export
            // selection starts at Trace; the same pattern sets Peak and Corr1 for the parameters
            // below.
            m_exportDataType.Value = m_exportDataType.DefaultValue = DisturbanceAnalyzerImportExportDataType.Trace;
            m_exportTraceSelected = new EnumParameter<DANTraceWAll>();
            m_exportTraceSelected.CustomerVisible = false;
            m_exportTraceSelected.Key = NameStrings.DANExportSelectedTrace;
            m_exportTraceSelected.SaveRecallType = SaveRecallTypes.Auto;
            m_exportTraceSelected.Value = m_exportTraceSelected.DefaultValue = DANTraceWAll.Peak;
            m_exportAmptdCorrSelected = new EnumParameter<DANAmptdCorr>();
            m_exportAmptdCorrSelected.CustomerVisible = false;
            m_exportAmptdCorrSelected.Key = NameStrings.DANExportSelectedAmptdCorr;
            m_exportAmptdCorrSelected.SaveRecallType = SaveRecallTypes.Auto;
            m_exportAmptdCorrSelected.Value = m_exportAmptdCorrSelected.DefaultValue = DANAmptdCorr.Corr1;
            m_importDataType = new EnumParameter<DisturbanceAnalyzerImportExportDataType>();
            m_importDataType.CustomerVisible = false;
            m_importDataType.Key = NameStrings.DANImportDataType;
            m_importDataType.SaveRecallType = SaveRecallTypes.Auto;
            m_importDataType.Value = m_importDataType.DefaultValue = DisturbanceAnalyzerImportExportDataType.Trace;
            // The import trace uses DANTraceWOAll rather than the export's DANTraceWAll, so its
            // set of selectable members can differ from the export trace.
            m_importTraceSelected = new EnumParameter<DANTraceWOAll>();
            m_importTraceSelected.CustomerVisible = false;
            m_importTraceSelected.Key = NameStrings.DANImportSelectedTrace;
            m_importTraceSelected.SaveRecallType = SaveRecallTypes.Auto;
            m_importTraceSelected.Value = m_importTraceSelected.DefaultValue = DANTraceWOAll.Peak;
            m_importAmptdCorrSelected = new EnumParameter<DANAmptdCorr>();
            m_importAmptdCorrSelected.CustomerVisible = false;
            m_importAmptdCorrSelected.Key = NameStrings.DANImportSelectedAmptdCorr;
            m_importAmptdCorrSelected.SaveRecallType = SaveRecallTypes.Auto;
            m_importAmptdCorrSelected.Value = m_importAmptdCorrSelected.DefaultValue = DANAmptdCorr.Corr1;
        }

        /// <summary>
        /// The fields are typed by the non-generic IEnumParameter interface, while the constructor
        /// creates generic EnumParameter instances for one enumeration each.
        /// </summary>
        private IEnumParameter m_exportDataType;

        private IEnumParameter m_exportTraceSelected;

        private IEnumParameter m_exportAmptdCorrSelected;

        private IEnumParameter m_importDataType;

        private IEnumParameter m_importTraceSelected;

        private IEnumParameter m_importAmptdCorrSelected;
    }
}
