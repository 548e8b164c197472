/*
 * Reads and writes one accounting parameters record through stored procedures. Consultar calls the
 * query procedure with no arguments and maps only the first row of the first returned table into a
 * Parametros object. Incluir and Alterar build the same positional argument array and report
 * success only when the execution call returns 0. Null date columns become DateTime.MinValue and a
 * null minimum wage becomes 0.
 */
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.Dados;
using System;
using System.Data;

namespace TELVOVIO.BPOContabil.DAL
{
    class DispatcherParametros : DispatcherBaseJD
    {
        private const string PROC_CONTABIL_CONSULTAR_PARAMETROS = "JD_SP_CONTABIL_CONSULTAR_PARAMETROS_V4";
        private const string PROC_CONTABIL_INCLUIR_PARAMETROS  = "JD_SP_CONTABIL_INCLUIR_PARAMETROS_V4";
        private const string PROC_CONTABIL_ALTERAR_PARAMETROS  = "JD_SP_CONTABIL_ALTERAR_PARAMETROS_V3";

        public DispatcherParametros()
        {
        }

        public Parametros Consultar()
        {
            object[] parametrosProc = { };

            DataSet dsResponse = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_PARAMETROS, ref parametrosProc);

            // An empty result gives null rather than an empty object, so callers must check for
            // null. Any rows after the first are ignored.
            if (dsResponse.Tables[0].Rows.Count <= 0)
            {
                return null;
            }

            return PreencherParametros(dsResponse.Tables[0].Rows[0]);
        }

        public bool Incluir(Parametros parametros)
        {
            object[] parametrosProc = PreencherParametrosProcInclusaoAlteracao(parametros);

            // Any return value other than 0 yields false.
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_INCLUIR_PARAMETROS, ref parametrosProc, 600) == 0;
        }

        public bool Alterar(Parametros parametros)
        {
            object[] parametrosProc = PreencherParametrosProcInclusaoAlteracao(parametros);

            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_ALTERAR_PARAMETROS, ref parametrosProc, 600) == 0;
        }

        private object[] PreencherParametrosProcInclusaoAlteracao(Parametros parametros)
        {
            // The order is positional and must match the parameter order of both the insert and
            // update procedures. The three date fields are never sent, so they are only read back
            // by Consultar.
            object[] parametrosProc = { parametros.Cnpj,
                                        parametros.TelContato,
                                        parametros.NomeContato,
                                        parametros.EmailContato,
                                        parametros.NomeInstituicao,
                                        parametros.SalarioMinimo
                                      };

            return parametrosProc;
        }

        private Parametros PreencherParametros(DataRow pDataRow)
        {
            Parametros parametros = new Parametros();

            // Null text columns become empty strings, because DBNull converts to an empty string.
            parametros.Cnpj                     = pDataRow["PCCNPJ"].ToString();
            parametros.EmailContato             = pDataRow["PCEMAILCONTATO"].ToString();

            // DateTime.MinValue marks a date that is not set in the database.
            parametros.DataPreFechamento        = pDataRow["PCDTPREFCHCNT"] == DBNull.Value ?
                                                 DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTPREFCHCNT"]);

            parametros.DataFechamento           = pDataRow["PCDTFCHCNT"] == DBNull.Value ?
                                                 DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTFCHCNT"]);

            parametros.DataTemporariaFechamento = pDataRow["PCDTFCHCNTTMP"] == DBNull.Value ?
                                                 DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTFCHCNTTMP"]);

            parametros.TelContato               = pDataRow["PCTELCONTATO"].ToString();
            parametros.NomeContato              = pDataRow["PCNMCONTATO"].ToString();
            parametros.NomeInstituicao          = pDataRow["PCNMINSTITUICAO"].ToString();
            // A null minimum wage reads as 0, the same as a stored zero.
            parametros.SalarioMinimo            = pDataRow["PCSALARIOMINIMO"] == DBNull.Value ?
                                                 0 : Convert.ToDouble(pDataRow["PCSALARIOMINIMO"]);

            return parametros;
        }
    }
}
