/*
 * Checks reading and updating the institution parameters, the handoff from the temporary close
 * date to the closing date, and the per-file directories and remittance numbers. Each test starts
 * from freshly reset tables.
 */
using System;
using System.Collections.Generic;
using TELVOVIO.BPOContabil.BLL;
using TELVOVIO.BPOContabil.DML;
using Xunit;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

namespace TELVOVIO.BPOContabil.Tests
{
    public class ParametrosTests
    {
        [Fact]
        public void AtualizarParametros_InsereQuandoNaoHaEAlteraDepois()
        {
            Banco.Limpar();
            BoParametros bo = new BoParametros();
            // Banco.Limpar has already saved the parameters, so they read back at once. With no
            // close yet, the closing date comes back as DateTime.MinValue.
            Parametros parametros = bo.Consultar();
            Assert.Equal("Banco Teste", parametros.NomeInstituicao);
            Assert.Equal(DateTime.MinValue, parametros.DataFechamento);

            parametros.NomeContato = "João";
            parametros.SalarioMinimo = 1518.5;
            Assert.True(bo.AtualizarParametros(parametros));

            Parametros lidos = bo.Consultar();
            Assert.Equal("João", lidos.NomeContato);
            Assert.Equal(1518.5, lidos.SalarioMinimo);
            // The CNPJ, which this update does not change, is kept as saved.
            Assert.Equal("12.345.678/0001-90", lidos.Cnpj);
        }

        [Fact]
        public void IniciarEFinalizarFechamentoContabil_MoveADataTemporariaParaADeFechamento()
        {
            Banco.Limpar(new DateTime(2024, 11, 4));
            BoFechamento bo = new BoFechamento();

            // Starting a close sets only the temporary date and leaves the closing date at the
            // 4th.
            Assert.True(bo.IniciarFechamentoContabil(new DateTime(2024, 11, 5)));
            Parametros parametros = new BoParametros().Consultar();
            Assert.Equal(new DateTime(2024, 11, 5), parametros.DataTemporariaFechamento);
            Assert.Equal(new DateTime(2024, 11, 4), parametros.DataFechamento);

            // Finishing moves the temporary date into the closing date and returns the temporary
            // one to DateTime.MinValue.
            Assert.True(bo.FinalizarFechamentoContabil(new DateTime(2024, 11, 5)));
            parametros = new BoParametros().Consultar();
            Assert.Equal(new DateTime(2024, 11, 5), parametros.DataFechamento);
            Assert.Equal(DateTime.MinValue, parametros.DataTemporariaFechamento);
        }

        [Fact]
        public void ArquivosRegulatorios_DiretoriosENumeroDeRemessa()
        {
            Banco.Limpar();
            BoArquivosRegulatorios bo = new BoArquivosRegulatorios();

            Assert.True(bo.AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string>
            {
                { TipoArquivo.Remessa3040, "/tmp/3040" }, { TipoArquivo.Remessa3050, "/tmp/3050" }
            }));
            // The second argument does not become the number: two calls, with 9 and then 10, leave
            // the last remittance at 2, one per call.
            bo.IncrementarSequencialArquivo(TipoArquivo.Remessa3050, 9);
            bo.IncrementarSequencialArquivo(TipoArquivo.Remessa3050, 10);

            ArquivoRegulatorio arquivo = bo.ConsultarDetalhesArquivo(TipoArquivo.Remessa3050);
            Assert.Equal("/tmp/3050", arquivo.DiretorioGeracao);
            Assert.Equal(2, arquivo.UltimoNumeroRemessa);

            List<ArquivoRegulatorio> arquivos = bo.ConsultarDetalhesArquivos();
            // Five file types are listed. Remessa3040 got a directory but was never incremented,
            // so it stays at 0.
            Assert.Equal(5, arquivos.Count);
            Assert.Equal("/tmp/3040", arquivos.Find(a => a.TipoArquivo == TipoArquivo.Remessa3040).DiretorioGeracao);
            Assert.Equal(0, arquivos.Find(a => a.TipoArquivo == TipoArquivo.Remessa3040).UltimoNumeroRemessa);
        }

        [Fact]
        public void AtualizarDiretoriosGeracao_UmaFalhaDesfazTodos()
        {
            Banco.Limpar();
            BoArquivosRegulatorios bo = new BoArquivosRegulatorios();

            // The 300-character path makes the update of Remessa3050 fail.
            Assert.ThrowsAny<Exception>(() => bo.AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string>
            {
                { TipoArquivo.Remessa3040, "/tmp/3040" }, { TipoArquivo.Remessa3050, new string('x', 300) }
            }));

            // The 3040 path given in the same call was not kept either, so the update of the
            // directories succeeds or fails as a whole. The directory that Limpar set to NULL
            // reads back as an empty string.
            Assert.Equal("", bo.ConsultarDetalhesArquivo(TipoArquivo.Remessa3040).DiretorioGeracao);
        }
    }
}
