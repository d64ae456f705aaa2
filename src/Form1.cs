/*
 * Runs a single window that lists the storage controllers found through the native Api. The user
 * picks a controller and then one of its arrays or standalone disks, and the window shows that
 * entry's type, capacity and status. StartConfigurator initializes the Api again when needed and
 * starts ScanControllers, which fills deviceMenu. UpdateDevice then loads the chosen controller
 * into raidSets, disks and raidDiskMenu, and UpdateInfo fills the labels and starts a polling
 * timer. Device events and failed validation both lead back to StartConfigurator, and configure
 * and rebuild actions end by reloading the controller with a status popup up meanwhile.
 */
using Marvell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ObveVik
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Controllers from the last scan; the Value of each deviceMenu entry indexes this list. A
        /// failed scan leaves the previous list in place, and a device event with null arguments
        /// empties it.
        /// </summary>
        List<Controller> controllers = new List<Controller>();
        /// <summary>
        /// Arrays of the selected controller in controller order; the Value of a RaidSet entry in
        /// raidDiskMenu indexes this list. It is null until StartConfigurator first runs.
        /// </summary>
        List<RAIDSet> raidSets;
        /// <summary>
        /// Holds every disk of the controller, array members included, so a Disk entry's Value is
        /// its place here and not among the menu entries. For example, with disks in slots 1, 2 and
        /// 3 where 1 and 2 belong to an array, the only Disk entry has Value 2.
        /// </summary>
        List<Disk> disks;

        /// <summary>
        /// Value of the deviceMenu entry whose contents are loaded, or -1 for none. Setting it to
        /// -1 makes the next UpdateDevice reload even if the same entry is still selected.
        /// </summary>
        private int currentSelectedDeviceIndex = -1;
        private object deviceLock = new Object();
        private object infoLock = new Object();
        /// <summary>
        /// True once Api.initialize has returned without throwing; StartConfigurator clears it to
        /// force a new initialize.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// True while a configure or rebuild runs. It keeps StartConfigurator from dismissing the
        /// configure dialog or opening a new scan popup, and keeps UpdateInfo from hiding the
        /// status popup midway.
        /// </summary>
        private bool configuring;
        /// <summary>
        /// Read only by StartConfigurator: the popup reads INITIALIZING only when the Api was just
        /// initialized before OnLoad finished, and SCANNING otherwise.
        /// </summary>
        private bool appStarted;

        /// <summary>
        /// Manifest resource names of the status icons, which setStatusIcon loads from the running
        /// assembly.
        /// </summary>
        private static string DEVICE_STATUS_IMAGE_OK = "ObveVik.Images.icon_healthcheck_ok.png";
        private static string DEVICE_STATUS_IMAGE_WARN = "ObveVik.Images.icon_healthcheck_warning.png";
        private static string DEVICE_STATUS_IMAGE_ERROR = "ObveVik.Images.icon_healthcheck_wrong.png";

        /// <summary>
        /// Recreated by each StartPollingStatus call. StopPollingStatus stops it and drops the
        /// reference, so this form keeps at most one timer ticking.
        /// </summary>
        System.Windows.Forms.Timer pollingTimer;
        DeviceWatcher watcher;
        ConfigureForm configureForm;
        ConfirmDialog rebuildDialog1;
        ConfirmDialog rebuildDialog2;
        /// <summary>
        /// The current status popup, and a flag that tells ShowStatusPopup a refresh finished
        /// before the popup could open. setStatusIcon and a failed controller scan set the flag.
        /// </summary>
        static StatusPopup statusPopup;
        static bool updated = false;

        public Form1()
        {
            // SetTexts runs after InitializeComponent so the localized texts replace the designer
            // defaults.
            InitializeComponent();
            SetTexts();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // StartConfigurator returns as soon as ScanControllers reaches its delay, so
            // appStarted is set before the first scan has filled the menus.
            StartDeviceWatcher();
            StartConfigurator();

            appStarted = true;
        }

        void SetTexts()
        {
            this.Text = LocalizedString.Get("FORM_TITLE");
            this.labelDevice.Text = LocalizedString.Get("DEVICE") + ":";
            this.deviceType.Text = LocalizedString.Get("UNKNOWN");
            this.lblDeviceName.Text = LocalizedString.Get("NAME") + ":";
            this.lblDeviceType.Text = LocalizedString.Get("TYPE") + ":";
            this.lblDeviceCapacity.Text = LocalizedString.Get("CAPACITY") + ":";
            this.lblDeviceStatus.Text = LocalizedString.Get("STATUS") + ":";
            this.lblDisks.Text = LocalizedString.Get("DISKS") + ":";
            this.btnConfigure.Text = LocalizedString.Get("CONFIGURE");
            this.btnRebuild.Text = LocalizedString.Get("REBUILD");
            this.btnUnmount.Text = LocalizedString.Get("UNMOUNT_ALL");
        }

        /// <summary>
        /// Each call creates a new watcher and wires onDeviceChanged before Start; doCreateRAID
        /// pairs it with StopDeviceWatcher.
        /// </summary>
        void StartDeviceWatcher()
        {
            watcher = new DeviceWatcher();
            watcher.DeviceChanged += new EventHandler<EventArrivedEventArgs>(this.onDeviceChanged);
            watcher.Start();
        }

        /// <summary>
        /// A failure while stopping is written to the console and ignored, so closing or
        /// configuring goes on.
        /// </summary>
        void StopDeviceWatcher()
        {
            try
            {
                watcher.Stop();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Starting point of every rescan: it closes an open configure dialog unless a configure
        /// runs, decides whether the Api needs a new initialize, resets the lists, shows the status
        /// popup and starts ScanControllers without awaiting it. It is called at load, on device
        /// events, when the polling timer sees a failed validation, and after a rebuild is
        /// cancelled.
        /// </summary>
        void StartConfigurator()
        {
            if (configuring == false)
            {
                try
                {
                    if (configureForm != null)
                    {
                        configureForm.DismissDialog();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            // Skipped on the first call, while raidSets and disks are still null.
            if (initialized)
            {
                // An empty controller list, or no arrays and no disks in the last scan, forces a
                // full re-initialize of the Api. The Api is finalized only when no controller is
                // left.
                if (controllers.Count == 0 || (raidSets.Count < 1 && disks.Count < 1))
                {
                    initialized = false;

                    if (controllers.Count == 0)
                    {
                        try
                        {
                            Api.finalize();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
            }

            // Fresh lists before each scan; UpdateDevice fills them for the newly selected
            // controller.
            raidSets = new List<RAIDSet>();
            disks = new List<Disk>();

            try
            {
                if (!initialized)
                {
                    // Blocks the UI thread for 1.5 s after initialize, before any scan.
                    Api.initialize();
                    Thread.Sleep(1500);
                }

                if (configuring == false)
                {
                    // Not awaited: ShowStatusPopup yields at once and opens the popup later only
                    // if no refresh has set updated in between.
                    ShowStatusPopup(!initialized && !appStarted ? LocalizedString.Get("INITIALIZING") : LocalizedString.Get("SCANNING"));
                }

                // Not set when initialize threw, so the next rescan calls initialize again.
                initialized = true;
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }

            // Not awaited: it runs to its first await and returns, and the rest of the scan
            // continues later on the UI thread.
            ScanControllers();
        }

        /// <summary>
        /// Replaces the controller list and waits half a second, then rebuilds deviceMenu with one
        /// entry per controller, or a single placeholder with Value 0 when none is found, and loads
        /// the first entry. Entries are numbered only when more than one controller exists, so
        /// three controllers give names ending in (1), (2) and (3).
        /// </summary>
        async Task ScanControllers()
        {
            try
            {
                controllers = Controller.scanForControllers();
            }
            catch (Exception ex)
            {
                // The error stands in for the status popup that is waiting to show: shown over the
                // message box, the popup would stay open for good, as only this scan closes it.
                updated = true;
                ShowError(ex.Message);
            }

            await Task.Delay(500);

            currentSelectedDeviceIndex = -1;
            deviceMenu.Items.Clear();
            deviceMenu.DisplayMember = "Name";
            if (controllers.Count == 0)
            {
                deviceMenu.Items.Add(new ComboboxItem
                {
                    Name = LocalizedString.Get("NO_DEVICE_FOUND"),
                    Value = 0
                });
            }
            else
            {
                for (int i = 0; i < controllers.Count; i++)
                {
                    try
                    {
                        string name = LocalizedString.Get("GRAID_STUDIO_THUNDERBOLT");

                        if (controllers.Count > 1)
                        {
                            name += " (" + (i + 1) + ")";
                        }

                        deviceMenu.Items.Add(new ComboboxItem
                        {
                            Name = name,
                            Value = i,
                            Kind = "Controller"
                        });
                    }
                    catch (Exception ex)
                    {
                        ShowError(ex.Message);
                    }
                }
            }

            // Moving the index from -1 to 0 raises onChangeDevice, which loads the entry. The
            // UpdateDevice call that follows then finds currentSelectedDeviceIndex already equal
            // and returns at once.
            deviceMenu.SelectedIndex = 0;
            UpdateDevice();
        }

        /// <summary>
        /// Returns early when the selected entry is already loaded. Otherwise it clears the labels
        /// and lists, has the controller rescan its arrays and disks, and lists every array, then
        /// each disk that is not an array member, in raidDiskMenu. UpdateInfo runs after the lock
        /// is released.
        /// </summary>
        void UpdateDevice()
        {
            lock (deviceLock)
            {

                // The placeholder entry has Value 0 and GetSelectedController returns null for it,
                // so only the lists and labels are cleared.
                int selectedIndex = ((ComboboxItem)deviceMenu.SelectedItem).Value;

                if (currentSelectedDeviceIndex == selectedIndex)
                {
                    return;
                }

                Controller controller = GetSelectedController();

                currentSelectedDeviceIndex = selectedIndex;
                disks.Clear();
                raidSets.Clear();
                raidDiskMenu.Items.Clear();

                raidDiskMenu.Enabled = false;
                btnConfigure.Enabled = false;

                deviceType.Text = "";
                deviceCapacity.Text = "";
                deviceStatus.Text = "";

                if (controller != null)
                {
                    try
                    {
                        // A failed scan shows the error, but the loops below still read whatever
                        // the controller's lists hold.
                        controller.scanForRAIDSets();
                        controller.scanForDisks();
                    }
                    catch (Exception ex)
                    {
                        ShowError(ex.Message);
                    }

                    raidDiskMenu.Items.Clear();
                    raidDiskMenu.DisplayMember = "Name";

                    for (int j = 0; j < controller.raidSets.Count; j++)
                    {
                        RAIDSet set = controller.raidSets[j];
                        raidSets.Add(set);
                        // Array names pass through StringToUTF8 before display.
                        raidDiskMenu.Items.Add(new ComboboxItem
                        {
                            Name = StringToUTF8(set.name),
                            Value = j,
                            Kind = "RaidSet"
                        });
                    }

                    for (int k = 0; k < controller.disks.Count; k++)
                    {
                        Disk disk = controller.disks[k];
                        disks.Add(disk);

                        if (disk.isRAIDMember == false)
                        {
                            raidDiskMenu.Items.Add(new ComboboxItem
                            {
                                Name = GetDiskName(disk),
                                Value = k,
                                Kind = "Disk"
                            });
                        }
                    }

                    // When entries exist this raises onChangeVolume, so UpdateInfo runs once from
                    // the event and again below.
                    raidDiskMenu.SelectedIndex = raidDiskMenu.Items.Count > 0 ? 0 : -1;
                }
            }

            UpdateInfo();
        }

        /// <summary>
        /// Slot numbers of the set's member disks in the set's own order; UpdateInfo joins them, so
        /// slots 1 and 2 give "1, 2".
        /// </summary>
        List<int> GetSlotIds(RAIDSet set)
        {
            List<int> slotIds = new List<int>();

            for (int i = 0; i < set.disks.Count; i++)
            {
                slotIds.Add(set.disks[i].slotId);
            }

            return slotIds;
        }

        /// <summary>
        /// Localized DISK text, a space and the slot number; slot 3 gives that text followed by "
        /// 3".
        /// </summary>
        string GetDiskName(Disk disk)
        {
            return LocalizedString.Get("DISK") + " " + disk.slotId;
        }

        /// <summary>
        /// Maps the selected deviceMenu entry to a controller. It returns null when the list is
        /// empty, which is always the case while the placeholder entry is shown.
        /// </summary>
        Controller GetSelectedController()
        {
            int selectedIndex = ((ComboboxItem)deviceMenu.SelectedItem).Value;

            if (controllers.Count > 0)
            {
                return controllers[selectedIndex];
            }

            return null;
        }

        /// <summary>
        /// Returns the array behind the selected raidDiskMenu entry, or null for a Disk entry.
        /// SelectedItem is cast and read without a null check, so the menu needs a selection.
        /// </summary>
        RAIDSet GetSelectedRAIDSet()
        {
            ComboboxItem selectedItem = ((ComboboxItem)raidDiskMenu.SelectedItem);

            if (selectedItem.Kind == "RaidSet")
            {
                return raidSets[selectedItem.Value];
            }

            return null;
        }

        /// <summary>
        /// Returns the set's first member disk, or null when the set has no disks or raidSets is
        /// null.
        /// </summary>
        Disk GetSourceDisk(RAIDSet raidSet)
        {
            if (raidSets != null)
            {
                for (int i = 0; i < raidSet.disks.Count; i++)
                {
                    return raidSet.disks[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first controller disk whose hdid is not in the set's diskIds, or null when
        /// every disk belongs to the set. For a set with ids 0 and 1 on a controller with disks 0,
        /// 1 and 2, it returns the disk with id 2.
        /// </summary>
        Disk GetTargetDisk(RAIDSet raidSet)
        {
            if (raidSets != null)
            {
                for (int i = 0; i < disks.Count; i++)
                {
                    if (raidSet.diskIds.Contains(disks[i].hdid) == false)
                    {
                        return disks[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Refreshes the buttons and labels for the selected raidDiskMenu entry, restarts the
        /// polling timer for it and sets the icon. Rebuild and the disks row start hidden and are
        /// shown only for arrays. With no controllers or no selection, it sets the icon and starts
        /// a timer without an array, which still validates the controllers.
        /// </summary>
        void UpdateInfo()
        {
            lock (infoLock)
            {
                btnRebuild.Enabled = false;
                btnRebuild.Visible = false;
                lblDisks.Visible = false;
                txtDisks.Visible = false;

                StopPollingStatus();

                deviceMenu.Select();

                var selectedItem = raidDiskMenu.SelectedItem;
                if (controllers.Count < 1 || selectedItem == null)
                {
                    setStatusIcon();
                    StartPollingStatus(null);
                    if (!configuring)
                    {
                        HideStatusPopup();
                    }
                    return;
                }

                var comboItem = (ComboboxItem)selectedItem;
                int index = comboItem.Value;
                string kind = comboItem.Kind;

                RAIDSet raidSet = null;

                // Value indexes disks or raidSets according to Kind; when the matching list is
                // empty the labels stay blank.
                if (kind == "Disk" && disks.Count > 0)
                {
                    Disk disk = disks[index];

                    deviceType.Text = LocalizedString.Get("INDIVIDUAL_DISK");
                    deviceCapacity.Text = BytesToString((long)disk.capacity);
                    deviceStatus.Text = GetHDStatusString(disk.status);
                }
                else if (kind == "RaidSet" && raidSets.Count > 0)
                {
                    raidSet = raidSets[index];

                    deviceType.Text = GetRaidModeString(raidSet.mode);
                    deviceCapacity.Text = BytesToString((long)raidSet.capacity);
                    deviceStatus.Text = GetLDStatusString(raidSet.status, raidSet.progress);

                    // Only the mirrored layout offers rebuild. While the set is rebuilding, the
                    // same button serves as Cancel.
                    if (raidSet.mode == (int)LD_MODE.LD_MODE_RAID1)
                    {
                        btnRebuild.Visible = true;
                        btnRebuild.Text = LocalizedString.Get(raidSet.status == (int)LD_STATUS.LD_STATUS_REBUILDING ? "CANCEL" : "REBUILD");
                        // When needRebuild is false the button stays visible but disabled from the
                        // top of the method, and this includes the Cancel case.
                        if (raidSet.needRebuild)
                        {
                            btnRebuild.Enabled = true;
                        }
                    }

                    txtDisks.Text = string.Join(", ", GetSlotIds(raidSet));

                    lblDisks.Visible = true;
                    txtDisks.Visible = true;
                }

                // Also called for disks, with raidSet still null, so that timer only validates the
                // controllers.
                StartPollingStatus(raidSet);

                btnConfigure.Enabled = true;
                raidDiskMenu.Enabled = true;

                setStatusIcon();

                if (!configuring)
                {
                    HideStatusPopup();
                }
            }
        }

        /// <summary>
        /// Replaces any running timer with one that ticks every 10 s on the UI thread. Each tick
        /// validates every controller and starts a full rescan on the first nonzero code. Otherwise
        /// a rebuilding set has its progress text rewritten, and a set no longer rebuilding while
        /// the button still reads Cancel refreshes the whole view. The lambda keeps the set passed
        /// here and reads its status and progress at each tick.
        /// </summary>
        void StartPollingStatus(RAIDSet set)
        {
            StopPollingStatus();

            pollingTimer = new System.Windows.Forms.Timer();
            pollingTimer.Tick += (object sender, EventArgs e) =>
            {

                int err = 0;

                try
                {
                    foreach (Controller controller in controllers)
                    {
                        err = controller.validate();
                        if (err != 0) break;
                    }
                }
                catch (Exception ex)
                {
                    // A throw never leads to a rescan: err still holds the 0 returned by any
                    // earlier controller.
                    Console.WriteLine(ex.Message);
                }

                if (err != 0)
                {
                    StartConfigurator();
                    return;
                }

                if (set != null && set.status == (int)LD_STATUS.LD_STATUS_REBUILDING)
                {
                    RAIDSet selectedSet = GetSelectedRAIDSet();
                    // Progress is written only while the selected entry is the same virtual disk
                    // as the polled set. GetSelectedRAIDSet returns null when a disk entry is
                    // selected.
                    if (selectedSet.vdid == set.vdid)
                    {
                        deviceStatus.Text = GetLDStatusString(set.status, set.progress);
                    }
                }
                else if (set != null && set.status != (int)LD_STATUS.LD_STATUS_REBUILDING && btnRebuild.Text == LocalizedString.Get("CANCEL"))
                {
                    UpdateInfo();
                }
            };

            pollingTimer.Interval = 10000;
            pollingTimer.Start();
        }

        /// <summary>
        /// Stops and drops the timer; a stopped Windows Forms timer raises no more ticks.
        /// </summary>
        void StopPollingStatus()
        {
            if (pollingTimer != null)
            {
                pollingTimer.Stop();
                pollingTimer = null;
            }
        }

        /// <summary>
        /// Runs the chosen configuration on a worker thread: RAID_0 and RAID_1 call createVD with
        /// the name, JBOD calls deleteVD, and any other mode calls nothing and counts as success.
        /// Afterwards it reloads the controller, reports the error code or shows a done popup,
        /// closes the status popup and restarts the watcher. The watcher is stopped meanwhile, so
        /// device events start no rescan during the work.
        /// </summary>
        async Task doCreateRAID(string name, string mode)
        {
            configuring = true;
            StopDeviceWatcher();

            var controller = GetSelectedController();

            if (controller == null)
            {
                return;
            }

            byte error = 0;

            await Task.Run(() =>
            {
                switch (mode)
                {
                    case "RAID_0":
                    case "RAID_1":
                        int m = mode == "RAID_0" ? (int)LD_MODE.LD_MODE_RAID0 : (int)LD_MODE.LD_MODE_RAID1;

                        // The name is passed to the native call as a zero-terminated UTF-8 byte
                        // pointer. The array is pinned for the duration of the call.
                        byte[] bytes = Encoding.UTF8.GetBytes(name + "\0");

                        unsafe
                        {
                            fixed (byte* p = bytes)
                            {
                                sbyte* pname = (sbyte*)p;
                                try
                                {
                                    error = controller.createVD(pname, m);
                                }
                                catch (Exception e)
                                {
                                    ShowError(e.Message);
                                }
                            }
                        }
                        break;
                    case "JBOD":
                        try
                        {
                            error = controller.deleteVD();
                        }
                        catch (Exception e)
                        {
                            ShowError(e.Message);
                        }
                        break;
                }
            });

            // The await resumes on the UI thread, so controls can be used here; the reset makes
            // UpdateDevice reload even though the same entry is still selected.
            currentSelectedDeviceIndex = -1;
            UpdateDevice();

            if (error != 0)
            {
                string title = LocalizedString.Get("CONFIGURE_ERROR");
                string errMsg = LocalizedString.Get("ERR_CONFIGURE");
                // The localized message carries an {ERROR_CODE} placeholder that is replaced by
                // the code in decimal.
                errMsg = errMsg.Replace("{ERROR_CODE}", error.ToString());
                ShowErrorPopup(title, errMsg);
            }
            else
            {
                ShowDonePopup(LocalizedString.Get("CONFIGURE_DONE_TITLE"), LocalizedString.Get("CONFIGURE_DONE"), true, "DONE");
            }

            // Closes the popup that onClickConfigure opened; the error or done popup above is
            // modal, so the user has already closed it by now.
            HideStatusPopup();

            StartDeviceWatcher();

            configuring = false;
        }

        /// <summary>
        /// Waits 1 s and then calls doRebuild on the UI thread, since it is not wrapped in
        /// Task.Run. It then reloads the controller and reports a nonzero code; success shows no
        /// popup. The caller opens the status popup while this task waits at the delay, so the
        /// popup is up when doRebuild runs.
        /// </summary>
        async Task doRebuildRAID(RAIDSet raidSet, Disk disk)
        {
            configuring = true;

            await Task.Delay(1000);

            Controller controller = GetSelectedController();
            byte error = controller.doRebuild(raidSet, disk);

            currentSelectedDeviceIndex = -1;
            UpdateDevice();

            if (error != 0)
            {
                string title = LocalizedString.Get("REBUILD_ERROR");
                string errMsg = LocalizedString.Get("ERR_REBUILD");
                errMsg = errMsg.Replace("{ERROR_CODE}", error.ToString());
                ShowErrorPopup(title, errMsg);
            }

            HideStatusPopup();

            configuring = false;
        }

        /// <summary>
        /// Picks the icon from the selected controller's arrays, and shows the error icon when
        /// there is no controller or raidDiskMenu is empty. Each call loads a new Bitmap from the
        /// manifest stream and sets updated, which stops a pending ShowStatusPopup from opening.
        /// </summary>
        void setStatusIcon()
        {
            Controller controller = GetSelectedController();
            String imgLoc = DEVICE_STATUS_IMAGE_OK;

            if (controller != null && raidDiskMenu.Items.Count > 0)
            {
                for (int i = 0; i < controller.raidSets.Count; i++)
                {
                    RAIDSet raidSet = controller.raidSets[i];

                    // Missing, offline and conflicted sets show the error icon. The warning branch
                    // can only be reached by a degraded set, since offline and conflicted are
                    // caught first. The worst set wins, so a later OK or warning set does not
                    // clear an earlier icon.
                    if (raidSet.status == (int)LD_STATUS.LD_STATUS_MISSING || raidSet.status == (int)LD_STATUS.LD_STATUS_OFFLINE || raidSet.status == (int)LD_STATUS.LD_STATUS_CONFLICTED)
                    {
                        imgLoc = DEVICE_STATUS_IMAGE_ERROR;
                    }
                    else if (imgLoc != DEVICE_STATUS_IMAGE_ERROR && (raidSet.status == (int)LD_STATUS.LD_STATUS_DEGRADE || raidSet.status == (int)LD_STATUS.LD_STATUS_OFFLINE || raidSet.status == (int)LD_STATUS.LD_STATUS_CONFLICTED))
                    {
                        imgLoc = DEVICE_STATUS_IMAGE_WARN;
                    }
                }
            }
            else
            {
                imgLoc = DEVICE_STATUS_IMAGE_ERROR;
            }

            statusImage.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(imgLoc));

            updated = true;
        }

        void onChangeDevice(object sender, EventArgs e)
        {
            UpdateDevice();
        }

        void onChangeVolume(object sender, EventArgs e)
        {
            UpdateInfo();
        }

        /// <summary>
        /// Stops the watcher and finalizes the Api. base.OnClosing runs first, and this cleanup
        /// runs whether or not a handler set e.Cancel.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            StopDeviceWatcher();

            try
            {
                Api.finalize();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        void onDeviceChanged(object sender, EventArrivedEventArgs e)
        {
            // The watcher raises events off the UI thread, so the whole handler is marshalled
            // onto the form: the polling timer and the controller list belong to the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<EventArrivedEventArgs>(onDeviceChanged), sender, e);
                return;
            }

            StopPollingStatus();

            // An empty list makes StartConfigurator finalize the Api, if it was initialized, and
            // then initialize it again.
            if (e == null)
            {
                controllers.Clear();
            }

            StartConfigurator();
        }

        /// <summary>
        /// Fills the configure dialog from the first raidDiskMenu entry, not the selected one. A
        /// Disk entry suggests JBOD, a mirrored set suggests RAID_1 and any other array RAID_0.
        /// Arrays are listed first, so a Disk first entry means there are no arrays, and the name
        /// then falls back to the localized default instead of a disk's display text.
        /// </summary>
        void onClickConfigure(object sender, EventArgs e)
        {
            btnConfigure.Enabled = false;

            var firstItem = (ComboboxItem)raidDiskMenu.Items[0];
            int index = firstItem.Value;
            string kind = firstItem.Kind;
            string name = firstItem.Name;
            string mode;

            if (kind == "Disk")
            {
                mode = "JBOD";
            }
            else
            {
                RAIDSet raidSet = raidSets[index];

                switch (raidSet.mode)
                {
                    case (int)LD_MODE.LD_MODE_RAID1:
                        mode = "RAID_1";
                        break;
                    default:
                        mode = "RAID_0";
                        break;
                }
            }

            if (name == string.Empty || raidSets.Count < 1)
            {
                name = LocalizedString.Get("DEFAULT_NAME");
            }

            configureForm = new ConfigureForm(name, mode, disks.Count);

            if (configureForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string chosenName = configureForm.GetName();
                string chosenMode = configureForm.GetMode();
                // Not awaited. The modal status popup stays open until doCreateRAID hides it; it
                // starts first, as doCreateRAID may run to its end before it yields.
                ShowStatusPopup(LocalizedString.Get("CONFIGURE_IN_PROCESS"));
                // Not awaited: ShowStatusPopup yields before doCreateRAID starts.
                doCreateRAID(chosenName, chosenMode);
            }

            // The dialog is disposed whether or not it returned OK.
            try
            {
                configureForm.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            btnConfigure.Enabled = true;
        }

        /// <summary>
        /// Either cancels a running rebuild or starts one, according to the button text that
        /// UpdateInfo set. Both buttons are disabled while the dialogs are open and enabled again
        /// on each path that ends without starting work. A rebuild copies from the set's first
        /// member disk to the first controller disk outside the set, after two confirmations.
        /// </summary>
        private void btnRebuild_Click(object sender, EventArgs e)
        {
            btnConfigure.Enabled = false;
            btnRebuild.Enabled = false;

            RAIDSet raidSet = GetSelectedRAIDSet();
            // Found before the branch; the Cancel path uses neither disk.
            Disk sourceDisk = GetSourceDisk(raidSet);
            Disk targetDisk = GetTargetDisk(raidSet);

            string title = "";
            string desc = "";

            if (btnRebuild.Text == LocalizedString.Get("CANCEL"))
            {
                desc = LocalizedString.Get("REBUILD_CONFIRM_CANCEL");

                rebuildDialog1 = new ConfirmDialog(title, desc, "YES", "NO");

                if (rebuildDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    rebuildDialog1.Dispose();

                    // Runs on the UI thread; a zero code shows a done popup without the disk
                    // manager button, and StartConfigurator then rescans to refresh the view.
                    int error = raidSet.cancelRebuild();

                    if (error != 0)
                    {
                        string errorTitle = LocalizedString.Get("REBUILD_ERROR");
                        string errorDesc = LocalizedString.Get("ERR_REBUILD");
                        errorDesc = errorDesc.Replace("{ERROR_CODE}", error.ToString());
                        ShowErrorPopup(errorTitle, errorDesc);
                    }
                    else
                    {
                        ShowDonePopup("", LocalizedString.Get("REBUILD_CANCELLED"), false, "OK");
                    }

                    StartConfigurator();
                    return;
                }
            }
            else
            {

                if (targetDisk == null)
                {
                    string errorTitle = LocalizedString.Get("REBUILD_ERROR");
                    string errorDesc = LocalizedString.Get("TARGET_DISK_NOT_FOUND");
                    ShowErrorPopup(errorTitle, errorDesc);

                    btnConfigure.Enabled = true;
                    btnRebuild.Enabled = true;
                    return;
                }

                title = LocalizedString.Get("REBUILD_RAID");
                desc = LocalizedString.Get("REBUILD_MSG_1");
                // The message template carries {RAIDSET_NAME}, {DISK_SRC} and {DISK_DST}
                // placeholders.
                desc = desc.Replace("{RAIDSET_NAME}", raidSet.name);
                desc = desc.Replace("{DISK_SRC}", GetDiskName(sourceDisk));
                desc = desc.Replace("{DISK_DST}", GetDiskName(targetDisk));

                rebuildDialog1 = new ConfirmDialog(title, desc, "CONTINUE", "CANCEL");

                if (rebuildDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    rebuildDialog1.Dispose();
                    ShowSecondRebuildConfirmDialog(raidSet, sourceDisk, targetDisk);
                    return;
                }
            }

            rebuildDialog1.Dispose();

            btnConfigure.Enabled = true;
            btnRebuild.Enabled = true;
        }

        /// <summary>
        /// The second confirmation puts both disk names into its title and stays on top. On OK it
        /// starts doRebuildRAID without awaiting it and then opens the status popup, which
        /// doRebuildRAID closes. This order works because doRebuildRAID yields at its one-second
        /// delay before the popup is requested.
        /// </summary>
        void ShowSecondRebuildConfirmDialog(RAIDSet raidSet, Disk sourceDisk, Disk targetDisk)
        {
            string title = LocalizedString.Get("REBUILD_MSG_2");
            string desc = "";
            title = title.Replace("{DISK_SRC}", GetDiskName(sourceDisk));
            title = title.Replace("{DISK_DST}", GetDiskName(targetDisk));

            rebuildDialog2 = new ConfirmDialog(title, desc, "OK", "CANCEL");
            rebuildDialog2.TopMost = true;

            if (rebuildDialog2.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                rebuildDialog2.Dispose();
                doRebuildRAID(raidSet, targetDisk);
                ShowStatusPopup(LocalizedString.Get("REBUILD_IN_PROCESS"));
            }
            else
            {
                rebuildDialog2.Dispose();

                btnConfigure.Enabled = true;
                btnRebuild.Enabled = true;
            }
        }

        private void btnUnmount_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The popup is modal, so this call blocks inside ShowDialog until HideStatusPopup closes
        /// it. Yielding first returns to the caller, whose work closes the popup, and lets a
        /// refresh that is already queued run first and set updated.
        /// </summary>
        async Task ShowStatusPopup(string desc)
        {
            HideStatusPopup();

            // Cleared before yielding; if setStatusIcon or a failed scan runs during the yield it
            // sets the flag, and the popup is then never shown.
            updated = false;

            // Kept in a local as well as the static field, so this call still disposes its own
            // popup after a later call replaces statusPopup.
            StatusPopup popup = statusPopup = new StatusPopup(desc);

            await Task.Yield();

            if (!updated)
            {
                popup.ShowDialog(this);
            }

            // Reached after ShowDialog returns, or at once when it was skipped; either way the
            // popup is detached and disposed.
            popup.Owner = null;
            popup.Dispose();
        }

        /// <summary>
        /// Acts only when the popup has an Owner, which ShowDialog(this) gives it while it is on
        /// screen.
        /// </summary>
        void HideStatusPopup()
        {
            if (statusPopup != null)
            {
                if (statusPopup.Owner != null)
                {
                    statusPopup.Close();
                    statusPopup.Owner = null;
                    statusPopup.Dispose();
                }
            }
        }

        /// <summary>
        /// This helper and ShowErrorPopup block until the user closes the modal dialog, then
        /// dispose it.
        /// </summary>
        void ShowDonePopup(string title, string desc, bool showDiskMgrButton, string okLabel)
        {
            ActionCompletePopup popup = new ActionCompletePopup(title, desc, showDiskMgrButton, okLabel);
            popup.ShowDialog(this);
            popup.Dispose();
        }

        void ShowErrorPopup(string title, string errMsg)
        {
            AlertDialog alertPopup = new AlertDialog(title, errMsg, "OK");
            alertPopup.ShowDialog(this);
            alertPopup.Dispose();
        }

        /// <summary>
        /// Formats a byte count in 1000-based units: the place is the floor of the base-1000
        /// logarithm, the value is rounded to one decimal and printed with the culture's default
        /// decimals. For example, 1,500,000,000 gives a log of about 3.06, so place 3, and prints
        /// as 1.50 GB. Zero returns "0 B" early because the logarithm of 0 is undefined. The
        /// largest long gives place 6, the last suffix.
        /// </summary>
        string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            if (byteCount == 0)
                return "0 " + suf[0];
            long bytes = Math.Abs(byteCount);
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1000)));
            double num = Math.Round(bytes / Math.Pow(1000, place), 1);
            return (Math.Sign(byteCount) * num).ToString("F") + " " + suf[place];
        }

        /// <summary>
        /// Encodes with Encoding.Default and decodes those bytes as UTF-8; when Default is itself
        /// UTF-8 the string comes back unchanged.
        /// </summary>
        string StringToUTF8(string str)
        {
            Byte[] encodedBytes = System.Text.Encoding.Default.GetBytes(str);
            return System.Text.Encoding.UTF8.GetString(encodedBytes);
        }

        /// <summary>
        /// A plain message box with no owner or title; doCreateRAID also calls it from its worker
        /// thread.
        /// </summary>
        void ShowError(string msg)
        {
            MessageBox.Show(msg);
        }

        string GetHDStatusString(int status)
        {
            string statusStr;
            switch (status)
            {
                case (int)HD_STATUS.HD_STATUS_MP:
                case (int)HD_STATUS.HD_STATUS_FOREIGN:
                    // Multi-path and foreign disks are shown as unknown with the raw number. Every
                    // other code is looked up by its HD_STATUS enum name.
                    statusStr = string.Format("{0} {1}", LocalizedString.Get("HD_STATUS_UNKNOWN"), status);
                    break;
                default:
                    statusStr = LocalizedString.Get(Enum.GetName(typeof(HD_STATUS), status));
                    break;
            }

            return statusStr;
        }

        string GetLDStatusString(int status, int progress)
        {
            string statusStr;
            // Only functional, degraded, offline and rebuilding sets are looked up by enum name;
            // any other code prints the generic unknown text followed by the raw number. A
            // rebuilding set gets the progress appended, e.g. " (42%)".
            switch (status)
            {
                case (int)LD_STATUS.LD_STATUS_FUNCTIONAL:
                case (int)LD_STATUS.LD_STATUS_DEGRADE:
                case (int)LD_STATUS.LD_STATUS_OFFLINE:
                case (int)LD_STATUS.LD_STATUS_REBUILDING:
                    statusStr = LocalizedString.Get(Enum.GetName(typeof(LD_STATUS), status));
                    if (status == (int)LD_STATUS.LD_STATUS_REBUILDING)
                    {
                        statusStr += " (" + progress + "%)";
                    }
                    break;
                default:
                    statusStr = string.Format("{0} {1}", LocalizedString.Get("LD_STATUS_UNKNOWN"), status);
                    break;
            }

            return statusStr;
        }

        /// <summary>
        /// RAID0 and RAID1 get their own localized text, and any other mode shows the
        /// LD_MODE_UNKNOWN text followed by the number, so mode 7 ends in " 7".
        /// </summary>
        string GetRaidModeString(int mode)
        {
            string modeStr = "";
            switch (mode)
            {
                case (int)LD_MODE.LD_MODE_RAID0:
                    modeStr = LocalizedString.Get("LD_MODE_RAID0");
                    break;
                case (int)LD_MODE.LD_MODE_RAID1:
                    modeStr = LocalizedString.Get("LD_MODE_RAID1");
                    break;
                default:
                    modeStr = string.Format("{0} {1}", LocalizedString.Get("LD_MODE_UNKNOWN"), mode);
                    break;
            }

            return modeStr;
        }
    }
}
