/*
 * Owns one IDALDados and shares it with other dispatchers so their commands run in one
 * transaction. Create this object, call AddDispatcher for each dispatcher before that dispatcher
 * first uses AcessoTabelasJD, then call BeginTrans, run the work, and Commit or Rollback.
 */
using TELVOVIO.Dados;

namespace TELVOVIO.BPOContabil.DAL
{
    internal class DispatcherTransacionalJD : DispatcherBaseJD
    {
        public DispatcherTransacionalJD()
            : base()
        {
            // Alocação de memória para o acesso aos dados;
            this.DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
        }

        /// <summary>
        /// Copies this object's IDALDados into pDsp. This only has an effect if pDsp has not yet
        /// built its cached BaseTabelas.
        /// </summary>
        public void AddDispatcher(IDispatcherBase pDsp)
        {
            pDsp.DALDados = this.DALDados;
        }

        public void BeginTrans()
        {
            this.DALDados.BeginTrans();
        }

        public void Commit()
        {
            this.DALDados.Commit();
        }

        public void Rollback()
        {
            this.DALDados.Rollback();
        }
    }
}
