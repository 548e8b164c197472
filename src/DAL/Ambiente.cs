/*
 * Holds the system name that the data-access classes pass to FactoryDados when no other source is
 * given.
 */
using TELVOVIO.Util.Tipos;

namespace TELVOVIO.BPOContabil.DAL
{
    internal class Ambiente
    {
        public const string SISTEMA_BPO = "BPOCONTABIL";
    }
}
