/*
 * Checks the noise figure measurement settings held in a shared data dictionary, then sets a
 * measurement-valid flag and posts or clears instrument status bits with messages. The constructor
 * looks up and caches most parameters once, and Validate reads them on every run.
 * OnDoneResolvingEvent calls Validate only when a check has been requested. Validate runs several
 * groups of checks in order: empty lists and tables, negative DUT frequencies, the measurement
 * frequency span, LO source connections, and LO range against the source limits. Each failing
 * check clears a shared local valid flag, and that flag is written out once at the end.
 * ValidateFreqList and GetLOMinMax supply the list-length and LO-span results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
	public class MeasValidator
	{
		private IBooleanParameter m_MeasValid;
		private IEnumParameter m_FrequencyMode;
		private IEnumParameter m_ENRMode;
		private IListParameter m_MeasENRFrequencies;
		private IListParameter m_MeasENRValues;
		private IEnumParameter m_LossBeforeMode;
		private IEnumParameter m_LossAfterMode;
		private IListParameter m_LossBeforeFrequencies;
		private IListParameter m_LossAfterFrequencies;
		private IListParameter m_LossBeforeValues;
		private IListParameter m_LossAfterValues;
		private IBooleanParameter m_DUTLOConnectionValid;
		private IBooleanParameter m_DUTLOControlOnOff;
		private IBooleanParameter m_SysLOControlOnOff;
		private IBooleanParameter m_SysLOConnectionValid;
		private IBooleanParameter m_SysDownConv;
		private IDoubleParameter m_LOMultiDenominator;
		private IDoubleParameter m_SysLOMultiDenominator;
		private IDoubleParameter m_LOMultiNumerator;
		private IDoubleParameter m_SysLOMultiNumerator;
		private IListParameter m_MeasFrequencyList;
		private IListParameter m_UserFrequencyList;
		private IListParameter m_RFFreqList;
		private IListParameter m_IFFreqList;
		private IListParameter m_LOFreqList;
		private IListParameter m_DisplayFreqList;
		private IMessageService m_messageService;
		private IBooleanParameter m_suppressStatusMessages;
		private IEnumParameter m_ENRStatus;
		private IBooleanParameter m_CheckMeasValid;
		private IDataDictionary m_data;
		/// <summary>
		/// Set for the whole of a Validate run so that a Validate call arriving during that run
		/// returns at once; it is reset only on the last line of Validate.
		/// </summary>
		private bool m_IsValidating;
		private IEnumParameter m_FreqContext;
		private IEnumParameter m_LOFrequencyMode;
		private IEnumParameter m_SysLOFreqMode;
		private IEnumParameter m_DUT;
		private IFrequencyParameter m_RFStartFreq;
		private IFrequencyParameter m_RFStopFreq;
		private IFrequencyParameter m_IFStartFreq;
		private IFrequencyParameter m_IFStopFreq;

		/// <summary>
		/// Looks up each parameter once, some by NameStrings constants and some by literal names,
		/// so later reads go to the same parameter objects that the dictionary holds.
		/// </summary>
		public MeasValidator(IDataDictionary info)
		{
			m_data = info;
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			m_suppressStatusMessages = m_data.SafeGet<IBooleanParameter>(NameStrings.SuppressStatusMessages);
			m_MeasValid = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasValid);
			m_UserFrequencyList = m_data.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
			m_FrequencyMode = m_data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
			m_ENRMode = m_data.SafeGet<IEnumParameter>(NameStrings.ENRMode);
			m_MeasENRFrequencies = m_data.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies);
			m_MeasENRValues = m_data.SafeGet<IListParameter>(NameStrings.MeasENRValues);
			m_LossBeforeMode = m_data.SafeGet<IEnumParameter>("Loss Before DUT Mode");
			m_LossAfterMode = m_data.SafeGet<IEnumParameter>("Loss After DUT Mode");
			m_LossBeforeFrequencies = m_data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies);
			m_LossAfterFrequencies = m_data.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies);
			m_LossBeforeValues = m_data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues);
			m_LossAfterValues = m_data.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues);
			m_ENRStatus = m_data.SafeGet<IEnumParameter>("ENRState");
			m_MeasFrequencyList = m_data.SafeGet<IListParameter>(NameStrings.MeasFreqList);

			m_DUTLOConnectionValid = m_data.SafeGet<IBooleanParameter>(NameStrings.SourceConnectionValid);
			m_DUTLOControlOnOff = m_data.SafeGet<IBooleanParameter>("LOControlOnOff");
			m_SysLOConnectionValid = m_data.SafeGet<IBooleanParameter>(NameStrings.SysLOConnectionValid);
			m_SysLOControlOnOff = m_data.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff);
			m_SysDownConv = m_data.SafeGet<IBooleanParameter>("SysDownConv");

			m_LOFrequencyMode = m_data.SafeGet<IEnumParameter>("LOFreqMode");
			m_LOMultiDenominator = m_data.SafeGet<IDoubleParameter>(NameStrings.MultiplierDenominator);
			m_LOMultiNumerator = m_data.SafeGet<IDoubleParameter>(NameStrings.MultiplierNumerator);
			m_SysLOMultiDenominator = m_data.SafeGet<IDoubleParameter>(NameStrings.SysMultiplierDenominator);
			m_SysLOMultiNumerator = m_data.SafeGet<IDoubleParameter>(NameStrings.SysMultiplierNumerator);

			m_CheckMeasValid = m_data.SafeGet<IBooleanParameter>(NameStrings.CheckMeasValid);

			m_DisplayFreqList = m_data.SafeGet<IListParameter>(NameStrings.DisplayFreqList);

			m_RFFreqList = m_data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
			m_LOFreqList = m_data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
			m_IFFreqList = m_data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);

			m_FreqContext = m_data.SafeGet<IEnumParameter>("Context");
            m_SysLOFreqMode = m_data.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);

            m_DUT = m_data.SafeGet<IEnumParameter>("DUT");
            m_RFStartFreq = m_data.SafeGet<IFrequencyParameter>("RFFreqStart");
            m_RFStopFreq = m_data.SafeGet<IFrequencyParameter>("RFFreqStop");
            m_IFStartFreq = m_data.SafeGet<IFrequencyParameter>("IFFreqStart");
            m_IFStopFreq = m_data.SafeGet<IFrequencyParameter>("IFFreqStop");
		}

		/// <summary>
		/// Validation runs only when the check flag is set, and the flag is cleared afterwards, so
		/// later resolve events do nothing until something sets the flag again.
		/// </summary>
		public void OnDoneResolvingEvent(object sender, EventArgs e)
		{
			if (m_CheckMeasValid.Value)
			{
				Validate();
				m_CheckMeasValid.Value = false;
			}
		}

		#region Private validators
		/// <summary>
		/// The valid flag drops on any failure. The insufficient and outOfRange flags record
		/// whether any check in each group failed, so that the matching status bit is cleared at
		/// the end only when no check in this run set it.
		/// </summary>
		public void Validate()
		{
			if (m_IsValidating)
				return;

			m_IsValidating = true;
			bool valid = true;
			bool insufficient = false;
			bool outOfRange = false;

			//==========
			// Check for insufficient data
			//==========
			var PlatformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
			// Clearing both bits first stops messages from an earlier run from lingering, because
			// each failing check below sets its bit again.
			m_messageService.ClearStatusBit(StatusQuestionableIntegrity.InsufficientData);
			m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.FreqOutOfRange);
			// Swept-LO setups take the list-length check from ValidateFreqList instead of the
			// simple empty-user-list test.
			if ((DUTTypes)m_DUT.Value != DUTTypes.SweptLO) // do not check for swptLO, as neither frequency not LoStart/Stop are needed
			{
				var isUserFreqListRequired = m_UserFrequencyList.Value.Length == 0 && (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List;
				// isUserFreqListRequired == true if frequency mode is List and list is empty

				if (isUserFreqListRequired)
				{
					valid = false;
					insufficient = true;
					if (!m_suppressStatusMessages.Value)
					{
						m_messageService.SetStatusBit(StatusQuestionableIntegrity.InsufficientData, NoiseFigureResources.FreqListEmpty);
					}
				}
			}
			else //for SweptLO, check user LO, RF, IF frequency lists.  
			{
				// ValidateFreqList reports only the first mismatch it finds, so at most one
				// list-length message is posted per run.
				switch (ValidateFreqList()) //0=RF, 1=LO, 2=IF, 3=All Matched
				{
					case FreqListErrorEnum.None:
						break;
					case FreqListErrorEnum.RF: //RF List length is wrong compared to the display list length
						valid = false;
						insufficient = true;
						if (!m_suppressStatusMessages.Value)
						{
							m_messageService.SetStatusBit(StatusQuestionableIntegrity.InsufficientData, NoiseFigureResources.RFFreqListLengthError);
						}
						break;
					case FreqListErrorEnum.LO: //LO List length is wrong
						valid = false;
						insufficient = true;
						if (!m_suppressStatusMessages.Value)
						{
							m_messageService.SetStatusBit(StatusQuestionableIntegrity.InsufficientData, NoiseFigureResources.LOFreqListLengthError);
						}
						break;
					case FreqListErrorEnum.IF: //IF List length is wrong
						valid = false;
						insufficient = true;
						if (!m_suppressStatusMessages.Value)
						{
							m_messageService.SetStatusBit(StatusQuestionableIntegrity.InsufficientData, NoiseFigureResources.IFFreqListLengthError);
						}
						break;
					default:
						break;
				}

			}
			// Table mode needs both the ENR frequency list and the ENR value list to be non-empty.
			// The ENR status is set to Invalid here, and nothing in this class sets it back.
			if ((NoiseFigureEnums.ENRMode)m_ENRMode.Value == NoiseFigureEnums.ENRMode.Table && (m_MeasENRFrequencies.Value.Length < 1 || m_MeasENRValues.Value.Length < 1))
			{
				valid = false;
				insufficient = true;
				m_ENRStatus.Value = NoiseFigureEnums.ENRStatus.Invalid;
				if (!m_suppressStatusMessages.Value)
				{
					m_messageService.SetStatusBit(StatusQuestionableIntegrity.InsufficientData, NoiseFigureResources.ENRTableEmpty);
				}
			}

			// Each loss side is checked only when its own mode is Table, and a single message
			// covers a failure on either side.
			if (((m_LossAfterFrequencies.Value.Length < 1 || m_LossAfterValues.Value.Length < 1) && (LossCompMode)m_LossAfterMode.Value == LossCompMode.Table)
				||
				((m_LossBeforeFrequencies.Value.Length < 1 || m_LossBeforeValues.Value.Length < 1) && (LossCompMode)m_LossBeforeMode.Value == LossCompMode.Table))
			{
				valid = false;
				insufficient = true;
				if (!m_suppressStatusMessages.Value)
				{
					m_messageService.SetStatusBit(StatusQuestionableIntegrity.InsufficientData, NoiseFigureResources.LossTableEmpty);
				}
			}


			//==========
			// Check for frequencies out of range
			//==========
            double[] levelScpiMeasurementFrequencyList;
            double minFrequency, maxFrequency, saMaxFrequency;
            
            // In swept mode the RF start and stop must be non-negative. The IF check depends on
            // the LO mode: Fixed checks the IF start and stop, and any other mode checks the fixed
            // IF frequency from the helper. These messages are posted even when status messages
            // are suppressed.
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Swept)
            {
                if (m_RFStartFreq.Value < 0 || m_RFStopFreq.Value < 0 )
				{
					outOfRange = true;
					valid = false;
					PostOutOfRangeMessage(NoiseFigureResources.DutRFOutOfRange);
				}
                
                if ((ExtLOMode)m_LOFrequencyMode.Value == ExtLOMode.Fixed)
                {
                    if (m_IFStartFreq.Value < 0 || m_IFStopFreq.Value < 0)
					{
						outOfRange = true;
						valid = false;
						PostOutOfRangeMessage(NoiseFigureResources.DutIFOutOfRange);
					}
                }
                else
                {
					var loFixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_data);
					if (loFixedFreq.Value < 0)
					{
						outOfRange = true;
						valid = false;
						PostOutOfRangeMessage(NoiseFigureResources.DutIFOutOfRange);
					}

				}
            }
            else if((NoiseFigureEnums.FreqMode) m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                // Fixed mode checks the single RF and IF frequencies instead. List mode skips both
                // this block and the swept block.
                double rfFreqFixedValue = NoiseFigureFunctions.GetRFFixedFrequency(m_data);
                if (rfFreqFixedValue < 0)
				{
					outOfRange = true;
					valid = false;
					PostOutOfRangeMessage(NoiseFigureResources.DutRFOutOfRange);
				}

				var loFixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_data);

				if (loFixedFreq.Value < 0)
				{
					outOfRange = true;
					valid = false;
					PostOutOfRangeMessage(NoiseFigureResources.DutIFOutOfRange);
				}
			}

            //check MeasurementFrequencyList range
            levelScpiMeasurementFrequencyList = m_MeasFrequencyList.Value.ToArray();
            // The instrument's maximum frequency is read from the platform table and cast to
            // double. The cast throws if the stored value is not a boxed double.
            saMaxFrequency = (double)PlatformDatabase["FreqMax"];
            if (levelScpiMeasurementFrequencyList.Length > 0)
            {
                // Only the first and last entries are compared, so the list is treated as sorted
                // in either direction. For example, [5e9, 1e9] gives a min of 1e9 and a max of
                // 5e9, and the middle entries are not examined.
                if (levelScpiMeasurementFrequencyList[0] < levelScpiMeasurementFrequencyList[levelScpiMeasurementFrequencyList.Length - 1])
                {
                    minFrequency = levelScpiMeasurementFrequencyList[0];
                    maxFrequency = levelScpiMeasurementFrequencyList[levelScpiMeasurementFrequencyList.Length - 1];
                }
                else
                {
                    minFrequency = levelScpiMeasurementFrequencyList[levelScpiMeasurementFrequencyList.Length - 1];
                    maxFrequency = levelScpiMeasurementFrequencyList[0];
                }

                // The check fails only when the whole span lies outside the limits, either
                // entirely below 10 or starting above the maximum. With a maximum of 26.5e9, the
                // span 1e9..30e9 passes because it overlaps.
                if (maxFrequency < 10 || minFrequency > saMaxFrequency)
                {
                    if (!m_suppressStatusMessages.Value)
                    {
                        PostOutOfRangeMessage(NoiseFigureResources.SARFOutOfRange);
                    }
                    outOfRange = true;
                    valid = false;
                }
            }

			//==========
			// Check External Source connection:
			//   This only applies in cases where an ext LO source is used.  It will not apply in the case
			//   where only a generic External source is used
			//==========
			if (m_DUTLOControlOnOff.Value && m_DUTLOControlOnOff.Enabled && !m_DUTLOConnectionValid.Value ||
				 m_SysLOControlOnOff.Value && m_SysLOControlOnOff.Enabled && !m_SysLOConnectionValid.Value)
			{
				// Because && binds tighter than ||, this fails when either the DUT LO or the
				// system LO has control on and enabled but no valid connection.
				valid = false;
				if (!m_suppressStatusMessages.Value)
				{
					m_messageService.SetStatusBit(StatusQuestionableIntegrity.IOError, NoiseFigureResources.ExtSourceAddressRequired);
				}
			}
			else
			{
				// The IO error bit is cleared here, not at the top, so it reflects only this
				// connection check.
				m_messageService.ClearStatusBit(StatusQuestionableIntegrity.IOError);
			}

			//==========
			// Check that measurement frequency list does not exceed LO frequency limits
			//==========

			var dutType = m_data.SafeGet<IEnumParameter>("DUT");

			// The DUT type is read again from the dictionary here, not from m_DUT. The LO range
			// check is skipped entirely when the connection is not valid.
			if ((DUTTypes)dutType.Value == DUTTypes.Eightsixty || (DUTTypes)dutType.Value == DUTTypes.Systems || (DUTTypes)dutType.Value == DUTTypes.SweptLO)
			{
				if (m_DUTLOControlOnOff.Value)
				{
					if (m_DUTLOConnectionValid.Value)
					{
						double minValue, maxValue;
						GetLOMinMax(out minValue, out maxValue, (ExtLOMode)m_LOFrequencyMode.Value, false);

						var loMinimumFrequency = m_data.SafeGet<IFrequencyParameter>(NameStrings.LOMinFreq);
						var loMaximumFrequency = m_data.SafeGet<IFrequencyParameter>(NameStrings.LOMaxFreq);


						// Each multiplier is applied only when its value, truncated to long,
						// exceeds 1, so 1.5 truncates to 1 and is ignored. Example: an LO span of
						// 2e9..4e9 with denominator 2 and numerator 3 becomes 1e9..2e9 and then
						// 3e9..6e9, which is then compared with the LO limits.
						if ((long)m_LOMultiDenominator.Value > 1)
						{
							minValue /= m_LOMultiDenominator.Value;
							maxValue /= m_LOMultiDenominator.Value;
						}
						if ((long)m_LOMultiNumerator.Value > 1)
						{
							minValue *= m_LOMultiNumerator.Value;
							maxValue *= m_LOMultiNumerator.Value;
						}

						// GetLOMinMax returns -1 for an empty LO list. When no scaling is applied,
						// that case reaches the else branch and is reported as out of range.
						if (minValue != -1)
						{
							if (minValue < loMinimumFrequency.Value || maxValue > loMaximumFrequency.Value)
							{
								valid = false;
								outOfRange = true;
								if (!m_suppressStatusMessages.Value)
								{
									PostOutOfRangeMessage(NoiseFigureResources.ExtLOOutOfRange);
								}
							}
						}
						else
						{
							valid = false;
							outOfRange = true;
							if (!m_suppressStatusMessages.Value)
							{
								PostOutOfRangeMessage(NoiseFigureResources.ExtLOOutOfRange);
							}
						}
					}

				}
			}

			// Runs the same range check for the system downconverter LO, using its own mode,
			// multipliers and limits. Passing true makes fixed mode read the system fixed
			// frequency.
			if (m_SysDownConv.Value && m_SysDownConv.Enabled)
			{
				if (m_SysLOControlOnOff.Value)
				{
					if (m_SysLOConnectionValid.Value)
					{
						double minValue, maxValue;
						GetLOMinMax(out minValue, out maxValue, (ExtLOMode)m_SysLOFreqMode.Value, true);

						var loMinimumFrequency = m_data.SafeGet<IFrequencyParameter>(NameStrings.SysLOMinFreq);
						var loMaximumFrequency = m_data.SafeGet<IFrequencyParameter>(NameStrings.SysLOMaxFreq);


						if ((long)m_SysLOMultiDenominator.Value > 1)
						{
							minValue /= m_SysLOMultiDenominator.Value;
							maxValue /= m_SysLOMultiDenominator.Value;
						}
						if ((long)m_SysLOMultiNumerator.Value > 1)
						{
							minValue *= m_SysLOMultiNumerator.Value;
							maxValue *= m_SysLOMultiNumerator.Value;
						}

						if (minValue != -1)
						{
							if (minValue < loMinimumFrequency.Value || maxValue > loMaximumFrequency.Value)
							{
								valid = false;
								outOfRange = true;
								if (!m_suppressStatusMessages.Value)
								{
									PostOutOfRangeMessage(NoiseFigureResources.ExtLOOutOfRange);
								}
							}
						}
						else
						{
							valid = false;
							outOfRange = true;
							if (!m_suppressStatusMessages.Value)
							{
								PostOutOfRangeMessage(NoiseFigureResources.ExtLOOutOfRange);
							}
						}
					}

				}
			}

			// Both bits were already cleared at the start, so these clears matter only for bits
			// set by code outside this method during the run.
			if (!insufficient)
			{
				m_messageService.ClearStatusBit(StatusQuestionableIntegrity.InsufficientData);
			}
			if (!outOfRange)
			{
				m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.FreqOutOfRange);
			}

			// The result is published once, after every check has run, so listeners see a single
			// final value.
			m_MeasValid.Value = valid;

			m_IsValidating = false;
		}

		/// <summary>
		/// Names the list whose length failed. None is the result when all the lists agree or when
		/// the check does not apply.
		/// </summary>
		private enum FreqListErrorEnum
		{
			RF,
			LO,
			IF,
			None
		}

		/// <summary>
		/// Applies only in List frequency mode. It compares the length of the list for the current
		/// frequency context against the display list and then against the other lists, and returns
		/// the first mismatch. Example: in RF context with RF length 5, display length 5, LO mode
		/// List and LO length 4, the result is LO.
		/// </summary>
		private FreqListErrorEnum ValidateFreqList()
		{
			var results = FreqListErrorEnum.None;

			var freqMode = (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value;
			if (freqMode != NoiseFigureEnums.FreqMode.List)
				return FreqListErrorEnum.None;

			var RFFreqListLength = m_RFFreqList.Value.Length;
			var LOFreqListLength = m_LOFreqList.Value.Length;
			var IFFreqListLength = m_IFFreqList.Value.Length;
			var measFreqListLength = m_MeasFrequencyList.Value.Length;
			var displayFreqListLength = m_DisplayFreqList.Value.Length;

			//switch based on user defined freq context
			var context = (FrequencyContext)m_FreqContext.Value;
			switch (context)
			{
				// The LO list is compared only when the LO mode parameter is enabled and set to
				// List. A mismatch with the measurement list is reported as IF.
				case FrequencyContext.RF: //check for valid LO, IF freqLists
					if (RFFreqListLength == 0)
					{
						results = FreqListErrorEnum.RF;
						break;
					}
					if (RFFreqListLength != displayFreqListLength)
					{
						results = FreqListErrorEnum.RF;
						break;
					}
					else if (m_LOFrequencyMode.Enabled && (ExtLOMode)m_LOFrequencyMode.Value == ExtLOMode.List && RFFreqListLength != LOFreqListLength)
					{
						results = FreqListErrorEnum.LO;
						break;
					}
					else if (RFFreqListLength != IFFreqListLength || RFFreqListLength != measFreqListLength)
					{
						results = FreqListErrorEnum.IF;
						break;
					}
					break;

				// In LO context, an RF length mismatch is reported as RF, and an IF or
				// measurement-list mismatch is reported as IF.
				case FrequencyContext.LO: //Check for valid RF,IF freqLists
					if (LOFreqListLength == 0)
					{
						results = FreqListErrorEnum.LO;
						break;
					}
					if (LOFreqListLength != displayFreqListLength)
					{
						results = FreqListErrorEnum.LO;
						break;
					}
					if (LOFreqListLength != RFFreqListLength)
					{
						results = FreqListErrorEnum.RF;
						break;
					}
					if (LOFreqListLength != IFFreqListLength || LOFreqListLength != measFreqListLength)
					{
						results = FreqListErrorEnum.IF;
						break;
					}
					break;
				// IF context checks only the display and RF lengths; the LO and measurement list
				// lengths are not compared.
				case FrequencyContext.IF: //Check for valid RF, IF freqLists

					if (IFFreqListLength == 0)
					{
						results = FreqListErrorEnum.IF;
						break;
					}
					if (IFFreqListLength != displayFreqListLength)
					{
						results = FreqListErrorEnum.IF;
						break;
					}
					if (IFFreqListLength != RFFreqListLength)
					{
						results = FreqListErrorEnum.RF;
						break;
					}
					break;
				default:
					break;
			}
			return results;
		}

		/// <summary>
		/// Always sets the out-of-range bit with the given text; callers that honour the suppress
		/// flag check it before calling.
		/// </summary>
		private void PostOutOfRangeMessage(string customMessage)
		{
			m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.FreqOutOfRange, customMessage);
		}

		/// <summary>
		/// Fixed mode gives min equal to max, taken from the DUT or system fixed LO frequency. Any
		/// other mode sorts the values of the LO frequency list and takes its ends. The same list
		/// is used for both the DUT and system LO.
		/// </summary>
		private void GetLOMinMax(out double measMinValue, out double measMaxValue, ExtLOMode loMode, bool isSysExtLO)
		{
			var LOFrequencyList = m_data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);

			if (loMode == ExtLOMode.Fixed)
			{
				if (!isSysExtLO)
				{
					measMinValue = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_data).Value;
				}
				else
				{
					measMinValue = m_data.SafeGetValue<double>("LOFixedFreqSystDownConv");
				}
				measMaxValue = measMinValue;
			}
			else
			{
				var loValues = LOFrequencyList.Value.ToArray();
				Array.Sort(loValues);
				var length = loValues.Length;
				// An empty list yields -1 for both min and max, which the range checks in Validate
				// test for.
				if (length > 0)
				{
					measMinValue = loValues[0];
					measMaxValue = loValues[length - 1];
				}
				else
				{
					measMinValue = -1;
					measMaxValue = -1;
				}
			}
		}
		#endregion Private validators
	}
}
