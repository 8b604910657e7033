/*
 * Value type of six public setup fields; assigning or passing it copies them all, and a default
 * instance has CALTYPE null.
 */
namespace Rallato.Perio.Preferences
{
    public struct PerioSetupInfo
    {
        public int AUTOSHIFT;
        public int AUTOTOOTHADV;
        public string CALTYPE;
        public int REDFLAGLIMIT;
        public int REDFLAGWHO;
        public int USESCRIPT;
    }
}
