// Stand-in for the host platform's data model: DataSerializerBase (BriroDor.Serialize), the base of the
// measurements' file import/export serializers. Import/Export hand the file to DoImport/DoExport.
using System;
using System.Collections.Generic;
using System.IO;

namespace BriroDor.Serialize
{
    public class DataSerializerBase : IDataSerializer
    {
        protected class FileHeaderInfo
        {
            public string FileType { get; set; }
            public string Description { get; set; }
            public string Comment { get; set; }
            public string InstrumentVersion { get; set; }
            public string ModelNumber { get; set; }
            public string OptionList { get; set; }
        }

        protected FileHeaderInfo _fileHeader = new FileHeaderInfo();
        protected string _fileExtension;
        protected string _fileNameFilter;
        protected string _filePrefix;
        protected string _initialDirectory;
        protected bool _importable;

        public DataSerializerBase() { }

        public DataSerializerBase(BriroDor.Types.DataFileType dataFileType) { DataFileType = dataFileType; }

        public BriroDor.Types.DataFileType DataFileType { get; }

        public virtual string FileExtension { get => _fileExtension; set => _fileExtension = value; }
        public virtual string FileNameFilter { get => _fileNameFilter; set => _fileNameFilter = value; }
        public virtual string FilePrefix { get => _filePrefix; set => _filePrefix = value; }
        public virtual string InitialDirectory { get => _initialDirectory; set => _initialDirectory = value; }
        public virtual string AutoFileDirectory => _initialDirectory ?? string.Empty;
        public virtual bool Importable => _importable;
        public virtual int FilterIndex { get; set; }
        public virtual string LastFilePath { get; set; }
        public SerializerMode Mode { get; protected set; }
        public event DataSerializerEvent Importing;
        public event DataSerializerEvent Imported;

        public virtual bool Import(string path, int index, List<IRecallWarning> warnings = null)
        {
            if (!_importable || !CheckFileExtension(path)) return false;
            Mode = SerializerMode.Importing;
            Importing?.Invoke(this, index);
            bool ok = DoImport(path, index, warnings);
            if (ok) { LastFilePath = path; Imported?.Invoke(this, index); }
            return ok;
        }

        public virtual bool Export(string path, int index)
        {
            Mode = SerializerMode.Exporting;
            bool ok = DoExport(path, index);
            if (ok) LastFilePath = path;
            return ok;
        }

        protected virtual bool DoImport(string path, int index, List<IRecallWarning> warnings = null) => false;

        protected virtual bool DoExport(string path, int index) => false;

        protected virtual string GetValidFileExtensions(int index, bool isImport) => _fileExtension;

        public virtual bool CheckFileExtension(string path)
        {
            var valid = GetValidFileExtensions(FilterIndex, true);
            if (string.IsNullOrEmpty(valid) || string.IsNullOrEmpty(path)) return !string.IsNullOrEmpty(path);
            var ext = Path.GetExtension(path).TrimStart('.');
            foreach (var e in valid.Split(new[] { ',', ';', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                if (string.Equals(e.TrimStart('*', '.'), ext, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        protected bool CheckValidPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0) return false;
            var name = Path.GetFileName(path);
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        protected string GetAbsolutePath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || Path.IsPathRooted(fileName)) return fileName;
            return Path.Combine(AutoFileDirectory, fileName);
        }

        public virtual void LoadData() { }

        protected void WriteHeader(StreamWriter writer, bool writeFileType = true)
        {
            if (writeFileType && !string.IsNullOrEmpty(_fileHeader.FileType)) writer.WriteLine("FileType," + _fileHeader.FileType);
            if (_fileHeader.Description != null) writer.WriteLine("Description," + _fileHeader.Description);
            if (_fileHeader.Comment != null) writer.WriteLine("Comment," + _fileHeader.Comment);
            if (_fileHeader.ModelNumber != null) writer.WriteLine("Model," + _fileHeader.ModelNumber);
            if (_fileHeader.InstrumentVersion != null) writer.WriteLine("Version," + _fileHeader.InstrumentVersion);
            if (_fileHeader.OptionList != null) writer.WriteLine("Options," + _fileHeader.OptionList);
        }

        protected void ReportError(string operation, string fileName, int index, Exception e)
        {
            System.Diagnostics.Trace.WriteLine(operation + " '" + fileName + "' [" + index + "]: " + e?.Message);
        }

        public bool Import(string path) => Import(path, FilterIndex);

        public bool Export(string path) => Export(path, FilterIndex);
    }
}
