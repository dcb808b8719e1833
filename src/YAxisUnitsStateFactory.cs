/*
 * Owns the Y-axis amplitude unit state for a measurement and exposes it both as data parameters
 * and as the :UNIT:POWer SCPI command and query. The constructor creates the selectable unit
 * parameter (default dBm) with several field-strength units disabled, a separate log-axis unit,
 * and a conversion amplitude parameter. That conversion parameter takes its unit from the main
 * unit parameter and its impedance from the shared state dictionary. AddSCPI wires the command to
 * SetUnitPower and the query to GetUnitPower; both consult the antenna factor state in that same
 * dictionary before touching the unit. Two static helpers translate between units and their short
 * text forms.
 */
using System;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class YAxisUnitsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// This is the unit shown on the Y axis. SetUnitPower writes its Value, GetUnitPower
        /// returns it outside magnetic-field antenna mode, and it also serves as the unit of
        /// parameterForUnitConversion.
        /// </summary>
        private IAmplitudeUnitParameter m_units;
        private IAmplitudeUnitParameter m_logYAxisUnit;
        /// <summary>
        /// The shared state dictionary is kept from the constructor so the SCPI handlers can look
        /// up the antenna factor parameter each time they run, rather than only once at
        /// construction.
        /// </summary>
        private IDataDictionary m_state;
        // The state object for converting which amplitude unit you want for log or linear
        private IAmplitudeParameter parameterForUnitConversion;
        #region constructors

        public YAxisUnitsStateFactory(IDataDictionary state)
            :
            base("YAxisUnitsStateFactory")
        {
            m_state = state;
            m_units = new AmplitudeUnitParameter();
            m_units.Key = "Y Axis Unit";
            m_units.DefaultValue = AntennaAmplitudeUnit.DecibelMilliwatt;
            m_units.Value = m_units.DefaultValue;

            /*this is a temporary workaround since I cant simply remove the choices from the scpi*/
            m_units.GetEnumMemberInfo(AntennaAmplitudeUnit.DecibelMicroamperePerMeter).Enabled = false;
            // AmplitudeUnitPower below still lists the per-meter, gauss and picotesla units, so
            // the :UNIT:POWer command can still name units that are disabled here.
            m_units.GetEnumMemberInfo(AntennaAmplitudeUnit.DecibelMicrovoltPerMeter).Enabled = false;
            m_units.GetEnumMemberInfo(AntennaAmplitudeUnit.DecibelGauss).Enabled = false;
            m_units.GetEnumMemberInfo(AntennaAmplitudeUnit.DecibelMicroampereAntenna).Enabled = false;
            m_units.GetEnumMemberInfo(AntennaAmplitudeUnit.DecibelPicotesla).Enabled = false;

            //create and initialize the log y axas unit parameter

            m_logYAxisUnit = new AmplitudeUnitParameter();
            // Nothing in this class links this parameter to m_units, so changing the Y-axis unit
            // leaves this value unchanged.
            m_logYAxisUnit.Key = "LogYAxisUnits";
            m_logYAxisUnit.DefaultValue = AntennaAmplitudeUnit.DecibelMilliwatt;
            m_logYAxisUnit.Value = m_logYAxisUnit.DefaultValue;

            #region ------- parameter to con conversion to Y-axis unit -------
            // This parameter must be built after m_units because it references it. The state
            // passed in must already hold an "Impedance" entry for the lookup below.
            parameterForUnitConversion = new AmplitudeParameter();
            parameterForUnitConversion.Key = "UnitConversionForYAxisUnit";
            parameterForUnitConversion.NanAllowed = true;               // Allow Nan. Some variants wont have a correction factor specified for this freq
            parameterForUnitConversion.Accuracy = AccuracyFactory.Fixed(3);

            // The suffix is literal text in the format string, so a value of 1.234 formats as
            // "1.23dBm".
            parameterForUnitConversion.FormatString = "{0:F2}dBm";
            parameterForUnitConversion.SaveRecallType = SaveRecallType.Right;
            // Because this is the same parameter object, the conversion parameter follows whatever
            // unit is currently selected for the Y axis.
            parameterForUnitConversion.AmplitudeUnit = m_units;
            parameterForUnitConversion.Impedance = m_state.SafeGet<IImpedanceParameter>("Impedance");

            #endregion ------- parameter to con conversion to Y-axis unit -------
        }
        #endregion constructors
        #region private members
        /// <summary>
        /// This enum is the vocabulary for :UNIT:POWer: each attribute gives the mnemonic the
        /// parser accepts and the GUI label, and DecibelMicrowatt carries no attributes.
        /// SetUnitPower casts these values to AntennaAmplitudeUnit by underlying integer, so the
        /// result depends on this member order lining up with that enum's numbering.
        /// </summary>
        public enum AmplitudeUnitPower
        {
            [ScpiName("DBMw"), PrefixNotAllowed, GuiName("dBm")]
            DecibelMilliwatt,
            [ScpiName("DB"), PrefixNotAllowed, GuiName("dB")]
            Decibel,
            [ScpiName("W"), GuiName("W")]
            Watt,
            [ScpiName("V"), GuiName("V")]
            Volt,
            [ScpiName("A"), GuiName("A")]
            Ampere,
            [ScpiName("DBMV"), PrefixNotAllowed, GuiName("dBmV")]
            DecibelMillivolt,
            [ScpiName("DBUV"), PrefixNotAllowed, GuiName("dBµV")]
            DecibelMicrovolt,
            [ScpiName("DBMA"), PrefixNotAllowed, GuiName("dBmA")]
            DecibelMilliampere,
            [ScpiName("DBUA"), PrefixNotAllowed, GuiName("dBµA")]
            DecibelMicroampere,
            DecibelMicrowatt,
            [ScpiName("DBPW"), PrefixNotAllowed, GuiName("dBpW")]
            DecibelPicowatt,
            [ScpiName("DBUVM"), PrefixNotAllowed, GuiName("dBµV/m")]
            DecibelMicrovoltPerMeter,
            [ScpiName("DBUAM"), PrefixNotAllowed, GuiName("dBµA/m")]
            DecibelMicroamperePerMeter,
            [ScpiName("DBPT"), PrefixNotAllowed, GuiName("dBpT")]
            DecibelPicotesla,
            [ScpiName("DBG"), PrefixNotAllowed, GuiName("dBG")]
            DecibelGauss
        }
        /// <summary>
        /// These signatures match GetUnitPower and SetUnitPower so AddSCPI can wrap them as query
        /// and command actions.
        /// </summary>
        public delegate AntennaAmplitudeUnit GetUnitPowerDelegate();
        public delegate void SetUnitPowerDelegate(AmplitudeUnitPower unit);
        /// <summary>
        /// Registers :UNIT:POWer on the given tree. The setter parses its argument through an
        /// AmplitudeUnitPower element and passes it to SetUnitPower. The query reads GetUnitPower
        /// and reports through an AntennaAmplitudeUnit element, so the command and the query use
        /// different enums.
        /// </summary>
        public void AddSCPI(ScpiTree theTree)
        {
            // DecibelMicrovolt seeds the element with its type, AmplitudeUnitPower, which is the
            // enum the command argument is matched against.
            EnumDataElement powerEnum = new EnumDataElement(AmplitudeUnitPower.DecibelMicrovolt);
            EnumParameter powerEnumParameter = new EnumParameter(powerEnum);
            CommandUIAction setPower = new CommandUIAction(new SetUnitPowerDelegate(SetUnitPower), null, powerEnum); 
            ScpiCommand powerCommand = new ScpiCommand(new ScpiParameter[] 	 { powerEnumParameter }, setPower);

            EnumDataElement ampEnum = new EnumDataElement(AntennaAmplitudeUnit.DecibelMilliwatt);
            EnumParameter ampEnumParameter = new EnumParameter(ampEnum);                        
            QueryUIAction getPower = new QueryUIAction(new GetUnitPowerDelegate(GetUnitPower), ampEnum);
            ScpiQuery powerQuery  = new ScpiQuery(null, getPower, ampEnumParameter);                



            // An existing UNIT node is reused so other UNIT subcommands stay under one branch; a
            // new one is added at the root only when FindNode gives null.
            ScpiNode unitNode = theTree.FindNode("UNIT");
            if (unitNode == null)
            {
                unitNode = theTree.AddNodeToRoot("UNIT");
            }

            unitNode.AddChild("POWer", powerCommand, powerQuery);//":UNIT:POWer
        }

        /// <summary>
        /// Applies a unit sent through :UNIT:POWer. When the antenna factor state is MagneticField,
        /// a request for DecibelMicroampere is dropped and m_units keeps its old value. Every other
        /// request, in any state, is written through.
        /// </summary>
        private void SetUnitPower(AmplitudeUnitPower unit)
        {
            IEnumParameter ampcorAntennaStateParam = m_state.SafeGet<IEnumParameter>("AmpcorAntennaFactorState");
            if ((AntennaUnit)ampcorAntennaStateParam.Value == AntennaUnit.MagneticField && unit == AmplitudeUnitPower.DecibelMicroampere)
            {
                return;
            }
            // This enum-to-enum cast goes by underlying integer. For example, Decibel (value 1 in
            // AmplitudeUnitPower) becomes whichever AntennaAmplitudeUnit member has value 1.
            m_units.Value = (AntennaAmplitudeUnit)unit;
        }

        /// <summary>
        /// Answers the :UNIT:POWer? query. In MagneticField antenna state it reports
        /// DecibelMicroampere no matter what m_units holds; otherwise it returns m_units.Value.
        /// </summary>
        private AntennaAmplitudeUnit GetUnitPower()
        {
            IEnumParameter antennaAmplitudeUnit = m_state["AmpcorAntennaUnit"] as IEnumParameter;
            IEnumParameter ampcorAntennaStateParam = m_state.SafeGet<IEnumParameter>("AmpcorAntennaFactorState");
            if ((AntennaUnit)ampcorAntennaStateParam.Value == AntennaUnit.MagneticField)
            {
                return AntennaAmplitudeUnit.DecibelMicroampere;
            }
            return m_units.Value;
        }

        /// <summary>
        /// Converts the amplitude unit shown in the Y-Axis Unit into a string,
        /// used for the format string of amplitude parameters.
        /// </summary>
        /// <param name="unit">The actual Y-Axis unit</param>
        /// <returns>Returns the unit as a string; "dBuV" for units without a mapping.</returns>
        public static string ConvertYAxisUnitToString(IAmplitudeUnitParameter unit)
        {
            // Each MHz unit maps to its base string plus "/MHz". DecibelMicroampere and
            // DecibelMicroampereAntenna both give "dBuA", so converting back with
            // ConvertStringToYAxisUnit yields DecibelMicroampere for either. The strings use "u"
            // for micro, matching the keys that method accepts.
            switch ((AntennaAmplitudeUnit)unit.Value)
            {
                case AntennaAmplitudeUnit.DecibelMilliampere:
                    return "dBmA";
                case AntennaAmplitudeUnit.DecibelMilliampereMHz:
                    return "dBmA/MHz";
                case AntennaAmplitudeUnit.DecibelMilliwatt:
                    return "dBm";
                case AntennaAmplitudeUnit.DecibelMillivolt:
                    return "dBmV";
                case AntennaAmplitudeUnit.DecibelMillivoltMHz:
                    return "dBmV/MHz";
                case AntennaAmplitudeUnit.Watt:
                    return "W";
                case AntennaAmplitudeUnit.Volt:
                    return "V";
                case AntennaAmplitudeUnit.Ampere:
                    return "A";
                case AntennaAmplitudeUnit.DecibelMicroamperePerMeter:
                    return "dBuA/m";
                case AntennaAmplitudeUnit.DecibelMicroamperePerMeterMHz:
                    return "dBuA/m/MHz";
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMeter:
                    return "dBuV/m";
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMeterMHz:
                    return "dBuV/m/MHz";
                case AntennaAmplitudeUnit.DecibelGauss:
                    return "dBG";
                case AntennaAmplitudeUnit.DecibelGaussMHz:
                    return "dBG/MHz";
                case AntennaAmplitudeUnit.DecibelMicroampere:
                    return "dBuA";
                case AntennaAmplitudeUnit.DecibelMicroampereMHz:
                    return "dBuA/MHz";
                case AntennaAmplitudeUnit.DecibelMicroampereAntenna:
                    return "dBuA";
                case AntennaAmplitudeUnit.DecibelMicroampereAntennaMHz:
                    return "dBuA/MHz";
                case AntennaAmplitudeUnit.DecibelPicowatt:
                    return "dBpW";
                case AntennaAmplitudeUnit.DecibelPicowattMHz:
                    return "dBpW/MHz";
                case AntennaAmplitudeUnit.DecibelMicrovolt:
                    return "dBuV";
                case AntennaAmplitudeUnit.DecibelMicrovoltMHz:
                    return "dBuV/MHz";
                case AntennaAmplitudeUnit.DecibelPicotesla:
                    return "dBpT";
                case AntennaAmplitudeUnit.DecibelPicoteslaMHz:
                    return "dBpT/MHz";
                default:
                    return "dBuV";
            }

        }

        /// <summary>
        /// Takes a string parameter and returns the matching unit.
        /// </summary>
        /// <param name="unit">The string to be converted</param>
        /// <returns>The matching AntennaAmplitudeUnit; DecibelMicrovolt for unknown strings</returns>
        public static AntennaAmplitudeUnit ConvertStringToYAxisUnit(string unit)
        {
            AntennaAmplitudeUnit aau;
            // Matching is case-insensitive through ToLower, so "dBuV/m" becomes "dbuv/m" and maps
            // to DecibelMicrovoltPerMeter. Every base unit also accepts its spelled-out member
            // name, such as "DecibelMilliwatt", while the MHz variants accept only the short form.
            // A null string throws when ToLower is called.
            switch (unit.ToLower())
            {
                case "dbm":
                case "decibelmilliwatt":
                    aau = AntennaAmplitudeUnit.DecibelMilliwatt;
                    break;
                case "dbmv":
                case "decibelmillivolt":
                    aau = AntennaAmplitudeUnit.DecibelMillivolt;
                    break;
                case "dbmv/mhz":
                    aau = AntennaAmplitudeUnit.DecibelMillivoltMHz;
                    break;
                case "dbma":
                case "decibelmilliampere":
                    aau = AntennaAmplitudeUnit.DecibelMilliampere;
                    break;
                case "dbma/mhz":
                    aau = AntennaAmplitudeUnit.DecibelMilliampereMHz;
                    break;
                case "w":
                case "watt":
                    aau = AntennaAmplitudeUnit.Watt;
                    break;
                case "v":
                case "volt":
                    aau = AntennaAmplitudeUnit.Volt;
                    break;
                case "a":
                case "ampere":
                    aau = AntennaAmplitudeUnit.Ampere;
                    break;
                case "dbuv":
                case "decibelmicrovolt":
                    aau = AntennaAmplitudeUnit.DecibelMicrovolt;
                    break;
                case "dbuv/mhz":
                    aau = AntennaAmplitudeUnit.DecibelMicrovoltMHz;
                    break;
                case "dbua":
                case "decibelmicroampere":
                    aau = AntennaAmplitudeUnit.DecibelMicroampere;
                    break;
                case "dbua/mhz":
                    aau = AntennaAmplitudeUnit.DecibelMicroampereMHz;
                    break;
                case "dbpw":
                case "decibelpicowatt":
                    aau = AntennaAmplitudeUnit.DecibelPicowatt;
                    break;
                case "dbpw/mhz":
                    aau = AntennaAmplitudeUnit.DecibelPicowattMHz;
                    break;
                case "dbuv/m":
                case "decibelmicrovoltpermeter":
                    aau = AntennaAmplitudeUnit.DecibelMicrovoltPerMeter;
                    break;
                case "dbuv/m/mhz":
                    aau = AntennaAmplitudeUnit.DecibelMicrovoltPerMeterMHz;
                    break;
                case "dbua/m":
                case "decibelmicroamperepermeter":
                    aau = AntennaAmplitudeUnit.DecibelMicroamperePerMeter;
                    break;
                case "dbua/m/mhz":
                    aau = AntennaAmplitudeUnit.DecibelMicroamperePerMeterMHz;
                    break;
                case "dbpt":
                case "decibelpicotesla":
                    aau = AntennaAmplitudeUnit.DecibelPicotesla;
                    break;
                case "dbpt/mhz":
                    aau = AntennaAmplitudeUnit.DecibelPicoteslaMHz;
                    break;
                case "dbg":
                case "decibelgauss":
                    aau = AntennaAmplitudeUnit.DecibelGauss;
                    break;
                case "dbg/mhz":
                    aau = AntennaAmplitudeUnit.DecibelGaussMHz;
                    break;
                default:
                    // Unknown text gives DecibelMicrovolt, which mirrors the "dBuV" fallback of
                    // ConvertYAxisUnitToString, so any unit that method does not map comes back as
                    // DecibelMicrovolt.
                    aau = AntennaAmplitudeUnit.DecibelMicrovolt;
                    break;
            }
            return aau;
        }
        #endregion PrivateMembers
    }
}
