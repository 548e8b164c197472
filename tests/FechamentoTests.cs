/*
 * Tests for the accounting close and its companions: closing across several days, reopening,
 * pre-close, refusals, the accounting position reports and the Autbank integration load. Each test
 * resets the tables first. Most start from InserirLancamentos, which leaves the last close on
 * 2024-11-03 with entries on the 4th and the 5th.
 */
using System;
using System.Data;
using System.Linq;
using TELVOVIO.BPOContabil.BLL;
using TELVOVIO.BPOContabil.DML.Masks;
using Xunit;

namespace TELVOVIO.BPOContabil.Tests
{
    public class FechamentoTests
    {
        private readonly BoFechamento bo = new BoFechamento();

        /// <summary>Last close on 2024-11-03; entries on three accounts on the 4th and the 5th.</summary>
        private static void InserirLancamentos()
        {
            Banco.Limpar(new DateTime(2024, 11, 3));
            Banco.Executar(@"INSERT INTO TB_CONTABIL_LANCAMENTO VALUES ('2024-11-04', '1.1', '2.1', 1000, 'Captação'),
                ('2024-11-04', '1.2', '1.1', 300, 'Aplicação'), ('2024-11-05', '1.1', '2.1', 200, 'Captação')");
        }

        /// <summary>
        /// Flattens the first table into one string per row. Dates are reduced to the day of the
        /// month ("04") and other values go through the invariant culture, so decimals show with a
        /// dot on any machine.
        /// </summary>
        private static string[] Linhas(DataSet pDataSet) =>
            pDataSet.Tables[0].Rows.Cast<DataRow>().Select(l => string.Join(" ", l.ItemArray.Select(v => v is DateTime d ? d.ToString("dd") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))).ToArray();

        [Fact]
        public void EfetuarFechamento_SobreOFimDoMesFazAsCargasDeCadaDia()
        {
            Banco.Limpar(new DateTime(2024, 11, 28));
            Banco.InserirCarteira();
            Banco.CriarDiretorio();

            Assert.True(bo.EfetuarFechamento(new DateTime(2024, 12, 2)));

            BoRegulatorios regulatorios = new BoRegulatorios();
            Assert.Equal(new DateTime(2024, 12, 2), new BoParametros().Consultar().DataFechamento);
            // The 3040 load exists for Saturday the 30th, the month's last day, and counts all
            // three clients.
            Assert.Equal(3, regulatorios.Consultar3040(new DateTime(2024, 11, 30)).Documento3040.TotalCli);
            // The 29th is November's last weekday and carries the monthly 3050 block. The 300 is
            // C6's written-off balance, and 2 December gives 0 there.
            Assert.Equal(300, regulatorios.ConsultarCarga_3050_Mensal(new DateTime(2024, 11, 29)).CreditoPessoalNaoConsignado.SldBaiPrejuizo);
            Assert.Equal(0, regulatorios.ConsultarCarga_3050_Mensal(new DateTime(2024, 12, 2)).CreditoPessoalNaoConsignado.SldBaiPrejuizo);
            // A Sunday still has a daily 3050 load; 1500 is C5's balance, the portfolio's only
            // type-0 operation.
            Assert.Equal(1500, regulatorios.ConsultarCarga_3050_Diario(new DateTime(2024, 12, 1)).ChequeEspecial.SldCarAtiva);
            Assert.Equal(2, regulatorios.ConsultarCadastroPositivo(new DateTime(2024, 12, 2)).DadosCadastraisConsumidores.EnvioCadastro.Clientes.Count);
        }

        [Fact]
        public void PosicaoContabil_AnaliticoPorDiaESinteticoPorConta()
        {
            InserirLancamentos();
            bo.EfetuarFechamento(new DateTime(2024, 11, 5));
            BoRelatorios relatorios = new BoRelatorios();

            // Rows come per account and day as debit, credit and running balance. For account 1.1,
            // the 4th has 1000 debited and 300 credited, giving 700; the 5th adds 200, giving 900.
            // Account 2.1 is only credited, so it falls from -1000 to -1200.
            Assert.Equal(new[] { "04 1.1 1000.00 300.00 700.00", "05 1.1 200.00 0.00 900.00", "04 1.2 300.00 0.00 300.00",
                "04 2.1 0.00 1000.00 -1000.00", "05 2.1 0.00 200.00 -1200.00" },
                Linhas(relatorios.ConsultarPosicaoContabilAnalitico(new DateTime(2024, 11, 1), new DateTime(2024, 11, 30))));
            // The same entries summed over the period per account, with the last running balance:
            // 1.1 has 1200 debit, 300 credit and 900 balance.
            Assert.Equal(new[] { "1.1 1200.00 300.00 900.00", "1.2 300.00 0.00 300.00", "2.1 0.00 1200.00 -1200.00" },
                Linhas(relatorios.ConsultarPosicaoContabilSintetico(new DateTime(2024, 11, 1), new DateTime(2024, 11, 30))));
        }

        [Fact]
        public void EfetuarAbertura_ReabreApagaAsCargasEFechaDeNovo()
        {
            InserirLancamentos();
            bo.EfetuarFechamento(new DateTime(2024, 11, 5));
            BoRelatorios relatorios = new BoRelatorios();

            Assert.True(bo.EfetuarAbertura(new DateTime(2024, 11, 5)));
            // Reopening the 5th moves the close back one day to the 4th.
            Assert.Equal(new DateTime(2024, 11, 4), new BoParametros().Consultar().DataFechamento);
            // Only the three rows of the 4th remain, so the 5th's positions were removed by the
            // reopening.
            Assert.Equal(3, relatorios.ConsultarPosicaoContabilAnalitico(new DateTime(2024, 11, 1), new DateTime(2024, 11, 30)).Tables[0].Rows.Count);

            // Closing again restores the 5th, and account 1.1 totals 1200/300/900 as before.
            Assert.True(bo.EfetuarFechamento(new DateTime(2024, 11, 5)));
            Assert.Equal("1.1 1200.00 300.00 900.00", Linhas(relatorios.ConsultarPosicaoContabilSintetico(new DateTime(2024, 11, 1), new DateTime(2024, 11, 30)))[0]);
        }

        [Fact]
        public void EfetuarFechamento_RecusaDataFuturaDataJaFechadaECriticas()
        {
            InserirLancamentos();

            // A future date is refused, and the message includes today's date.
            Assert.Contains(DateTime.Now.ToString("dd/MM/yyyy"), Assert.Throws<Exception>(() => bo.EfetuarFechamento(DateTime.Now.Date.AddDays(1))).Message);
            // A date not after the last close is refused, and the message includes that date in
            // dd/MM/yyyy.
            Assert.Contains("03/11/2024", Assert.Throws<Exception>(() => bo.EfetuarFechamento(new DateTime(2024, 11, 3))).Message);

            // Caio has zero income, and C9 matures on the 4th, before the 5th that is about to be
            // closed.
            Banco.Executar(@"INSERT INTO TB_CONTABIL_CLIENTE VALUES ('44444444444', 1, 'Caio', 0);
                INSERT INTO TB_CONTABIL_OPERACAO VALUES ('C9', '44444444444', '0203', 1, '2024-10-01', '2024-11-04', 100, 100, 0, 2, 0, 0, 0)");
            // Both critiques come back in one message, joined in this order with no separator.
            Assert.Equal("Data de Vencimento da Operação é menor que a Data Base.Renda do Cliente igual a zero.",
                Assert.Throws<Exception>(() => bo.EfetuarFechamento(new DateTime(2024, 11, 5))).Message);
            // The failed close left the closing date untouched.
            Assert.Equal(new DateTime(2024, 11, 3), new BoParametros().Consultar().DataFechamento);
        }

        [Fact]
        public void EfetuarPreFechamento_AvancaADataDoPreFechamento()
        {
            // Pre-close needs no portfolio or prior close.
            Banco.Limpar();

            Assert.True(bo.EfetuarPreFechamento(new DateTime(2024, 11, 5)));
            Assert.Equal(new DateTime(2024, 11, 5), new BoParametros().Consultar().DataPreFechamento);
            // Repeating the same pre-close date is refused, and the message names that date.
            Assert.Contains("05/11/2024", Assert.Throws<Exception>(() => bo.EfetuarPreFechamento(new DateTime(2024, 11, 5))).Message);
            Assert.Contains(DateTime.Now.ToString("dd/MM/yyyy"), Assert.Throws<Exception>(() => bo.EfetuarPreFechamento(DateTime.Now.Date.AddDays(1))).Message);
        }

        [Fact]
        public void IntegracaoAutbank_CarregaOsLancamentosDoDiaELeDeVolta()
        {
            InserirLancamentos();

            // Only the 4th's entries are loaded; the 5th's 200 is left out, so two remittances
            // come back.
            Assert.True(bo.EfetuarCargaIntegracaoAutbank(new DateTime(2024, 11, 4), 7));

            // The rows are sorted by value so the asserts can index them: 300 first, then 1000.
            RemessaAutbankPadrao[] remessas = bo.ConsultarCargaAutbank(new DateTime(2024, 11, 4)).OrderBy(r => r.Valor).ToArray();
            Assert.Equal(2, remessas.Length);
            Assert.Equal(("1.2", "1.1", 300d, "Aplicação"), (remessas[0].ContaDebito, remessas[0].ContaCredito, remessas[0].Valor, remessas[0].Historico));
            Assert.Equal(new DateTime(2024, 11, 4), remessas[1].DataMovimento);
        }
    }
}
