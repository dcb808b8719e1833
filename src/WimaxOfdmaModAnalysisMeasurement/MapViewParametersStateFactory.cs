/*
 * Holds per-burst map data for the map view: integer lists, a subchannel count and a collision
 * flag. InitializeComponent creates the objects with empty keys and no SCPI binding.
 * InitializeDataObjects then assigns their keys, so it must run second.
 */
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	[System.ComponentModel.DesignerCategory("")]
	public class MapViewParametersStateFactory : BriroDor.Application.StateFactoryBase
	{
		public MapViewParametersStateFactory()
		{
			InitializeComponent();
			InitializeDataObjects();
		}

		private Keysight.SA.Data.IListParameter m_MapBurstActualLengthList;
		private Keysight.SA.Data.IListParameter m_MapBurstSymbolList;
		private Keysight.SA.Data.IListParameter m_MapBurstSubchannelList;
		
		private Keysight.SA.Data.IIntParameter m_MapZoneNumSubchannel;
		private Keysight.SA.Data.IListParameter m_MapBurstIndexList;

		private Keysight.SA.Data.IListParameter m_MapBurstCollidedSubchList;
		private Keysight.SA.Data.IListParameter m_MapBurstCollidedSymList;

		private Keysight.SA.Data.IBooleanParameter m_IsMapCollided;

		private Keysight.SA.Data.IIntParameter dummyIntParameter;
		

		/// <summary>
		/// Every list uses dummyIntParameter as its element type, and all SCPI commands and queries
		/// are set to null. Only m_IsMapCollided is hidden from the user and saved with the state.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_MapBurstActualLengthList = new Keysight.SA.Data.ListParameter();
			this.dummyIntParameter = new Keysight.SA.Data.IntParameter();
			this.m_MapBurstSymbolList = new Keysight.SA.Data.ListParameter();
			this.m_MapBurstSubchannelList = new Keysight.SA.Data.ListParameter();
			this.m_MapZoneNumSubchannel = new Keysight.SA.Data.IntParameter();
			this.m_MapBurstCollidedSubchList = new Keysight.SA.Data.ListParameter();
			this.m_MapBurstCollidedSymList = new Keysight.SA.Data.ListParameter();
			this.m_IsMapCollided = new Keysight.SA.Data.BooleanParameter();
			// 
			// m_MapBurstActualLengthList
			// 
			this.m_MapBurstActualLengthList.CustomerVisible = true;
			this.m_MapBurstActualLengthList.DisabledErrorMessage = "";
			this.m_MapBurstActualLengthList.DisplayName = "";
			this.m_MapBurstActualLengthList.ElementType = this.dummyIntParameter;
			this.m_MapBurstActualLengthList.FormatProvider = null;
			this.m_MapBurstActualLengthList.FormattedValue = "ListValue";
			this.m_MapBurstActualLengthList.Key = "";
			this.m_MapBurstActualLengthList.MaxLength = 0;
			this.m_MapBurstActualLengthList.MaxLengthErrorMessage = "";
			this.m_MapBurstActualLengthList.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.m_MapBurstActualLengthList, null);
			this._scpiExtender.SetScpiQuery(this.m_MapBurstActualLengthList, null);
			// 
			// dummyIntParameter
			// 
			this.dummyIntParameter.CustomerVisible = true;
			this.dummyIntParameter.DisabledErrorMessage = "";
			this.dummyIntParameter.DisplayName = "";
			this.dummyIntParameter.EntryQuantizer = null;
			this.dummyIntParameter.FormatString = "{0:D}";
			this.dummyIntParameter.FormattedValue = "0";
			this.dummyIntParameter.Key = "MapParameterDummyIntParameter";
			this.dummyIntParameter.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.dummyIntParameter, null);
			this._scpiExtender.SetScpiQuery(this.dummyIntParameter, null);
			// 
			// m_MapBurstSymbolList
			// 
			this.m_MapBurstSymbolList.CustomerVisible = true;
			this.m_MapBurstSymbolList.DisabledErrorMessage = "";
			this.m_MapBurstSymbolList.DisplayName = "";
			this.m_MapBurstSymbolList.ElementType = this.dummyIntParameter;
			this.m_MapBurstSymbolList.FormatProvider = null;
			this.m_MapBurstSymbolList.FormattedValue = "ListValue";
			this.m_MapBurstSymbolList.Key = "";
			this.m_MapBurstSymbolList.MaxLength = 0;
			this.m_MapBurstSymbolList.MaxLengthErrorMessage = "";
			this.m_MapBurstSymbolList.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.m_MapBurstSymbolList, null);
			this._scpiExtender.SetScpiQuery(this.m_MapBurstSymbolList, null);
			// 
			// m_MapBurstSubchannelList
			// 
			this.m_MapBurstSubchannelList.CustomerVisible = true;
			this.m_MapBurstSubchannelList.DisabledErrorMessage = "";
			this.m_MapBurstSubchannelList.DisplayName = "";
			this.m_MapBurstSubchannelList.ElementType = this.dummyIntParameter;
			this.m_MapBurstSubchannelList.FormatProvider = null;
			this.m_MapBurstSubchannelList.FormattedValue = "ListValue";
			this.m_MapBurstSubchannelList.Key = "";
			this.m_MapBurstSubchannelList.MaxLength = 0;
			this.m_MapBurstSubchannelList.MaxLengthErrorMessage = "";
			this.m_MapBurstSubchannelList.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.m_MapBurstSubchannelList, null);
			this._scpiExtender.SetScpiQuery(this.m_MapBurstSubchannelList, null);
			// 
			// m_MapZoneNumSubchannel
			// 
			this.m_MapZoneNumSubchannel.CustomerVisible = true;
			this.m_MapZoneNumSubchannel.DisabledErrorMessage = "";
			this.m_MapZoneNumSubchannel.DisplayName = "";
			this.m_MapZoneNumSubchannel.EntryQuantizer = null;
			this.m_MapZoneNumSubchannel.FormatString = "{0:D}";
			this.m_MapZoneNumSubchannel.FormattedValue = "0";
			this.m_MapZoneNumSubchannel.Key = "";
			this.m_MapZoneNumSubchannel.MinValue = 0;
			this.m_MapZoneNumSubchannel.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.m_MapZoneNumSubchannel, null);
			this._scpiExtender.SetScpiQuery(this.m_MapZoneNumSubchannel, null);
			// 
			// m_MapBurstCollidedSubchList
			// 
			this.m_MapBurstCollidedSubchList.CustomerVisible = true;
			this.m_MapBurstCollidedSubchList.DisabledErrorMessage = "";
			this.m_MapBurstCollidedSubchList.DisplayName = "";
			this.m_MapBurstCollidedSubchList.ElementType = this.dummyIntParameter;
			this.m_MapBurstCollidedSubchList.FormatProvider = null;
			this.m_MapBurstCollidedSubchList.FormattedValue = "ListValue";
			this.m_MapBurstCollidedSubchList.Key = "";
			this.m_MapBurstCollidedSubchList.MaxLength = 0;
			this.m_MapBurstCollidedSubchList.MaxLengthErrorMessage = "";
			this.m_MapBurstCollidedSubchList.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.m_MapBurstCollidedSubchList, null);
			this._scpiExtender.SetScpiQuery(this.m_MapBurstCollidedSubchList, null);

			this.m_MapBurstCollidedSymList.CustomerVisible = true;
			this.m_MapBurstCollidedSymList.DisabledErrorMessage = "";
			this.m_MapBurstCollidedSymList.DisplayName = "";
			this.m_MapBurstCollidedSymList.ElementType = this.dummyIntParameter;
			this.m_MapBurstCollidedSymList.FormatProvider = null;
			this.m_MapBurstCollidedSymList.FormattedValue = "ListValue";
			this.m_MapBurstCollidedSymList.Key = "";
			this.m_MapBurstCollidedSymList.MaxLength = 0;
			this.m_MapBurstCollidedSymList.MaxLengthErrorMessage = "";
			this.m_MapBurstCollidedSymList.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this._scpiExtender.SetScpiCommand(this.m_MapBurstCollidedSymList, null);
			this._scpiExtender.SetScpiQuery(this.m_MapBurstCollidedSymList, null);

			// 
			// m_IsMapCollided
			// 
			this.m_IsMapCollided.CustomerVisible = false;
			this.m_IsMapCollided.DisabledErrorMessage = "";
			this.m_IsMapCollided.DisplayName = "";
			this.m_IsMapCollided.FormatProvider = null;
			this.m_IsMapCollided.FormattedValue = "Off";
			this.m_IsMapCollided.Key = "";
			this.m_IsMapCollided.SaveRecallType = Keysight.SA.Data.SaveRecallType.All;
			this._scpiExtender.SetScpiCommand(this.m_IsMapCollided, null);
			this._scpiExtender.SetScpiQuery(this.m_IsMapCollided, null);
			this.m_IsMapCollided.Value = false;
			this.m_IsMapCollided.WrapAround = true;
		}

		private void	 InitializeDataObjects()
		{
			this.m_MapBurstActualLengthList.Key = "MapBurstActualLengthList";
			this.m_MapBurstSymbolList.Key = "MapBurstSymbolList";
			this.m_MapBurstSubchannelList.Key = "MapBurstSubchannelList";
			this.m_MapZoneNumSubchannel.Key = "MapZoneNumSubchannel";
			this.m_MapBurstCollidedSubchList.Key = "MapBurstCollidedSubchList";
			this.m_MapBurstCollidedSymList.Key = "MapBurstCollidedSymbolList";
			this.m_IsMapCollided.Key = "IsMapCollided";
			// The burst index list is created here, so its only settings are its key, its save
			// type and its element type.
			this.m_MapBurstIndexList = new Keysight.SA.Data.ListParameter();
			this.m_MapBurstIndexList.Key = "MapBurstIndexList";
			this.m_MapBurstIndexList.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
			this.m_MapBurstIndexList.ElementType = this.dummyIntParameter;
		}
	}
}
