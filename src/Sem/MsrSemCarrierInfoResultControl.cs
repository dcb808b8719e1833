/*
 * A Windows Forms result control that fills a CarrierInfoDisplay with per-carrier settings and
 * measured SEM powers, reading parameters by key from the data dictionary it is given and
 * per-carrier text from MsrEntireCarrierInfo.MsrCarrierInfoList. The constructor docks the display
 * and subscribes to MsrCarrierFreqType, whose changes are posted through the control to switch the
 * table's frequency annotation. UpdateTable sizes the table to NumOfCarriers, fills its rows under
 * DataObject.SyncRoot, and then sets which header labels are visible. UpdatePowerResults writes
 * into rows of that same size, so it depends on UpdateTable having set the row count. It writes
 * carrier powers, totals and reference values only when MeasResultsReady is true, choosing the
 * reference fields by PowerReferenceType and the PSD or peak fields by MeasType. The text "---"
 * stands for any value that is absent or not meaningful.
 */
using System;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Windows.Forms;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application.Controls;
using BriroDor.Measurements.Msr;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using CarrierFreqAnnotType = BriroDor.Graph.CarrierInfoTable.CarrierFreqAnnotType;
using RefType = BriroDor.MAC.Sem.RefType;
using BriroDor.Application;

namespace BriroDor.Measurements.Sem
{
	public class MsrSemCarrierInfoResultControl : ResultControl
	{
		/// <summary>
		/// The display that fills this control; every table row, label and value written by the
		/// update methods goes through it.
		/// </summary>
		private CarrierInfoDisplay _carrInfoView;
		/// <summary>
		/// Dictionary passed to the constructor; every update method looks up its parameters in it
		/// by string key.
		/// </summary>
		private IDataDictionary _data;
		/// <summary>
		/// Placeholder shown where a value does not apply; it is also joined with units, as in "---
		/// dBm".
		/// </summary>
		private const String INVALID_VALUE_TEXT_STRING = "---";
		/// <summary>
		/// Designer container; Dispose releases it only when it is non-null.
		/// </summary>
		private IContainer components;

		public MsrSemCarrierInfoResultControl(IDataDictionary data)
			: base()
		{
			// The display is created and docked to Fill before being added, so it takes the whole
			// client area of this control.
			_carrInfoView = new CarrierInfoDisplay();
			_carrInfoView.Dock = DockStyle.Fill;

			Controls.Add(_carrInfoView);

			_data = data;
			//update table on carrier freq type change
			EventConnectionManager.Add((IParameter)_data.SafeGet<IEnumParameter>("MsrCarrierFreqType"), new EventHandler(CarrierFreqType_ValueChanged));
		}

