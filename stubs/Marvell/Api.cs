// Stand-in for the RAID controller API (namespace Marvell). The real API drives the enclosure's
// controller; here the enclosure is simulated in the text file named by MARVELL_ENCLOSURE.
namespace Marvell
{
    public static class Api
    {
        internal static bool initialized;

        public static void initialize()
        {
            initialized = true;
        }

        public static void finalize()
        {
            initialized = false;
        }
    }
}
