/*
 * Provides the file filter and extension handling shared by the VSA trace, register and recording
 * serializers. Filters are pipe-separated description and pattern pairs taken from the
 * measurement's FileData, and FilterIndex is one-based into those pairs. Setting FilterIndex caps
 * it at the number of pairs, derives the file extension from the selected pattern, and saves the
 * choice per serializer type when the measurement is a VsaMeasurementBase; InitialFilterIndex
 * reads that saved value back. Extension checks and the extension list both go through
 * ValidExtensions, which splits the selected pattern on semicolons.
 */
using System;
using System.Text;
using System.IO;
using System.Resources;

using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC;
using AgtVsaAssetsLib;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
    public abstract class VsaSerializerBase : DataSerializerBase
    {
        private IVsaMeasurementBase _meas;        
        //
        private String[] _defaultValidExtensions = new String[] {"*.txt","*.sdf","*.dat","*.csv"};
                       
        protected abstract string DefaultExtension { get; }
        //............................................................
        public VsaSerializerBase(IVsaMeasurementBase meas)
        {
            _meas = meas;
        }
        //............................................
        protected string FileDialogFilter(bool readOnly)
        {
            if (readOnly)
            {
                ResourceManager serializers = new System.Resources.ResourceManager(typeof(VsaSerializerBase));
                // For reading, an all-files pair is appended to the recall filter, so the last
                // pattern becomes *.*, which CheckFileExtension treats as accepting any extension.
                StringBuilder sb = new StringBuilder(_meas.FileData.DialogFilter(VsaFileCanDo.Recall));
                return sb.Append("|").Append(serializers.GetString("allFilesFilter"))
                                           .Append(" (*.*)|*.*").ToString();

            }
            return _meas.FileData.DialogFilter(VsaFileCanDo.Save);
        }
        //...................................................
        protected IVsaMeasurementBase Measurement
        {
            get { return _meas; }
        }
        //........................................
        public override int FilterIndex
        {
            get { return base.FilterIndex; }
            set 
            {
                // Filters come in description/pattern pairs, so six pieces mean three selectable
                // entries; values above that count are lowered to it.
                String[] filters = FileNameFilter.Split(new Char[] { '|' });       
                int filterCount = filters.Length / 2;
                int val = (value <= filterCount) ? value : filterCount; 
                // The base value must be set before ValidExtensions is read below, since that
                // property picks the pattern by FilterIndex.
                base.FilterIndex = val;
                
                // Drops the first two characters of the first pattern, so "*.sdf" becomes "sdf".
                base.FileExtension = ValidExtensions[0].Substring(2);

                // Saved under the type name plus "FilterIndex", the same key InitialFilterIndex
                // reads.
                if(_meas is VsaMeasurementBase)
                    (_meas as VsaMeasurementBase).SavePersistentState(true, this.GetType().Name + "FilterIndex", val);
            }
        }
        //....................................
        private int DefaultFilterIndex
        {
            get
            {
                String[] filters = FileNameFilter.Split(new Char[] { '|' }); 

                String ext = this.DefaultExtension;
                // Pattern entries sit at odd positions, and the first one containing
                // DefaultExtension wins; a match at i = 3 returns 2. With no match the result is
                // 1.
                for (int i = 1; i < filters.Length; i += 2)
                {
                    if (filters[i].Contains(ext))
                    {
                        return ((i/2) + 1);
                    }
                }
                return 1;
            }
        }
        //.........................................
        protected int InitialFilterIndex
        {
            get 
            {
                if (_meas is VsaMeasurementBase)
                    return (int) (_meas as VsaMeasurementBase).GetPersistentState(true, this.GetType().Name + "FilterIndex", DefaultFilterIndex);
                else
                    return DefaultFilterIndex;
            }
        }
        //..............................................
        public override bool CheckFileExtension(string path)
        {
            // Builds a pattern from the path's extension, so "a.SDF" gives "*.sdf", and compares
            // it case-insensitively.
            string extension = "*" + Path.GetExtension(path).ToLower();

            foreach (string var in ValidExtensions)
            {
                if (var.ToLower() == extension) return true;
            }
            String[] validExtensions = ValidExtensions;

            // A trailing *.* entry accepts every other extension.
            if (validExtensions[validExtensions.GetUpperBound(0)] == "*.*")
                return true;
            
            return false;

        }
        //..............................................
        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            string deflt = DefaultExtension.ToLower();
            StringBuilder str = new StringBuilder();

            // The result starts with the default extension, e.g. ".sdf".
            if (!deflt.StartsWith("."))
                str.Append(".");

            str.Append(deflt);
            String[] filters = ValidExtensions;

            foreach (string filter in filters)
            {
                String[] validExtensions = filters;

                // When the list ends in *.*, nothing is added and only the default is reported.
                // Otherwise the last dot segment of each pattern is appended unless the default
                // ends with it; default sdf with *.sdf;*.txt gives ".sdf, .txt".
                if (validExtensions[validExtensions.GetUpperBound(0)] != "*.*")
                {
                    string[] extensions = filter.ToLower().Split(new char[] { '.' });
                    string ext = extensions[extensions.Length - 1];
                    if (!deflt.EndsWith(ext))
                    {
                        str.Append(", .");
                        str.Append(ext);
                    }
                }
            }
            
            return str.ToString();
        }
        //.................................................
        private String[] ValidExtensions
        {
            get
            {                
                String[] filters = FileNameFilter.Split(new Char[] { '|' }); 
                // Position of the selected pair's pattern, so FilterIndex 2 reads piece 3.
                int index = FilterIndex * 2 - 1;
                
                if(_meas is VsaMeasurementBase)
                {
                    if (index < filters.Length)
                    {
                        String[] extensions = filters[index].Split(new Char[] { ';' });
                        return extensions;
                    }
                    else
                    {
                        // When FilterIndex points past the last pair, null is returned.
                        return null;
                    }
                }
                return _defaultValidExtensions;
            }
        }
    }
}
