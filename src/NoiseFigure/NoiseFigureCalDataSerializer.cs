/*
 * Saves and restores the noise-figure calibration values as a binary file, and allows them to be
 * imported. ExportData collects only the entries named in CalCollection.CalDataKeys from the
 * shared DataDictionary and saves them through SerializeService. ImportData recalls a Hashtable
 * from the file and writes it back into the same dictionary. Both directions run under the
 * SyncRoot lock.
 */
#region Namespaces

using System;
using System.Collections;
using Agilent.Physics;
using BriroDor.Common;
using BriroDor.Common.Resources;
using BriroDor.MeasurementsCommon;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.Vsa.Measurement;
using Keysight.Ccl.Api.UI;
using BriroDor.Plugin;

#endregion

namespace BriroDor.Measurements.NoiseFigure
{
    [Serializable]
    public class NoiseFigureCalDataSerializer : DataSerializerBase
    {
        private DataDictionary m_Data;
        /// <summary>
        /// Lock for export and import. SyncRoot can replace it, which lets callers share one lock
        /// with other code that touches the same cal data.
        /// </summary>
        private Object         m_LockValue = new object();

        public NoiseFigureCalDataSerializer
                            (DataDictionary dic, String appName, String measName) 
        {
            _fileHeader.FileType  = "CalData";
            _fileExtension     = "bin";
            _fileNameFilter    = "CAL(*.bin)|*.bin";
            _filePrefix        = "CalData";
            _importable        = true;
            // The default folder is relative, e.g. appName "NF" and measName "NoiseFigure" give
            // NF\data\NoiseFigure\UserCal.
            _initialDirectory  = appName + "\\data\\" + measName + "\\UserCal";
            m_Data             = dic;
        }

        public Object SyncRoot
        {
            get { return m_LockValue; }
            set { m_LockValue = value; }
        }

        /// <summary>
        /// The index argument is not used. The method returns true whenever the save returns; an
        /// exception from the save propagates out of the lock instead.
        /// </summary>
        protected override bool DoExport( String path, int index )
        {
            lock ( SyncRoot )
            {
                ExportData( path );
            }
            return true;
        }

        /// <summary>
        /// Imports cal data from a .bin file.
        /// </summary>
        /// <param name="path">Including path.</param>
        protected override bool DoImport( String path, int index, 
                                          System.Collections.Generic.List<IRecallWarning> warnings = null)
        {
            lock ( SyncRoot )
            {
                ImportData( path );
            }
            return true;
        }

        /// <summary>
        /// Exports data to file.
        /// </summary>
        /// <param name="path">Destination full path.</param>
        private void ExportData( String path )
        {
            // Only the cal keys are gathered, so DUT settings stored in the same dictionary are
            // never written to the cal file.
            Hashtable collection = DataDictionary.GetDataCollection(m_Data, 
                                                  CalCollection.CalDataKeys);
            SerializeService.Save(collection, path, FileType.Binary);
        }

        /// <summary>
        /// Imports data from file.
        /// </summary>
        /// <param name="path">Source full path.</param>
        private void ImportData ( String path )
        {
            Hashtable collection = SerializeService.Recall(path);

            DataDictionary.DoSetDataCollection(m_Data, collection, true);
        }
    }
}
