/*
 * Builds the marker state for the noise figure measurement. It holds a marker-table switch, a
 * compatible Y-type setting whose default depends on whether the setup is NFA, and immediate
 * actions for peak searches and all-off. Each search action takes a marker number from its SCPI
 * suffix and passes it to the matching method of the given marker data handler. All actions are
 * then published in the factory's DataDictionary under fixed names so other code can trigger them.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	public class NoiseFigureMarkerStateFactory : StateFactoryBase
	{
		#region Private member variables
		private IBooleanParameter m_markerTable;
		private IOnOffParameter m_markerYType;
		private ImmediateAction m_MarkerPeakSearch;
		private ImmediateAction m_MarkerAOff;
		private ImmediateAction m_MarkerNextPeak;
		private ImmediateAction m_NextPeakLeft;
		private ImmediateAction m_NextPeakRight;
		private ImmediateAction m_PkToPkSearch;
		private ImmediateAction m_MinPeakSearch;
		#endregion

		#region Constructors
		public NoiseFigureMarkerStateFactory(NoiseFigureMarkerDataHandler markerDataHandler, IDataDictionary data)
			: base("NoiseFigureMarkerStateFactory")
		{
			// Marker Table state setup
			m_markerTable = new BooleanParameter();
			m_markerTable.CustomerVisible = true;
			m_markerTable.DefaultValue = false;
			m_markerTable.DisabledErrorMessage = "";
			m_markerTable.DisplayName = NoiseFigureResources.MarkerTable;
			m_markerTable.Enabled = true;
			m_markerTable.Key = NameStrings.MarkerTable;
			// The table state is saved with the instrument state and bound to a TABLe command that
			// takes no suffix.
			m_markerTable.SaveRecallType = SaveRecallType.Instrument;
			m_markerTable.Value = false;
			SetScpiCommand(m_markerTable, ":CALCulate[:NFIGure]:MARKer<>:TABLe[:STATe]");

			// NFA setups default the Y-type to ON, and all other setups default it to OFF.
			bool isNfaSetup = NoiseFigureFunctions.IsNfa(data);

			// Marker Y-type setup
			m_markerYType = new OnOffParameter();
			m_markerYType.Key = NameStrings.MarkerYType;
			m_markerYType.SaveRecallType = SaveRecallType.AutoUserData;
            m_markerYType.DefaultValue = isNfaSetup ? OnOffValue.ON : OnOffValue.OFF;
			m_markerYType.Value = m_markerYType.DefaultValue;
			SetScpiCommand(m_markerYType, ":CALCulate[:NFIGure]:MARKer<>:COMPatible", true, true);

			// Action setups
			m_MarkerNextPeak = new ImmediateAction();
			m_NextPeakLeft = new ImmediateAction();
			m_NextPeakRight = new ImmediateAction();
			m_PkToPkSearch = new ImmediateAction();
			m_MinPeakSearch = new ImmediateAction();

			m_MarkerAOff = new ImmediateAction();
			// The null callback set here is replaced below by MarkerAllOff.
			m_MarkerAOff.CallbackDelegate = null;
			m_MarkerAOff.CustomerVisible = true;
			m_MarkerAOff.DisabledErrorMessage = "";
			m_MarkerAOff.IsArray = false;
			m_MarkerAOff.MethodParameters = null;
			m_MarkerAOff.ScpiParameters = null;

			m_MarkerPeakSearch = new ImmediateAction();
			m_MarkerPeakSearch.CallbackDelegate = null;
			m_MarkerPeakSearch.CustomerVisible = true;
			m_MarkerPeakSearch.DisabledErrorMessage = "";
			m_MarkerPeakSearch.IsArray = false;
			m_MarkerPeakSearch.MethodParameters = null;
			m_MarkerPeakSearch.ScpiParameters = null;

			// This overrides the IsArray = false set just above, so the command carries a
			// marker-number suffix.
			m_MarkerPeakSearch.IsArray = true;
			m_MarkerPeakSearch.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(markerDataHandler.MarkerMaxPeakSearch);
			// Suffixes run up to 4 markers, and the handler receives the marker number.
			SetScpiCommand(m_MarkerPeakSearch, string.Format(":CALCulate[:NFIGure]:MARKer<{0}>:MAXimum", 4));

			// AOFF takes no suffix and calls MarkerAllOff through a parameterless Action.
			m_MarkerAOff.CallbackDelegate = new Action(markerDataHandler.MarkerAllOff);
			SetScpiCommand(m_MarkerAOff, ":CALCulate[:NFIGure]:MARKer<>:AOFF");

			// The next, left, right, peak-to-peak and minimum searches follow the same pattern: an
			// array command, a marker suffix up to 4, and one handler method per command.
			m_MarkerNextPeak.IsArray = true;
			m_MarkerNextPeak.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(markerDataHandler.MarkerNextPeakSearch);
			SetScpiCommand(m_MarkerNextPeak, string.Format(":CALCulate[:NFIGure]:MARKer<{0}>:MAXimum:NEXT", 4));

			m_NextPeakLeft.IsArray = true;
			m_NextPeakLeft.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(markerDataHandler.MarkerNextPeakLeftSearch);
			SetScpiCommand(m_NextPeakLeft, string.Format(":CALCulate[:NFIGure]:MARKer<{0}>:MAXimum:LEFT", 4));

			m_NextPeakRight.IsArray = true;
			m_NextPeakRight.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(markerDataHandler.MarkerNextPeakRightSearch);
			SetScpiCommand(m_NextPeakRight, string.Format(":CALCulate[:NFIGure]:MARKer<{0}>:MAXimum:RIGHt", 4));

			m_PkToPkSearch.IsArray = true;
			m_PkToPkSearch.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(markerDataHandler.PkToPkSearch);
			SetScpiCommand(m_PkToPkSearch, string.Format(":CALCulate[:NFIGure]:MARKer<{0}>:PTPeak", 4));

			m_MinPeakSearch.IsArray = true;
			m_MinPeakSearch.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(markerDataHandler.MarkerMinPeakSearch);
			SetScpiCommand(m_MinPeakSearch, string.Format(":CALCulate[:NFIGure]:MARKer<{0}>:MINimum", 4));

			// Other code fetches these actions by these exact key strings.
			DataDictionary.Add("AllOffAction", m_MarkerAOff);
			DataDictionary.Add("PeakSearchAction", m_MarkerPeakSearch);
			DataDictionary.Add("NextPeakAction", m_MarkerNextPeak);
			DataDictionary.Add("NextPeakLeftAction", m_NextPeakLeft);
			DataDictionary.Add("NextPeakRightAction", m_NextPeakRight);
			DataDictionary.Add("MinSearchAction", m_MinPeakSearch);
			DataDictionary.Add("PeakToPeakAction", m_PkToPkSearch);
		}
		#endregion
	}
}
