using System;
using System.Collections.Generic;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class to define general dependency info of Meas Analysis Step Active Meas Bit Map
    /// and each measurement state.
    /// </summary>
    class GeneralMeasurementStateDepInfo : global::Common.DR.DependencyInfo
    {
        IIntParameter m_AnalysisStepActiveMeasBitMap;
        /// <summary>
        /// Runs whenever the active step's bit map changes, including after switching step, so each
        /// measurement state follows the new bits.
        /// </summary>
        private static Type[] sups = { typeof(AnalysisStepActiveMeasBitMapDepInfo) };

        public GeneralMeasurementStateDepInfo(IDataDictionary data)
            : base(sups)
        {
            this.m_AnalysisStepActiveMeasBitMap = data.SafeGet<IIntParameter>("List Seq Analysis Step Active Meas Bit Map");
        }

        public override void Adjust()
        {
            // Sends the whole bit map out to the individual measurement states; base Adjust is not
            // called here.
            FlexCapCommonFunctions.UpdateMeasStates(this.m_AnalysisStepActiveMeasBitMap.Value);
        }
    }
}
