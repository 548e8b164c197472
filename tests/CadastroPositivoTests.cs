/*
 * Tests for the positive-credit-registry remittance. The first builds a day's load from the shared
 * test portfolio, closes that day and reads back both parts of the remittance. The second checks
 * the refusals for a missing directory and for a date after the close. Each test starts from
 * Banco.Limpar, so both depend on the database state left by the shared helpers.
 */
using System;
using System.Linq;
using TELVOVIO.BPOContabil.BLL;
using TELVOVIO.BPOContabil.DML.CadastroPositivo;
using TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo;
using Xunit;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

namespace TELVOVIO.BPOContabil.Tests
{
    public class CadastroPositivoTests
    {
        private readonly BoRegulatorios bo = new BoRegulatorios();

        [Fact]
        public void ConsultarCadastroPositivo_PessoasFisicasComSuasOperacoesERendaEmSalariosMinimos()
        {
            Banco.Limpar();
            Banco.InserirCarteira();
            Banco.CriarDiretorio();
            // After this one call, ACPO111's last remittance number is 1. The history part
            // therefore expects number 2 at the assert below, while the registration part, never
            // incremented, expects 1.
            new BoArquivosRegulatorios().IncrementarSequencialArquivo(TipoArquivo.CadastroPositivo_ACPO111, 1);
            Assert.True(bo.EfetuarCargaCadastroPositivo(new DateTime(2024, 11, 29)));
            // The query is refused for dates after the last close (see the second test), so the
            // loaded day is closed before it is read.
            new BoFechamento().FinalizarFechamentoContabil(new DateTime(2024, 11, 29));

            RemessaCadastroPositivo remessa = bo.ConsultarCadastroPositivo(new DateTime(2024, 11, 29));

            ACPO107.EnvoCad cadastro = remessa.DadosCadastraisConsumidores.EnvioCadastro;
            Assert.Equal((1, "29112024", "Banco Teste"), (cadastro.NumeroRemessa, cadastro.DataRemessa, cadastro.NomeOrigem));
            // The company is not a person, so only Ana and Bruno are sent.
            Assert.Equal(new[] { "Ana", "Bruno" }, cadastro.Clientes.Select(c => c.Nome));

            ACPO111.EnvoHstCrd historico = remessa.HistoricoCreditoConsumidores.EnvioHistoricoCredito;
            Assert.Equal((2, "C"), (historico.NumeroRemessa, historico.FormatoRemessa));
            Assert.Equal(new[] { "11111111111", "22222222222" }, historico.Clientes.Select(c => c.Cpf));
            // Income is divided by the minimum wage of 1500 that Banco.Limpar saves: Ana's 3000
            // gives 2 and Bruno's 1500 gives 1.
            Assert.Equal((2d, 1d), (historico.Clientes[0].RendaSalariosMinimos, historico.Clientes[1].RendaSalariosMinimos));
            // Ana's C7 has a zero balance and does not appear.
            Assert.Equal(new[] { "C1", "C2" }, historico.Clientes[0].Operacoes.Select(o => o.Contrato));
            // Dates are written as ddMMyyyy, so 2025-05-25 becomes "25052025". The balance is the
            // current 2800, not the contracted 3000.
            Assert.Equal(("25052025", 2800d, 20), (historico.Clientes[0].Operacoes[1].DataVencimento, historico.Clientes[0].Operacoes[1].Saldo,
                historico.Clientes[0].Operacoes[1].DiasAtraso));
        }

        [Fact]
        public void ConsultarCadastroPositivo_RecusaDiretorioInexistenteEDataAposOFechamento()
        {
            // The close is on the 29th, but Limpar clears every generation directory, so the first
            // query fails on the directory. Only after CriarDiretorio does the day after the close
            // fail as a future date.
            Banco.Limpar(new DateTime(2024, 11, 29));
            Assert.Contains("Diretório inválido", Assert.Throws<Exception>(() => bo.ConsultarCadastroPositivo(new DateTime(2024, 11, 29))).Message);
            Banco.CriarDiretorio();
            Assert.Contains("data futura", Assert.Throws<Exception>(() => bo.ConsultarCadastroPositivo(new DateTime(2024, 11, 30))).Message);
        }
    }
}
