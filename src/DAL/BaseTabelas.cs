/*
 * Wraps one IDALDados and exposes record reads, command execution and raw SQL on it. Each
 * constructor uses the IDALDados it is given when that is not null. Otherwise it creates one
 * through FactoryDados from the name, installation code or connection settings provided. Passing
 * an existing IDALDados is how several table objects share one connection and its transaction.
 */
using System.Web;
using System.Data;
using TELVOVIO.Dados;

namespace TELVOVIO.BPOContabil.DAL
{
    internal class BaseTabelas
    {
        internal IDALDados dados;

        /// <summary>
        /// With no arguments, the data source is the one named by Ambiente.SISTEMA_BPO.
        /// </summary>
        public BaseTabelas()
        {
            this.dados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);

        }
        /// <summary>
        /// Always creates a new IDALDados, even if one already exists elsewhere.
        /// </summary>
        public BaseTabelas(string pNomeUDL)
        {
            this.dados = FactoryDados.CreateDALDados(pNomeUDL);
        }
        public BaseTabelas(IDALDados pDados)
        {
            if (pDados != null)
                this.dados = pDados;
            else
                this.dados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
        }

        public BaseTabelas(IDALDados pDados, string pNomeUDL)
        {
            if (pDados != null)
                this.dados = pDados;
            else
                this.dados = FactoryDados.CreateDALDados(pNomeUDL);
        }

        public BaseTabelas(IDALDados pDados, string pNomeUDL, string pCodInstalacao)
        {
            if (pDados != null)
                this.dados = pDados;
            else
                this.dados = FactoryDados.CreateDALDados(pNomeUDL, pCodInstalacao);
        }

        public BaseTabelas(IDALDados pDados, string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase)
        {
            if (pDados != null)
                this.dados = pDados;
            else
                this.dados = FactoryDados.CreateDALDados(pNomeSistema, pTipoDeRecuperacaoUsuarioSenhaBase, pCodigoBackOffice, pTpBase);
        }

        /// <summary>
        /// Returns true only when ExecuteCmd returns 0; any other return code gives false. pChave
        /// is passed by reference to the data layer.
        /// </summary>
        public bool GravarRegistro(string pRequisicao, ref object[] pChave)
        {
            if (this.dados.ExecuteCmd(pRequisicao, ref pChave) == 0)
            { return true;}
            else
            { return false;}
        }

        public DataSet ObterRegistros(string pRequisicao, ref object[] pChave)
        {                        
            return this.dados.GetDataSet(pRequisicao, ref pChave);
        }

        /// <summary>
        /// Same as the overload above, but forwards a caller-chosen timeout.
        /// </summary>
        public DataSet ObterRegistros(string pRequisicao, ref object[] pChave, int pTimeOut)
        {
            return this.dados.GetDataSet(pRequisicao, ref pChave, pTimeOut);
        }        

        /// <summary>
        /// Returns the raw ExecuteCmd code instead of a bool. The timeout is 600 unless the caller
        /// gives one.
        /// </summary>
        public int ExecutarRequisicao(string pRequisicao, ref object[] pChave, int pTimeOut = 600)
        {
            return this.dados.ExecuteCmd(pRequisicao, ref pChave, pTimeOut);
        }

        /// <summary>
        /// Takes parameter names, values, types and directions as parallel arrays, so the arrays
        /// must line up index by index. pValor is passed by reference.
        /// </summary>
        public void ExecutarRequisicao(string pRequisicao, string[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            this.dados.ExecuteCmdSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
            }

        /// <summary>
        /// Sends pSQL as given to ExecuteCmdSemValidacao2, with no parameters.
        /// </summary>
        public void ExecutarQuery(string pSQL)
        {
            this.dados.ExecuteCmdSemValidacao2(pSQL);
        }

        /// <summary>
        /// The result follows the same rule as GravarRegistro: true when ExecuteCmd returns 0.
        /// </summary>
        public bool VerificarExistenciaDeRegistro(string pRequisicao, ref object[] pChave)
        {
            if (this.dados.ExecuteCmd(pRequisicao, ref pChave) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    
    }
}
