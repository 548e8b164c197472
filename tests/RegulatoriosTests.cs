/*
 * Tests the 3040 and 3050 documents built from the shared portfolio, and the date and directory
 * refusals of their queries. The asserts trace the portfolio rows of Banco.InserirCarteira through
 * to the sums, rates and terms of each document.
 */
using System;
using System.Linq;
using TELVOVIO.BPOContabil.BLL;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOContabil.DML.Masks;
using Xunit;

namespace TELVOVIO.BPOContabil.Tests
{
    public class RegulatoriosTests
    {
        private readonly BoRegulatorios bo = new BoRegulatorios();

        [Fact]
        public void Consultar3040_ClientesComSuasOperacoes()
        {
            Banco.Limpar();
            Banco.InserirCarteira();
            Banco.CriarDiretorio();
            // The month-end load is followed by a close of the same day, because queries after the
            // last close are refused.
            Assert.True(bo.EfetuarCarga3040(new DateTime(2024, 11, 30), 1));
            new BoFechamento().FinalizarFechamentoContabil(new DateTime(2024, 11, 30));

            Remessa3040.Doc3040 doc = bo.Consultar3040(new DateTime(2024, 11, 30)).Documento3040;

            // Only the first eight digits of "12.345.678/0001-90" are sent.
            Assert.Equal("12345678", doc.CNPJ);
            Assert.Equal("2024-11", doc.DtBase);
            Assert.Equal(1, doc.Remessa);
            // All three clients count, including the company, which the third client's type 2
            // below marks.
            Assert.Equal(3, doc.TotalCli);
            Assert.Equal(new[] { "C1", "C2" }, doc.Cli[0].Op.Select(o => o.Contrt));
            // Bruno's ceded C4 and written-off C6 are still listed alongside C3.
            Assert.Equal(new[] { "C3", "C4", "C6" }, doc.Cli[1].Op.Select(o => o.Contrt));
            Assert.Equal(2, doc.Cli[2].Tp);
            Assert.Equal(2800, doc.Cli[0].Op[1].Saldo);
            Assert.Equal("2025-05-25", doc.Cli[0].Op[1].DtVencOp);
        }

        [Fact]
        public void Consultar3040_RecusaDiaQueNaoEOUltimoDoMesDiretorioInexistenteEDataAposOFechamento()
        {
            Banco.Limpar(new DateTime(2024, 10, 31));
            // The 30th is not the month's last day, so it is rejected with ArgumentException
            // rather than Exception. The 31st passes that check and fails on the missing directory
            // instead.
            Assert.Throws<ArgumentException>(() => bo.Consultar3040(new DateTime(2024, 10, 30)));
            Assert.Contains("Diretório inválido", Assert.Throws<Exception>(() => bo.Consultar3040(new DateTime(2024, 10, 31))).Message);
            Banco.CriarDiretorio();
            Assert.Contains("data futura", Assert.Throws<Exception>(() => bo.Consultar3040(new DateTime(2024, 11, 30))).Message);
        }

