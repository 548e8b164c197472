/*
 * Holds the ACPO111 credit-history remittance: a source header with format and occurrence fields,
 * and each consumer with its operations.
 */
using System.Collections.Generic;

namespace TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo
{
    /// <summary>
    /// ACPO111 remittance: the credit history of the consumers, each with its operations.
    /// </summary>
    public class ACPO111
    {
        public EnvoHstCrd EnvioHistoricoCredito { get; set; }

        public class EnvoHstCrd
        {
            public string CnpjFonte { get; set; }
            public string CnpjGestorBancoDados { get; set; }
            public int NumeroRemessa { get; set; }
            public int SequencialRemessa { get; set; }
            public string DataRemessa { get; set; }
            public string DataReferenciaBaseInterna { get; set; }
            public string FormatoRemessa { get; set; }
            public string CodigoOcorrencia { get; set; }
            public List<Cliente> Clientes { get; set; }
        }

        /// <summary>
        /// There is one per CPF, because the reader groups the rows by document number.
        /// </summary>
        public class Cliente
        {
            public string Cpf { get; set; }
            /// <summary>Income in minimum wages.</summary>
            public double RendaSalariosMinimos { get; set; }
            public List<Operacao> Operacoes { get; set; }
        }

        public class Operacao
        {
            public string Contrato { get; set; }
            public string Modalidade { get; set; }
            /// <summary>
            /// Both dates are held as ddMMyyyy text, for example 29112024.
            /// </summary>
            public string DataContratacao { get; set; }
            public string DataVencimento { get; set; }
            public double ValorContratado { get; set; }
            public double Saldo { get; set; }
            public int DiasAtraso { get; set; }
        }
    }
}
