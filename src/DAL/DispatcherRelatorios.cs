/*
 * Runs the analytic and synthetic accounting-position procedures. Each passes the start and end
 * dates, in that order, as the procedure's parameters, and returns the DataSet from
 * AcessoTabelasJD.
 */
using System;
using System.Web;
using System.Data;
using TELVOVIO.Util.Tipos;
using TELVOVIO.Dados;

namespace TELVOVIO.BPOContabil.DAL
{
    internal class DispatcherRelatorios : DispatcherBaseJD
    {
        /// <summary>
        /// Procedure names are fixed here; pointing to another procedure version means changing
        /// these constants.
        /// </summary>
        private const string PROC_CONTABIL_CONSULTAR_POS_CONT_ANALITICO = "JD_SP_CONTABIL_CONSULTAR_POS_CONT_ANALITICO_V2";
        private const string PROC_CONTABIL_CONSULTAR_POS_CONT_SINTETICO = "JD_SP_CONTABIL_CONSULTAR_POS_CONT_SINTETICO_V3";

        public DispatcherRelatorios() : base() { }

        public DataSet ConsultarPosicaoContabilAnalitico(DateTime pDataInicial, DateTime pDataFinal)
        {
            // The parameter order is start date, then end date, and it must match the procedure's
            // declared order.
            object[] parametrosProc = new object[] { pDataInicial, pDataFinal };

            return AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_POS_CONT_ANALITICO, ref parametrosProc);
           }

        public DataSet ConsultarPosicaoContabilSintetico(DateTime pDataInicial, DateTime pDataFinal)
        {
            object[] parametrosProc = new object[] { pDataInicial, pDataFinal };

            return AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_POS_CONT_SINTETICO, ref parametrosProc);
        }         
        
    }
}
