/*
 * Checks that the RF, LO and IF frequency settings are consistent for the current DUT type,
 * sideband, LO mode and frequency context, and posts an advisory message for a conflict. Each call
 * first clears every advisory this class can post, then reads the parameters from the data
 * dictionary. It reduces each of RF, LO and IF to a start/stop pair, taken from a frequency list
 * or from a fixed value. It then picks one set of checks by DUT type, sideband, LO mode and
 * context. Each set is an if/else-if chain, so a call posts at most one message.
 */
using System;

using Common.DR;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using static BriroDor.Names;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    public static class DUTSetupFrequencyErrorMessage
    {
        /// <summary>
        /// Has no return value; its only effect is on the advisory messages held by the message
        /// service.
        /// </summary>
        public static void Display(IDataDictionary data)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

            // Clearing first removes any advisory left by an earlier call whose conflict has since
            // been resolved. The single message posted below then reflects only the present
            // settings.
            ClearAllFreqAdvMessage(msgService);

            IFrequencyParameter paramRFFixed = data.SafeGet<IFrequencyParameter>("RFFixedFreq");
            IListParameter paramRFList = data.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
            IListParameter paramLOList = data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
            IListParameter paramIFList = data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
            IEnumParameter paramDUT = data.SafeGet<IEnumParameter>("DUT");
            IEnumParameter paramContext = data.SafeGet<IEnumParameter>("Context");
            // The sideband comes from a helper rather than a dictionary key. On the
            // system-downconverter path it is replaced by the downconverter's sideband.
            IEnumParameter paramSideband = NoiseFigureFunctions.GetDUTSideband(data);
            IEnumParameter paramFreqMode = data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            IEnumParameter paramExternalLOMode = data.SafeGet<IEnumParameter>("LOFreqMode");

            // Fixed IF and LO values are read through helpers. They serve both as fallbacks for
            // empty lists and directly in several checks.
            IFrequencyParameter paramIFFixed = NoiseFigureFunctions.GetCurrentIFFixedFreq(data);
            IFrequencyParameter paramLOFixed = NoiseFigureFunctions.GetCurrentLOFixedFreq(data);

            double rfStart, rfStop,
                   loStart, loStop,
                   ifStart, ifStop,
                   loFixed, ifFixed;

            NoiseFigureEnums.FreqMode freqMode = (NoiseFigureEnums.FreqMode)paramFreqMode.Value;
			DUTTypes dut = (DUTTypes)paramDUT.Value;
			FrequencyContext context = (FrequencyContext)paramContext.Value;
			ExtLOMode extLOMode = (ExtLOMode)paramExternalLOMode.Value;

			loFixed = paramLOFixed.Value;
			ifFixed = paramIFFixed.Value;

            // In a swept mode with a non-empty list, start and stop are the first and last list
            // entries, not a searched min and max. For example, an RF list {1e9, 2e9, 3e9} gives
            // rfStart 1e9 and rfStop 3e9. In Fixed mode, or with an empty list, start and stop
            // both equal the fixed RF value, so the range collapses to a single point.
            if (paramRFList.Value.Length > 0 && freqMode != NoiseFigureEnums.FreqMode.Fixed)
            {
                rfStart = (double)paramRFList.Value[0];
                rfStop = (double)paramRFList.Value[paramRFList.Value.Length - 1];
            }
			else
			{
				rfStart = paramRFFixed.Value;
				rfStop = paramRFFixed.Value;
			}

            // Same rule for the LO range, falling back to the fixed LO value read above.
            if (paramLOList.Value.Length > 0 && freqMode != NoiseFigureEnums.FreqMode.Fixed)
            {
                loStart = (double)paramLOList.Value[0];
                loStop = (double)paramLOList.Value[paramLOList.Value.Length - 1];
            }
			else
			{
				loStart = loFixed;
				loStop = loFixed;
			}

            // Same rule for the IF range, falling back to the fixed IF value.
            if (paramIFList.Value.Length > 0 && freqMode != NoiseFigureEnums.FreqMode.Fixed)
            {
                ifStart = (double)paramIFList.Value[0];
                ifStop = (double)paramIFList.Value[paramIFList.Value.Length - 1];
            }
			else
			{
				ifStart = ifFixed;
				ifStop = ifFixed;
			}

			// This branch covers a system downconverter or a tunable converting DUT. It is checked
			// before the receiver-mode branch.
			if (NoiseFigureFunctions.IsSystemDownConvertor(data) || (dut == DUTTypes.ConvertingTunable))
			{
                // This flag is true only for a NonConverting DUT on the downconverter path. It
                // selects the "Sys" variants of the IF messages below.
                bool isDownconvertor = false;
                if (dut == DUTTypes.NonConverting)
                {
                    isDownconvertor = true;

                    // Readback system downconvertor sideband and IFStop.
                    paramSideband = NoiseFigureFunctions.GetSysDownconvSideband(data);

                    // Only ifStop is overridden, using the last entry of the measurement frequency
                    // list. If that list is empty, ifStop keeps its earlier value, and ifStart and
                    // ifFixed stay unchanged.
                    IListParameter paramMeasList = data.SafeGet<IListParameter>(NameStrings.MeasFreqList);

                    if (paramMeasList.Value.Length > 0)
                    {
                        ifStop = (double)paramMeasList.Value[paramMeasList.Value.Length - 1];
                    }

                    // On this path the LO mode comes from the system LO frequency mode, not from
                    // the DUT LO mode.
                    IEnumParameter paramSysLOMode = data.SafeGet<IEnumParameter>(NameStrings.NFSysLOFreqMode);
                    extLOMode = (ExtLOMode)paramSysLOMode.Value;
                }

				// Sideband values other than Upper and Double fall through to the Lower/default
				// checks.
				switch ((SideBandTypes)paramSideband.Value)
				{
					case SideBandTypes.Upper:
						// All comparisons use >=, so equal frequencies also post a message. For
						// example, with ifFixed 100e6, rfStart 1e9 and loStart 1.2e9, the first
						// test is false and the second is true. That posts
						// RFStartMustBeGreaterThanLOStart.
						if (extLOMode == ExtLOMode.External)
						{
							if (ifFixed >= rfStart)
							{
								msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStartMustBeGreaterThanSysIFFixed : NoiseFigureResources.RFStartMustBeGreaterThanIFFixed);
							}
							else if (loStart >= rfStart)
							{
								msgService.PostAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanLOStart);
							}
						}
						else
						{
							// With a non-external LO, IF stop is compared with RF stop, and then
							// the fixed LO with RF start.
							if (ifStop >= rfStop)
							{
								msgService.PostAdvisoryMsg(NoiseFigureResources.RFStopMustBeGreaterThanIFStop);
							}
							else if (loFixed >= rfStart)
							{
								msgService.PostAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanLOFixed);
							}
						}
						break;

					case SideBandTypes.Double:
						// With an external LO, the fixed IF must stay below RF start, and RF stop
						// must stay below LO stop.
						if (extLOMode == ExtLOMode.External)
						{
							if (ifFixed >= rfStart)
							{
								msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStartMustBeGreaterThanSysIFFixed : NoiseFigureResources.RFStartMustBeGreaterThanIFFixed);
							}
							else if (rfStop >= loStop)
							{
								msgService.PostAdvisoryMsg(NoiseFigureResources.LOStopMustBeGreaterThanRFStop);
							}
						}
						else
						{
							// The IFtoLO context compares ifStop with rfStart. The other context
							// compares ifStart with rfStop. Both then test the RF edge against the
							// fixed LO.
							if (context == FrequencyContext.IFtoLO)
							{
								if (ifStop >= rfStart)
								{
									msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStopMustBeGreaterThanSysIFStop : NoiseFigureResources.RFStopMustBeGreaterThanIFStop);
								}
								else if (rfStart >= loFixed)
								{
									msgService.PostAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanRFStop);
								}
							}
							else
							{
								if (ifStart >= rfStop)
								{
									msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStopMustBeGreaterThanSysIFStop : NoiseFigureResources.RFStopMustBeGreaterThanIFStop);
								}
								else if (rfStop >= loFixed)
								{
									msgService.PostAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanRFStop);
								}
							}
						}
						break;

					case SideBandTypes.Lower:
					default:
						// This case handles Lower and any other sideband value. With an external
						// LO, the fixed IF must lie below RF start, and RF start must lie below LO
						// start.
						if (extLOMode == ExtLOMode.External)
						{
							if (ifFixed >= rfStart)
							{
								msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStartMustBeGreaterThanSysIFFixed : NoiseFigureResources.RFStartMustBeGreaterThanIFFixed);
							}
							else if (rfStart >= loStart)
							{
								msgService.PostAdvisoryMsg(NoiseFigureResources.LOStartMustBeGreaterThanRFStart);
							}
						}
						else
						{
							// The comparisons differ by context. IFtoLO checks ifStart against
							// rfStop and rfStart against loFixed. The other context checks ifStop
							// against rfStart and rfStop against loFixed.
							if (context == FrequencyContext.IFtoLO)
							{
								if (ifStart >= rfStop)
								{
									msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStartMustBeGreaterThanSysIFStart : NoiseFigureResources.RFStartMustBeGreaterThanIFStart);
								}
								else if (rfStart >= loFixed)
								{
									msgService.PostAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanRFStop);
								}
							}
							else
							{
								if (ifStop >= rfStart)
								{
									msgService.PostAdvisoryMsg(isDownconvertor ? NoiseFigureResources.RFStartMustBeGreaterThanSysIFStart : NoiseFigureResources.RFStartMustBeGreaterThanIFStart);
								}
								else if (rfStop >= loFixed)
								{
									msgService.PostAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanRFStop);
								}
							}
						}
						break;
				}
			}
			else if (dut == DUTTypes.ReceiverMode)
			{
				// Receiver mode is reached only when neither a system downconverter nor a tunable
				// converting DUT is set. Any other DUT type posts nothing after the clear. A
				// non-external LO compares against the IF range and the fixed LO.
				if (extLOMode != ExtLOMode.External)
				{
					SideBandTypes sb = (SideBandTypes)paramSideband.Value;
					switch (sb)
					{
						case SideBandTypes.Upper:
					// For the upper sideband, RF start and the fixed LO must both lie below IF
					// start.
					if (rfStart >= ifStart)
					{
						msgService.PostAdvisoryMsg(NoiseFigureResources.IFStartMustBeGreaterThanRFStart);
					}
					else if (loFixed >= ifStart)
					{
						msgService.PostAdvisoryMsg(NoiseFigureResources.IFStartMustBeGreaterThanLOFixed);
					}
							break;
						case SideBandTypes.Lower:
						default:
							// For lower or any other sideband, the IFtoLO context tests rfStop
							// against ifStart and ifStop against loFixed. The other context tests
							// rfStart against ifStop and ifStart against loFixed.
							if (context == FrequencyContext.IFtoLO)
							{
					if (rfStop >= ifStart)
					{
						msgService.PostAdvisoryMsg(NoiseFigureResources.IFStartMustBeGreaterThanRFStart);
					}
					else if (ifStop >= loFixed)
					{
						msgService.PostAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanIFStop);
					}
				}
							else
							{
					if (rfStart >= ifStop)
					{
						msgService.PostAdvisoryMsg(NoiseFigureResources.IFStartMustBeGreaterThanRFStart);
					}
					else if (ifStart >= loFixed)
					{
						msgService.PostAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanIFStop);
					}
				}
							break;
					}
				}
				else
				{
					// With an external LO, every receiver check compares against the single fixed
					// IF value.
					SideBandTypes sb = (SideBandTypes)paramSideband.Value;
					switch (sb)
					{
						case SideBandTypes.Upper:
				// For the upper sideband, RF stop and then LO stop must lie below the fixed IF.
				if (rfStop >= ifFixed)
				{
					msgService.PostAdvisoryMsg(NoiseFigureResources.IFFixedMustBeGreaterThanRFStop);
				}
				else if (loStop >= ifFixed)
				{
					msgService.PostAdvisoryMsg(NoiseFigureResources.IFFixedMustBeGreaterThanLOStop);
				}
							break;
						case SideBandTypes.Lower:
						default:
				// For lower or any other sideband, RF stop must lie below the fixed IF, and the
				// fixed IF must lie below LO start.
				if (rfStop >= ifFixed)
				{
					msgService.PostAdvisoryMsg(NoiseFigureResources.IFFixedMustBeGreaterThanRFStop);
				}
				else if (ifFixed >= loStart)
				{
					msgService.PostAdvisoryMsg(NoiseFigureResources.LOStartMustBeGreaterThanIFFixed);
				}
							break;
					}
				}
			}
		}
		/// <summary>
		/// Clears every advisory that Display can post, 17 in total. Any message later added to
		/// Display must also be added here, or it stays on screen after its conflict is resolved.
		/// </summary>
		private static void ClearAllFreqAdvMessage(IMessageService msgService)
		{
			// downconverter
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanSysIFStart);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanIFStart);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanRFStop);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStopMustBeGreaterThanIFStop);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanLOFixed);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStopMustBeGreaterThanSysIFStop);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanSysIFFixed);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanIFFixed);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.LOStartMustBeGreaterThanRFStart);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.RFStartMustBeGreaterThanLOStart);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.LOStopMustBeGreaterThanRFStop);
			// receiver
			msgService.ClearAdvisoryMsg(NoiseFigureResources.IFStartMustBeGreaterThanRFStart);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.LOFixedMustBeGreaterThanIFStop);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.IFStartMustBeGreaterThanLOFixed);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.IFFixedMustBeGreaterThanRFStop);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.LOStartMustBeGreaterThanIFFixed);
			msgService.ClearAdvisoryMsg(NoiseFigureResources.IFFixedMustBeGreaterThanLOStop);
		}
	}
}
