/*
 * Groups the noise figure measurement's enumerations as types nested in one class, so code names
 * them as NoiseFigureEnums.Band, NoiseFigureEnums.FreqMode and so on, and the same member name,
 * such as Fixed or Auto, can appear in several of them. Attributes attach text to members:
 * ScpiName gives the remote-command token, ScpiNameAlias a second accepted token, GuiName a
 * display string and EnumGuiName a string key, which can be chosen per UI usage. Members with no
 * attribute carry only their name and integer value.
 */
using System;
using System.Collections.Generic;
using System.Security;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
	public class NoiseFigureEnums
	{
		public enum BWCCCalibrateNow
		{
			/// <summary>
			/// By the SCPI convention the uppercase letters of a token form its short form, so
			/// STANdard matches both STAN and STANDARD; the same reading applies to every
			/// mixed-case ScpiName below.
			/// </summary>
			[ScpiName("STANdard")]
			Standard
		}

		public enum BWCCOverlayedTraces
		{
			[ScpiName("SPLit")]
			Split,
			[ScpiName("SINGle")]
			Single
		}

		public enum BWCCZoomEnum
		{
			[ScpiName("OFF")]
			OFF,
			[ScpiName("LOWer")]
			Lower,
			[ScpiName("UPPer")]
			Upper
		}

		/// <summary>
		/// With no explicit values the sixteen members take 0 through 15 in order, so Band7
		/// converts to 7 and a cast from an int picks the band of that index; inserting or
		/// reordering members would shift these numbers.
		/// </summary>
		public enum Band
		{
			Band0,
			Band1,
			Band2,
			Band3,
			Band4,
			Band5,
			Band6,
			Band7,
			Band8,
			Band9,
			Band10,
			Band11,
			Band12,
			Band13,
			Band14,
			Band15
		}

		public enum CalDataInterpolationType
		{
			None,
			PtsInterpolated,
			RbwAdjusted,
			Both
		}

		public enum CalStatus
		{
			[ScpiName("CAL")]
			Cal,
			[ScpiName("UNCAl")]
			Uncal,
			[ScpiName("INTerpcal")]
			Interpcal,
			[ScpiName("INTCal")]
			Intcal
		}

		public enum CalculatorErrorType
		{
			InvalidFreq,
			InvalidNsAndInstFreq
		}

		public enum CommandSet
		{
			[ScpiName("SCPI")]
			SCPI,
			[ScpiName("CUSTom")]
			Custom
		}

		public enum DataDisplay
		{
			[EnumGuiName("Trace")]
			Trace,
			[EnumGuiName("Memory")]
			Memory,
			/// <summary>
			/// This member gets two display keys chosen by where it is shown: TraceAndMemoryLong
			/// for the trace setup and trace usages, combined with a bitwise or, and
			/// TraceAndMemoryShort for the long call-out usage.
			/// </summary>
			[EnumGuiName(UIUsage.TraceSetupUI | UIUsage.TraceUI, "TraceAndMemoryLong",
				UIUsage.LongCallOutUI, "TraceAndMemoryShort")]
			TraceMemory
		}

		public enum DetectorMode
		{
			[ScpiName("AVERage")]
			[GuiName("Average")]
			Average
		}

		public enum ENRMode
		{
			[ScpiName("TABLe")]
			Table,
			[ScpiName("SPOT")]
			Spot
		}

		public enum ENRStatus
		{
			[ScpiName("IDeal")]
			Ideal,
			[ScpiName("INTerporlated")]
			Interporlated,
			[ScpiName("INValid")]
			Invalid
		}

		public enum ENRTables
		{
			[ScpiName("MEASurement")]
			Meas,
			[ScpiName("CALibration")]
			Cal
		}

		public enum ExtLOSelectionType
		{
			DUTLO,
			SysDownconvLO,
		}

		public enum FixedFreqMode
		{
			[ScpiName("SWEep")]
			[GuiName("Sweep")]
			Sweep
		}

		public enum FreqMode
		{
			/// <summary>
			/// Swept is matched by its ScpiName SWEPt and also by the alias SWEep, so either token
			/// selects this member.
			/// </summary>
			[ScpiName("SWEPt")]
			[ScpiNameAlias("SWEep")]
			[GuiName("Swept")]
			Swept,
			[ScpiName("FIXed")]
			[GuiName("Fixed")]
			Fixed,
			[ScpiName("LIST")]
			[GuiName("List")]
			List
		}

		public enum ImportExportDataType
		{
			Limits,
			MeasResults,
			[EnumGuiName("NFImportExport_MeasEnrTable")]
			ENRMeasTable,
			[EnumGuiName("NFImportExport_CalEnrTable")]
			ENRCalTable,
			[EnumGuiName("NFImportExport_LossBeforeDut")]
			LossCompBeforeDUT,
			[EnumGuiName("NFImportExport_LossAfterDut")]
			LossCompAfterDUT,
			[EnumGuiName("NFImportExport_FreqList")]
			FreqList,
			SNSENRTable,
			UserCalUncertaintyTrace,
			IntCalUncertaintyTrace,
			UncalUncertaintyTrace,
		}

		public enum Layout
		{
			[ScpiName("GRAPh")]
			[GuiName("Graph")]
			Graph,
			[ScpiName("TABLe")]
			[GuiName("Table")]
			Table,
			[ScpiName("METer")]
			[GuiName("Meter")]
			Meter,
			/// <summary>
			/// Split and Trace carry no ScpiName or GuiName, unlike the three layouts above them.
			/// </summary>
			Split,
			Trace,
		}

		public enum LimitEnum
		{
			/// <summary>
			/// These tokens are all uppercase, so by the SCPI convention they have no shorter form
			/// and must be sent in full.
			/// </summary>
			[GuiName("Limit 1")]
			[ScpiName("LLINE1")]
			Limit1,
			[GuiName("Limit 2")]
			[ScpiName("LLINE2")]
			Limit2,
			[GuiName("Limit 3")]
			[ScpiName("LLINE3")]
			Limit3,
			[GuiName("Limit 4")]
			[ScpiName("LLINE4")]
			Limit4
		}

		public enum LossCompType
		{
			[EnumGuiName("BeforeDUT")]
			Before,
			[EnumGuiName("AfterDUT")]
			After
		}

		public enum MarkerTraceEnum
		{
			[ScpiName("TRACe1")]
			[GuiName("Trace 1")]
            [EnumGuiName("MarkerWindow1")]
			Trace1 = 1,
			[ScpiName("TRACe2")]
			[GuiName("Trace 2")]
            [EnumGuiName("MarkerWindow2")]
            Trace2 = 2
		}

		public enum NFManualMode
		{
			ManualOff,
			ManualPCold,
			ManualPHot,
		}

		public enum NFNoiseSourceType
		{
			[ScpiName("SNS")]
			[EnumGuiName("NoiseSourceTypeSmart")]
			Smart,
			[ScpiName("NORMal")]
			[EnumGuiName("NoiseSourceTypeDumb")]
			Dumb
		}

		public enum NFProgressBarType
		{
			UserCalProgressBar,
			OptPreselProgressBar,
			ManualModeProgressBar
		};

		public enum NfigSignalPath
		{
			Disable,
			Both,
			UsbPaOnly,
			IntPaOnly,
			None,
			UserDefined,
			Manual,
			AutomaticPA,
			AutomaticNoPA,
			UserDefinedPA,
			UserDefinedNoPA,
		}

		public enum NoiseSourceModel
		{
			[GuiName("User Defined")]
			[ScpiName("USER")]
			User,
			[GuiName("Agilent 346A")]
			[ScpiName("A346A")]
			[EnumGuiName("NoiseSource346A")]
			Agilent_346A,
			[GuiName("Agilent 346B")]
			[ScpiName("A346B")]
			[EnumGuiName("NoiseSource346B")]
			Agilent_346B,
			[GuiName("Agilent 346C")]
			[ScpiName("A346C")]
			[EnumGuiName("NoiseSource346C")]
			Agilent_346C,
			[GuiName("Agilent N4000A")]
			[ScpiName("AN4000A")]
			[EnumGuiName("NoiseSourceN4000A")]
			Agilent_N4000A,
			[GuiName("Agilent N4001A")]
			[ScpiName("AN4001A")]
			[EnumGuiName("NoiseSourceN4001A")]
			Agilent_N4001A,
			[GuiName("Agilent N4002A")]
			[ScpiName("AN4002A")]
			[EnumGuiName("NoiseSourceN4002A")]
			Agilent_N4002A,
		}

		public enum NoiseSourceState
		{
			[ScpiName("NORMal")]
			Normal,
			[ScpiName("ON")]
			On,
			[ScpiName("OFF")]
			Off
		}

		public enum ProfileCalibrationStatus
		{
			None,
			Pending,
			InProgress
		}

		public enum RFInputBwccForNf
		{
			[ScpiName("INPUT1")]
			Input1,
			[ScpiName("INPUT2")]
			Input2
		}

		public enum RefPosition
		{
			[ScpiName("TOP")]
			[EnumGuiName("PositionTop")]
			Top,
			[ScpiName("CENTer")]
			[EnumGuiName("PositionCenter")]
			Ctr,
			[ScpiName("BOTTom")]
			[EnumGuiName("PositionBottom")]
			Btm
		}

		public enum SelectedFreqList
		{
			[ScpiName("RF")]
			RF,
			[ScpiName("LO")]
			LO,
			[ScpiName("IF")]
			IF
		}

		public enum SpotENRMode
		{
			[ScpiName("ENR")]
			[EnumGuiName("SpotEnrModeEnr")]
			ENR,
			[ScpiName("THOT")]
			[EnumGuiName("SpotEnrModeThot")]
			THot
		}

		public enum TColdMode
		{
			[ScpiName("USER")]
			[GuiName("User")]
			User,
			[ScpiName("DEFault")]
			[GuiName("Default")]
			Default
		}

		public enum UncertCalcDistribution
		{
			Rayleigh,
			Fixed,
			Uniform
		}

		public enum UncertCalcSpecStyle
		{
			Maximum,
			/// <summary>
			/// Only NinetyFivePercent and EightyPercent carry display and SCPI names; the other
			/// styles have only their member names.
			/// </summary>
			[GuiName("95th %ile")]
			[ScpiName("PCT95")]
			NinetyFivePercent,
			[GuiName("80th %ile")]
			[ScpiName("PCT80")]
			EightyPercent,
			Median,
			Mean,
			Fixed,
		}

		public enum UncertaintyCalcDut
		{
			Amplifier,
			Converter
		}

		public enum UncertaintyCalcExtPreamp
		{
			None,
			Auto,
			Manual,
		}

		public enum UncertaintyCalcInstrument
		{
			Auto,
			Manual,
		}

		public enum UncertaintyCalcNoiseSource
		{
			Auto,
			Manual,
			/// <summary>
			/// Auto and Manual come first without attributes, so the first model entry, A346A, has
			/// the integer value 2.
			/// </summary>
			[ScpiName("A346A")]
			[EnumGuiName("NoiseSource346A")]
			A346A,
			[ScpiName("A346B")]
			[EnumGuiName("NoiseSource346B")]
			A346B,
			[ScpiName("A346C")]
			[EnumGuiName("NoiseSource346C")]
			A346C,
			[ScpiName("A346CK01")]
			[EnumGuiName("NoiseSource346CK01")]
			A346CK01,
			[ScpiName("A346CK40")]
			[EnumGuiName("NoiseSource346CK40")]
			A346CK40,
		}

		public enum UncertaintyCalcSweepParamType
		{
			/// <summary>
			/// Each sweep parameter pairs a SCPI token with a display key; NFIGure is accepted as
			/// NFIG or NFIGURE.
			/// </summary>
			[ScpiName("NFIGure")]
			[EnumGuiName("DutNF")]
			DutNF,
			[ScpiName("GAIN")]
			[EnumGuiName("DutGain")]
			DutGain,
			[ScpiName("INMatch")]
			[EnumGuiName("DutInMatch")]
			DutInputMatch,
			[ScpiName("OUTMatch")]
			[EnumGuiName("DutOutMatch")]
			DutOutputMatch
		}

		public enum UsbPreampType
		{
			U7227A,
			U7227C,
			U7227F
		}

		public enum ViewBlankSelections
		{
			TraceOn,
			View,
			Blank,
			Background
		}

		public enum ViewType
		{
			Graph,
			Table,
			Meter,
			MarkerTable,
			Overlay,
			OverlayMarkerTable,
		}
	}
}
