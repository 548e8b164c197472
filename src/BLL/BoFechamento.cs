/*
 * Runs the accounting close, the opening and the pre-close, each checked against the last dates
 * stored in Parametros. EfetuarFechamento checks the date, runs the dispatcher's critiques, and
 * then closes each day from the last closing up to the reference date. For each day it starts the
 * close, loads the statement, the positive-registry, 3050 and month-end 3040 data, and then
 * finishes the close. The other methods pass a single call to DispatcherFechamento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOContabil.DAL;
using TELVOVIO.Util.Tipos;
using TELVOVIO.BPOContabil.DML.Masks;
using System.Xml.Serialization;
using TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo;

namespace TELVOVIO.BPOContabil.BLL
{
    public class BoFechamento
    {
        /// <summary>
        /// Throws if the date is later than today, is not after the stored closing date, or if any
        /// critique is returned. Otherwise it returns true after every pending day has been
        /// processed.
        /// </summary>
        public bool EfetuarFechamento(DateTime pDataReferencia)
        {        
            Parametros parametros = new BoParametros().Consultar();

            if (pDataReferencia > DateTime.Now.Date)
                throw new Exception(string.Format("Data do fechamento não pode ser superior ao dia de hoje {0:dd/MM/yyyy}.", DateTime.Now.Date));

            if (pDataReferencia <= parametros.DataFechamento)
                throw new Exception(string.Format("Data do fechamento deve ser superior ao último fechamento {0:dd/MM/yyyy}.", parametros.DataFechamento));

            // The stored closing date is DateTime.MinValue when no close has ever run. The day
            // before the reference date is then used as the last close, so Dias becomes 1 and only
            // the reference day is processed.
            DateTime ultimoFechamento = parametros.DataFechamento == DateTime.MinValue ? pDataReferencia.AddDays(-1) : parametros.DataFechamento;

            // The same process number 1 is passed to every load in every day of the loop.
            int numeroProcesso = 1;
            // Example: with the last close on day 10 and the reference on day 13 of the same
            // month, Dias is 3.
            int Dias = pDataReferencia.Subtract(ultimoFechamento).Days;

            DispatcherFechamento dspFechamento = new DispatcherFechamento();
            BoRegulatorios BORegulatorios = new BoRegulatorios();

            // Critiques run once, for the reference date only, before any day is processed. Any
            // critique stops the whole close.
            List<CriticasFechamento> encontraCriticas = dspFechamento.RealizarCriticasFechamento(pDataReferencia);

            if ((encontraCriticas != null) && (encontraCriticas.Count > 0))
            {
                StringBuilder strCriticas = new StringBuilder();

                foreach (var item in encontraCriticas)
                    strCriticas.Append(CriticasFechamento.RetornarDescricaoCritica(item.CodCrit));

                throw new Exception(strCriticas.ToString());
            }

            // D runs from Dias down to 0, so days are processed oldest first. This method does not
            // undo days it has already finished if a later step throws.
            for (int D = Dias; D >= 0; D--)
            {
                DateTime dtData = pDataReferencia.SubstractDays(D);

                // Skips the date that was already closed, which is the first pass when
                // SubstractDays(Dias) lands on the last closing date.
                if (dtData == ultimoFechamento) continue;

                dspFechamento.IniciarFechamentoContabil(dtData);

                // Executar uma rotina de relatórios / extratos
                dspFechamento.EfetuarCargaExtratoContabil(dtData, numeroProcesso);
                BORegulatorios.EfetuarCargaCadastroPositivo(dtData);
                BORegulatorios.EfetuarCarga3050(dtData, numeroProcesso);

                // The 3040 load runs only for a month's last day, which matches the check in
                // BoRegulatorios.Consultar3040.
                if (dtData.IsLastDayOfTheMonth())
                    BORegulatorios.EfetuarCarga3040(dtData, numeroProcesso);

                // Finishing comes after all loads for the day, so the loads run inside the started
                // close.
                dspFechamento.FinalizarFechamentoContabil(dtData);
            }

            return true;
        }

        public bool EfetuarAbertura(DateTime pDataReferencia)
        {
            return new DispatcherFechamento().EfetuarAberturaContabil(pDataReferencia);
        }

        public bool EfetuarPreFechamento(DateTime pDataReferencia)
        {
            Parametros parametros = new BoParametros().Consultar();
            if (pDataReferencia > DateTime.Now.Date)
                throw new Exception(string.Format("Data do pré-fechamento não pode ser superior ao dia de hoje {0:dd/MM/yyyy}.", DateTime.Now.Date));

            // Uses DataPreFechamento rather than DataFechamento, so pre-close and close dates
            // advance independently.
            if (pDataReferencia <= parametros.DataPreFechamento)
                throw new Exception(string.Format("Data do pré-fechamento deve ser superior ao último pré-fechamento {0:dd/MM/yyyy}.", parametros.DataPreFechamento));

            return new DispatcherFechamento().EfetuarPreFechamentoContabil(pDataReferencia);
        }
        
        public bool IniciarFechamentoContabil(DateTime pDataReferencia)
        {
            return new DispatcherFechamento().IniciarFechamentoContabil(pDataReferencia);
        }
        
        public bool FinalizarFechamentoContabil(DateTime pDataReferencia)
        {
            return new DispatcherFechamento().FinalizarFechamentoContabil(pDataReferencia);
        }

        public List<RemessaAutbankPadrao> ConsultarCargaAutbank(DateTime pDataReferencia)
        {
            return new DispatcherFechamento().ConsultarCargaAutbank(pDataReferencia);
        }

        public bool EfetuarCargaIntegracaoAutbank(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return new DispatcherFechamento().EfetuarCargaIntegracaoAutbank(pDataReferencia, pNumeroProcesso);
        }
    }
}
