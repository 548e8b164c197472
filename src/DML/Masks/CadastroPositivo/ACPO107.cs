/*
 * Holds the ACPO107 registration remittance: a sender header with remittance number, sequence and
 * date, and a list of consumers.
 */
using System.Collections.Generic;

namespace TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo
{
    /// <summary>
    /// ACPO107 remittance: the registration data of the consumers.
    /// </summary>
    public class ACPO107
    {
        public EnvoCad EnvioCadastro { get; set; }

        public class EnvoCad
        {
            public string CnpjOrigem { get; set; }
            public string NomeOrigem { get; set; }
            public int NumeroRemessa { get; set; }
            public int SequencialRemessa { get; set; }
            public string DataRemessa { get; set; }
            public List<Cliente> Clientes { get; set; }
        }

        /// <summary>
        /// DispatcherRegulatorios fills one per row, so a CPF can repeat.
        /// </summary>
        public class Cliente
        {
            public string Cpf { get; set; }
            public string Nome { get; set; }
        }
    }
}
