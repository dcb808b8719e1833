/*
 * Downlink settings for the LteTdd3Advanced model: LinkParam plus reference signal,
 * synchronization and PRS values, and one object per downlink channel. The file imports
 * LteTdd2Advanced, but DlSch and Hi still bind to this namespace's Ch_DLSCH and Ch_HI, because
 * types of the enclosing namespace are found before those brought in by using directives. The
 * [XmlIgnore] properties return those same channel objects through IParam, IDci and IHiParam, so
 * interface callers need not know the concrete classes.
 */
using System;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;
using BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	[Serializable]
	public class DownlinkParam : LinkParam, IAdvancedDownlinkParam, IDownlinkParam
	{
		#region Public Properties
		public bool RefSigState { get; set; }
		public decimal RefSigPower { get; set; }
		public PDSCHCellSpecificRatio CellSpecificRatio { get; set; }
		public decimal RSTP { get; set; }
		public decimal OSTP { get; set; }
		public bool PschState { get; set; }
		public decimal PschPower { get; set; }
		public bool SschState { get; set; }
		public decimal SschPower { get; set; }
		public SSTransmitAntennaPort SSTransAntennaPort { get; set; }
		public bool PRSState { get; set; }
		public TransmissionBandwidth PRSBandwidth { get; set; }
		public decimal PRSPower { get; set; }
		public decimal PRSConfigurationIndex { get; set; }
		public PRSNumOfConsecutiveDLSubframesType PRSNumberOfConsecutiveDLSubframes { get; set; }
		public Ch_MCH Mch { get; set; }
		public Ch_BCH Bch { get; set; }
		public Ch_DLSCH[] DlSch { get; set; }
		public Ch_DCI Dci { get; set; }
		public Ch_CFI Cfi { get; set; }
		public Ch_HI Hi { get; set; }
		#endregion

		#region Internal Properties
		[XmlIgnore]
		public IParam CfiInternal
		{
			get { return Cfi; }
		}

		[XmlIgnore]
		public IDci DciInternal
		{
			get { return Dci; }
		}

		[XmlIgnore]
		public IParam BchInternal
		{
			get { return Bch; }
		}

		[XmlIgnore]
		public IHiParam HiInternal
		{
			get { return Hi; }
		}

		/// <summary>
		/// DlSch is returned as IParam[] through array covariance, so this is the same array, not a
		/// copy; storing an IParam that is not a Ch_DLSCH through this view throws
		/// ArrayTypeMismatchException.
		/// </summary>
		[XmlIgnore]
		public IParam[] DlSchInternal
		{
			get { return DlSch; }
		}
		#endregion
	}
}
