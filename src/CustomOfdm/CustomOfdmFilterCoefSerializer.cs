/*
 * Saves and loads the arbitrary multicarrier filter coefficients of one indexed parameter set as
 * CSV. The first line is "SampleRatio,<value>" and every later line holds coefficient values.
 * Export writes with invariant culture, one coefficient per line. Import parses the header with
 * ParseSampleRatio, accepts any comma-separated layout after it, and assigns both parameters only
 * after the whole file has parsed. It then restarts the measurement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Vsa.Measurement;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmFilterCoefSerializer : DataSerializerBase
    {
        private IDataDictionary _data;
        private MeasurementBase _meas;

        public CustomOfdmFilterCoefSerializer(MeasurementBase meas)
        {
            var moduleFolder = meas.ParentApplication.ApplicationInfo.ScpiName;
            var measScpiName = "CustomOFDM";
            _fileHeader.FileType = "Filter Coefficient";
            _fileExtension = "csv";
            _fileNameFilter = "Filter Coefficient(*.csv)|*.csv";
            _filePrefix = "Filter Coefficient";
            _initialDirectory = string.Format(@"{0}\data\{1}\{2}", moduleFolder, measScpiName, "FilterCoef");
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

                var customCoefs = currParam.SafeGet<ListParameter>("DemodFlexOfdmMulticarrierFiltArbCoefs");
                var sampleRatio = currParam.SafeGet<DoubleParameter>("DemodFlexOfdmMulticarrierFiltArbCoefsSmpRatio");

                using (StreamWriter writer = new StreamWriter(path, false))
                {
                    // Invariant culture keeps "." as the decimal separator, which is the format
                    // the import parses. A culture using "," would split one number into two
                    // fields.
                    writer.WriteLine("SampleRatio," + Convert.ToString(sampleRatio.Value, CultureInfo.InvariantCulture));
                    ListValue ciqList = (ListValue)customCoefs.Value;
                    for (int i = 0; i < ciqList.Length; i++)
                    {
                        writer.WriteLine(Convert.ToString(ciqList[i], CultureInfo.InvariantCulture));
                    }
                }
            }
            return true;
        }

        protected override bool DoImport(String path, Int32 index, List<IRecallWarning> warnings = null)
        {
            var fileInfo = new FileInfo(path);
            // A zero-byte file is reported as empty before any parameter lookup or parsing.
            if (fileInfo.Length == 0)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.FileError_EmptyFileCannotRecall, ApplicationResourceHelper.GetResourceManager(CommonResources.FileEmpty), CommonResources.FileEmpty, path);

                return false;
            }
            var currParam = _data.SafeGet<IDataDictionary>("DemodFlexOfdmParamSet" + index);
            var customCoefs = currParam.SafeGet<ListParameter>("DemodFlexOfdmMulticarrierFiltArbCoefs");
            var sampleRatio = currParam.SafeGet<DoubleParameter>("DemodFlexOfdmMulticarrierFiltArbCoefsSmpRatio");

            using (StreamReader reader = new StreamReader(path))
            {
                List<double> vals = new List<double>();
                double smpRatio;
           
                // The first line must be the sample ratio header; if it is not, the method returns
                // with neither parameter changed.
                if (!ParseSampleRatio(reader.ReadLine(), out smpRatio))
                {
                    return false;
                }

                string line = reader.ReadLine();
                while(line != null)
                {
                    // Empty fields are dropped, so "1,,2" yields two values and a blank line
                    // yields none. Values can sit one per line or several per line.
                    foreach (string s in line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        double val;
                        bool isDouble = Double.TryParse(s.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
                        if (isDouble)
                        {
                            vals.Add(val);
                        }
                        else
                        { 
                            var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                            // A single non-numeric field aborts the whole import, and the earlier
                            // coefficients and sample ratio stay as they were.
                            messageService.PostErrorMsg(ScpiStatusCode.FileError_FileFormatUnrecognize, path);
                            return false;
                        }
                    }
                    line = reader.ReadLine();
                }

                // A file holding only the header line counts as empty and is reported the same way
                // as a zero-byte file.
                if (vals.Count == 0)
                {
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostErrorMsg(ScpiStatusCode.FileError_EmptyFileCannotRecall, ApplicationResourceHelper.GetResourceManager(CommonResources.FileEmpty), CommonResources.FileEmpty, path);

                    return false;
                }
                // Both parameters are assigned together, only after every line has parsed.
                sampleRatio.Value = smpRatio;
                customCoefs.Value = new ListValue(vals.ToArray());
            }
            _meas.AbortAndRestart();
            return true;
        }

        /// <summary>
        /// Requires exactly two non-empty fields: the word "sampleratio" in any case, then a number
        /// greater than 0. "SampleRatio,1.5" gives 1.5. "SampleRatio,0", a lone "SampleRatio", and
        /// three fields are each rejected with an error message, and the method returns false.
        /// </summary>
        private Boolean ParseSampleRatio(String line, out Double val)
        {
            val = -1;
            if (String.IsNullOrEmpty(line))
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.DataError, "Import Filter Coefficient : Can not Find Sample Ratio.");
                return false;
            }

            string[] tokens = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (tokens.Length != 2)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.DataError, "Import Filter Coefficient : Can not Find Sample Ratio.");
                return false;
            }

            if (tokens[0].ToLower() != "sampleratio")
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.DataError, "Import Filter Coefficient : Can not Find Sample Ratio.");
                return false;
            }

            // The value field is not trimmed here, but NumberStyles.Float already allows leading
            // and trailing white space, so "SampleRatio, 2" still parses.
            bool isDouble = Double.TryParse(tokens[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
            if (!isDouble)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.DataError, "Import Filter Coefficient : Can not Find Sample Ratio.");
                return false;
            }

            // The success check above has already passed, so val holds the parsed number; zero and
            // negative ratios are rejected here.
            if (val <= 0)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusCode.DataError, "Import Filter Coefficient : Sample Ratio Should Be Greater Than 0.");
                return false;
            }

            return true;
        }
    }
}
