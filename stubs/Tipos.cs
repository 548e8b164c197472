// Stand-in for the extension methods of the maker's TELVOVIO.Util.Tipos library that this project calls.
using System;
using System.ComponentModel;
using System.Linq;

namespace TELVOVIO.Util.Tipos
{
    public static class Extensoes
    {
        public static DateTime SubstractDays(this DateTime pData, int pDias) => pData.AddDays(-pDias);

        public static bool IsLastDayOfTheMonth(this DateTime pData) => pData.AddDays(1).Month != pData.Month;

        /// <summary>The last Monday to Friday of the month.</summary>
        public static bool ÉUltimoDiaUtilDoMes(this DateTime pData)
        {
            DateTime ultimoDia = new DateTime(pData.Year, pData.Month, DateTime.DaysInMonth(pData.Year, pData.Month));
            while (ultimoDia.DayOfWeek == DayOfWeek.Saturday || ultimoDia.DayOfWeek == DayOfWeek.Sunday)
                ultimoDia = ultimoDia.AddDays(-1);
            return pData.Date == ultimoDia;
        }

        public static string OnlyNumber(this string pTexto) => new string(pTexto.Where(char.IsDigit).ToArray());

        /// <summary>The [DefaultValue] of an enum member.</summary>
        public static string ToDefaultValue(this Enum pValor)
        {
            DefaultValueAttribute atributo = (DefaultValueAttribute)Attribute.GetCustomAttribute(
                pValor.GetType().GetField(pValor.ToString()), typeof(DefaultValueAttribute));
            return atributo?.Value?.ToString();
        }
    }
}
