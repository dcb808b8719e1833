/*
 * Exposes one external LO's settings as typed properties over parameters looked up in a data
 * dictionary. The constructor resolves every parameter once, joining a caller-supplied prefix to a
 * fixed name. That prefix lets two instances over the same dictionary read separate parameter
 * sets; the controller uses an empty prefix for the DUT LO and the system prefix for the system
 * LO. Most properties are read-only pass-throughs. The frequency limits, connection-valid flag and
 * address can also be written back.
 */
using Keysight.SA.Data; 
using BriroDor.InstInterfaces; 

namespace BriroDor.Measurements.NoiseFigure
{

    /// <summary>
    /// This class manages ext LO parameter groups which include: command set, settling time, freq prefix, freq suffix, etc...
    /// </summary>
    public class NoiseFigureExtLOParameterGroup
    {
        // Parameters
        private IEnumParameter m_CommandSet = null;

        private IStringParameter m_PowerPrefix = null;

        private IStringParameter m_PowerSuffix = null;

        private IStringParameter m_FreqPrefix = null;

        private IStringParameter m_FreqSuffix = null;

        private IStringParameter m_AuxiliaryCommand = null;

        private IDoubleParameter m_LOMultiDenominator = null;

        private IDoubleParameter m_LOMultiNumerator = null;

        private IDoubleParameter m_LOSettlingTime = null;

        private IFrequencyParameter m_LOMaxFreq = null;
        private IFrequencyParameter m_LOMinFreq = null;

        private IBooleanParameter m_ConnectionValid = null;

        private IStringParameter m_Address = null;

        private IAmplitudeParameter m_LOPower = null;

        /// <summary>
        /// Command Set Type
        /// </summary>
        public NoiseFigureEnums.CommandSet CommandSet
        {
            // The stored enum value is cast to the measurement's CommandSet type, so a value
            // outside that enum passes through as an unnamed member instead of failing.
            get { return (NoiseFigureEnums.CommandSet)m_CommandSet.Value; }
        }


        /// <summary>
        /// Power Prefix
        /// </summary>
        public string PowerPrefix
        {
            get { return m_PowerPrefix.Value; }
        }


        /// <summary>
        /// Power Suffix
        /// </summary>
        public string PowerSuffix
        {
            get { return m_PowerSuffix.Value; }
        }


        /// <summary>
        /// Freq Prefix
        /// </summary>
        public string FreqPrefix
        {
            get { return m_FreqPrefix.Value; }
        }


        /// <summary>
        /// Freq Suffix
        /// </summary>
        public string FreqSuffix
        {
            get { return m_FreqSuffix.Value; }
        }


        /// <summary>
        /// Auxiliary Command
        /// </summary>
        public string AuxiliaryCommand
        {
            get { return m_AuxiliaryCommand.Value; }
        }


        /// <summary>
        /// Lo Multi Denominator
        /// </summary>
        public double LOMultiDenominator
        {
            // Returned exactly as stored. No check here guards against a zero denominator or ties
            // it to the numerator.
            get { return m_LOMultiDenominator.Value; }
        }


        /// <summary>
        /// Lo Multi Numerator
        /// </summary>
        public double LOMultiNumerator
        {
            get { return m_LOMultiNumerator.Value; }
        }


        /// <summary>
        /// LO Settling Time
        /// </summary>
        public double LOSettlingTime
        {
            // Returned as a plain double with no unit conversion; whatever the parameter holds is
            // passed on.
            get { return m_LOSettlingTime.Value; }
        }

        /// <summary>
        /// LO Max Freq
        /// </summary>
        public double LOMaxFreq
        {
            // The getter and setter both go straight to the parameter's Value. This class keeps no
            // copy, so a write is seen by the next read.
            get { return m_LOMaxFreq.Value; }
            set { m_LOMaxFreq.Value = value; }
        }

        /// <summary>
        /// LO Min Freq
        /// </summary>
        public double LOMinFreq
        {
            get { return m_LOMinFreq.Value; }
            set { m_LOMinFreq.Value = value; }
        }


        /// <summary>
        /// Connection Valid
        /// </summary>
        public bool ConnectionValid
        {
            // The controller sets this false when a selection or connection fails or the device
            // leaves the pool. On a connect event it mirrors IsConnected.
            get { return m_ConnectionValid.Value; }
            set { m_ConnectionValid.Value = value; }
        }


        /// <summary>
        /// Address
        /// </summary>
        public string Address
        {
            // The controller clears this to an empty string when the bound device is no longer in
            // the pool. Setup passes this value to Connect when it recalls connections.
            get { return m_Address.Value; }
            set { m_Address.Value = value; }
        }


        /// <summary>
        /// LO Power
        /// </summary>
        public double LOPower
        {
            // Read from an amplitude parameter and returned as its raw double Value.
            get { return m_LOPower.Value; }
        }


        /// <summary>
        /// Get an instance of NoiseFigureExtLOParameterGroup
        /// </summary>
        /// <param name="data">Parameters</param>
        /// <param name="prefix">Prefix of Parameters</param>
        public NoiseFigureExtLOParameterGroup(IDataDictionary data, string prefix)
        {
            // The name is a plain string concatenation. With an empty prefix the bare name is
            // used; with a non-empty prefix such as the system LO's, the result is the prefix
            // followed by the same name, so the two groups never resolve the same entry.
            m_CommandSet = data.SafeGet<IEnumParameter>(prefix + NameStrings.CommandSet);
            m_PowerPrefix = data.SafeGet<IStringParameter>(prefix + NameStrings.PowerPrefix);
            m_PowerSuffix = data.SafeGet<IStringParameter>(prefix + NameStrings.PowerSuffix);
            m_FreqPrefix = data.SafeGet<IStringParameter>(prefix + NameStrings.FreqPrefix);
            m_FreqSuffix = data.SafeGet<IStringParameter>(prefix + NameStrings.FreqSuffix);
            m_AuxiliaryCommand = data.SafeGet<IStringParameter>(prefix + NameStrings.Auxiliary);
            m_LOMultiDenominator = data.SafeGet<IDoubleParameter>(prefix + NameStrings.MultiplierDenominator);
            m_LOMultiNumerator = data.SafeGet<IDoubleParameter>(prefix + NameStrings.MultiplierNumerator);
            m_LOSettlingTime = data.SafeGet<IDoubleParameter>(prefix + NameStrings.LOSettlingTime);
            m_LOMaxFreq = data.SafeGet<IFrequencyParameter>(prefix + NameStrings.LOMaxFreq);
            m_LOMinFreq = data.SafeGet<IFrequencyParameter>(prefix + NameStrings.LOMinFreq);
            // This flag is looked up under the SourceConnectionValid name rather than a name
            // matching the field.
            m_ConnectionValid = data.SafeGet<IBooleanParameter>(prefix + NameStrings.SourceConnectionValid);
            m_Address = data.SafeGet<IStringParameter>(prefix + NameStrings.ExtLOAddress);
            m_LOPower = data.SafeGet<IAmplitudeParameter>(prefix + NameStrings.LOPower);
        }
    }
}
