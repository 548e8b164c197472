/*
 * Returns the analytic and synthetic accounting-position reports for a date range. Each is a
 * DataSet produced by DispatcherRelatorios, with no checks on the dates here.
 */
using System;
using System.Data;
using TELVOVIO.BPOContabil.DAL;
using TELVOVIO.BPOContabil.DML;

namespace TELVOVIO.BPOContabil.BLL
{
    public class BoRelatorios
    {        
        public DataSet ConsultarPosicaoContabilAnalitico(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherRelatorios().ConsultarPosicaoContabilAnalitico(pDataInicial, pDataFinal);
        }

        public DataSet ConsultarPosicaoContabilSintetico(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherRelatorios().ConsultarPosicaoContabilSintetico(pDataInicial, pDataFinal);
        }


    }
}
