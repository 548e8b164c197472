/*
 * Groups the regulatory enums: TipoArquivo selects which file record BoArquivosRegulatorios reads
 * or advances, and TipoOpeCrePesFis3050 lists the individual-credit operation kinds for the 3050
 * file.
 */
namespace TELVOVIO.BPOContabil.DML
{
	public static class TiposRegulatorios
    {

        /// <summary>
        /// CadastroPositivo is used for the positive-registry directory check, while the ACPO107
        /// and ACPO111 entries each keep their own remittance counter.
        /// </summary>
        public enum TipoArquivo {
            Remessa3040,
            Remessa3050,
            CadastroPositivo,
            CadastroPositivo_ACPO107,
            CadastroPositivo_ACPO111
        } 

       
        /// <summary>
        /// Values are numbered from 0 in declaration order, so ChequeEspecial is 0 and
        /// CartaoDeCreditoComprasAVista is 8. Inserting or reordering entries shifts every later
        /// number.
        /// </summary>
        public enum TipoOpeCrePesFis3050
        {
            ChequeEspecial = 0,            
            CreditoPessoalNaoConsignado,            
            CreditoPessoalConsignadoParaTrabalhadoresSetorPublico,            
            CreditoPessoalConsignadoParaAposentadosPensionistasINSS,            
            CartaoDeCreditoRotativo,            
            CartaoDeCreditoRotativoEmCursoNormal,            
            CartaoDeCreditoRotativoEmAtraso,            
            CartaoDeCreditoParcelado,            
            CartaoDeCreditoComprasAVista
        }
    } 
}
