/*
 * Drives the main window end to end through FormDriver. Each test builds it from an enclosure text
 * that lists controllers, disks and sets, and reads that file back afterward to see what the
 * controller was told. A test clicks buttons, picks menu entries and answers each dialog in the
 * order it opens, then asserts on the texts of named controls, waiting where the window updates
 * after the call returns. Where the window cannot set off a case itself, tests reach private
 * members of Form1, DeviceWatcher and Marvell.Api by reflection: an API failure during start-up, a
 * hot-plug event, or the closed API.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Xunit;

namespace ObveVik.Tests
{
    /// <summary>
    /// One test for each task of the main window, each driving Form1 on the Marvell stand-in,
    /// then the error paths of those tasks.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Name the device menu gives a controller; with more than one controller each gets a
        /// number, as " (1)" and " (2)".
        /// </summary>
        private static readonly string Device = LocalizedString.Get("GRAID_STUDIO_THUNDERBOLT");

        // A RAID 1 set that has lost its member 2, and a spare disk.
        internal const string Degraded = "controller\ndisk 1 1 4000000000000\ndisk 3 3 4000000000000\nraid 0 1 1,2 Mirror\n";
        /// <summary>
        /// The same set with disk 3 being rebuilt; the window shows this as "Rebuilding (80%)".
        /// </summary>
        internal const string Rebuilding = Degraded + "rebuild 3 80\n";

        [Fact]
        public void Start_OpensOneWindowAndHandsASecondLaunchToIt()
        {
            // Both processes read this one enclosure file, so the second launch sees the same
            // controller as the first.
            string enclosure = Path.GetTempFileName();
            File.WriteAllText(enclosure, Degraded);
            // UseShellExecute must be false, or ProcessStartInfo refuses the EnvironmentVariables
            // set on the next line.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObveVik.exe") + "\" second") { UseShellExecute = false };
            info.EnvironmentVariables["MARVELL_ENCLOSURE"] = enclosure;

            using (Process first = Process.Start(info))
            {
                try
                {
                    // A false result means the first instance is still running after five seconds,
                    // so its window stays open.
                    Assert.False(first.WaitForExit(5000));
                    using (Process second = Process.Start(info))
                    {
                        // The second launch has to exit on its own within twenty seconds instead
                        // of opening a second window, while the first keeps running.
                        Assert.True(second.WaitForExit(20000));
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // Killed in finally so that a failed assertion does not leave the first window
                    // running.
                    first.Kill();
                }
            }
        }

        [Fact]
        public void FindDevices_NumbersSeveralControllersOrReportsNone()
        {
            // Two controller blocks in one enclosure give two menu entries, numbered in order.
            using (var app = new FormDriver(Degraded + Degraded))
            {
                Assert.Equal(new[] { Device + " (1)", Device + " (2)" }, app.Entries("deviceMenu"));
            }
            // The API fails between initialize and the first scan: its error shows, then no device.
            FieldInfo initialized = typeof(Marvell.Api).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static);
            // The window is built on a pool thread so the test can interfere while the constructor
            // is still running.
            Task<FormDriver> starting = Task.Run(() => new FormDriver(Degraded));
            // Once the private static flag turns true, the API is initialized but the scan has not
            // yet run, which is the moment to finalize it.
            Assert.True(SpinWait.SpinUntil(() => (bool)initialized.GetValue(null), 20000));
            Marvell.Api.finalize();
            Form box = null;
            // The API error opens a modal message box, found among the open forms by its class
            // name.
            Assert.True(SpinWait.SpinUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, 20000));
            // The click is marshalled to the box's own thread; closing the box lets the
            // constructor finish.
            box.Invoke((Action)(() => box.Controls.OfType<Button>().First().PerformClick()));
            // Result blocks until the constructor has returned.
            using (var app = starting.Result)
            {
                Assert.Equal(new[] { "No Device Found!" }, app.Entries("deviceMenu"));
            }
            // A null enclosure means no controller at all.
            using (var app = new FormDriver(null))
            {
                Assert.Equal(new[] { "No Device Found!" }, app.Entries("deviceMenu"));
                Assert.Empty(app.Entries("raidDiskMenu"));
                Assert.False(app.On(() => app.Find("btnConfigure").Enabled));
            }
        }

        [Fact]
        public void BrowseDevice_ListsItsSetsAndTheDisksOutsideThem()
        {
            // The second controller has disks 5 and 6, with a RAID 0 set on disk 5. The menu
            // labels a disk by its second number, so disk 6 appears as DISK 2. On the first
            // controller only disk 3 lies outside the mirror.
            using (var app = new FormDriver(Degraded + "controller\ndisk 5 1 1000\ndisk 6 2 1000\nraid 0 0 5 Fast\n"))
            {
                Assert.Equal(new[] { "Mirror", "DISK 3" }, app.Entries("raidDiskMenu"));

                app.Choose("deviceMenu", Device + " (2)");

                // The set list is polled because it changes only after Choose has returned.
                app.WaitUntil(() => app.Entries("raidDiskMenu").SequenceEqual(new[] { "Fast", "DISK 2" }));
            }
        }

        [Fact]
        public void ShowDetails_OfASetAndOfADisk()
        {
            using (var app = new FormDriver(Degraded))
            {
                // The first set is selected on start, so its details show without a click.
                Assert.Equal("RAID 1(Data Protection)", app.Text("deviceType"));
                // 4000000000000 bytes in decimal units give 4.00 TB.
                Assert.Equal("4.00 TB", app.Text("deviceCapacity"));
                Assert.Equal("Degraded", app.Text("deviceStatus"));
                // Only disk 1 of the members 1 and 2 is present, so one disk is counted.
                Assert.Equal("1", app.Text("txtDisks"));
                Assert.Equal("Rebuild", app.Text("btnRebuild"));
                // A degraded set with a free disk can be rebuilt.
                Assert.True(app.On(() => app.Find("btnRebuild").Enabled));

                app.Choose("raidDiskMenu", "DISK 3");

                // Disk details hide the rebuild button and the disk count.
                app.WaitUntil(() => app.Find("deviceType").Text == "Individual Disk");
                Assert.Equal("4.00 TB", app.Text("deviceCapacity"));
                Assert.Equal("Free", app.Text("deviceStatus"));
                Assert.False(app.On(() => app.Find("btnRebuild").Visible || app.Find("txtDisks").Visible));
            }
        }

        /// <summary>Configure, choose a layout and name, and answer both warnings.</summary>
        private static void Configure(FormDriver app, string layout, string name)
        {
            app.Click("btnConfigure");
            ConfigureForm form = app.Dialog<ConfigureForm>();
            app.On(() => ((RadioButton)form.Controls.Find(layout, true)[0]).Checked = true);
            app.On(() => form.Controls.Find("txtName", true)[0].Text = name);
            app.Press(form, "OK", false);
            // Two warnings follow OK, answered CONTINUE and then YES.
            app.Press(app.Dialog<ConfirmDialog>(), "CONTINUE");
            app.Press(app.Dialog<ConfirmDialog>(), "YES");
        }

        [Fact]
        public void Configure_CreatesARaid0SetFromTheSeededForm()
        {
            using (var app = new FormDriver(Degraded))
            {
                app.Click("btnConfigure");
                // The form is seeded from the selected set: its name, and RAID_1 as its mode.
                ConfigureForm seeded = app.Dialog<ConfigureForm>();
                Assert.Equal("Mirror", FormDriver.TextIn(seeded, "txtName"));
                Assert.Equal("RAID_1", app.On(seeded.GetMode));
                app.Press(seeded, "CANCEL");

                // RAID 0 over disks 1 and 3 replaces the mirror.
                Configure(app, "rbRaid0", "Fast");

                ActionCompletePopup done = app.Dialog<ActionCompletePopup>();
                Assert.Equal("Create RAID done", FormDriver.TextIn(done, "lblDesc"));
                app.Press(done, "DONE");
                Assert.Equal(new[] { "Fast" }, app.Entries("raidDiskMenu"));
                Assert.Equal("RAID 0 (Speed)", app.Text("deviceType"));
                // Two 4 TB disks striped give 8.00 TB.
                Assert.Equal("8.00 TB", app.Text("deviceCapacity"));
                Assert.False(app.On(() => app.Find("btnRebuild").Visible));
                // In the enclosure a set line holds an index, a mode, its members and its name, so
                // mode 0 is written here.
                Assert.Contains("raid 0 0 1,3 Fast", File.ReadAllText(app.Enclosure));

                // The name reaches the controller zero-terminated, an empty one too.
                Configure(app, "rbRaid1", "");
                // The set list shows the new set under an empty name.
                app.Press(app.Dialog<ActionCompletePopup>(), "DONE");
                Assert.Equal(new[] { "" }, app.Entries("raidDiskMenu"));
                Assert.Equal("RAID 1(Data Protection)", app.Text("deviceType"));
            }
        }

        [Fact]
        public void Configure_ShowsTheErrorWithItsCode()
        {
            // Two free disks and no set. The controller answers with code 1, which the alert shows
            // in brackets.
            using (var app = new FormDriver("controller\ndisk 1 1 1000\ndisk 2 2 1000\n"))
            {
                Configure(app, "rbIndividual", "Disks");

                AlertDialog alert = app.Dialog<AlertDialog>();
                Assert.Equal("Error configuring RAID (1)", FormDriver.TextIn(alert, "lblDesc"));
                app.Press(alert, "OK");
            }
        }

        [Fact]
        public void Configure_WithOneDiskOffersOnlyIndividualDisks()
        {
            // With a single disk, no RAID layout can be built.
            using (var app = new FormDriver("controller\ndisk 1 1 1000\n"))
            {
                app.Click("btnConfigure");
                ConfigureForm form = app.Dialog<ConfigureForm>();
                // Without a set to seed from, the name falls back to the default.
                Assert.Equal("DEFAULT NAME", FormDriver.TextIn(form, "txtName"));
                Assert.Equal("JBOD", app.On(form.GetMode));
                Assert.False(app.On(() => form.Controls.Find("rbRaid0", true)[0].Enabled || form.Controls.Find("rbRaid1", true)[0].Enabled));
                app.Press(form, "CANCEL");
            }
        }

        [Fact]
        public void OpenDiskManagement_StartsTheConsole()
        {
            // A console of the test's own on PATH, which leaves a mark when it is started.
            string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The script is named like the console, so starting the console by name through PATH
            // runs it instead. It marks itself by touching a file beside itself.
            string console = Path.Combine(bin, "diskmgmt.msc");
            File.WriteAllText(console, "#!/bin/sh\ntouch \"$0.opened\"\n");
            // Makes the script executable so it can be started.
            Process.Start("chmod", "+x " + console).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepended so this directory is searched before any other.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                using (var app = new FormDriver(Degraded))
                {
                    // Turning the mirror into individual disks leaves both disk 1 and disk 3
                    // outside any set.
                    Configure(app, "rbIndividual", "");
                    ActionCompletePopup done = app.Dialog<ActionCompletePopup>();

                    app.Press(done, "OPEN_DISK_MANAGEMENT", false);

                    // The console is started apart from the window, so the test polls for its
                    // mark.
                    app.WaitUntil(() => File.Exists(console + ".opened"));
                    app.Press(done, "DONE");
                    Assert.Equal(new[] { "DISK 1", "DISK 3" }, app.Entries("raidDiskMenu"));
                }
            }
            finally
            {
                // PATH belongs to the whole process, so it is restored before other tests run.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void Rebuild_AsksTwiceThenRebuildsOntoTheSpareDisk()
        {
            using (var app = new FormDriver(Degraded))
            {
                // A rebuild asks twice, CONTINUE and then OK.
                app.Click("btnRebuild");
                app.Press(app.Dialog<ConfirmDialog>(), "CONTINUE");
                // The status popup shows where visual styles are off too, as on a classic theme.
                Application.VisualStyleState = VisualStyleState.NoneEnabled;
                try
                {
                    app.Press(app.Dialog<ConfirmDialog>(), "OK");
                    app.Dialog<StatusPopup>();
                }
                finally
                {
                    // VisualStyleState is process-wide, so it is restored for the tests that
                    // follow.
                    Application.VisualStyleState = VisualStyleState.ClientAndNonClientAreasEnabled;
                }

                // The rebuild starts at 0%, the button turns into Cancel, and disk 3 joins the
                // set's disks.
                app.WaitUntil(() => app.Find("deviceStatus").Text == "Rebuilding (0%)");
                Assert.Equal("Cancel", app.Text("btnRebuild"));
                Assert.Equal("1, 3", app.Text("txtDisks"));
                // The enclosure records the rebuild of disk 3 at 0%.
                Assert.Contains("rebuild 3 0", File.ReadAllText(app.Enclosure));
            }
        }

        [Fact]
        public void Rebuild_WithoutADiskOutsideTheSetReportsIt()
        {
            // Disk 2 of the mirror is missing and no free disk is left to rebuild onto.
            using (var app = new FormDriver("controller\ndisk 1 1 1000\nraid 0 1 1,2 Mirror\n"))
            {
                app.Click("btnRebuild");

                AlertDialog alert = app.Dialog<AlertDialog>();
                Assert.Equal("Target disk not found!", FormDriver.TextIn(alert, "lblDesc"));
                app.Press(alert, "OK");
                // After the alert the button stays enabled, so the user can try again.
                Assert.True(app.On(() => app.Find("btnRebuild").Enabled));
            }
        }

        [Fact]
        public void CancelRebuild_AfterConfirmationReturnsTheSetToDegraded()
        {
            // While a rebuild runs, pressing the same button cancels it.
            using (var app = new FormDriver(Rebuilding))
            {
                Assert.Equal("Rebuilding (80%)", app.Text("deviceStatus"));
                app.Click("btnRebuild");
                app.Press(app.Dialog<ConfirmDialog>(), "YES");

                ActionCompletePopup done = app.Dialog<ActionCompletePopup>();
                Assert.Equal("REBUILD RAID CANCELLED!", FormDriver.TextIn(done, "lblDesc"));
                app.Press(done, "OK");

                app.WaitUntil(() => app.Find("deviceStatus").Text == "Degraded");
                Assert.Equal("Rebuild", app.Text("btnRebuild"));
                // Cancelling removes the rebuild line from the enclosure entirely.
                Assert.DoesNotContain("rebuild", File.ReadAllText(app.Enclosure));
            }
        }

        [Fact]
        public void Watch_RefreshesTheRebuildAndTheDetailsWhenItEnds()
        {
            using (var app = new FormDriver(Rebuilding))
            {
                // The first tick moves the rebuild from 80% to 90%.
                app.Tick();
                app.WaitUntil(() => app.Find("deviceStatus").Text == "Rebuilding (90%)");

                // The second tick ends the rebuild.
                app.Tick();

                app.WaitUntil(() => app.Find("deviceStatus").Text == "Functional");
                Assert.Equal("Rebuild", app.Text("btnRebuild"));
                // A functional set has nothing to rebuild, so the button is disabled.
                Assert.False(app.On(() => app.Find("btnRebuild").Enabled));
                Assert.Equal("1, 3", app.Text("txtDisks"));
            }
        }

        [Fact]
        public void Watch_RescansAControllerChangedFromOutside()
        {
            using (var app = new FormDriver(Degraded))
            {
                // Adding disk 2 outside the window restores the mirror's missing member.
                File.AppendAllText(app.Enclosure, "disk 2 2 4000000000000\n");

                app.Tick();

                app.WaitUntil(() => app.Find("deviceStatus").Text == "Functional");
            }
        }

        [Fact]
        public void HotPlug_DeviceChangedRescans()
        {
            using (var app = new FormDriver(Degraded))
            {
                // A second controller is added to the file so that a rescan has something new to
                // find.
                File.AppendAllText(app.Enclosure, "controller\ndisk 5 1 1000\n");
                // The form's private watcher field; its DeviceChanged field holds the handler the
                // form registered.
                object watcher = typeof(Form1).GetField("watcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Form);
                var deviceChanged = (EventHandler<EventArrivedEventArgs>)typeof(DeviceWatcher)
                    .GetField("DeviceChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(watcher);

                // Raised off the UI thread, as the watcher does.
                deviceChanged(watcher, null);

                // A rescan adds the new controller to the device menu as a second entry.
                app.WaitUntil(() => app.Menu("deviceMenu").Items.Count == 2);
            }
        }

        [Fact]
        public void Close_FinalizesTheApi()
        {
            // Disposing the window closes it.
            new FormDriver(Degraded).Dispose();

            // Scanning fails once the window is closed, which shows the API was finalized.
            Assert.Throws<InvalidOperationException>(() => Marvell.Controller.scanForControllers());
        }

        [Fact]
        public void Texts_ComeFromTheStrings()
        {
            // Every string property of the resource class must give a non-empty text through
            // LocalizedString under its own name.
            foreach (PropertyInfo key in typeof(Locale.Strings).GetProperties(BindingFlags.NonPublic | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)))
            {
                // The key name is the failure message, so a failure names the missing text.
                Assert.False(string.IsNullOrEmpty(LocalizedString.Get(key.Name)), key.Name);
            }
            using (var app = new FormDriver(Degraded))
            {
                Assert.Equal(LocalizedString.Get("FORM_TITLE"), app.On(() => app.Form.Text));
                Assert.Equal(LocalizedString.Get("CONFIGURE"), app.Text("btnConfigure"));
                // The label shows the STATUS text followed by a colon.
                Assert.Equal(LocalizedString.Get("STATUS") + ":", app.Text("lblDeviceStatus"));
            }
        }
    }
}
