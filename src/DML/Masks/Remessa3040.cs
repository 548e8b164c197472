/*
 * Holds the 3040 document: the institution's header with base date, remittance and part, and the
 * clients, each with its operations.
 */
using System.Collections.Generic;

namespace TELVOVIO.BPOContabil.DML.Masks
{
    /// <summary>
    /// The month's 3040 document: the institution's header and each client with its operations.
    /// </summary>
    public class Remessa3040
    {
        public Doc3040 Documento3040 { get; set; }

        public class Doc3040
        {
            public string CNPJ { get; set; }
            public string DtBase { get; set; }
            public string NomeResp { get; set; }
            public string TelResp { get; set; }
            public string EmailResp { get; set; }
            public int Remessa { get; set; }
            public string Parte { get; set; }
            public string TpArq { get; set; }
            public int TotalCli { get; set; }
            /// <summary>
            /// DispatcherRegulatorios builds one Cli per distinct document number, in the order the
            /// rows first show it.
            /// </summary>
            public List<Cli> Cli { get; set; }
        }

        public class Cli
        {
            /// <summary>CPF or CNPJ of the client.</summary>
            public string Cd { get; set; }
            /// <summary>1 person, 2 company.</summary>
            public int Tp { get; set; }
            public List<Op> Op { get; set; }
        }

        public class Op
        {
            public string Contrt { get; set; }
            public string Mod { get; set; }
            /// <summary>
            /// Both dates are held as yyyy-MM-dd text, for example 2024-11-29.
            /// </summary>
            public string DtContr { get; set; }
            public string DtVencOp { get; set; }
            public double VlrContr { get; set; }
            public double Saldo { get; set; }
            /// <summary>
            /// The number of days overdue, read as an int.
            /// </summary>
            public int DiaAtraso { get; set; }
        }
    }
}