		//update table on carrier freq type change
		private void CarrierFreqType_ValueChanged(object sender, EventArgs e)
		{
			// The change is posted through this control rather than applied inline, so the table
			// is changed on the control's own thread.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
			{
				// The sender is the MsrCarrierFreqType parameter registered in the constructor,
				// which is why the cast to IEnumParameter holds.
				IEnumParameter carrierType = (IEnumParameter)sender;
				_carrInfoView.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)carrierType.Value;  //assuming CarrierFreqAnnotType and CarrierFreqType have same # and order of parameters
			}));
		}

		//Called only by Sem
		internal void UpdateTable()
		{
			// Holding DataObject.SyncRoot keeps the carrier count, the offsets and the carrier
			// list consistent with each other while rows are read and written.
			lock (DataObject.SyncRoot)
			{
				IIntParameter numCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers");
				IIntParameter selectedCarrier = _data.SafeGet<IIntParameter>("SelectCarrier");
				IFrequencyParameterArray carrierFrequencyOffsets = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
				IEnumParameter carrierFreqAnnotType = _data.SafeGet<IEnumParameter>("MsrCarrierFreqType");

				// The row count is set before the loop, so rows 0 to NumOfCarriers-1 exist when
				// they are indexed; for example, 3 carriers gives rows 0, 1 and 2.
				_carrInfoView.CarrierInfoTable.Count = numCarriers.Value;

				///nonContig measurements
				///subBlock# is displayed instead of carrier table string
				CarrierAllocationType carrierAllocationVal = (CarrierAllocationType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value;
				// The sub-block column is shown only for non-contiguous allocation and hidden for
				// every other allocation type.
				if (carrierAllocationVal == CarrierAllocationType.NonContiguous)
				{
					_carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = true;
				}
				else
				{
					_carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = false;
				}

				// The same index i is used in CarrierFreqOffset and in MsrCarrierInfoList, so both
				// must hold at least NumOfCarriers entries.
				for (int i = 0; i < numCarriers.Value; i++)
				{
					// With the Offset type, the row shows the carrier's offset parameter text;
					// with any other type, it shows that carrier's absolute frequency text.
					string offsetFreq = carrierFreqAnnotType.Value.Equals(CarrierFreqType.Offset) ? carrierFrequencyOffsets[i].FormattedValue : MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierAbsFreqFormattedValue;

					_carrInfoView.CarrierInfoTable[i].IntegBW = MsrEntireCarrierInfo.MsrCarrierInfoList[i].SEM_IntegBWText;
					_carrInfoView.CarrierInfoTable[i].Filter = MsrEntireCarrierInfo.MsrCarrierInfoList[i].RRCFilterStateText;
					_carrInfoView.CarrierInfoTable[i].OffsetFreq = offsetFreq;
					_carrInfoView.CarrierInfoTable[i].PowerPresent = MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText;
					_carrInfoView.CarrierInfoTable[i].ParamSetName = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ParamSetName;
					// Non-contiguous rows show the carrier's sub-block number; all other rows get
					// "---" to match the hidden column.
					_carrInfoView.CarrierInfoTable[i].SubBlockIndex = (carrierAllocationVal == CarrierAllocationType.NonContiguous ? MsrEntireCarrierInfo.MsrCarrierInfoList[i].SubBlockIndex.ToString() : INVALID_VALUE_TEXT_STRING);
				}

				// Header visibility is refreshed last so the labels match the current MeasType and
				// PowerReferenceType.
				HeaderVisiblityControl();
			}
		}

		//Called only by Sem
		internal void UpdatePowerResults()
		{
			// When results are not ready, nothing is written and the display keeps its previous
			// values.
			IBooleanParameter resultsReadyParameter = _data.SafeGet<IBooleanParameter>("MeasResultsReady");

			if (resultsReadyParameter.Value)
			{
				IIntParameter numOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers");
				IAmplitudeParameterArray carrierPowers = _data.SafeGet<IAmplitudeParameterArray>("SemCarrierPowers");
				IAmplitudeParameter carrierTotalPower = _data.SafeGet<IAmplitudeParameter>("CarrierTotalPower");
				IFrequencyParameter carrierTotalRFBW = _data.SafeGet<IFrequencyParameter>("CarrierTotalPsdBandwidth");
				IAmplitudeParameter carrierTotalPSD = _data.SafeGet<IAmplitudeParameter>("CarrierTotalPsd");

				IBooleanParameter measAllRefCarrier = _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers");
				IEnumParameter measTypeParam = _data.SafeGet<IEnumParameter>("MeasType");
				PowerRefTypeStateFactory.PowerRefType powerReferenceType = (PowerRefTypeStateFactory.PowerRefType)_data.SafeGet<IEnumParameter>("PowerReferenceType").Value;
				// Index of the carrier with the highest power, used by the default reference
				// branch; a negative value means no such carrier and produces "---".
				int maxIndex = _data.SafeGet<IIntParameter>(MsrSemNameStrings.MaxCarrierPowerIndex).Value;

				// The loop is bounded by NumOfCarriers, but each row is also guarded by the array
				// size and a null check; rows that fail either check keep their old text.
				for (int i = 0; i < numOfCarriers.Value; i++)
				{
					if (i < carrierPowers.Size)     //array size changes out of sync; can't use numOfCarriers
						if (carrierPowers[i] != null)
						{
							// A row shows "---" when its power is negative infinity, or when the
							// carrier's measure text is "Off" and MeasAllRefCarriers is false. For
							// example, an Off carrier with a finite power still shows "---" unless
							// all reference carriers are measured.
							if (carrierPowers[i].Value == double.NegativeInfinity
								|| ((MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText == "Off" && !measAllRefCarrier.Value)))
							{
								_carrInfoView.CarrierInfoTable[i].CarrierPower = INVALID_VALUE_TEXT_STRING;
							}
							else
							{
								_carrInfoView.CarrierInfoTable[i].CarrierPower = carrierPowers[i].FormattedValue;
							}
						}
				}

				//no total carrier power for these power reference types
				bool misMatch = false;
				// For the L and R carriers, carrier index and manual reference types, total
				// carrier power is shown only as "--- dBm".
				if (powerReferenceType == PowerRefTypeStateFactory.PowerRefType.LandRCarriers ||
					powerReferenceType == PowerRefTypeStateFactory.PowerRefType.CarrierIndex ||
					powerReferenceType == PowerRefTypeStateFactory.PowerRefType.Manual)
				{
					misMatch = true;
					_carrInfoView.TotalPowerValue.FormatedString = INVALID_VALUE_TEXT_STRING + " dBm";
				}

				// Otherwise the total is the power text, then " / ", then the PSD bandwidth in
				// four-digit form with its frequency unit; the bandwidth formatter handles a NaN
				// value.
				if(misMatch == false)
				_carrInfoView.TotalPowerValue.FormatedString = carrierTotalPower.FormattedValue
																+ " / " + NumericStringFormatter.ToFourDigitsStringWithNanHandling(carrierTotalRFBW.Value, true)
																+ NumericStringFormatter.FreqUnitString(carrierTotalRFBW.Value);

				// Total PSD is written for every reference type; whether it is visible is decided
				// in HeaderVisiblityControl.
				_carrInfoView.TotalPsdValue.FormatedString = carrierTotalPSD.FormattedValue + " / Hz";

				// The RF bandwidth comes from MsrEntireCarrierInfo.RFBW rather than from a
				// dictionary parameter.
				_carrInfoView.RfBwValue.FormatedString = NumericStringFormatter.ToFourDigitsString(MsrEntireCarrierInfo.RFBW)
													   + " " + NumericStringFormatter.FreqUnitString(MsrEntireCarrierInfo.RFBW);

				// Element 0 of these arrays feeds the left or single reference field; element 1
				// feeds the right field in the two-sided cases.
				IDoubleParameterArray offsetIntegrationlevel = _data.SafeGet<IDoubleParameterArray>("OffsetIntegLevel");
				IDoubleParameterArray offsetPSD = _data.SafeGet<IDoubleParameterArray>("OffsetPSD");
				IDoubleParameterArray measOffsetMinMarginLevel = _data.SafeGet<IDoubleParameterArray>("OffsetMinMarginLevel");

				switch (powerReferenceType)
				{
					#region LandRCarriers, Max Pwr Carrier In SubBlock referened carriers
					// Two-sided reference: the left side uses the max-power index of the first
					// sub-block and the right side uses that of the second. Labels are 1-based, so
					// index 0 reads "Carrier #1: Left", and a negative index turns both the level
					// and the bandwidth into "---".
					case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
					case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
						int maxIndexInSB1 = _dataDictionary.SafeGet<IIntParameter>(MsrSemNameStrings.MaxCarrierPowerIndex).Value;
						if (maxIndexInSB1 >= 0)
						{
							_carrInfoView.RefPowLeftValue.FormatedString = offsetIntegrationlevel[0].FormattedValue + " dBm / " + MsrEntireCarrierInfo.MsrCarrierInfoList[maxIndexInSB1].SEM_IntegBWText;
							_carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + (maxIndexInSB1 + 1).ToString() + ": Left)";
						}
						else
						{
							_carrInfoView.RefPowLeftValue.FormatedString = INVALID_VALUE_TEXT_STRING + " dBm / " + INVALID_VALUE_TEXT_STRING;
							_carrInfoView.CarrierNumLeftLabel.Text = "(Carrier " + INVALID_VALUE_TEXT_STRING + ": Left)";
						}

						int maxIndexInSB2 = _dataDictionary.SafeGet<IIntParameter>(MsrSemNameStrings.MaxCarrierPowerIndexSB2).Value;
						if (maxIndexInSB2 >= 0)
						{
							_carrInfoView.RefPowRightValue.FormatedString = offsetIntegrationlevel[1].FormattedValue + " dBm / " + MsrEntireCarrierInfo.MsrCarrierInfoList[maxIndexInSB2].SEM_IntegBWText;
							_carrInfoView.CarrierNumRightLabel.Text = "(Carrier #" + (maxIndexInSB2 + 1).ToString() + ": Right)";
						}
						else
						{
							_carrInfoView.RefPowRightValue.FormatedString = INVALID_VALUE_TEXT_STRING + " dBm / " + INVALID_VALUE_TEXT_STRING;
							_carrInfoView.CarrierNumRightLabel.Text = "(Carrier " + INVALID_VALUE_TEXT_STRING + ": Right)";
						}
						break;
					#endregion

					#region MaxCarrier, AggregatedChannelBw referened carriers
					// Covers every reference type without its own case. Unlike the two-sided
					// branch, a negative index still shows the integration level and blanks only
					// the bandwidth and the carrier number.
					default:
						if (maxIndex >= 0)
						{
							_carrInfoView.RefPowLeftValue.FormatedString = offsetIntegrationlevel[0].FormattedValue + " dBm / " + MsrEntireCarrierInfo.MsrCarrierInfoList[maxIndex].SEM_IntegBWText;
							_carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + (maxIndex + 1).ToString() + ": Max)";
						}
						else
						{
							_carrInfoView.RefPowLeftValue.FormatedString = offsetIntegrationlevel[0].FormattedValue + " dBm / " + INVALID_VALUE_TEXT_STRING;
							_carrInfoView.CarrierNumLeftLabel.Text = "(Carrier " + INVALID_VALUE_TEXT_STRING + ": Max)";
						}
						break;
					#endregion

					#region CarrierIndex
					// CarrierIndex is 1-based, so it is reduced by one to index the carrier list;
					// for example, a CarrierIndex of 2 reads MsrCarrierInfoList[1].
					case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
						IIntParameter id = _data.SafeGet<IIntParameter>("CarrierIndex");

						//if carrier is off , level is _INF_
						if (MsrEntireCarrierInfo.MsrCarrierInfoList[id.Value - 1].MeasureCarrierText == "Off"
							&& !measAllRefCarrier.Value)
						{
							_carrInfoView.RefPowLeftValue.FormatedString = INVALID_VALUE_TEXT_STRING + " dBm / " + MsrEntireCarrierInfo.MsrCarrierInfoList[id.Value - 1].SEM_IntegBWText;
						}
						else
							_carrInfoView.RefPowLeftValue.FormatedString = offsetIntegrationlevel[0].FormattedValue + " dBm / " + MsrEntireCarrierInfo.MsrCarrierInfoList[id.Value - 1].SEM_IntegBWText;

						// The label uses the 1-based index as stored, with no side suffix.
						_carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + id.Value + ")";
						break;
					#endregion

					#region Manual
					case PowerRefTypeStateFactory.PowerRefType.Manual:
						// A manual reference is shown as a power level only when MeasType is
						// neither PSD nor Peak; in those two cases, the manual PSD or peak
						// reference is written to the RefPsd field by the second switch below.
						RefType curRefType = (RefType)measTypeParam.Value;
						if (curRefType == RefType.PSD ||
							curRefType == RefType.Peak)
						{
							_carrInfoView.RefPowLeftValue.FormatedString = INVALID_VALUE_TEXT_STRING;
						}
						else
						{
							IAmplitudeParameter manual_RefPwr = _data.SafeGet<IAmplitudeParameter>("PowerReference");
							_carrInfoView.RefPowLeftValue.FormatedString = manual_RefPwr.FormattedValue;
						}

						break;
					#endregion

					#region RFBandwidth
					// RF-bandwidth reference shows only the level, with no carrier bandwidth after
					// it.
					case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
						{
							_carrInfoView.RefPowLeftValue.FormatedString = offsetIntegrationlevel[0].FormattedValue + " dBm";
						}
						break;
						#endregion
				}

				// Fills the PSD or peak reference fields according to MeasType; Both has no case
				// here, so those fields are left unchanged, and HeaderVisiblityControl hides them
				// for Both.
				switch ((RefType)measTypeParam.Value)
				{
					case RefType.PSD:
						{
							_carrInfoView.RefPsdPowLeftValue.FormatedString = offsetPSD[0].FormattedValue + " dBm / Hz";
							// L and R carriers adds the right PSD from element 1. Manual replaces
							// the left value just written with the PSDReference parameter.
							if (powerReferenceType.Equals(PowerRefTypeStateFactory.PowerRefType.LandRCarriers))
							{
								_carrInfoView.RefPsdPowRightValue.FormatedString = offsetPSD[1].FormattedValue + " dBm / Hz";
							}
							else if (powerReferenceType.Equals(PowerRefTypeStateFactory.PowerRefType.Manual))
							{
								IAmplitudeParameter manual_PsdPwr = _data.SafeGet<IAmplitudeParameter>("PSDReference");
								_carrInfoView.RefPsdPowLeftValue.FormatedString = manual_PsdPwr.FormattedValue;
							}

						}
						break;
					case RefType.Peak:
						{
							// Peak mode shows the offset minimum-margin level, with the same
							// right-side and manual handling as PSD, using PeakReference.
							_carrInfoView.RefPsdPowLeftValue.FormatedString = measOffsetMinMarginLevel[0].FormattedValue + " dBm";
							if (powerReferenceType.Equals(PowerRefTypeStateFactory.PowerRefType.LandRCarriers))
							{
								_carrInfoView.RefPsdPowRightValue.FormatedString = measOffsetMinMarginLevel[1].FormattedValue + " dBm";
							}
							else if (powerReferenceType.Equals(PowerRefTypeStateFactory.PowerRefType.Manual))
							{
								IAmplitudeParameter manual_PsdPwr = _data.SafeGet<IAmplitudeParameter>("PeakReference");
								_carrInfoView.RefPsdPowLeftValue.FormatedString = manual_PsdPwr.FormattedValue;
							}
						}
						break;
					case RefType.None:
						break;
				}
				// Invalidate(true) repaints the display together with its child controls so that
				// all new text appears.
				_carrInfoView.Invalidate(true);
			}
		}

		/// <summary>
		/// Runs two switches in order, and the second overrides visibility set by the first. For
		/// example, MeasType PSD with a Manual reference first shows total PSD and the right PSD
		/// field, then hides both.
		/// </summary>
		void HeaderVisiblityControl()
		{
			string peakRefHeader = "Ref Spectrum Pk:";
			string psdRefHeader = "Ref PSD:";

			// Both headers are reset to the PSD text on every call, so a peak header from an
			// earlier call does not remain after MeasType changes; only the Peak case swaps the
			// headers.
			_carrInfoView.RefPsdLeftLabel.Text = psdRefHeader;
			_carrInfoView.RefPsdRightLabel.Text = psdRefHeader;

			switch ((RefType)_data.SafeGet<IEnumParameter>("MeasType").Value)
			{
				case RefType.PSD:
					_carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = true;
					_carrInfoView.RefPsdLeftLabel.Visible = _carrInfoView.RefPsdPowLeftValue.Visible = true;
					_carrInfoView.RefPsdRightLabel.Visible = _carrInfoView.RefPsdPowRightValue.Visible = true;
					break;
				case RefType.None:
				case RefType.Both:
					_carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = false;
					_carrInfoView.RefPsdLeftLabel.Visible = _carrInfoView.RefPsdPowLeftValue.Visible = false;
					_carrInfoView.RefPsdRightLabel.Visible = _carrInfoView.RefPsdPowRightValue.Visible = false;
					break;
				case RefType.Peak:
					_carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = false;
					_carrInfoView.RefPsdLeftLabel.Visible = _carrInfoView.RefPsdPowLeftValue.Visible = true; _carrInfoView.RefPsdLeftLabel.Text = peakRefHeader;
					_carrInfoView.RefPsdRightLabel.Visible = _carrInfoView.RefPsdPowRightValue.Visible = true; _carrInfoView.RefPsdRightLabel.Text = peakRefHeader;
					break;
			}

			// The reference type decides which power and carrier-number fields appear; each case
			// sets both the left and right fields so none keep a stale state.
			switch ((PowerRefTypeStateFactory.PowerRefType)_data.SafeGet<IEnumParameter>("PowerReferenceType").Value)
			{
				case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
				case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
					_carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = false;
					_carrInfoView.RefPowLeftValue.Visible = true; _carrInfoView.CarrierNumLeftLabel.Visible = true;
					_carrInfoView.RefPowRightValue.Visible = true; _carrInfoView.CarrierNumRightLabel.Visible = true;
					break;
				case PowerRefTypeStateFactory.PowerRefType.Manual:
					_carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = false;
					_carrInfoView.RefPowLeftValue.Visible = true; _carrInfoView.CarrierNumLeftLabel.Visible = false;
					_carrInfoView.RefPowRightValue.Visible = false; _carrInfoView.CarrierNumRightLabel.Visible = false;
					_carrInfoView.RefPsdRightLabel.Visible = false; _carrInfoView.RefPsdPowRightValue.Visible = false;
					break;
				case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
					_carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = false;
					_carrInfoView.RefPowLeftValue.Visible = true; _carrInfoView.CarrierNumLeftLabel.Visible = true;
					_carrInfoView.RefPowRightValue.Visible = false; _carrInfoView.CarrierNumRightLabel.Visible = false;
					_carrInfoView.RefPsdRightLabel.Visible = false; _carrInfoView.RefPsdPowRightValue.Visible = false;
					break;
				// RF-bandwidth leaves total-PSD visibility as the MeasType switch set it.
				case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
					_carrInfoView.RefPowLeftValue.Visible = true; _carrInfoView.CarrierNumLeftLabel.Visible = false;
					_carrInfoView.RefPowRightValue.Visible = false; _carrInfoView.CarrierNumRightLabel.Visible = false;
					_carrInfoView.RefPsdRightLabel.Visible = false; _carrInfoView.RefPsdPowRightValue.Visible = false;
					break;
				// The default is a single left reference with its carrier label, matching the
				// default branch in UpdatePowerResults.
				default:
					_carrInfoView.RefPowLeftValue.Visible = true; _carrInfoView.CarrierNumLeftLabel.Visible = true;
					_carrInfoView.RefPowRightValue.Visible = false; _carrInfoView.CarrierNumRightLabel.Visible = false;
					_carrInfoView.RefPsdRightLabel.Visible = false; _carrInfoView.RefPsdPowRightValue.Visible = false;
					break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose and only when the container was
			// created; the base class is disposed in every case.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
