// Stand-in for the host platform's data model: LegacyDataSerializer (BriroDor.Serialize), a serializer for
// the older text file formats that start with a header block.
using System.IO;

namespace BriroDor.Serialize
{
    public class LegacyDataSerializer : DataSerializerBase
    {
        protected string _importFileNameFilter;

        public virtual string FolderDirectory => _initialDirectory;

        protected virtual void LoadData() { }

        protected void WriteHeader(StreamWriter writer, bool writeFileType = true)
        {
            if (writeFileType && !string.IsNullOrEmpty(_fileHeader.FileType)) writer.WriteLine("FileType," + _fileHeader.FileType);
            if (_fileHeader.Description != null) writer.WriteLine("Description," + _fileHeader.Description);
            if (_fileHeader.Comment != null) writer.WriteLine("Comment," + _fileHeader.Comment);
            if (_fileHeader.ModelNumber != null) writer.WriteLine("Model," + _fileHeader.ModelNumber);
            if (_fileHeader.InstrumentVersion != null) writer.WriteLine("Version," + _fileHeader.InstrumentVersion);
            if (_fileHeader.OptionList != null) writer.WriteLine("Options," + _fileHeader.OptionList);
        }
    }
}
