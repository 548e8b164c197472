/*
 * Holds the 3050 document. The header carries the references. Each reference carries one daily
 * part and one monthly part, and each part has one entry per operation type. The daily and monthly
 * types are plain holders filled by DispatcherRegulatorios; the revolving card types extend the
 * card and common types with extra fields.
 */
using System.Collections.Generic;

namespace TELVOVIO.BPOContabil.DML
{
    /// <summary>
    /// The week's 3050 document: five daily references, each with the daily figures per operation
    /// type and, on the month's last business day, the monthly figures.
    /// </summary>
    public class Remessa3050
    {
        public DocTXB DocumentoTXB { get; set; }

        public class DocTXB
        {
            public string CnpjInstituicao { get; set; }
            public string DataBase { get; set; }
            public int IndRemessa { get; set; }
            public string NmContato { get; set; }
            public string TelContato { get; set; }
            public List<Referencia> Referencia { get; set; }
        }

        public class Referencia
        {
            /// <summary>
            /// Each reference has its own date, apart from the DataBase in the header.
            /// </summary>
            public string DataRef { get; set; }
            public Diario Diario { get; set; }
            public Mensal Mensal { get; set; }
        }

        /// <summary>One entry per TipoOpeCrePesFis3050.</summary>
        public class Diario
        {
            public CrdDiarioPessPreComum ChequeEspecial { get; set; }
            public CrdDiarioPessPreComum CreditoPessoalNaoConsignado { get; set; }
            public CrdDiarioPessPreComum CreditoPessoalConsignadoParaTrabalhadoresSetorPublico { get; set; }
            public CrdDiarioPessPreComum CreditoPessoalConsignadoParaAposentadosPensionistasINSS { get; set; }
            public CrdDiarioPessPreCartaoRotativo CartaoDeCreditoRotativo { get; set; }
            public CrdDiarioPessPreCartao CartaoDeCreditoParcelado { get; set; }
            public CrdDiarioPessPreCartao CartaoDeCreditoComprasAVista { get; set; }
        }

        /// <summary>
        /// Has the same seven operation types as Diario. Only the revolving card entry uses the
        /// richer CrdMensalCarRotativo.
        /// </summary>
        public class Mensal
        {
            public CrdMensalPessPreComum ChequeEspecial { get; set; }
            public CrdMensalPessPreComum CreditoPessoalNaoConsignado { get; set; }
            public CrdMensalPessPreComum CreditoPessoalConsignadoParaTrabalhadoresSetorPublico { get; set; }
            public CrdMensalPessPreComum CreditoPessoalConsignadoParaAposentadosPensionistasINSS { get; set; }
            public CrdMensalCarRotativo CartaoDeCreditoRotativo { get; set; }
            public CrdMensalPessPreComum CartaoDeCreditoParcelado { get; set; }
            public CrdMensalPessPreComum CartaoDeCreditoComprasAVista { get; set; }
        }

        /// <summary>
        /// The non-card types hold their three rates as already-formatted strings. Their balances
        /// are ints, so fractions are rounded away when filled.
        /// </summary>
        public class CrdDiarioPessPreComum : ICrdDiarioPessPreComum
        {
            public string TxMedJuros { get; set; }
            public string TxMedEncFiscais { get; set; }
            public string TxMedEncOperacionais { get; set; }
            public double VlrConcessoes { get; set; }
            public double PrzDecMedConcessoes { get; set; }
            public int SldCarAtiva { get; set; }
            public int SldCedido { get; set; }
            public int SldAdquirido { get; set; }
        }

        /// <summary>
        /// The card types keep rates and balances as doubles with no rounding.
        /// </summary>
        public class CrdDiarioPessPreCartao : ICrdDiarioPessPreCartao
        {
            public double TxMedJuros { get; set; }
            public double TxMedEncFiscais { get; set; }
            public double TxMedEncOperacionais { get; set; }
            public double SldCarAtiva { get; set; }
            public double SldCedido { get; set; }
            public double SldAdquirido { get; set; }
        }

        /// <summary>
        /// Inherits every card field, so the card filler can fill it before the extra fields are
        /// set.
        /// </summary>
        public class CrdDiarioPessPreCartaoRotativo : CrdDiarioPessPreCartao, ICrdDiarioPessPreCartaoRotativo
        {
            public double TxMinima { get; set; }
            public double TxMaxima { get; set; }
            /// <summary>
            /// This is the only int here; it is filled by truncating the loaded value.
            /// </summary>
            public int QtdNovContratos { get; set; }
        }

        public class CrdMensalPessPreComum : ICrdMensalPessPreComum
        {
            public double SldBaiPrejuizo { get; set; }
            public double SldCarAte14 { get; set; }
            public double SldCarAte60 { get; set; }
            public double SldCarAte90 { get; set; }
            public double SldCarMaior90 { get; set; }
            public double PrzMedCarteira { get; set; }
        }

        /// <summary>
        /// Inherits the monthly balances and adds contract counts by overdue band, held as doubles.
        /// </summary>
        public class CrdMensalCarRotativo : CrdMensalPessPreComum, ICrdMensalCarRotativo
        {
            public double QtdConAte14 { get; set; }
            public double QtdConAte60 { get; set; }
            public double QtdConAte90 { get; set; }
            public double QtdConMaior90 { get; set; }
        }
    }
}
