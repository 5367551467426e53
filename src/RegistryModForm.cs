/*
 * Edits the semicolon-separated Level1Remove string value under a versioned Security key in the
 * current user's registry, using two list boxes: extensions in the left box are left out of the
 * value, and those in the right box are written into it. On construction the fixed extension list
 * is filled, then the value is read from the newest of four version numbers that holds a non-empty
 * value, and each matching entry moves to the right. Saving runs a fixed chain: a Yes/No prompt,
 * an optional backup to a .reg text file, then a write to every version whose key exists, after
 * which the form closes. The static _RegistryKeyPart2 holds the version that GetRegistryValue
 * reads, so the loader and the backup set it before each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace BranoTec
{
    public partial class RegistryModForm : Form
    {
        /// <summary>
        /// The full path is Part0 + Part1 + version + Part3. Registry.GetValue and
        /// Registry.SetValue need the root name in Part0, while OpenSubKey calls on
        /// Registry.CurrentUser use the path without it.
        /// </summary>
        private const string _RegistryKeyPart0 = "HKEY_CURRENT_USER\\";
        private const string _RegistryKeyPart1 = "Software\\Microsoft\\Office\\";
        private const string _RegistryKeyPart3 = "\\Outlook\\Security";
        /// <summary>
        /// Shared mutable version segment, read by GetRegistryValue. After loading it holds the
        /// version where a value was found, or "9.0"; after a backup it holds "9.0".
        /// </summary>
        private static string _RegistryKeyPart2 = "";

        public RegistryModForm()
        {
            // The controls must exist before the list is filled, and the list must be full before
            // loading, because loading moves items out of listBox1 by matching them.
            InitializeComponent();
            LoadListBox();
            LoadDataFromRegistry();
        }

        /// <summary>
        /// Fills the left box with the fixed extension set. These are the only entries the loader
        /// can recognise in the stored value.
        /// </summary>
        private void LoadListBox()
        {
            listBox1.Items.Add(".ade");
            listBox1.Items.Add(".adp");
            listBox1.Items.Add(".app");
            listBox1.Items.Add(".asp");
            listBox1.Items.Add(".bas");
            listBox1.Items.Add(".bat");
            listBox1.Items.Add(".cer");
            listBox1.Items.Add(".chm");
            listBox1.Items.Add(".cmd");
            listBox1.Items.Add(".com");
            listBox1.Items.Add(".cpl");
            listBox1.Items.Add(".crt");
            listBox1.Items.Add(".csh");
            listBox1.Items.Add(".der");
            listBox1.Items.Add(".exe");
            listBox1.Items.Add(".fxp");
            listBox1.Items.Add(".gadget");
            listBox1.Items.Add(".hlp");
            listBox1.Items.Add(".hta");
            listBox1.Items.Add(".inf");
            listBox1.Items.Add(".ins");
            listBox1.Items.Add(".isp");
            listBox1.Items.Add(".its");
            listBox1.Items.Add(".js");
            listBox1.Items.Add(".jse");
            listBox1.Items.Add(".ksh");
            listBox1.Items.Add(".lnk");
            listBox1.Items.Add(".mad");
            listBox1.Items.Add(".maf");
            listBox1.Items.Add(".mag");
            listBox1.Items.Add(".mam");
            listBox1.Items.Add(".maq");
            listBox1.Items.Add(".mar");
            listBox1.Items.Add(".mas");
            listBox1.Items.Add(".mat");
            listBox1.Items.Add(".mau");
            listBox1.Items.Add(".mav");
            listBox1.Items.Add(".maw");
            listBox1.Items.Add(".mda");
            listBox1.Items.Add(".mdb");
            listBox1.Items.Add(".mde");
            listBox1.Items.Add(".mdt");
            listBox1.Items.Add(".mdw");
            listBox1.Items.Add(".mdz");
            listBox1.Items.Add(".msc");
            listBox1.Items.Add(".msh");
            listBox1.Items.Add(".msh1");
            listBox1.Items.Add(".msh2");
            listBox1.Items.Add(".msh1xml");
            listBox1.Items.Add(".msh2xml");
            listBox1.Items.Add(".msi");
            listBox1.Items.Add(".msp");
            listBox1.Items.Add(".mst");
            listBox1.Items.Add(".ops");
            listBox1.Items.Add(".pcd");
            listBox1.Items.Add(".pif");
            listBox1.Items.Add(".plg");
            listBox1.Items.Add(".prf");
            listBox1.Items.Add(".prg");
            listBox1.Items.Add(".pst");
            listBox1.Items.Add(".reg");
            listBox1.Items.Add(".scf");
            listBox1.Items.Add(".scr");
            listBox1.Items.Add(".sct");
            listBox1.Items.Add(".shb");
            listBox1.Items.Add(".shs");
            listBox1.Items.Add(".ps1");
            listBox1.Items.Add(".ps1xml");
            listBox1.Items.Add(".ps2");
            listBox1.Items.Add(".ps2xml");
            listBox1.Items.Add(".psc1");
            listBox1.Items.Add(".psc2");
            listBox1.Items.Add(".tmp");
            listBox1.Items.Add(".url");
            listBox1.Items.Add(".vb");
            listBox1.Items.Add(".vbe");
            listBox1.Items.Add(".vbs");
            listBox1.Items.Add(".vsmacros");
            listBox1.Items.Add(".vsw");
            listBox1.Items.Add(".ws");
            listBox1.Items.Add(".wsc");
            listBox1.Items.Add(".wsf");
            listBox1.Items.Add(".wsh");
            listBox1.Items.Add(".xnk");
        }

        private void LoadDataFromRegistry()
        {
            // Versions are tried from newest to oldest, and the search stops at the first
            // non-empty value. If all four are empty, RegVal stays "" and _RegistryKeyPart2 ends
            // as "9.0".
            _RegistryKeyPart2 = "12.0";
            string RegVal = GetRegistryValue("Level1Remove", "");
            //if blank, try the next older version
            if (String.IsNullOrEmpty(RegVal.Trim()))
            {
                _RegistryKeyPart2 = "11.0";
                RegVal = GetRegistryValue("Level1Remove", "");
            }
            if (String.IsNullOrEmpty(RegVal.Trim()))
            {
                _RegistryKeyPart2 = "10.0";
                RegVal = GetRegistryValue("Level1Remove", "");
            }
            if (String.IsNullOrEmpty(RegVal.Trim()))
            {
                _RegistryKeyPart2 = "9.0";
                RegVal = GetRegistryValue("Level1Remove", "");
            }
            // For example, ".exe;.bat;" splits into ".exe", ".bat" and a trailing "", and the
            // empty piece is skipped below.
            string[] list = RegVal.Split(';');
            string s;
            int iCount, i;
            foreach (string str in list)
            {
                if (!String.IsNullOrEmpty(str.Trim()))
                {
                    // The count is taken for each entry because moves shrink listBox1. The break
                    // after a match keeps the loop from indexing past the new end.
                    iCount = listBox1.Items.Count;
                    for (i = 0; i <= iCount - 1; i++)
                    {
                        s = listBox1.Items[i].ToString();
                        // This is a case-sensitive match of the trimmed entry against the built-in
                        // list. A stored extension that is not listed, or differs only in case, is
                        // dropped from both boxes, and the next save does not write it back.
                        if (s == str.Trim())
                        {
                            listBox1.Items.Remove(s);
                            listBox2.Items.Add(s);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads from whichever version _RegistryKeyPart2 holds at call time. Registry.GetValue
        /// returns null when the key is missing, and the ?? turns that into DefaultValue, so
        /// callers get a string in both the missing-key and missing-value cases.
        /// </summary>
        public static String GetRegistryValue(string KeyName, string DefaultValue)
        {
            return (string)Registry.GetValue(
              _RegistryKeyPart0 + _RegistryKeyPart1 + _RegistryKeyPart2 + _RegistryKeyPart3,
                KeyName, DefaultValue) ?? DefaultValue;
        }

        /// <summary>
        /// Unlike the getter, this takes the version explicitly, so it does not depend on
        /// _RegistryKeyPart2. Registry.SetValue creates the key or value if absent and stores a
        /// string.
        /// </summary>
        public static void SetRegistryValue(
            string OutlookVersion,
            string KeyName,
            string Value)
        {
            Registry.SetValue(
                _RegistryKeyPart0 + _RegistryKeyPart1 + OutlookVersion + _RegistryKeyPart3,
                KeyName, Value);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null)
            {
                return;
            }
            // Guards against a duplicate entry in the right box.
            if (listBox2.Items.Contains(listBox1.SelectedItem)) { return; }
            string s = listBox1.SelectedItem.ToString();
            listBox1.Items.Remove(s);
            listBox2.Items.Add(s);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (listBox2.SelectedItem == null)
            {
                return;
            }
            if (listBox1.Items.Contains(listBox2.SelectedItem)) { return; }
            string s = listBox2.SelectedItem.ToString();
            listBox2.Items.Remove(s);
            listBox1.Items.Add(s);
            // The moved item is appended at the end, so it loses its original position, and it
            // becomes the selection.
            listBox1.SelectedIndex = listBox1.Items.Count - 1;
        }

        /// <summary>
        /// Deleting first makes the first BackupRegistry call see no file and write the REGEDIT4
        /// header. The three later calls then append. A section is written for all four versions,
        /// even those whose key is absent, with an empty value in that case.
        /// </summary>
        private bool BackupRegistryForThisProgram(string BackupToFileName)
        {
            bool bRetVal = false;
            //always delete first;
            if (File.Exists(BackupToFileName))
            {
                // A file that is locked or may not be deleted fails the backup instead of crashing.
                try { File.Delete(BackupToFileName); }
                catch (IOException) { return false; }
                catch (UnauthorizedAccessException) { return false; }
            }
            RegistryKey KeyPath = Registry.CurrentUser;
            string BackupKeyOnly = "Level1Remove";// "HKEY_CURRENT_USER\Software\Microsoft\Office\9.0\Outlook\Security\Level1Remove"
                                          
            // _FullRegistryKey gives the section header, and _RegistryKeyPart2 gives the version
            // GetRegistryValue reads inside BackupRegistry, so both must be set before each call.
            _RegistryKeyPart2 = "12.0";
            _FullRegistryKey = _RegistryKeyPart1 + _RegistryKeyPart2 + _RegistryKeyPart3;
            bRetVal = BackupRegistry(BackupToFileName, KeyPath, BackupKeyOnly);

            _RegistryKeyPart2 = "11.0";
            _FullRegistryKey = _RegistryKeyPart1 + _RegistryKeyPart2 + _RegistryKeyPart3;
            bRetVal = BackupRegistry(BackupToFileName, KeyPath, BackupKeyOnly);

            _RegistryKeyPart2 = "10.0";
            _FullRegistryKey = _RegistryKeyPart1 + _RegistryKeyPart2 + _RegistryKeyPart3;
            bRetVal = BackupRegistry(BackupToFileName, KeyPath, BackupKeyOnly);

            _RegistryKeyPart2 = "9.0";
            _FullRegistryKey = _RegistryKeyPart1 + _RegistryKeyPart2 + _RegistryKeyPart3;
            bRetVal = BackupRegistry(BackupToFileName, KeyPath, BackupKeyOnly);
            // Each call's result replaces the one before, so the returned value is the result of
            // the "9.0" write.
            return bRetVal;
        }

        private bool ModifyRegistry()
        {
            //HKEY_CURRENT_USER\\
            //The long version
            //Software\\Microsoft\\Office\\9.0\\Outlook\\Security
            //The shortened version
            //9.0

            string value = "";
            int iCount, i;

            // Each item is followed by a separator, so ".exe" and ".bat" give ".exe;.bat;". An
            // empty right box writes "".
            iCount = listBox2.Items.Count;
            for (i = 0; i <= iCount - 1; i++)
            {
                value += listBox2.Items[i].ToString() + ";";
            }
            RegistryKey KeyPath = Registry.CurrentUser;
            string key;

            key = "9.0";
            // The key is opened read-only and closed at once, only to test that it exists.
            // Versions without a Security key are not created.
            RegistryKey oKey = KeyPath.OpenSubKey(_RegistryKeyPart1 + key + _RegistryKeyPart3);
            if (oKey != null)
            {
                oKey.Close();
                SetRegistryValue(key, "Level1Remove", value);
            }

            key = "10.0";
            oKey = KeyPath.OpenSubKey(_RegistryKeyPart1 + key + _RegistryKeyPart3);
            if (oKey != null)
            {
                oKey.Close();
                SetRegistryValue(key, "Level1Remove", value);
            }

            key = "11.0";
            oKey = KeyPath.OpenSubKey(_RegistryKeyPart1 + key + _RegistryKeyPart3);
            if (oKey != null)
            {
                oKey.Close();
                SetRegistryValue(key, "Level1Remove", value);
            }

            key = "12.0";
            oKey = KeyPath.OpenSubKey(_RegistryKeyPart1 + key + _RegistryKeyPart3);
            if (oKey != null)
            {
                oKey.Close();
                SetRegistryValue(key, "Level1Remove", value);
            }

            // Saving closes the form, and the method returns true whatever was written.
            Close();
            return true;
        }

        private bool AcceptDisclaimer()
        {
            DialogResult dr = MessageBox.Show("Sample Vendor Co. cannot be held liable for any problems or damages incurred as a result of making these registry changes.  Full license information is available at http://www.vendor-site.example/license.html.  Click YES to continue if you accept the terms of this license.",
                "Sample Vendor Co. NOT LIABLE",
                MessageBoxButtons.YesNo);
            // Any answer other than Yes counts as a refusal.
            if (dr == DialogResult.Yes) { return true; }
            return false;
        }

        /// <summary>
        /// Returns true when the user declines a backup, when the backup succeeds, or when it fails
        /// and the user chooses to continue. It returns false when no file is chosen or the user
        /// stops after a failure.
        /// </summary>
        private bool BackupRegistryIfDesired()
        {
            string BackupToFileName = "";
            bool bRetVal = false;
            //CONFIRM THAT THEY WANT TO BACKUP THE REGISTRY
            bRetVal = UserWantsToBackupRegistry();
            if (bRetVal)
            {
                //GET FOLDER AND FILE
                BackupToFileName = FolderAndFileToBackup().Trim();
                // FolderAndFileToBackup returns "" on Cancel, so an empty name means the user
                // cancelled.
                if (String.IsNullOrEmpty(BackupToFileName))
                {
                    MessageBox.Show("Registry backup cancelled.  No file selected.  No changes made to the registry.");
                    return false;
                }
                //DO THE BACKUP
                if (!(BackupRegistryForThisProgram(BackupToFileName)))
                {
                    //WOULD YOU LIKE TO CONTINUE THE OPERATION?
                    DialogResult dr = MessageBox.Show("Unable to export the registry keys.  Do you want to continue with the registry modification?", "Confirm modifications", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool UserWantsToBackupRegistry()
        {
            DialogResult dr = MessageBox.Show("Would you like to backup existing registry values before making the change?", "Confirm backup", MessageBoxButtons.YesNo);
            if (dr == DialogResult.No) { return false; }
            return true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // change the registry
            if (AcceptDisclaimer())
            {
                // The write happens only after the prompt is accepted and the backup step does not
                // stop it.
                bool bRetVal = BackupRegistryIfDesired();
                if (bRetVal)
                {
                    //DO IT
                    ModifyRegistry();
                }
            }
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            //show version
            AboutBox1 about = new AboutBox1();
            // The dialog is modal, so this form waits until it closes.
            about.ShowDialog();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private bool BackupRegistry(string BackupToFileName, RegistryKey rootKey, string SingleValue)
        {
            bool fileExists = File.Exists(BackupToFileName);
            // The writer opens in append mode. Whether the header is needed is decided from
            // fileExists, which is checked before the StreamWriter creates the file.
            // A file that cannot be created or written returns false, so the caller can ask
            // whether to go on without a backup.
            try
            {
                // Both branches close the writer before returning.
                TextWriter us = new StreamWriter(BackupToFileName, true);
                if (!fileExists)
                {
                    //brand new file
                    WriteRegistryFileHeader(us);
                }
                RegistryKey reg;
                // With a value name, only that one value is written, as a quoted string taken from
                // the version currently in _RegistryKeyPart2. An empty name dumps the whole key
                // under _FullRegistryKey instead.
                if (!String.IsNullOrEmpty(SingleValue))
                {
                    us.WriteLine("");
                    us.WriteLine("[" + rootKey.Name + "\\" + _FullRegistryKey + "]");
                    us.WriteLine("\"" + SingleValue + "\"=\"" + GetRegistryValue(SingleValue, "") + "\"");
                    us.WriteLine("");
                    us.Close();
                }
                else
                {
                    // Walks the whole key tree through EnumerateRegKey.
                    reg = rootKey.OpenSubKey(_FullRegistryKey);
                    WriteRegistryFileKey(us, reg);
                    us.WriteLine("");
                    us.Close();
                }
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
            return true;
        }

        /// <summary>
        /// This first line marks the file as a registry export; later sections are appended below
        /// it.
        /// </summary>
        private static void WriteRegistryFileHeader(TextWriter tw)
        {
            tw.WriteLine("REGEDIT4");
        }

        private void WriteRegistryFileKey(TextWriter tw, RegistryKey hk)
        {
            EnumerateRegKey(tw, hk);
        }

        private void EnumerateRegKey(TextWriter tw, RegistryKey REG_KEY)
        {
            tw.WriteLine("");
            // A RegistryKey's ToString gives its full name, including the root, which serves as
            // the section header.
            tw.WriteLine("[" + REG_KEY + "]");
            string value, hex;
            byte[] data;
            RegistryKey subReg;

            foreach (string valueName in REG_KEY.GetValueNames())
            {
                // String values are written quoted. Other kinds are mapped below, and any kind
                // without a case is written as a name followed by "=" with nothing after it.
                if (REG_KEY.GetValueKind(valueName) != RegistryValueKind.String)
                {
                    value = "";
                    switch (REG_KEY.GetValueKind(valueName).ToString().ToLower())
                    {
                        case "qword":// Not used for now... not even sure how to handle it
                        case "multistring":
                        case "expandstring":
                        default:
                            break;
                        case "dword":
                            // Values are padded to eight hex digits, so 255 becomes "FF", then
                            // "000000FF", then "dword:000000FF". A negative int already formats to
                            // eight digits in two's complement.
                            hex = Convert.ToInt32(REG_KEY.GetValue(valueName)).ToString("X");
                            while (hex.Length < 8)
                            {
                                hex = "0" + hex;
                            }
                            value = "dword:" + hex;
                            break;
                        case "binary":
                            value = "hex:";
                            data = (byte[])REG_KEY.GetValue(valueName);
                            for (int i = 0; i < data.Length; i++)
                            {
                                // Bytes {0x01, 0xAB} build "hex:01,AB,", and the Substring below
                                // drops the trailing comma to give "hex:01,AB".
                                value += string.Format("{0:X2},", data[i]);
                            }
                            value = value.Substring(0, value.Length - 1);
                            break;
                    }
                    tw.WriteLine("\"" + valueName + "\"=" + value);
                }
                else
                {
                    tw.WriteLine("\"" + valueName + "\"=\"" + REG_KEY.GetValue(valueName) + "\"");
                }
            }
            {
                // Subkeys are handled depth-first after the key's own values, so each child
                // section follows its parent's values in the file.
                string[] names = REG_KEY.GetSubKeyNames();
                foreach (string k in names)
                {
                    subReg = REG_KEY.OpenSubKey(k);
                    EnumerateRegKey(tw, subReg);
                }
            }
        }

        private string FolderAndFileToBackup()
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // DefaultExt adds ".reg" when the user types a name without an extension.
            saveFileDialog1.DefaultExt = ".reg";
            saveFileDialog1.Filter = "Registration Files (*.reg)|*.reg";
            if (DialogResult.OK == saveFileDialog1.ShowDialog())
            {
                if (String.IsNullOrEmpty(saveFileDialog1.FileName))
                {
                    return "";
                }
                else
                {
                    return saveFileDialog1.FileName;
                }
            }
            // Cancel or any result other than OK returns "", which the caller treats as no file
            // chosen.
            return "";
        }
    }
}
