/*
 * Imports a saved carrier setup file (.setx) into one component carrier's parameter set and
 * restarts the measurement. The constructor fixes the file type, extension, filter, prefix and
 * starting folder. DoImport deserializes the file against the chosen carrier's dictionary and
 * applies the result while dependency resolution is held back. It then copies the file's center
 * frequency and span into the multi-carrier offset and bandwidth arrays, resolves, and restarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GEvm
{
    public class NR5GEvmCarrierSetupSerializer : DataSerializerBase
    {
        private IDataDictionary _data;
        private MeasurementBase _meas;
        public NR5GEvmCarrierSetupSerializer(MeasurementBase meas)
        {
            string instName = meas.ParentApplication.ApplicationInfo.ScpiName;
            string measName = "NR5GEvm";

            _fileHeader.FileType = "CarrierSetup";

            // set base class parameters
            _fileExtension = "setx";
            _fileNameFilter = "Setup(*.setx)|*.setx";
            _filePrefix = "CarrierSetup";
            // For a ScpiName of ABC this gives ABC\data\NR5GEvm\CarrierSetup.
            _initialDirectory = instName + "\\data\\" + measName + "\\" + "CarrierSetup";
            _importable = true;

            _meas = meas;
            _data = meas.DataDictionary;
        }

        protected override bool DoExport(string path, int index)
        {
            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // An index of -1 selects no carrier; the call then changes nothing and still returns
            // true.
            if (index != -1)
            {
                IDataDictionary setupDic = _data.SafeGet<IDataDictionary>("MccMeasParamSet" + index);
                Hashtable table = VsaSetupSerializerBase.Deserialize(path, setupDic);
                // A null table ends the import with false before anything is applied or resolved.
                if (table == null)
                {
                    return false;
                }

                // Resolution is deferred while the table and the frequency arrays are written,
                // then run once afterwards without firing the completion notification.
                _meas.DependencyResolver.DeferResolve(DependencyDeferType.DuringApply);
                ((ISaveRecallable)setupDic).SetDataCollection(table);

                UpdateCcFrequencySettings(index, table);

                _meas.DependencyResolver.Resolve(DependencyResolveType.NoFireOnCompletion);
            
                _meas.AbortAndRestart();
            }

            return true;
        }

        private void UpdateCcFrequencySettings(int index, Hashtable data)
        {
            // setting center frequency
            if (data.Contains("InputCenter"))
            {
                double center = (double)data["InputCenter"];
                double preCfg = _data.SafeGetValue<double>("CarrierRefFreq");
                // The file's absolute center becomes an offset from the shared reference; for
                // example, a center of 3.5e9 with CarrierRefFreq 3.4e9 stores 1e8 at this
                // carrier's index.
                double delta = center - preCfg;

                _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[index].Value = delta;
            }

            if (data.Contains("InputSpan"))
            {
                double span = (double)data["InputSpan"];
                // The span is stored as the carrier bandwidth unchanged; a missing key leaves the
                // existing bandwidth in place.
                _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierBWArray")[index].Value = span;
            }
        }
    }
}
