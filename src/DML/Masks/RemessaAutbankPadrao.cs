using System;

namespace TELVOVIO.BPOContabil.DML.Masks
{
    /// <summary>
    /// One accounting entry of the Autbank integration.
    /// </summary>
    public class RemessaAutbankPadrao
    {
        public DateTime DataMovimento { get; set; }
        public string ContaDebito { get; set; }
        public string ContaCredito { get; set; }
        public double Valor { get; set; }
        public string Historico { get; set; }
    }
}
