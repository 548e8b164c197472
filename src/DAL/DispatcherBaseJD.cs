/*
 * Base for the data dispatchers: holds an optional IDALDados and installation code, and lazily
 * creates one BaseTabelas that all of a dispatcher's calls go through. DALDados must be set before
 * AcessoTabelasJD is first read. The BaseTabelas is then cached, and later changes to DALDados or
 * CodigoInstalacao do not reach it. DispatcherTransacionalJD.AddDispatcher relies on this order to
 * put several dispatchers on one connection.
 */
using System;
using TELVOVIO.Util.Tipos;
using TELVOVIO.Dados;

namespace TELVOVIO.BPOContabil.DAL
{
    internal abstract class DispatcherBaseJD : IDispatcherBase
    {
        private IDALDados fDALDados;

        private BaseTabelas acessoTabela;
        private string codInstalacao;

        public IDALDados DALDados
        {
            get
            {
                return fDALDados;
            }
            set
            {
                fDALDados = value;
            }
        }

        internal DispatcherBaseJD()
        {
        }

        internal DispatcherBaseJD(string pCodInstalacao)
        {
            this.codInstalacao = pCodInstalacao;
        }

        internal string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }
        

        /// <summary>
        /// Turns null into DBNull.Value so it can be sent as a database parameter; any other value
        /// is returned unchanged.
        /// </summary>
        public object TratarValoresNulos(object obj)
        {
            if (obj != null)
                return obj;

            return DBNull.Value;
        }

        /// <summary>
        /// Runs a procedure with the values in its parameter order; true when the command returned 0.
        /// </summary>
        internal bool Executar(string pProcedure, params object[] pValores)
        {
            return AcessoTabelasJD.GravarRegistro(pProcedure, ref pValores);
        }

        internal BaseTabelas AcessoTabelasJD
        {
            get
            {
                // Always passes Ambiente.SISTEMA_BPO, so the cached BaseTabelas uses that name
                // unless an installation code or DALDados overrides it.
                return RetornaAcesso(Ambiente.SISTEMA_BPO);
            }
        }

        private BaseTabelas RetornaAcesso(string pAmbiente)
        {
            // Created only on first use. With a non-empty installation code, the three-argument
            // constructor is chosen; otherwise the name is used.
            if (this.acessoTabela == null)
            {
                if (!string.IsNullOrEmpty(codInstalacao))
                    this.acessoTabela = new BaseTabelas(this.DALDados, pAmbiente, this.codInstalacao);
                else if (pAmbiente == string.Empty)
                    this.acessoTabela = new BaseTabelas(this.DALDados);
                else
                    this.acessoTabela = new BaseTabelas(this.DALDados, pAmbiente);
            }
            return this.acessoTabela;
        }
    }
}
