using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Xml;

namespace BriroDor.Measurements
{
    #region ParaTypeParaItem

    /// <summary>
    /// Parses the node under "TYPE" node.
    /// </summary>
    internal class ParaTypeParaItem : ParaItem
    {
        #region Attributes

        /// <summary>
        /// An object instance of Parameter type.
        /// </summary>
        private IParameter _parameter;

        /// <summary>
        /// An enumeration value of ParaValueTypeEnum type.
        /// </summary>
        private ParaValueTypeEnum _valueType;

        /// <summary>
        /// The flag for numeric.
        /// </summary>
        private bool _numeric;

        /// <summary>
        /// An array of Enum type.
        /// </summary>
        private Type[] _enumTypes;

        /// <summary>
        /// An Enum type.
        /// </summary>
        private Type _enumType;

        /// <summary>
        /// The flag for whether auto generate the memebers.
        /// </summary>
        private bool _enumAutoGenerate;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a ParaTypeParaItem with node, key and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="translator">The translator.</param>
        public ParaTypeParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator) : base(paraNode, key, translator, AutoStateFactoryNodeStrings.ParaTypeNodeName)
        {
        }

        /// <summary>
        /// Construct a ParaTypeParaItem with node, key, translator and Enum types array.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="enumTypes">The Enum types array.</param>
        public ParaTypeParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, Type[] enumTypes) : base(paraNode, key, translator, AutoStateFactoryNodeStrings.ParaTypeNodeName)
        {
            // EnumParameter
            if (enumTypes == null || enumTypes.Length == 0)
            {
                // Base parsing already ran; this only marks the item invalid and leaves whatever
                // parameter ParseNode may have made.
                _valid = false;
                return;
            }
            // Base ParseNode rejected the enum names, so the enum parameter is built here from the
            // untrimmed InnerText and the node's attributes.
            if (paraNode.InnerText.Equals("EnumParameter", StringComparison.OrdinalIgnoreCase) || paraNode.InnerText.Equals("IEnumParameter", StringComparison.OrdinalIgnoreCase))
            {
                this._enumTypes = enumTypes;
                CreateEnumParameter(paraNode);
                // CreateEnumParameter sets _valid itself, but a null parameter still forces it to
                // false.
                if (_parameter == null)
                {
                    _valid = false;
                    return;
                }
                _objValue = _parameter;
                _valueType = ParaValueTypeEnum.ENUM;
                _numeric = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the parameter.
        /// </summary>
        /// <returns>The parameter.</returns>
        public IParameter Para
        {
            get
            {
                return _parameter;
            }
        }

        /// <summary>
        /// The parameter value types.
        /// </summary>
        public enum ParaValueTypeEnum
        {
            /// <summary>
            /// Integer.
            /// </summary>
            INTEGER, 

            /// <summary>
            /// Double.
            /// </summary>
            DOUBLE, 

            /// <summary>
            /// Boolean.
            /// </summary>
            BOOLEAN, 

            /// <summary>
            /// Enum.
            /// </summary>
            ENUM,

            INT32 = INTEGER
        }

        /// <summary>
        /// Get the parameter value type.
        /// </summary>
        /// <returns>The parameter value type.</returns>
        public ParaValueTypeEnum ValueType
        {
            get
            {
                return _valueType;
            }
        }

        /// <summary>
        /// Get the numeric flag.
        /// </summary>
        /// <returns>If numeric, then true; otherwise false.</returns>
        public bool Numeric
        {
            get
            {
                return _numeric;
            }
        }

        #endregion

        #region IParameter Properties

        /// <summary>
        /// Set the key of the parameter.
        /// </summary>
        /// <param name="value">The key.</param>
        public string Key
        {
            set
            {
                // Each setter here writes through to _parameter and throws NullReferenceException
                // if no parameter was created.
                _parameter.Key = value;
            }
        }

        /// <summary>
        /// Set the default value of the parameter.
        /// </summary>
        /// <param name="value">The value.</param>
        public object DefaultValue
        {
            set
            {
                _parameter.DefaultValue = value;
                // The current value is reset to the new default, so DefaultValue should be set
                // before any other value changes.
                _parameter.Value = _parameter.DefaultValue;
            }
        }

        /// <summary>
        /// Set the minimum value of the numeric parameter.
        /// </summary>
        /// <param name="value">The minimum value.</param>
        public object MinValue
        {
            set
            {
                // A boxed double targets the double interface; any other value must be a boxed int
                // or the cast throws InvalidCastException.
                if (value is double)
                {
                    ((INumericParameter)_parameter).MinValue = (double)value;
                }
                else
                {
                    ((INumericParameter<int>)(IIntParameter)_parameter).MinValue = (int)value;
                }
            }
        }

        /// <summary>
        /// Set the maximum value of the numeric parameter.
        /// </summary>
        /// <param name="value">The maximum value.</param>
        public object MaxValue
        {
            set
            {
                if (value is double)
                {
                    ((INumericParameter)_parameter).MaxValue = (double)value;
                }
                else
                {
                    ((INumericParameter<int>)(IIntParameter)_parameter).MaxValue = (int)value;
                }
            }
        }

        /// <summary>
        /// Set the NanAllowed.
        /// </summary>
        /// <param name="value">The NanAllowed.</param>
        public object NanAllowed
        {
            set
            {
                IDoubleParameter para = ((IDoubleParameter)_parameter);
                // Casts throw InvalidCastException when the parameter is not an IDoubleParameter,
                // as with an int, boolean or enum parameter.
                para.NanAllowed = (bool)value;
            }
        }

        /// <summary>
        /// Set the Preset.
        /// </summary>
        /// <param name="value">The Preset.</param>
        public object Preset
        {
            set
            {
                // The value must be a boxed SaveRecallType, and its integer form is stored.
                _parameter.SaveRecallType = (int)((SaveRecallType)value);
            }
        }

        /// <summary>
        /// Set the Accuracy.
        /// </summary>
        /// <param name="value">The Accuracy.</param>
        public object Accuracy
        {
            set
            {
                IDoubleParameter para = ((IDoubleParameter)_parameter);
                // A value of another type becomes null through the as cast instead of throwing.
                para.Accuracy = value as Accuracy;
            }
        }

        /// <summary>
        /// Set the Unit.
        /// </summary>
        /// <param name="value">The Unit.</param>
        public string Unit
        {
            set
            {
                INumericParameter para = (INumericParameter)_parameter;
                para.FormattedValueSuffix = value;
            }
        }

        /// <summary>
        /// Set the FormatString.
        /// </summary>
        /// <param name="value">The FormatString.</param>
        public string Format
        {
            set
            {
                _parameter.FormatString = value;
            }
        }

        /// <summary>
        /// Set the StepProvider.
        /// </summary>
        /// <param name="value">The StepProvider.</param>
        public object StepProvider
        {
            set
            {
                INumericParameter para = (INumericParameter)_parameter;
                // A value that is not an INumericStepProvider silently becomes null.
                para.StepProvider = value as INumericStepProvider;
            }
        }

        /// <summary>
        /// Set the RpgProvider.
        /// </summary>
        /// <param name="value">The RpgProvider.</param>
        public object RpgProvider
        {
            set
            {
                INumericParameter para = (INumericParameter)_parameter;
                para.RpgProvider = value as INumericStepProvider;
            }
        }

        /// <summary>
        /// Set the EnumMemberInfoParaItem.
        /// </summary>
        /// <param name="value">The EnumMemberInfoParaItem.</param>
        public EnumMemberInfoParaItem MemberInfoFromParaItem
        {
            set
            {
                IEnumParameter para = (IEnumParameter)_parameter;
                // ValPresent chooses the EnumMemberInfo overload that also takes Val.
                if (value.ValPresent)
                {
                    para.Members.Add(new EnumMemberInfo(value.Value as Enum, value.Name, value.DisplayNameGetMethod, value.Scpi, value.Val, value.Enable, true));
                }
                else
                {
                    para.Members.Add(new EnumMemberInfo(value.Value as Enum, value.Name, value.DisplayNameGetMethod, value.Scpi, value.Enable, true));
                }
            }
        }

        /// <summary>
        /// Set the EnumMemberInfo.
        /// </summary>
        /// <param name="value">The EnumMemberInfo.</param>
        public EnumMemberInfo MemberInfo
        {
            set
            {
                IEnumParameter para = (IEnumParameter)_parameter;
                para.Members.Add(value);
            }
        }

        /// <summary>
        /// The enum type.
        /// </summary>
        /// <returns>The enum type.</returns>
        public Type EnumType
        {
            get
            {
                return _enumType;
            }
        }

        /// <summary>
        /// Set the RpgTicks.
        /// </summary>
        /// <param name="value">The RpgTicks.</param>
        public object RpgTicks
        {
            set
            {
                INumericParameter para = (INumericParameter)_parameter;
                // Needs a boxed int; a boxed double or long throws InvalidCastException on
                // unboxing.
                para.RpgTicksPerRevolution = (int)value;
            }
        }

        /// <summary>
        /// Set the DisplayName.
        /// </summary>
        /// <param name="value">The DisplayName.</param>
        public string DisplayName
        {
            set
            {
                _parameter.DisplayName = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create parameter from its string name.
        /// </summary>
        /// <param name="typeName">Parameter type name.</param>
        private void CreateParameter(string typeName)
        {
            // If type name is null, return null.
            if (typeName == null || typeName.Length <= 0)
            {
                // A null or empty name yields no parameter; ParseNode then marks the item invalid.
                _parameter = null;
                return;
            }
            // Each built-in type accepts the class name or its interface name, ignoring case, and
            // sets the value type and numeric flag together.
            if (typeName.Equals("AmplitudeParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("IAmplitudeParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new AmplitudeParameter();
                this._valueType = ParaValueTypeEnum.DOUBLE;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("DoubleParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("IDoubleParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new DoubleParameter();
                this._valueType = ParaValueTypeEnum.DOUBLE;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("FrequencyParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("IFrequencyParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new FrequencyParameter();
                this._valueType = ParaValueTypeEnum.DOUBLE;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("IntParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("IIntParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new IntParameter();
                this._valueType = ParaValueTypeEnum.INTEGER;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("RelativeAmplitudeParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("IRelativeAmplitudeParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new RelativeAmplitudeParameter();
                this._valueType = ParaValueTypeEnum.DOUBLE;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("TimeFreqParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("ITimeFreqParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new TimeFreqParameter();
                this._valueType = ParaValueTypeEnum.DOUBLE;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("TimeParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("ITimeParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new TimeParameter();
                this._valueType = ParaValueTypeEnum.DOUBLE;
                this._numeric = true;
                return;
            }
            if (typeName.Equals("BooleanParameter", StringComparison.OrdinalIgnoreCase) || typeName.Equals("IBooleanParameter", StringComparison.OrdinalIgnoreCase))
            {
                _parameter = new BooleanParameter();
                this._valueType = ParaValueTypeEnum.BOOLEAN;
                this._numeric = false;
                return;
            }
            else if (!typeName.Equals("EnumParameter", StringComparison.OrdinalIgnoreCase) && !typeName.Equals("IEnumParameter", StringComparison.OrdinalIgnoreCase))
            {
                // Use translator
                if (_translator != null)
                {
                    _parameter = _translator.GetParameter(this._key, typeName.Trim());
                }
                else
                {
                    _parameter = null;
                }
            }
            else
            {
                // Enum names always give null here; the enum constructor builds them later from
                // attributes.
                _parameter = null;
            }
        }

        /// <summary>
        /// Create enum parameter from node.
        /// </summary>
        /// <param name="node">The node.</param>
        private void CreateEnumParameter(XmlNode node)
        {
            // Invalid until an enum type is found; each early return leaves it false.
            _valid = false;
            // IEnumParameters have attributes.
            if (node.Attributes.Count <= 0)
            {
                return;
            }
            string enumName = null;
            this._enumAutoGenerate = false;
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                XmlAttribute attr = node.Attributes[i];
                if (attr.Name.Equals(AutoStateFactoryNodeStrings.ParaNameAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    enumName = attr.Value.Trim();
                }
                else if (attr.Name.Equals(AutoStateFactoryNodeStrings.ParaAutoAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    // YES and NO must match in upper case; any other AUTO value rejects the node.
                    if (attr.Value.Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue))
                    {
                        this._enumAutoGenerate = true;
                    }
                    else if (attr.Value.Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue))
                    {
                        this._enumAutoGenerate = false;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Any attribute other than NAME or AUTO rejects the whole node.
                    return;
                }
            }
            if (enumName == null || enumName.Length <= 0)
            {
                return;
            }
            this._enumType = null;
            for (int i = 0; i < _enumTypes.Length; i++)
            {
                // Matches by short or full type name, ignoring case; when several match, the last
                // in the array wins.
                if (_enumTypes[i].Name.Equals(enumName, StringComparison.OrdinalIgnoreCase) || _enumTypes[i].FullName.Equals(enumName, StringComparison.OrdinalIgnoreCase))
                {
                    this._enumType = _enumTypes[i];
                }
            }
            // The matched type must really be an enum for EnumParameter to be built.
            if (this._enumType == null || !this._enumType.IsEnum)
            {
                return;
            }
            _parameter = new EnumParameter(this._enumType, this._enumAutoGenerate, null);
            _valid = true;
        }

        #endregion

        #region ParaItem Virtual Override

        /// <summary>
        /// Parse the node under "TYPE" node.
        /// </summary>
        /// <param name="paraNode">"TYPE" node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            // The trimmed single-text content is required before the type name is looked at.
            base.ParseNode(paraNode);
            if (!_valid)
            {
                return;
            }
            // data parameter
            CreateParameter(_stringValue);
            if (_parameter == null)
            {
                _valid = false;
                return;
            }
            // The value exposed through Value is the created parameter, not the type name.
            _objValue = _parameter;
        }

        #endregion
    }

    #endregion
}
