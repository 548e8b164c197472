/*
 * Defines monthly common credit figures as doubles. It has the same balance buckets, write-off
 * balance and average term as ICrdMensalCarRotativo, but no count members.
 */
namespace TELVOVIO.BPOContabil.DML
{
    public interface ICrdMensalPessPreComum
    {
        double SldBaiPrejuizo { get; set; }
        double SldCarAte14 { get; set; }
        double SldCarAte60 { get; set; }
        double SldCarAte90 { get; set; }
        double SldCarMaior90 { get; set; }
        double PrzMedCarteira { get; set; }
    }
}
