/*
 * Holds an installation code and a DispatcherTransacionalJD for classes that need to share one
 * transaction. Both are plain properties with no logic.
 */
namespace TELVOVIO.BPOContabil.DAL
{
    internal class BaseBo
    {
        private string codInstalacao;
        public string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        private DispatcherTransacionalJD dspTransacional;
        public DispatcherTransacionalJD DSPTransacional
        {
            get { return dspTransacional; }
            set { dspTransacional = value; }
        }
    }
}
