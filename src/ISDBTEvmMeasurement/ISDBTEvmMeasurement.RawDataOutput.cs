/*
 * Writes the captured IQ raw data array to a text file on drive C, choosing the file name from the
 * current radio standard.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using Agilent.SAPhysics.Interfaces13;

namespace BriroDor.Measurements.ISDBTEvmMeasurement {
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement {
        #region Member Variables

        /// <summary>
        /// DUT Setting for dumping raw data
        /// </summary>
        private void OutputRawData() {
            System.IO.StreamWriter isdbtRawdatafile;

            // Only the ISDBTmm standard gets its own file; every other standard shares the plain
            // ISDBT file.
            if (!DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm)) {
                // CreateText overwrites any existing file, so each call keeps only the latest
                // capture.
                isdbtRawdatafile = System.IO.File.CreateText(@"C:\ISDBTrawdata.txt");
            } else {
                isdbtRawdatafile = System.IO.File.CreateText(@"C:\ISDBTmmrawdata.txt");
            }
            for (int i = 0; i < m_IqRawData.Length; i++) {
                // The space goes before each value, so the output is one line with a leading space
                // and no newline.
                isdbtRawdatafile.Write(' ');
                isdbtRawdatafile.Write(m_IqRawData[i]);
            }
            // Closing flushes the buffered text to disk.
            isdbtRawdatafile.Close();
        }
        #endregion

    }
}
