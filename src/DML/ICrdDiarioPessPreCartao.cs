/*
 * Defines the daily card-credit figures as doubles: three average rates (juros, encargos fiscais
 * and encargos operacionais) and active, ceded and acquired balances.
 */
namespace TELVOVIO.BPOContabil.DML
{
    public interface ICrdDiarioPessPreCartao
    {
        double TxMedJuros { get; set; }
        double TxMedEncFiscais { get; set; }
        double TxMedEncOperacionais { get; set; }
        double SldCarAtiva { get; set; }
        double SldCedido { get; set; }
        double SldAdquirido { get; set; }
    }
}
