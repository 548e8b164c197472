// Stand-in for the maker's TELVOVIO.Dados data access library: it hands on to MySqlConnector.
// The connection string is read from <name>.udl in the program's folder; a procedure runs as
// CALL name(@p0, ...) with the values as parameters.
using System;
using System.Data;
using System.IO;
using System.Linq;
using MySqlConnector;

namespace TELVOVIO.Dados
{
    public enum tpBaseConexao { Principal, Historico }

    public interface IDispatcherBase
    {
        IDALDados DALDados { get; set; }
    }

    public interface IDALDados
    {
        DataSet GetDataSet(string pProcedure, ref object[] pValores, int pTimeOut = 600);
        int ExecuteCmd(string pProcedure, ref object[] pValores, int pTimeOut = 600);
        void ExecuteCmdSemValidacao(string pProcedure, string[] pNomes, ref object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecoes);
        void ExecuteCmdSemValidacao2(string pSQL);
        void BeginTrans();
        void Commit();
        void Rollback();
    }

    public static class FactoryDados
    {
        public static IDALDados CreateDALDados(string pNomeUDL) => new DALDados(pNomeUDL);

        public static IDALDados CreateDALDados(string pNomeUDL, string pCodInstalacao) => new DALDados(pNomeUDL);

        public static IDALDados CreateDALDados(string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase) => new DALDados(pNomeSistema);
    }

    internal class DALDados : IDALDados
    {
        private readonly string conexao;
        private MySqlConnection conexaoTransacao;
        private MySqlTransaction transacao;

        public DALDados(string pNomeUDL)
        {
            // The last line that is not a [section] or a ; comment holds the connection string.
            conexao = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, pNomeUDL + ".udl"))
                .Last(l => l.Trim().Length > 0 && !l.StartsWith("[") && !l.StartsWith(";"));
        }

        private T Executar<T>(string pSQL, int pTimeOut, Func<MySqlCommand, T> pAcao, Action<MySqlCommand> pParametros)
        {
            MySqlConnection conn = conexaoTransacao ?? new MySqlConnection(conexao);
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                using (MySqlCommand cmd = new MySqlCommand(pSQL, conn, transacao) { CommandTimeout = pTimeOut })
                {
                    pParametros(cmd);
                    return pAcao(cmd);
                }
            }
            finally
            {
                if (conn != conexaoTransacao) conn.Dispose();
            }
        }

        private static string Chamada(string pProcedure, object[] pValores) =>
            "CALL " + pProcedure + "(" + string.Join(", ", pValores.Select((v, i) => "@p" + i)) + ")";

        private static Action<MySqlCommand> Valores(object[] pValores) =>
            cmd => { for (int i = 0; i < pValores.Length; i++) cmd.Parameters.AddWithValue("@p" + i, pValores[i] ?? DBNull.Value); };

        public DataSet GetDataSet(string pProcedure, ref object[] pValores, int pTimeOut = 600)
        {
            return Executar(Chamada(pProcedure, pValores), pTimeOut, cmd =>
            {
                DataSet ds = new DataSet();
                new MySqlDataAdapter(cmd).Fill(ds);
                return ds;
            }, Valores(pValores));
        }

        public int ExecuteCmd(string pProcedure, ref object[] pValores, int pTimeOut = 600)
        {
            Executar(Chamada(pProcedure, pValores), pTimeOut, cmd => cmd.ExecuteNonQuery(), Valores(pValores));
            return 0;
        }

        public void ExecuteCmdSemValidacao(string pProcedure, string[] pNomes, ref object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecoes)
        {
            object[] valores = pValores;
            MySqlParameter[] parametros = pNomes.Select((n, i) => new MySqlParameter(n, valores[i] ?? DBNull.Value) { DbType = pTipos[i], Direction = pDirecoes[i] }).ToArray();
            Executar(pProcedure, 600, cmd => cmd.ExecuteNonQuery(), cmd =>
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(parametros);
            });
            for (int i = 0; i < parametros.Length; i++) pValores[i] = parametros[i].Value;
        }

        public void ExecuteCmdSemValidacao2(string pSQL)
        {
            Executar(pSQL, 600, cmd => cmd.ExecuteNonQuery(), cmd => { });
        }

        public void BeginTrans()
        {
            conexaoTransacao = new MySqlConnection(conexao);
            conexaoTransacao.Open();
            transacao = conexaoTransacao.BeginTransaction();
        }

        public void Commit()
        {
            transacao.Commit();
            Encerrar();
        }

        public void Rollback()
        {
            transacao.Rollback();
            Encerrar();
        }

        private void Encerrar()
        {
            conexaoTransacao.Dispose();
            conexaoTransacao = null;
            transacao = null;
        }
    }
}
