/*
 * Builds a SCPI string for a parameter from an optional head attribute followed by the parameter's
 * value, each either used literally or mapped through the translator. ParseNode accepts only the
 * translate or raw type and records the choice in _bTranslate. If the item is still valid, the
 * constructor calls CreateScpi, which reads the head, translate, command and query attributes,
 * resolves the head, and appends the resolved value. The joined string becomes the item's value,
 * and the Command and Query flags are exposed alongside it.
 */
using System;
using System.Xml;

namespace BriroDor.Measurements
{
    internal class ScpiTypeValueParaItem : TypeValueParaItem
    {
        /// <summary>
        /// True when the head attribute is a translator key rather than literal text.
        /// </summary>
        protected bool _bTranslateHead;
        protected string _head;
        /// <summary>
        /// True when the value itself is mapped through the translator; set by ParseNode from the
        /// type.
        /// </summary>
        protected bool _bTranslate;
        protected string _scpi;
        /// <summary>
        /// Both flags start true in CreateScpi and are turned off only by an explicit no value.
        /// </summary>
        protected bool _command;
        protected bool _query;
        public ScpiTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field)
            : base(paraNode, key, translator, field)
        {
            if (!_valid)
                return;
            CreateScpi(paraNode);
        }
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
                return;
            if (_stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeTranslateValue, StringComparison.OrdinalIgnoreCase))
            {
                _bTranslate = true;
                return;
            }
            if (_stringType.Equals(AutoStateFactoryNodeStrings.ParaTypeAttributeRawValue, StringComparison.OrdinalIgnoreCase))
            {
                _bTranslate = false;
                return;
            }
            // Any type other than translate or raw makes the item invalid.
            _valid = false;
        }
        protected void CreateScpi(XmlNode paraNode)
        {
            // Cleared first so that every early return below leaves the item invalid.
            _valid = false;
            _bTranslateHead = false;
            _head = null;
            _command = true;
            _query = true;
            // Attribute names are trimmed and compared case-insensitively, and unknown names are
            // skipped; a flag attribute whose value is neither yes nor no stops parsing with the
            // item invalid.
            for (int i = 0; i < paraNode.Attributes.Count; i++)
            {
                XmlAttribute attr = paraNode.Attributes[i];
                if (attr.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaHeadAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    _head = attr.Value.Trim();
                }
                else if (attr.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaTranslateAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
                        _bTranslateHead = true;
                    else if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
                        _bTranslateHead = false;
                    else
                        return;
                }
                else if (attr.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaCommandAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
                        _command = true;
                    else if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
                        _command = false;
                    else
                        return;
                }
                else if (attr.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaQueryAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
                        _query = true;
                    else if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
                        _query = false;
                    else
                        return;
                }
            }
            // A translated head needs both a head and a translator, or resolution yields null and
            // the item stays invalid; an untranslated head is used as written, and a missing one
            // becomes empty text so that the value alone forms the SCPI.
            if (_bTranslateHead)
            {
                if (_head == null)
                    _scpi = null;
                else if (_translator != null)
                    _scpi = _translator.GetScpi(_head, _key, _field);
                else
                    _scpi = null;
            }
            else
            {
                if (_head == null)
                    _scpi = "";
                else
                    _scpi = _head;
            }
            if (_scpi == null)
                return;
            string scpi = null;
            // Raw types append the value unchanged; translated types need a translator, and
            // without one scpi stays null and the item stays invalid.
            if (!_bTranslate)
                scpi = _stringValue;
            else if (_translator != null)
                scpi = _translator.GetScpi(_stringValue, _key, _field);
            if (scpi == null)
                return;
            // Example: an untranslated head "SENS:" and a raw value "FREQ" join to "SENS:FREQ";
            // because the head is trimmed, any separator must be part of the value.
            this._scpi += scpi;

            // A missing head combined with an empty value gives empty text, which is rejected
            // here.
            if ((_scpi == null) || (_scpi.Length <= 0))
                return;
            _valid = true;
            _objValue = _scpi;
        }

        public string Scpi
        {
            get { return _scpi; }
        }
        public bool Command
        {
            get { return _command; }
        }
        public bool Query
        {
            get { return _query; }
        }
    }
}