        [Fact]
        public void Consultar3050_CincoReferenciasEOBlocoMensalNoUltimoDiaUtil()
        {
            Banco.Limpar();
            Banco.InserirCarteira();
            Banco.CriarDiretorio();
            // A 3050 load is made for each day from Monday 25 to Friday 29 November.
            for (DateTime dia = new DateTime(2024, 11, 25); dia <= new DateTime(2024, 11, 29); dia = dia.AddDays(1))
                bo.EfetuarCarga3050(dia, 1);
            new BoFechamento().FinalizarFechamentoContabil(new DateTime(2024, 11, 29));

            Remessa3050.DocTXB doc = bo.Consultar3050(new DateTime(2024, 11, 29)).DocumentoTXB;

            Assert.Equal(1, doc.IndRemessa);
            Assert.Equal(new[] { "2024-11-25", "2024-11-26", "2024-11-27", "2024-11-28", "2024-11-29" }, doc.Referencia.Select(r => r.DataRef));
            Remessa3050.CrdDiarioPessPreComum pessoal = doc.Referencia[0].Diario.CreditoPessoalNaoConsignado;
            // On the 25th, C1 (1000 at 2%) and C2 (3000 at 3%) are new, and each rate is their
            // average weighted by amount. Interest is (1000×2 + 3000×3)/4000 = 2.75, and the
            // operational rate is (1000×0.5 + 3000×0.1)/4000 = 0.20.
            Assert.Equal(("2.75", "0.38", "0.20"), (pessoal.TxMedJuros, pessoal.TxMedEncFiscais, pessoal.TxMedEncOperacionais));
            // Concessions are 1000 + 3000. The term is (1000×365 + 3000×181)/4000 = 227 days. The
            // active portfolio is C1's 1000 plus C2's 2800; the written-off C6 and the
            // zero-balance C7 are left out.
            Assert.Equal((4000d, 227d, 3800), (pessoal.VlrConcessoes, pessoal.PrzDecMedConcessoes, pessoal.SldCarAtiva));
            // No type-1 contract starts on the 26th, so the rate is "0.00".
            Assert.Equal("0.00", doc.Referencia[1].Diario.CreditoPessoalNaoConsignado.TxMedJuros);

            Remessa3050.CrdDiarioPessPreCartaoRotativo rotativo = doc.Referencia[1].Diario.CartaoDeCreditoRotativo;
            // On the 26th, C3 is the one new rotative contract, at 10%, giving a 500 active
            // balance. C4's 600 is reported as ceded.
            Assert.Equal((1, 10d, 10d, 500d, 600d), (rotativo.QtdNovContratos, rotativo.TxMinima, rotativo.TxMaxima, rotativo.SldCarAtiva, rotativo.SldCedido));
            Assert.Equal(1500, doc.Referencia[4].Diario.ChequeEspecial.SldCarAtiva);

            // The monthly block appears only on the month's last weekday: absent on the 28th,
            // present on Friday the 29th.
            Assert.Null(doc.Referencia[3].Mensal);
            Remessa3050.Mensal mensal = doc.Referencia[4].Mensal;
            // C6's 300 is written off. C1 (0 days late) falls up to 14 days and C2 (20 days) up to
            // 60. The term weights the days left by balance: (1000×361 + 2800×177)/3800 = 225.42.
            Assert.Equal((300d, 1000d, 2800d, 225.42), (mensal.CreditoPessoalNaoConsignado.SldBaiPrejuizo, mensal.CreditoPessoalNaoConsignado.SldCarAte14,
                mensal.CreditoPessoalNaoConsignado.SldCarAte60, mensal.CreditoPessoalNaoConsignado.PrzMedCarteira));
            // Only C3 (70 days late, 362 days left) is counted; the ceded C4 appears in neither
            // late-day count.
            Assert.Equal((500d, 1d, 0d, 362d), (mensal.CartaoDeCreditoRotativo.SldCarAte90, mensal.CartaoDeCreditoRotativo.QtdConAte90,
                mensal.CartaoDeCreditoRotativo.QtdConMaior90, mensal.CartaoDeCreditoRotativo.PrzMedCarteira));
        }

        [Fact]
        public void Consultar3050_SoSextaOuQuintaAntesDeFeriado()
        {
            Banco.Limpar(new DateTime(2024, 11, 29));
            Banco.CriarDiretorio();

            // Wednesday the 27th is refused.
            Assert.Throws<ArgumentException>(() => bo.Consultar3050(new DateTime(2024, 11, 27)));
            // Thursday the 21st is also refused, because the 22nd is not a holiday.
            Assert.Throws<ArgumentException>(() => bo.Consultar3050(new DateTime(2024, 11, 21)));
            // Thursday the 14th is accepted because the 15th is a national holiday. It needs no
            // loads for that day.
            Assert.Equal("2024-11-14", bo.Consultar3050(new DateTime(2024, 11, 14)).DocumentoTXB.DataBase);
            // Friday 6 December is after the close on the 29th, so it is refused as a future date.
            Assert.Contains("data futura", Assert.Throws<Exception>(() => bo.Consultar3050(new DateTime(2024, 12, 6))).Message);
        }
    }
}
