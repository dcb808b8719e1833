/*
 * Plugs channel-plan text files into the DataSerializerBase import and export flow, passing the
 * actual reading and writing to a DVBUtilities instance that each serializer creates for itself.
 * The constructor sets the file dialog filter, the .txt extension, the ChannelPlan name prefix and
 * a relative starting directory. Both overrides ignore the index argument and turn any exception
 * into a false result.
 */
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements
{
    public class DigitalVideoChanelPlanSerializer : DataSerializerBase
    {
        protected const string RET = "\r\n";
        protected const string COMMA = ",";

        private DataDictionary m_data;

        private DVBUtilities m_DVBUtilities;

        public DigitalVideoChanelPlanSerializer(DataDictionary dic, string appName)
        {
            this.m_data = dic;
            this.m_DVBUtilities = new DVBUtilities();
            this.FileNameFilter = "Channel Plan(*.txt)|*.txt";
            this.FileExtension = "txt";
            this.FilePrefix = "ChannelPlan";
            this.InitialDirectory = "Digital Video\\data\\";
        }

        protected override bool DoExport(string path, int index)
        {
            try
            {
                m_DVBUtilities.Export(path);
                return true;                
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// The warnings list is never filled, so a caller gets no recall warnings from this import.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            try
            {
                m_DVBUtilities.Import( path );
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
