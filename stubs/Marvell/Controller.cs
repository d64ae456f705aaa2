// Stand-in for the RAID controller API (namespace Marvell): one controller of the simulated
// enclosure. The file named by MARVELL_ENCLOSURE holds one item a line:
//     controller
//     disk <hdid> <slot> <capacity in bytes> [status code]
//     raid <vdid> <mode> <member hdids, comma-separated> <name: the rest of the line>
//     rebuild <hdid of the disk being rebuilt onto> <progress>
// Disks and sets belong to the controller line above them, a rebuild line to the set above it.
// Every change is written back to the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Marvell
{
    public class Controller
    {
        // Codes as the real API gives them (HD_STATUS, LD_MODE and LD_STATUS).
        private const int HD_FREE = 0x01, HD_ASSIGNED = 0x02;
        private const int RAID0 = 0x0, RAID1 = 0x1;
        private const int LD_FUNCTIONAL = 0x00, LD_DEGRADE = 0x01, LD_OFFLINE = 0x04, LD_REBUILDING = 0x0A;

        // The file as the stand-in last read or wrote it; other text means a change from outside.
        private static string lastText = "";

        public List<RAIDSet> raidSets = new List<RAIDSet>();
        public List<Disk> disks = new List<Disk>();

        // The controller's place among the file's controller lines.
        private readonly int index;

        private Controller(int index)
        {
            this.index = index;
        }

        private static string ReadFile()
        {
            string path = Environment.GetEnvironmentVariable("MARVELL_ENCLOSURE");
            return string.IsNullOrEmpty(path) || !File.Exists(path) ? "" : File.ReadAllText(path);
        }

        // The file's lines: the first block holds those before the first controller line, each
        // further block those of one controller.
        private static List<List<string>> ReadBlocks()
        {
            lastText = ReadFile();
            var blocks = new List<List<string>> { new List<string>() };
            foreach (string line in lastText.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                if (line == "controller")
                {
                    blocks.Add(new List<string>());
                }
                else
                {
                    blocks[blocks.Count - 1].Add(line);
                }
            }
            return blocks;
        }

        public static List<Controller> scanForControllers()
        {
            if (!Api.initialized)
            {
                throw new InvalidOperationException("The RAID API is not initialized.");
            }
            return Enumerable.Range(0, ReadBlocks().Count - 1).Select(i => new Controller(i)).ToList();
        }

        public void scanForRAIDSets()
        {
            List<Disk> drives;
            Load(out drives, out raidSets);
        }

        public void scanForDisks()
        {
            List<RAIDSet> sets;
            Load(out disks, out sets);
        }

        private void Load(out List<Disk> drives, out List<RAIDSet> sets)
        {
            drives = new List<Disk>();
            sets = new List<RAIDSet>();
            foreach (string line in ReadBlocks()[index + 1])
            {
                string[] f = line.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                switch (f[0])
                {
                    case "disk":
                        drives.Add(new Disk
                        {
                            hdid = int.Parse(f[1]),
                            slotId = int.Parse(f[2]),
                            capacity = long.Parse(f[3]),
                            statusCode = f.Length > 4 ? int.Parse(f[4]) : (int?)null
                        });
                        break;
                    case "raid":
                        sets.Add(new RAIDSet(this)
                        {
                            vdid = int.Parse(f[1]),
                            mode = int.Parse(f[2]),
                            members = f[3].Split(',').Select(int.Parse).ToList(),
                            name = f.Length > 4 ? f[4] : ""
                        });
                        break;
                    case "rebuild":
                        sets[sets.Count - 1].target = int.Parse(f[1]);
                        sets[sets.Count - 1].progress = int.Parse(f[2]);
                        break;
                }
            }
            Update(drives, sets);
        }

        // Works out membership, status and capacity from the disks present and the sets' members.
        private static void Update(List<Disk> drives, List<RAIDSet> sets)
        {
            foreach (RAIDSet set in sets)
            {
                set.diskIds = new List<int>(set.members);
                if (set.target >= 0)
                {
                    set.diskIds.Add(set.target);
                }
                set.disks = set.diskIds.SelectMany(id => drives.Where(d => d.hdid == id)).ToList();

                bool missing = set.members.Any(id => !drives.Any(d => d.hdid == id));
                set.needRebuild = missing && set.mode == RAID1;
                if (set.target >= 0)
                {
                    set.status = LD_REBUILDING;
                }
                else
                {
                    set.status = set.needRebuild ? LD_DEGRADE : missing && set.mode == RAID0 ? LD_OFFLINE : LD_FUNCTIONAL;
                }

                long smallest = set.disks.Count > 0 ? set.disks.Min(d => d.capacity) : 0;
                set.capacity = set.mode == RAID0 ? smallest * set.members.Count : smallest;
            }

            foreach (Disk disk in drives)
            {
                disk.isRAIDMember = sets.Any(s => s.diskIds.Contains(disk.hdid));
                disk.status = disk.statusCode ?? (disk.isRAIDMember ? HD_ASSIGNED : HD_FREE);
            }
        }

        // Works the state out anew after a change and writes it back to the file.
        internal void Changed()
        {
            Update(disks, raidSets);

            var lines = new List<string>();
            foreach (Disk d in disks)
            {
                lines.Add(string.Join(" ", "disk", d.hdid, d.slotId, d.capacity, d.statusCode).TrimEnd());
            }
            foreach (RAIDSet s in raidSets)
            {
                lines.Add(string.Join(" ", "raid", s.vdid, s.mode, string.Join(",", s.members), s.name));
                if (s.target >= 0)
                {
                    lines.Add(string.Join(" ", "rebuild", s.target, s.progress));
                }
            }

            List<List<string>> blocks = ReadBlocks();
            blocks[index + 1] = lines;
            lastText = string.Join("\n", blocks[0].Concat(blocks.Skip(1).SelectMany(b => new[] { "controller" }.Concat(b)))) + "\n";
            File.WriteAllText(Environment.GetEnvironmentVariable("MARVELL_ENCLOSURE"), lastText);
        }

        public int validate()
        {
            if (ReadFile() != lastText)
            {
                return 1;
            }

            List<RAIDSet> rebuilding = raidSets.Where(s => s.target >= 0).ToList();
            foreach (RAIDSet set in rebuilding)
            {
                set.progress += 10;
                if (set.progress >= 100)
                {
                    // The rebuilt disk takes the missing member's place.
                    set.members.RemoveAll(id => !disks.Any(d => d.hdid == id));
                    set.members.Add(set.target);
                    set.target = -1;
                }
            }
            if (rebuilding.Count > 0)
            {
                Changed();
            }
            return 0;
        }

        public unsafe byte createVD(sbyte* name, int mode)
        {
            if (disks.Count < 2)
            {
                return 1;
            }

            int length = 0;
            while (name[length] != 0)
            {
                length++;
            }

            raidSets = new List<RAIDSet>
            {
                new RAIDSet(this)
                {
                    mode = mode,
                    name = new string(name, 0, length, Encoding.Default),
                    members = disks.Select(d => d.hdid).ToList()
                }
            };
            Changed();
            return 0;
        }

        public byte deleteVD()
        {
            if (raidSets.Count == 0)
            {
                return 1;
            }

            raidSets = new List<RAIDSet>();
            Changed();
            return 0;
        }

        public byte doRebuild(RAIDSet set, Disk disk)
        {
            if (!raidSets.Contains(set) || !set.needRebuild || set.target >= 0 || disk == null
                || !disks.Any(d => d.hdid == disk.hdid) || raidSets.Any(s => s.diskIds.Contains(disk.hdid)))
            {
                return 1;
            }

            set.target = disk.hdid;
            set.progress = 0;
            Changed();
            return 0;
        }
    }
}
