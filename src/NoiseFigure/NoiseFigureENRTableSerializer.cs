/*
 * Reads and writes noise-source ENR tables as text files of frequency/value pairs. It moves them
 * between a file and one of two parameter sets in the data dictionary: a measurement table or a
 * calibration table, picked by separate export and import selectors. Export writes bracketed
 * header lines carrying the serial number and model, then one "frequency,value" row per point.
 * Import accepts comma, tab or space separated rows, scales frequencies tagged MHz to hertz, and
 * reads the serial number and model back from bracketed lines. Both directions run under the
 * SyncRoot lock and have no catch, so any I/O or parse exception reaches the caller.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Globalization;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Dsp;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;
using BriroDor.Serialize;

using NameStrings = BriroDor.Measurements.NoiseFigure.NoiseFigureConstants.NameStrings;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// Description of ENR Table Serializer. *.csv
	/// </summary>
    [Serializable]
    public class NoiseFigureENRTableSerializer : DataSerializerBase
	{
        /// <summary>
        /// Supplies the file type and version text that WriteFileHeaders puts at the top of each
        /// export.
        /// </summary>
        DataFileHeader m_header;
        private object m_LockValue = new object();
		/// <summary>
		/// Chooses the table that ExportData and WriteFileHeaders read: ENRMeasTable selects the
		/// measurement parameters, and any other value selects the calibration parameters.
		/// </summary>
		IEnumParameter m_exportENRDataType;
        /// <summary>
        /// Makes the same choice for ImportData, independently of the export choice, so a file
        /// exported from one table can be imported into the other.
        /// </summary>
        IEnumParameter m_importENRDataType;
		/// <summary>
		/// Frequency and value lists form parallel pairs: entry i of one goes with entry i of the
		/// other.
		/// </summary>
		IListParameter m_measENRFrequencies;
		IListParameter m_measENRValues;
        IListParameter m_calENRFrequencies;
        IListParameter m_calENRValues;
		IStringParameter m_measSerialNumber;
		IStringParameter m_measModelID;
        IStringParameter m_calSerialNumber;
        IStringParameter m_calModelID;
		/// <summary>
		/// Second accepted extension, checked next to _fileExtension in CheckFileExtension and
		/// listed by GetValidFileExtensions.
		/// </summary>
		string m_fileExtensionBwcc; 

		const string COMMA = ",";
		const string NEWLINE = "\n";
        /// <summary>
        /// Multiplier for frequencies tagged MHz on import, e.g. "10MHz" becomes 10 * 1000000 = 1e7
        /// Hz.
        /// </summary>
        const int MHZ = 1000000;
        /// <summary>
        /// ImportData tries the separators in the order comma, tab, space, so a row that contains a
        /// comma is split as CSV even if it also has spaces or tabs.
        /// </summary>
        const char PnaEnrFileSplitter = ' ';
        const char NsEnrFileSplitter = '\t';
        const char CsvFileSplitter = ',';

        /// <summary>
        /// Builds the file header, sets the base-class file settings and looks up every parameter
        /// once; with appName "App" and measName "Meas" the initial directory becomes
        /// "App\data\Meas\ENR".
        /// </summary>
        public NoiseFigureENRTableSerializer(DataDictionary dic, string appName, string measName)
		{
            m_header = new DataFileHeader(DataFileType.EnrTable);
            m_header.LoadData();
            m_header.FileDescription = appName + ":" + measName;
			_fileHeader.FileType = "ENR";
			_fileExtension = "csv";
            m_fileExtensionBwcc = "enr";
			_fileNameFilter = "ENR(*.csv)|*.csv|ENR(*.enr)|*.enr";
            _filePrefix = "ENR";
			_importable = true;
			_initialDirectory = appName + "\\data\\" + measName + "\\ENR";

			m_exportENRDataType = dic.SafeGet<IEnumParameter>("ExportENRDataType");
            m_importENRDataType = dic.SafeGet<IEnumParameter>("ImportENRDataType");
			m_measENRFrequencies= dic.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies);
			m_measENRValues= dic.SafeGet<IListParameter>(NameStrings.MeasENRValues);
            m_calENRFrequencies = dic.SafeGet<IListParameter>(NameStrings.CalENRFrequencies);
            m_calENRValues = dic.SafeGet<IListParameter>(NameStrings.CalENRValues);
			m_measSerialNumber = dic.SafeGet<IStringParameter>(NameStrings.MeasENRSerialNumer);
			m_measModelID = dic.SafeGet<IStringParameter>(NameStrings.MeasENRModelID);
            m_calSerialNumber = dic.SafeGet<IStringParameter>(NameStrings.CalENRSerialNumer);
            m_calModelID = dic.SafeGet<IStringParameter>(NameStrings.CalENRModelID);
		}

        /// <summary>
        /// Lock object taken by DoExport and DoImport; setting it to an object that other code also
        /// locks makes export and import mutually exclusive with that code.
        /// </summary>
        public object SyncRoot
        {
            get { return m_LockValue; }
            set { m_LockValue = value; }
        }

		#region IDataSerializer Members
		protected override bool DoExport(string path, int index)
		{
			lock (SyncRoot)
			{
                using (StreamWriter tw = new StreamWriter(path, false)) // overwrite file
				{
                    // The header comes before the data rows; import skips bracketed lines, so the
                    // header is never read back as a data point.
                    WriteFileHeaders(tw);
					ExportData(tw);
				}
			}
			return true; // returns success (this serializer will throw on any failure)
		}
		
		protected override bool DoImport(string path, int index, List<IRecallWarning> warnings=null)
		{
			lock (SyncRoot)
			{
				using (StreamReader tr = new StreamReader(path))
				{
					// Any parse error throws out of ImportData before it assigns a parameter, so a
					// bad file leaves the selected table as it was.
					ImportData(tr);
				}
			}
			return true; // returns success (this serializer will throw on any failure)
		}
		#endregion
		private void ExportData(TextWriter tw)
		{
            double[] Frequencies;
			double[] Values;
            // The same selector also drives WriteFileHeaders, so the header's serial number and
            // model always belong to the table whose rows follow.
            NoiseFigureEnums.ImportExportDataType eDataType = (NoiseFigureEnums.ImportExportDataType)m_exportENRDataType.Value;
            if (eDataType == NoiseFigureEnums.ImportExportDataType.ENRMeasTable)
            {
                Frequencies = (double[])m_measENRFrequencies.Value.ToArray();
                Values = (double[])m_measENRValues.Value.ToArray();
            }
            else
            {
                Frequencies = (double[])m_calENRFrequencies.Value.ToArray();
                Values = (double[])m_calENRValues.Value.ToArray();
            }

			// The frequency list sets the row count, so the value list needs at least as many
			// entries; any extra values are not written.
			int count = Frequencies.Length;
			for (int i = 0; i < count; ++i)
			{
				// ToString uses the invariant culture, matching how import parses the value
				// column, so no extra commas appear in the written line.
				tw.Write(Frequencies[i].ToString(CultureInfo.InvariantCulture));
				tw.Write(COMMA);
				tw.Write(Values[i].ToString(CultureInfo.InvariantCulture));
				tw.Write(NEWLINE);

			}
		}

		/// <summary>
		/// Collects frequencies, ENR values, serial number and model line by line, and assigns them
		/// to the selected table only after the last line. Lines starting with "#" or "!" are
		/// comments. Lines with no separator, such as blank lines, are skipped.
		/// </summary>
		private void ImportData(TextReader tr)
		{
			string MeasureModelID = "";
			string MeasureSerialNumber = "";
			ArrayList FrequencyArray =new ArrayList();
			ArrayList EnrValuesArray =new ArrayList();
            // TrimEnd strips any trailing ']' and ',' characters, removing a header line's closing
            // bracket.
            char[] charsToTrim = { ']', ',' };
            // TrimEnd removes trailing 'M', 'H' and 'z' in any order, leaving the number: "10MHz"
            // becomes "10".
            char[] charsTomHzTrim = { 'M', 'H', 'z' };
            // Splitting at both colons and spaces yields empty entries wherever the two stand
            // together, which moves the value's index.
            char[] charsToRemove = { ':', ' ' };
            string[] spliter;
            string FrequencyString;
			string data;
			while ((data = tr.ReadLine()) != null)
			{
				if(!data.StartsWith("#")&&!data.StartsWith("!"))
				{
					// Bracketed lines only supply the serial number and model; other headers such
					// as Filetype and Version are ignored.
					if (data.StartsWith("["))
					{
                        if (data.Contains("Serialnumber"))
                        {
                            // The index depends on the header style. "[Serialnumber ABC]" splits
                            // into two parts and uses index 1. "[Serialnumber: ABC]" splits into
                            // three with an empty middle part and uses index 2. "[Serialnumber :
                            // ABC]" splits into four and uses index 3. After trimming, each case
                            // yields "ABC".
                            string[] SerialNumberString = data.Split(charsToRemove);
                            if (SerialNumberString.Length > 3)
                            {
                                MeasureSerialNumber = SerialNumberString[3].TrimEnd(charsToTrim);
                            }
                            else if (SerialNumberString.Length > 2)
                            {
                                MeasureSerialNumber = SerialNumberString[2].TrimEnd(charsToTrim);
                            }
                            else if (SerialNumberString.Length > 1)
                            {
                                MeasureSerialNumber = SerialNumberString[1].TrimEnd(charsToTrim);
                            }
                            else MeasureSerialNumber = "";
                        }
                        else if (data.Contains("Model"))
                        {
                            // Follows the same rule with one case fewer: "[Model X]" uses index 1
                            // and "[Model: X]" uses index 2.
                            string[] ModelStringer = data.Split(charsToRemove);
                            if (ModelStringer.Length > 2)
                            {
                                MeasureModelID = ModelStringer[2].TrimEnd(charsToTrim);
                            }
                            else if (ModelStringer.Length > 1)
                            {
                                MeasureModelID = ModelStringer[1].TrimEnd(charsToTrim);
                            }
                            else MeasureModelID = "";
                        }

					}
                    else if (data.IndexOf(CsvFileSplitter) > -1) // Comma spliter exists. Must be CSV file
                    {
						// Only the first two columns are used: frequency, then ENR.
						spliter = data.Split (CsvFileSplitter);
                        // "10MHz,15.2" stores 1e7 Hz and 15.2, while "1000000000,15.2" stores the
                        // frequency as written.
                        if (spliter[0].Contains("MHz"))
                        {
                            FrequencyString = spliter[0].TrimEnd(charsTomHzTrim);
                            FrequencyArray.Add(Convert.ToDouble(FrequencyString, CultureInfo.InvariantCulture) * MHZ);
                        }
                        else
                        {
                            // Plain frequencies are parsed in the invariant culture, like ENR
                            // values.
                            FrequencyArray.Add(Convert.ToDouble(spliter[0], CultureInfo.InvariantCulture));
                        }
                        EnrValuesArray.Add(Convert.ToDouble(spliter[1], CultureInfo.InvariantCulture));

					}
                    else if (data.IndexOf(NsEnrFileSplitter) > -1) // NoiseSource enr file. tab spliter exists.
                    {
                        // RemoveEmptyEntries makes a run of tabs act as one separator.
                        spliter = data.Split(new char[] { NsEnrFileSplitter }, StringSplitOptions.RemoveEmptyEntries);
                        if (spliter[0].Contains("MHz"))
                        {
                            FrequencyString = spliter[0].TrimEnd(charsTomHzTrim);
                            FrequencyArray.Add(Convert.ToDouble(FrequencyString, CultureInfo.InvariantCulture) * MHZ);
                        }
                        else
                        {
                            FrequencyArray.Add(Convert.ToDouble(spliter[0], CultureInfo.InvariantCulture));
                        }
                        EnrValuesArray.Add(Convert.ToDouble(spliter[1], CultureInfo.InvariantCulture));
                    }
                    else if (data.IndexOf(PnaEnrFileSplitter) > -1) // PNA enr file. blank spliter exists.
                    {
                        // Here the unit may stand as its own token. "10 MHz 15.2" gives 10 * 1e6
                        // Hz, with the ENR in the third token, while "1000000000 15.2" takes the
                        // first two tokens as they are.
                        spliter = data.Split(new char[] { PnaEnrFileSplitter }, StringSplitOptions.RemoveEmptyEntries);
                        if (spliter[1].Contains("MHz"))
                        {
                            FrequencyString = spliter[0];
                            FrequencyArray.Add(Convert.ToDouble(FrequencyString, CultureInfo.InvariantCulture) * MHZ);
                            EnrValuesArray.Add(Convert.ToDouble(spliter[2], CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            FrequencyArray.Add(Convert.ToDouble(spliter[0], CultureInfo.InvariantCulture));
                            EnrValuesArray.Add(Convert.ToDouble(spliter[1], CultureInfo.InvariantCulture));
                        }
                    }
				}
			}
            // The serial number and model are stored even when the file had no such lines, in
            // which case the target strings become empty.
            NoiseFigureEnums.ImportExportDataType eDataType = (NoiseFigureEnums.ImportExportDataType)m_importENRDataType.Value;
            if (eDataType == NoiseFigureEnums.ImportExportDataType.ENRMeasTable)
            {
                // The lists keep file order; points are neither sorted nor checked for duplicate
                // frequencies.
                m_measENRFrequencies.Value = new ListValue(FrequencyArray.ToArray(typeof(double)));
                m_measENRValues.Value = new ListValue(EnrValuesArray.ToArray(typeof(double)));
                m_measSerialNumber.Value = MeasureSerialNumber;
                m_measModelID.Value = MeasureModelID;
            }
            else
            {
                m_calENRFrequencies.Value = new ListValue(FrequencyArray.ToArray(typeof(double)));
                m_calENRValues.Value = new ListValue(EnrValuesArray.ToArray(typeof(double)));
                m_calSerialNumber.Value = MeasureSerialNumber;
                m_calModelID.Value = MeasureModelID;
            }



		}

        /// <summary>
        /// Writes lines such as "[Serialnumber ABC]", which ImportData reads back at token index 1;
        /// import skips the Filetype and Version lines. Being virtual, this method can be replaced
        /// by a derived class.
        /// </summary>
        protected virtual void WriteFileHeaders(TextWriter tw)
        {
            tw.WriteLine("[Filetype " + m_header.DataHeaderLine1 + "]");
            tw.WriteLine("[Version " + m_header.GetVersion() + "]");
            string ModelID, SerialNumber;
            NoiseFigureEnums.ImportExportDataType eDataType = (NoiseFigureEnums.ImportExportDataType)m_exportENRDataType.Value;
            if (eDataType == NoiseFigureEnums.ImportExportDataType.ENRMeasTable)
            {
                ModelID = m_measModelID.Value;
                SerialNumber = m_measSerialNumber.Value;
            }
            else
            {
                ModelID = m_calModelID.Value;
                SerialNumber = m_calSerialNumber.Value;
            }

            tw.WriteLine("[Serialnumber " + SerialNumber + "]");
            tw.WriteLine("[Model " + ModelID + "]");
        }

        /// <summary>
        /// Accepts a path whose extension, compared without regard to case, matches either
        /// extension: with "csv" and "enr", "Table.ENR" passes and "Table.txt" fails.
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            if (this._fileExtension == null)
            {
                //Failed to check file extension, not initialized properly.
                return false;
            }
            string inputFileExtensionBWCC = "." + this._fileExtension.ToLower();
            string fileExtensionBwcc = "." + this.m_fileExtensionBwcc.ToLower();
            try
            {
                return (System.IO.Path.GetExtension(path).ToLower() == inputFileExtensionBWCC) || (System.IO.Path.GetExtension(path).ToLower() == fileExtensionBwcc);
            }
            catch (ArgumentException)
            {
                // Path.GetExtension throws ArgumentException for some malformed paths; such a path
                // counts as not matching.
                return false;
            }

        }
        /// <summary>
        /// Builds the text naming both extensions: "csv" and "enr" give ".csv or .enr". Neither
        /// index nor isImport changes the result.
        /// </summary>
        protected override String GetValidFileExtensions(int index, bool isImport)
        {
            string extention = String.Empty;
            // add csv always (always import or export csv)
            string validExtensions = this._fileExtension.ToLower();
            if (!validExtensions.StartsWith("."))
            {
                validExtensions = "." + validExtensions;
                extention += validExtensions;
            }
            // add enr to the list
            string enrExtention = this.m_fileExtensionBwcc.ToLower();
            if (!enrExtention.StartsWith("."))
            {
                enrExtention = "." + enrExtention;
                extention = extention + " or " + enrExtention;
            }
            return extention;
        }

	}
}
