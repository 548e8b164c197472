using System;
using System.IO;
using System.Linq;
using TELVOVIO.BPOContabil.BLL;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.Dados;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELVOVIO.BPOContabil.Tests
{
    /// <summary>
    /// Resets the tables the tests use and inserts their rows, on the database that db/setup made.
    /// </summary>
    internal static class Banco
    {
        public static void Executar(string pSQL) => FactoryDados.CreateDALDados("BPOCONTABIL").ExecuteCmdSemValidacao2(pSQL);

        /// <summary>Empties every table, then saves the parameters and, where given, the last close.</summary>
        public static void Limpar(DateTime? pUltimoFechamento = null)
        {
            Executar(@"DELETE FROM TB_CONTABIL_PARAMETROS; DELETE FROM TB_CONTABIL_CLIENTE; DELETE FROM TB_CONTABIL_OPERACAO;
                DELETE FROM TB_CONTABIL_LANCAMENTO; DELETE FROM TB_CONTABIL_CARGA_EXTRATO; DELETE FROM TB_CONTABIL_CARGA_AUTBANK;
                DELETE FROM TB_CONTABIL_CARGA_3040_CLIENTE; DELETE FROM TB_CONTABIL_CARGA_3040_OPERACAO;
                DELETE FROM TB_CONTABIL_CARGA_3050_DIARIO; DELETE FROM TB_CONTABIL_CARGA_3050_MENSAL; DELETE FROM TB_CONTABIL_CARGA_CADPOS;
                UPDATE TB_CONTABIL_ARQUIVO SET ARDIRGERACAO = NULL, ARULTREMESSA = 0, ARULTPROCESSO = NULL;");
            new BoParametros().AtualizarParametros(new Parametros()
            {
                Cnpj = "12.345.678/0001-90", TelContato = "1130000000", NomeContato = "Maria", EmailContato = "maria@banco.com.br",
                NomeInstituicao = "Banco Teste", SalarioMinimo = 1500
            });
            if (pUltimoFechamento.HasValue)
                new BoFechamento().FinalizarFechamentoContabil(pUltimoFechamento.Value);
        }

        /// <summary>
        /// Ana and Bruno are persons, the company is not. Type 1 (personal credit): C1 and C2 contracted on
        /// 2024-11-25, C6 written off; type 4 (rotative card): C3 new on 2024-11-26, C4 ceded; type 0: C5;
        /// C7 has no balance.
        /// </summary>
        public static void InserirCarteira()
        {
            Executar(@"INSERT INTO TB_CONTABIL_CLIENTE VALUES ('11111111111', 1, 'Ana', 3000), ('22222222222', 1, 'Bruno', 1500),
                ('33333333000199', 2, 'Empresa X', 50000);
                INSERT INTO TB_CONTABIL_OPERACAO VALUES
                ('C1', '11111111111', '0203', 1, '2024-11-25', '2025-11-25', 1000, 1000, 0, 2, 0.38, 0.5, 0),
                ('C2', '11111111111', '0203', 1, '2024-11-25', '2025-05-25', 3000, 2800, 20, 3, 0.38, 0.1, 0),
                ('C3', '22222222222', '0204', 4, '2024-11-26', '2025-11-26', 500, 500, 70, 10, 0, 0, 0),
                ('C4', '22222222222', '0204', 4, '2024-10-01', '2025-10-01', 800, 600, 100, 12, 0, 0, 1),
                ('C5', '33333333000199', '0299', 0, '2024-11-01', '2025-11-01', 2000, 1500, 0, 8, 0, 0, 0),
                ('C6', '22222222222', '0203', 1, '2024-06-01', '2025-06-01', 400, 300, 120, 5, 0, 0, 3),
                ('C7', '11111111111', '0203', 1, '2024-01-01', '2025-01-01', 100, 0, 0, 2, 0, 0, 0);");
        }

        /// <summary>Points every file's directory at a new temporary folder.</summary>
        public static string CriarDiretorio()
        {
            string diretorio = Directory.CreateTempSubdirectory().FullName;
            new BoArquivosRegulatorios().AtualizarDiretoriosGeracao(Enum.GetValues<TipoArquivo>().ToDictionary(t => t, t => diretorio));
            return diretorio;
        }
    }
}
