/*
 * Saves and loads a disturbance list as a CSV file for the disturbance analyzer measurement. The
 * constructor looks up the sorted and unsorted disturbance list parameters, the Y axis unit and
 * the impedance in the shared data dictionary. Export writes header lines, parameters, a Y axis
 * unit line, a DATA marker, a column header and one row per sorted disturbance, with amplitudes
 * converted from dBm to the current unit. Import checks the file, appends each row to the unsorted
 * lists with amplitudes converted back to dBm, then asks the measurement's state factory to sort.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BriroDor.Measurements.DisturbanceAnalyzer;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using Agilent.SAPhysics;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using System.IO;


namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class DanDisturbanceListSerializer: MeasResultSerializerBase
    {
        /// <summary>
        /// Set with "as", so it is null when the measurement passed in is not a DanMeasurement;
        /// import dereferences it for the SCPI name check and for clearing and sorting.
        /// </summary>
        DanMeasurement m_meas;
        /// <summary>
        /// Number of rows in the sorted lists; export writes exactly this many rows, and import
        /// adds one per imported row.
        /// </summary>
        private IIntParameter m_numOfDisturbances;
        private SAListParameter<double> m_distDuration;
        private SAListParameter<double> m_pkDistList;
        private SAListParameter<double> m_qpdDistList;
        private SAListParameter<string> m_typeOfDist;
        private SAListParameter<double> m_distListTime;
        private SAListParameter<int> m_distListDate;
        private SAListParameter<string> m_distListComment;
        /// <summary>
        /// Count for the unsorted lists, which import fills before sorting.
        /// </summary>
        private IIntParameter m_numOfUnsortedDists;
        private SAListParameter<double> m_unsortedDistDuration;
        private SAListParameter<double> m_unsortedPkAmptdList;
        private SAListParameter<double> m_unsortedQpdAmptdList;
        private SAListParameter<string> m_unsortedTypeOfDist;
        private SAListParameter<double> m_unsortedDistListTime;
        private SAListParameter<int> m_unsortedDistListDate;
        private SAListParameter<string> m_unsortedDistListComment;
        private IAmplitudeUnitParameter m_yUnit;
        private IImpedanceParameter m_impedance;

        /// <summary>
        /// Empty key list handed to the base class.
        /// </summary>
        static string[] keys = new string[]
		{
        };

        public DanDisturbanceListSerializer( object measSyncRoot, DataDictionary data, string appName, string measName, IMeasurement theMeas )
            : base( measSyncRoot, keys, data, appName, measName )
        {
            m_meas = theMeas as DanMeasurement;

            // Import requires the file's first line to equal this text, which WriteFileHeaders
            // writes as its first line.
            _fileHeader.FileType = "DisturbanceList";
            _fileExtension = "csv";
            _fileNameFilter = "DistL(*.csv)|*.csv";
            _filePrefix = "DistL";

            // Relative folder built from the application and measurement names, such as
            // "App\data\Meas\DisturbanceList".
            _initialDirectory = appName + "\\data\\" + measName + "\\DisturbanceList";

            _importable = true;

            // Maps the unit parameter's name to the label used for it in the file.
            NameConversionTable.Add(NameStrings.YAxisUnit, "Y Axis Unit");

            m_numOfDisturbances = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumberOfDists);
            m_distDuration = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistDuration);
            m_pkDistList = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListPkAmptd);
            m_qpdDistList = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListQpdAmptd);
            m_typeOfDist = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.TypeOfDist);
            m_distListTime = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListTime);
            m_distListDate = _dataDictionary.SafeGet<SAListParameter<int>>(NameStrings.DistListDate);
            m_distListComment = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.DistListComment);
            m_numOfUnsortedDists = _dataDictionary.SafeGet<IIntParameter>(NameStrings.UnsortedNumberOfDists);
            m_unsortedDistDuration = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.UnsortedDistDuration);
            m_unsortedPkAmptdList = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.UnsortedDistListPkAmptd);
            m_unsortedQpdAmptdList = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.UnsortedDistListQpdAmptd);
            m_unsortedTypeOfDist = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.UnsortedTypeOfDist);
            m_unsortedDistListTime = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.UnsortedDistListTime);
            m_unsortedDistListDate = _dataDictionary.SafeGet<SAListParameter<int>>(NameStrings.UnsortedDistListDate);
            m_unsortedDistListComment = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.UnsortedDistListComment);

            m_yUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            // Impedance used by the dBm conversions in both directions.
            m_impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
        }

        protected override bool DoImport( string path, int index, List<IRecallWarning> warnings = null )
        {
            // A missing file posts a missing data error and returns false instead of throwing.
            if (!File.Exists(path))
            {
                IMessageService _msgService = InstrumentServiceProvider.GetService<IMessageService>();
                _msgService.PostErrorMsg((ScpiStatusNumber.MISSING_DATA & ~ScpiStatusNumber.ERRORMASK), path);
                return false;
            }

            FileInfo finfo = new FileInfo(path);
            // A zero length file is reported as corrupt data and not parsed.
            if (finfo.Length == 0)
            {
                IMessageService _msgService = InstrumentServiceProvider.GetService<IMessageService>();
                _msgService.PostErrorMsg((ScpiStatusNumber.CORRUPT_DATA & ~ScpiStatusNumber.ERRORMASK),
                                         ApplicationResourceHelper.GetResourceManager(CommonResources.IO_EmptyFile),
                                         CommonResources.IO_EmptyFile, path);
                return false;
            }

            StreamReader reader = new StreamReader(path, System.Text.Encoding.ASCII);
            if (reader == null)
                throw new Exception("The specified file could not be opened.");

            Regex re1 = new Regex(@"\s*,\s*");
            Regex re2 = new Regex(@"\s+");

            // Lines are split on CRLF only. The last element is the empty text after the final
            // line break.
            string[] fileStrings = reader.ReadToEnd().Split( new[] { "\r\n" }, StringSplitOptions.None );
            reader.Close();
            // The first line must be the file type, and the second must end with this
            // measurement's SCPI name, so lists saved by another measurement are rejected.
            if ((fileStrings[0] != _fileHeader.FileType) || fileStrings[1].EndsWith(m_meas.ScpiName) == false)
            {
                IMessageService _msgService = InstrumentServiceProvider.GetService<IMessageService>();
                _msgService.PostErrorMsg((ScpiStatusNumber.CORRUPT_DATA & ~ScpiStatusNumber.ERRORMASK),
                                         ApplicationResourceHelper.GetResourceManager(CommonResources.IO_ErrorUnexpectedDataType),
                                         CommonResources.IO_ErrorUnexpectedDataType, path);
                return false;
            }

            // The file is read a second time, and the parser splits the full text again.
            reader = new StreamReader(path, Encoding.ASCII);

            ImportSignalListString(index, reader.ReadToEnd());

            reader.Close();
            reader.Dispose();
            return true;
        }

        protected override void AddResults()
        {
        }

        /// <summary>
        /// Import reads the unit from line index 4 and data from index 7. That matches this layout
        /// when four header lines come first: 0 to 3 headers, 4 unit, 5 DATA, 6 column header.
        /// </summary>
        protected override bool DoExport( string path, int index )
        {
            string strColumnHeader = "NO,Duration,Peak Amptd,Quasi Peak Amptd,Type of Disturbance,Time Stamp,Comment";

            StreamWriter writer = new StreamWriter(path, false);
            ConstructJustHeadersAndParams(writer);

            //Write y-axis units
            writer.WriteLine( "Y Axis Unit ," + YAxisUnitsStateFactory.ConvertYAxisUnitToString( m_yUnit ) );

            //Start Writing Data line
            writer.WriteLine("DATA");

            //Write column header line
            writer.WriteLine(strColumnHeader);

            //Write csv data values:
            for (int i = 0; i < m_numOfDisturbances.Value; ++i)
            {
                // Row numbers start at 1; import ignores this column.
                writer.Write((i+1).ToString() + ",");
                // Duration is written as formatted time text; import keeps only the part before
                // the first space.
                writer.Write(((ColumnData<double>)m_distDuration.Value).GetFormattedValue(typeof(ITimeParameter), i, 0.0, false) + ",");
                // Amplitudes are stored in dBm and written in the current Y axis unit. Import
                // converts them back using the unit named in the file, not the current one.
                writer.Write(YAxisConversion.ConvertFromDbm(m_pkDistList.Value[i], m_yUnit, m_impedance).ToString() + ",");
                writer.Write(YAxisConversion.ConvertFromDbm(m_qpdDistList.Value[i], m_yUnit, m_impedance).ToString() + ",");
                writer.Write(m_typeOfDist.Value[i].ToString() + ",");
                // Date and time are joined by one space in a single column. Import splits them on
                // that space, then splits the date on "/" and the time on ":".
                writer.Write(((ColumnData<int>)m_distListDate.Value).GetFormattedValue(typeof(DateParameter), i, 0.0, false) + " " + ((ColumnData<double>)m_distListTime.Value).GetFormattedValue(typeof(ITimeOfDayParameter), i, 0.0, true) + ",");
                // The comment is the last column. The importer splits each row into at most seven
                // fields, so commas in a comment are kept.
                writer.WriteLine(m_distListComment.Value[i].ToString());
            }

            // Returns true once the writer is closed; write errors surface as exceptions rather
            // than false.
            writer.Close();
            return true;
        }

        /// <summary>
        /// The literal first line must match _fileHeader.FileType for the file to import again.
        /// </summary>
        protected override void WriteFileHeaders(System.IO.TextWriter tw)
        {
            tw.WriteLine("DisturbanceList");
            tw.WriteLine(_header.DataHeaderLine2);
            tw.WriteLine(_header.DataHeaderLine3);
            tw.WriteLine(_header.DataHeaderLine4);
        }

        protected override void WritePreParamHeaders(System.IO.TextWriter tw)
        {
        }

        private void ImportSignalListString( int index, string text )
        {
            // Existing disturbances are cleared only when the sorted count is nonzero.
            IIntParameter numOfDists = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumberOfDists);
            if (numOfDists.Value != 0)
                m_meas.DistListDataHandler.ClearAllDists();

            Regex re1 = new Regex(@"\s*,\s*");

            string[] fileStrings = text.Split( new[] { "\r\n" }, StringSplitOptions.None );
            // The unit line reads like "Y Axis Unit ,<unit>". Splitting on a comma with any
            // surrounding whitespace leaves the unit text in element 1.
            string[] info = re1.Split(fileStrings[4].Trim());
            AntennaAmplitudeUnit readYValue = YAxisUnitsStateFactory.ConvertStringToYAxisUnit( info[1] );

            // Data starts after the unit line, the DATA marker and the column header.
            for (int i = 7; i < fileStrings.Length - 1; i++) //-1 because of endline pattern which adds 1 part at the end
            {
                // Both counters go up before the values are stored. The new row's slot is the
                // incremented sorted count minus one.
                m_numOfDisturbances.Value += 1;
                m_numOfUnsortedDists.Value += 1;

                // At most seven fields are taken, so commas inside the final comment field stay in
                // the comment.
                string[] recordPieces = re1.Split(fileStrings[i].Trim(), 7);

                // Drops any unit suffix after the number, keeping only the leading numeric text.
                string[] durationPieces = recordPieces[1].Split(new Char[] { ' ' });
                double duration = System.Convert.ToDouble(durationPieces[0]);

                ((ColumnData<double>)this.m_unsortedDistDuration.Value)[m_numOfDisturbances.Value - 1] = duration;
                ((ColumnData<double>)this.m_unsortedPkAmptdList.Value)[m_numOfDisturbances.Value - 1] = YAxisConversion.ConvertToDbm(System.Convert.ToDouble(recordPieces[2]), readYValue, m_impedance);
                ((ColumnData<double>)this.m_unsortedQpdAmptdList.Value)[m_numOfDisturbances.Value - 1] = YAxisConversion.ConvertToDbm(System.Convert.ToDouble(recordPieces[3]), readYValue, m_impedance);
                ((ColumnData<string>)this.m_unsortedTypeOfDist.Value)[m_numOfDisturbances.Value - 1] = recordPieces[4];

                // The timestamp column holds the date and the time separated by one space.
                string[] dateoftimePieces = recordPieces[5].Split(new Char[] { ' ' });
                // The three date parts pack into one integer as first*10000 + second*100 + third.
                string[] modifiedDate = dateoftimePieces[0].Split(new Char[] { '/' });
                ((ColumnData<int>)this.m_unsortedDistListDate.Value)[m_numOfDisturbances.Value - 1] = (System.Convert.ToInt32(modifiedDate[0]) * 10000) + (System.Convert.ToInt32(modifiedDate[1]) * 100) + System.Convert.ToInt32(modifiedDate[2]);

                // The time packs as hours*10000 + minutes*100 + seconds, so "13:05:42" gives
                // 130000 + 500 + 42 = 130542.
                string[] newTimePieces = dateoftimePieces[1].Split(new Char[] { ':' });
                double convertedTime = (System.Convert.ToDouble(newTimePieces[0]) * 10000) + (System.Convert.ToDouble(newTimePieces[1]) * 100) + System.Convert.ToDouble(newTimePieces[2]);
                ((ColumnData<double>)this.m_unsortedDistListTime.Value)[m_numOfDisturbances.Value - 1] = convertedTime;

                ((ColumnData<string>)this.m_unsortedDistListComment.Value)[m_numOfDisturbances.Value - 1] = recordPieces[6];
            }
            // Sorting runs once, after every row has been appended to the unsorted lists.
            m_meas.DistListStateFactory.PerformSorting();
        }
    }

}
