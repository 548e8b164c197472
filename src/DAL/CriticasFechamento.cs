/*
 * Turns a numeric review code into a CodigoCritica value and a value into its Portuguese
 * description text. The two static methods chain in that order: an integer code goes through
 * ConverterCodCritEnum, and the resulting enum goes to RetornarDescricaoCritica for display.
 */
using System;

namespace TELVOVIO.BPOContabil.DAL
{
    public class CriticasFechamento
    {
        /// <summary>
        /// Enum de identificação do código da crítica.
        /// </summary>
        public enum CodigoCritica
        {
            NaoDefinido = 0,
            DataVencimentoMenorQueDataBase = 1,
            RendaDoClienteIgualZero = 2
        }

        /// <summary>
        /// The only instance state; the static methods neither read nor set it.
        /// </summary>
        public CodigoCritica CodCrit { get; set; }

        /// <summary>
        /// Compares raw integers instead of casting, so an unknown code such as 7 yields
        /// NaoDefinido rather than an unnamed enum value.
        /// </summary>
        public static CodigoCritica ConverterCodCritEnum(Int32 pCodCrit)
        {
            // Any code other than 1 or 2, including negatives, comes back as NaoDefinido.
            CodigoCritica oCodigoCriticaEnum = CodigoCritica.NaoDefinido;

            if (pCodCrit == 0)
            {
                oCodigoCriticaEnum = CodigoCritica.NaoDefinido;
            }
            else if (pCodCrit == 1)
            {
                oCodigoCriticaEnum = CodigoCritica.DataVencimentoMenorQueDataBase;
            }
            else if (pCodCrit == 2)
            {
                oCodigoCriticaEnum = CodigoCritica.RendaDoClienteIgualZero;
            }
            return oCodigoCriticaEnum;
        }

        /// <summary>
        /// Returns String.Empty only for a value outside the three members, such as
        /// (CodigoCritica)5, which a direct cast can produce but ConverterCodCritEnum cannot.
        /// </summary>
        public static string RetornarDescricaoCritica(CodigoCritica pCodCrit)
        {
            String sDescrCrit = String.Empty;

            if (pCodCrit == CodigoCritica.NaoDefinido)
            {
                sDescrCrit = "Não Definido.";
            }
            else if (pCodCrit == CodigoCritica.DataVencimentoMenorQueDataBase)
            {
                sDescrCrit = "Data de Vencimento da Operação é menor que a Data Base.";
            }
            else if (pCodCrit == CodigoCritica.RendaDoClienteIgualZero)
            {
                sDescrCrit = "Renda do Cliente igual a zero.";
            }
            return sDescrCrit;
        }
    }
}
