using static TELVOVIO.BPOContabil.DML.TiposRegulatorios;

namespace TELVOVIO.BPOContabil.DML
{
    /// <summary>
    /// Settings of one regulatory file: where it is generated and its last remittance number.
    /// </summary>
    public class ArquivoRegulatorio
    {
        public TipoArquivo TipoArquivo { get; set; }
        public string DiretorioGeracao { get; set; }
        public int UltimoNumeroRemessa { get; set; }
    }
}
