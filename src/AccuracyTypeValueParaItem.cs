/*
 * Turns a parameter node's type and comma-separated value into an Accuracy object and stores it as
 * the item's value. After the base parse succeeds, ParseNode splits the value on commas and
 * dispatches on the type name, compared case-insensitively, to one of three builders; any other
 * type is resolved by the translator. A builder that gets the wrong argument count or cannot parse
 * an argument leaves _accuracy null, and ParseNode then marks the item invalid.
 */
using System;
using System.Xml;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    internal class AccuracyTypeValueParaItem : TypeValueParaItem
    {
        /// <summary>
        /// Holds the built accuracy; null means the chosen builder or the translator lookup failed.
        /// </summary>
        protected Accuracy _accuracy;
        public AccuracyTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field)
            : base(paraNode, key, translator, field)
        {
        }
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
                return;

            // Example: type FixedAccuracy with value "3" gives one argument, so
            // CreateFixedAccuracy calls AccuracyFactory.Fixed(3); a value of "3,2" gives two
            // arguments and is rejected.
            string[] strVal = _stringValue.Split(new char[] { ',' });
            if (_stringType.Equals("FixedAccuracy", StringComparison.OrdinalIgnoreCase))
            {
                CreateFixedAccuracy(strVal);
            }
            else if (_stringType.Equals("ComplexAccuracy", StringComparison.OrdinalIgnoreCase))
            {
                CreateComplexAccuracy(strVal);
            }
            else if (_stringType.Equals("RelativeAccuracy", StringComparison.OrdinalIgnoreCase))
            {
                CreateRelativeAccuracy(strVal);
            }
            else if (_translator != null)
            {
                // Type names other than the three built-in ones are looked up by type name, item
                // key and field.
                _accuracy = _translator.GetAccuracy(_stringType, _key, _field);
            }
            else
            {
                _valid = false;
                return;
            }
            // The builders and the translator all report failure as null, so this single check
            // covers every branch; the object cast makes it a plain reference comparison that
            // ignores any == overload on Accuracy.
            if ((object)_accuracy == null)
            {
                _valid = false;
                return;
            }
            _objValue = _accuracy;
        }
        private void CreateFixedAccuracy(string[] args)
        {
            if (args.Length != 1)
            {
                _accuracy = null;
                return;
            }
            try
            {
                // int.Parse throws on blank, non-numeric or out-of-range text, and the catch turns
                // any such failure into a null accuracy.
                int dec = int.Parse(args[0]);
                _accuracy = AccuracyFactory.Fixed(dec);
            }
            catch (Exception)
            {
                _accuracy = null;
            }

        }
        private void CreateComplexAccuracy(string[] args)
        {
            if (args.Length != 2)
            {
                _accuracy = null;
                return;
            }
            try
            {
                // The first argument goes to dec and the second to sigDigits, so "2,4" gives
                // AccuracyFactory.Complex(2, 4).
                int dec = int.Parse(args[0]);
                int sigDigits = int.Parse(args[1]);
                _accuracy = AccuracyFactory.Complex(dec, sigDigits);
            }
            catch (Exception)
            {
                _accuracy = null;
            }

        }
        private void CreateRelativeAccuracy(string[] args)
        {
            if (args.Length != 1)
            {
                _accuracy = null;
                return;
            }
            try
            {
                int sigDigits = int.Parse(args[0]);
                _accuracy = AccuracyFactory.Relative(sigDigits);
            }
            catch (Exception)
            {
                _accuracy = null;
            }

        }
    }
}
