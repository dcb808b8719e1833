/*
 * Builds the result parameters for one measurement state: powers in dBm, times in seconds, trace
 * point counts and indices, an IF bandwidth and a filter-shape choice. The constructor sets them
 * up in three fixed steps. First it creates and formats the designer-built parameters, then adds
 * the enumerated filter shape, and last assigns every save/recall key. Each parameter ends with
 * SaveRecallType 0.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
	[DesignerCategory("")]
	public class StateFactoryResults	: StateFactoryBase
	{
		// Private variables
		private IFrequencyParameter m_IFBW;
		private IEnumParameter m_IFFilterShape;
		private IIntParameter m_DisplayStartPoint;
		/// <summary>
		/// The amplitude fields given a range (this one, the two Current ones and m_MeanPower) span
		/// -999 to 999 and start at -999, the bottom of that range.
		/// </summary>
		private IAmplitudeParameter m_MaxPwr;
		private IAmplitudeParameter m_CurrentMaxPwr;
		private IAmplitudeParameter m_CurrentMinPwr;
		private IAmplitudeParameter m_CurrentRefPwr;
		private ITimeParameter m_CaptureTime;
		private IIntParameter m_NumOfRegionsInTrace;
		private IIntParameter m_PowerRef;
		private IIntParameter m_1stErrorPoint;
		private ITimeParameter m_1stErrorTime;
		private IIntParameter m_FirstBurstStartPoint;
		private IIntParameter m_FirstBurstStopPoint;
		private ITimeParameter m_FirstBurstWidthTime;
		/// <summary>
		/// Unlike the other amplitudes, this one is formatted in watts and has no MinValue or
		/// MaxValue set.
		/// </summary>
		private IAmplitudeParameter m_FirstBurstThresholdLvl;
		private IIntParameter m_NumOfSlotsInTrace;
		private IAmplitudeParameter m_MeanPower;
		private ITimeParameter m_BurstWidthTime;
		
		public StateFactoryResults()
			: base("ResultsStateFactory")
		{
			//
			// This call is required by the Windows.Forms Designer.
			//
			InitializeComponent();

			// This must run before ConfigureComponent, which sets m_IFFilterShape's key and would
			// otherwise hit a null field.
			InitializeComponentOutsideDesigner();
			ConfigureComponent();
		}

		#region Distributed System

		/// <summary>
		/// Every object is created before any is configured. Each parameter is passed to
		/// _scpiExtender with a null command and a null query. m_IFFilterShape is not built here.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_MaxPwr = new AmplitudeParameter();
			this.m_CurrentMaxPwr = new AmplitudeParameter();
			this.m_CurrentMinPwr = new AmplitudeParameter();
			this.m_CurrentRefPwr = new AmplitudeParameter();
			this.m_NumOfRegionsInTrace = new IntParameter();
			this.m_PowerRef = new IntParameter();
			this.m_1stErrorPoint = new IntParameter();
			this.m_1stErrorTime = new TimeParameter();
			this.m_FirstBurstWidthTime = new TimeParameter();
			this.m_CaptureTime = new TimeParameter();
			this.m_DisplayStartPoint = new IntParameter();
			this.m_FirstBurstStartPoint = new IntParameter();
			this.m_FirstBurstStopPoint = new IntParameter();
			this.m_FirstBurstThresholdLvl = new AmplitudeParameter();
			this.m_IFBW = new FrequencyParameter();
			this.m_NumOfSlotsInTrace = new IntParameter();
			this.m_MeanPower = new AmplitudeParameter();
			this.m_BurstWidthTime = new TimeParameter();
			// 
			// m_MaxPwr
			// 
			this.m_MaxPwr.CustomerVisible = true;
			this.m_MaxPwr.DefaultValue = ( (double)( -999 ));
			this.m_MaxPwr.DisabledErrorMessage = "";
			this.m_MaxPwr.DisplayName = "r";
			this.m_MaxPwr.DynamicMax = null;
			this.m_MaxPwr.DynamicMin = null;
			this.m_MaxPwr.EntryQuantizer = null;
			this.m_MaxPwr.FormatString = "{0:A5}dBm";
			this.m_MaxPwr.FormattedValue = "-999.00 dBm";
			this.m_MaxPwr.InternalUnit = default(AntennaAmplitudeUnit);
			this.m_MaxPwr.Key = "";
			this.m_MaxPwr.MaxValue = ( (double)( 999 ));
			this.m_MaxPwr.MinValue = ( (double)( -999 ));
			this.m_MaxPwr.NanAllowed = false;
			this.m_MaxPwr.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_MaxPwr, null);
			this._scpiExtender.SetScpiQuery(this.m_MaxPwr, null);
			this.m_MaxPwr.Value = ( (double)( -999 ));
			// 
			// m_CurrentMaxPwr
			// 
			this.m_CurrentMaxPwr.CustomerVisible = true;
			this.m_CurrentMaxPwr.DefaultValue = ( (double)( -999 ));
			this.m_CurrentMaxPwr.DisabledErrorMessage = "";
			this.m_CurrentMaxPwr.DisplayName = "r";
			this.m_CurrentMaxPwr.DynamicMax = null;
			this.m_CurrentMaxPwr.DynamicMin = null;
			this.m_CurrentMaxPwr.EntryQuantizer = null;
			this.m_CurrentMaxPwr.FormatString = "{0:A5}dBm";
			this.m_CurrentMaxPwr.FormattedValue = "-999.00 dBm";
			this.m_CurrentMaxPwr.InternalUnit = default(AntennaAmplitudeUnit);
			this.m_CurrentMaxPwr.Key = "";
			this.m_CurrentMaxPwr.MaxValue = ( (double)( 999 ));
			this.m_CurrentMaxPwr.MinValue = ( (double)( -999 ));
			this.m_CurrentMaxPwr.NanAllowed = false;
			this.m_CurrentMaxPwr.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_CurrentMaxPwr, null);
			this._scpiExtender.SetScpiQuery(this.m_CurrentMaxPwr, null);
			this.m_CurrentMaxPwr.Value = ( (double)( -999 ));
			// 
			// m_CurrentMinPwr
			// 
			this.m_CurrentMinPwr.CustomerVisible = true;
			this.m_CurrentMinPwr.DefaultValue = ( (double)( -999 ));
			this.m_CurrentMinPwr.DisabledErrorMessage = "";
			this.m_CurrentMinPwr.DisplayName = "";
			this.m_CurrentMinPwr.DynamicMax = null;
			this.m_CurrentMinPwr.DynamicMin = null;
			this.m_CurrentMinPwr.EntryQuantizer = null;
			this.m_CurrentMinPwr.FormatString = "{0:A5}dBm";
			this.m_CurrentMinPwr.FormattedValue = "-999.00 dBm";
			this.m_CurrentMinPwr.InternalUnit = default(AntennaAmplitudeUnit);
			this.m_CurrentMinPwr.Key = "";
			this.m_CurrentMinPwr.MaxValue = ( (double)( 999 ));
			this.m_CurrentMinPwr.MinValue = ( (double)( -999 ));
			this.m_CurrentMinPwr.NanAllowed = false;
			this.m_CurrentMinPwr.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_CurrentMinPwr, null);
			this._scpiExtender.SetScpiQuery(this.m_CurrentMinPwr, null);
			this.m_CurrentMinPwr.Value = ( (double)( -999 ));
			// 
			// m_CurrentRefPwr
			// 
			this.m_CurrentRefPwr.CustomerVisible = true;
			this.m_CurrentRefPwr.DefaultValue = ( (double)( -999 ));
			this.m_CurrentRefPwr.DisabledErrorMessage = "";
			this.m_CurrentRefPwr.DisplayName = "";
			this.m_CurrentRefPwr.DynamicMax = null;
			this.m_CurrentRefPwr.DynamicMin = null;
			this.m_CurrentRefPwr.EntryQuantizer = null;
			this.m_CurrentRefPwr.FormatString = "{0:A5}dBm";
			this.m_CurrentRefPwr.FormattedValue = "-999.00 dBm";
			this.m_CurrentRefPwr.InternalUnit = default(AntennaAmplitudeUnit);
			this.m_CurrentRefPwr.Key = "";
			this.m_CurrentRefPwr.MaxValue = ( (double)( 999 ));
			this.m_CurrentRefPwr.MinValue = ( (double)( -999 ));
			this.m_CurrentRefPwr.NanAllowed = false;
			this.m_CurrentRefPwr.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_CurrentRefPwr, null);
			this._scpiExtender.SetScpiQuery(this.m_CurrentRefPwr, null);
			this.m_CurrentRefPwr.Value = ( (double)( -999 ));
			// 
			// m_NumOfRegionsInTrace
			// 
			this.m_NumOfRegionsInTrace.CustomerVisible = true;
			this.m_NumOfRegionsInTrace.DisabledErrorMessage = "";
			this.m_NumOfRegionsInTrace.DisplayName = "";
			this.m_NumOfRegionsInTrace.EntryQuantizer = null;
			this.m_NumOfRegionsInTrace.FormatString = "{0:D}";
			this.m_NumOfRegionsInTrace.FormattedValue = "0";
			this.m_NumOfRegionsInTrace.Key = "";
			this.m_NumOfRegionsInTrace.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_NumOfRegionsInTrace, null);
			this._scpiExtender.SetScpiQuery(this.m_NumOfRegionsInTrace, null);
			// 
			// m_PowerRef
			// 
			this.m_PowerRef.CustomerVisible = false;
			this.m_PowerRef.DisabledErrorMessage = "";
			this.m_PowerRef.DisplayName = "";
			this.m_PowerRef.EntryQuantizer = null;
			this.m_PowerRef.FormatString = "{0:D}";
			this.m_PowerRef.FormattedValue = "0";
			this.m_PowerRef.Key = "";
			this.m_PowerRef.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_PowerRef, null);
			this._scpiExtender.SetScpiQuery(this.m_PowerRef, null);
			// 
			// m_1stErrorPoint
			// 
			this.m_1stErrorPoint.CustomerVisible = true;
			this.m_1stErrorPoint.DisabledErrorMessage = "";
			this.m_1stErrorPoint.DisplayName = "";
			this.m_1stErrorPoint.EntryQuantizer = null;
			this.m_1stErrorPoint.FormatString = "{0:D}";
			this.m_1stErrorPoint.FormattedValue = "0";
			this.m_1stErrorPoint.Key = "";
			this.m_1stErrorPoint.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_1stErrorPoint, null);
			this._scpiExtender.SetScpiQuery(this.m_1stErrorPoint, null);
			// 
			// m_1stErrorTime
			// 
			this.m_1stErrorTime.CustomerVisible = true;
			this.m_1stErrorTime.DisabledErrorMessage = "";
			this.m_1stErrorTime.DisplayName = "";
			this.m_1stErrorTime.DynamicMax = null;
			this.m_1stErrorTime.DynamicMin = null;
			this.m_1stErrorTime.EntryQuantizer = null;
			this.m_1stErrorTime.FormatString = "{0:A3}s";
			this.m_1stErrorTime.FormattedValue = "0.00 s";
			this.m_1stErrorTime.Key = "";
			this.m_1stErrorTime.NanAllowed = false;
			this.m_1stErrorTime.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_1stErrorTime, null);
			this._scpiExtender.SetScpiQuery(this.m_1stErrorTime, null);
			// 
			// m_FirstBurstWidthTime
			// 
			this.m_FirstBurstWidthTime.CustomerVisible = true;
			this.m_FirstBurstWidthTime.DisabledErrorMessage = "";
			this.m_FirstBurstWidthTime.DisplayName = "";
			this.m_FirstBurstWidthTime.DynamicMax = null;
			this.m_FirstBurstWidthTime.DynamicMin = null;
			this.m_FirstBurstWidthTime.EntryQuantizer = null;
			this.m_FirstBurstWidthTime.FormatString = "{0:A3}s";
			this.m_FirstBurstWidthTime.FormattedValue = "0.00 s";
			this.m_FirstBurstWidthTime.Key = "";
			this.m_FirstBurstWidthTime.NanAllowed = false;
			this.m_FirstBurstWidthTime.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_FirstBurstWidthTime, null);
			this._scpiExtender.SetScpiQuery(this.m_FirstBurstWidthTime, null);
			// 
			// m_CaptureTime
			// 
			this.m_CaptureTime.CustomerVisible = false;
			this.m_CaptureTime.DisabledErrorMessage = "";
			this.m_CaptureTime.DisplayName = "";
			this.m_CaptureTime.DynamicMax = null;
			this.m_CaptureTime.DynamicMin = null;
			this.m_CaptureTime.EntryQuantizer = null;
			this.m_CaptureTime.FormatString = "{0:A3}s";
			this.m_CaptureTime.FormattedValue = "0.00 s";
			this.m_CaptureTime.Key = "";
			this.m_CaptureTime.NanAllowed = false;
			this.m_CaptureTime.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_CaptureTime, null);
			this._scpiExtender.SetScpiQuery(this.m_CaptureTime, null);
			// 
			// m_DisplayStartPoint
			// 
			this.m_DisplayStartPoint.CustomerVisible = true;
			this.m_DisplayStartPoint.DisabledErrorMessage = "";
			this.m_DisplayStartPoint.DisplayName = "";
			this.m_DisplayStartPoint.EntryQuantizer = null;
			this.m_DisplayStartPoint.FormatString = "{0:D}";
			this.m_DisplayStartPoint.FormattedValue = "0";
			this.m_DisplayStartPoint.Key = "";
			this.m_DisplayStartPoint.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_DisplayStartPoint, null);
			this._scpiExtender.SetScpiQuery(this.m_DisplayStartPoint, null);
			// 
			// m_FirstBurstStartPoint
			// 
			this.m_FirstBurstStartPoint.CustomerVisible = true;
			this.m_FirstBurstStartPoint.DisabledErrorMessage = "";
			this.m_FirstBurstStartPoint.DisplayName = "";
			this.m_FirstBurstStartPoint.EntryQuantizer = null;
			this.m_FirstBurstStartPoint.FormatString = "{0:D}";
			this.m_FirstBurstStartPoint.FormattedValue = "0";
			this.m_FirstBurstStartPoint.Key = "";
			this.m_FirstBurstStartPoint.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_FirstBurstStartPoint, null);
			this._scpiExtender.SetScpiQuery(this.m_FirstBurstStartPoint, null);
			// 
			// m_FirstBurstStopPoint
			// 
			this.m_FirstBurstStopPoint.CustomerVisible = true;
			this.m_FirstBurstStopPoint.DisabledErrorMessage = "";
			this.m_FirstBurstStopPoint.DisplayName = "";
			this.m_FirstBurstStopPoint.EntryQuantizer = null;
			this.m_FirstBurstStopPoint.FormatString = "{0:D}";
			this.m_FirstBurstStopPoint.FormattedValue = "0";
			this.m_FirstBurstStopPoint.Key = "";
			this.m_FirstBurstStopPoint.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_FirstBurstStopPoint, null);
			this._scpiExtender.SetScpiQuery(this.m_FirstBurstStopPoint, null);
			// 
			// m_FirstBurstThresholdLvl
			// 
			this.m_FirstBurstThresholdLvl.CustomerVisible = true;
			this.m_FirstBurstThresholdLvl.DisabledErrorMessage = "";
			this.m_FirstBurstThresholdLvl.DisplayName = "";
			this.m_FirstBurstThresholdLvl.DynamicMax = null;
			this.m_FirstBurstThresholdLvl.DynamicMin = null;
			this.m_FirstBurstThresholdLvl.EntryQuantizer = null;
			this.m_FirstBurstThresholdLvl.FormatString = "{0:A5}W";
			this.m_FirstBurstThresholdLvl.FormattedValue = "1.0000 mW";
			this.m_FirstBurstThresholdLvl.InternalUnit = default(AntennaAmplitudeUnit);
			this.m_FirstBurstThresholdLvl.Key = "";
			this.m_FirstBurstThresholdLvl.NanAllowed = false;
			this.m_FirstBurstThresholdLvl.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_FirstBurstThresholdLvl, null);
			this._scpiExtender.SetScpiQuery(this.m_FirstBurstThresholdLvl, null);
			// 
			// m_IFBW
			// 
			this.m_IFBW.CustomerVisible = true;
			this.m_IFBW.DisabledErrorMessage = "";
			this.m_IFBW.DisplayName = "";
			this.m_IFBW.DynamicMax = null;
			this.m_IFBW.DynamicMin = null;
			this.m_IFBW.EntryQuantizer = null;
			this.m_IFBW.FormatString = "{0:A5}Hz";
			this.m_IFBW.FormattedValue = "0.0000 Hz";
			this.m_IFBW.Key = "freq";
			this.m_IFBW.NanAllowed = false;
			this.m_IFBW.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_IFBW, null);
			this._scpiExtender.SetScpiQuery(this.m_IFBW, null);
			// 
			// m_NumOfSlotsInTrace
			// 
			this.m_NumOfSlotsInTrace.CustomerVisible = true;
			this.m_NumOfSlotsInTrace.DisabledErrorMessage = "";
			this.m_NumOfSlotsInTrace.DisplayName = "";
			this.m_NumOfSlotsInTrace.EntryQuantizer = null;
			this.m_NumOfSlotsInTrace.FormatString = "{0:D}";
			this.m_NumOfSlotsInTrace.FormattedValue = "0";
			this.m_NumOfSlotsInTrace.Key = "";
			this.m_NumOfSlotsInTrace.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_NumOfSlotsInTrace, null);
			this._scpiExtender.SetScpiQuery(this.m_NumOfSlotsInTrace, null);
			// 
			// m_MeanPower
			// 
			this.m_MeanPower.CustomerVisible = true;
			this.m_MeanPower.DefaultValue = ( (double)( -999 ));
			this.m_MeanPower.DisabledErrorMessage = "";
			this.m_MeanPower.DisplayName = "";
			this.m_MeanPower.DynamicMax = null;
			this.m_MeanPower.DynamicMin = null;
			this.m_MeanPower.EntryQuantizer = null;
			this.m_MeanPower.FormatString = "{0:A5}dBm";
			this.m_MeanPower.FormattedValue = "-999.00 dBm";
			this.m_MeanPower.InternalUnit = default(AntennaAmplitudeUnit);
			this.m_MeanPower.Key = "";
			this.m_MeanPower.MaxValue = ( (double)( 999 ));
			this.m_MeanPower.MinValue = ( (double)( -999 ));
			this.m_MeanPower.NanAllowed = false;
			this.m_MeanPower.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_MeanPower, null);
			this._scpiExtender.SetScpiQuery(this.m_MeanPower, null);
			this.m_MeanPower.Value = ( (double)( -999 ));
			// 
			// m_BurstWidthTime
			// 
			this.m_BurstWidthTime.CustomerVisible = true;
			this.m_BurstWidthTime.DisabledErrorMessage = "";
			this.m_BurstWidthTime.DisplayName = "";
			this.m_BurstWidthTime.DynamicMax = null;
			this.m_BurstWidthTime.DynamicMin = null;
			this.m_BurstWidthTime.EntryQuantizer = null;
			this.m_BurstWidthTime.FormatString = "{0:A3}s";
			this.m_BurstWidthTime.FormattedValue = "0.00 s";
			this.m_BurstWidthTime.Key = "";
			this.m_BurstWidthTime.NanAllowed = false;
			this.m_BurstWidthTime.SaveRecallType = 0;
			this._scpiExtender.SetScpiCommand(this.m_BurstWidthTime, null);
			this._scpiExtender.SetScpiQuery(this.m_BurstWidthTime, null);
		}
		#endregion

		#region non-DS
		private void InitializeComponentOutsideDesigner()
		{
			// Builds the filter-shape choice with two members, FlatTop at index 0 and Gaussian at
			// index 1.
			this.m_IFFilterShape = new EnumParameter<BriroDor.MAC.PhysicsEnums.RBWType>(false, null);
			this.m_IFFilterShape.Members.Add(new EnumMemberInfo(((object)(BriroDor.MAC.PhysicsEnums.RBWType.FlatTop)), "Flattop", "FLATtop", 0, true, true));
			this.m_IFFilterShape.Members.Add(new EnumMemberInfo(((object)(BriroDor.MAC.PhysicsEnums.RBWType.Gaussian)), "Gaussian", "GAUSsian", 1, true, true));
			this.m_IFFilterShape.DefaultValue = (object)(BriroDor.MAC.PhysicsEnums.RBWType.FlatTop);
			// Value is copied from DefaultValue, so a new factory starts at FlatTop.
			this.m_IFFilterShape.Value = m_IFFilterShape.DefaultValue;
			this.m_IFFilterShape.SaveRecallType = 0;
		}

		/// <summary>
		/// Sets the save/recall keys and types of the result parameters.
		/// </summary>
		private void ConfigureComponent()
		{
			// This replaces the "freq" key that InitializeComponent gave m_IFBW, so keys must be
			// assigned after that method runs.
			this.m_IFBW.Key = "PVT_IFBW";
			this.m_IFBW.SaveRecallType = 0;
			this.m_IFFilterShape.Key = "PVT_IFFilterShape";
			this.m_IFFilterShape.SaveRecallType = 0;
			this.m_DisplayStartPoint.Key = "PVT_DisplayStartPoint";
			this.m_DisplayStartPoint.SaveRecallType = 0;
			this.m_MaxPwr.Key = "PVT_MaxPwr";
			this.m_MaxPwr.SaveRecallType = 0;
			this.m_CurrentMaxPwr.Key = "PVT_CurrentMaxPwr";
			this.m_CurrentMaxPwr.SaveRecallType = 0;
			this.m_CurrentMinPwr.Key = "PVT_CurrentMinPwr";
			this.m_CurrentMinPwr.SaveRecallType = 0;
			this.m_CurrentRefPwr.Key = "PVT_CurrentRefPwr";
			this.m_CurrentRefPwr.SaveRecallType = 0;
			this.m_PowerRef.Key = "PVT_PowerRef";
			this.m_PowerRef.SaveRecallType = 0;
			this.m_FirstBurstStartPoint.Key = "PVT_FirstBurstStartPoint";
			this.m_FirstBurstStartPoint.SaveRecallType = 0;
			this.m_FirstBurstStopPoint.Key = "PVT_FirstBurstStopPoint";
			this.m_FirstBurstStopPoint.SaveRecallType = 0;
			this.m_FirstBurstWidthTime.Key = "PVT_FirstBurstWidthTime";
			this.m_FirstBurstWidthTime.SaveRecallType = 0;
			this.m_FirstBurstThresholdLvl.Key = "PVT_FirstBurstThresholdLvl";
			this.m_FirstBurstThresholdLvl.SaveRecallType = 0;
			// Keys use "First" where the field names use "1st".
			this.m_1stErrorPoint.Key = "PVT_FirstErrorPoint";
			this.m_1stErrorPoint.SaveRecallType = 0;
			this.m_1stErrorTime.Key = "PVT_FirstErrorTime";
			this.m_1stErrorTime.SaveRecallType = 0;
			this.m_CaptureTime.Key = "PVT_CaptureTime";
			this.m_CaptureTime.SaveRecallType = 0;
			this.m_NumOfRegionsInTrace.Key = "PVT_NumOfRegionsInTrace";
			this.m_NumOfRegionsInTrace.SaveRecallType = 0;
			this.m_NumOfSlotsInTrace.Key = "PVT_NumOfSlotsInTrace";
			this.m_NumOfSlotsInTrace.SaveRecallType = 0;
			this.m_MeanPower.Key = "PVT_MeanPower";
			this.m_MeanPower.SaveRecallType = 0;
			this.m_BurstWidthTime.Key = "PVT_BurstWidthTime";
			this.m_BurstWidthTime.SaveRecallType = 0;
		}
		
		#endregion
	}
}
