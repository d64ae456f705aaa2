// Stand-in for the RAID controller API (namespace Marvell): one disk of the simulated enclosure.
namespace Marvell
{
    public class Disk
    {
        public int hdid;
        public int slotId;
        public long capacity;
        public int status;
        public bool isRAIDMember;

        // The status code that the enclosure file gives, if any.
        internal int? statusCode;
    }
}
