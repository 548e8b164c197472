/*
 * Wraps the stored procedures that load the 3040, 3050 and cadastro positivo data for a date, and
 * those that read the loads back into document parts. Reads go through Consultar, which returns
 * the first table's rows as a list. The 3040 and ACPO111 readers group those rows by document
 * number. The 3050 readers look up one row per operation type and fill one part for each. Numeric
 * 3050 and income fields go through Valor, so a missing row or NULL column becomes 0. Most other
 * fields are converted directly, so a NULL there throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOContabil.DML.Masks;
using TELVOVIO.BPOContabil.DML.CadastroPositivo;
using TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

namespace TELVOVIO.BPOContabil.DAL
{
    /// <summary>
    /// Data access for the 3040 and 3050 loads and the credit bureau (cadastro positivo) load, and
    /// for reading them back into the documents.
    /// </summary>
    internal class DispatcherRegulatorios : DispatcherBaseJD
    {
        private const string PROC_CONTABIL_CARGA_3040_CLIENTE = "JD_SP_CONTABIL_CARGA_3040_CLIENTE";
        private const string PROC_CONTABIL_CARGA_3040_OPERACAO = "JD_SP_CONTABIL_CARGA_3040_OPERACAO";
        private const string PROC_CONTABIL_CONSULTAR_CARGA_3040 = "JD_SP_CONTABIL_CONSULTAR_CARGA_3040";
        private const string PROC_CONTABIL_CARGA_3050_DIARIO = "JD_SP_CONTABIL_CARGA_3050_DIARIO";
        private const string PROC_CONTABIL_CARGA_3050_MENSAL = "JD_SP_CONTABIL_CARGA_3050_MENSAL";
        private const string PROC_CONTABIL_CONSULTAR_CARGA_3050_DIARIO = "JD_SP_CONTABIL_CONSULTAR_CARGA_3050_DIARIO";
        private const string PROC_CONTABIL_CONSULTAR_CARGA_3050_MENSAL = "JD_SP_CONTABIL_CONSULTAR_CARGA_3050_MENSAL";
        private const string PROC_CONTABIL_CARGA_CADASTRO_POSITIVO = "JD_SP_CONTABIL_CARGA_CADASTRO_POSITIVO";
        private const string PROC_CONTABIL_CONSULTAR_DADOS_CADASTRAIS = "JD_SP_CONTABIL_CONSULTAR_DADOS_CADASTRAIS";
        private const string PROC_CONTABIL_CONSULTAR_HISTORICO_CREDITO = "JD_SP_CONTABIL_CONSULTAR_HISTORICO_CREDITO";

        public DispatcherRegulatorios() : base() { }

        /// <summary>
        /// The load methods pass the date and a process number, except the cadastro positivo load,
        /// which takes only the date. Each returns the bool from Executar.
        /// </summary>
        public bool EfetuarCarga3040_Cliente(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return Executar(PROC_CONTABIL_CARGA_3040_CLIENTE, pDataReferencia, pNumeroProcesso);
        }

        public bool EfetuarCarga3040_Operacao(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return Executar(PROC_CONTABIL_CARGA_3040_OPERACAO, pDataReferencia, pNumeroProcesso);
        }

        public bool EfetuarCarga3050_CargaDiaria(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return Executar(PROC_CONTABIL_CARGA_3050_DIARIO, pDataReferencia, pNumeroProcesso);
        }

        public bool EfetuarCarga3050_CargaMensal(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return Executar(PROC_CONTABIL_CARGA_3050_MENSAL, pDataReferencia, pNumeroProcesso);
        }

        public bool EfetuarCargaCadastroPositivo(DateTime pDataReferencia)
        {
            return Executar(PROC_CONTABIL_CARGA_CADASTRO_POSITIVO, pDataReferencia);
        }

        /// <summary>
        /// The rows come one per operation, ordered by client; each client gathers its operations.
        /// </summary>
        public List<Remessa3040.Cli> ConsultarCarga_3040(DateTime pDataReferencia)
        {
            // GroupBy merges rows with the same C4DOCUMENTO wherever they appear, and clients keep
            // the order in which they first appear. An empty result gives an empty list.
            return Consultar(PROC_CONTABIL_CONSULTAR_CARGA_3040, pDataReferencia)
                .GroupBy(linha => linha["C4DOCUMENTO"].ToString())
                .Select(cliente => new Remessa3040.Cli()
                {
                    Cd = cliente.Key,
                    Tp = Convert.ToInt32(cliente.First()["C4TPPESSOA"]),
                    Op = cliente.Select(linha => new Remessa3040.Op()
                    {
                        Contrt    = linha["O4CONTRATO"].ToString(),
                        Mod       = linha["O4MODALIDADE"].ToString(),
                        DtContr   = Convert.ToDateTime(linha["O4DTCONTRATACAO"]).ToString("yyyy-MM-dd"),
                        DtVencOp  = Convert.ToDateTime(linha["O4DTVENCIMENTO"]).ToString("yyyy-MM-dd"),
                        VlrContr  = Convert.ToDouble(linha["O4VLRCONTRATADO"]),
                        Saldo     = Convert.ToDouble(linha["O4SALDO"]),
                        DiaAtraso = Convert.ToInt32(linha["O4DIASATRASO"])
                    }).ToList()
                }).ToList();
        }

        /// <summary>
        /// A type with no row in the day's load gets an entry of zeros.
        /// </summary>
        public Remessa3050.Diario ConsultarCarga_3050_Diario(DateTime pDataReferencia)
        {
            List<DataRow> linhas = Consultar(PROC_CONTABIL_CONSULTAR_CARGA_3050_DIARIO, pDataReferencia);
            // Each lookup returns the first row whose D5TIPO matches, and later duplicates are
            // ignored. A type without a row gives null, which Valor turns into zeros.
            Func<TipoOpeCrePesFis3050, DataRow> linha = tipo => linhas.FirstOrDefault(l => Convert.ToInt32(l["D5TIPO"]) == (int)tipo);

            // The revolving card part is built apart from the others because it adds the minimum
            // rate, the maximum rate and the new-contract count to the card fields.
            DataRow rotativo = linha(TipoOpeCrePesFis3050.CartaoDeCreditoRotativo);
            Remessa3050.CrdDiarioPessPreCartaoRotativo cartaoRotativo = PreencherDiarioCartao(rotativo, new Remessa3050.CrdDiarioPessPreCartaoRotativo());
            cartaoRotativo.TxMinima        = Valor(rotativo, "D5TXMINIMA");
            cartaoRotativo.TxMaxima        = Valor(rotativo, "D5TXMAXIMA");
            // The cast truncates toward zero, so 12.7 becomes 12. The Sld fields in
            // PreencherDiarioComum round instead.
            cartaoRotativo.QtdNovContratos = (int)Valor(rotativo, "D5QTDNOVCONTRATOS");

            return new Remessa3050.Diario()
            {
                ChequeEspecial                                          = PreencherDiarioComum(linha(TipoOpeCrePesFis3050.ChequeEspecial)),
                CreditoPessoalNaoConsignado                             = PreencherDiarioComum(linha(TipoOpeCrePesFis3050.CreditoPessoalNaoConsignado)),
                CreditoPessoalConsignadoParaTrabalhadoresSetorPublico   = PreencherDiarioComum(linha(TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaTrabalhadoresSetorPublico)),
                CreditoPessoalConsignadoParaAposentadosPensionistasINSS = PreencherDiarioComum(linha(TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaAposentadosPensionistasINSS)),
                CartaoDeCreditoRotativo                                 = cartaoRotativo,
                CartaoDeCreditoParcelado                                = PreencherDiarioCartao(linha(TipoOpeCrePesFis3050.CartaoDeCreditoParcelado), new Remessa3050.CrdDiarioPessPreCartao()),
                CartaoDeCreditoComprasAVista                            = PreencherDiarioCartao(linha(TipoOpeCrePesFis3050.CartaoDeCreditoComprasAVista), new Remessa3050.CrdDiarioPessPreCartao())
            };
        }

        public Remessa3050.Mensal ConsultarCarga_3050_Mensal(DateTime pDataReferencia)
        {
            List<DataRow> linhas = Consultar(PROC_CONTABIL_CONSULTAR_CARGA_3050_MENSAL, pDataReferencia);
            // Works like the daily lookup, keyed on M5TIPO.
            Func<TipoOpeCrePesFis3050, DataRow> linha = tipo => linhas.FirstOrDefault(l => Convert.ToInt32(l["M5TIPO"]) == (int)tipo);

            DataRow rotativo = linha(TipoOpeCrePesFis3050.CartaoDeCreditoRotativo);
            // Only the revolving card part adds the contract counts, which stay doubles.
            Remessa3050.CrdMensalCarRotativo cartaoRotativo = PreencherMensal(rotativo, new Remessa3050.CrdMensalCarRotativo());
            cartaoRotativo.QtdConAte14   = Valor(rotativo, "M5QTDATE14");
            cartaoRotativo.QtdConAte60   = Valor(rotativo, "M5QTDATE60");
            cartaoRotativo.QtdConAte90   = Valor(rotativo, "M5QTDATE90");
            cartaoRotativo.QtdConMaior90 = Valor(rotativo, "M5QTDMAIOR90");

            return new Remessa3050.Mensal()
            {
                ChequeEspecial                                          = PreencherMensal(linha(TipoOpeCrePesFis3050.ChequeEspecial), new Remessa3050.CrdMensalPessPreComum()),
                CreditoPessoalNaoConsignado                             = PreencherMensal(linha(TipoOpeCrePesFis3050.CreditoPessoalNaoConsignado), new Remessa3050.CrdMensalPessPreComum()),
                CreditoPessoalConsignadoParaTrabalhadoresSetorPublico   = PreencherMensal(linha(TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaTrabalhadoresSetorPublico), new Remessa3050.CrdMensalPessPreComum()),
                CreditoPessoalConsignadoParaAposentadosPensionistasINSS = PreencherMensal(linha(TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaAposentadosPensionistasINSS), new Remessa3050.CrdMensalPessPreComum()),
                CartaoDeCreditoRotativo                                 = cartaoRotativo,
                CartaoDeCreditoParcelado                                = PreencherMensal(linha(TipoOpeCrePesFis3050.CartaoDeCreditoParcelado), new Remessa3050.CrdMensalPessPreComum()),
                CartaoDeCreditoComprasAVista                            = PreencherMensal(linha(TipoOpeCrePesFis3050.CartaoDeCreditoComprasAVista), new Remessa3050.CrdMensalPessPreComum())
            };
        }

        public List<ACPO107.Cliente> ConsultarDadosCadastrais(DateTime pDataReferencia)
        {
            // One Cliente is built per row with no grouping, so a repeated CPF appears twice. A
            // NULL name becomes an empty string.
            return Consultar(PROC_CONTABIL_CONSULTAR_DADOS_CADASTRAIS, pDataReferencia)
                .Select(linha => new ACPO107.Cliente() { Cpf = linha["CPDOCUMENTO"].ToString(), Nome = linha["CPNOME"].ToString() })
                .ToList();
        }

        /// <summary>
        /// The rows come one per operation, ordered by client, with the client's income already in
        /// minimum wages of the parameters.
        /// </summary>
        public List<ACPO111.Cliente> ConsultarHistoricoCreditoCliente(DateTime pDataReferencia, Parametros pParametros, RemessaCadastroPositivo.Formato pFormato)
        {
            // The minimum wage from the parameters goes to the procedure as its second argument. A
            // null pParametros throws here, before any query runs.
            return Consultar(PROC_CONTABIL_CONSULTAR_HISTORICO_CREDITO, pDataReferencia, pParametros.SalarioMinimo)
                .GroupBy(linha => linha["CPDOCUMENTO"].ToString())
                .Select(cliente => new ACPO111.Cliente()
                {
                    Cpf = cliente.Key,
                    RendaSalariosMinimos = Valor(cliente.First(), "CPRENDASM"),
                    Operacoes = cliente.Select(linha => new ACPO111.Operacao()
                    {
                        Contrato        = linha["CPCONTRATO"].ToString(),
                        Modalidade      = linha["CPMODALIDADE"].ToString(),
                        DataContratacao = Convert.ToDateTime(linha["CPDTCONTRATACAO"]).ToString("ddMMyyyy"),
                        DataVencimento  = Convert.ToDateTime(linha["CPDTVENCIMENTO"]).ToString("ddMMyyyy"),
                        ValorContratado = Convert.ToDouble(linha["CPVLRCONTRATADO"]),
                        Saldo           = Convert.ToDouble(linha["CPSALDO"]),
                        DiasAtraso      = Convert.ToInt32(linha["CPDIASATRASO"])
                    }).ToList()
                }).ToList();
        }

        private Remessa3050.CrdDiarioPessPreComum PreencherDiarioComum(DataRow pDataRow)
        {
            // The three rates become strings through a DecimalsNumberFormatter built with 2. The
            // other fields stay numeric.
            DecimalsNumberFormatter formatador = new DecimalsNumberFormatter(2);

            return new Remessa3050.CrdDiarioPessPreComum()
            {
                TxMedJuros           = string.Format(formatador, "{0}", Valor(pDataRow, "D5TXJUROS")),
                TxMedEncFiscais      = string.Format(formatador, "{0}", Valor(pDataRow, "D5TXENCFISCAIS")),
                TxMedEncOperacionais = string.Format(formatador, "{0}", Valor(pDataRow, "D5TXENCOPERACIONAIS")),
                VlrConcessoes        = Valor(pDataRow, "D5VLRCONCESSOES"),
                PrzDecMedConcessoes  = Valor(pDataRow, "D5PRZMEDIO"),
                SldCarAtiva          = Convert.ToInt32(Valor(pDataRow, "D5SLDCARATIVA")),
                SldCedido            = Convert.ToInt32(Valor(pDataRow, "D5SLDCEDIDO")),
                SldAdquirido         = Convert.ToInt32(Valor(pDataRow, "D5SLDADQUIRIDO"))
            };
        }

        /// <summary>
        /// The type is generic so the revolving subclass comes back with its own type. The object
        /// passed in is filled and returned, and its rates stay doubles with no rounding.
        /// </summary>
        private T PreencherDiarioCartao<T>(DataRow pDataRow, T pCartao) where T : Remessa3050.CrdDiarioPessPreCartao
        {
            pCartao.TxMedJuros           = Valor(pDataRow, "D5TXJUROS");
            pCartao.TxMedEncFiscais      = Valor(pDataRow, "D5TXENCFISCAIS");
            pCartao.TxMedEncOperacionais = Valor(pDataRow, "D5TXENCOPERACIONAIS");
            pCartao.SldCarAtiva          = Valor(pDataRow, "D5SLDCARATIVA");
            pCartao.SldCedido            = Valor(pDataRow, "D5SLDCEDIDO");
            pCartao.SldAdquirido         = Valor(pDataRow, "D5SLDADQUIRIDO");
            return pCartao;
        }

        /// <summary>
        /// Like the card filler, this fills and returns the same object, so both the common part
        /// and the revolving part use it.
        /// </summary>
        private T PreencherMensal<T>(DataRow pDataRow, T pMensal) where T : Remessa3050.CrdMensalPessPreComum
        {
            pMensal.SldBaiPrejuizo = Valor(pDataRow, "M5SLDBAIPREJUIZO");
            pMensal.SldCarAte14    = Valor(pDataRow, "M5SLDATE14");
            pMensal.SldCarAte60    = Valor(pDataRow, "M5SLDATE60");
            pMensal.SldCarAte90    = Valor(pDataRow, "M5SLDATE90");
            pMensal.SldCarMaior90  = Valor(pDataRow, "M5SLDMAIOR90");
            pMensal.PrzMedCarteira = Valor(pDataRow, "M5PRZMEDCARTEIRA");
            return pMensal;
        }

        /// <summary>
        /// A missing row or a NULL column reads as 0.
        /// </summary>
        private static double Valor(DataRow pDataRow, string pColuna)
        {
            // The null check runs first, so a missing row never reaches the indexer. A column name
            // absent from the table makes the indexer throw ArgumentException.
            return pDataRow == null || pDataRow[pColuna] == DBNull.Value ? 0 : Convert.ToDouble(pDataRow[pColuna]);
        }

        private List<DataRow> Consultar(string pProcedure, params object[] pValores)
        {
            // The rows are copied into a list so that the 3050 lookups can scan them again for
            // each type. Only the first table is read.
            return AcessoTabelasJD.ObterRegistros(pProcedure, ref pValores).Tables[0].Rows.Cast<DataRow>().ToList();
        }
    }
}
