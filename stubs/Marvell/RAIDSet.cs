// Stand-in for the RAID controller API (namespace Marvell): one RAID set of the simulated enclosure.
using System.Collections.Generic;

namespace Marvell
{
    public class RAIDSet
    {
        public string name;
        public int vdid;
        public int mode;
        public int status;
        public int progress;
        public long capacity;
        public bool needRebuild;
        public List<Disk> disks = new List<Disk>();
        public List<int> diskIds = new List<int>();

        // The members as the enclosure file lists them, missing ones included.
        internal List<int> members = new List<int>();
        // The disk that a rebuild is copying onto, or -1 when the set is not rebuilding.
        internal int target = -1;

        private readonly Controller controller;

        internal RAIDSet(Controller controller)
        {
            this.controller = controller;
        }

        public int cancelRebuild()
        {
            if (target < 0)
            {
                return 1;
            }

            target = -1;
            progress = 0;
            controller.Changed();
            return 0;
        }
    }
}
