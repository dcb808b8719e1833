/*
 * Converts a parameter's string value into a member of a given enum type and stores it as the
 * item's value. Enum.Parse is tried first, ignoring case; if it throws, the translator maps the
 * string, and with no translator or a null mapping the item is invalid.
 */
using System;
using System.Xml;

namespace BriroDor.Measurements
{
    internal class EnumValueParaItem : ParaItem
    {
        protected Type _enumType;
        public EnumValueParaItem(XmlNode paraNode, string key, Type enumType, AutoStateFactoryTranslater translator, string field)
            : base(paraNode, key, translator, field)
        {
            _enumType = enumType;
            if (!_valid)
                return;
            CreateValue();
        }
        private void CreateValue()
        {
            // Cleared first so that each return before the last line leaves the item invalid.
            _valid = false;
            if (!_enumType.IsEnum)
                return;
            try
            {
                _objValue = Enum.Parse(_enumType, _stringValue, true);
            }
            catch (Exception)
            {
                if (_translator != null)
                {
                    _objValue = _translator.GetEnumValue(_key, _field, _stringValue, _enumType);
                    if (_objValue == null)
                        return;
                }
                else
                {
                    _objValue = null;
                    _valid = false;
                    return;
                }
            }
            _valid = true;
        }
    }
}
