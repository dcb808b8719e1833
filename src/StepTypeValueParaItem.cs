/*
 * Turns a parameter's type and comma-separated value into an INumericStepProvider and stores it as
 * the item's value. After the base parse succeeds, ParseNode dispatches on the type name, compared
 * case-insensitively, to one of six builders; any other type is resolved by the translator, and
 * without a translator the item is invalid. Each builder checks the argument count, parses numbers
 * where needed, and leaves _step null on a mismatch or an exception, which ParseNode turns into an
 * invalid item. The constant and digit builders take numeric arguments, and the other four accept
 * only an empty value.
 */
using System;
using System.Globalization;
using System.Xml;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    internal class StepTypeValueParaItem : TypeValueParaItem
    {
        protected INumericStepProvider _step;
        public StepTypeValueParaItem(XmlNode paraNode, string key, AutoStateFactoryTranslater translator, string field)
            : base(paraNode, key, translator, field)
        {
        }
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);
            if (!_valid)
                return;

            // Example: DigitStepProvider with "3,0.5" splits into two arguments, so the
            // two-argument constructor receives 3 and 0.5.
            string[] strVal = _stringValue.Split(new char[] { ',' });
            if (_stringType.Equals("ConstantStepProvider", StringComparison.OrdinalIgnoreCase))
            {
                CreateConstantStepProvider(strVal);
            }
            else if (_stringType.Equals("DigitStepProvider", StringComparison.OrdinalIgnoreCase))
            {
                CreateDigitStepProvider(strVal);
            }
            else if (_stringType.Equals("TwoPPDStepProvider", StringComparison.OrdinalIgnoreCase))
            {
                CreateTwoPPDStepProvider(strVal);
            }
            else if (_stringType.Equals("ThreePPDStepProvider", StringComparison.OrdinalIgnoreCase))
            {
                CreateThreePPDStepProvider(strVal);
            }
            else if (_stringType.Equals("SixPPDStepProvider", StringComparison.OrdinalIgnoreCase))
            {
                CreateSixPPDStepProvider(strVal);
            }
            else if (_stringType.Equals("SixPPDRpgProvider", StringComparison.OrdinalIgnoreCase))
            {
                CreateSixPPDRpgProvider(strVal);
            }
            else if (_translator != null)
            {
                // Looked up by type name, key and field; a null result is caught by the check
                // below.
                _step = _translator.GetStepProvicer(_stringType, _key, _field);
            }
            else
            {
                _valid = false;
                return;
            }
            // A single reference null check covers every branch's result, since each reports
            // failure as null.
            if ((object)_step == null)
            {
                _valid = false;
                return;
            }
            _objValue = _step;
        }
        private void CreateConstantStepProvider(string[] args)
        {
            if (args.Length != 1)
            {
                _step = null;
                return;
            }
            try
            {
                // The invariant culture fixes the decimal point as '.', so "0.1" gives a step of
                // 0.1; "0,1" would already have been split into two arguments and rejected above.
                double step = double.Parse(args[0], CultureInfo.InvariantCulture);
                _step = new ConstantStepProvider(step);
            }
            catch (Exception)
            {
                _step = null;
            }

        }
        private void CreateDigitStepProvider(string[] args)
        {
            if (args.Length != 1 && args.Length != 2)
            {
                _step = null;
                return;
            }
            try
            {
                // The digit count uses int.Parse with the current culture, while the optional
                // second argument below uses the invariant culture.
                int sigDigits = int.Parse(args[0]);
                if (args.Length == 1)
                    _step = new DigitStepProvider(sigDigits);
                else
                {
                    // Only present when the value has two comma-separated parts; otherwise the
                    // one-argument constructor is used.
                    double exprse = double.Parse(args[1], CultureInfo.InvariantCulture);
                    _step = new DigitStepProvider(sigDigits, exprse);
                }
            }
            catch (Exception)
            {
                _step = null;
            }

        }
        private void CreateTwoPPDStepProvider(string[] args)
        {
            // Split never yields zero elements, so an empty value arrives as one empty argument; the
            // same holds for the three providers below.
            if (args.Length != 1 || args[0].Trim().Length != 0)
            {
                _step = null;
                return;
            }
            try
            {
                // The try makes a throwing constructor yield a null step and an invalid item
                // instead of an exception.
                _step = new TwoPPDStepProvider();
            }
            catch (Exception)
            {
                _step = null;
            }

        }
        private void CreateThreePPDStepProvider(string[] args)
        {
            if (args.Length != 1 || args[0].Trim().Length != 0)
            {
                _step = null;
                return;
            }
            try
            {
                _step = new ThreePPDStepProvider();
            }
            catch (Exception)
            {
                _step = null;
            }

        }
        private void CreateSixPPDStepProvider(string[] args)
        {
            if (args.Length != 1 || args[0].Trim().Length != 0)
            {
                _step = null;
                return;
            }
            try
            {
                _step = new SixPPDStepProvider();
            }
            catch (Exception)
            {
                _step = null;
            }

        }
        private void CreateSixPPDRpgProvider(string[] args)
        {
            if (args.Length != 1 || args[0].Trim().Length != 0)
            {
                _step = null;
                return;
            }
            try
            {
                // Example: a value of "  " trims to empty and is accepted, while "1" is rejected
                // before construction.
                _step = new SixPPDRpgProvider();
            }
            catch (Exception)
            {
                _step = null;
            }

        }
    }
}
