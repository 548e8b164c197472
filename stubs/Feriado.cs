// Stand-in for the back office's holiday calendar (TELVOVIO.BPOBack): it knows Brazil's
// fixed-date national holidays only.
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOBack.DML
{
    public class Feriado
    {
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
    }
}

namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DML;

    public class BoFeriado
    {
        private static readonly Dictionary<string, string> FeriadosNacionais = new Dictionary<string, string>
        {
            { "01-01", "Confraternização Universal" }, { "04-21", "Tiradentes" }, { "05-01", "Dia do Trabalho" },
            { "09-07", "Independência do Brasil" }, { "10-12", "Nossa Senhora Aparecida" }, { "11-02", "Finados" },
            { "11-15", "Proclamação da República" }, { "11-20", "Dia Nacional de Zumbi e da Consciência Negra" }, { "12-25", "Natal" }
        };

        public Feriado ConsultarFeriado(DateTime pData)
        {
            if (!FeriadosNacionais.TryGetValue(pData.ToString("MM-dd"), out string descricao))
                return null;
            return new Feriado() { Data = pData.Date, Descricao = descricao };
        }
    }
}
