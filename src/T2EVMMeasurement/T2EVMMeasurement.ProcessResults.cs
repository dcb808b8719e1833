using System;
using Microsoft.Win32;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Application;
using BriroDor.Interfaces;
using BriroDor.StateMachine;
using InstrConfig = BriroDor.InstConfInterfaces;

namespace BriroDor.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Class which provides T2 EVM Measurement functionality
	/// </summary>
	public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
		#region Private Methods

		private void CalcL1PostSize(out int L1PostInfoSize, out int L1PostSize)
		{
			// Only one subslice, no ISSY field and no auxiliary streams are counted, so the size
			// depends only on the PLP count.
			int num_L1Post_Subslices_To_Decode = 1;
			int issy_bit_len = 0;
			int numPLP = DataDictionary.SafeGet<IIntParameter>("PLP Num").Value;
			int num_aux = 0;

			// Config length in bits; e.g. one PLP gives 35+35+89+32 = 191.
			int len_config = 35 + 35 * num_L1Post_Subslices_To_Decode + 34 * issy_bit_len + 89 * numPLP + 32 + 32 * num_aux;
			// Dynamic length in bits; e.g. one PLP gives 71+48+8 = 127, so one PLP gives 318 info
			// bits.
			int len_dynamic = 71 + 48 * numPLP + 8 + 48 * num_aux;
			int len_temp_inband = 0;

			L1PostInfoSize = len_config + len_dynamic + len_temp_inband;

			int FEC_CRC = 32;
			int K_post_ex_pad = L1PostInfoSize + FEC_CRC;
			int C_l1post_info_bits_size = 7032;
			// Number of FEC blocks needed so each carries at most 7032 info bits; e.g. 7100 bits
			// gives 2 blocks.
			int n_fec_subslice = (int)Math.Ceiling(K_post_ex_pad / (double)C_l1post_info_bits_size);
			//pad the number of bits to a multiple of n_fec_subslice
			int pad_len_temp = (int)Math.Ceiling(K_post_ex_pad / (double)n_fec_subslice) * n_fec_subslice - K_post_ex_pad;
			int K_sig_temp = K_post_ex_pad + pad_len_temp;
			int K_sig_temp_fec_subblock = K_sig_temp / n_fec_subslice;
			// Parity shrinks as the per-block info fills its 7032-bit capacity; it is zero when a
			// block is full.
			int parity_bits_size = (int)Math.Floor(6d * (C_l1post_info_bits_size - K_sig_temp_fec_subblock) / 5d);
			int BCH_PARITY_BITS_SIZE = 168;
			// Each block is its info bits plus 168 BCH parity bits plus 9000 less the parity bits
			// removed.
			int bits_per_fec_block = K_sig_temp_fec_subblock + BCH_PARITY_BITS_SIZE + 9000 - parity_bits_size;

			int bits_per_cell;
			switch ((int)m_macMeas.L1PostMod)
			{
				case 1:
					bits_per_cell = 2;
					break;
				case 2:
					bits_per_cell = 4;
					break;
				case 3:
					bits_per_cell = 6;
					break;
				// Any other modulation value is treated as one bit per cell.
				default:
					bits_per_cell = 1;
					break;
			}

			int numP2;
			switch (m_macMeas.FFTSize)
			{
				case 1024:
					numP2 = 16;
					break;
				case 2048:
					numP2 = 8;
					break;
				case 4096:
					numP2 = 4;
					break;
				case 8192:
					numP2 = 2;
					break;
				// FFT sizes not listed are treated as one P2 symbol.
				default:
					numP2 = 1;
					break;
			}

			// calculate number of bits
			int padded_bits;
			if (numP2 == 1)
			{
				// With a single P2 symbol the bits are still padded to a multiple of two cells.
				padded_bits = (int)Math.Ceiling(bits_per_fec_block / (double)bits_per_cell / 2d) * bits_per_cell * 2;
			}
			else
			{
				// Bits are padded so the cells split evenly across all P2 symbols; e.g. 16-QAM
				// with 2 P2 symbols pads to a multiple of 8 bits.
				padded_bits = (int)Math.Ceiling(bits_per_fec_block / (double)bits_per_cell / numP2) * bits_per_cell * numP2;
			}
			// Result is in cells, summed over all FEC blocks.
			L1PostSize = padded_bits / bits_per_cell * n_fec_subslice;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Abort the current capture and wait for a complete abort of the acquisition loop.
		/// </summary>
		public override void Abort()
		{
			// The MAC capture is stopped before the base abort so the acquisition loop is not left
			// waiting on it.
			m_macMeas.Abort();
			base.Abort();
		}

		/// <summary>
		/// Called when the state machine (_measSM) has detected an abort during the loop. 
		/// This abort could either be a natural one (user pressed key to stop data collection) 
		/// or an internal one, ie UpdateState() has called this to abort the loop to switch from 
		/// the continuous loop to the single loop state.
		/// </summary>
		/// <param name="lastState">Last State in Measurement Process</param>
		protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
		{
			m_macMeas.Abort();
		}

		/// <summary>
		/// Aborts an ongoing measurement and restarts it using the new configuration.
		/// </summary>
		/// <param name="sender">The object which raised the event.</param>
		/// <param name="e">Event arguments.</param>
		void AbortAndRestartMeas(object sender, System.EventArgs e)
		{
			AbortAndRestart();
		}

		private void OptAttenMinClip_DataTouched(object sender, System.EventArgs e)
		{
			// Automatic attenuation is forced on before the restart so the new capture runs with
			// it.
			m_EnforceAutoAtten.Value = true;
			AbortAndRestart();
		}

		/// <summary>
		/// Called only when hardware has been setup and configured
		/// </summary>
		protected override void OnReady()
		{
			_measSM.AverageState = _averageState.Value;
			// Exponential averaging with a zero count begins from cleared averages.
			if(_averageState.Value && _averageMode.Value==ExpRepeatParameter.ExpRepeat.Exp && _averageCounter.Value == 0)
				ClearAverage();
		}
		
		/// <summary>
		/// Used to trigger hardware to begin collecting data
		/// </summary>
		protected override void OnAcquisition()
		{
			m_macMeas.Execute();
		}

		/// <summary>
		/// called after OnAcquisition to process the results obtained.
		/// </summary>
		protected override void OnProcessResults()
		{
			// Results are only read after a completed acquisition.
			if (m_AcqCompleted)
			{
				lock (SyncRoot)
				{
					if(m_macMeas.StatusBits != null)
					{
						_statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
					}
					if(m_messageService != null)
					{
						if(m_MEROverflowFlag.Value)
						{
							m_messageService.PostAdvisoryMsg("MER Monitor Completed");
						}
						else
						{
							m_messageService.ClearAdvisoryMsg("MER Monitor Completed");
						}
					}

					// The data object lock stays held while results are read and averaged, so
					// readers never see partial traces.
					lock(DataObject.SyncRoot)
					{
						DoProcessResults();
					}

					if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true && DataDictionary.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value == true)
					{
						Hashtable statusMessages = new Hashtable();
						string syncMsg = string.Empty;

						// Only the first failure in decode order is reported: P1, then L1-Pre,
						// then L1-Post. An empty message is posted when all three checks pass.
						if (m_macMeas.P1Check == false)
						{
							syncMsg = "P1 Signalling fail";
						}
						else if (m_macMeas.L1PreCRC == false)
						{
							syncMsg = "L1-Pre CRC fail";
						}
						else if (m_macMeas.L1PostCRC == false)
						{
							syncMsg = "L1-Post CRC fail";
						}
						else
						{
							syncMsg = "";
						}
						statusMessages.Add(StatusQuestionableIntegritySignal.SyncError, syncMsg);

						_statusBitsManager.SetStatusBitsWithCustomMessage(statusMessages);
					}

					#region ErrorMessage
					//
					//Advanced Error Message
					//
					if (m_macMeas.DynamicDecodeError == true)
					{
						bool setStatusBit = false;
						//set the error message as needed.
						if ((int)DataDictionary.SafeGet<IEnumParameter>("Version").Value == 0)
						{
							if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true && DataDictionary.SafeGet<IIntParameter>("PLP Num").Value > 1)
							{
								setStatusBit = true;
							}
						}
						else//V131
						{
							setStatusBit = !m_macMeas.StaticFlag2SetBebop;
						}
			
						if (setStatusBit)
						{
							Hashtable statusMessages = new Hashtable();
							string dynamicErrMsg = "L1-Post dynamic decode fail";

							statusMessages.Add(StatusQuestionableIntegritySignal.SyncError, dynamicErrMsg);
							_statusBitsManager.SetStatusBitsWithCustomMessage(statusMessages);
						}
					}
					#endregion
				}
			}
		}

		private void DoProcessResults()
		{
			//GetResultsFromMac，return results and status bits
			GetMacOutput();
			m_messageService.ClearAdvisoryMsg("Calculating BER...");

			// notify MER monitor about the new traces readings
			if (m_MERMonitorState.Value)
			{
				// MER samples stop once the monitor has overflowed or disk space has run out.
				if(!m_MEROverflowFlag.Value)
				{
					if(m_diskSpaceEnough)
					{
						CalcMERvsTime();
					}
				}
			}

			// Average if needed
			Average();

			// Update FrameDetect Target with latest results
			IBooleanParameter isResultsUpdated = DataDictionary.SafeGet<IBooleanParameter>("IsResultsUpdated");
			// Set last so targets are only signalled after averaging has finished.
			isResultsUpdated.Value = true;
		}
		#endregion
	}
}
