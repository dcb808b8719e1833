/*
 * Exports and imports a user frequency list as plain text with one frequency per line, plus three
 * named sublists (RF, LO, IF) when the license parameter is true. Export writes bracketed headers
 * and the main list, then, only when licensed, the "MCON frequency lists" marker and each sublist
 * under its name. Import reads the main list until it meets that marker, then passes the same
 * reader to ImportMCONFreqLists, which consumes the rest of the file. Import catches any
 * exception, posts error -230 and returns false, while export lets exceptions reach the caller.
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
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// Description of User Frequency List Serializer.
	/// </summary>
    [Serializable]
    public class NoiseFigureFreqListSerializer : DataSerializerBase
	{
        DataFileHeader m_header;
        private object m_LockValue = new object();

		/// <summary>
		/// Main list: written first, and read until the marker line.
		/// </summary>
		IListParameter m_userFrequencyList;
        IEnumParameter m_FreqContext;

        // Freq Lists for 2FPLO
        IListParameter m_RFUserFreqList;
        /// <summary>
        /// These sublists are written and stored only while m_2FPLicense is true.
        /// </summary>
        IListParameter m_LOUserFreqList;
        IListParameter m_IFUserFreqList;

        IBooleanParameter m_2FPLicense;

        /// <summary>
        /// Kept so ImportMCONFreqLists can look a sublist parameter up again when its field is
        /// null.
        /// </summary>
        IDataDictionary m_Data;

        const string Newline = "\n";

        /// <summary>
        /// Import matches the marker and the three names exactly, so a name line with extra spaces
        /// is parsed as a number and fails.
        /// </summary>
        const string MCONListHeader = "MCON frequency lists";
        const string RFListHeader = "RF";
        const string LOListHeader = "LO";
        const string IFListHeader = "IF";

		
		public NoiseFigureFreqListSerializer(DataDictionary dic, string appName, string measName)
		{
            m_header = new DataFileHeader(DataFileType.FreqList);
            m_header.LoadData();
            m_header.FileDescription = appName + ":" + measName;

			_fileHeader.FileType = "FreqList";
			_fileExtension = "csv";
			_fileNameFilter = "ENR(*.csv)|*.csv";
            _filePrefix = "FreqList";
			_importable = true;
			_initialDirectory = appName + "\\data\\" + measName + "\\FreqList";

            m_Data = dic;

            m_userFrequencyList = dic.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            m_FreqContext = dic.SafeGet<IEnumParameter>("Context");
            m_2FPLicense = dic.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);

            m_RFUserFreqList = dic.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
            m_LOUserFreqList = dic.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
            m_IFUserFreqList = dic.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
            
		}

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
                    WriteFileHeaders(tw);
					ExportData(tw);
				}
			}
			return true; // returns success (this serializer will throw on any failure)
		}

		protected override bool DoImport(string path, int index, List<IRecallWarning> warnings=null)
		{
            bool ret;
			lock (SyncRoot)
			{
				// The false argument turns off byte-order-mark detection, so the reader uses its
				// default UTF-8 encoding.
				using (StreamReader tr = new StreamReader(path, false))
				{
                    ret = ImportData(tr);
				}
			}
			// False means ImportData already posted a parse error.
			return ret; 
		}
		#endregion
		private void ExportData(TextWriter tw)
		{
            double[] userFreqList;

			userFreqList = (double[])m_userFrequencyList.Value.ToArray();
			int count = userFreqList.Length;
			
			for (int i = 0; i < count; ++i)
			{
				tw.Write(userFreqList[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(Newline);
			}

            // An unlicensed export ends after the main list, so importing that file leaves the
            // sublists unchanged.
            if (!m_2FPLicense.Value) return; // Write Out User 2FPLO Freq Lists only with license

            // Marker and name lines end with the writer's NewLine, while values end with "\n";
            // ReadLine accepts both endings.
            tw.WriteLine(MCONListHeader);

            tw.WriteLine(RFListHeader);
            double[] rfUserFreqList = (double[])m_RFUserFreqList.Value.ToArray();
            count = rfUserFreqList.Length;
            for (int i = 0; i < count; ++i)
            {
                tw.Write(rfUserFreqList[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(Newline);
            }

            tw.WriteLine(LOListHeader);
            double[] loUserFreqList = (double[])m_LOUserFreqList.Value.ToArray();
            count = loUserFreqList.Length;
            for (int i = 0; i < count; ++i)
            {
                tw.Write(loUserFreqList[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(Newline);
            }

            tw.WriteLine(IFListHeader);
            double[] ifUserFreqList = (double[])m_IFUserFreqList.Value.ToArray();
            count = ifUserFreqList.Length;
            for (int i = 0; i < count; ++i)
            {
                tw.Write(ifUserFreqList[i].ToString(CultureInfo.InvariantCulture));
                tw.Write(Newline);
            }
		}

		/// <summary>
		/// Skips blank lines and lines starting with "#", "[" or "!", so the headers from
		/// WriteFileHeaders are never parsed. Every other line must be an invariant-culture number
		/// such as "1.5E9". On failure, the catch reports the error before the main list is
		/// assigned, so the list keeps its old value.
		/// </summary>
		private bool  ImportData(TextReader tr)
		{
			ArrayList FrequencyArray = new ArrayList();

			try
			{
				string data;
				while ((data = tr.ReadLine()) != null)
				{
					if (!data.StartsWith("#") && !data.StartsWith("[") && !data.StartsWith("!")&&!data.Equals(""))
					{
                        if (data.Equals(MCONListHeader))
                            ImportMCONFreqLists(tr);
                        else
						    FrequencyArray.Add( Convert.ToDouble(data, CultureInfo.InvariantCulture) );
					}
				}
			}
			catch (Exception)
			{
				InstrumentServiceProvider.GetService<IMessageService>().PostErrorMsg((ScpiStatusNumber)(-230), "");
				return false;
			}

			m_userFrequencyList.Value = new ListValue(FrequencyArray.ToArray(typeof(double)));
			return true;

		}

        /// <summary>
        /// Name lines switch the target list, and every other line is parsed into the current
        /// target; lines before the first name are dropped. Blank and comment lines are not skipped
        /// here, so one after a name throws, and the caller's catch turns that into error -230.
        /// </summary>
        private void ImportMCONFreqLists(TextReader tr)
        {
            bool aRFList = false;
            bool aLOList = false;
            bool aIFList = false;

            ArrayList rfFreqArray = new ArrayList();
			ArrayList loFreqArray = new ArrayList();
			ArrayList ifFreqArray = new ArrayList();

            string data = string.Empty;
			while ((data = tr.ReadLine()) != null)
			{
                if (data.Equals(RFListHeader))
                {
                    aRFList = true;
                    aIFList = false;
                    aLOList = false;
                    continue;
                }
                else if (data.Equals(LOListHeader))
                {
                    aRFList = false;
                    aIFList = false;
                    aLOList = true;
                    continue;
                }
                else if (data.Equals(IFListHeader))
                {
                    aRFList = false;
                    aIFList = true;
                    aLOList = false;
                    continue;
                }

                if (aRFList)
                {
                    rfFreqArray.Add(Convert.ToDouble(data, CultureInfo.InvariantCulture));
                }
                else if (aLOList)
                {
                    loFreqArray.Add(Convert.ToDouble(data, CultureInfo.InvariantCulture));
                }
                else if (aIFList)
                {
                    ifFreqArray.Add(Convert.ToDouble(data, CultureInfo.InvariantCulture));
                }
			}

            // The file is always read to its end, so the caller's loop finishes, but without the
            // license the parsed sublists are discarded.
            if (!m_2FPLicense.Value) return;

            // An empty section leaves its list as it was instead of clearing it: a file with only
            // RF values replaces only the RF list.
            if (rfFreqArray.Count != 0)
            {
                if (m_RFUserFreqList == null)
                    m_RFUserFreqList = m_Data.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
                if(m_RFUserFreqList != null)
                    m_RFUserFreqList.Value = new ListValue(rfFreqArray.ToArray(typeof(double)));
            }

            if (loFreqArray.Count != 0)
            {
                if (m_LOUserFreqList == null)
                    m_LOUserFreqList = m_Data.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
                if(m_LOUserFreqList != null)
                    m_LOUserFreqList.Value = new ListValue(loFreqArray.ToArray(typeof(double)));
            }

            if (ifFreqArray.Count != 0)
            {
                if (m_IFUserFreqList == null)
                    m_IFUserFreqList = m_Data.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
                if(m_IFUserFreqList != null)
                    m_IFUserFreqList.Value = new ListValue(ifFreqArray.ToArray(typeof(double)));
            }
            
        }

        /// <summary>
        /// Every header line begins with "[", so ImportData skips all of them.
        /// </summary>
        protected virtual void WriteFileHeaders(TextWriter tw)
        {
            tw.WriteLine("[Filetype: " + m_header.DataHeaderLine1 + "]");
            tw.WriteLine("[NF:NFIG]");
            tw.WriteLine("[Version: " + m_header.GetVersion() + "]");
        }
       
	}
    
}
