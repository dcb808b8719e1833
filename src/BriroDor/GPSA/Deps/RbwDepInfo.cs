using System;
using System.Diagnostics;
using System.Collections;
using System.Linq;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// RBW dependency service.
	/// 
	/// State in: SPAN, FSPAN, RBWX, SPANRBWRATIO, EMCSTD, FREQCENTER
	/// 
    /// </summary>
    /// 
    public class RbwDepInfo : DataObjDepInfo
    {

        #region instance variables

        private IBooleanParameter _rbwMode;
        private IFrequencyParameter _rbw;
        private IFrequencyParameter _rbwx;
        private IFrequencyParameter _span;
        private IDoubleParameter _spanRatio;
        private IEnumParameter _rbwShape;
        private IEnumParameter _rbwFilterBW;
        private IFrequencyParameter _centerFreq;
        private IEnumParameter _emcStd;
        private IBooleanParameter _emcStdMonitor;
        private IBooleanParameter _escTrackingEnabled;
        private IFrequencyParameter _rbwSavedWbw;
        private IBooleanParameter _wideBandwidth;

		// Used to determine whether to set MeasUncal status bit
		private bool _uncal = false;
        private IMessageService _messageService;

        private double[] _rbw3dBTable;
        private double[] _rbw6dBTable;
        private double[] _rbwNoiseTable;
        private double[] _rbwImpulseTable;
        private double[] _rbwFlattopTable;
        private double[] _rbwChannelTable;

        #endregion instance variables

        private double RbwValue
        {
            get { return _rbw.Value; }
            // This writes the shared parameter directly. Adjust works on LocalRbwValue and commits
            // it through this setter only once, at the end.
            set { _rbw.Value = value;}
        }

        #region properties
        //Used to set new value during transaction
        private double LocalRbwValue { get; set; }
        
        #endregion

        public RbwDepInfo(IDataDictionary info)
            : base(info["Resolution Band Width"], info, _superiors)
		{
		    _rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
		    _rbwx = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
		    _rbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
		    _span = _data.SafeGet<IFrequencyParameter>("Span");
		    _spanRatio = _data.SafeGet<IDoubleParameter>("Span Rbw Ratio");
		    _rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
		    _rbwFilterBW = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
		    _centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
		    _emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
		    _emcStdMonitor = _data.SafeGet<IBooleanParameter>(BriroDor.Names.EmcStandardMonitor);
            _escTrackingEnabled = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            // This is looked up only if it exists, but FirstChange asserts that it is present and
            // the code dereferences it without a check.
            _rbwSavedWbw = _data.SafeGetIfExists<IFrequencyParameter>("RbwSavedWbw");
		    _wideBandwidth = _data.SafeGetIfExists<IBooleanParameter>("WideBandwidth");

            // Save off the RBW Tables from the Platform Database.
            // We don't use the EntryQuantizer directly because it is a read-only quantizer, so we can't set it.
            // Note that you can set the entry quantizer value directly via the IParameter.Value member.
            // We don't use the Physics Register because it won't have updated if we have a state adjustment
            // further up the stepping chain.
            Hashtable platformDb = (Hashtable)_data.SafeGet<Hashtable>("PlatformDatabase");
            // The 3dB table is the shared index reference for all the Gaussian tables.
            _rbw3dBTable = (double[])platformDb["RbwSetTenPercent"];
            _rbw6dBTable = (double[])platformDb["RbwSixdBTable"];
            _rbwNoiseTable = (double[])platformDb["RbwNoiseTable"];
            _rbwImpulseTable = (double[])platformDb["RbwImpulseTable"];
            _rbwFlattopTable = (double[])platformDb["RbwFlattopTable"];
            _rbwChannelTable = (double[])platformDb["RbwChannelTable"];

			// Get the MessageService.
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();


            ConnectDataTouchedEvent();

        }

        // OnPersonalityStart
        //-------------------
        //
        public override void FirstChange()	// see also Adjust()
        {
            Debug.Assert(_rbwMode != null);
            Debug.Assert(_rbwx != null);
            Debug.Assert(_span != null);
            Debug.Assert(_spanRatio != null);
            Debug.Assert(_rbwShape != null);
            Debug.Assert(_rbwFilterBW != null);
            Debug.Assert(_emcStd != null);
            Debug.Assert(_emcStdMonitor != null);
            Debug.Assert(_rbwSavedWbw != null);
            Debug.Assert(_wideBandwidth != null);

            // RbwMode is forced off here, so the first pass treats the stored RBW as a manual
            // entry and derives RBWx from it.
            _rbwMode.Value = false; // Disable Coupled Mode on driving resymc. Rbw data object gets updated with that change so manually setting to false.
            LocalRbwValue = RbwValue;   // Can be useful value for next dep

			//Rbw shold be updated only when the span value changes.
			SyncRbwToRbwX();
            AdjustDisplayFormat(LocalRbwValue);
            RbwValue = LocalRbwValue;   // Useful to downstream dependents

			CheckMeasUncalforSteppedTg();
            // Limiting RBW value for SB mode
            CheckLimitforSteppedBucket();
        }

        // Adjust
        //-------
        //
        public override void Adjust()
        {
            // Grab the current value.
            LocalRbwValue = RbwValue;
            double originalValue = LocalRbwValue;

            // This must run before the coupling logic. It installs the quantizers and limits for
            // the current shape, filter bandwidth and EMC mode, and the later snapping relies on
            // them.
            SelectRbwEntryQuantizer();

			// When we change between WBW and Normal, we need to update the RBWx to match.  Fake that 
			// we've changed the RBWx, then proceed normally.
            if (WideBandwidthDepInfo.HasWideBandwidthChanged(Instigator, _data))
            {
                // On a wide-bandwidth toggle, the RBW saved by the previous mode is restored, and
                // the current RBW is stored in its place. Toggling back and forth therefore swaps
                // the two values rather than losing one.
                LocalRbwValue = _rbwSavedWbw.Value;
                _rbwSavedWbw.Value = originalValue;
                // This compares the enum's string form with "Off", while other places compare
                // against EmcStandard.Off. Renaming the enum member would change the result of
                // this test.
                if (_emcStd.Value.ToString() != "Off")
                {
                    // Under an EMC standard, RBWx is re-derived from the restored RBW so the pair
                    // matches the new table set.
                    SetRbwToRbwxForEmi(_data);
                }
            }
			

            if (_rbwMode.Value)	// Coupled mode is enabled
            {
                if ((EmcStandard)_emcStd.Value == EmcStandard.Cispr)
                {
                    // The CISPR coupled RBW depends on center frequency. It is 200 Hz below 150
                    // kHz, 9 kHz up to 30 MHz, 120 kHz up to 1 GHz, and 1 MHz above that. The band
                    // edges at 150 kHz and 30 MHz fall into the lower band.
                    if (_centerFreq.Value < 150000.0)
                        LocalRbwValue = 200.0;
                    else if (_centerFreq.Value >= 150000.0 && _centerFreq.Value <= 30000000.0)
                        LocalRbwValue = 9000.0;
                    else if (_centerFreq.Value > 30000000.0 && _centerFreq.Value <= 1000000000.0)
                        LocalRbwValue = 120000.0;
                    else if (_centerFreq.Value > 1000000000.0)
                        LocalRbwValue = 1000000.0;
                    SetRbwToRbwxForEmi(_data);
                }
                else if ((EmcStandard)_emcStd.Value == EmcStandard.Mil)
                {
                    // The MIL coupled RBW steps by decade with center frequency, from 10 Hz below
                    // 1 kHz up to 1 MHz above 1 GHz.
                    if (_centerFreq.Value < 1000.0)
                        LocalRbwValue = 10.0;
                    else if (_centerFreq.Value >= 1000.0 && _centerFreq.Value < 10000.0)
                        LocalRbwValue = 100.0;
                    else if (_centerFreq.Value >= 10000.0 && _centerFreq.Value < 150000.0)
                        LocalRbwValue = 1000.0;
                    else if (_centerFreq.Value >= 150000.0 && _centerFreq.Value <= 30000000.0)
                        LocalRbwValue = 10000.0;
                    else if (_centerFreq.Value > 30000000.0 && _centerFreq.Value <= 1000000000.0)
                        LocalRbwValue = 100000.0;
                    else
                        LocalRbwValue = 1000000.0;
                    SetRbwToRbwxForEmi(_data);
                }
                else if (_span.Value != 0.0)               // Span Cpld RBW.
                {
                    // For example, a 10 MHz span with a ratio of 100 gives an RBWx of 100 kHz. If
                    // the ratio is 0, the division yields infinity, which the 3 MHz cap then
                    // limits.
                    double nextValue = _span.Value / _spanRatio.Value;
                    _rbwx.Value = Math.Min(3000000.0, nextValue);   // Max RBWx is 3 MHz
                    SyncRbwxToRbw();
                }
            }
            else	// Not coupled mode.  Set the non-default RBW Shape
            {
                // When the EMC monitor is on, the entered RBW drives RBWx. When it is off, RBWx
                // drives the RBW.
                if (_emcStdMonitor.Value == true)	// EMI is On
                {
                    if ((EmcStandard)_emcStd.Value != EmcStandard.Off)
                    {
                        SetRbwxToRbwForEmi(_data);
                    }
                    else
                    {
                        SyncRbwxToRbw();
                    }
                }
                else
                {
                    if ((EmcStandard)_emcStd.Value != EmcStandard.Off)
                    {
                        SetRbwToRbwxForEmi(_data);
                    }
                    else
                    {
                        SyncRbwToRbwX();
                    }
                }
            }

            // Adjust displayed RBW to t64 length and update the element.			
            AdjustDisplayFormat(LocalRbwValue);
            // The parameter is written once at the end, so downstream dependents see only the
            // final, consistent value and not any intermediate one.
            RbwValue = LocalRbwValue;

			CheckMeasUncalforSteppedTg();

            // Limiting RBW value for SB mode
            CheckLimitforSteppedBucket();
        }

		private void AdjustDisplayFormat(double rbwValue)
		{
			// Display format controlled by element (Enf, etc) and FormatString (short or long units)
			// The enum is not used unless it is factory specific or port 0, thus we may get asked a factory
			//  specific names here
			if ((EmcStandard)_emcStd.Value != EmcStandard.Off
				&& (_wideBandwidth.Value != true))
			{
				if ((EmcStandard)_emcStd.Value == EmcStandard.Mil)
                    _rbw.FormatString = "{0:A1}Hz";
                else
                {
                    // Under CISPR, only the 120 kHz step gets two digits of display resolution;
                    // other EMC values use one digit.
                    if (rbwValue == 120000)
                        _rbw.FormatString = "{0:A2}Hz";
                    else
                        _rbw.FormatString = "{0:A1}Hz";
                }
            }   

            else if (((RbwShape)_rbwShape.Value == RbwShape.Gaussian)
                && ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G3db)
                || (RbwShape)_rbwShape.Value == RbwShape.Rrc)
            {
                // For Gaussian 3dB or RRC shapes, values of 4 MHz and above use the shorter
                // format.
                if (rbwValue >= 4000000.0)
                    _rbw.FormatString = "{0:A1}Hz";
                else
					_rbw.FormatString = "{0:A2}Hz";

			}
			else
			{
				_rbw.FormatString = "{0:A3}Hz";
			}
        }


		/// <summary>
		/// Set RBW and RBWx based on their current relationship. Tweak RBW value as necessary so
		/// they match up.
		/// 
		/// For CISPR or MIL, the correct unquantized RBW values are indexed directly. RBWx is snapped to
		/// the closest value in the 3dB table.
		/// </summary>
		void SyncRbwToRbwX()
        {
            if ((EmcStandard)_emcStd.Value != EmcStandard.Off)
            {
                SetRbwToRbwxForEmi(_data);
            }
            else if ((RbwShape)_rbwShape.Value == RbwShape.Gaussian)	// Gaussian
            {
			    int index = 0;
				if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G3db)   // 3dB BW mode
					index = RbwStepProvider.GetIndexOfRbwTable(_rbw3dBTable, LocalRbwValue);
				else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G6db)	// 6dB BW mode
					index = RbwStepProvider.GetIndexOfRbwTable(_rbw6dBTable, LocalRbwValue);
				else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.Noise)	// Noise BW mode
					index = RbwStepProvider.GetIndexOfRbwTable(_rbwNoiseTable, LocalRbwValue);
				else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.Impulse)	// Impulse BW mode
					index = RbwStepProvider.GetIndexOfRbwTable(_rbwImpulseTable, LocalRbwValue);
				SetRbwToRbwX(index);
			}
			else if ((RbwShape)_rbwShape.Value == RbwShape.Rrc)	// RRC
			{
				LocalRbwValue = _rbw.EntryQuantizer.AdjustValue(LocalRbwValue);
				_rbwx.Value = LocalRbwValue;
			}
			else if ((RbwShape)_rbwShape.Value == RbwShape.Channel)	// Channel BW
			{
				LocalRbwValue = _rbw.EntryQuantizer.AdjustValue(LocalRbwValue);
				_rbwx.Value = LocalRbwValue;
			}
		}

		// Depending on the RBW shape and filter BW, the RBWx may need to be adjusted to match the current
		//  RBW value.  RBWx may be quantized coarsely, so use the index of RBW to index RBWx directly.
        void SyncRbwxToRbw()
		{
            if ((EmcStandard)_emcStd.Value != EmcStandard.Off)
            {
                SetRbwxToRbwForEmi(_data);
            }
            else if ((RbwShape)_rbwShape.Value == RbwShape.Gaussian)	// Gaussian
			{
			    int index = 0;
				// Every Gaussian filter-bandwidth table is indexed by the position of RBWx in the
				// 3dB table. The 6dB, noise and impulse tables must stay position-aligned with the
				// 3dB table.
				index = RbwStepProvider.GetIndexOfRbwTable(_rbw3dBTable, _rbwx.Value);	// Use this to index RBW
                if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G3db)   // 3dB BW mode
					SetRbwxToRbw(_rbw3dBTable, index, true);
				else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G6db)	// 6dB BW mode
					SetRbwxToRbw(_rbw6dBTable, index, false);
				else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.Noise)	// Noise BW mode
					SetRbwxToRbw(_rbwNoiseTable, index, false);
				else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.Impulse)	// Impulse BW mode
					SetRbwxToRbw(_rbwImpulseTable, index, false);
            }
            else if ((RbwShape)_rbwShape.Value == RbwShape.Rrc)	// RRC
            {
                _rbwx.Value = _rbwx.EntryQuantizer.AdjustValue(_rbwx.Value);
                LocalRbwValue = _rbwx.Value;	// tweak the displayed RBW to match
            }
            else if ((RbwShape)_rbwShape.Value == RbwShape.Channel) // Channel
            {
                _rbwx.Value = _rbwx.EntryQuantizer.AdjustValue(_rbwx.Value);
                LocalRbwValue = _rbwx.Value;	// tweak the displayed RBW to match
            }
        }



		// Implemented for STD BW mode (3dB)
        void SetRbwToRbwX(int index)
        {
            // Clamps to the last index of the 3dB table. A negative index from the lookup falls
            // back to the first entry.
            if (index >= (_rbw3dBTable.Length - 1))
                index = _rbw3dBTable.Length - 1;	// Off the top of the table
            else if (index < 0)
                index = 0;	// Off the bottom of the table
            _rbwx.Value = (double)_rbw3dBTable[index];		// set the RBW appropriately
        }

        void SetRbwxToRbw(double[] rbwTable, int index, bool isRbw3dB)  // index is index of RBW
        {
            // The channel table and the other non-3dB tables are clamped at Length - 1.
            int minus = 1;  // length of rbw less channel and rbw Tables is 1
            if (isRbw3dB)
                minus = 3;	// length of rbw 3db table is 3
            // Clamps to Length - minus, so with the 3dB table (minus = 3) the top two entries are
            // never selected. For example, a 10-entry 3dB table caps the index at 7.
            if (index >= (rbwTable.Length - minus))
                index = rbwTable.Length - minus;	// Off the top of the table
            else if (index < 0)
                index = 0;	// Off the bottom of the table
            LocalRbwValue = (double)rbwTable[index];		// set the RBWx appropriately
        }

        public void SetRbwToRbwxForEmi(IDataDictionary data)
        {
            Hashtable platformDb = (Hashtable)data.SafeGet<Hashtable>("PlatformDatabase");
            double[] tempTable1, tempTable2;
            if ((EmcStandard)_emcStd.Value == EmcStandard.Cispr)
            {
                tempTable1 = StateHelpers.GetCispr3dbRbwTable(data, _wideBandwidth.Value);
                if (_wideBandwidth.Value == true)
                    tempTable2 = (double[])platformDb["RbwChannelTableCispr"];
                else
                    tempTable2 = (double[])platformDb["RbwCisprTable"];
            }
            else
            {
                if (_wideBandwidth.Value == true)
                {
                    tempTable2 = (double[])platformDb["RbwChannelTableMil"];
                    tempTable1 = (double[])platformDb["RbwChannelTableMil3db"];
                }
                else
                {
                    tempTable1 = (double[])platformDb["RbwMil3dbTable"];
                    tempTable2 = (double[])platformDb["RbwMilTable"];
                }
            }

            // The RBW index is looked up in the EMI RBW table and then reused as an index into the
            // EMI 3dB table. This relies on the two tables being position-aligned, so entry i of
            // one corresponds to entry i of the other.
            int index = RbwStepProvider.GetIndexOfRbwTable(tempTable2, LocalRbwValue);
            // LocalRbwValue is taken from tempTable2 before the index is clamped. The clamp that
            // follows therefore only protects the lookup into tempTable1, which may be shorter.
            LocalRbwValue = (double)tempTable2[index];		// use the quantized RBW
            if (index >= (tempTable1.Length - 1))
                index = tempTable1.Length - 1;	// Off the top of the table
            else if (index < 0)
                index = 0;	// Off the bottom of the table
            _rbwx.Value = (double)tempTable1[index];		// set the RBWx appropriately
        }

        public void SetRbwxToRbwForEmi(IDataDictionary data)
        {
            Hashtable platformDb = (Hashtable)data.SafeGet<Hashtable>("PlatformDatabase");
            double[] tempTable1, tempTable2;
            if ((EmcStandard)_emcStd.Value == EmcStandard.Cispr)
            {
                tempTable1 = StateHelpers.GetCispr3dbRbwTable(data, _wideBandwidth.Value);
                if (_wideBandwidth.Value == true)
                    tempTable2 = (double[])platformDb["RbwChannelTableCispr"];
                else
                    tempTable2 = (double[])platformDb["RbwCisprTable"];
            }
            else
            {
                if (_wideBandwidth.Value == true)
                {
                    tempTable2 = (double[])platformDb["RbwChannelTableMil"];
                    tempTable1 = (double[])platformDb["RbwChannelTableMil3db"];
                }
                else
                {
                    tempTable1 = (double[])platformDb["RbwMil3dbTable"];
                    tempTable2 = (double[])platformDb["RbwMilTable"];
                }
            }

            // This is the reverse of SetRbwToRbwxForEmi. RBWx is snapped in the 3dB table, and the
            // same index then picks the RBW from the EMI RBW table.
            int index = RbwStepProvider.GetIndexOfRbwTable(tempTable1, _rbwx.Value);
            _rbwx.Value = (double)tempTable1[index];		// use the quantized RBWx
            if (index >= (tempTable2.Length - 1))
                index = tempTable2.Length - 1;	// Off the top of the table
            else if (index < 0)
                index = 0;	// Off the bottom of the table
            LocalRbwValue = (double)tempTable2[index];		// set the RBW appropriately
        }


        /// <summary>
        /// Select the proper entry quantizer for RBW and RBWx, ensuring their values remain unchanged.
        /// </summary>
        private void SelectRbwEntryQuantizer()
		{
			Hashtable platformDb = (Hashtable)_data.SafeGet<Hashtable>("PlatformDatabase");
            EmcStandard emcStandard = (EmcStandard)_emcStd.Value;

            if (emcStandard != EmcStandard.Off)
            {

                if (emcStandard == EmcStandard.Cispr)
                {
                    double[] tempTable1 = StateHelpers.GetCispr3dbRbwTable(_data, _wideBandwidth.Value);
                    _rbwx.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(tempTable1));
                }
                else
                {
                    double[] tempTable1;
                    if (_wideBandwidth.Value == true)
                        tempTable1 = (double[])platformDb["RbwChannelTableMil3db"];
                    else
                        tempTable1 = (double[])platformDb["RbwMil3dbTable"];

                    _rbwx.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(tempTable1));
                }
            }
            else
            {
                // Wide-bandwidth mode quantizes RBWx on the channel table instead of the 3dB
                // table.
                double[] tempTable1 = (_wideBandwidth.Value == true) ? _rbwChannelTable : _rbw3dBTable;
                _rbwx.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(tempTable1));
            }

            // Quantize the RBWx value to an adjacent value.
            _rbwx.Value = _rbwx.EntryQuantizer.AdjustValue(_rbwx.Value);

            if (emcStandard != EmcStandard.Off)
            {
                // Grab the new EMI table, if necessary.
                if (_emcStdMonitor.Value == false)
                    return;

                double[] tempTable2;
                if (emcStandard == EmcStandard.Cispr)
                {
                    if (_wideBandwidth.Value == true)
                        tempTable2 = (double[])platformDb["RbwChannelTableCispr"];
                    else
                        tempTable2 = (double[])platformDb["RbwCisprTable"];
                }
                else
                {
                    if (_wideBandwidth.Value == true)
                        tempTable2 = (double[])platformDb["RbwChannelTableMil"];
                    else
                        tempTable2 = (double[])platformDb["RbwMilTable"];
                }
                _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(tempTable2));
                _rbw.MinValue = 10.0;
                // For example, if the EMI table ends at 1 MHz, the maximum stays at 10 MHz. If the
                // table extends past 10 MHz, the maximum is the table's last entry instead.
                _rbw.MaxValue = Math.Max(10000000.0, tempTable2[tempTable2.Length - 1]);	// Max RBW is the larger of 10 MHz and the rbw table max value

                // After the quantizers change, RBW is re-derived from the re-snapped RBWx so both
                // stay on their new grids.
                SyncRbwxToRbw();


            }
            else if ((RbwShape)_rbwShape.Value == RbwShape.Channel)
            {
                _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(_rbwChannelTable));
                // The channel-table limits assume the table is sorted in ascending order.
                _rbw.MaxValue = _rbwChannelTable[_rbwChannelTable.Length - 1];
                _rbw.MinValue = _rbwChannelTable[0];
                SyncRbwxToRbw();
            }
            else if ((RbwShape)_rbwShape.Value == RbwShape.Rrc)		// Flat Top
            {
                _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(_rbwFlattopTable));
                _rbw.MinValue = 3.0;	// Both pre-alpha and post-alpha indicated it should be 5 Hz, but it's actually 3 Hz. 
                _rbw.MaxValue = 8000000.0;	// Both pre-alpha and post-alpha indicated it should be 5 MHz, but it's actually 8 MHz. 
                SyncRbwxToRbw();
            }
            else
            {
                if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G3db)
                {
                    _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(_rbw3dBTable));
                    double rbwLimit1 = 8000000.0;
                    _rbw.MinValue = 1.0;	// Both pre-alpha and post-alpha indicated it should be 1.3 Hz, but it's actually 1 Hz. 
                    _rbw.MaxValue = rbwLimit1;
                    SyncRbwxToRbw();
                }
                else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.G6db)
                {
                    _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(_rbw6dBTable));
                    _rbw.MinValue = 1.41;
                    _rbw.MaxValue = 8070000.0;	// Both pre-alpha and post-alpha indicated it should be 7.35 MHz, but it's actually 8.07 MH. 
                    SyncRbwxToRbw();
                }
                else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.Noise)
                {
                    _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(_rbwNoiseTable));
                    _rbw.MinValue = 1.06;	// Both pre-alpha and post-alpha indicated it should be 1.3 Hz, but it's actually 1.06 Hz. 
                    _rbw.MaxValue = 7210000.0;	// Both pre-alpha and post-alpha indicated it should be 7.21 MHz. 
                    SyncRbwxToRbw();
                }
                else if ((RbwFilterBw)_rbwFilterBW.Value == RbwFilterBw.Impulse)
                {
                    _rbw.EntryQuantizer = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence(_rbwImpulseTable));
                    _rbw.MinValue = 1.49;
                    _rbw.MaxValue = 6900000.0;	// Both pre-alpha and post-alpha indicated it should be 7.00 MHz, but it's actually 6.9 MHz. 
                    SyncRbwxToRbw();
                }
            }
        }


		// Adjust the displayed MeasUncal status if tracking generator stepped
		// mode changes.
		private void CheckMeasUncalforSteppedTg()
        {
			// Uncal is flagged only when tracking is enabled, the internal source is in use and
			// stepped TG is licensed, and only while the RBW is below 100 kHz. In every other case
			// the flag is cleared.
			if (_escTrackingEnabled.Value && EscUtils.InternalSource() && EscUtils.SteppedTgLicensed)
			{
				if (RbwValue < 100000)
				{
					SetMeasUncal();
				}
				else
				{
					ClearMeasUncal();
				}
			}
			else
			{
				ClearMeasUncal();
			}
		}

		private void SetMeasUncal()
		{
			// The _uncal flag ensures the status bit is set or cleared only on a real transition,
			// so repeated Adjust passes do not resend it.
			if (!_uncal)
			{
				_uncal = true;
				_messageService.SetStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
			}
		}
		private void ClearMeasUncal()
		{
			if (_uncal)
			{
				_uncal = false;
				_messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
			}
		}

        private void CheckLimitforSteppedBucket()
        {
            // Set RBW to maximum allowed value based on freq and span
            if (InputOutputUtility.IsSteppedBucketsModeSupported(_data))
            {
                // The RBW limit is taken at the start frequency, center minus half the span. For
                // example, a 1 GHz center with a 200 MHz span uses 900 MHz.
                double limitedRbw = FreqAdjUtilities.GetMaxRbwFromFreq(_centerFreq.Value - _span.Value / 2); 
                if (RbwValue > limitedRbw)
                    RbwValue = limitedRbw;

                // With zero span, the cap at the span width is skipped, because a span of 0 would
                // force the RBW to 0.
                if (_span.Value > 0)
                {
					// Set RBW if it exceeds the span
					if (RbwValue > _span.Value)
						RbwValue = _span.Value;				
				}
				// Set RBWx to the RBW value
				_rbwx.Value = RbwValue;
            }
        }

		/// <summary>
		/// These dependencies are resolved before this one, so span, center, mode, shape, filter
		/// bandwidth, ratio and EMC standard are already settled when Adjust runs.
		/// </summary>
		private static Type[] _superiors = new Type[]
		{
            typeof(SpanDepInfo),
            typeof(FullSpanDepInfo),
            typeof(CenterFreqDepInfo),
            typeof(RbwModeDepInfo),
            typeof(RbwXDepInfo),
            typeof(RbwShapeDepInfo),
            typeof(RbwFilterBWDepInfo),
            typeof(SpanRbwRatioDepInfo),
            typeof(DetectorDepInfo),
            typeof(EmcStandardDepInfo),
			typeof(PresetEventDepInfo),
			typeof(DetectorOrderingShimDepInfo),
			typeof(EscTrackingEnabledDepInfo),
		};
    }
}
