/*
 * Extends ICrdDiarioPessPreCartao with minimum and maximum rates and an int count of new
 * contracts. An implementer must therefore also provide all the base members.
 */
namespace TELVOVIO.BPOContabil.DML
{
    public interface ICrdDiarioPessPreCartaoRotativo : ICrdDiarioPessPreCartao
    {
        double TxMinima { get; set; }
        double TxMaxima { get; set; }
        int QtdNovContratos { get; set; }
    }
}
