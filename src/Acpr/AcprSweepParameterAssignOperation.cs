/*
 * Sets up sweep-related MAC variables for the ACPR measurement. The override assigns the detector,
 * copies the measurement center frequency into the MAC engine's CenterFrequency variable, and then
 * assigns the preamp mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    internal class AcprSweepParameterAssignOperation : SweepParameterAssignOperation
    {
        #region implementation
        /// <summary>
        /// Replaces the inherited Execute without calling base.Execute, so only these three steps
        /// run, in this order.
        /// </summary>
        public override void Execute(SetupAssistant setupAssistant)
        {
            AssignDetector(setupAssistant);

            //center frequency
            SetupCenterFrequency(setupAssistant);

            //preamps
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
        }
        #endregion

        #region private methods

        /// <summary>
        /// set Center Frequency based on MeasCenterFrequency.
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant helper class which encapsulates the execution context and current state</param>
        private static void SetupCenterFrequency(SetupAssistant setupAssistant)
        {

            IFrequencyParameter centerFreq = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("MeasCenterFrequency");
            // Nothing is written, and CenterFrequency keeps its earlier value, if
            // MeasCenterFrequency is missing, the engine has no variable table, or the table has
            // no CenterFrequency entry.
            if (centerFreq != null)
            {
                MacEngineBase _macEngine = setupAssistant.MacEngine;
                if (_macEngine.Variables != null && ((System.Collections.IDictionary)_macEngine.Variables).Contains("CenterFrequency"))
                {
                    _macEngine.Variables["CenterFrequency"].Value = centerFreq.Value;
                }
            }
        }
        #endregion
    }
}
