/*
 * Declares BoBackOffice, which has only an empty parameterless constructor, so creating it holds
 * no state and does nothing.
 */
using TELVOVIO.BPOContabil.DAL;
using TELVOVIO.BPOContabil.DML;
using TELVOVIO.BPOBack.BLL;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOContabil.DML.Masks;
using TELVOVIO.BPOContabil.DML.CadastroPositivo;
using TELVOVIO.Util.Tipos;
using System.Xml.Serialization;
using TELVOVIO.BPOContabil.DML.Masks.CadastroPositivo;
using static TELVOVIO.BPOContabil.DML.CadastroPositivo.RemessaCadastroPositivo;

namespace TELVOVIO.BPOContabil.BLL
{
    public class BoBackOffice
    {
        public BoBackOffice() { }
    }
}
