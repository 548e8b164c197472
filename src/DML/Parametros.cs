using System;

namespace TELVOVIO.BPOContabil.DML
{
    /// <summary>
    /// The single accounting parameters record: the institution and its contact, the minimum wage
    /// and the closing dates.
    /// </summary>
    public class Parametros
    {
        public string Cnpj { get; set; }
        public string TelContato { get; set; }
        public string NomeContato { get; set; }
        public string EmailContato { get; set; }
        public string NomeInstituicao { get; set; }
        public double SalarioMinimo { get; set; }
        public DateTime DataFechamento { get; set; }
        public DateTime DataPreFechamento { get; set; }
        public DateTime DataTemporariaFechamento { get; set; }
    }
}
