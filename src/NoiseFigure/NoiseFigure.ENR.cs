/*
 * Keeps the calibration and measurement ENR tables, stored as frequency and value list parameters
 * in the measurement's data dictionary, and turns them into an ENR figure at a given frequency.
 * The constructor stores only the dictionary and the measurement. InitializeObjects must run next,
 * because it fetches the parameters and the NoiseFigureSNS whose ENR data, serial number and model
 * ID the fill methods copy into a table. GetENR takes spot mode or a table, interpolates, then
 * corrects for a cold temperature chosen from the source's model ID. The user-logic part of the
 * class reacts when these parameters change.
 */
using System;
using System.Linq;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;

using Agilent.TMFramework;

using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.Assets;
using BriroDor.PlatformDatabase;
using System.Diagnostics.CodeAnalysis;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureENR : INoiseFigureENR
	{
		/// <summary>
		/// Each table is two parallel lists, where index i of the frequency list pairs with index i
		/// of the value list. GetENR treats lists of unequal length as no table.
		/// </summary>
		IListParameter m_CalENRFrequencies;
		IListParameter m_CalENRValues;
		IListParameter m_MeasENRFrequencies;
		IListParameter m_MeasENRValues;
		IStringParameter m_CalSNSSerialNumber;
		IStringParameter m_CalSNSModelID;
		IStringParameter m_MeasSNSSerialNumber;
		IStringParameter m_MeasSNSModelID;

		NoiseFigureMeasurement m_NoiseFigureMeasurement;
		IDataDictionary m_Data;
		NoiseFigureSNS m_SNS;
		IEnumParameter m_ENRMode;
		IEnumParameter m_EnrState;
		IBooleanParameter m_UseCommonENRTable;
		IEnumParameter m_NoiseSourcePreference;
		IOnOffParameter m_AutoLoadEnr;

		IEnumParameter m_SpotENRMode;
		IDoubleParameter m_SpotENR;
		ITemperatureParameter m_SpotTHot;

		IBooleanParameter m_SNSAttached;

		IMessageService m_messageService;

		const double TColdN4002 = 304.8;  // K - 31.6 deg C
		const double TColdOthers = 302.8; // K - 29.6 deg C

		#region Initialize
		public NoiseFigureENR(NoiseFigureMeasurement theMeas)
		{
			m_Data = theMeas.DataDictionary;
			m_NoiseFigureMeasurement = theMeas;
		}
		public void InitializeObjects(NoiseFigureSNS sns)
		{
			m_SNS = sns;
			m_CalENRFrequencies = m_Data.SafeGet<IListParameter>(NameStrings.CalENRFrequencies);
			m_CalENRValues = m_Data.SafeGet<IListParameter>(NameStrings.CalENRValues);
			m_MeasENRFrequencies = m_Data.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies);
			m_MeasENRValues = m_Data.SafeGet<IListParameter>(NameStrings.MeasENRValues);
			m_CalSNSModelID = m_Data.SafeGet<IStringParameter>(NameStrings.CalENRModelID);
			m_CalSNSSerialNumber = m_Data.SafeGet<IStringParameter>(NameStrings.CalENRSerialNumer);
			m_MeasSNSSerialNumber = m_Data.SafeGet<IStringParameter>(NameStrings.MeasENRSerialNumer);
			m_MeasSNSModelID = m_Data.SafeGet<IStringParameter>(NameStrings.MeasENRModelID);

			m_ENRMode = m_Data.SafeGet<IEnumParameter>(NameStrings.ENRMode);
			m_EnrState = m_Data.SafeGet<IEnumParameter>("ENRState");
			m_UseCommonENRTable = m_Data.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
			m_NoiseSourcePreference = m_Data.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
			m_AutoLoadEnr = m_Data.SafeGet<IOnOffParameter>(NameStrings.AutoLoadENR);
			m_SpotENR = m_Data.SafeGet<IDoubleParameter>(NameStrings.SpotENR);
			m_SpotTHot = m_Data.SafeGet<ITemperatureParameter>(NameStrings.SpotTHot);
			m_SpotENRMode = m_Data.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);
			// Used for logic
			m_SNSAttached = m_Data.SafeGet<IBooleanParameter>("SNS Attached");

			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

		}
		#endregion

		public void FillMeasTableFromSNS()
		{
			// Fill Meas ENR Table from SNS
			FillENRTableFromSNS(NoiseFigureEnums.ENRTables.Meas);
		}
		public void FillCalTableFromSNS()
		{
			// Fill Cal ENR Table from SNS
			FillENRTableFromSNS(NoiseFigureEnums.ENRTables.Cal);
		}
		/// <summary>
		/// Returns without change when no SNS data has been read yet. Otherwise row 0 of the SNS
		/// data becomes the frequency list and row 1 the value list. Unlike GetMeasENRFromSNS, this
		/// leaves the change handlers attached, so each assignment can restart the measurement.
		/// </summary>
		public void FillENRTableFromSNS(NoiseFigureEnums.ENRTables table)
		{
			if (m_SNS.SNSENRData == null)
				return;
			if (table == NoiseFigureEnums.ENRTables.Cal)
			{
				// Fill the ENR Cal table
				m_CalENRFrequencies.Value = new ListValue(m_SNS.SNSENRData[0]);
				m_CalENRValues.Value = new ListValue(m_SNS.SNSENRData[1]);
				m_CalSNSSerialNumber.Value = m_SNS.SNSSerialNumber;
				m_CalSNSModelID.Value = m_SNS.SNSModelID;
			}
			else
			{
				// Fill the ENR Meas table
				m_MeasENRFrequencies.Value = new ListValue(m_SNS.SNSENRData[0]);
				m_MeasENRValues.Value = new ListValue(m_SNS.SNSENRData[1]);
				m_MeasSNSSerialNumber.Value = m_SNS.SNSSerialNumber;
				m_MeasSNSModelID.Value = m_SNS.SNSModelID;
			}
		}
		public void FillENRMeasTable(ListValue lv)
		{
			NoiseFigureFunctions.FillTableFromListValue(lv, m_MeasENRFrequencies, m_MeasENRValues, true);
		}
		public ListValue QueryENRMeasTable()
		{
			return NoiseFigureFunctions.CreateListValueFromTable(m_MeasENRFrequencies, m_MeasENRValues);
		}
		public void FillENRCalTable(ListValue lv)
		{
			NoiseFigureFunctions.FillTableFromListValue(lv, m_CalENRFrequencies, m_CalENRValues, true);
		}
		public ListValue QueryENRCalTable()
		{
			return NoiseFigureFunctions.CreateListValueFromTable(m_CalENRFrequencies, m_CalENRValues);
		}
		/// <summary>
		/// Counts only the frequency list; the value list is not checked against it.
		/// </summary>
		public int CountCalTable()
		{
			return m_CalENRFrequencies.Value.Length;
		}
		public int CountMeasTable()
		{
			return m_MeasENRFrequencies.Value.Length;
		}

		/// <summary>
		/// Takes the table from the UseCommonENRTable parameter: true uses the measurement table
		/// and false the calibration table.
		/// </summary>
		public double GetENR(double freq, bool measValid)
		{
			return GetENR(m_UseCommonENRTable.Value, freq, measValid);
		}
		/// <summary>
		/// Returns 0.0 when measValid is false, when the chosen table is empty, or when its two
		/// lists differ in length. These early returns skip the cold-temperature step below, while
		/// spot values and table lookups both go through it.
		/// </summary>
		public double GetENR(bool useCommonTable, double freq, bool measValid)
		{
			double enr = 0.0;

			if (!measValid)
				return enr;

			if ((NoiseFigureEnums.ENRMode)m_ENRMode.Value == NoiseFigureEnums.ENRMode.Spot)
			{
				enr = NoiseFigureFunctions.GetSpotENR(m_Data);
			}
			else //enrMode = NFENRTable
			{
				int Element;
				double[] enrFreq, enrVal;

				if (useCommonTable)//common table
				{
					Element = m_MeasENRFrequencies.Value.Length;
					enrFreq = (double[])m_MeasENRFrequencies.Value.ToArray();
					enrVal = (double[])m_MeasENRValues.Value.ToArray();
				}
				else //separate cal table
				{
					Element = m_CalENRFrequencies.Value.Length;
					enrFreq = (double[])m_CalENRFrequencies.Value.ToArray();
					enrVal = (double[])m_CalENRValues.Value.ToArray();
				}
				if (Element == 0)
				{
					return 0.0;
				}
				if (enrFreq.Length != enrVal.Length)
				{
					return 0.0;
				}

				// Linear search for the first point above freq, which assumes ascending
				// frequencies. With points at 1, 2 and 3 GHz and freq 2.5 GHz, k stops at 2 and i
				// is 1, so the value is interpolated between the 2 and 3 GHz points. At 0.5 GHz, k
				// stays 1 and the first value is returned. At 4 GHz, k runs to 3 and the last
				// value is returned. A one-point table always yields its single value.
				int k = 1;
				while (k < Element && enrFreq[k] <= freq)
				{
					k++;
				}
				int i = k - 1;
				// below range, terminate
				if (k <= 1 && freq < enrFreq[i])
				{
					enr = enrVal[0];
				}
				else if (enrFreq[i] == freq)
				{
					enr = enrVal[i];
				}
				// above range, terminate
				else if (k >= Element)
				{
					enr = enrVal[Element - 1];
				}
				else
				{
					double yVal1 = enrVal[i];
					double yVal2 = enrVal[k];
					enr = NoiseFigureFunctions.Interpolate(enrFreq[i], yVal1, enrFreq[k], yVal2, freq);
				}
			}
			double rs, toff, tempN38524;
			double psd, enrDbmOut;

			rs = 0.0;
			// Uses the model-specific constant when the source's model ID contains the tested text
			// in any letter case, otherwise TColdOthers. Before any SNS read the model ID is
			// empty, which selects TColdOthers.
			if (m_SNS.SNSModelID.ToUpper().Contains("N4002"))
			{
				rs = TColdN4002;
			}
			else
			{
				rs = TColdOthers;
			}
			toff = 290;
			tempN38524 = (toff - rs) / toff;
			// Adds (290 - rs) / 290 to the linear form of enr and converts back with 10*log10.
			// With TColdOthers the offset is -12.8 / 290, about -0.0441, so a linear value of 10
			// becomes 9.9559 and the result is about 9.981. A sum of zero or less gives 0.0.
			psd = NoiseFigureFunctions.DbmToMWatt(enr) + tempN38524;
			enrDbmOut = -30.0f;
			if (psd > 0.0f)
			{
				enrDbmOut = (double)(10.0f * Math.Log10(psd));
			}
			else
			{
				enrDbmOut = 0.0f;
			}

			return enrDbmOut;
		}
		/// <summary>
		/// Detaches EventHandlerAbortAndRestart from both lists while they are replaced, so
		/// swapping the pair triggers no restart. The handler is attached again afterwards even if
		/// ConnectEvents never ran. There is no null check here, so SNSENRData must already have
		/// been read.
		/// </summary>
		public void GetMeasENRFromSNS()
		{
			m_MeasENRFrequencies.ValueChanged -= EventHandlerAbortAndRestart;
			m_MeasENRValues.ValueChanged -= EventHandlerAbortAndRestart;
			// Fill the ENR Meas table
			m_MeasENRFrequencies.Value = new ListValue(m_SNS.SNSENRData[0]);
			m_MeasENRValues.Value = new ListValue(m_SNS.SNSENRData[1]);
			m_MeasENRFrequencies.ValueChanged += EventHandlerAbortAndRestart;
			m_MeasENRValues.ValueChanged += EventHandlerAbortAndRestart;
			m_MeasSNSSerialNumber.Value = m_SNS.SNSSerialNumber;
			m_MeasSNSModelID.Value = m_SNS.SNSModelID;
		}
		/// <summary>
		/// Checks only the frequency list of the table GetENR would use for the current
		/// UseCommonENRTable value. A non-empty frequency list counts as valid even if its value
		/// list is empty.
		/// </summary>
		public bool IsENRTableValid()
		{
			if ((!m_UseCommonENRTable.Value && m_CalENRFrequencies.Value.Length < 1) ||
				(m_UseCommonENRTable.Value && m_MeasENRFrequencies.Value.Length < 1))
			{
				return false;
			}
			return true;
		}
	}
}
