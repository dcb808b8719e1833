/*
 * Saves and loads a power sensor's calibration-factor table as XML, moving values between entries
 * of the measurement's data dictionary and a file. The constructor sets the file type, extension,
 * filter and default folder, then looks up each dictionary parameter once. DoExport and DoImport
 * both read or write those same parameter objects. Export builds a CALIBRATION document holding
 * the sensor identity fields and one CALFACTOR entry per frequency point. Import drops any lines
 * ahead of the CALIBRATION tag, accepts upper-case or mixed-case element names, and writes the
 * parsed values back into the parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Physics;
using BriroDor.Serialize;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using DataDictionary = Keysight.SA.Data.DataDictionary;

namespace BriroDor.Measurements
{
    // serializes power sensor cal table for use in DEMOD measurement
    // it is designed to be called from the power sensor configurator UI.
    // It should not be called from the DemodLegacy measurement code as there
    // would be conflict with parameters associated with external power sensors that control
    // calibration factor table and uncertainty table.

    public class CalFactorSerializer : MeasResultSerializerBase
    {
        private IMessageService _msgService;
        private IStringParameter _pwrSensorModel;
        private IStringParameter _pwrSensorOption;
        private IStringParameter _pwrSensorSerialNumber;
        private IStringParameter _pwrSensorCalDateTime;

        /// <summary>
        /// Import fills these two from the DateCalibrated text, the date as an integer in yyyyMMdd
        /// form and the time as hhmmss. Export writes the combined PowerSensorCalDateTime string
        /// instead.
        /// </summary>
        private IIntParameter _pwrSensorCalDate;
        private ITimeOfDayParameter _pwrSensorCalTime;
        private IDoubleParameter _pwrSensorRefCf;
        /// <summary>
        /// Export treats these two lists as pairs by index: frequency i goes with cal data i.
        /// </summary>
        private ListParameter _calFactorFreq;
        private ListParameter _calFactorData;
        /// <summary>
        /// Value DoImport returns once parsing reaches its end; it starts out true.
        /// </summary>
        private bool m_noError = true;

        public CalFactorSerializer(
            // synchronization object
            Object measSyncRoot,
            // data dictionary that holds all input parameters and results for the measurement
            DataDictionary data,
            // name of the application in which the measurement is executed
            string appName,
            // name of the measurement this class is intended for
            string measName,
            // measurement after being slaved
            IMeasurement theMeas)
            // params string[] names
            : base(measSyncRoot, null, data, appName, measName)
        {
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();

            _fileHeader.FileType = "PSCF"; //Power Sensor Cal Factor
            _fileExtension = "xml";
            _fileNameFilter = "PSCF(*.xml)|*.xml";
            _filePrefix = "PSCF";
            // Default folder built from the names passed in, for example appName "A" and measName
            // "M" give "A\data\M\PSCF".
            _initialDirectory = appName + "\\data\\" + measName + "\\PSCF";
            _importable = true;

            // Looked up once here and kept, so DoImport's writes land in the same parameter
            // objects other users of the dictionary see.
            _pwrSensorModel = _dataDictionary.SafeGet<IStringParameter>("PowerSensorModelNumber");
            _pwrSensorOption = _dataDictionary.SafeGet<IStringParameter>("PowerSensorOption");
            _pwrSensorSerialNumber = _dataDictionary.SafeGet<IStringParameter>("PowerSensorSerialNumber");
            _pwrSensorCalDateTime = _dataDictionary.SafeGet<IStringParameter>("PowerSensorCalDateTime");
            _pwrSensorCalDate = _dataDictionary.SafeGet<IIntParameter>("PowerSensorCalDate");
            _pwrSensorCalTime = _dataDictionary.SafeGet<ITimeOfDayParameter>("PowerSensorCalTime");
            _pwrSensorRefCf = _dataDictionary.SafeGet<IDoubleParameter>("PowerSensorRefCf");
            _calFactorFreq = _dataDictionary.SafeGet<ListParameter>("PowerSensorCfFreq");
            _calFactorData = _dataDictionary.SafeGet<ListParameter>("PowerSensorCfData");
        }

        #region IResultSerializer Members

        // Add the results from this measurement to the current NARResults
        // The CalFactorSerializer is not hooked up to result generation so it does nothing.
        protected override void AddResults()
        {
        }

        // Cross with the Import/Export settings
         // Performs the actual export of the measurement data into the specified file
        protected override bool DoExport(string path, int index)
        {
            // Both locks are held for the whole document build and file write, so the values read
            // stay consistent with one another while the file is produced.
            lock (_measSyncRoot)
            lock (DataObject.SyncRoot)
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement documentRoot;
                XmlElement xmlSubElement;

                // The root name is the same tag DoImport searches for when it skips header lines,
                // so an exported file can be read back.
                documentRoot = xmlDoc.CreateElement("CALIBRATION");
                xmlDoc.AppendChild(documentRoot);

                xmlSubElement = xmlDoc.CreateElement("ModelNumber");
                xmlSubElement.InnerText = _pwrSensorModel.Value;
                documentRoot.AppendChild(xmlSubElement);

                xmlSubElement = xmlDoc.CreateElement("Options");
                xmlSubElement.InnerText = _pwrSensorOption.Value;
                documentRoot.AppendChild(xmlSubElement);

                xmlSubElement = xmlDoc.CreateElement("SerialNumber");
                xmlSubElement.InnerText = _pwrSensorSerialNumber.Value;
                documentRoot.AppendChild(xmlSubElement);

                xmlSubElement = xmlDoc.CreateElement("DateCalibrated");
                xmlSubElement.InnerText = _pwrSensorCalDateTime.Value;
                documentRoot.AppendChild(xmlSubElement);

                xmlSubElement = xmlDoc.CreateElement("ReferenceCF");
                xmlSubElement.InnerText = Convert.ToString(_pwrSensorRefCf.Value);
                documentRoot.AppendChild(xmlSubElement);

                // Frequencies are held in Hz and written in MHz. For example, 2.4e9 becomes 2.4e9
                // × 1.0e-6 = 2400, tagged UNIT="MHZ".
                double HzToMHz = 1.0e-6;
                // The loop count comes from the frequency list alone and each pass indexes the
                // data list too, so the data list needs at least as many entries.
                for (int i = 0; i < _calFactorFreq.Value.Length; i++)
                {
                    XmlElement xmlCF = xmlDoc.CreateElement("CALFACTOR");
                    XmlElement xmlFreq = xmlDoc.CreateElement("FREQUENCY");
                    XmlAttribute xmlAttrFreq = xmlDoc.CreateAttribute("UNIT");
                    xmlAttrFreq.Value = "MHZ";
                    xmlFreq.Attributes.Append(xmlAttrFreq);
                    xmlFreq.InnerText = Convert.ToString((double)_calFactorFreq.Value[i]*HzToMHz);
                    xmlCF.AppendChild(xmlFreq);

                    // The value goes in a child that shares its parent's CALFACTOR name. DoImport
                    // reads the value from a child of that name inside each CALFACTOR entry.
                    XmlElement xmlCalData = xmlDoc.CreateElement("CALFACTOR");
                    xmlAttrFreq = xmlDoc.CreateAttribute("UNIT");
                    xmlAttrFreq.Value = "PERCENT";
                    xmlCalData.Attributes.Append(xmlAttrFreq);
                    xmlCalData.InnerText = Convert.ToString(_calFactorData.Value[i]);
                    xmlCF.AppendChild(xmlCalData);

                    documentRoot.AppendChild(xmlCF);
                }
                // The StreamWriter creates the file at path, or overwrites an existing one, and
                // the using block closes it after Save.
                using (StreamWriter streamW = new StreamWriter(path))
                {
                    xmlDoc.Save(streamW);
                }
                xmlDoc = null; // to release memory
                return true;
            }
        }

         // Performs the actual import of the measurement data into the specified file
        // This is the routine that loads the power sensor cal factor file.
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // A missing file posts an error message and returns false before anything is read, so
            // no parameter is changed.
            if (!File.Exists(path))
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.MassStorageCouldnotOpen, path);
                return false;
            }

            var fi = new FileInfo(path);

            // An empty file is rejected the same way, with the bad-cal resource message and the
            // path.
            if (fi.Length == 0)
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.ExecutionErrorBadFile,
                    ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.MEAS_WARNING_BADCAL), 
                    ResourceCatalog.files.Common.CommonResources.MEAS_WARNING_BADCAL, path);
                return false;
            }

            // The whole file is read as ASCII into one string, so the header lines can be stripped
            // before XML parsing.
            var sr = new StreamReader(path, Encoding.ASCII);

            string tablePart = sr.ReadToEnd();
            sr.Close();

            // Document structure:
            // Header Info
            // <CALIBRATION>
            //   ModelNumber
            //   Option
            //   etc...
            // </CALIBRATION>

            var fileInfo = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            fileInfo.XmlResolver = null;

            // only load the calibration part of the XML File
            var splited = new List<string>(tablePart.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
            // Counts the lines before the first line whose whole text equals "<CALIBRATION>",
            // ignoring case. If no line matches, every line is counted, and nothing is left for
            // LoadXml to parse.
            var headInfo = splited.TakeWhile(x => !string.Equals(x, "<CALIBRATION>", StringComparison.OrdinalIgnoreCase)).ToList();
            // Removes those header lines, so the rejoined text starts at the CALIBRATION element.
            splited.RemoveRange(0, headInfo.Count);
            var newTableText = string.Join("\r\n", splited.ToArray());
            fileInfo.LoadXml(newTableText);

            // Chooses the naming style. An upper-case root selects CALIBRATION, FREQUENCY,
            // CALFACTOR and UNIT. Any other root is read as Calibration, with Frequency, CalFactor
            // and Unit below it.
            var prefix = fileInfo.SelectSingleNode("CALIBRATION") == null ? "Calibration" : "CALIBRATION";

            XmlNode xmlNode;

            // Each identity field is optional. A missing element leaves the parameter's current
            // value unchanged.
            xmlNode = fileInfo.SelectSingleNode(prefix + "/ModelNumber");
            if (xmlNode != null)
                _pwrSensorModel.Value = xmlNode.InnerText;
            xmlNode = fileInfo.SelectSingleNode(prefix + "/Options");
            if (xmlNode != null)
                _pwrSensorOption.Value = xmlNode.InnerText;
            xmlNode = fileInfo.SelectSingleNode(prefix + "/SerialNumber");
            if (xmlNode != null)
                _pwrSensorSerialNumber.Value = xmlNode.InnerText;
            xmlNode = fileInfo.SelectSingleNode(prefix + "/DateCalibrated");
            if (xmlNode != null)
            {
                var datetime = xmlNode.InnerText;
                // The text is split at its first space: the part before it is the date, and the
                // rest is the time.
                var idx = datetime.IndexOf(" ");
                var dtstr = idx == -1 ? datetime : datetime.Substring(0, idx);
                DateTime dt;
                var result = DateTime.TryParse(dtstr, out dt);
                if (result)
                {
                    // A parseable date is stored as the integer yyyyMMdd.
                    _pwrSensorCalDate.Value = Convert.ToInt32(dt.ToString("yyyyMMdd"));
                }
                else
                {
                    // Text that does not parse as a date is converted straight to an integer, for
                    // example a value already written as eight digits.
                    _pwrSensorCalDate.Value = Convert.ToInt32(dtstr);
                }
                if (idx != -1)
                {
                    // The time part keeps the leading space found at idx.
                    var timestr = datetime.Substring(idx);
                    var ts = DateTime.Parse(timestr).TimeOfDay;
                    // Packs the time as hhmmss, for example 14:30:05 gives 14×10000 + 30×100 + 5 =
                    // 143005.
                    _pwrSensorCalTime.Value = ts.Hours * 10000 + ts.Minutes * 100 + ts.Seconds;
                }
            }
            xmlNode = fileInfo.SelectSingleNode(prefix + "/ReferenceCF");
            if (xmlNode != null)
                _pwrSensorRefCf.Value = Convert.ToDouble(xmlNode.InnerText);
            
            var nodeName = new[] { "Frequency", "FREQUENCY" };
            var factorName = new[] { "CalFactor", "CALFACTOR" };
            var unitName = new[] { "Unit", "UNIT" };
            // The path selects only direct children of the root, so a nested CALFACTOR holding a
            // data value is not listed as a separate entry.
            var calFactors = fileInfo.SelectNodes(prefix + "/" + factorName[prefix == "Calibration" ? 0 : 1]);
            var freqList = new ArrayList();
            var caldataList = new ArrayList();

            if (calFactors != null)
                foreach (XmlNode cf in calFactors)
                {
                    var freqNode = cf.SelectSingleNode(nodeName[prefix == "Calibration" ? 0 : 1]);
                    if (freqNode != null)
                    {
                        // The frequency element must carry the unit attribute. Its text is
                        // multiplied by the factor UnitString.Convert gives for that unit.
                        var unitstr = freqNode.Attributes.GetNamedItem(unitName[prefix == "Calibration" ? 0 : 1]).Value;
                        var unit = UnitString.Convert(unitstr);
                        freqList.Add(Convert.ToDouble(freqNode.InnerText) * unit);
                    }
                    var dataNode = cf.SelectSingleNode(factorName[prefix == "Calibration" ? 0 : 1]);
                    if (dataNode != null)
                        caldataList.Add(Convert.ToDouble(dataNode.InnerText));
                }

            // Both lists are always replaced, even by empty arrays when the file has no entries.
            // An entry lacking a frequency or data child adds to only one of the lists.
            _calFactorFreq.Value = new ListValue(freqList.ToArray(typeof(double)));
            _calFactorData.Value = new ListValue(caldataList.ToArray(typeof(double)));

            return m_noError;
        }
        #endregion
    }
}
