/*
 * Runs the close and the document builds for the date in args[0], writing into the folder in
 * args[1]. It seeds the parameters record, points every file type at that folder, then runs four
 * steps through Executar, three of which write XML through Gravar. Gravar shares data, pasta and
 * arquivos with the top-level code. Last, it prints the summary position from the month's first
 * day to that date.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TELVOVIO.BPOContabil.BLL;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOContabil.DML.CadastroPositivo;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

// Closes the books up to a date, builds that date's 3040, 3050 and cadastro positivo documents into
// a folder and prints the month's summary position report.
// Use: dotnet run --project example -- 2024-11-29 /tmp/remessas
DateTime data = DateTime.Parse(args[0]);
string pasta = Path.GetFullPath(args[1]);
Directory.CreateDirectory(pasta);
BoArquivosRegulatorios arquivos = new BoArquivosRegulatorios();
BoRegulatorios regulatorios = new BoRegulatorios();

// The record is seeded only when none exists, so a second run leaves the stored record unchanged.
if (new BoParametros().Consultar() == null)
    new BoParametros().AtualizarParametros(new Parametros()
    {
        Cnpj = "12.345.678/0001-90", TelContato = "1130000000", NomeContato = "Contato", EmailContato = "contato@instituicao.com.br",
        NomeInstituicao = "Instituição", SalarioMinimo = 1518
    });

// Every TipoArquivo maps to the same folder.
arquivos.AtualizarDiretoriosGeracao(Enum.GetValues<TipoArquivo>().ToDictionary(t => t, t => pasta));

Executar("Fechamento", () => new BoFechamento().EfetuarFechamento(data));
Executar("3040", () => Gravar(regulatorios.Consultar3040(data), "3040", TipoArquivo.Remessa3040));
Executar("3050", () => Gravar(regulatorios.Consultar3050(data), "3050", TipoArquivo.Remessa3050));
Executar("Cadastro positivo", () =>
{
    RemessaCadastroPositivo remessa = regulatorios.ConsultarCadastroPositivo(data);
    Gravar(remessa.DadosCadastraisConsumidores, "ACPO107", TipoArquivo.CadastroPositivo_ACPO107);
    Gravar(remessa.HistoricoCreditoConsumidores, "ACPO111", TipoArquivo.CadastroPositivo_ACPO111);
});

Console.WriteLine($"Posição contábil sintética {data:MM/yyyy}: conta, débitos, créditos, saldo");
foreach (DataRow linha in new BoRelatorios().ConsultarPosicaoContabilSintetico(new DateTime(data.Year, data.Month, 1), data).Tables[0].Rows)
    Console.WriteLine(string.Join("\t", linha.ItemArray));

void Executar(string pEtapa, Action pAcao)
{
    // An exception ends only its own step. Its message is printed and the next step still runs, so
    // a failed close does not stop the 3040 build.
    try { pAcao(); Console.WriteLine($"{pEtapa}: ok"); }
    catch (Exception ex) { Console.WriteLine($"{pEtapa}: {ex.Message}"); }
}

void Gravar<T>(T pDocumento, string pNome, TipoArquivo pTipo)
{
    // For 29/11/2024 and "3040" this gives 3040_20241129.xml. A rerun for the same date overwrites
    // it.
    string arquivo = Path.Combine(pasta, $"{pNome}_{data:yyyyMMdd}.xml");
    using (StreamWriter escritor = new StreamWriter(arquivo))
        new XmlSerializer(typeof(T)).Serialize(escritor, pDocumento);
    // This runs only after the writer is disposed, so a serialization exception skips the
    // increment.
    arquivos.IncrementarSequencialArquivo(pTipo, 1);
    Console.WriteLine($"  {arquivo}");
}
