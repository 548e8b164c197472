/*
 * Wraps the accounting-close stored procedures for a reference date. The step methods each call
 * one procedure through Executar and return its bool, adding a process number for the two loads.
 * The two query methods run a procedure, read the first table of the DataSet, and map every row
 * into a list. An empty result gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TELVOVIO.BPOContabil.DML.Masks;

namespace TELVOVIO.BPOContabil.DAL
{
    /// <summary>
    /// Data access for the accounting close: checks, start and finish of a day, reopening,
    /// pre-close, the extract load and the Autbank integration.
    /// </summary>
    internal class DispatcherFechamento : DispatcherBaseJD
    {
        private const string PROC_CONTABIL_CRITICAS_FECHAMENTO = "JD_SP_CONTABIL_CRITICAS_FECHAMENTO";
        private const string PROC_CONTABIL_INICIAR_FECHAMENTO = "JD_SP_CONTABIL_INICIAR_FECHAMENTO";
        private const string PROC_CONTABIL_FINALIZAR_FECHAMENTO = "JD_SP_CONTABIL_FINALIZAR_FECHAMENTO";
        private const string PROC_CONTABIL_ABERTURA = "JD_SP_CONTABIL_ABERTURA";
        private const string PROC_CONTABIL_PRE_FECHAMENTO = "JD_SP_CONTABIL_PRE_FECHAMENTO";
        private const string PROC_CONTABIL_CARGA_EXTRATO = "JD_SP_CONTABIL_CARGA_EXTRATO";
        private const string PROC_CONTABIL_CARGA_AUTBANK = "JD_SP_CONTABIL_CARGA_AUTBANK";
        private const string PROC_CONTABIL_CONSULTAR_CARGA_AUTBANK = "JD_SP_CONTABIL_CONSULTAR_CARGA_AUTBANK";

        public DispatcherFechamento() : base() { }

        /// <summary>
        /// Each row yields one CriticasFechamento. Its code is converted from CODCRITICA through
        /// ConverterCodCritEnum.
        /// </summary>
        public List<CriticasFechamento> RealizarCriticasFechamento(DateTime pDataReferencia)
        {
            object[] parametrosProc = { pDataReferencia };
            List<CriticasFechamento> criticas = new List<CriticasFechamento>();

            DataSet dsResponse = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CRITICAS_FECHAMENTO, ref parametrosProc);

            foreach (DataRow linha in dsResponse.Tables[0].Rows)
                criticas.Add(new CriticasFechamento() { CodCrit = CriticasFechamento.ConverterCodCritEnum(Convert.ToInt32(linha["CODCRITICA"])) });

            return criticas;
        }

        public bool IniciarFechamentoContabil(DateTime pDataReferencia)
        {
            return Executar(PROC_CONTABIL_INICIAR_FECHAMENTO, pDataReferencia);
        }

        public bool FinalizarFechamentoContabil(DateTime pDataReferencia)
        {
            return Executar(PROC_CONTABIL_FINALIZAR_FECHAMENTO, pDataReferencia);
        }

        public bool EfetuarAberturaContabil(DateTime pDataReferencia)
        {
            return Executar(PROC_CONTABIL_ABERTURA, pDataReferencia);
        }

        public bool EfetuarPreFechamentoContabil(DateTime pDataReferencia)
        {
            return Executar(PROC_CONTABIL_PRE_FECHAMENTO, pDataReferencia);
        }

        /// <summary>
        /// The process number is passed to the procedure after the date, in that order.
        /// </summary>
        public bool EfetuarCargaExtratoContabil(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return Executar(PROC_CONTABIL_CARGA_EXTRATO, pDataReferencia, pNumeroProcesso);
        }

        /// <summary>
        /// Takes the same arguments in the same order as the extract load.
        /// </summary>
        public bool EfetuarCargaIntegracaoAutbank(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return Executar(PROC_CONTABIL_CARGA_AUTBANK, pDataReferencia, pNumeroProcesso);
        }

        /// <summary>
        /// Reads back one RemessaAutbankPadrao per row loaded for the date.
        /// </summary>
        public List<RemessaAutbankPadrao> ConsultarCargaAutbank(DateTime pDataReferencia)
        {
            object[] parametrosProc = { pDataReferencia };
            List<RemessaAutbankPadrao> remessas = new List<RemessaAutbankPadrao>();

            DataSet dsResponse = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_CARGA_AUTBANK, ref parametrosProc);

            foreach (DataRow linha in dsResponse.Tables[0].Rows)
            {
                // A NULL date or value throws during conversion. A NULL account or history becomes
                // an empty string through DBNull.ToString.
                remessas.Add(new RemessaAutbankPadrao()
                {
                    DataMovimento = Convert.ToDateTime(linha["ABDATA"]),
                    ContaDebito   = linha["ABCONTADEBITO"].ToString(),
                    ContaCredito  = linha["ABCONTACREDITO"].ToString(),
                    Valor         = Convert.ToDouble(linha["ABVALOR"]),
                    Historico     = linha["ABHISTORICO"].ToString()
                });
            }
            return remessas;
        }
    }
}
