/*
 * Builds and loads the regulatory remittances: the 3040 file, the 3050 file and the
 * positive-registry ACPO107/ACPO111 pair. The Efetuar methods trigger dispatcher loads for one
 * date; BoFechamento calls them day by day. The Consultar methods first check the date rules, that
 * the TipoArquivo's generation directory exists, and that the date is not after
 * Parametros.DataFechamento. They then fill a header from Parametros and the file record, and
 * attach the rows read back from DispatcherRegulatorios. Remittance numbers are the stored last
 * number plus 1 and are not saved here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVOVIO.BPOContabil.DAL;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.BLL;
using TELVOVIO.BPOContabil.DML.Masks;
using System.Xml.Serialization;
using TELVOVIO.Util.Tipos;
using System.IO;
using System.Xml.Schema;
using TELVOVIO.BPOContabil.DML.CadastroPositivo;
using TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo;
using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

namespace TELVOVIO.BPOContabil.BLL
{
    public class BoRegulatorios
    {
        /// <summary>
        /// The operation load runs only when the client load succeeds; returns whether both loads
        /// succeeded.
        /// </summary>
        public bool EfetuarCarga3040(DateTime pDataReferencia, int pNumeroProcesso)
        {
            DispatcherRegulatorios dsp = new DispatcherRegulatorios();

            if (dsp.EfetuarCarga3040_Cliente(pDataReferencia, pNumeroProcesso))
                return dsp.EfetuarCarga3040_Operacao(pDataReferencia, pNumeroProcesso);

            return false;
        }

        public Remessa3040 Consultar3040(DateTime pDataReferencia)
        {
            // The only dates accepted are those where IsLastDayOfTheMonth is true; any other date
            // throws ArgumentException before anything is read.
            if (!pDataReferencia.IsLastDayOfTheMonth())
                throw new ArgumentException("O arquivo 3040 só deve ser generado no último dia do mês.");

            Parametros parametros = new BoParametros().Consultar();
            ArquivoRegulatorio detalhesArquivo = new BoArquivosRegulatorios().ConsultarDetalhesArquivo(TipoArquivo.Remessa3040);

            // Only checks that the directory exists; nothing is written to it here.
            if (!Directory.Exists(detalhesArquivo.DiretorioGeracao))
            {
                throw new Exception("Diretório inválido. Favor verificar parâmetros do contábil. ");
            }

            // Data can be sent only for dates that have already been closed, since the loads run
            // during EfetuarFechamento.
            if (pDataReferencia > parametros.DataFechamento)
                throw new Exception("Data inválida. Não é possível realizar remessa de data futura a data do último fechamento.");

            Remessa3040 Remessa3040 = new Remessa3040();

            // CNPJ keeps the first eight digits after non-digits are removed; Substring throws if
            // fewer than eight remain. DtBase holds only year and month. The file is always sent
            // as part 1 with TpArq "F".
            Remessa3040.Documento3040 = new Remessa3040.Doc3040()
            {
                CNPJ = parametros.Cnpj.OnlyNumber().Substring(0, 8)
                                        ,
                DtBase = pDataReferencia.ToString("yyyy-MM")
                                        ,
                NomeResp = parametros.NomeContato
                                        ,
                TelResp = parametros.TelContato
                                        ,
                EmailResp = parametros.EmailContato
                                        ,
                Remessa = detalhesArquivo.UltimoNumeroRemessa + 1
                                        ,
                Parte = "1"
                                        ,
                TpArq = "F"
                                        ,
            };

            Remessa3040.Documento3040.Cli = new DispatcherRegulatorios().ConsultarCarga_3040(pDataReferencia);

            // If the dispatcher returns null, Cli stays null and TotalCli keeps its default value.
            if (Remessa3040.Documento3040.Cli != null)
                Remessa3040.Documento3040.TotalCli = Remessa3040.Documento3040.Cli.Count();

            return Remessa3040;
        }

        public void EfetuarCarga3050(DateTime pDataReferencia, int pNumeroProcesso)    
        {            
            EfetuarCarga3050_CargaDiaria(pDataReferencia, pNumeroProcesso);

            // The monthly load runs only after the daily load, and only on the month's last
            // business day as reported by ÉUltimoDiaUtilDoMes. The return values of both loads are
            // discarded.
            if (pDataReferencia.ÉUltimoDiaUtilDoMes())
            EfetuarCarga3050_CargaMensal(pDataReferencia, pNumeroProcesso);
        }

        public bool EfetuarCarga3050_CargaDiaria(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return new DispatcherRegulatorios().EfetuarCarga3050_CargaDiaria(pDataReferencia, pNumeroProcesso);
        }

        public bool EfetuarCargaCadastroPositivo(DateTime pDataReferencia)
        {
            return new DispatcherRegulatorios().EfetuarCargaCadastroPositivo(pDataReferencia);
        }

        public bool EfetuarCarga3050_CargaMensal(DateTime pDataReferencia, int pNumeroProcesso)
        {
            return new DispatcherRegulatorios().EfetuarCarga3050_CargaMensal(pDataReferencia, pNumeroProcesso);
        }

        public Remessa3050 Consultar3050(DateTime pDataReferencia)
        {
            // Accepts a Friday, or a Thursday when BoFeriado finds a holiday on the following day.
            // Example: a Thursday whose Friday is a holiday passes, while a plain Thursday throws.
            if (!(pDataReferencia.DayOfWeek == DayOfWeek.Friday
                || (pDataReferencia.DayOfWeek == DayOfWeek.Thursday && new BoFeriado().ConsultarFeriado(pDataReferencia.AddDays(1)) != null)))
                throw new ArgumentException("3050 só pode ser gerado às sextas-feiras ou quinta caso sexta seja feriado.");

            Parametros parametros = new BoParametros().Consultar();
            ArquivoRegulatorio detalhesArquivo = new BoArquivosRegulatorios().ConsultarDetalhesArquivo(TipoArquivo.Remessa3050);

            if (!Directory.Exists(detalhesArquivo.DiretorioGeracao))
            {
                throw new Exception("Diretório inválido. Favor verificar paramêtros do contábil. ");
            }

            if (pDataReferencia > parametros.DataFechamento)
                throw new Exception("Data inválida. Não é possível realizar remessa de data futura a data do último fechamento.");            

            Remessa3050 Remessa3050 = new Remessa3050();
            
            // The empty Referencia list set here is replaced by CarregarReferencias3050 below.
            Remessa3050.DocumentoTXB = new Remessa3050.DocTXB()
            {
                CnpjInstituicao = parametros.Cnpj.OnlyNumber().Substring(0,8)
                                        ,
                DataBase = pDataReferencia.ToString("yyyy-MM-dd")
                                        ,
                IndRemessa = detalhesArquivo.UltimoNumeroRemessa + 1
                                        ,
                NmContato = parametros.NomeContato
                                        ,
                TelContato = parametros.TelContato
                                        ,
                Referencia = new List<Remessa3050.Referencia>()
            };
            
            Remessa3050.DocumentoTXB.Referencia = CarregarReferencias3050(pDataReferencia);

            return Remessa3050;
        }

        public Remessa3050.Diario ConsultarCarga_3050_Diario(DateTime pDataReferencia)
        {
            return new DispatcherRegulatorios().ConsultarCarga_3050_Diario(pDataReferencia);
        }

        public Remessa3050.Mensal ConsultarCarga_3050_Mensal(DateTime pDataReferencia)
        {
            return new DispatcherRegulatorios().ConsultarCarga_3050_Mensal(pDataReferencia);
        }

        /// <summary>
        /// Checks the directory of the CadastroPositivo record, but takes remittance numbers from
        /// the ACPO107 and ACPO111 records. Both file headers get the full stored Cnpj, not the
        /// eight-digit prefix used by 3040 and 3050.
        /// </summary>
        public RemessaCadastroPositivo ConsultarCadastroPositivo(DateTime pDataReferencia, RemessaCadastroPositivo.Formato pFormatoRemessa = RemessaCadastroPositivo.Formato.Completo)
        {            
            RemessaCadastroPositivo remessaCadastroPositivo = new RemessaCadastroPositivo();

            BoArquivosRegulatorios bo = new BoArquivosRegulatorios();
            DispatcherRegulatorios dsp = new DispatcherRegulatorios();

            Parametros parametros = new BoParametros().Consultar();
            
            if  (!Directory.Exists( bo.ConsultarDetalhesArquivo(TipoArquivo.CadastroPositivo).DiretorioGeracao ))
            {
                throw new Exception("Diretório inválido. Favor verificar paramêtros do contábil. ");
            }

            if (pDataReferencia > parametros.DataFechamento)
                throw new Exception("Data inválida. Não é possível realizar remessa de data futura a data do último fechamento.");

            // Both ACPO107 and ACPO111 start at SequencialRemessa 1. DataRemessa uses the ddMMyyyy
            // pattern: two-digit day, two-digit month, four-digit year, with no separators.
            ArquivoRegulatorio detalhesArquivo = bo.ConsultarDetalhesArquivo(TipoArquivo.CadastroPositivo_ACPO107);
            
            remessaCadastroPositivo.DadosCadastraisConsumidores = new ACPO107()
            {
                EnvioCadastro = new ACPO107.EnvoCad()
                {
                    CnpjOrigem = parametros.Cnpj,
                    NomeOrigem = parametros.NomeInstituicao,
                    NumeroRemessa = detalhesArquivo.UltimoNumeroRemessa + 1,
                    SequencialRemessa = 1,
                    DataRemessa = pDataReferencia.ToString("ddMMyyyy")
                }
            };

            remessaCadastroPositivo.DadosCadastraisConsumidores.EnvioCadastro.Clientes = dsp.ConsultarDadosCadastrais(pDataReferencia); 

            // This check runs after the client query above, so that query has already been made
            // when a future date throws.
            if(pDataReferencia.Date > DateTime.Now.Date)
            {
                throw new ArgumentOutOfRangeException("Código ocorrência: 243 - Data de remessa futura não permitida");
            }
                        
            ArquivoRegulatorio detalhesArquivo111 = bo.ConsultarDetalhesArquivo(TipoArquivo.CadastroPositivo_ACPO111);

            // CnpjGestorBancoDados is a fixed literal, and CodigoOcorrencia is sent as an empty
            // string. FormatoRemessa comes from the chosen format's ToDefaultValue, with Completo
            // as the default.
            remessaCadastroPositivo.HistoricoCreditoConsumidores = new ACPO111()
            {
                EnvioHistoricoCredito = new ACPO111.EnvoHstCrd()
                {
                    CnpjFonte = parametros.Cnpj,
                    CnpjGestorBancoDados = "04391007000132",
                    NumeroRemessa = detalhesArquivo111.UltimoNumeroRemessa + 1,
                    SequencialRemessa = 1,
                    DataRemessa = pDataReferencia.ToString("ddMMyyyy"),
                    DataReferenciaBaseInterna = pDataReferencia.ToString("ddMMyyyy"),
                    FormatoRemessa = pFormatoRemessa.ToDefaultValue(),
                    CodigoOcorrencia = ""
                }
            };

            // The format also goes to the dispatcher, together with Parametros, so the client rows
            // match the header's FormatoRemessa.
            remessaCadastroPositivo.HistoricoCreditoConsumidores.EnvioHistoricoCredito.Clientes = dsp.ConsultarHistoricoCreditoCliente(pDataReferencia, parametros, pFormatoRemessa);

            return remessaCadastroPositivo;
        }

        /// <summary>
        /// Builds five references, one for each date from SubstractDays(4) to SubstractDays(0),
        /// oldest first. Each reference holds that date's daily data, and monthly data only when
        /// the date is the month's last business day.
        /// </summary>
        private List<Remessa3050.Referencia> CarregarReferencias3050(DateTime pDataReferencia)
        {
            List<Remessa3050.Referencia> ListaReferencias = new List<Remessa3050.Referencia>();

            for (int i = 4; i >= 0; i--)
            {
                DateTime DataReferencia = pDataReferencia.SubstractDays(i);

                Remessa3050.Referencia Referencia = new Remessa3050.Referencia()
                {
                    DataRef = DataReferencia.ToString("yyyy-MM-dd")
                                ,
                    Diario = ConsultarCarga_3050_Diario(DataReferencia)
                };               
                
                if (DataReferencia.ÉUltimoDiaUtilDoMes())
                    Referencia.Mensal = ConsultarCarga_3050_Mensal(DataReferencia);

                ListaReferencias.Add(Referencia);
            }

            return ListaReferencias;
        }



    }
}
