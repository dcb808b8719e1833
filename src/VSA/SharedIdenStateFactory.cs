/*
 * Creates the four shared iDEN demodulation parameters (color code, modulation format, slot format
 * and carrier configuration), each keyed by a NameStringSharedIden name, given a default value and
 * saved with StateGroup scope. The constructor then registers their SCPI commands with an empty
 * node. The static SharingCollection maps the same four keys to the same suffixes under
 * "[:SENSe]:RADio:IDEN".
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;

using Keysight.SA.Application;
using Keysight.SA.Data;

using BriroDor.Measurements.VSA;


namespace BriroDor.Measurements.VSA
{
	#region State Type Factory

	[DesignerCategory("")]
	public class SharedIdenStateFactory : VsaStateFactoryBase
	{
		#region Fields

		private IIntParameter _ColorCode;
		private IEnumParameter _ModType;
		private IEnumParameter _SlotFormat;
		private IEnumParameter _CarrierConfig;
		#endregion	// End of Fields

		#region Constructor

		/// <summary>
		/// Unlike RecordStateFactory, no measurement is passed to the base; only the name
		/// "NameStringSharedIden" is.
		/// </summary>
		public SharedIdenStateFactory()
			  : base("NameStringSharedIden")
		{
			 // The properties are set through explicit interface casts. The color code is limited
			 // to 0 through 95 and starts at 0.
			 _ColorCode = new Keysight.SA.Data.IntParameter();
			((ISetting)this._ColorCode).Key = NameStringSharedIden.ColorCode;
			((IDataObject)this._ColorCode).DisplayName = "Color Code";
			((INumericParameter<int>)this._ColorCode).MinValue = 0;
			((INumericParameter<int>)this._ColorCode).MaxValue = 95;
			((IParameter<int>)this._ColorCode).DefaultValue = 0;
			((IParameter<int>)this._ColorCode).Value = ((IParameter<int>)this._ColorCode).DefaultValue;
			this._ColorCode.SaveRecallType = SaveRecallScopeType.StateGroup;
			// Enum defaults are assigned as boxed objects through IDataObject, then copied into
			// Value.
			this._ModType = new Keysight.SA.Data.EnumParameter<IdenFormat>(true, (Keysight.SA.Data.EnumDisplayNameDelegate)null);
			((Keysight.SA.Data.ISetting)this._ModType).Key = NameStringSharedIden.ModType;
			((Keysight.SA.Data.IDataObject)this._ModType).DefaultValue = (object)IdenFormat.QAM16;
			((Keysight.SA.Data.IDataObject)this._ModType).Value = ((Keysight.SA.Data.IDataObject)this._ModType).DefaultValue;
			
			this._ModType.SaveRecallType = SaveRecallScopeType.StateGroup;
			this._SlotFormat = new Keysight.SA.Data.EnumParameter<IdenSlotFormat>(true, (Keysight.SA.Data.EnumDisplayNameDelegate)null);
			((Keysight.SA.Data.ISetting)this._SlotFormat).Key = NameStringSharedIden.SlotFormat;
			((Keysight.SA.Data.IDataObject)this._SlotFormat).DefaultValue = (object)IdenSlotFormat.InRes;
			((Keysight.SA.Data.IDataObject)this._SlotFormat).Value = ((Keysight.SA.Data.IDataObject)this._SlotFormat).DefaultValue;

			this._SlotFormat.SaveRecallType = SaveRecallScopeType.StateGroup;
			// The carrier configuration starts at W25kHz.
			this._CarrierConfig = new Keysight.SA.Data.EnumParameter<WidenCarrierConfig>(true, (Keysight.SA.Data.EnumDisplayNameDelegate)null);
			((Keysight.SA.Data.ISetting)this._CarrierConfig).Key = NameStringSharedIden.CarrierConfig;
			((Keysight.SA.Data.IDataObject)this._CarrierConfig).DefaultValue = (object)WidenCarrierConfig.W25kHz;
			((Keysight.SA.Data.IDataObject)this._CarrierConfig).Value = ((Keysight.SA.Data.IDataObject)this._CarrierConfig).DefaultValue;
			this._CarrierConfig.SaveRecallType = SaveRecallScopeType.StateGroup;
			// An empty node is passed, so only the suffixes given in SetupScpiCommand are supplied
			// here. The "[:SENSe]:RADio:IDEN" prefix is used only in SharingCollection.
			SetupScpiCommand ("");
		}
		#endregion	// End of Constructor

		#region Share

		/// <summary>
		/// The suffixes match those in SetupScpiCommand one-for-one: CCODe, SLOT, FORMat and
		/// WCARrier.
		/// </summary>
		public static NameValueCollection SharingCollection ()
		{
			string node = MyShareNode;
			NameValueCollection coll = new NameValueCollection ();
			//
			MyShare (coll, NameStringSharedIden.ColorCode, node, ":CCODe");
			MyShare (coll, NameStringSharedIden.SlotFormat, node, ":SLOT");
			MyShare (coll, NameStringSharedIden.ModType, node, ":FORMat");
			MyShare (coll, NameStringSharedIden.CarrierConfig, node, ":WCARrier");
			//
			return coll;
		}
		#endregion

		#region SCPI Commands

		protected void SetupScpiCommand (string node)
		{
			MyScpiCommand (_ColorCode, node, ":CCODe");
			MyScpiCommand (_ModType, node, ":FORMat");
			MyScpiCommand (_SlotFormat, node, ":SLOT");

			MyScpiCommand (_CarrierConfig, node, ":WCARrier");
		}		// End of SetupScpiCommand


		#endregion

		#region Constants

		/// <summary>
		/// In SCPI notation the brackets mark :SENSe as an optional node.
		/// </summary>
		private static readonly string MyShareNode = "[:SENSe]:RADio:IDEN";
		#endregion
	}
	#endregion	// End of State Type Factory
}
