/*
 * Nests a single enumeration with nine explicitly numbered members inside a static class.
 */
namespace TELVOVIO.BPOContabil.DML.Tipos
{
    public static class Contabil
    {
        /// <summary>
        /// Values run contiguously from 0 to 8, so a default or unset value of this type reads as
        /// ChequeEspecial.
        /// </summary>
        public enum TipoOpeCrePesFis3050
        {
            ChequeEspecial = 0,
            CreditoPessoalNaoConsignado = 1,
            CreditoPessoalConsignadoParaTrabalhadoresSetorPublico = 2,
            CreditoPessoalConsignadoParaAposentadosPensionistasINSS = 3,
            CartaoDeCreditoRotativo = 4,
            CartaoDeCreditoRotativoEmCursoNormal = 5,
            CartaoDeCreditoRotativoEmAtraso = 6,
            CartaoDeCreditoParcelado = 7,
            CartaoDeCreditoComprasAVista = 8
        }

    }
}
