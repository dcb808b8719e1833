using Keysight.Ccl.Api.ApplicationFramework;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Extends the functionality of FeatureScpiBuilder class in the Ccl with additional helper functions for this application.
    /// </summary>
    public class ApplicationScpiBuilder : FeatureScpiBuilder
    {
        private IDataDictionary _data;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tree">Scpi Node Trees</param>
        /// <param name="data">Global Dictionary</param>
        public ApplicationScpiBuilder(ScpiTree tree, IDataDictionary data) : base(tree, null)
        {
            // Kept so the fast-capture availability checks can read the global data dictionary.
            _data = data;
        }

        /// <summary>
        /// Add Init:Fcap command to the Scpi tree
        /// </summary>
        /// <param name="del">Command delegate</param>
        public void AddInitFCapCommand(System.Action<OverlappedOperationEvent> del)
        {
            var uiAction = new OverlappedOperationUIAction(del, null,
                OverlappedOperationEventDataElement.Instance);

            // INITiate:FCAPture is registered only when fast-capture hardware is present or can be
            // added by upgrade; otherwise the command is never added and the UI action is
            // discarded.
            if (FastCaptureCommon.IsFastCaptureHWAvailable(_data) || FastCaptureCommon.IsFastCaptureAvailableForUpgrade(_data))
                AddSimpleParameterlessCommand("INITiate:FCAPture", uiAction);
        }

        /// <summary>
        /// Add Abort:Fcap command to the Scpi tree
        /// </summary>
        /// <param name="del">Command delegate</param>
        public void AddAbortFCapCommand(System.Action del)
        {
            var uiAction = new CommandUIAction(del, null, null);

            // Same availability condition as the INIT command, so the start and abort commands are
            // always registered together or not at all.
            if (FastCaptureCommon.IsFastCaptureHWAvailable(_data) || FastCaptureCommon.IsFastCaptureAvailableForUpgrade(_data))
                AddSimpleParameterlessCommand("[:SENSe]:FCAPture:ABORt", uiAction);
        }

    }
}
