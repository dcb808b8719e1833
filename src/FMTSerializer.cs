/*
 * Exports and imports one FMT feature's data as an ASCII CSV file through the DataSerializerBase
 * hooks. The constructor fills the shared header and file-dialog fields. DoExport and DoImport
 * both first pass the path through AddDefaultPath, which may put it under AutoFileDirectory and
 * append '.csv'. Export writes four header lines and then the text from FmtFeature.Export. Import
 * first checks that the file exists and is not empty, then hands the whole file text to
 * FmtFeature.Import.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using Keysight.Ccl.Api;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements
{
    //----------------------------------------------------------------------------
    public class FMTSerializer : DataSerializerBase
    {
        /// <summary>
        /// Adapter that supplies the item name and the exported text and receives imported text;
        /// all file content passes through it.
        /// </summary>
        FmtFeature m_fmtAdapter;
        
        //----------------------------------------------------------------------------
        public FMTSerializer(FmtFeature fmtAdapter, string dirName)
        {
            m_fmtAdapter = fmtAdapter;
            _fileHeader.FileType = "FMT";
            _fileExtension = "csv";
            _fileNameFilter = "FMT (*.csv)|*.csv|";
            _filePrefix = "FMT";
            // Joined with backslashes below the given directory, so a dirName of base gives
            // base\data\FMT.
            _initialDirectory = dirName + "\\data\\FMT";
            _importable = true;
        }
        //----------------------------------------------------------------------------
        private void AddDefaultPath(ref string fileName)
        {
            FileInfo fi = new FileInfo(fileName);

            // CheckValidPath is given the name resolved to an absolute path. When it returns
            // false, the name as passed, not the resolved one, is put under AutoFileDirectory.
            bool isSubDir = CheckValidPath(fi.FullName);
            if (!isSubDir)
            {
                string autoFileDirectory = AutoFileDirectory;
                fileName = autoFileDirectory + "\\" + fileName;
            }
            // The first '.' anywhere in the built path decides whether an extension is present;
            // with none, trace1 becomes trace1.csv under the chosen directory.
            int dotIndex = fileName.IndexOf('.');
            if (dotIndex < 0)
            {
                fileName = fileName + ".csv";
            }
            else
            {
                // With an extension the result becomes the full name of the path built above,
                // so the AutoFileDirectory prefix added above is kept.
                fileName = new FileInfo(fileName).FullName;
            }
        }
        //----------------------------------------------------------------------------
        protected override bool DoExport(string path, int index)
        {
            AddDefaultPath(ref path);

            StreamWriter streamWriter = new StreamWriter(path, false, Encoding.ASCII);
            if (streamWriter == null)
            {
                throw new Exception("The specified file could not be opened.");
            }

            // NameQuery receives index + 1, so export slot 0 is described by name 1; the name is
            // wrapped in double quotes for the CSV header.
            _fileHeader.Description = "\"" + m_fmtAdapter.NameQuery(index + 1) + "\"";
            streamWriter.WriteLine(_fileHeader.FileType);
            streamWriter.WriteLine(_fileHeader.Description);
            streamWriter.WriteLine(_fileHeader.InstrumentVersion + "," + _fileHeader.ModelNumber);
            streamWriter.WriteLine(_fileHeader.OptionList);

            // The feature text follows the four header lines: file type, quoted description,
            // version and model, and option list.
            streamWriter.WriteLine(m_fmtAdapter.Export());

            streamWriter.Close();
            streamWriter.Dispose();
            return true;
        }
        //----------------------------------------------------------------------------
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            AddDefaultPath(ref path);
            
            // A missing or empty file is reported through the message service and returns false
            // instead of throwing.
            if (System.IO.File.Exists(path) == false)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, path);
                return false;
            }

            System.IO.FileInfo theInfo = new System.IO.FileInfo(path);
            if (theInfo.Length == 0)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError, ApplicationResourceHelper.GetResourceManager(CommonResources.cannotLoadFileIs_), CommonResources.cannotLoadFileIs_, path);
                return false;
            }

            StreamReader streamReader = new StreamReader(path, Encoding.ASCII);
            if (streamReader == null)
            {
                throw new Exception("The specified file could not be opened.");
            }

            // The whole file, including the four header lines written by DoExport, is handed to
            // Import as one string.
            m_fmtAdapter.Import(streamReader.ReadToEnd());

            streamReader.Close();
            streamReader.Dispose();
            return true;
        }

        //----------------------------------------------------------------------------
        public override bool CheckFileExtension(string path)
        {
            // Lowercasing makes the check case-insensitive, so report.CSV is accepted.
            string fileExtension = System.IO.Path.GetExtension(path).ToLower();

            return fileExtension == ".csv";
        }

        //----------------------------------------------------------------------------
        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return ".csv";
        }
    }
}
