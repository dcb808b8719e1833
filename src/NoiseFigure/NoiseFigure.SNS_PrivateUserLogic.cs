/*
 * Keeps a copy of the last SNS table so that later reads can tell whether the source's data
 * changed. PrepareResource takes the first snapshot, and DoSNSChanged rereads the source and
 * compares the result against it. IsTColdFromSNSReady combines the flags that decide whether the
 * source's cold temperature applies.
 */
using System;
using System.Collections.Generic;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;


namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureSNS
	{
		public void PrepareResource()
		{
			if (m_SNSAttached.Value)
			{
				m_MessageService.PostAdvisoryMsg(NoiseFigureResources.ReadingSNS);
				if (ReadENR())
				{
					// Copies the values rather than keeping references, so the snapshot stays
					// independent of later reads.
					m_SNSLastFreqList = new double[m_SNSENRData[0].Length];
					m_SNSLastENRList = new double[m_SNSENRData[1].Length];
					m_SNSENRData[0].CopyTo(m_SNSLastFreqList, 0);
					m_SNSENRData[1].CopyTo(m_SNSLastENRList, 0);
				}
			}
			else
			{
				// Empty snapshots make the next DoSNSChanged report a change for any non-empty
				// table.
				m_SNSLastFreqList = new double[0];
				m_SNSLastENRList = new double[0];
			}
		}
		public bool DoSNSChanged()
		{
			if (!m_SNSAttached.Value)
				return false;
			m_MessageService.PostAdvisoryMsg(NoiseFigureResources.ReadingSNS);
			ReadENR();
			// A failed read clears the attached flag, so this reports no change rather than
			// comparing stale data.
			if (!m_SNSAttached.Value||m_SNSENRData == null)
				return false;
			bool snsTableChanged = false;
			if (m_SNSENRData[0].Length == m_SNSLastFreqList.Length &&
				m_SNSENRData[1].Length == m_SNSLastENRList.Length)
			{
				// For example, a snapshot of 1, 2 against new data of 1, 3 differs at index 1 and
				// reports a change. Equal lengths and values report none and leave the snapshot as
				// it is.
				for (int i = 0; i < m_SNSENRData[0].Length; i++)
				{
					if (m_SNSLastFreqList[i] != m_SNSENRData[0][i] || m_SNSLastENRList[i] != m_SNSENRData[1][i])
					{
						snsTableChanged = true;
						break;
					}
				}
			}
			else
			{
				snsTableChanged = true;
				m_SNSLastFreqList = new double[m_SNSENRData[0].Length];
				m_SNSLastENRList = new double[m_SNSENRData[1].Length];
			}
			if (snsTableChanged)
			{
				m_SNSENRData[0].CopyTo(m_SNSLastFreqList, 0);
				m_SNSENRData[1].CopyTo(m_SNSLastENRList, 0);
			}
			return snsTableChanged;
		}
		public bool IsTColdFromSNSReady()
		{
			// The handlers enable the mode only for an attached Smart source, so this also needs
			// the Smart preference as of the last handler run.
			return m_SNSAttached.Value && m_SNSReady && m_SNSTColdMode.Value && m_SNSTColdMode.Enabled;
		}
	}
}
