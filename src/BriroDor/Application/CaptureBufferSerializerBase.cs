/*
 * Saves the application's IQ capture table to a binary file and loads one back into the
 * application. Export copies the native float buffer into a jagged float[][] and adds four scalar
 * entries to a Hashtable, which the serialize service writes. Import reads a Hashtable back and
 * rebuilds a native array from it. It then replaces the application's table, points CaptureBuffer
 * at the new array and refreshes the status. Import wraps the base import so that a failure either
 * reports a missing file or clears the message line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.Ccl.Api;
using Keysight.NativeMemory.Arrays;

namespace BriroDor.Application
{
    /// <summary>
    /// Save and recall Capture buffer in bin file.
    /// </summary>
    public class CaptureBufferSerializerBase : DataSerializerBase
    {
        #region Private Members
        private IIQCaptureApplication m_application;
        /// <summary>
        /// Key under which DoImport looks for the samples; export always writes them under
        /// "DataFloat", whatever this holds.
        /// </summary>
        private string                m_rawdataKeyname;

        private IMessageService m_messageService;
        #endregion

        public CaptureBufferSerializerBase(string appName, IIQCaptureApplication application, string rawdataKeyname)
        {
            m_application = application;
            m_rawdataKeyname = rawdataKeyname;

			FileExtension       = "bin";
			FileNameFilter      = "Capture Buffer(*.bin)|*.bin";  
			FilePrefix          = "CapBuf";
			// Built from the application name, e.g. "App" gives App\data\captureBuffer.
			InitialDirectory    = appName + @"\data\captureBuffer";

            m_messageService    = InstrumentServiceProvider.GetService<IMessageService>();
		}
		
        protected override bool DoExport(String path, int index)
        {
            // The comparison is case-sensitive, so "x.BIN" returns false without writing anything.
            if (Path.GetExtension(path) == ".bin")
            {
                Hashtable itemsToSave = new Hashtable();
                // There is no catch, so an empty buffer or a save failure reaches the caller,
                // while finally still empties the table.
                try
                {
                    CopyValuesToBeSaved(itemsToSave);
                    SerializeService.Save(itemsToSave, path, FileType.Binary);
                }
                finally
                {
                    itemsToSave.Clear();
                    itemsToSave = null;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// overload in concrete class to drive which items to save.
        /// </summary>
        protected virtual void CopyValuesToBeSaved(Hashtable itemsToSave)
        {
            // The same exception covers a missing table and a "DataFloat" entry that is absent or
            // not a SingleArray.
            if (m_application.IQDataTable == null)
            {
                throw new System.InvalidOperationException("Capture buffer is empty.");
            }

            SingleArray IQData = m_application.IQDataTable["DataFloat"] as SingleArray;

            if (IQData == null)
            {
                throw new System.InvalidOperationException("Capture buffer is empty.");
            }
            
            //Must copy here to turn it into a jagged array
            var jaggedIQData = new SpannedArray<float>(IQData.Length);
            // Copies element by element, e.g. a 5-element buffer fills indices 0 to 4 before
            // ToArray makes the jagged copy.
            for (var i = 0; i < IQData.Length; i++)
            {
                jaggedIQData[i] = IQData.At(i);
            }
            var dataFloat = jaggedIQData.ToArray(); // convert from spanned array to jagged array
                        
            itemsToSave["DataFloat"]    = dataFloat;
            // These values are stored as found; Hashtable yields null for a key the table lacks.
            itemsToSave["ActualAcquisitionPoints"]    = m_application.IQDataTable["ActualAcquisitionPoints"];
            itemsToSave["ActualIFBW"] = m_application.IQDataTable["ActualIFBW"];
            itemsToSave["SampleInterval"] = m_application.IQDataTable["SampleInterval"];
            itemsToSave["ActualAcqTime"] = m_application.IQDataTable["ActualAcqTime"];
        }

        public override bool Import(string path, int index, List<IRecallWarning> warnings = null)
        {
            // Warnings are not passed on; any false result, including one from DoImport, triggers
            // FileErrorHandling.
            bool result = base.Import(path, index);
            if (!result)
            {
                FileErrorHandling(path);
            }
			return result;
		}
			
		protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
		{
			try
			{
				Hashtable itemsToSave = SerializeService.Recall(path);

				if (itemsToSave == null)
				{
					return false;
				}
								
				// The "as" cast yields null when the key is missing or holds another type.
				float[][] IQData = itemsToSave[m_rawdataKeyname] as float[][];
                
                SingleArray dataArray = new SingleArray(0);
                NativeArray.CopyFrom(dataArray, IQData);
                // The application's table is replaced only once the file is read, so a failure
                // above leaves the earlier capture in place.
                m_application.IQDataTable = new Hashtable();
                m_application.IQDataTable["DataFloat"]   = dataArray;
                m_application.IQDataTable["ActualAcquisitionPoints"]    = itemsToSave["ActualAcquisitionPoints"];
                m_application.IQDataTable["ActualIFBW"] = itemsToSave["ActualIFBW"];
                m_application.IQDataTable["SampleInterval"] = itemsToSave["SampleInterval"];
                m_application.IQDataTable["ActualAcqTime"] = itemsToSave["ActualAcqTime"];
				
				itemsToSave.Clear ();
				itemsToSave = null;

                // CaptureBuffer and the table's "DataFloat" entry end up as the same SingleArray.
                m_application.CaptureBuffer = m_application.IQDataTable["DataFloat"] as SingleArray;

                m_application.UpdateStatusForCaptureBuffer();
				return true;
			}
			catch
			{
				// Every exception, from reading the file through the status update, becomes false
				// so that Import can report it.
				return false;
			}
		}
		
		/// <summary>
		/// Appends each row at a running offset, so rows of lengths 3 and 2 land at 0..2 and 3..4
		/// of dest.
		/// </summary>
		private void Copy<T>(T[][] src, SpannedArray<T> dest)
		{
            var offset = 0;
			for (int k = 0; k < src.Length; k++)
			{
                dest.CopyFrom(src[k], 0, offset, src[k].Length, true);
                offset += src[k].Length;
			}
		}

        private void FileErrorHandling(string fileName)
        {
            // A missing file posts FileNameNotFound with empty text; an existing file that failed
            // to load only clears the message line.
            string fullPath = GetAbsolutePath(fileName);
            if (!File.Exists(fullPath))
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.FileNameNotFound, "");
            }
            else
            {
                TerminateMessageLine();
            }
        }

        private void TerminateMessageLine()
        {
            if (m_messageService != null)
            {
                m_messageService.ClearMsgLine();
            }
        }

        #region Properties
        public IIQCaptureApplication Application
        {
            get { return m_application; }
            set { m_application = value; }
        }
        public string RawdataKeyname
        {
            get { return m_rawdataKeyname; }
            set { m_rawdataKeyname = value; }
        }
        #endregion
    }

}
