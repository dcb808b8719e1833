using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;


using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using Keysight.Dca.Hooks;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.InstConfiguration;
using BriroDor.Data;
using BriroDor.MAC;
using Keysight.SA.Data;

using Keysight.SA.Graph;
using Keysight.SA.Scpi;

using IDataObject = Keysight.SA.Data.IDataObject;
using DataObject = Keysight.SA.Data.DataObject;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
	{
		private void RecallYtfData()
		{
			Array freqValues = ((IParameter<ListValue>)m_YTFFrequencies).Value.ToArray();
			Array tableValues = ((IParameter<ListValue>)m_YTFValues).Value.ToArray();

			if (freqValues.Length != 0)
			{
				m_YTFFreqs.Clear();
				m_YTFFreqs.AddRange(((IParameter<ListValue>)m_YTFFrequencies).Value.ToArray());
				m_MacMeas.PreselectorYTFTableFreqs = new ArrayList(m_YTFFreqs);
			}

			if (tableValues.Length != 0)
			{
				ArrayList topLevelArrayList = new ArrayList();
				topLevelArrayList.AddRange(((IParameter<ListValue>)m_YTFValues).Value.ToArray());
				m_MacMeas.PreselectorYTFTableValues = new ArrayList(topLevelArrayList);
			}
		}

		private void DoCalPending()
		{
			m_Calibration.UserCalValid = false;
			// In remote or SCPI-started cals no dialog is shown. The manual-mode completed message
			// is also suppressed once; DoManualCalDone turns it back on.
			if (m_GPIBService.IsRemote || m_ScpiCal)
			{
				m_CalInProgress = true;
				m_AllowManualModeCompMessage = false;
			}
			else
			{
				m_DialogHelper.FireHideProgressBarEvent();
				NFDialogResult result = m_DialogHelper.FireShowCalMessageEvent();
				// Only an OK from the cal dialog starts the cal, and it forces the cal type to
				// user cal.
				m_CalInProgress = result == NFDialogResult.OK;
				if (m_CalInProgress)
				{
					((IDataObject)m_CalType).Value = CalType.UserCal;
				}
			}

			if (m_CalInProgress)
			{
				// The mechanical attenuation is saved here because the cal changes it. OnCalDone
				// writes it back.
				m_MechAttenPrior2Cal = ((IParameter<double>)m_MechAtten).Value;
				if (((IParameter<bool>)m_SweepAverageState).Value)
				{
					StoreSweepControlSettings();
					// m_AbortCalInAbortAndRestart is held false while auto sweep time is switched
					// off, so that this change cannot abort the cal that is just starting.
					m_AbortCalInAbortAndRestart = false;
					((IParameter<bool>)m_AutoSweepTime).Value = false;
					m_AbortCalInAbortAndRestart = true;
					((IParameter<double>)m_SweepTime).Value = ((IParameter<int>)m_SweepAverageNumber).Value * ((IParameter<double>)m_SweepTime).Value;
				}
			}
			else if (((IParameter<bool>)m_ManualCal).Value)
			{
				CancelManualCal();
			}
		}

		private void DoOptPreselPending()
		{
			if (m_CalInProgress)
			{
				m_MessageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, NoiseFigureResources.OptimizeAborted);
				m_OptPreselInProgress = false;
				((IParameter<bool>)m_OptimisePreselectorPending).Value = false;
				return;
			}

			if (!AnyHighBandFreqsInMeasList(true))
			{
				m_MessageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, NoiseFigureResources.OptimizePreselOnlyAvailableInHiBand);
				m_OptPreselInProgress = false;
				((IParameter<bool>)m_OptimisePreselectorPending).Value = false;
				return;
			}

			if (m_GPIBService.IsRemote || m_ScpiOptPres)
			{
				m_OptPreselInProgress = true;
			}
			else
			{
				NFDialogResult result = m_DialogHelper.FireShowPreselMessageEvent();
				// Any result other than OK or Cancel leaves m_OptPreselInProgress unchanged.
				if (result == NFDialogResult.Cancel)
				{
					m_OptPreselInProgress = false;
				}
				else if (result == NFDialogResult.OK)
				{
					m_OptPreselInProgress = true;
				}
			}

			if (m_OptPreselInProgress)
			{
				m_MacMeas.PreselectorYTFTableFreqs = new ArrayList(m_YTFFreqs);
			}

			((IParameter<bool>)m_OptimisePreselectorPending).Value = false;
		}

		private void SetupProgressBarForms()
		{
			if (m_CalInProgress)
			{
				// The progress bar for a cal spans the cal points plus one step per YTF frequency,
				// because opt presel steps are counted in the same bar.
				m_DialogHelper.FireUpdateProgressBarMaxEvent(NumCalPoints + m_YTFFreqs.Count);
				if (!((IParameter<bool>)m_ManualCal).Value)
				{
					m_DialogHelper.FireShowProgressBarEvent();
				}
			}
			else if (m_OptPreselInProgress)
			{
				m_DialogHelper.FireSetProgressBarEvent(NoiseFigureEnums.NFProgressBarType.OptPreselProgressBar);
				m_DialogHelper.FireUpdateProgressBarMaxEvent(m_YTFFreqs.Count);
				m_DialogHelper.FireShowProgressBarEvent();
			}
			else if (((IParameter<bool>)m_ManualMeas).Value)
			{
				int length = ((IParameter<ListValue>)m_MeasFrequencyList).Value.Length;
				m_DialogHelper.FireUpdateProgressBarMaxEvent(length);
			}
		}

		#region Optimize Preselector

		// This method will ONLY be called during the NfigDone (Meas) Path, in situations where opt presel was selected ...
		// AND when that was an int cal OR user cal is invalid. (Before, opt presel was done whenever "Done" or "NF Adv Meas Setup"
		// with NF AMS was pushed)
		private void PrepareOptPreselector()
		{
			if (AnyHighBandFreqsInMeasList(true))
			{
				bool startOptPresel = true;

				// For an internal cal the opt presel runs only if the current table does not cover
				// the measurement list. For any other cal type it is always started.
				bool isIntCal = (CalType)((IDataObject)m_CalType).Value == CalType.InternalCal;
				if (isIntCal)
				{
					bool optPreselRequired = IsOptPreselRequriedForIntCal();
					m_OptPreselInProgress = optPreselRequired;
					startOptPresel = optPreselRequired;
				}
				if (startOptPresel)
				{
					m_MacMeas.PreselectorYTFTableFreqs = new ArrayList(m_YTFFreqs);
				}
			}
			else
			{
				// With no high-band points there is nothing to optimise, so both the MAC table and
				// the local list are emptied.
				m_MacMeas.PreselectorYTFTableFreqs.Clear();
				m_YTFFreqs.Clear();
			}
		}

		private bool IsOptPreselRequriedForIntCal()
		{

			// Returning false leaves the YTF table empty, because PrepareOptPreselector only
			// copies the frequencies into the MAC when this returns true.
			if (m_YTFFreqs.Count <= 0)
			{
				// No YTF FREQ's, don't allow opt presel, keep table empty
				return false;
			}
			else if (m_MacMeas.PreselectorYTFTableFreqs.Count <= 0)
			{
				// No YTF Current table  -- Require an optpresel (will get more freq's 5 < > 2.8 GHz than currently in the list)
				return true;
			}
			else
			{
				for (int i = 0; i < m_YTFFreqs.Count; i++)
				{
					double ytfFreq = (double)m_YTFFreqs[i];

					// Check if the value is already in the list. (Special case where the value was overwritten for who-knows-whatever-silly-reason) 
					int ytfFreqIndex = m_MacMeas.PreselectorYTFTableFreqs.IndexOf(ytfFreq);
					if (ytfFreqIndex < 0)
					{
						// Find bracketing ytfFreq values

						// default to Count when no higher value is found
						int high = m_MacMeas.PreselectorYTFTableFreqs.Count;
						// The scan starts at index 1 so that low = high - 1 can never be negative.
						for (int j = 1; j < m_MacMeas.PreselectorYTFTableFreqs.Count; j++)
						{
							if ((double)m_MacMeas.PreselectorYTFTableFreqs[j] > ytfFreq)
							{
								high = j;
								break;
							}
						}
						int low = high - 1;

						// If the first table entry is already above ytfFreq, high stays at 1, low
						// is 0 and diffLow comes out negative. The negative-difference branch
						// below then requires an opt presel.
						double diffLow = ytfFreq - (double)m_MacMeas.PreselectorYTFTableFreqs[low];

						double diffHigh;
						if (high == m_MacMeas.PreselectorYTFTableFreqs.Count)
						{
							// Didn't find an item in the current list (of YTF Freq's) that is higher than the measurment, 
							// default to diffHigh to whatever diffLow is, and ensure (low,high) indexing is valid.
							diffHigh = diffLow;
							// When no entry is higher, high equals Count. It is pulled back to the
							// last index so the (low, high) pair stays in range, and diffHigh is
							// made equal to diffLow.
							high--;
						}
						else
						{
							diffHigh = (double)m_MacMeas.PreselectorYTFTableFreqs[high] - ytfFreq;
						}

						// These (50MHz) are the same conditions as in the MAC, with just an extra check for whether or not the table has at least one
						// value in it. If the table ytf list does not have at least one value, it sure is going to have to write the reg presel,
						// then continue to take a Mode3 measurement.

						if (diffLow > 50000000 && diffHigh > 50000000)
						{
							// In middle of a window, need the presel
							return true;
						}
						else if (diffLow < 0 || diffHigh < 0)
						{
							// This one is outside the current table, need to perform an optpresel
							return true;
						}
					}
				}

				// All tested values are okay, the optpresel is NOT required for the Int cal to succeed.
				return false;
			}
		}
		#endregion //Optimize Preselector

		// This needs to check when the user tries to overwrite (before even starting a measurement),
		// so it checks even if Cal data is not valid
		private void CheckCalStatus()
		{
			// While a DUT profile is loading, the cal status is not checked, since the settings
			// are only partly applied.
			if (m_DutProfileMgr != null && m_DutProfileMgr.LoadingProfile)
			{
				return;
			}

			// An internal cal has no user cal data to compare against, so the check is done only
			// for other cal types. It runs under the shared data lock.
			lock (DataObject.SyncRoot)
			{
				if (!((IParameter<bool>)m_MeasValid).Value)
				{
					return;
				}

				if ((CalType)((IDataObject)m_CalType).Value == CalType.InternalCal)
				{
					return;
				}

				m_Calibration.CheckCalStatus();
			}
		}

		#region State Machine Handlers

		protected override void OnReady()
		{
			if (Recalling)
			{
				return;
			}

			if (m_CalInProgress)
			{
				m_MessageService.SetStatusBit(StatusOperation.Calibrating);
			}
			else
			{
				m_MessageService.SetStatusBit(StatusOperation.Measuring);
			}

			// The event is reset before the cycle so that waiters block until OnMeasureCompleted
			// sets it again.
			m_WaitForMeasCompleteEvent.Reset();

			UpdateTColdValue(m_CalInProgress);

			//Update cal atten so that every time we calibrate, we have the correct value. Earlier it was MDS fixed atten.
			if (m_CalInProgress)
			{
				m_Calibration.UpdateCalAtten(_measSM.SetPointCounter, ((IParameter<bool>)m_ManualCal).Value);
			}

			m_ResultsUpdated = true;
		}

		private void UpdateTColdValue(bool updateCalTCold)
		{
			double oldTCold = NoiseFigureFunctions.GetTColdValue(_dataDictionary);
			UpdateSNSTColdValueIfRequired();
			double newTCold = NoiseFigureFunctions.GetTColdValue(_dataDictionary);

			// update the Mac's Tcold
			m_MacMeas.MeasTcold = newTCold;

			lock (m_TotalResultLock)
			{
				m_Results.TColdValue = newTCold;
			}

			// The cal T-cold is written only when asked for and only when the value really
			// changed.
			if (updateCalTCold && newTCold != oldTCold)
			{
				m_Calibration.CalTCold = newTCold;
			}
		}

		private void UpdateSNSTColdValueIfRequired()
		{
			if (m_SNS.IsTColdFromSNSReady() || ((IParameter<bool>)m_UserTColdFromSNSParam).Value)
			{
				m_MacMeas.ReadTempFromSNS();
				// The call blocks until the temperature read from the SNS completes. The event is
				// then reset so the next read waits again.
				m_WaitForTempReadEvent.WaitOne();
				// The SNS listens to NFIG_USER_TCOLD_FROM_SNS param in order to store T-Cold from SNS into the user cal file
				// Therefore, we need to reset it to false after done measure the temperature
				m_WaitForTempReadEvent.Reset();
				if (((IParameter<bool>)m_UserTColdFromSNSParam).Value)
				{
					NoiseFigureFunctions.FillUserTColdFromSNS(DataDictionary);
					((IParameter<bool>)m_UserTColdFromSNSParam).Value = false;
				}
			}
		}

		protected override void OnMeasureCompleted(object sender, EventArgs e)
		{
			base.OnMeasureCompleted(sender, e);

			bool measFinished = false;
			if (((IParameter<bool>)m_SweepAverageState).Value)
			{
				// With averaging, the measurement counts as finished only after the last average.
				// Earlier completions leave the Measuring bit and the wait event untouched.
				if (((IParameter<int>)m_SweepAverageCounter).Value == ((IParameter<int>)m_SweepAverageNumber).Value)
				{
					m_MessageService.ClearStatusBit(StatusOperation.Measuring);
					m_WaitForMeasCompleteEvent.Set();
					measFinished = true;
				}
			}
			else
			{
				m_MessageService.ClearStatusBit(StatusOperation.Measuring);
				m_WaitForMeasCompleteEvent.Set();
				measFinished = true;
			}

			if (measFinished)
			{
				m_ReferenceTrace.Ready = true;
			}

			// The wait for fetch completion is capped at one second, so a missing fetch cannot
			// stall completion handling.
			m_WaitForFetchCompleteEvent.WaitOne(1000);

			if (IsFixedMode() && m_ReadingMeterResultCounter == 0 && IsStripChartViewEnabled())
			{
				((IParameter<bool>)ContinuousMode).Value = false;
				// The strip-chart meter read is re-armed with a full trace's worth of points.
				// ProcessMeasResults counts these down and stops continuous mode when the count
				// reaches 0.
				m_ReadingMeterResultCounter = POINTS_IN_METER_VIEW_TRACE;
				m_WaitForMeterMeasCompleteEvent.Set();
			}

			m_AutoScalingHandler.Execute();

			if (((IParameter<bool>)m_ContinuousPkSearch).Value)
			{
				m_MarkerDataHandler.PeakSearch();
			}

			m_ResultsUpdated = true;
		}

		protected override void OnSetPointArm()
		{
			if (Recalling)
			{
				return;
			}

			if (!((IParameter<bool>)m_MeasValid).Value)
			{
				SavePowerOnPersistents();
				return;
			}

			try
			{
				int currentPointNumber = 0;

				if (m_CalInProgress)
				{
					m_Calibration.UpdateCalAtten(_measSM.SetPointCounter, ((IParameter<bool>)m_ManualCal).Value);
					UpdateCalFreqCounter();
					currentPointNumber = m_CalFreqSetPtCounter + 1;

					// Prompt manual mode warning message at the beginning of long/manual cal
					bool isFirstSetPoint = m_CalFreqSetPtCounter == 0 &&
										   ((IParameter<double>)m_MechAtten).Value == ((IParameter<double>)m_MinAtten).Value;
					if (((IParameter<bool>)m_ManualCal).Value & isFirstSetPoint)
					{
						m_ManualMessageDisplayed = true;
						NFDialogResult result = m_DialogHelper.FireShowManualModeMessageEvent();
						m_DialogHelper.WaitManualModeMsgFormClosed();
						m_ManualMessageDisplayed = false;
						if (result != NFDialogResult.Cancel)
						{
							m_DialogHelper.FireUpdateProgressBarTextEvent();
							SetManualModeToMac();
						}
						else if (m_DialogHelper.CancalManualMode)
						{
							CancelManualCal();
							m_DialogHelper.CancalManualMode = false;
						}
					}

					// CALENR = enr(CALFREQ) <=== Use INT CAL trace angle brackets for enr(freq)
					double enrFreq = NoiseFigureFunctions.GetEnrFreq(DataDictionary, m_CalFreqSetPtCounter, true);
					m_MacMeas.CalENRValue = (float)m_ENR.GetENR(enrFreq, ((IParameter<bool>)m_MeasValid).Value);

					ListValue listValue = ((IParameter<ListValue>)m_MeasFrequencyList).Value;
					double[] frequencies = (double[])listValue.ToArray();
					double calFreq = frequencies[m_CalFreqSetPtCounter];
					m_MacMeas.CenterFrequency = calFreq;

					// For setpt op to run faster, select an appropriate RBW 
					AdjustRbwWithMeasFreq(calFreq);
				}
				else
				{
					if (((IParameter<bool>)m_SweepAverageState).Value && ((IParameter<int>)m_SweepAverageNumber).Value > 1 && (NoiseFigureEnums.NFManualMode)((IDataObject)m_ManualStatus).Value == NoiseFigureEnums.NFManualMode.ManualOff)
					{
						int setPointCounterModFreqListCount;
						// The remainder is 0 only at the start of each pass over the frequency
						// list. That is the point where a finished cold pass is followed by a new
						// hot pass, so T-cold is refreshed there.
						Math.DivRem(_measSM.SetPointCounter, ((IParameter<ListValue>)m_MeasFrequencyList).Value.Length, out setPointCounterModFreqListCount);
						if (setPointCounterModFreqListCount == 0)
						{
							// We are about to measure Hot NREQ again (after doing hot and cold), so the Tcold is done being measured.
							// Need to update the Tcold before going to the Mac in case manual mode has changed it.
							UpdateTColdValue(false);
						}
					}

					UpdateSetPointArmCounter();
					currentPointNumber = m_SetPointArmCounter + 1;

					// Prompt manual mode warning message at the beginning of long manual meas
					if (((IParameter<bool>)m_ManualMeas).Value && m_SetPointArmCounter == 0)
					{
						m_DialogHelper.FireHideProgressBarEvent();
						m_ManualMessageDisplayed = true;
						NFDialogResult result = m_DialogHelper.FireShowManualModeMessageEvent();
						m_DialogHelper.WaitManualModeMsgFormClosed();
						m_ManualMessageDisplayed = false;
						if (result != NFDialogResult.Cancel)
						{
							m_DialogHelper.FireHideProgressBarEvent();
							m_DialogHelper.FireUpdateProgressBarTextEvent();
							SetManualModeToMac();
							m_ManualMeasInProgress = true;
						}
						else
						{
							if (m_DialogHelper.CancalManualMode)
							{
								CancelManualMeas();
								m_DialogHelper.CancalManualMode = false;
							}
							m_ManualMeasInProgress = false;
						}
					}

					// Use Meas trace angle brackets with enr()
					double enrFreq = NoiseFigureFunctions.GetEnrFreq(DataDictionary, m_SetPointArmCounter, false);

					ListValue listValue = ((IParameter<ListValue>)m_MeasFrequencyList).Value;
					double[] frequencies = (double[])listValue.ToArray();
					double measFreq = frequencies[m_SetPointArmCounter];

					m_MacMeas.MeasENRValue = (float)m_ENR.GetENR(true, enrFreq, ((IParameter<bool>)m_MeasValid).Value);
					m_MacMeas.CenterFrequency = measFreq;
					if (m_Calibration.UserCalApplied || (CalType)((IDataObject)m_CalType).Value == CalType.InternalCal)
					{
						// On which band the MAC does the call measurement depends on system LO/downconvert as well as LOFREQ.
						double freq = measFreq;
						if (((IParameter<bool>)m_SystDownConv).Value)
						{
							// With system downconversion, the cal data are looked up at the IF
							// frequency for this point instead of the measured frequency.
							freq = ((double[])(object)((IParameter<ListValue>)m_IFFrequencyList).Value.ToArray())[m_SetPointArmCounter];
						}

						// Cal data & tcold are not available before entering into the state machine loop ...
						SetCalToMac(freq, measFreq);
						if (m_OptPreselInProgress)
						{
							m_DialogHelper.FireStepProgressBarEvent();
						}
					}

					// Loss is not necessary for internal cal but loss is required to send out to the hardware.
					if ((LossCompMode)(object)((IDataObject)m_LossBeforeDUTMode).Value == LossCompMode.UserLoss)
					{
						m_MacMeas.LossBeforeDUTValue = NoiseFigureFunctions.DbmToMWatt(GetLossCompValue(true, enrFreq));
					}

					if ((LossCompMode)(object)((IDataObject)m_LossAfterDUTMode).Value == LossCompMode.UserLoss)
					{
						// Freq the loss goes to depends on system LO/downconvert.
						if (((IParameter<bool>)m_SystDownConv).Value)
						{
							m_MacMeas.LossAfterDUTValue = NoiseFigureFunctions.DbmToMWatt(GetLossCompValue(false, (double)(object)((IParameter<ListValue>)m_IFFrequencyList).Value[m_SetPointArmCounter]));
						}
						else
						{
							m_MacMeas.LossAfterDUTValue = NoiseFigureFunctions.DbmToMWatt(GetLossCompValue(false, measFreq));
						}
					}

					// For setpt op to run faster, select an appropriate RBW 
					AdjustRbwWithMeasFreq(measFreq);
				}

				// Update position must be locked with Cal
				lock (SyncRoot)
				{
					((IParameter<int>)m_TablePosition).Value = currentPointNumber;
				}

				UpdateExtLO();

				if (m_CalInProgress || (((IParameter<bool>)m_ManualMeas).Value && m_ManualMeasInProgress))
				{
					m_DialogHelper.FireShowProgressBarEvent();
					m_DialogHelper.FireStepProgressBarEvent();
				}
			}
			catch (IndexOutOfRangeException)
			{
				if (m_CalInProgress)
				{
					AssertUtil.DebugAssert("NFIG: OnSetup()", false, string.Empty,
						"Cal Points: " + ((IParameter<int>)NumSetPoints).Value +
						"\r\nMeas List: " + ((IParameter<ListValue>)m_MeasFrequencyList).Value.ToArray().ToString());
				}
				AbortAndRestart();
			}

			SavePowerOnPersistents();
		}

		private void UpdateExtLO()
		{
			// Update external LO, if required
			if (m_CalInProgress)
			{
				if (((IParameter<bool>)m_SystDownConv).Value &&
					(ExtLOMode)((IDataObject)m_SysLOFreqMode).Value == ExtLOMode.Coupled &&
					m_ExtLOController.SysDownconvLOCtlEnabled())
				{
					ListValue listValue = ((IParameter<ListValue>)m_LOFrequencyList).Value;
					Array frequencies = listValue.ToArray();
					double frequency = (double)frequencies.GetValue(m_CalFreqSetPtCounter);
					m_ExtLOController.SetFrequency(frequency);
				}
			}
			else if (((ExtLOMode)((IDataObject)m_DUTLOFreqMode).Value == ExtLOMode.Coupled && m_ExtLOController.DutLOCtlEnabled()) ||
					 ((ExtLOMode)((IDataObject)m_SysLOFreqMode).Value == ExtLOMode.Coupled && m_ExtLOController.SysDownconvLOCtlEnabled()))
			{
				ListValue listValue = ((IParameter<ListValue>)m_LOFrequencyList).Value;
				double frequency = (double)listValue.ToArray().GetValue(m_SetPointArmCounter);
				m_ExtLOController.SetFrequency(frequency);
			}
		}

		private void UpdateCalFreqCounter()
		{
			if (_measSM.SetPointCounter == 0)
			{
				m_CalFreqSetPtCounter = 0;
			}
			else
			{
				m_CalFreqSetPtCounter++;
				int calPointsPerFreqInCal;
				// The cal frequency index restarts at 0 whenever SetPointCounter is a multiple of
				// the list length. With 3 frequencies, counters 0..5 give indices 0,1,2,0,1,2.
				Math.DivRem(_measSM.SetPointCounter, ((IParameter<ListValue>)m_MeasFrequencyList).Value.Length, out calPointsPerFreqInCal);
				// Restart the Cal Points per Freq counter after measuring all freq with "enr Hot"
				if (calPointsPerFreqInCal == 0)
				{
					m_CalFreqSetPtCounter = 0;
				}
			}
		}

		private void UpdateSetPointArmCounter()
		{
			if (((IParameter<bool>)m_SweepAverageState).Value &&
				!_measSM.ContinuousMode && ((IParameter<int>)m_SweepAverageNumber).Value > 1)
			{
				if (_measSM.SetPointCounter == 0)
				{
					m_SetPointArmCounter = 0;
				}
				else
				{
					m_SetPointArmCounter++;
					int shPointsPerFreqInMeas = 0;
					// With sweep averaging the list is walked once per average, so the counter
					// restarts at 0 each time SetPointCounter reaches a multiple of the list
					// length. With 4 frequencies, counters 4 and 8 both map back to index 0.
					Math.DivRem(_measSM.SetPointCounter, ((IParameter<ListValue>)m_MeasFrequencyList).Value.Length, out shPointsPerFreqInMeas);
					if (shPointsPerFreqInMeas == 0)
					{
						m_SetPointArmCounter = 0;
					}
				}
			}
			else
			{
				if (((IParameter<bool>)m_ManualMeas).Value && m_ManualMeasInProgress)
				{
					// In manual measurement each frequency takes two set points, so the counter
					// wraps at half of NumSetPoints. With 10 set points, counter 7 maps to
					// frequency index 2.
					m_SetPointArmCounter = _measSM.SetPointCounter % (((IParameter<int>)NumSetPoints).Value / 2);
				}
				else
				{
					m_SetPointArmCounter = _measSM.SetPointCounter;
				}
			}
		}

		protected override void OnAcquisition()
		{
			if (Recalling)
			{
				return;
			}

			m_MessageService.SetStatusBit(StatusOperation.Sweeping);
			((MacEngineBase)m_MacMeas).Execute();
		}

		protected override void OnProcessResults()
		{
			if (Recalling)
			{
				return;
			}

			if (!m_MacMeas.ResultsValid)
			{
				SavePowerOnPersistents();
				return;
			}

			if (!((IParameter<bool>)m_MeasValid).Value)
			{
				// If results arrive after the measurement became invalid, they are discarded and
				// the cycle restarts.
				AbortAndRestart(true);
				SavePowerOnPersistents();
				return;
			}

			try
			{
				InputOverloadMessageUtil.PreviewInputOverload(m_MacMeas.StatusBits, _statusBitsManager, m_MessageService);

				Hashtable statusBitsCollection = new Hashtable();

				foreach (StatusBit key in m_MacMeas.StatusBits.Keys)
				{
					statusBitsCollection.Add(key, m_MacMeas.StatusBits[key]);
				}

				// USB preamp not required or required message overlays any other messages
				if (m_SignalPathConfig != null)
				{
					SignalPathError connectionError = m_SignalPathConfig.VerifySignalPath();
					if (connectionError != SignalPathError.NoError)
					{
						string message = connectionError == SignalPathError.UsbPreampRequired
											? MessageResource.MsgNfigUsbPreampRequired
											: MessageResource.MsgNfigUsbPreampNotRequired;

						// The USB preamp message is added last so that it overlays the other
						// status messages.
						statusBitsCollection.Add(StatusQuestionableIntegrity.MeasurementError, message);
					}
				}

				_statusBitsManager.SetStatusBitsWithCustomMessage(statusBitsCollection);

				lock (SyncRoot)
				{
					if (m_CalInProgress)
					{
						double freq;
						if (((IParameter<bool>)m_SystDownConv).Value)
						{
							// Cal points are stored at the IF frequency when system downconversion
							// is on, which matches the frequency SetCalToMac later looks up.
							freq = (double)(((IParameter<ListValue>)m_IFFrequencyList).Value[m_CalFreqSetPtCounter]);
						}
						else
						{
							freq = (double)(((IParameter<ListValue>)m_MeasFrequencyList).Value[m_CalFreqSetPtCounter]);
						}
						m_Calibration.NewPoint(freq);
					}
					else
					{
						ProcessMeasResults();
					}
				}

				m_ResultsUpdated = true;
			}
			catch (IndexOutOfRangeException)
			{
				if (m_CalInProgress)
				{
					AssertUtil.DebugAssert("NFIG: OnSetup()", false, string.Empty,
						"Cal Points: " + ((IParameter<int>)NumSetPoints).Value +
						"\r\nMeas List: " + ((IParameter<ListValue>)m_MeasFrequencyList).Value.ToArray().ToString());
				}
				AbortAndRestart();
			}

			SavePowerOnPersistents();
		}

		protected override void ExitProcessResults()
		{
			base.ExitProcessResults();

			if (!((IParameter<bool>)m_MeasValid).Value)
			{
				((IParameter<bool>)_dirtyMarker).Value = true;
			}
		}

		private void ProcessMeasResults()
		{
			// A single-point measurement always writes result row 0. Otherwise the row is the
			// current frequency index.
			int resultIndex = MeasureOneFrequencyPoint() ? 0 : m_SetPointArmCounter;
			bool sweepAverageOn = ((IParameter<bool>)m_SweepAverageState).Value;

			if (!m_Aborted)
			{
				lock (m_TotalResultLock)
				{
                    m_Results.UpdateResultsFromMac(m_MacMeas.ResultArray, resultIndex);
                    m_Results.UpdateNoisePowerFromMac(m_MacMeas.NoisePower, resultIndex);

                    if (sweepAverageOn)
					{
						m_Results.DoAverage(resultIndex);
					}
				}

				double[][] totalResultArray;
				if (sweepAverageOn)
				{
					totalResultArray = m_Results.GetAveragedTotalResultArray();
				}
				else
				{
					totalResultArray = m_Results.GetTotalResultArray();
				}

				int trace1ResultItemIndex = (int)(NFTraceDataType)(object)((IDataObject)m_Trace1DataType).Value;
				int trace2ResultItemIndex = (int)(NFTraceDataType)(object)((IDataObject)m_Trace2DataType).Value;

				if (((IParameter<OnOffValue>)m_ApplyCal).Value == OnOffValue.On &&
					(CalType)((IDataObject)m_CalType).Value != CalType.InternalCal)
				{
					// With a user cal applied, the corrected result items follow the uncorrected
					// ones, 7 columns further on in each result row. The same offset is applied to
					// both traces.
					trace1ResultItemIndex += 7;
                    trace2ResultItemIndex += 7;
                }

				double[] traceValues = new double[2];
                traceValues[0] = totalResultArray[resultIndex][trace1ResultItemIndex];
                traceValues[1] = totalResultArray[resultIndex][trace2ResultItemIndex];

                UpdateTrace(traceValues, resultIndex);

				if (MeasureOneFrequencyPoint() && IsFixedMode() && IsStripChartViewEnabled())
				{
					UpdateStripChartResultAndTrace();

					if (m_ReadingMeterResultFlag)
					{
						m_ReadingMeterResultCounter--;
						if (m_ReadingMeterResultCounter == 0)
						{
							((IParameter<bool>)ContinuousMode).Value = false;
						}
					}
				}

                ((IParameter<bool>)_dirtyMarker).Value = false;

                // Notify the markers that the data is available
                EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);
			}
		}

		protected override void OnDone()
		{
			// Need to do the opt presel from ScpiNotices during ScpiGlue, which happens when StatusBit.WaitForTrigger is Set.
			if (m_OptPreselInProgress && (_measSM.SetPointCounter == ((IParameter<int>)NumSetPoints).Value))
			{
				if (!((IParameter<bool>)m_SweepAverageState).Value ||
					((IParameter<int>)m_SweepAverageNumber).Value == ((IParameter<int>)m_SweepAverageCounter).Value)
				{
					m_OptPreselInProgress = false;
					m_MacMeas.OptPreselInProgress = false;
					m_ScpiOptPres = false;

					m_DialogHelper.FireHideProgressBarEvent();
				}
			}

			if (m_CalInProgress)
			{
				// For a cal, completion runs before the cal condition is updated, so the condition
				// sees the new UserCalValid. For a measurement, the condition is updated first.
				OnCalDone();
				m_Calibration.UpdateCalCondition();
			}
			else
			{
				m_Calibration.UpdateCalCondition();
				OnMeasDone();
			}

			m_ResultsUpdated = true;

			SavePowerOnPersistents();
		}

		private void OnCalDone()
		{
			// A cal cycle ends only when the set-point counter is a whole multiple of
			// NumCalPoints; the second test covers a single cal point with the counter still at
			// zero.
			bool sendManualNotice = false;
	        if (_measSM.SetPointCounter % NumCalPoints == 0 || (_measSM.SetPointCounter == 0 && NumCalPoints == 1)) 
	        {
				if (m_MacMeas.ResultsValid) 
				{
					m_ManualCalCompleted = ((IParameter<bool>)m_ManualCal).Value;
					m_MessageService.ClearStatusBit(StatusOperation.Calibrating);
					((IScpiFactoryObject)m_ApplyCal).Enabled = true;
					((IParameter<OnOffValue>)m_ApplyCal).Value = OnOffValue.Off;
					m_MessageService.ClearMsgLine();
					((IParameter<double>)m_MechAtten).Value = m_MechAttenPrior2Cal;
					m_CalInProgress = false;
					m_Calibration.UserCalValid = true;
					bool scpiCal = m_ScpiCal;
					m_ScpiCal = false;

					m_DialogHelper.FireHideProgressBarEvent();
					if (((IParameter<bool>)m_ManualCal).Value)
					{
						DoManualCalDone();
						sendManualNotice = true;
					}

					RestoreSweepControlSettings();
					// After an automatic front-panel cal without averaging, the measurement
					// restarts so it uses the new cal. Manual and SCPI cals do not restart it.
					if (!((IParameter<bool>)m_SweepAverageState).Value && !m_ManualCalCompleted && !scpiCal)
					{
						AbortAndRestart();
					}

					if (m_ManualCalCompleted)
					{
						m_ManualCalCompleted = false;
					}
				}
				else if (((IParameter<bool>)m_ManualCal).Value && !(m_MacMeas.ResultsValid) && ((NoiseFigureEnums.NFManualMode)((IDataObject)m_ManualStatus).Value != NoiseFigureEnums.NFManualMode.ManualOff))
				{
					((IDataObject)m_ManualStatus).Value = NoiseFigureEnums.NFManualMode.ManualPCold;

					m_DialogHelper.FireHideProgressBarEvent();
					sendManualNotice = true;
				}
			}

			if (sendManualNotice)
			{
				m_WaitManualModeCompEvent.Set();
			}

			if (m_DialogHelper.CancalUserCal)
			{
				EventHandleAbortAndRestart(this, EventArgs.Empty);
				m_DialogHelper.CancalUserCal = false;
			}
		}

		private void DoManualCalDone()
		{
			m_AutoScalingHandler.Execute();
			if (m_AllowManualModeCompMessage)
			{
				m_DialogHelper.FireShowManualModeCompletedMessageEvent();
			}
			// The suppression set for remote cals applies to one completion only.
			m_AllowManualModeCompMessage = true;
			// Clearing ResultsValid keeps the next cycle from treating these cal results as new
			// ones.
			m_MacMeas.ResultsValid = false;
			((IParameter<bool>)m_ManualCal).Value = false;
			(((IDataObject)m_ManualStatus)).Value = NoiseFigureEnums.NFManualMode.ManualOff;
			m_MacMeas.ManualMode = BriroDor.MAC.NoiseFigureMac.NFManualMode.Off;
		}
		#endregion
	}
}
