/*
 * Imports a carrier setup file into one indexed OFDM parameter set; export does nothing and
 * reports success. DoImport deserializes the file into a Hashtable and checks it with
 * IsCarrierSetupDataValid. It then rewrites the table with PreviewCarrierSetupData, hands it to
 * the parameter set, and copies the input center and span into that carrier's frequency offset and
 * bandwidth arrays. All of this runs while dependency resolution is deferred, and the measurement
 * restarts afterwards. Validation has to come first, because the preview step indexes its arrays
 * with no checks of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa.Measurement;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmCarrierSetupSerializer : DataSerializerBase
    {
        private IDataDictionary _data;
        private MeasurementBase _meas;

        public CustomOfdmCarrierSetupSerializer(MeasurementBase meas)
        {
            var moduleFolder = meas.ParentApplication.ApplicationInfo.ScpiName;
            var measScpiName = "CustomOFDM";
            _fileHeader.FileType = "CarrierSetup";
            _fileExtension = "setx";
            _fileNameFilter = "Setup(*.setx)|*.setx";
            _filePrefix = "CarrierSetup";
            _initialDirectory = string.Format(@"{0}\data\{1}\{2}", moduleFolder, measScpiName, "CarrierSetup");
            _importable = true;
            _meas = meas;
            _data = meas.DataDictionary;
        }

        /// <summary>
        /// Matching ignores case, so ".STD" and ".std" files pass whatever the base class expects,
        /// as well as the base class's own ".setx" check.
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            if (Path.GetExtension(path).ToLower() == ".std")
                return true;
            return base.CheckFileExtension(path);
        }

        /// <summary>
        /// Carrier setup is import-only here: nothing is written, and true tells the caller the
        /// export succeeded.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            return true; // do nothing.
        }

        protected override bool DoImport(String path, Int32 index, List<IRecallWarning> warnings = null)
        {
            // An index of -1 selects no parameter set, so the file is not read and the import
            // still reports success.
            if (index != -1)
            {
                var currParam = _data.SafeGet<IDataDictionary>("DemodFlexOfdmParamSet" + index);
                var data = VsaSetupSerializerBase.Deserialize(path, null);
                // A file that cannot be deserialized, or that fails the index checks, returns
                // false before any setting has changed.
                if (data == null)
                    return false;
                if (!IsCarrierSetupDataValid(data))
                    return false;

                // Resolution is deferred so that the data collection and the frequency arrays are
                // all replaced before dependencies resolve once. PreviewCarrierSetupData must run
                // before SetDataCollection because it replaces arrays in the table and removes
                // keys from it.
                _meas.DependencyResolver.DeferResolve(DependencyDeferType.All);
                PreviewCarrierSetupData(data);
                ((ISaveRecallable)currParam).SetDataCollection(data);
                
                UpdateCcFrequencySettings(index, data);


                _meas.DependencyResolver.Resolve(DependencyResolveType.All);
                _meas.AbortAndRestart();
            }

            return true;
        }

        /// <summary>
        /// Keys missing from the file leave the current values unchanged. The center is stored as
        /// an offset from CarrierRefFreq: an InputCenter of 2.45e9 with a reference of 2.4e9 gives
        /// 5e7 for this carrier's slot.
        /// </summary>
        private void UpdateCcFrequencySettings(Int32 index, Hashtable data)
        {
            if (data.Contains("InputCenter"))
            {
                double value = (double)data["InputCenter"];
                double refFreq = _data.SafeGetValue<Double>("CarrierRefFreq");
                double cfOffset = value - refFreq;
                _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[index].Value = cfOffset;
                
            }

            if (data.Contains("InputSpan"))
            {
                double value = (double)data["InputSpan"];
                _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierBWArray")[index].Value = value;
            }
        }

        /// <summary>
        /// Checks every index that PreviewCarrierSetupData follows. Pilot entries index qamModIDs,
        /// and those entries index qamLevels. For the first boostQAMModIDs.Length entries of
        /// qamModIDs, the level found must also be a valid OfdmModulationType position. A missing
        /// array fails at once.
        /// </summary>
        private static bool IsCarrierSetupDataValid(Hashtable data)
        {
            int[] ruModPilotID = data.SafeGet<int[]>("DemodFlexOfdmRUMod");
            int[] ruMapIDs = data.SafeGet<int[]>("DemodFlexOfdmRUMap");
            double[] boostQAMModIDs = data.SafeGet<double[]>("DemodFlexOfdmBoostQAMModIDs");
            int[] qamModIDs = data.SafeGet<int[]>("DemodFlexOfdmQAMModID");
            int[] qamLevels = data.SafeGet<int[]>("DemodFlexOfdmQAMLevel");
            if (ruModPilotID == null || ruMapIDs == null || boostQAMModIDs == null || qamModIDs == null || qamLevels == null)
                return false;

            foreach (int id in ruModPilotID)
            {
                if (id < 0 || id >= qamModIDs.Length || qamModIDs[id] < 0 || qamModIDs[id] >= qamLevels.Length)
                    return false;
            }

            int modTypeCount = Enum.GetNames(typeof(OfdmModulationType)).Length;
            if (boostQAMModIDs.Length > qamModIDs.Length)
                return false;
            for (int i = 0; i < boostQAMModIDs.Length; i++)
            {
                if (qamModIDs[i] < 0 || qamModIDs[i] >= qamLevels.Length || qamLevels[qamModIDs[i]] < 0 || qamLevels[qamModIDs[i]] >= modTypeCount)
                    return false;
            }

            // The arithmetic is done in long so that large counts cannot wrap around. The data
            // length is the FFT length minus both guard bands: 64 minus 6 and 5 gives 53.
            long curDataLen = (long)data.SafeGet<int>("DemodFlexOfdmFFTLen") - data.SafeGet<int>("DemodFlexOfdmGuardSubcarsLower") - data.SafeGet<int>("DemodFlexOfdmGuardSubcarsUpper");
            if (curDataLen < 0 || curDataLen > int.MaxValue)
                return false;
            // newLen is the full pattern length the arrays are extended to, so neither stored
            // array may already be longer than it.
            long newLen = curDataLen * data.SafeGet<int>("DemodFlexOfdmResLen");
            long prevPatternLen = curDataLen * data.SafeGet<int>("DemodFlexOfdmRURepeatIdx");
            if (newLen < 0 || newLen > int.MaxValue || ruModPilotID.Length > newLen || ruMapIDs.Length > newLen)
                return false;
            // Extension is needed only when the stored pattern is shorter than newLen. In that
            // case the repeat start must lie inside the stored pattern, which also keeps the
            // modulo divisor in the repeat loop positive. The RU map must be at least as long as
            // the pilot array, because both are read at the same positions.
            if (newLen > ruModPilotID.Length && (prevPatternLen < 0 || prevPatternLen >= ruModPilotID.Length || ruMapIDs.Length < ruModPilotID.Length))
                return false;
            return true;
        }

        /// <summary>
        /// Changes the table in place and assumes IsCarrierSetupDataValid has passed; the arrays
        /// are indexed with no checks.
        /// </summary>
        private void PreviewCarrierSetupData(Hashtable data)
        {
            //Pattern Bluid For Complex Pattrn and full load...
            int[] ruModPilotID = data.SafeGet<int[]>("DemodFlexOfdmRUMod");
            int[] ruMapIDs = data.SafeGet<int[]>("DemodFlexOfdmRUMap");
            double[] boostQAMModIDs = data.SafeGet<double[]>("DemodFlexOfdmBoostQAMModIDs");
            int[] qamModIDs = data.SafeGet<int[]>("DemodFlexOfdmQAMModID");
            int[] qamLevels = data.SafeGet<int[]>("DemodFlexOfdmQAMLevel");
            #region PILOT 유지
            // Each pilot entry is replaced by its modulation type, reached through two lookups.
            // The array object stays in the table, so it now holds types instead of indices.
            for (int i = 0; i < ruModPilotID.Length; i++)
            {
                int ruModID = qamLevels[qamModIDs[ruModPilotID[i]]];
                ruModPilotID[i] = ruModID;
            }
            #endregion

            #region QAM BOOST 유지 기능
            {
                double[] _qamBoostVal_prev = boostQAMModIDs;

                // The boost array is rebuilt with one slot per OfdmModulationType, each defaulting
                // to 1. Every old boost value moves to the slot of its modulation type; when two
                // values map to the same type, the later one wins.
                boostQAMModIDs = new double[Enum.GetNames(typeof(OfdmModulationType)).Length];

                for (int i = 0; i < boostQAMModIDs.Length; i++)
                {
                    boostQAMModIDs[i] = 1;
                }
                for (int i = 0; i < _qamBoostVal_prev.Length; i++)
                {
                    int constIDVal = qamLevels[qamModIDs[i]];
                    boostQAMModIDs[constIDVal] = _qamBoostVal_prev[i];
                }
            }
            #endregion

            #region Complex Pattern 유지
            int repeatCnt = data.SafeGet<int>("DemodFlexOfdmRURepeatIdx");
            int curLen = data.SafeGet<int>("DemodFlexOfdmFFTLen");
            int lowerEdgeLen = data.SafeGet<int>("DemodFlexOfdmGuardSubcarsLower");
            int higherEdgeLen = data.SafeGet<int>("DemodFlexOfdmGuardSubcarsUpper");
            int curDataLen = curLen - lowerEdgeLen - higherEdgeLen;
            int resLen = data.SafeGet<int>("DemodFlexOfdmResLen");

            int[] newruModPilotID = new int[curDataLen * resLen];
            int[] newruMapIDs = new int[curDataLen * resLen];

            // Positions before nPrevPatternLen appear once. The section from there to the old end
            // repeats to fill the new length. With an old length of 6, nPrevPatternLen of 2 and a
            // new length of 10, positions 6 to 9 read 2, 3, 4 and 5.
            int nPrevPatternLen = curDataLen * repeatCnt;
            ruModPilotID.CopyTo(newruModPilotID, 0);
            ruMapIDs.CopyTo(newruMapIDs, 0);
            for (int i = ruModPilotID.Length; i < newruModPilotID.Length; i++)
            {
                int pos = (i - nPrevPatternLen) % (ruModPilotID.Length - nPrevPatternLen) + nPrevPatternLen;
                newruModPilotID[i] = ruModPilotID[pos];
                newruMapIDs[i] = ruMapIDs[pos];
            }
            data["DemodFlexOfdmRUMod"] = newruModPilotID;
            data["DemodFlexOfdmRUMap"] = newruMapIDs;
            #endregion
            // The repeat index and both lookup arrays have now been folded into the RU and boost
            // arrays, so they are removed and the parameter set never receives them.
            data["DemodFlexOfdmBoostQAMModIDs"] = boostQAMModIDs;
            data.Remove("DemodFlexOfdmRURepeatIdx");
            data.Remove("DemodFlexOfdmQAMModID");
            data.Remove("DemodFlexOfdmQAMLevel");
        }
    }  
}
