/*
 * Interprets a parameter's string value as a boolean and stores it as the item's value when valid.
 */
using System;
using System.Xml;

namespace BriroDor.Measurements
{
    internal class TrueFalseParaItem : ParaItem
    {
        protected bool _true;
        public TrueFalseParaItem(XmlNode paraNode)
            : base(paraNode)
        {
        }
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);

            // Accepted text is the true word or the no word, compared case-insensitively; any
            // other text marks the item invalid.
            if (_stringValue.Equals(AutoStateFactoryNodeStrings.ParaValueAttributeTrueValue, StringComparison.OrdinalIgnoreCase))
                _true = true;
            else if (_stringValue.Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
                _true = false;
            else
                _valid = false;
            // _valid may already be false from the base parse, in which case no value is stored
            // whatever the text.
            if (_valid)
                _objValue = _true;
        }
    }
}
