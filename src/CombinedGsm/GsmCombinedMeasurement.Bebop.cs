/*
 * Stores the Bebop parameters and outputs through the MAC measurement object and, on swap-in,
 * refreshes the valid microwave path settings. When the given path is an empty string, both store
 * methods fall back to a fixed default folder. SwappedIn runs the base swap-in first. It then
 * passes this measurement's data dictionary, together with the hashtable stored under "Microwave
 * Path Implemented", to the path state utility.
 */
using System;
using System.Collections;
using System.IO;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.MAC;

namespace BriroDor.Measurements.CombinedGsm
{
    public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {
        private void StoreBebopParams(string filePath)
        {
            // Only an exact empty string is replaced; a null path is not equal to String.Empty and
            // is passed on to m_macMeas unchanged.
            if (filePath == String.Empty)
            {
                filePath = @"C:\temp";
            }
            m_macMeas.StoreBebopParams(filePath);
        }

        public void StoreBebopOutputs(string filePath)
        {
            if (filePath == String.Empty)
            {
                filePath = @"C:\temp";
            }
            m_macMeas.StoreBebopOutputs(filePath);
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            // The lookup runs after base.SwappedIn, so the utility sees the dictionary as the base
            // swap-in left it.
            System.Collections.Hashtable implementedAverageMapper = base.DataDictionary.SafeGet<System.Collections.Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(this.DataDictionary, implementedAverageMapper);
        }

        private delegate void ImmediateActionCallBack();
        internal delegate void MarkerPeakSearchDelegate(int scpiIndex);
    }
}
