using System;
using System.Collections.Generic;
using System.IO;
using Keysight.Ccl.Api;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Class to import Open file of an image selected.
    /// </summary>
    public class FreqScanLogoImageSerializer : DataSerializerBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FreqScanLogoImageSerializer(IMeasurement meas) :
            base()
        {
            // update file header information
            _fileHeader.FileType = @"Open Image";                // this string will be used when import or export are performed
            // update data serializer
            _fileNameFilter = @"Images(*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp";
            // The environment variable is left unexpanded in the stored string.
            _initialDirectory = @"%USERPROFILE%\Pictures";
            FilePrefix = @"Image";
            _importable = true;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Check all supported file extensions
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            // The comparison is case-insensitive through ToLower, so ".JPG" is accepted. A path
            // without an extension yields an empty string and is rejected.
            string ext = System.IO.Path.GetExtension(path).ToLower();
            return ext == ".jpg" || ext == ".png" || ext == ".bmp";
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Export logo data.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override bool DoExport(string path, int index)
        {
            return true;
        }

        /// <summary>
        /// Import image given by the path.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="index"></param>
        /// <param name="warnings"></param>
        /// <returns></returns>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // Import only confirms that the file exists and is not empty. The image content is not
            // read or decoded here, and any non-empty file passes.
            if (!File.Exists(path))
            {
                var message = InstrumentServiceProvider.GetService<IMessageService>();
                message.PostErrorMsg(ScpiStatusNumber.MemoryFileNotFoundError, path);
                return false;
            }

            var file = new FileInfo(path);
            if (file.Length == 0)
            {
                IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                message.PostErrorMsg(ScpiStatusNumber.MemoryFileIsEmptyError,
                                     ApplicationResourceHelper.GetResourceManager(CommonResources.DefaultFileImage),
                                     CommonResources.DefaultFileImage,
                                     path);
                return false;
            }
            return true;
        }
        #endregion

    }
}
