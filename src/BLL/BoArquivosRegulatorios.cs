/*
 * Passes regulatory-file settings through to DispatcherArquivosRegulatorios. It reads one file's
 * record or all of them, saves a generation directory for each TipoArquivo, and advances a file's
 * sequence number. Each call builds a new dispatcher, so no state is kept between calls.
 */
using System.Collections.Generic;
using TELVOVIO.BPOContabil.DAL;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOContabil.DML.Masks;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;
using TELVOVIO.BPOContabil.DML.CadastroPositivo;

namespace TELVOVIO.BPOContabil.BLL
{
    public class BoArquivosRegulatorios
    {
        /// <summary>
        /// In the shown code this is the only path that advances a file sequence. Consultar3040,
        /// Consultar3050 and ConsultarCadastroPositivo read UltimoNumeroRemessa and add 1 without
        /// saving it, so a caller must invoke this to move the counter.
        /// </summary>
        public void IncrementarSequencialArquivo(TipoArquivo pArquivo, int pNroProcesso)
        {
            DispatcherArquivosRegulatorios dsp = new DispatcherArquivosRegulatorios();
            dsp.IncrementarSequencialArquivo(pArquivo, pNroProcesso);
        }

        public ArquivoRegulatorio ConsultarDetalhesArquivo(TipoArquivo tipoArquivo) {

            DispatcherArquivosRegulatorios dspArqRegulatorio = new DispatcherArquivosRegulatorios();
            return dspArqRegulatorio.ConsultarDetalhesArquivo(tipoArquivo);
        }

        public List<ArquivoRegulatorio> ConsultarDetalhesArquivos() {
            return new DispatcherArquivosRegulatorios().ConsultarDetalhesArquivos();
        }

        /// <summary>
        /// The whole map goes to the dispatcher in one call; the result is the dispatcher's success
        /// flag.
        /// </summary>
        public bool AtualizarDiretoriosGeracao(Dictionary<TipoArquivo, string> arquivoDiretorio) {
            return new DispatcherArquivosRegulatorios().AtualizarDiretoriosGeracao(arquivoDiretorio);
        }



        
    }
}
