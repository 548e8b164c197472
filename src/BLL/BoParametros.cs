/*
 * Reads and saves the single Parametros record through DispatcherParametros. A save chooses insert
 * or update based on whether a record already exists.
 */
using TELVOVIO.BPOContabil.DAL;
using TELVOVIO.BPOContabil.DML;

namespace TELVOVIO.BPOContabil.BLL
{
    public class BoParametros
    {
        public Parametros Consultar()
        {
            return new DispatcherParametros().Consultar();
        }

        public bool AtualizarParametros(Parametros parametros)
        {
            // A null result means no record is stored yet, so the first save inserts and every
            // later save updates.
            Parametros parametrosAtuais = Consultar();
            DispatcherParametros dispatcher = new DispatcherParametros();
            bool retorno;

            if (parametrosAtuais == null)
            {
                retorno = dispatcher.Incluir(parametros);
            }
            else
            {
                retorno = dispatcher.Alterar(parametros);
            }
            return retorno;
        }
    }
}
