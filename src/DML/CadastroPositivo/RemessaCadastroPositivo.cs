using System.ComponentModel;
using TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo;

namespace TELVOVIO.BPOContabil.DML.CadastroPositivo
{
    /// <summary>
    /// The credit bureau remittances of one date: registration data (ACPO107) and credit history
    /// (ACPO111).
    /// </summary>
    public class RemessaCadastroPositivo
    {
        public enum Formato
        {
            [DefaultValue("C")]
            Completo
        }

        public ACPO107 DadosCadastraisConsumidores { get; set; }
        public ACPO111 HistoricoCreditoConsumidores { get; set; }
    }
}
