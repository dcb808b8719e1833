/*
 * Extends the common marker actions for the CDPower measurement with one more array action, a
 * marker despread. Each override calls its base method first, so the common actions are created,
 * given commands and wired before the despread action is handled. The base InitializeFactory runs
 * these steps in the order add, commands, connect.
 */
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    using BriroDor.Measurements.CodeDomainWcdma;
    public class CdpMarkerActionFactory : CommonMarkerActionFactory
    {
        #region Private fields
        private readonly CdpWcdmaPeakSearchHandler _wcdmaCdpWcdmaPeakHandler;
        private ImmediateAction _markerDespread;
        #endregion

        #region Constructors
        /// <summary>
        /// The scpiName passed to the base is fixed to "CDPower", so every marker command is built
        /// under :CALCulate:CDPower.
        /// </summary>
        public CdpMarkerActionFactory(CdpWcdmaPeakSearchHandler wcdmaCdpWcdmaPeakHandler, System.Action markerAllOffHandler = null)
            : base("CDPower", wcdmaCdpWcdmaPeakHandler, markerAllOffHandler)
        {
            SkipDataCollect = true;

            _wcdmaCdpWcdmaPeakHandler = wcdmaCdpWcdmaPeakHandler;
        }
        #endregion

        #region Protected methods
        protected override void AddImmediateActions()
        {
            base.AddImmediateActions();
            // The despread action is created as an array action, and the DataDictionary exposes it
            // as "MarkerToDespreadAction".
            _markerDespread = new ImmediateAction { IsArray = true };

            DataDictionary.Add("MarkerToDespreadAction", _markerDespread);
        }

        protected override void SetupScpiCommands(string measNode)
        {
            base.SetupScpiCommands(measNode);

            // Example: with measNode "CDPower" the command becomes
            // ":CALCulate:CDPower:MARKer<12>[:SET]:DESPread". It is set directly on _scpiExtender
            // instead of through the null-checking AddImmdiateCommand.
            string markerStr = ":CALCulate:" + measNode + ":MARKer<12>";

            //complex setters
            _scpiExtender.SetImmediateActionCommand(_markerDespread, markerStr + "[:SET]:DESPread");
        }

        protected override void ConnectActions()
        {
            base.ConnectActions();
            // The handler's ExecuteMarkerDespread becomes the despread callback.
            // ConnectMarkerCallback leaves it unset if the delegate is null.
            ConnectMarkerCallback(_markerDespread, _wcdmaCdpWcdmaPeakHandler.ExecuteMarkerDespread);
        }
        
        #endregion
    }
}
