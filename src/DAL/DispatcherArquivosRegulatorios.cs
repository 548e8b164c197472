/*
 * Reads and writes the per-file-type settings through named stored procedures. Each row maps into
 * an ArquivoRegulatorio through PreencherArquivo. Writes pass the enum as its int value. Directory
 * updates are the one operation that opens a transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TELVOVIO.BPOContabil.DML;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

namespace TELVOVIO.BPOContabil.DAL
{
    /// <summary>
    /// Data access for the regulatory file settings: directories and remittance numbers.
    /// </summary>
    internal class DispatcherArquivosRegulatorios : DispatcherBaseJD
    {
        private const string PROC_CONTABIL_CONSULTAR_DETALHES_ARQUIVO = "JD_SP_CONTABIL_CONSULTAR_DETALHES_ARQUIVO";
        private const string PROC_CONTABIL_CONSULTAR_DETALHES_ARQUIVOS = "JD_SP_CONTABIL_CONSULTAR_DETALHES_ARQUIVOS";
        private const string PROC_CONTABIL_ATUALIZAR_DIRETORIO_GERACAO = "JD_SP_CONTABIL_ATUALIZAR_DIRETORIO_GERACAO";
        private const string PROC_CONTABIL_INCREMENTAR_SEQUENCIAL_ARQUIVO = "JD_SP_CONTABIL_INCREMENTAR_SEQUENCIAL_ARQUIVO";

        public DispatcherArquivosRegulatorios() : base() { }

        public bool IncrementarSequencialArquivo(TipoArquivo pArquivo, int pNroProcesso)
        {
            // The enum goes to the procedure as its int value, together with the process number.
            return Executar(PROC_CONTABIL_INCREMENTAR_SEQUENCIAL_ARQUIVO, (int)pArquivo, pNroProcesso);
        }

        public ArquivoRegulatorio ConsultarDetalhesArquivo(TipoArquivo pTipoArquivo)
        {
            object[] parametrosProc = { (int)pTipoArquivo };

            DataSet dsResponse = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_DETALHES_ARQUIVO, ref parametrosProc);

            // Returns null when the procedure finds no row. When it finds several, only the first
            // is used.
            if (dsResponse.Tables[0].Rows.Count <= 0)
                return null;

            return PreencherArquivo(dsResponse.Tables[0].Rows[0]);
        }

        public List<ArquivoRegulatorio> ConsultarDetalhesArquivos()
        {
            object[] parametrosProc = { };
            List<ArquivoRegulatorio> arquivos = new List<ArquivoRegulatorio>();

            DataSet dsResponse = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_DETALHES_ARQUIVOS, ref parametrosProc);

            // When there are no rows, the result is an empty list rather than null.
            foreach (DataRow linha in dsResponse.Tables[0].Rows)
                arquivos.Add(PreencherArquivo(linha));

            return arquivos;
        }

        /// <summary>
        /// Every directory is written inside one transaction: all of them or none.
        /// </summary>
        public bool AtualizarDiretoriosGeracao(Dictionary<TipoArquivo, string> pArquivoDiretorio)
        {
            // This dispatcher is added to the transactional one, and the transaction begins before
            // any procedure runs.
            DispatcherTransacionalJD dspTransacional = new DispatcherTransacionalJD();
            dspTransacional.AddDispatcher(this);
            dspTransacional.BeginTrans();
            try
            {
                bool retorno = true;
                foreach (KeyValuePair<TipoArquivo, string> item in pArquivoDiretorio)
                    retorno &= Executar(PROC_CONTABIL_ATUALIZAR_DIRETORIO_GERACAO, (int)item.Key, item.Value);
                dspTransacional.Commit();
                return retorno;
            }
            catch
            {
                dspTransacional.Rollback();
                // The bare throw rethrows after the rollback and keeps the original stack.
                throw;
            }
        }

        private ArquivoRegulatorio PreencherArquivo(DataRow pDataRow)
        {
            ArquivoRegulatorio arquivo = new ArquivoRegulatorio();

            // The cast does not check the value, so an unknown number becomes an unnamed
            // TipoArquivo. A NULL in ARTPARQUIVO or ARULTREMESSA makes Convert throw.
            arquivo.TipoArquivo         = (TipoArquivo)Convert.ToInt32(pDataRow["ARTPARQUIVO"]);
            arquivo.DiretorioGeracao    = pDataRow["ARDIRGERACAO"].ToString();
            arquivo.UltimoNumeroRemessa = Convert.ToInt32(pDataRow["ARULTREMESSA"]);

            return arquivo;
        }
    }
}
