/*
 * Chooses how a number is shown within a character budget and supplies the matching .NET numeric
 * format string. Formatter holds the budget, a decimal count and the value. When no notation is
 * given, it builds a StandardNotation to measure the fixed-point width. It falls back to
 * ScientificNotation when that width exceeds the budget or when the fixed-point text would show
 * only zeros. Each read of FormatString asks Factory for a fresh notation object of the chosen
 * kind.
 */
namespace Reporter
{
    using System;

    public class Formatter
    {
        private int _characters;
        private int _decimals;
        private double _number;

        private readonly FormatType _formatType;

        public enum FormatType
        {
            Standard,
            Scientific
        }

        public Formatter(int characters, int decimals, double number, FormatType formatType)
        {
            SetupMembers(characters, decimals, number);
            _formatType = formatType;
        }

        public Formatter(int characters, int decimals, double number)
        {
            SetupMembers(characters, decimals, number);
            // SetupMembers must run first, because GetFormatType reads the budget, decimals and
            // number that it stores.
            _formatType = GetFormatType();
        }

        private void SetupMembers(int characters, int decimals, double number)
        {
            // A budget of zero or less is rejected, as is a negative decimal count; zero decimals
            // are allowed.
            if (characters <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (decimals < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            _characters = characters;
            _decimals = decimals;
            _number = number;
        }

        public FormatType GetFormatType()
        {
            // Only zero (including negative zero) passes this test, since double.Epsilon is the
            // smallest positive double, so zero is shown in standard notation without being
            // measured.
            if (Math.Abs(_number) < double.Epsilon)
            {
                return FormatType.Standard;
            }

            var standardNotation = new StandardNotation(_decimals, _number);
            // When the fixed-point text fits the budget, standard notation is used unless the
            // helper reports that text as all zeros, in which case scientific is chosen instead.
            if (standardNotation.GetCharacterCount() <= _characters)
            {
                return standardNotation.AllDigitsAreZero() 
                    ? FormatType.Scientific 
                    : FormatType.Standard;
            }
            return FormatType.Scientific;
        }

        public static FreeNotation Factory(FormatType formatType, int decimals, double number)
        {
            switch (formatType)
            {
                case FormatType.Standard:
                    return new StandardNotation(decimals, number);
                case FormatType.Scientific:
                    return new ScientificNotation(decimals, number);
                default:
                    return new StandardNotation(decimals, number);
            }
        }

        public string FormatString
        {
            get
            {
                return Factory(_formatType, _decimals, _number).FormatString;
            }
        }
    }

    public abstract class FreeNotation
    {
        protected readonly double _number;

        protected FreeNotation(double number)
        {
            _number = number;
        }

        public abstract string FormatString { get; }
    }

    public class ScientificNotation : FreeNotation
    {
        private readonly int _decimals;

        public ScientificNotation(int decimals, double number)
            : base(number)
        {
            _decimals = decimals;
        }

        public override string FormatString
        {
            get
            {
                // Appends the .NET exponent section, which always writes the exponent sign and at
                // least one exponent digit.
                return FormatHelper.GetDecimalFormatString(_decimals) + "E+0";
            }
        }
    }

    public class StandardNotation : FreeNotation
    {
        private readonly int _decimals;

        public StandardNotation(int decimals, double number)
            : base(number)
        {
            _decimals = decimals;
        }

        public override string FormatString
        {
            get
            {
                return FormatHelper.GetDecimalFormatString(_decimals);
            }
        }

        public int GetCharacterCount()
        {
            // Width of the fixed-point text is sign characters plus integer digits plus one
            // decimal point plus the decimals; for example, a sign count of 1, 3 integer digits
            // and 2 decimals give 1 + 3 + 1 + 2 = 7 characters.
            return CommonControls.MathHelper.GetSignCount(_number)
                + CommonControls.MathHelper.GetIntegerDigitCount(_number)
                + ".".Length // account for decimal point
                + _decimals;
        }

        public bool AllDigitsAreZero()
        {
            return FormatHelper.AllDigitsAreZero(_number.ToString(FormatString));
        }
    }
}
