using Keysight.Ccl.Api.UI;
using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// Defines the BriroDor.Measurements namespace.
/// </summary>
namespace BriroDor.Measurements
{
    #region Subclasses

    /// <summary>
    /// Parses type and value data.
    /// </summary>
    internal class TypeValueParaItem : ParaItem
    {
        #region Attributes

        /// <summary>
        /// The string value type.
        /// </summary>
        protected string _stringType;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a TypValueParaItem with node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        public TypeValueParaItem(XmlNode paraNode) : base(paraNode)
        {
        }

        /// <summary>
        /// Construct a TypValueParaItem with node and key.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        public TypeValueParaItem(XmlNode paraNode, string key) : base(paraNode, key)
        {
        }

        /// <summary>
        /// Construct a TypValueParaItem with node, field and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="field">The field.</param>
        /// <param name="translator">The translator.</param>
        public TypeValueParaItem(XmlNode paraNode, AutoStateFactoryTranslater translator, string field) : base(paraNode, translator, field)
        {
        }

        /// <summary>
        /// Construct a TypValueParaItem with node key, field and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="field">The field.</param>
        /// <param name="translator">The translator.</param>
        public TypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
        }

        #endregion

        #region Parent Virtual Overrides

        /// <summary>
        /// Parse the node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            // The two child strings are cleared, so a node missing TYPE or VALUE fails the final
            // check.
            _valid = true;
            this._stringType = null;
            this._stringValue = null;
            if (!paraNode.HasChildNodes)
            {
                _valid = false;
                return;
            }
            // Every child must be a TYPE or VALUE element, ignoring case; whitespace, comments or
            // any other node makes the item invalid. A repeated child overwrites the earlier one.
            for (int i = 0; i < paraNode.ChildNodes.Count; i++)
            {
                XmlNode node = paraNode.ChildNodes[i];
                if (node.Name.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeName, StringComparison.OrdinalIgnoreCase))
                {
                    this._stringType = node.InnerText.Trim();
                }
                else if (node.Name.Equals(AutoStateFactoryNodeStrings.ParaValueAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    this._stringValue = node.InnerText.Trim();
                }
                else
                {
                    _valid = false;
                    return;
                }
            }
            // Both children must be present, though either may hold empty text.
            if (this._stringType == null || this._stringValue == null)
            {
                _valid = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses key data.
    /// </summary>
    internal class KeyTypeValueParaItem : TypeValueParaItem
    {
        #region Attributes

        /// <summary>
        /// The flag of whether using the translate function.
        /// </summary>
        protected bool _bTranslate;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a KeyTypeValueParaItem with node and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="translator">The translator.</param>
        public KeyTypeValueParaItem(XmlNode paraNode, AutoStateFactoryTranslater translator) : base(paraNode, translator, AutoStateFactoryNodeStrings.ParaKeyNodeName)
        {
            // The key is built here, not in ParseNode, so the translator-driven step runs only
            // after type parsing succeeded.
            if (!_valid)
            {
                return;
            }
            CreateKey();
        }

        #endregion

        #region TypeValueParaItem Overrides

        /// <summary>
        /// Parse the node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
            {
                return;
            }
            // Only Translate or Raw is accepted, ignoring case; any other type makes the item
            // invalid.
            if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeTranslateValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = true;
            }
            else if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeRawValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = false;
            }
            else
            {
                _valid = false;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the key.
        /// </summary>
        protected void CreateKey()
        {
            // Raw keys are used verbatim; Translate keys go through the translator.
            if (!_bTranslate)
            {
                _key = _stringValue;
            }
            else
            {
                // use translator
                if (_translator != null)
                {
                    // Without a translator the key passed in stays, so an empty one later fails
                    // the check below.
                    _key = _translator.GetKey(_stringValue);
                }
            }
            // An empty key is invalid, whether raw or translated.
            if (_key == null || _key.Length <= 0)
            {
                _valid = false;
                return;
            }
            _objValue = _key;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the key.
        /// </summary>
        /// <returns>The key.</returns>
        public string Key
        {
            get
            {
                return _key;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses numeric data.
    /// </summary>
    internal class NumericTypeValueParaItem : TypeValueParaItem
    {
        #region Enums

        protected enum NumericParaTypeEnum
        {
            NUMERIC, 
        }

        #endregion

        #region Attributes

        /// <summary>
        /// An NumericParaTypeEnum enumeration value.
        /// </summary>
        protected NumericParaTypeEnum _enumType;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a NumericTypeValueParaItem with node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        public NumericTypeValueParaItem(XmlNode paraNode) : base(paraNode)
        {
        }

        /// <summary>
        /// Construct a NumericTypeValueParaItem with node, key, translator and field.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="field">The field.</param>
        public NumericTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
        }

        #endregion 

        #region TypeValueParaItem Overrides

        /// <summary>
        /// Parse node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
            {
                return;
            }
            // Only the Numeral type is accepted here, ignoring case.
            if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeNumericValue, StringComparison.OrdinalIgnoreCase))
            {
                this._enumType = NumericParaTypeEnum.NUMERIC;
            }
            else
            {
                _valid = false;
                return;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses double data.
    /// </summary>
    internal class DoubleTypeValueParaItem : NumericTypeValueParaItem
    {
        #region Attributes

        /// <summary>
        /// The double value.
        /// </summary>
        protected double _doubleValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a DoubleTypeValueParaItem with node, key, translator and field.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="field">The field.</param>
        public DoubleTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
        }

        #endregion

        #region NumericTypeValueParaItem Overrides

        /// <summary>
        /// Parse node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            // Runs even when base parsing failed, so the translator can still supply the value.
            CreateDouble();
        }

        /// <summary>
        /// Create double value.
        /// </summary>
        protected virtual void CreateDouble()
        {
            // A failed parse, such as a non-Numeral type or missing children, falls back to the
            // translator, which may turn the item valid again.
            if (!_valid)
            {
                if (_translator != null)
                {
                    // The translator may see a null _stringValue when the VALUE child was missing.
                    if (_translator.GetDoubleValue(this._key, this._field, this._stringValue, out this._doubleValue))
                    {
                        _valid = true;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                try
                {
                    // Invariant culture makes "1.5" parse the same on every system locale; "1,5"
                    // is rejected.
                    _doubleValue = double.Parse(_stringValue, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    _valid = false;
                }
            }
            if (_valid)
            {
                // The double is boxed, so MinValue and MaxValue setters take the double branch.
                _objValue = this._doubleValue;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses int data.
    /// </summary>
    internal class IntTypeValueParaItem : NumericTypeValueParaItem
    {
        #region Attributes

        /// <summary>
        /// The int value.
        /// </summary>
        protected int _intValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a IntTypeValueParaItem with node, key, translator and field.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="field">The field.</param>
        public IntTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
        }

        #endregion

        #region NumericTypeValueParaItem Overrides

        /// <summary>
        /// Parse node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            // As with doubles, the translator is tried when base parsing fails.
            CreateInt();
        }

        /// <summary>
        /// Create int value.
        /// </summary>
        protected virtual void CreateInt()
        {
            if (_valid == false)
            {
                if (_translator != null)
                {
                    if (_translator.GetIntValue(this._key, this._field, this._stringValue, out this._intValue))
                    {
                        _valid = true;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                try
                {
                    // Uses the current culture and allows no decimal point: "12" parses, "12.0"
                    // and values beyond Int32 are rejected as invalid.
                    _intValue = int.Parse(_stringValue);
                }
                catch (System.Exception)
                {
                    _valid = false;
                }
            }
            if (_valid)
            {
                // The boxed int sends MinValue and MaxValue setters down the int path.
                _objValue = this._intValue;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses YES and NO data.
    /// </summary>
    internal class YesNoParaItem : ParaItem
    {
        #region Attributes

        /// <summary>
        /// YES or NO flag
        /// </summary>
        protected bool _yes;

        #endregion
        
        #region Constructors

        /// <summary>
        /// Construct a YesNoParaItem with node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        public YesNoParaItem(XmlNode paraNode) : base(paraNode)
        {
        }

        #endregion
        
        #region ParaItem Overrides

        /// <summary>
        /// Parse node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            // The base check may fail, but _stringValue is still the trimmed text and never null.
            base.ParseNode(paraNode);
            // YES and NO ignore case here, unlike the AUTO attribute in CreateEnumParameter.
            if (this._stringValue.Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
            {
                this._yes = true;
            }
            else if (this._stringValue.Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
            {
                this._yes = false;
            }
            else
            {
                _valid = false;
            }
            if (_valid)
            {
                _objValue = _yes;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses unit data.
    /// </summary>
    internal class UnitTypeValueParaItem : TypeValueParaItem
    {
        #region Attributes

        /// <summary>
        /// The translation flag.
        /// </summary>
        protected bool _bTranslate;

        /// <summary>
        /// The unit flag.
        /// </summary>
        protected string _unit;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a UnitTypeValueParaItem with node key, field and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="field">The field.</param>
        /// <param name="translator">The translator.</param>
        public UnitTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
            if (!_valid)
            {
                return;
            }
            // Unit creation runs only after the type was accepted as Translate or Raw.
            CreateUnit();
        }

        #endregion

        #region TypeValueParaItem Overrides

        /// <summary>
        /// Parse Xml node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
            {
                return;
            }
            if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeTranslateValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = true;
            }
            else if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeRawValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = false;
            }
            else
            {
                _valid = false;
                return;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create unit.
        /// </summary>
        protected void CreateUnit()
        {
            if (!_bTranslate)
            {
                this._unit = _stringValue;
            }
            else
            {
                // use translator
                if (_translator != null)
                {
                    // The translator receives value, key and field in that order; a null result
                    // makes the item invalid.
                    this._unit = _translator.GetUnit(this._stringValue, this._key, this._field);
                }
            }
            // Unlike keys, an empty unit string is allowed; only null is rejected, including
            // Translate with no translator.
            if (_unit == null)
            {
                _valid = false;
                return;
            }
            _objValue = _unit;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the unit.
        /// </summary>
        /// <returns>The unit.</returns>
        public string Unit
        {
            get
            {
                return _unit;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses format data.
    /// </summary>
    internal class FormatTypeValueParaItem : TypeValueParaItem
    {
        #region Attributes

        /// <summary>
        /// The translation flag.
        /// </summary>
        protected bool _bTranslate;

        /// <summary>
        /// The format flag.
        /// </summary>
        protected string _format;

        #endregion
    
        #region Constructors

        /// <summary>
        /// Construct a FormatTypeValueParaItem with node key, field and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="field">The field.</param>
        /// <param name="translator">The translator.</param>
        public FormatTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
            if (!_valid)
            {
                return;
            }
            // Format creation runs only when base parsing succeeded.
            CreateFormat();
        }

        #endregion

        #region TypeValueParaItem Overrides

        /// <summary>
        /// Parse Xml node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
            {
                return;
            }
            if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeTranslateValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = true;
            }
            else if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeRawValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = false;
            }
            else
            {
                _valid = false;
                return;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the format.
        /// </summary>
        protected void CreateFormat()
        {
            if (!_bTranslate)
            {
                this._format = _stringValue;
            }
            else
            {
                // use translator
                if (_translator != null)
                {
                    this._format = _translator.GetFormat(this._stringValue, this._key, this._field);
                }
            }
            // An empty format string stays valid; only null is rejected.
            if (_format == null)
            {
                _valid = false;
                return;
            }
            _objValue = this._format;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the format.
        /// </summary>
        /// <returns>The format.</returns>
        public string Format
        {
            get
            {
                return _format;
            }
        }

        #endregion
    }

    /// <summary>
    /// Parses display name data.
    /// </summary>
    internal class DisplayNameTypeValueParaItem : TypeValueParaItem
    {
        #region Attributes

        /// <summary>
        /// The translation flag.
        /// </summary>
        protected bool _bTranslate;

        /// <summary>
        /// The display name flag.
        /// </summary>
        protected string _display;

        #endregion
    
        #region Constructors

        /// <summary>
        /// Construct a DisplayNameTypeValueParaItem with node, key, field and translator.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        /// <param name="key">The key.</param>
        /// <param name="field">The field.</param>
        /// <param name="translator">The translator.</param>
        public DisplayNameTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field) : base(paraNode, key, translator, field)
        {
            if (!_valid)
            {
                return;
            }
            // The display name is built only after the Translate or Raw type was accepted.
            CreateDisplay();
        }

        #endregion

        #region TypeValueParaItem Overrides

        /// <summary>
        /// Parse Xml node.
        /// </summary>
        /// <param name="paraNode">The node.</param>
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
            {
                return;
            }
            if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeTranslateValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = true;
            }
            else if (this._stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeRawValue, StringComparison.OrdinalIgnoreCase))
            {
                this._bTranslate = false;
            }
            else
            {
                _valid = false;
                return;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the name.
        /// </summary>
        protected void CreateDisplay()
        {
            if (!_bTranslate)
            {
                this._display = _stringValue;
            }
            else
            {
                // use translator
                if (_translator != null)
                {
                    this._display = _translator.GetDisplay(this._stringValue, this._key, this._field);
                }
            }
            // An empty display name stays valid; only null, including Translate with no
            // translator, is rejected.
            if (_display == null)
            {
                _valid = false;
                return;
            }
            _objValue = this._display;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the name.
        /// </summary>
        /// <returns>The name.</returns>
        public string DisplayName
        {
            get
            {
                return _display;
            }
        }

        #endregion
    }

    #endregion
}
