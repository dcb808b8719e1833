/*
 * Wraps an external local oscillator reached over instrument I/O, using DeviceBase for connection
 * handling. The address and name come from the data dictionary, or from per-index list entries
 * when several sources are listed. After connecting, SyncDeviceSettings reads the source's
 * frequency limits into ParameterGroup. SetFrequency later uses those limits to decide whether a
 * command is sent at all. SetFrequency and SetPower build SCPI-style strings from either the
 * default command set or user-defined prefixes and suffixes. ParameterGroup must be assigned
 * before any of these three methods run, because each one reads it directly.
 */
using System.Globalization;
using BriroDor.InstInterfaces;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// Provides access to the external local oscillator.
	/// </summary>
	public class ExtLO : DeviceBase, IExtLO
    {
		#region Public Properties

		/// <summary>
		/// Holds the LO limits, multiplier, settling time, power and command-set settings.
		/// SyncDeviceSettings writes into it, and SetFrequency and SetPower read from it.
		/// </summary>
		protected NoiseFigureExtLOParameterGroup m_ParameterGroup;

		public NoiseFigureExtLOParameterGroup ParameterGroup
		{
			get { return m_ParameterGroup; }
			set { m_ParameterGroup = value; }
		}
		#endregion  /// End of Public Properties

		#region Construction, destruction

		public ExtLO()
		{
		}

		public ExtLO(DirectIO directIo) : base(directIo)
		{
		}
		#endregion /// End of Construction, destruction

		#region Inherited from DeviceBase

		/// <summary>
		/// Binds the address and name parameters of the source.
		/// </summary>
        /// <param name="dic"></param>
        protected override void InitParam(IDataDictionary dic)
		{
			// Binds the single-source address and name parameters from the dictionary into the
			// base class fields.
			_address = dic.SafeGet<StringParameter>(NameStrings.SourceAddress);
			_name = dic.SafeGet<StringParameter>(NameStrings.SourceName);
		}

        public override void InitIndexedParams(IDataDictionary dic, int index)
        {
            // The same index is applied to all four list parameters, so it selects one row across
            // them. The address taken here replaces any address bound by InitParam.
            _manufacturer = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOManufactorList)[index];
            _model = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOModelList)[index];
            _serialNumber = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOSerialNumberList)[index];
            _address = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOAddressList)[index];
        }

        protected override string GetConnectingToDeviceMsg()
        {
            return NoiseFigureResources.ConnectingToSource;
        }

        protected override string GetDeviceNotRespondingMsg()
		{
            return NoiseFigureResources.ExtSourceNotResponding;
		}

        protected override void SyncDeviceSettings()
        {
            try
            {
                // Asks the source for its maximum frequency; a null reply leaves LOMaxFreq at its
                // previous value.
                WriteCommond("FREQ? MAX");
                string response = Read();
                if (response != null)
                {
                    // The invariant culture parses a dot decimal separator no matter what the host
                    // locale is.
                    double maxFreq = double.Parse(response, CultureInfo.InvariantCulture);
                    m_ParameterGroup.LOMaxFreq = maxFreq;
                }

                // The same query is made for the minimum; both limits later form the inclusive
                // window checked in SetFrequency.
                WriteCommond("FREQ? MIN");
                response = Read();
                if (response != null)
                {
                    double minFreq = double.Parse(response, CultureInfo.InvariantCulture);
                    m_ParameterGroup.LOMinFreq = minFreq;
                }
            }
            catch (VisaException)
            {
                // A VISA failure in either query posts a warning instead of throwing, and any
                // limit already read before the failure stays stored.
                _messageService.PostWarningMsg(ScpiStatusNumber.InstrumentMiscError,
                    NoiseFigureResources.ExtSourceNotResponding);
            }
        }
        #endregion	// End of Inherited from DeviceBase

        #region Interface Function
        /// <summary>
        /// Converts the requested frequency into the LO frequency and sends it only if it lies
        /// within LOMinFreq to LOMaxFreq. An out-of-range request returns without sending a command
        /// and without any settling delay.
        /// </summary>
        public virtual void SetFrequency(double freq)
        {
            // The divider and multiplier apply only when their value, truncated to a whole number,
            // exceeds 1. For example, 6 GHz with denominator 2 and numerator 3 gives 6/2*3 = 9
            // GHz, while a denominator of 1.5 truncates to 1 and is skipped.
            if ((long)m_ParameterGroup.LOMultiDenominator > 1)
            {
                freq = freq / m_ParameterGroup.LOMultiDenominator;
            }
            if ((long)m_ParameterGroup.LOMultiNumerator > 1)
            {
                freq = freq * m_ParameterGroup.LOMultiNumerator;
            }
            if (freq >= m_ParameterGroup.LOMinFreq && freq <= m_ParameterGroup.LOMaxFreq)
            {
                string prefix = "FREQ ";
                string sufix = " HZ";
                // The custom command set replaces the default FREQ and HZ with the group's prefix
                // and suffix, each joined by one space, so 9 GHz is sent as the prefix, then
                // 9000000000, then the suffix.
                if (m_ParameterGroup.CommandSet == NoiseFigureEnums.CommandSet.Custom)
                {
                    prefix = m_ParameterGroup.FreqPrefix + " ";
                    sufix = " " + m_ParameterGroup.FreqSuffix;
                }

                // The double is formatted with the invariant culture, so the decimal separator
                // is always a dot.
                string cmd = prefix + freq.ToString(CultureInfo.InvariantCulture) + sufix;
                try
                {
                    WriteCommond(cmd);
                }
                catch (VisaException)
                {
                    // On a VISA failure, an advisory is posted and a reconnect is attempted; the
                    // settling delay below still runs afterwards.
                    _messageService.PostAdvisoryMsg(NoiseFigureResources.ExtSourceNotResponding);
                    //try reconnect
                    Connect();
                }
                if (m_ParameterGroup.LOSettlingTime != 0)
                {
                    // LOSettlingTime is treated as seconds and converted to milliseconds for
                    // Thread.Sleep. For example, 0.05 gives 50 ms, while 0.0004 truncates to 0 and
                    // the inner check skips sleeping. The sleep blocks the calling thread for the
                    // whole delay.
                    int TempSetSettlingTime = (int)(m_ParameterGroup.LOSettlingTime * 1000);
                    if (TempSetSettlingTime != 0)
                    {
                        System.Threading.Thread.Sleep(TempSetSettlingTime);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the LO power level followed by an output-enable command. With the custom command
        /// set, the second command is the user's AuxiliaryCommand instead of OUTP:STAT ON.
        /// </summary>
        public virtual void SetPower()
        {
            string power = "POW ";
			string sufix = " DBM";
            string onCmd = "OUTP:STAT ON";
			if (m_ParameterGroup.CommandSet == NoiseFigureEnums.CommandSet.Custom)
			{
			    power = m_ParameterGroup.PowerPrefix + " ";
			    sufix = " " + m_ParameterGroup.PowerSuffix;
			    onCmd = m_ParameterGroup.AuxiliaryCommand;
			}
            double Power = m_ParameterGroup.LOPower;
            string cmd1 = power + Power.ToString(CultureInfo.InvariantCulture) + sufix;
            string auxCmd = onCmd;
            // Both writes sit in one try block, so if the power write fails, the output command is
            // not sent before the reconnect attempt.
            try
            {
                WriteCommond(cmd1);
                WriteCommond(auxCmd);
            }
            catch (VisaException)
            {
                _messageService.PostWarningMsg(ScpiStatusNumber.InstrumentMiscError, NoiseFigureResources.ExtSourceNotResponding);
                //try reconnect
                Connect();
            }
        }
        #endregion
	}
}
