using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using BriroDor.Vsa.Measurement;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmIqValuesSerializer : DataSerializerBase
    {
        private IDataDictionary _data;
        private MeasurementBase _meas;

        public CustomOfdmIqValuesSerializer(MeasurementBase meas)
        {
            var moduleFolder = meas.ParentApplication.ApplicationInfo.ScpiName;
            var measScpiName = "CustomOFDM";
            _fileHeader.FileType = "IqValues";
            _fileExtension = "csv";
            _fileNameFilter = "IQ Values(*.csv)|*.csv";
            _filePrefix = "IqValues";
            _initialDirectory = string.Format(@"{0}\data\{1}\{2}", moduleFolder, measScpiName, "IqValues");
            _importable = true;
            _meas = meas;
            _data = meas.DataDictionary;
        }

        protected override bool DoExport(string path, int index)
        {
            // An empty path is rejected with an error message before any file is created.
            if (path.Length < 1)
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg((ScpiStatusNumber)ScpiStatusCode.ArgError_MixingWithKeyAndIndex, "The file name cannot be empty!");
                return false;
            }

            // An index of -1 writes nothing and still returns true.
            if (index != -1)
            {
                var currParam = _data.SafeGet<IDataDictionary>("DemodFlexOfdmParamSet" + index);
                var saveType = _data.SafeGetValue<SaveRecallDemodInfoDataType>("SaveDemodInfoDataType");
                var iqValues = currParam.SafeGet<ListParameter>("DemodFlexOfdmPilotVals");
                if (saveType == SaveRecallDemodInfoDataType.PreambleIq)
                {
                    iqValues = currParam.SafeGet<ListParameter>("DemodFlexOfdmPmblVals");
                }

                using (StreamWriter writer = new StreamWriter(path, false))
                {
                    ListValue ciqList = (ListValue)iqValues.Value;
                    // The loop writes Length / 2 rows, pairing neighboring values: six values give
                    // rows (v0,v1), (v2,v3) and (v4,v5).
                    AssertUtil.DebugAssert("Export IQ values", ciqList.Length % 2 == 0);
                    for (int i = 0; i < ciqList.Length / 2; i++)
                    {
                        writer.WriteLine(Convert.ToString(ciqList[i * 2], CultureInfo.InvariantCulture) + "," + Convert.ToString(ciqList[i * 2 + 1], CultureInfo.InvariantCulture));
                    }
                }
            }
            return true;
        }

        protected override bool DoImport(String path, Int32 index, List<IRecallWarning> warnings = null)
        {
            var fileInfo = new FileInfo(path);
            // A zero-byte file is reported as empty before the index is checked.
            if (fileInfo.Length == 0)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.FileError_EmptyFileCannotRecall, ApplicationResourceHelper.GetResourceManager(CommonResources.FileEmpty), CommonResources.FileEmpty, path);

                return false;
            }
            // An index of -1 reads nothing and still returns true.
            if (index != -1)
            {
                var currParam = _data.SafeGet<IDataDictionary>("DemodFlexOfdmParamSet" + index);
                var recallType = _data.SafeGetValue<SaveRecallDemodInfoDataType>("RecallDemodInfoDataType");
                var iqValues = currParam.SafeGet<ListParameter>("DemodFlexOfdmPilotVals");
                if (recallType == SaveRecallDemodInfoDataType.PreambleIq)
                {
                    iqValues = currParam.SafeGet<ListParameter>("DemodFlexOfdmPmblVals");
                }

                using (StreamReader reader = new StreamReader(path))
                {
                    List<double> vals = new List<double>();
                    string line = reader.ReadLine();
                    while (line != null)
                    {
                        // Values are collected in file order whatever the row layout, so one value
                        // per line works as long as the total is even. Empty fields between commas
                        // are skipped.
                        foreach (string s in line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            double val;
                            bool isDouble = Double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
                            if (isDouble)
                            {
                                vals.Add(val);
                            }
                            else
                            {
                                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                                messageService.PostErrorMsg(ScpiStatusCode.FileError_FileFormatUnrecognize, path);
                                // Any non-numeric field aborts the import and leaves the current
                                // list unchanged.
                                return false;
                            }
                        }
                        line = reader.ReadLine();
                    }

                    if (vals.Count == 0)
                    {
                        IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                        msgSvc.PostErrorMsg(ScpiStatusCode.FileError_EmptyFileCannotRecall, ApplicationResourceHelper.GetResourceManager(CommonResources.FileEmpty), CommonResources.FileEmpty, path);

                        return false;
                    }

                    // An odd count cannot be split into I,Q pairs, so the file is rejected as
                    // unrecognized.
                    if (vals.Count % 2 != 0)
                    {
                        var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        messageService.PostErrorMsg(ScpiStatusCode.FileError_FileFormatUnrecognize, path);
                        return false;
                    }
                    // The whole list is replaced by the parsed values; no earlier entries are
                    // kept.
                    iqValues.Value = new ListValue(vals.ToArray());
                }
                _meas.AbortAndRestart();
            }
            return true;
        }
    }
}
