/*
 * Extends an enum-valued parameter with member metadata read from the node's attributes: a name, a
 * SCPI string, an enable flag and an optional integer value. The base constructor parses the enum
 * value first, and CreateMemberInfo runs only if that succeeded, defaulting name and SCPI to the
 * parsed value's text. The item stays valid only if every attribute is one of the four known names
 * with a well-formed value and both name and SCPI end up non-empty. The display-name delegate
 * defaults to EnumUtils.GetEnumNullableDisplayName and can be replaced through its property.
 */
using System;
using System.Xml;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    internal class EnumMemberInfoParaItem : EnumValueParaItem
    {
        private string _name;
        private string _scpi;
        private bool _enable;
        private bool _valPresent;
        private int _val;
        private EnumDisplayNameDelegate _displayNameGetMethod;

        public EnumMemberInfoParaItem(XmlNode paraNode, string key, Type enumType, AutoStateFactoryTranslater translator, string field)
            : base(paraNode, key, enumType, translator, field)
        {
            if (!_valid)
                return;
            CreateMemberInfo(paraNode);
            // Reached only when the base parse succeeded; it is set even if CreateMemberInfo then
            // marked the item invalid.
            _displayNameGetMethod = EnumUtils.GetEnumNullableDisplayName;
        }
        private void CreateMemberInfo(XmlNode paraNode)
        {
            _name = _objValue.ToString();
            _scpi = _objValue.ToString();
            _enable = true;
            _valPresent = false;
            // Validity is cleared before the loop so that every early return below leaves the item
            // invalid, and only the last line restores it.
            _valid = false;

            for (int i = 0; i < paraNode.Attributes.Count; i++)
            {
                XmlAttribute attr = paraNode.Attributes[i];
                if (attr.Name.Equals(AutoStateFactoryNodeStrings.ParaNameAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    _name = attr.Value.Trim();
                }
                else if (attr.Name.Equals(AutoStateFactoryNodeStrings.ParaScpiAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    _scpi = attr.Value.Trim();
                }
                else if (attr.Name.Equals(AutoStateFactoryNodeStrings.ParaEnableAttibuteName))
                {
                    // Unlike the other attribute names, the enable name is compared
                    // case-sensitively; its value must be the yes or no word, in any case, or
                    // parsing stops with the item invalid.
                    if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
                        _enable = true;
                    else if (attr.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
                        _enable = false;
                    else
                        return;
                }
                else if (attr.Name.Equals(AutoStateFactoryNodeStrings.ParaValueAttibuteName, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // A non-integer value returns with the item invalid; _valPresent is set
                        // only after a successful parse, so Val is meaningful only when ValPresent
                        // is true.
                        _val = int.Parse(attr.Value.Trim());
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    _valPresent = true;
                }
                else
                    return;
            }
            // An attribute that trims to nothing, such as a name of "  ", leaves an empty string
            // and fails here.
            if ((_name.Length <= 0) || (_scpi.Length <= 0))
                return;
            _valid = true;
        }
        public EnumDisplayNameDelegate DisplayNameGetMethod
        {
            get { return _displayNameGetMethod; }
            set { _displayNameGetMethod = value; }
        }

        public string Name
        {
            get { return _name; }
        }
        public string Scpi
        {
            get { return _scpi; }
        }
        public int Val
        {
            get { return _val; }
        }
        public bool ValPresent
        {
            get { return _valPresent; }
        }
        public bool Enable
        {
            get { return _enable; }
        }
    }
}
