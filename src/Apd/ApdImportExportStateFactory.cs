/*
 * Creates the hidden parameters that remember the import and export choices of a measurement: the
 * data type, trace, amplitude correction and limit line, kept separately for export and for
 * import. Each of these is marked not customer visible, saved with the application state, and
 * starts with its Value equal to its DefaultValue. The two limit parameters are built differently:
 * they are constructed with false and then given a single Limit1 member by hand. Two more
 * parameters, which are left customer visible and use literal keys, hold the default directory for
 * importing amplitude corrections and limits, both starting at Preloaded.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements.Apd
{
    [System.ComponentModel.DesignerCategory("")]
    public class ApdImportExportStateFactory : BriroDor.Application.StateFactoryBase
    {

        private Keysight.SA.Data.IEnumParameter m_exportDataType;
        private Keysight.SA.Data.IEnumParameter m_exportTraceSelected;
        private Keysight.SA.Data.IEnumParameter m_exportAmptdCorrSelected;
        private Keysight.SA.Data.IEnumParameter m_exportLimitSelected;
        private Keysight.SA.Data.IEnumParameter m_importDataType;
        private Keysight.SA.Data.IEnumParameter m_importTraceSelected;
        private Keysight.SA.Data.IEnumParameter m_importAmptdCorrSelected;
        private Keysight.SA.Data.IEnumParameter m_importLimitSelected;

        private Keysight.SA.Data.IEnumParameter m_importAmptdCorrDefDir;
        private Keysight.SA.Data.IEnumParameter m_importLimitDefDir;

        /// <summary>
        /// Everything happens here. The parameters are created and kept in fields, and the data
        /// argument is not read.
        /// </summary>
        public ApdImportExportStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("ApdImportExportStateFactory")
        {

            // The chained assignment sets DefaultValue first and then copies it into Value, so
            // each choice starts at its default. The later parameters use the same pattern.
            m_exportDataType = new Keysight.SA.Data.EnumParameter<ApdImportExportDataType>(true);
            m_exportDataType.CustomerVisible = false;
            m_exportDataType.Key = NameStrings.ApdExportDataType;
            m_exportDataType.SaveRecallType = SaveRecallSetup.AppState;
            m_exportDataType.Value = m_exportDataType.DefaultValue = ApdImportExportDataType.Trace;


            // Export uses the ApdTraceWAll enum while import uses ApdTraceWOAll, so each side has
            // its own trace choices. This fits the trace serializer, whose export accepts index 3
            // to mean all three traces while its import always fills a single trace index.
            m_exportTraceSelected = new Keysight.SA.Data.EnumParameter<ApdTraceWAll>(true);
            m_exportTraceSelected.CustomerVisible = false;
            m_exportTraceSelected.Key = NameStrings.ApdExportSelectedTrace;
            m_exportTraceSelected.SaveRecallType = SaveRecallSetup.AppState;
            m_exportTraceSelected.Value = m_exportTraceSelected.DefaultValue = ApdTraceWAll.Measured1;

            m_exportAmptdCorrSelected = new Keysight.SA.Data.EnumParameter<ApdAmptdCorr>(true);
            m_exportAmptdCorrSelected.CustomerVisible = false;
            m_exportAmptdCorrSelected.Key = NameStrings.ApdExportSelectedAmptdCorr;
            m_exportAmptdCorrSelected.SaveRecallType = SaveRecallSetup.AppState;
            m_exportAmptdCorrSelected.Value = m_exportAmptdCorrSelected.DefaultValue = ApdAmptdCorr.Corr1;

            // Unlike the others, this one is constructed with false, and its member list is then
            // filled explicitly at 129.
            m_exportLimitSelected = new Keysight.SA.Data.EnumParameter<ApdLimitLines>(false);
            m_exportLimitSelected.CustomerVisible = false;
            m_exportLimitSelected.Key = NameStrings.ApdExportSelectedLimit;
            m_exportLimitSelected.SaveRecallType = SaveRecallSetup.AppState;
            m_exportLimitSelected.Value = m_exportLimitSelected.DefaultValue = ApdLimitLines.Limit1;
            // Adds Limit1 as a member, so the Value and DefaultValue set just above name an entry
            // that exists in the member list.
            m_exportLimitSelected.Members.Add(EnumUtils.CreateEnumMemberInfo(ApdLimitLines.Limit1, 0, true));


            m_importDataType = new Keysight.SA.Data.EnumParameter<ApdImportExportDataType>(true);
            m_importDataType.CustomerVisible = false;
            m_importDataType.Key = NameStrings.ApdImportDataType;
            m_importDataType.SaveRecallType = SaveRecallSetup.AppState;
            m_importDataType.Value = m_importDataType.DefaultValue = ApdImportExportDataType.Trace;


            m_importTraceSelected = new Keysight.SA.Data.EnumParameter<ApdTraceWOAll>(true);
            m_importTraceSelected.CustomerVisible = false;
            m_importTraceSelected.Key = NameStrings.ApdImportSelectedTrace;
            m_importTraceSelected.SaveRecallType = SaveRecallSetup.AppState;
            m_importTraceSelected.Value = m_importTraceSelected.DefaultValue = ApdTraceWOAll.Measured1;

            m_importAmptdCorrSelected = new Keysight.SA.Data.EnumParameter<ApdAmptdCorr>(true);
            m_importAmptdCorrSelected.CustomerVisible = false;
            m_importAmptdCorrSelected.Key = NameStrings.ApdImportSelectedAmptdCorr;
            m_importAmptdCorrSelected.SaveRecallType = SaveRecallSetup.AppState;
            m_importAmptdCorrSelected.Value = m_importAmptdCorrSelected.DefaultValue = ApdAmptdCorr.Corr1;

            // Mirrors the export limit parameter: it is constructed with false and holds only the
            // explicitly added Limit1 member.
            m_importLimitSelected = new Keysight.SA.Data.EnumParameter<ApdLimitLines>(false);
            m_importLimitSelected.CustomerVisible = false;
            m_importLimitSelected.Key = NameStrings.ApdImportSelectedLimit;
            m_importLimitSelected.SaveRecallType = SaveRecallSetup.AppState;
            m_importLimitSelected.Value = m_importLimitSelected.DefaultValue = ApdLimitLines.Limit1;
            m_importLimitSelected.Members.Add(EnumUtils.CreateEnumMemberInfo(ApdLimitLines.Limit1, 0, true));

            // These keys are literal strings rather than NameStrings entries, and CustomerVisible
            // is left at whatever the parameter's default is.
            m_importAmptdCorrDefDir = new Keysight.SA.Data.EnumParameter<DefaultDirectory>(true);
            m_importAmptdCorrDefDir.Key = "Emi Import Amptd Corr Def Directory";

            // DefaultValue is assigned before Value is copied from it, so the two agree at
            // Preloaded.
            m_importAmptdCorrDefDir.DefaultValue = DefaultDirectory.Preloaded;
            m_importAmptdCorrDefDir.Value = m_importAmptdCorrDefDir.DefaultValue;
            m_importAmptdCorrDefDir.SaveRecallType = SaveRecallSetup.AppState;

            m_importLimitDefDir = new Keysight.SA.Data.EnumParameter<DefaultDirectory>(true);
            m_importLimitDefDir.Key = "Emi Import Limit Def Directory";

            m_importLimitDefDir.DefaultValue = DefaultDirectory.Preloaded;
            m_importLimitDefDir.Value = m_importLimitDefDir.DefaultValue;
            m_importLimitDefDir.SaveRecallType = SaveRecallSetup.AppState;

        }

    }
}
