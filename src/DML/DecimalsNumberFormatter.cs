using System;

using TELVOVIO.Dados;
using System.Data.SqlClient;
using TELVOVIO.Util;
using System.Globalization;

namespace TELVOVIO.BPOContabil.DML
{
    public class DecimalsNumberFormatter : ICustomFormatter, IFormatProvider
    {
        private readonly NumberFormatInfo _format;

        public DecimalsNumberFormatter(int decimalPlaces)
        {
            // A new NumberFormatInfo starts from invariant settings, not the current culture.
            _format = new NumberFormatInfo();
            _format.NumberDecimalDigits = decimalPlaces;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The format string from the placeholder is ignored for every argument; a double is
            // written fixed-point with the decimal places given to the constructor.
            if (arg is double)
            {
                return ((double)arg).ToString("F", _format);
            }
            return arg == null ? string.Empty : arg.ToString();
        }

        /// <summary>
        /// String.Format asks the provider for an ICustomFormatter, so returning this sends every
        /// argument through Format; other requests get null.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }
            return null;
        }
    }
}
