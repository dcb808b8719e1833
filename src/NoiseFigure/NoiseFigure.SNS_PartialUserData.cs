/*
 * Creates the source object, binds it to its NoiseFigureENR and parameters, and reads the source's
 * ENR data from the ISNSServices service. ReadENR caches the serial number, model ID and a
 * frequency/ENR table. When the source is Smart and attached and auto load is On, it then pushes
 * that table into the measurement ENR table. Each failure posts a noise-source error and clears
 * the attached flag, and the change handlers react to that.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;
using BriroDor.SystemInternal;

using Agilent.TMFramework;

using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.Assets;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureSNS
	{
		IBooleanParameter m_SNSAttached;
		IEnumParameter m_NoiseSourcePreference;
		IOnOffParameter m_AutoLoadENR;
		IBooleanParameter m_SNSTColdMode;
		ITemperatureParameter m_SNSTColdValue;
		ITimeParameter m_NoiseSourceSettlingTime;

		#region Initialize
		public NoiseFigureSNS(NoiseFigureMeasurement theMeas)
		{
			m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();

			m_NoiseFigureMeasurement = theMeas;
			m_Data = theMeas.DataDictionary;
			// Empty snapshots let DoSNSChanged compare lengths before any read has happened.
			m_SNSLastFreqList = new double[0];
			m_SNSLastENRList = new double[0];
		}
		/// <summary>
		/// Must run before ConnectEvents or ReadENR, since both use these parameters. m_ENR is
		/// needed when auto load copies the table.
		/// </summary>
		public void InitializeDataObjects(NoiseFigureENR  enr)
		{
			m_ENR = enr;

			// Get the data objects
			m_SNSAttached = m_Data.SafeGet<IBooleanParameter>("SNS Attached");
			m_NoiseSourcePreference = m_Data.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
			m_AutoLoadENR = m_Data.SafeGet<IOnOffParameter>(NameStrings.AutoLoadENR);
			m_SNSTColdMode = m_Data.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);
			m_SNSTColdValue = m_Data.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
			m_NoiseSourceSettlingTime = m_Data.SafeGet<ITimeParameter>(NameStrings.NoiseSourceSettlingTime);
		}
		#endregion

		public bool ReadENR()
		{
			bool ret = false;
			ISNSServices sns = InstrumentServiceProvider.GetService<ISNSServices>();
			if (sns == null)
			{
				MessageLogger.Instance.Publish(GetType().Name + ": %1",
					EventLogEntryType.Error,
					new string[] { "Missing SNS Service!" + Environment.NewLine + Environment.StackTrace });
				m_MessageService.PostErrorMsg(ScpiStatusNumber.NoiseSourceError, NoiseFigureResources.SNSReadFailure);
				m_SNSAttached.Value = false;
				return false;
			}
			ISNSData data = sns.Data;
			if (data == null)
			{
				MessageLogger.Instance.Publish(GetType().Name + ": %1",
					EventLogEntryType.Error,
					new string[] { "Missing SNS Data!" + Environment.NewLine + Environment.StackTrace });
				m_MessageService.PostErrorMsg(ScpiStatusNumber.NoiseSourceError, NoiseFigureResources.SNSReadFailure);
				m_SNSAttached.Value = false;
				return false;
			}

			char[] charsToTrim = new char[] { '\0' };

			// Set as soon as the service and its data exist, before the point count is checked.
			m_SNSReady = true;
			if (data.FreqPointsNumber != 0)
			{
				int Nf = data.FreqPointsNumber;

				// The serial number loses surrounding whitespace, while the model ID loses only
				// trailing null characters.
				m_SNSSerialNumber = data.SerialNumber.Trim();
				m_SNSModelID = data.ModelNumber.TrimEnd(charsToTrim);

				double[] SNSenr = new double[Nf];
				double[] SNSfreq = new double[Nf];
				data.FreqTable.CopyTo(SNSfreq, 0);
				data.ENRTable.CopyTo(SNSenr, 0);
				// Each frequency is multiplied by Fhpb after the sort. For example, a stored 10
				// with Fhpb 1000 becomes 10000.
				int fhpb = data.Fhpb;

				// A fresh array pair replaces the old one, so arrays handed out earlier through
				// SNSENRData keep their old contents.
				m_SNSENRData = new double[2][];
				m_SNSENRData[0] = SNSfreq;
				m_SNSENRData[1] = SNSenr;

				ArraySorting sort = new ArraySorting();
				sort.StableIncremental(m_SNSENRData[0], m_SNSENRData[1]);

				for (int i = 0; i < m_SNSENRData[1].Length; i++)
				{
					m_SNSENRData[0][i] *= fhpb;
				}
				if (((NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.Smart) &&
					m_SNSAttached.Value && m_SNSReady &&
					(m_AutoLoadENR.Value == OnOffValue.On))
				{ 
					m_ENR.GetMeasENRFromSNS(); 
				}

				m_MessageService.ClearMsgLine();
				ret = true;
			}
			else
			{
				// A source reporting zero points leaves the previous table, serial number and
				// model ID in place but clears the attached flag.
				m_MessageService.PostErrorMsg(ScpiStatusNumber.NoiseSourceError, NoiseFigureResources.SNSReadFailure);
				m_SNSAttached.Value = false;
			}
			return ret;
		}
	}
}
