/*
 * Defines monthly revolving-credit figures as doubles: a loss-write-off balance, balances and
 * counts for the Ate14, Ate60, Ate90 and Maior90 buckets, and an average term. It is not derived
 * from ICrdMensalPessPreComum.
 */
namespace TELVOVIO.BPOContabil.DML
{
    public interface ICrdMensalCarRotativo
    {
        double SldBaiPrejuizo { get; set; }
        double SldCarAte14 { get; set; }
        double SldCarAte60 { get; set; }
        double SldCarAte90 { get; set; }
        double SldCarMaior90 { get; set; }
        /// <summary>
        /// Counts are typed as double, like the balances, even though they are quantities.
        /// </summary>
        double QtdConAte14 { get; set; }
        double QtdConAte60 { get; set; }
        double QtdConAte90 { get; set; }
        double QtdConMaior90 { get; set; }
        double PrzMedCarteira { get; set; }
    }
}
