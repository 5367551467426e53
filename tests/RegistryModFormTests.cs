/*
 * Exercises RegistryModForm against the real current-user registry. Each test seeds the Outlook
 * Security keys for versions 9.0 to 12.0, opens the form and drives its list boxes and buttons by
 * control name. It then checks the list contents, the registry values or a written .reg file.
 * Private form methods are reached by reflection. The constructor and Dispose both delete all four
 * Security keys, so each test starts and ends without them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BranoTec;
using Microsoft.Win32;
using Xunit;

// The tests share the Security keys under HKCU\Software\Microsoft\Office, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObdeTec.Tests
{
    public class RegistryModFormTests : IDisposable
    {
        /// <summary>
        /// The four version keys the tests seed, read and clear; their order here has no effect on
        /// cleanup.
        /// </summary>
        private static readonly string[] Versions = { "9.0", "10.0", "11.0", "12.0" };

        public RegistryModFormTests()
        {
            ClearSecurityKeys();
        }

        public void Dispose()
        {
            ClearSecurityKeys();
        }

        private static string SecurityKey(string version)
        {
            return @"Software\Microsoft\Office\" + version + @"\Outlook\Security";
        }

        private static void ClearSecurityKeys()
        {
            foreach (string version in Versions)
            {
                // Passing false makes a missing key a no-op instead of an exception, so keys that
                // were never seeded clear without error.
                Registry.CurrentUser.DeleteSubKeyTree(SecurityKey(version), false);
            }
        }

        // Creates the version's Security key, with Level1Remove set when a value is given.
        private static void Seed(string version, string level1Remove)
        {
            // A null value still leaves an existing key with no Level1Remove, which the save test
            // uses as a version that exists but stores nothing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SecurityKey(version)))
            {
                if (level1Remove != null)
                {
                    key.SetValue("Level1Remove", level1Remove);
                }
            }
        }

        private static string ReadLevel1Remove(string version)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SecurityKey(version)))
            {
                // Null comes back both when the key is absent and when it has no Level1Remove
                // value.
                return key == null ? null : (string)key.GetValue("Level1Remove");
            }
        }

        private static RegistryModForm OpenForm()
        {
            RegistryModForm form = new RegistryModForm();
            // Showing the form, not only constructing it, creates its handle and fires Load before
            // any list is read.
            form.Show();
            return form;
        }

        private static ListBox Box(Form form, string name)
        {
            // Only direct children are searched by Name; an unknown name gives null, which the
            // cast lets through.
            return (ListBox)form.Controls[name];
        }

        private static string[] Items(ListBox box)
        {
            // Items become strings in list order, so Assert.Equal compares the visible text
            // position by position.
            return box.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        private static void Click(Form form, string name)
        {
            ((Button)form.Controls[name]).PerformClick();
        }

        private static object CallPrivate(Form form, string method, params object[] args)
        {
            // A wrong name makes GetMethod return null; an exception inside the called method
            // arrives wrapped in TargetInvocationException.
            return typeof(RegistryModForm)
                .GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, args);
        }

        [Fact]
        public void StartMovesTheStoredExtensionsToTheAllowedList()
        {
            Seed("12.0", ".exe;.bat;");
            using (RegistryModForm form = OpenForm())
            {
                Assert.Equal("ObdeTec", form.Text);
                Assert.False(string.IsNullOrEmpty(form.Controls["label1"].Text));
                // The trailing semicolon in ".exe;.bat;" adds no empty entry: exactly two items
                // appear, in stored order.
                Assert.Equal(new[] { ".exe", ".bat" }, Items(Box(form, "listBox2")));
                Assert.Contains(".ade", Items(Box(form, "listBox1")));
                Assert.DoesNotContain(".exe", Items(Box(form, "listBox1")));
                Assert.DoesNotContain(".bat", Items(Box(form, "listBox1")));
            }
        }

        [Theory]
        // The newest non-blank version wins; older ones are not merged in.
        [InlineData(" ", ".exe;", ".bat;", null, new[] { ".exe" })]
        [InlineData(null, null, null, ".cmd;", new[] { ".cmd" })]
        // An extension outside the built-in list, or in another case, is dropped.
        [InlineData(".EXE;.foo;.bat;", null, null, null, new[] { ".bat" })]
        [InlineData(null, null, null, null, new string[0])]
        public void StartReadsTheNewestNonBlankVersionAndKeepsOnlyKnownExtensions(
            string v12, string v11, string v10, string v9, string[] allowed)
        {
            // Each row runs from newest to oldest, and a null seeds the key without a value.
            Seed("12.0", v12);
            Seed("11.0", v11);
            Seed("10.0", v10);
            Seed("9.0", v9);
            using (RegistryModForm form = OpenForm())
            {
                Assert.Equal(allowed, Items(Box(form, "listBox2")));
                // The two lists always hold 84 between them; for example, one allowed extension
                // leaves 83 blocked.
                Assert.Equal(84 - allowed.Length, Box(form, "listBox1").Items.Count);
            }
        }

        [Fact]
        public void ArrowsMoveTheSelectedExtensionAndDoNothingWithoutSelection()
        {
            using (RegistryModForm form = OpenForm())
            {
                ListBox blocked = Box(form, "listBox1");
                ListBox allowed = Box(form, "listBox2");
                blocked.SelectedItem = ".bat";
                Click(form, "button1");
                Assert.Equal(new[] { ".bat" }, Items(allowed));
                Assert.DoesNotContain(".bat", Items(blocked));

                allowed.SelectedItem = ".bat";
                Click(form, "button2");
                Assert.Empty(allowed.Items);
                // An extension moved back is appended to the end of listBox1, not returned to its
                // earlier place, and stays selected.
                Assert.Equal(".bat", blocked.Items[blocked.Items.Count - 1]);
                Assert.Equal(".bat", blocked.SelectedItem);

                blocked.ClearSelected();
                // With nothing selected in either list, both clicks leave the lists unchanged:
                // none allowed, 84 blocked.
                Click(form, "button1");
                Click(form, "button2");
                Assert.Empty(allowed.Items);
                Assert.Equal(84, blocked.Items.Count);
            }
        }

        [Fact]
        public void SaveWritesTheAllowedListToExistingVersionsOnlyAndCloses()
        {
            Seed("9.0", null);
            Seed("12.0", ".exe;");
            RegistryModForm form = OpenForm();
            Box(form, "listBox1").SelectedItem = ".bat";
            Click(form, "button1");

            // The allowed list is joined with a semicolon after each item and written only to keys
            // that already exist, so 9.0 and 12.0 get ".exe;.bat;". The form closes itself, which
            // is why no using block disposes it.
            CallPrivate(form, "ModifyRegistry");

            Assert.Equal(".exe;.bat;", ReadLevel1Remove("9.0"));
            Assert.Equal(".exe;.bat;", ReadLevel1Remove("12.0"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(SecurityKey("10.0")));
            Assert.Null(Registry.CurrentUser.OpenSubKey(SecurityKey("11.0")));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void BackupWritesANewRegFileWithEveryVersionNewestFirst()
        {
            Seed("11.0", ".exe;.bat;");
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "old content");
            try
            {
                using (RegistryModForm form = OpenForm())
                {
                    // The existing "old content" must be replaced, not appended to, for the final
                    // comparison to pass.
                    Assert.True((bool)CallPrivate(form, "BackupRegistryForThisProgram", file));
                    // A file that cannot be created fails the backup instead of throwing.
                    string unwritable = Path.Combine(file + ".missing", "backup.reg");
                    Assert.False((bool)CallPrivate(form, "BackupRegistryForThisProgram", unwritable));
                }
                // Each version, from 12.0 down, gets a blank line, its section header, its
                // Level1Remove value and another blank line; versions never seeded are still
                // written, with an empty value.
                string section = "[HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{0}\\Outlook\\Security]";
                string[] expected =
                {
                    "REGEDIT4",
                    "", string.Format(section, "12.0"), "\"Level1Remove\"=\"\"", "",
                    "", string.Format(section, "11.0"), "\"Level1Remove\"=\".exe;.bat;\"", "",
                    "", string.Format(section, "10.0"), "\"Level1Remove\"=\"\"", "",
                    "", string.Format(section, "9.0"), "\"Level1Remove\"=\"\"", "",
                };
                Assert.Equal(expected, File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            RegistryModForm form = OpenForm();
            // Closing a form shown without ShowDialog disposes it, which IsDisposed confirms.
            Click(form, "buttonExit");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AboutShowsTheAssemblyVersionAndOkClosesIt()
        {
            using (RegistryModForm form = OpenForm())
            {
                string shown = null;
                bool okClosed = true;
                // A Windows Forms timer ticks on the UI thread, so its handler runs inside the
                // About box's modal loop.
                Timer timer = new Timer { Interval = 100 };
                // The About box is modal, so it is read and closed from inside its own loop; one still
                // open a tick after OK is closed here, so that the test fails rather than hangs.
                timer.Tick += (sender, e) =>
                {
                    AboutBox1 about = Application.OpenForms.OfType<AboutBox1>().FirstOrDefault();
                    // Ticks before the About box is visible do nothing.
                    if (about == null || !about.Visible) { return; }
                    // Shown already set means OK was clicked once and the box is still open; the
                    // failure is recorded and the box is closed.
                    if (shown != null) { okClosed = false; about.Close(); return; }
                    shown = about.Controls["labelVersion"].Text;
                    ((Button)about.Controls["okButton"]).PerformClick();
                };
                timer.Start();
                Click(form, "buttonAbout");
                // Click returns only once the About box has closed.
                timer.Dispose();

                // The expected text is built the same way AboutBox1 builds its version label.
                Assert.Equal("Version " + typeof(AboutBox1).Assembly.GetName().Version, shown);
                Assert.True(okClosed);
            }
        }
    }
}
