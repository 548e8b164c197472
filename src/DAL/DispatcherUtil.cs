/*
 * Declares DispatcherUtil, a DispatcherBaseJD with only a parameterless constructor and no members
 * of its own.
 */
using TELVOVIO.Util.Tipos;


namespace TELVOVIO.BPOContabil.DAL
{
    internal class DispatcherUtil : DispatcherBaseJD
    {
        public  DispatcherUtil(): base() { }        
    }
}
