/*
 * Builds the parameter set for a MediaFLO mode: four integer parameters with fixed ranges and
 * defaults, a float list loaded from a text file of comma-separated numbers, and three MLC
 * parameters, two of which take a default or a limit from that list. The constructor reads the
 * file once and joins its lines into one flat list of values. The code then treats that list as
 * consecutive groups of seven values. Construction throws unless the file exists and holds at
 * least seven integer values.
 */
namespace BriroDor.Measurements
{
    using System.ComponentModel;
    using System;
    using System.Windows.Forms;
    using System.IO;
    using BriroDor.Types;
    using BriroDor.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using BriroDor.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using BriroDor.Application;
    [System.ComponentModel.DesignerCategory("")]
    public class MediaFLOModeParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Radio standard choices; MediaFLO is the only member.
        /// </summary>
        public enum enumRadioStd
        {
            MediaFLO
        }
        /// <summary>
        /// Upper limit for both MLC Number and MLC Index.
        /// </summary>
        private const int TOTAL_MLC_NUMBER = 200;
        private IIntParameter m_WID;
        private IIntParameter m_LID;
        private IIntParameter m_WideDataLen;
        private IIntParameter m_LocalDataLen;
        /// <summary>
        /// Holds every value parsed from the file, in file order, stored as floats.
        /// </summary>
        private SAListParameter<float> m_ModFormatsV;
        private IIntParameter m_MLCNum;
        private IIntParameter m_MLCID;
        private IIntParameter m_MLCIndex;

        public MediaFLOModeParamStateFactory(IDataDictionary data)
            : base("MediaFLOModeParamStateFactory")
        {
            m_WID = new IntParameter();
            m_WID.Key = "WID";
            m_WID.MaxValue = 15;
            m_WID.MinValue = 0;
            m_WID.DefaultValue = 10;
            m_WID.Value = m_WID.DefaultValue;
            m_WID.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_WID.DisplayName = "WID";

            m_LID = new IntParameter();
            m_LID.Key = "LID";
            m_LID.MaxValue = 15;
            m_LID.MinValue = 0;
            m_LID.DefaultValue = 10;
            m_LID.Value = m_LID.DefaultValue;
            m_LID.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_LID.DisplayName = "LID";

            m_WideDataLen = new IntParameter();
            m_WideDataLen.Key = "wideDataLength";
            m_WideDataLen.MaxValue = 295;
            m_WideDataLen.MinValue = 0;
            m_WideDataLen.DefaultValue = 291;
            m_WideDataLen.Value = m_WideDataLen.DefaultValue;
            m_WideDataLen.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_WideDataLen.DisplayName = "wideDataLength";

            m_LocalDataLen = new IntParameter();
            m_LocalDataLen.Key = "localDataLength";
            m_LocalDataLen.MaxValue = 295;
            m_LocalDataLen.MinValue = 0;
            m_LocalDataLen.DefaultValue = 0;
            m_LocalDataLen.Value = m_LocalDataLen.DefaultValue;
            m_LocalDataLen.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_LocalDataLen.DisplayName = "localDataLength";

            //Temporarily read from files
            System.IO.FileStream ticketsFile = new System.IO.FileStream(@"c:\temp\ModFormats.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read);
            StreamReader fileReader = new StreamReader(ticketsFile);

            //Get the number of mobile tv modulation formats;
            string streamString = fileReader.ReadToEnd().TrimEnd('\r', '\n').Replace("\r\n", ",");
            fileReader.Close();
            string delimStr = ",";
            char[] delimiter = delimStr.ToCharArray();
            string[] streamArray = streamString.Split(delimiter);
            float[] streamArrayInt = new float[streamArray.Length];
            for (int i = 0; i < streamArray.Length; i++)
            {
                // Each field is parsed as an int, so a decimal point, a space or an empty field
                // throws a FormatException; an empty field appears when the file has a blank line
                // between rows.
                streamArrayInt[i] = int.Parse(streamArray[i]);
            }
            m_ModFormatsV = new SAListParameter<float>();
            m_ModFormatsV.Key = "modFormatsV";
            // Uses the enum's zero value, where every other parameter here uses
            // TieToInstrumentSetup.
            m_ModFormatsV.SaveRecallType = default(DataObjectInfo.eSaveRecallType);
            m_ModFormatsV.DefaultValue = new SAListValue<float>(streamArrayInt);
            m_ModFormatsV.Value = m_ModFormatsV.DefaultValue;

            m_MLCNum = new IntParameter();
            m_MLCNum.Key = "MLC Number";
            m_MLCNum.MaxValue = TOTAL_MLC_NUMBER;
            m_MLCNum.MinValue = 1;
            // One MLC per group of seven values, rounding down: 21 values give 3 and 20 give 2.
            m_MLCNum.DefaultValue = streamArray.Length/7;
            m_MLCNum.Value = m_MLCNum.DefaultValue;
            m_MLCNum.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_MLCNum.DisplayName = "MLC Number";

            m_MLCID = new IntParameter();
            m_MLCID.Key = "MLC ID";
            // The ID range runs from the first value to the first value of the last group of
            // seven; with 21 values the maximum comes from index 14, and fewer than seven values
            // make that index negative and throw.
            m_MLCID.MinValue = (int)streamArrayInt[0];
            m_MLCID.MaxValue = (int)streamArrayInt[streamArray.Length-7];
            m_MLCID.DefaultValue = (int)streamArrayInt[0];
            m_MLCID.Value = m_MLCID.DefaultValue;
            m_MLCID.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_MLCID.DisplayName = "MLC ID";

            m_MLCIndex = new IntParameter();
            m_MLCIndex.Key = "MLC Index";
            m_MLCIndex.MinValue = 1;
            m_MLCIndex.MaxValue = TOTAL_MLC_NUMBER; 
            m_MLCIndex.DefaultValue = 1;
            m_MLCIndex.Value = m_MLCIndex.DefaultValue;
            m_MLCIndex.SaveRecallType = DataObjectInfo.eSaveRecallType.TieToInstrumentSetup;
            m_MLCIndex.DisplayName = "MLC Index";
        }
    }
}
