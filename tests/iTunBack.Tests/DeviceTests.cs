/*
 * Runs device jobs end to end through the program's own classes. A class fixture points
 * ITUNBACK_DEVICES and TEMP at a private root and records every Connect, Changed and Eject event
 * the shared Transfer's device manager raises. Tests then create or delete one folder per device
 * and wait on those events before they check albums, drive the main window through reflection or
 * run backups through CommonTaskDownLoadFiles. Each test's constructor sets the trial count to 20,
 * and its Dispose restores the earlier count and removes every device, so each trial number
 * asserted is counted down from 20.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using iTunBack.Common.Config;
using iTunBack.Common.Forms;
using iTunBack.iTransferMgr;
using iTunBack.UI;
using WUL.Ctrls;
using Xunit;

namespace iTunBack.Tests
{
    /// <summary>
    /// One Transfer for all device tests: the native manager and ComBaseiPodBLL are process-wide. The
    /// devices folder ($ITUNBACK_DEVICES) and the cancel marker's folder ($TEMP) are the fixture's own,
    /// set before the native library is first used; iTunes is the library under $HOME.
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        /// <summary>
        /// Six hex digits of a new GUID, used in the root folder name and in track titles so that
        /// files copied by earlier runs into the shared iTunes folder under $HOME cannot match this
        /// run's titles.
        /// </summary>
        public readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
        public readonly Transfer Transfer;
        readonly string root;
        /// <summary>
        /// The event history, which is also the monitor that Record pulses and WaitFor waits on, so
        /// both must hold its lock.
        /// </summary>
        readonly List<ConnectionEventArgs> events = new List<ConnectionEventArgs>();

        public DeviceFixture()
        {
            // Each run gets a fresh root under the system temp folder, holding the devices folder
            // and the library tracks.
            root = Path.Combine(Path.GetTempPath(), "iTunBackDeviceTests-" + Run);
            Directory.CreateDirectory(Path.Combine(root, "devices"));
            Environment.SetEnvironmentVariable("ITUNBACK_DEVICES", Path.Combine(root, "devices"));
            Environment.SetEnvironmentVariable("TEMP", root);
            // The Transfer is built only after both variables are set, so the device manager it
            // creates watches this fixture's folders.
            Transfer = new Transfer();
            // Record may be called on the manager's own thread, which is why it takes the lock
            // before adding.
            Transfer.DeviceManager.Connection += Record;
            Transfer.DeviceManager.DefaultDeviceChange += Record;
        }

        void Record(object sender, ConnectionEventArgs e)
        {
            lock (events)
            {
                events.Add(e);
                // Wakes any WaitFor at once, instead of leaving it to finish its 500 ms wait.
                Monitor.PulseAll(events);
            }
        }

        /// <summary>"Connect Name", "Changed Name", "Eject Name" in the order the manager raised them.</summary>
        public List<string> Events
        {
            // A copy made under the lock, so callers can enumerate it while new events keep
            // arriving.
            get { lock (events) return events.Select(e => e.ConnectState + " " + e.AppleDevice.Title).ToList(); }
        }

        public AppleDevice WaitFor(string title, ConnectionState state)
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (events)
            {
                while (true)
                {
                    // Searches the whole history, so an event raised before this call also counts
                    // and the caller cannot miss it.
                    ConnectionEventArgs e = events.Find(x => x.ConnectState == state && x.AppleDevice.Title == title);
                    if (e != null) return e.AppleDevice;
                    // Limits the wait to 20 seconds in all, so a missing event fails the test
                    // instead of blocking it.
                    Assert.True(watch.ElapsedMilliseconds < 20000, state + " of " + title + " not raised");
                    // Monitor.Wait releases the lock while it waits, which lets Record add the
                    // event that ends the loop.
                    Monitor.Wait(events, 500);
                }
            }
        }

        public string DeviceDir(string name)
        {
            return Path.Combine(root, "devices", name);
        }

        /// <summary>
        /// A device folder as the stand-in reads it: each file ("Music/X.mp3", or "path=text") holds its
        /// own path as its few bytes; device.txt comes last. Waits for the connect.
        /// </summary>
        public AppleDevice Connect(string name, string model, params string[] files)
        {
            foreach (string file in files)
            {
                // "Playlists/Road.txt=New.mp3" splits into the path "Playlists/Road.txt" and the
                // text "New.mp3"; a name without '=' yields one part, so that file holds its own
                // path, e.g. "Music/X.mp3".
                string[] parts = file.Split('=');
                string path = Path.Combine(DeviceDir(name), parts[0]);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, parts[parts.Length - 1]);
            }
            // Needed for a device with no files, where the loop above creates no folder.
            Directory.CreateDirectory(DeviceDir(name));
            // Name and Model come from the arguments, so the connected device's Title is the
            // folder name, which WaitFor then matches.
            File.WriteAllText(Path.Combine(DeviceDir(name), "device.txt"), "Name=" + name + "\nModel=" + model + "\nVersion=4.3.3\n");
            return WaitFor(name, ConnectionState.Connect);
        }

        public void Remove(AppleDevice device)
        {
            // Deleting the whole folder is what makes the manager eject the device.
            Directory.Delete(DeviceDir(device.Title), true);
            WaitFor(device.Title, ConnectionState.Eject);
        }

        public void RemoveAll()
        {
            // Each listed device is removed and its Eject awaited; the folder is then recreated
            // empty, so folders with no device.txt do not carry over to the next test.
            foreach (AppleDevice device in Transfer.DeviceManager.DeviceList)
            {
                Remove(device);
            }
            Directory.Delete(Path.Combine(root, "devices"), true);
            Directory.CreateDirectory(Path.Combine(root, "devices"));
        }

        /// <summary>Adds a track of that title and size to the iTunes library, through the program.</summary>
        public void AddToLibrary(string title, long size)
        {
            // The tracks live under the root, so Dispose deletes them with it.
            string path = Path.Combine(root, "library", title + ".mp3");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // SetLength gives the file its size without writing any content, so a 5 GB track costs
            // no copying.
            using (FileStream file = File.Create(path)) file.SetLength(size);
            DeviceFileInfo info = new DeviceFileInfo();
            info.Title = title;
            // The test fails if the program's iTunes object does not accept the track.
            Assert.True(Transfer.ITunes.AddMedia(info, path));
        }

        public void Dispose()
        {
            try
            {
                // Any device still connected is ejected before the Transfer goes away.
                RemoveAll();
            }
            finally
            {
                // Runs in finally, so the Transfer is disposed and the root deleted even when
                // RemoveAll fails, for example when an Eject wait times out.
                Transfer.Dispose();
                Directory.Delete(root, true);
            }
        }
    }

    /// <summary>
    /// Device jobs through the program's own classes. Each test starts with no device and 20 trial
    /// copies, and leaves the trial count as it found it.
    /// </summary>
    public class DeviceTests : IClassFixture<DeviceFixture>, IDisposable
    {
        readonly DeviceFixture fx;
        /// <summary>
        /// The program's shared registration object, the one its backup code uses for the trial
        /// count.
        /// </summary>
        readonly RegisterMgr registerMgr = RegisterMgr.GetRegisterMgr();
        readonly int trialBefore;

        /// <summary>
        /// The iTunes folder is taken from $HOME rather than from the fixture's root, so it
        /// outlives the run.
        /// </summary>
        static string ITunesDir { get { return Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Music", "iTunes"); } }

        public DeviceTests(DeviceFixture fx)
        {
            this.fx = fx;
            // Kept so that Dispose can restore it.
            trialBefore = registerMgr.TimesLeft;
            // Adds the difference to 20: with 7 left this adds 13 and the count becomes 20.
            registerMgr.SaveGrace(20 - trialBefore);
        }

        public void Dispose()
        {
            // Adds the change back: a test that ends at 15 after starting from 7 adds 7 − 15 = −8,
            // which leaves 7.
            registerMgr.SaveGrace(trialBefore - registerMgr.TimesLeft);
            // Removes the devices so that the next test starts with none.
            fx.RemoveAll();
        }

        [Fact]
        public void DevicesConnectAndLeaveAsTheirFoldersComeAndGo()
        {
            AppleDeviceManager manager = fx.Transfer.DeviceManager;
            // Events of earlier tests stay in the shared history; only those after this index are
            // checked.
            int before = fx.Events.Count;
            AppleDevice cat = fx.Connect("Cat's iPhone", "iPhone 4");
            AppleDevice dan = fx.Connect("Dan's iPod", "iPod touch 4");
            Assert.Equal("iPhone 4", cat.Info.TypeName);
            Assert.Equal("iPod touch 4", dan.Info.TypeName);
            // DeviceList keeps connection order.
            Assert.Equal(new[] { cat, dan }, manager.DeviceList);

            fx.Remove(cat);
            // Once Cat's iPhone leaves, Dan's iPod becomes the default device, which the manager
            // reports as Changed.
            fx.WaitFor(dan.Title, ConnectionState.Changed);
            Assert.Equal(new[] { dan }, manager.DeviceList);
            Assert.Same(dan, manager.DefaultDevice);
            fx.Remove(dan);
            Assert.Empty(manager.DeviceList);
            Assert.True(SpinWait.SpinUntil(() => manager.DefaultDevice == null, 5000));   // cleared just after the Eject event
            // Traced: Cat connects and becomes the default (Changed); Dan connects with no
            // Changed, because Cat stays the default; Cat is ejected and Dan becomes the default;
            // Dan is ejected with no Changed recorded after it.
            Assert.Equal(new[] { "Connect Cat's iPhone", "Changed Cat's iPhone", "Connect Dan's iPod", "Eject Cat's iPhone", "Changed Dan's iPod", "Eject Dan's iPod" },
                fx.Events.Skip(before));
        }

        [Fact]
        public void ItemsAreListedByCategoryAndMarkedWhenITunesHoldsTheSameTitleOfAboutTheSameSize()
        {
            // Device files hold their own paths, a few bytes each; Held at 100 KB still counts as
            // the same size, Far at 600 KB does not.
            fx.AddToLibrary("Held", 100 * 1024);
            fx.AddToLibrary("Far", 600 * 1024);
            // Ten bytes, close to the 15 bytes of "ePub/Atlas.epub", so the book of that title is
            // matched.
            fx.AddToLibrary("Atlas", 10);
            fx.AddToLibrary("Epic", 5L << 30);   // a library track above 4 GB
            AppleDevice eve = fx.Connect("Eve's iPhone", "iPhone 4", "Music/Held.mp3", "Music/Far.mp3", "Music/New.mp3", "Movies/Trip.m4v",
                "TV Shows/Pilot.m4v", "Podcasts/Talk.mp3", "ePub/Guide.epub", "ePub/Atlas.epub", "PDF/Manual.pdf", "Audiobooks/Story.m4b",
                "Ringtones/Bell.m4r", "Playlists/Road.txt=New.mp3", "DCIM/Shot.jpg", "DCIM/Clip.mov");
            eve.isCurrOperateDevice = true;   // as the main window sets it for the chosen device

            // Road.txt names New.mp3, which is why New appears in the playlist album as well as in
            // the audio one.
            Assert.Equal("dfaitAudio: Far Held New | dfaitPlaylist: New | dfaitVideo: Trip | dfaitTVShow: Pilot | dfaitPodcast: Talk", Albums(eve.Medias));
            Assert.Equal("dfaitEbook: Atlas Guide Manual | dfaitAudioBook: Story", Albums(eve.Books));
            Assert.Equal("dfaitRingtone: Bell", Albums(eve.Ringtones));
            // Camera items keep their extensions in their titles.
            Assert.Equal("dfaitCamera: Clip.mov Shot.jpg", Albums(eve.Photos));
            Assert.Equal(new[] { "Held" }, eve.Medias.Items.Where(i => i.IniTunes).Select(i => i.Title));
            // The track iTunes holds comes back with the book it matched.
            Assert.NotEqual(0u, eve.Books.Items.Single(i => i.Title == "Atlas").Info.dwTrackID);
            DeviceFileInfo epic = new DeviceFileInfo();
            epic.Title = "Epic";
            // 5 × 2^30 = 5368709120 wraps in 32 bits to 5368709120 − 4294967296 = 1073741824, so
            // the check must still find Epic from a size cut to 32 bits.
            epic.size = unchecked((uint)(5L << 30));
            Assert.True(new iTunesMediaStateManager().TaskInList(epic));

            AppleDevice sam = fx.Connect("Sam's iPod", "iPod shuffle 3", "Music/Tune.mp3");
            sam.isCurrOperateDevice = true;
            Assert.Equal(0, sam.Medias.VideosCount);   // a shuffle has no Movie album
        }

        static string Albums(DeviceFileMgr files)
        {
            // Empty albums are dropped; the rest keep AlbumItems order, with titles sorted so the
            // text does not depend on file order.
            return string.Join(" | ", files.AlbumItems.Where(a => a.Items.Count > 0)
                .Select(a => a.Type + ": " + string.Join(" ", a.Items.Select(i => i.Title).OrderBy(t => t))));
        }

        [Fact]
        public void TheMainWindowShowsTheDeviceLetsAlbumsBeCheckedAndChangesDevice()
        {
            // Ten bytes against the device's 14-byte "Music/Kept.mp3", so iTunes is taken to hold
            // that song already.
            fx.AddToLibrary("Kept", 10);
            // The form is never shown here; Attach creates its handle so that events can reach it.
            using (iTunbackMainForm form = new iTunbackMainForm())
            {
                System.Action detach = Attach(form);
                try
                {
                    AnimatedPageControl pages = Field<AnimatedPageControl>(form, "PagesMgr");
                    AppleDevice ann = fx.Connect("Ann's iPhone", "iPhone 4", "Music/One.mp3", "Music/Two.mp3", "Music/Kept.mp3", "ePub/Guide.epub");
                    ChooseFilePage page = null;
                    // Two rows: one for Music and one for the ePub book.
                    PumpUntil(() => (page = pages.ActivePage as ChooseFilePage) != null && Rows(page).Count == 2);
                    Assert.Equal(ann.Title, Field<GLabel>(page, "lbDeviceName").Text);
                    // The Music row counts all three songs, Kept included.
                    Assert.Equal(new[] { "dfaitAudio 3", "dfaitEbook 1" }, Rows(page).Select(r => ((DeviceFileAlbumItem)r.Tag).Type + " " + r.FileCount).OrderBy(s => s));

                    DeviceAlbumItem music = Rows(page).Single(r => ((DeviceFileAlbumItem)r.Tag).Type == DeviceFileAlbumItemType.dfaitAudio);
                    Click(Field<GCheckBox>(music, "CheckBox"));
                    // Ticking Music checks One and Two only; Kept, already in iTunes, stays
                    // unchecked.
                    Assert.Equal(new[] { "One", "Two" }, ann.CheckItems.Select(i => i.Title).OrderBy(t => t));

                    AppleDevice bob = fx.Connect("Bob's iPod", "iPod touch 4", "Movies/Trip.m4v");
                    // The change button opens the device list panel, whose items carry their
                    // devices in Tag.
                    Click(Field<GButton>(page, "btnChangeDevice"));
                    Click(Field<DeviceListBox>(form, "pnlDevice").ListBox.Items.Cast<GCustomListItem>().Single(i => i.Tag == bob));
                    // Waits until the page has switched to Bob's iPod and rebuilt its rows: Bob
                    // has only a movie, so there is one row.
                    PumpUntil(() => Field<AppleDevice>(page, "device") == bob && Rows(page).Count == 1);
                    Assert.Same(bob, fx.Transfer.DeviceManager.DefaultDevice);
                    Assert.Equal(bob.Title, Field<GLabel>(page, "lbDeviceName").Text);
                    Assert.Equal(DeviceFileAlbumItemType.dfaitVideo, ((DeviceFileAlbumItem)Rows(page)[0].Tag).Type);

                    // A second change, once the pop-up's fade-in is over: the list is rebuilt with a device selected.
                    PumpUntil(() => !Field<WUL.Animation.Storyboard>(form, "devicePnlStoryboard").IsRuning);
                    Click(Field<GButton>(page, "btnChangeDevice"));
                    Click(Field<DeviceListBox>(form, "pnlDevice").ListBox.Items.Cast<GCustomListItem>().Single(i => i.Tag == ann));
                    // Back on Ann's iPhone, her two rows are rebuilt.
                    PumpUntil(() => Field<AppleDevice>(page, "device") == ann && Rows(page).Count == 2);

                    fx.Remove(ann);
                    fx.Remove(bob);
                    // With no device left, the window falls back to its welcome page.
                    PumpUntil(() => pages.ActivePage is WelComePage);
                    Assert.Null(Field<AppleDevice>(page, "device"));   // the page keeps nothing of the device that left
                    Assert.Empty(Rows(page));
                }
                finally
                {
                    // Runs even when an assertion fails, so the shared Transfer does not keep
                    // raising events into a disposed form.
                    detach();
                }
            }
        }

        [Fact]
        public void BackupsInARowFromTheMainWindowCopyEachChosenSongOnceWithinTheTrial()
        {
            // Titles carry the run id, so songs copied in earlier runs cannot satisfy the checks.
            string[] five = Enumerable.Range(1, 5).Select(n => "First " + n + " " + fx.Run).ToArray();
            // Two-digit numbers keep text order equal to numeric order ("Second 02" before "Second
            // 10"); the checks below expect the first fifteen in this order to be the ones copied.
            string[] many = Enumerable.Range(1, 18).Select(n => "Second " + n.ToString("00") + " " + fx.Run).ToArray();
            List<string> summaries = new List<string>();
            AppleDevice kim = null;
            // The file whose presence marks the iTunes pop-up as open.
            string popUp = Path.Combine(ITunesDir, "iTunes Modal Dialog");
            using (iTunbackMainForm form = new iTunbackMainForm())
            using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer())
            {
                // The window is shown for its pages to be visible; its Shown handler (the real InitData) is left out.
                form.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, typeof(iTunbackMainForm).GetMethod("iTunbackMainForm_Shown", BindingFlags.NonPublic | BindingFlags.Instance));
                form.Show();
                System.Action detach = Attach(form);
                // The modal "Task Finished" summary: its text is kept and it is closed as its OK button would.
                ok.Interval = 100;
                // Runs on the UI thread every 100 ms while PumpUntil keeps the message loop going.
                ok.Tick += delegate
                {
                    // The first backup ends under an iTunes pop-up that stays until the backup page
                    // waits for it to close; the window's own pop-up closing is held off till then.
                    // Kim's iPod is pulled during that wait, and the pop-up goes once the window has seen it leave.
                    if (File.Exists(popUp))
                    {
                        // Stops the window from clearing the pop-up itself, so the test decides
                        // when the pop-up goes.
                        Field<System.Timers.Timer>(form, "ScaniTunesModaldialog").Stop();
                        BackupPage backup = Field<AnimatedPageControl>(form, "PagesMgr").ActivePage as BackupPage;
                        if (backup != null && Field<System.Timers.Timer>(backup, "tMonitoriTunesDialog").Enabled)
                        {
                            // On one tick the iPod's folder is deleted and its Eject awaited; on a
                            // later tick, once the window no longer treats it as the current
                            // device, the pop-up file is deleted.
                            if (Directory.Exists(fx.DeviceDir(kim.Title))) fx.Remove(kim);
                            else if (!kim.isCurrOperateDevice) File.Delete(popUp);
                        }
                    }
                    // ToList takes a copy, because closing a form changes Application.OpenForms
                    // during the loop.
                    foreach (BackupCompletedForm summary in Application.OpenForms.OfType<BackupCompletedForm>().ToList())
                    {
                        summaries.Add(Field<GLabel>(summary, "lbSuccess").Text);
                        summary.Close();
                    }
                };
                ok.Start();
                try
                {
                    Directory.CreateDirectory(ITunesDir);
                    // The pop-up is present before the first backup starts.
                    File.WriteAllText(popUp, "");
                    kim = fx.Connect("Kim's iPod", "iPod touch 4", five.Select(t => "Music/" + t + ".mp3").ToArray());
                    fx.Connect("Jay's iPhone", "iPhone 4");   // stays connected while Kim's iPod is pulled
                    BackUpMusic(form, kim, summaries);
                    // The pop-up was cleared during the first backup, after Kim's iPod left.
                    Assert.False(File.Exists(popUp));
                    Assert.Equal("5 songs have been copied to iTunes Library.", summaries[0]);
                    // Five songs took five of the 20 trial copies: 20 − 5 = 15.
                    Assert.Equal(15, registerMgr.TimesLeft);

                    BackUpMusic(form, fx.Connect("Lee's iPhone", "iPhone 4", many.Select(t => "Music/" + t + ".mp3").ToArray()), summaries);
                    // Eighteen songs were chosen but only 15 copies were left; the count reaches 0
                    // on the fifteenth and the backup is cancelled.
                    Assert.Equal("15 songs have been copied to iTunes Library.", summaries[1]);
                    Assert.Equal(0, registerMgr.TimesLeft);
                    string library = File.ReadAllText(Path.Combine(ITunesDir, "iTunes Music Library.xml"));
                    foreach (string title in five.Concat(many.Take(15)))
                    {
                        Assert.True(File.Exists(Copied(title + ".mp3")), title + " not copied");
                        // Each title appears exactly once in the library XML, so no song was added
                        // twice.
                        Assert.Single(Regex.Matches(library, "<string>" + title + "</string>").Cast<Match>());
                    }
                    // The last three of the eighteen songs were never copied.
                    Assert.All(many.Skip(15), t => Assert.False(File.Exists(Copied(t + ".mp3"))));
                }
                finally
                {
                    detach();
                    // Removes the pop-up file even when a check fails, so later tests do not start
                    // with it.
                    File.Delete(popUp);
                }
            }
        }

        /// <summary>
        /// On the file-choice page of the device just connected: ticks Music, presses Backup, waits for the
        /// summary and the end of the backup, then removes the devices left and waits for the welcome page.
        /// </summary>
        void BackUpMusic(iTunbackMainForm form, AppleDevice device, List<string> summaries)
        {
            AnimatedPageControl pages = Field<AnimatedPageControl>(form, "PagesMgr");
            // The summary count that marks this backup's end, one more than before it.
            int ended = summaries.Count + 1;
            ChooseFilePage page = null;
            // The page has to show this device with its Music row only before the row can be
            // ticked.
            PumpUntil(() => (page = pages.ActivePage as ChooseFilePage) != null && Field<AppleDevice>(page, "device") == device && Rows(page).Count == 1);
            Click(Field<GCheckBox>(Rows(page)[0], "CheckBox"));
            Click(Field<GButton>(page, "btnBackup"));
            // Waits for both the summary and the window's static status, since either can come
            // first.
            PumpUntil(() => summaries.Count >= ended && iTunbackMainForm.backupstatus == BackupStatus.bsBackedup);
            fx.RemoveAll();
            PumpUntil(() => pages.ActivePage is WelComePage);
        }

        /// <summary>
        /// The main window's InitData, on the shared Transfer instead of a new one; the action returned
        /// undoes it, so that closing the window leaves the shared Transfer alone.
        /// </summary>
        System.Action Attach(iTunbackMainForm form)
        {
            // Reading Handle creates the window handle when it does not exist yet.
            IntPtr handle = form.Handle;   // device events are marshalled to this thread
            FieldInfo transfer = typeof(iTunbackMainForm).GetField("transfer", BindingFlags.NonPublic | BindingFlags.Instance);
            transfer.SetValue(form, fx.Transfer);
            typeof(iTunbackMainForm).GetField("deviceManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, fx.Transfer.DeviceManager);
            // Delegates bound to the form's private handlers, standing in for the ones InitData
            // would attach.
            ConnectionHandler connection = Handler(form, "DeviceConnection"), change = Handler(form, "ChangeCurrDevice");
            fx.Transfer.DeviceManager.Connection += connection;
            fx.Transfer.DeviceManager.DefaultDeviceChange += change;
            return delegate
            {
                fx.Transfer.DeviceManager.Connection -= connection;
                fx.Transfer.DeviceManager.DefaultDeviceChange -= change;
                // Clears the form's transfer field once its handlers are detached.
                transfer.SetValue(form, null);
            };
        }

        static ConnectionHandler Handler(object target, string name)
        {
            // GetMethod returns null for a name the form does not declare, and CreateDelegate then
            // throws.
            return (ConnectionHandler)Delegate.CreateDelegate(typeof(ConnectionHandler), target, target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance));
        }

        static T Field<T>(object target, string name)
        {
            // Private fields are found only on the object's own runtime type; a field declared
            // private in a base class is not found, and the cast fails when the field holds
            // another type.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        static List<DeviceAlbumItem> Rows(ChooseFilePage page)
        {
            return Field<GPanel>(page, "pnlAlbums").Controls.OfType<DeviceAlbumItem>().ToList();
        }

        static void Click(Control control)
        {
            // Invokes the protected OnClick, so Click handlers run with no mouse message at all.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls on the calling thread, which must be the window's thread for DoEvents to
            // deliver the form's messages.
            while (!done())
            {
                // Limits the wait to 20 seconds, so a window that never reaches the state fails
                // the test instead of hanging it.
                Assert.True(watch.ElapsedMilliseconds < 20000, "the window did not get there");
                // Delivers queued window messages, which include the device events sent to the
                // form and the timer ticks.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void ABackupCopiesTheCheckedItemsIntoTheITunesMediaFolderAndLibrary()
        {
            // Four files spread over the music, movie and voice memo albums.
            string[] files = { "Music/Walk " + fx.Run + ".mp3", "Music/Ride " + fx.Run + ".m4a", "Movies/Trip " + fx.Run + ".m4v", "Voice Memos/Memo " + fx.Run + ".m4a" };
            AppleDevice fay = Chosen("Fay's iPod", files);
            DownLoadFilesArgs result = Backup(fay, null);
            // No file failed, so each of the four checked items is in the backup list.
            Assert.Equal(4, result.BackupList.Count);
            Assert.Empty(result.BackupFailedList);
            string library = File.ReadAllText(Path.Combine(ITunesDir, "iTunes Music Library.xml"));
            foreach (string file in files)
            {
                // The copy holds the same text as the device file, which is that file's relative
                // path.
                Assert.Equal(file, File.ReadAllText(Copied(Path.GetFileName(file))));
                Assert.Contains("<string>" + Path.GetFileNameWithoutExtension(file) + "</string>", library);
            }
            // 20 − 4 = 16 trial copies left.
            Assert.Equal(16, registerMgr.TimesLeft);
            DeviceFileItem memo = fay.Medias.Items.Single(i => i.Owner.Type == DeviceFileAlbumItemType.dfaitSound);
            iTunesMediaStateManager state = new iTunesMediaStateManager();
            // The memo was filed under a "Voice Memos" playlist.
            Assert.True(state.PlayListTaskInList("Voice Memos", memo.Info));
            // Re-reading the albums marks every item as held by iTunes now.
            fay.ReInitAlbum();
            Assert.All(fay.Medias.Items, i => Assert.True(i.IniTunes));

            // The playlist renamed in iTunes: read again, the memo is under the new name only.
            string libraryPath = Path.Combine(ITunesDir, "iTunes Music Library.xml");
            // Renames the playlist in the library XML without going through the program.
            File.WriteAllText(libraryPath, File.ReadAllText(libraryPath).Replace("<string>Voice Memos</string>", "<string>Old Memos</string>"));
            // Re-reads the library, so the check below reflects the renamed playlist.
            state.ReInit();
            Assert.False(state.PlayListTaskInList("Voice Memos", memo.Info));
            Assert.True(state.PlayListTaskInList("Old Memos", memo.Info));
        }

        [Fact]
        public void ATrialTakesOneCopyPerFileAndStopsWhenNoneIsLeft()
        {
            // Adds 1 − current, which leaves exactly one trial copy.
            registerMgr.SaveGrace(1 - registerMgr.TimesLeft);
            AppleDevice gus = Chosen("Gus's iPhone", "Music/Aria " + fx.Run + ".mp3", "Music/Ballad " + fx.Run + ".mp3");
            DownLoadFilesArgs result = Backup(gus, null);
            // Aria takes the last copy, so the backup is cancelled before Ballad begins, and only
            // Aria is in the list.
            Assert.Single(result.BackupList);
            Assert.True(File.Exists(Copied("Aria " + fx.Run + ".mp3")));
            Assert.False(File.Exists(Copied("Ballad " + fx.Run + ".mp3")));
            Assert.Equal(0, registerMgr.TimesLeft);
        }

        [Fact]
        public void CancelKeepsTheFinishedFilesOnlyAndTheNextBackupRunsAgain()
        {
            string[] titles = { "One " + fx.Run, "Two " + fx.Run, "Three " + fx.Run };
            AppleDevice hal = Chosen("Hal's iPod", titles.Select(t => "Music/" + t + ".mp3").ToArray());
            DownLoadFilesArgs result = Backup(hal, delegate(CommonTaskDownLoadFiles copier, DownLoadFileArgs e)
            {
                // Cancels as the second file begins: that file fails and the third never starts.
                if (e.Index == 1 && e.State == DownLoadState.dlsBegin) copier.Cancel();
            });
            Assert.Equal(2, result.BackupList.Count);
            // The second file begun is also the single failure.
            Assert.Same(result.BackupList[1], Assert.Single(result.BackupFailedList));
            Assert.Equal(new[] { true, false, false }, titles.Select(t => File.Exists(Copied(t + ".mp3"))));
            // Only the first file took a copy: 20 − 1 = 19.
            Assert.Equal(19, registerMgr.TimesLeft);

            // The same checked items copy again with no failure, so a cancel does not block the
            // next backup.
            Assert.Empty(Backup(hal, null).BackupFailedList);
            Assert.All(titles, t => Assert.True(File.Exists(Copied(t + ".mp3"))));
        }

        [Fact]
        public void AFileThatCannotBeCopiedEndsInTheFailedListAndTakesNoTrialCopy()
        {
            string kept = "Kept " + fx.Run, lost = "Lost " + fx.Run;
            AppleDevice ida = Chosen("Ida's iPhone", "Music/" + kept + ".mp3", "Music/" + lost + ".mp3");
            // The device still lists the file, but its content is gone, so copying it fails.
            File.Delete(Path.Combine(fx.DeviceDir(ida.Title), "Music", lost + ".mp3"));
            DownLoadFilesArgs result = Backup(ida, null);
            Assert.Equal(2, result.BackupList.Count);
            Assert.Equal(lost, ((CommonTask)Assert.Single(result.BackupFailedList)).FileItem.Title);
            Assert.True(File.Exists(Copied(kept + ".mp3")));
            Assert.False(File.Exists(Copied(lost + ".mp3")));
            Assert.DoesNotContain("<string>" + lost + "</string>", File.ReadAllText(Path.Combine(ITunesDir, "iTunes Music Library.xml")));
            // Only the kept file took a copy: 20 − 1 = 19.
            Assert.Equal(19, registerMgr.TimesLeft);
        }

        [Fact]
        public void ANativeCallReturnsToItsCallerWhateverItDoes()
        {
            using (Synchronizer runner = new Synchronizer(ApartmentState.STA))
            {
                // The delegate throws on the runner's STA thread.
                IAsyncResult failed = runner.BeginInvoke(new VoidReturnHandler(delegate { throw new InvalidOperationException(); }), null);
                Assert.True(failed.AsyncWaitHandle.WaitOne(5000));
                // EndInvoke returns null instead of rethrowing the exception.
                Assert.Null(runner.EndInvoke(failed));
            }
            using (ComBaseiPodBLL manager = new ComBaseiPodBLL())
            {
                DeviceFileInfo info = new DeviceFileInfo();
                Assert.False(manager.GetMediaId3Info("Music/Song.mp3", 1, ref info));   // the stand-in reads no tags
            }
        }

        static string Copied(string fileName)
        {
            // Where a backup puts copied files inside the iTunes folder.
            return Path.Combine(ITunesDir, "iTunes Media", "iTunBack", "Media", fileName);
        }

        /// <summary>Connects the device, makes it the chosen one as the main window does and checks all its media.</summary>
        AppleDevice Chosen(string name, params string[] files)
        {
            AppleDevice device = fx.Connect(name, "iPod touch 4", files);
            // Set before the albums are read, as the other tests do.
            device.isCurrOperateDevice = true;
            // Checks only the items in Medias; books, ringtones and photos stay unchecked.
            device.Medias.Items.ForEach(i => i.Checked = true);
            return device;
        }

        /// <summary>
        /// Backs up the checked items the way BackupPage does: one CommonTask per item, a
        /// CommonTaskDownLoadFiles on its own thread, each copied file added to iTunes and, for a trial,
        /// one copy taken and the backup cancelled when none is left. Returns the one DownLoadFiles.
        /// </summary>
        DownLoadFilesArgs Backup(AppleDevice device, Action<CommonTaskDownLoadFiles, DownLoadFileArgs> onFile)
        {
            CommonTaskDownLoadFiles copier = new CommonTaskDownLoadFiles();
            foreach (DeviceFileItem item in device.CheckItems)
            {
                // One task per checked item, in CheckItems order, which is the order the copy
                // Index refers to.
                copier.Items.Add(CommonTask.GetCommonTask(fx.Transfer.ITunes, device, item));
            }
            copier.DownLoadFile += delegate(DownLoadFilesBase sender, DownLoadFileArgs e)
            {
                if (onFile != null) onFile(copier, e);
                // A copy is taken only when the file ended successfully, iTunes accepted it and
                // the product is unregistered, so failed files take none.
                if (e.State == DownLoadState.dlsEnd && e.Success && ((ICommonTask)sender.Items[e.Index]).AddToiTunes() && !registerMgr.Registered)
                {
                    registerMgr.Save();
                    // Once the last copy is used the backup is cancelled, so later files never
                    // begin.
                    if (registerMgr.TimesLeft <= 0) copier.Cancel();
                }
            };
            List<DownLoadFilesArgs> ends = new List<DownLoadFilesArgs>();
            Thread copying = null;
            ManualResetEvent done = new ManualResetEvent(false);
            copier.DownLoadFiles += delegate(DownLoadFilesBase sender, DownLoadFilesArgs e)
            {
                lock (ends) ends.Add(e);
                // Records the thread that raised the end event, so that Join can wait for it to
                // finish.
                copying = Thread.CurrentThread;
                done.Set();
            };
            // Runs the copy on its own thread, while the test waits on done.
            copier.IsThread = true;
            copier.Start();
            Assert.True(done.WaitOne(30000));
            // The copying thread must finish too, so no work carries over into the next test.
            Assert.True(copying.Join(10000));
            // The end event must have been raised exactly once.
            lock (ends) return Assert.Single(ends);
        }
    }
}
