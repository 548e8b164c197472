/*
 * Defines daily common credit figures. Unlike ICrdDiarioPessPreCartao, the three rates here are
 * strings and the three balances are ints, while concessions value and term are doubles.
 */
namespace TELVOVIO.BPOContabil.DML
{
    public interface ICrdDiarioPessPreComum
    {
        string TxMedJuros { get; set; }
        string TxMedEncFiscais { get; set; }
        string TxMedEncOperacionais { get; set; }
        /// <summary>
        /// VlrConcessoes and PrzDecMedConcessoes are the only doubles in this interface.
        /// </summary>
        double VlrConcessoes { get; set; }
        double PrzDecMedConcessoes { get; set; }
        int SldCarAtiva { get; set; }
        int SldCedido { get; set; }
        int SldAdquirido { get; set; }
    }
}
