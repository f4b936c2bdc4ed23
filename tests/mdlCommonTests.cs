/*
 * Runs mdlCommon against the real registry and real temp folders: each test writes the registry
 * values a subject would have, calls Main, ReadRegistry or GetOldXamDataDir, then checks the
 * shared strctMySubject, the option check boxes and what was saved under HKEY_LOCAL_MACHINE's
 * XAM2010 key. Message boxes and the option window block the call under test, so a Windows Forms
 * timer answers them while it waits. All tests share mdlCommon's static state and the same keys,
 * so parallel runs are turned off, and every test clears the keys and its folder both before and
 * after it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebUpdateE.Tests
{
    public class mdlCommonTests : IDisposable
    {
        private const string SUBJECT = "WebUpdateETestSubject";
        private const string ROOT = @"SOFTWARE\LANRILOR\";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder under the
        /// temp path.
        /// </summary>
        private readonly string m_sDataRoot = Path.Combine(Path.GetTempPath(), "WebUpdateETests-" + Guid.NewGuid().ToString("N"));

        public mdlCommonTests()
        {
            // Clears keys that an earlier run may have left behind if it stopped before its own
            // Dispose.
            Dispose();
            Directory.CreateDirectory(m_sDataRoot);
            // A fresh MY_SUBJECT keeps values set by an earlier test from reaching this one.
            mdlCommon.strctMySubject = new mdlCommon.MY_SUBJECT();
            mdlCommon.strctMySubject.sSubjectNameEN = SUBJECT;
        }

        public void Dispose()
        {
            for (var iEdition = 2002; iEdition <= 2010; iEdition++)
            {
                // Passing false makes a missing key a no-op, so this also works on a clean
                // machine.
                Registry.LocalMachine.DeleteSubKeyTree(ROOT + "XAM" + iEdition + @"\" + SUBJECT, false);
                Registry.CurrentUser.DeleteSubKeyTree(ROOT + "XAM" + iEdition + @"\" + SUBJECT, false);
            }
            if (Directory.Exists(m_sDataRoot))
            {
                Directory.Delete(m_sDataRoot, true);
            }
        }

        private static void SetLocalMachine(string sEdition, string sName, string sValue)
        {
            // Registry.SetValue creates any missing keys on the way and stores the value as a
            // string.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + ROOT + sEdition + @"\" + SUBJECT, sName, sValue);
        }

        private static void SetCurrentUser(string sName, string sValue)
        {
            // Current-user values are always written under XAM2010.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + ROOT + @"XAM2010\" + SUBJECT, sName, sValue);
        }

        private static object GetSaved(string sName, string sSubKey = "")
        {
            // sSubKey must start with a backslash, as in @"\INFO"; null comes back when the key or
            // value is absent.
            return Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + ROOT + @"XAM2010\" + SUBJECT + sSubKey, sName, null);
        }

        private static void ReadRegistry()
        {
            // ReadRegistry is non-public and static, so it is invoked by reflection with no target
            // and no arguments.
            typeof(mdlCommon).GetMethod("ReadRegistry", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        private string NewDataDir(string sName)
        {
            return Directory.CreateDirectory(Path.Combine(m_sDataRoot, sName)).FullName;
        }

        // Answers every message box that opens with dlgAnswer; the list tells how many opened.
        // Once no box is open, the option window (a plain Form) is handed to onWindow.
        private static Timer Answer(DialogResult dlgAnswer, List<Form> lstBoxes, Action<Form> onWindow = null)
        {
            var tmrAnswer = new Timer { Interval = 200 };
            tmrAnswer.Tick += (sender, e) =>
            {
                var lstOpen = Application.OpenForms.Cast<Form>().ToList();
                // Every open form whose exact type is not Form counts as a message box; the option
                // window is a plain Form.
                var lstOpenBoxes = lstOpen.Where(frmOpen => frmOpen.GetType() != typeof(Form)).ToList();
                if (lstOpenBoxes.Count > 0)
                {
                    foreach (var frmBox in lstOpenBoxes)
                    {
                        lstBoxes.Add(frmBox);
                        // Setting DialogResult on a modal form closes it and returns that answer
                        // to the code that showed it.
                        frmBox.DialogResult = dlgAnswer;
                    }
                }
                else if (onWindow != null && lstOpen.Count > 0)
                {
                    onWindow(lstOpen[0]);
                    // Cleared so the window is handed over only once, even though the timer keeps
                    // ticking.
                    onWindow = null;
                }
            };
            tmrAnswer.Start();
            return tmrAnswer;
        }

        private static mdlCommon.SET_OPTION NewOption()
        {
            // Going through object means SetValue writes the instance that is returned; on a value
            // type, setting fields on an unboxed variable would change only a copy.
            object objOption = new mdlCommon.SET_OPTION();
            foreach (var fldBox in typeof(mdlCommon.SET_OPTION).GetFields())
            {
                // Each public field gets a new CheckBox, which assumes every public field is
                // CheckBox-typed; any other field type makes SetValue throw.
                fldBox.SetValue(objOption, new CheckBox());
            }
            return (mdlCommon.SET_OPTION)objOption;
        }

        [Fact]
        public void Main_LoadsTheSubjectAndCarriesOverIntoTheYearBoxes()
        {
            var sDir2003 = NewDataDir("2003");
            // The install folder is registered under XAM2005 and the 2003 data folder exists
            // there, so Main is expected to carry it over into XAM2010.
            SetLocalMachine("XAM2005", "InstallDir", m_sDataRoot);
            SetLocalMachine("XAM2005", "DataDir03", sDir2003);
            SetCurrentUser("UserLevel", "admin");
            SetCurrentUser("Select01", "true");
            var lstBoxes = new List<Form>();
            var lstTicked = new List<string>();
            var tmrAnswer = Answer(DialogResult.Yes, lstBoxes, frmWindow =>
            {
                lstTicked.AddRange(frmWindow.Controls.OfType<CheckBox>().Where(chkYear => chkYear.Checked).Select(chkYear => chkYear.Text));
                frmWindow.Close();
            });

            mdlCommon.Main(new[] { SUBJECT, "テスト" });
            // Main returns only after the window is closed, so the timer is stopped only after
            // that.
            tmrAnswer.Stop();

            Assert.Single(lstBoxes);
            // 2001 comes from Select01; 2003 comes from the carried-over folder.
            Assert.Equal(new[] { "2001", "2003" }, lstTicked);
            Assert.Equal(sDir2003, GetSaved("DataDir03"));
            Assert.NotNull(GetSaved("INSTDATE", @"\INFO"));
        }

        [Fact]
        public void ReadRegistry_WritesAMissingInstallDateBackAndReadsItNextTime()
        {
            ReadRegistry();
            var sStored = (string)GetSaved("INSTDATE", @"\INFO");
            Assert.Equal(mdlCommon.strctMySubject.dtInstallDate.ToString(mdlCommon.FORMAT_DATETIME), sStored);

            mdlCommon.strctMySubject.dtInstallDate = DateTime.MinValue;
            // If FORMAT_DATETIME shows seconds, a newly made date would differ from the stored
            // text, so a match shows it was read back.
            System.Threading.Thread.Sleep(1100);
            ReadRegistry();

            Assert.Equal(sStored, mdlCommon.strctMySubject.dtInstallDate.ToString(mdlCommon.FORMAT_DATETIME));
            Assert.Equal(sStored, GetSaved("INSTDATE", @"\INFO"));
        }

        [Fact]
        public void ReadRegistry_AppliesTheValueRules()
        {
            // Traced rules: "TRUE" sets b2003 true, "yes" leaves b2004 false, and an empty
            // IndexSelect becomes "Normal".
            SetCurrentUser("Select03", "TRUE");
            SetCurrentUser("Select04", "yes");
            SetCurrentUser("IndexSelect", "");
            SetLocalMachine("XAM2010", "DataDir05", Path.Combine(m_sDataRoot, "missing"));
            SetLocalMachine("XAM2010", "DataDir06", NewDataDir("2006"));
            // Both flags start false, so a true afterwards can only come from ReadRegistry finding
            // DataDir05 missing.
            mdlCommon.pb_bRefNone2005 = false;
            mdlCommon.pb_bRefNone2006 = false;

            ReadRegistry();

            Assert.True(mdlCommon.strctMySubject.b2003);
            Assert.False(mdlCommon.strctMySubject.b2004);
            Assert.Equal("Normal", mdlCommon.strctMySubject.sZenbunKensakuPreView);
            // The path is kept even though its folder doesn't exist.
            Assert.Equal(Path.Combine(m_sDataRoot, "missing"), mdlCommon.strctMySubject.sDataDir[5]);
            Assert.True(mdlCommon.pb_bRefNone2005);
            Assert.False(mdlCommon.pb_bRefNone2006);
        }

        [Fact]
        public void GetOldXamDataDir_SavesAndTicksOnlyExistingFolders()
        {
            var sDir2003 = NewDataDir("2003");
            SetLocalMachine("XAM2005", "InstallDir", m_sDataRoot);
            SetLocalMachine("XAM2005", "DataDir03", sDir2003);
            // Points at a folder that is never created, so it must be neither saved nor ticked.
            SetLocalMachine("XAM2007", "DataDir06", Path.Combine(m_sDataRoot, "missing"));
            // Capitalised here but lower-case elsewhere, so the check covers both spellings.
            mdlCommon.strctMySubject.sUserLevel = "Admin";
            var typOption = NewOption();
            var lstBoxes = new List<Form>();
            var tmrAnswer = Answer(DialogResult.Yes, lstBoxes);

            Assert.True(mdlCommon.GetOldXamDataDir(ref typOption));
            tmrAnswer.Stop();

            Assert.Single(lstBoxes);
            Assert.Equal(sDir2003, GetSaved("DataDir03"));
            Assert.True(typOption.chk2003.Checked);
            Assert.True(mdlCommon.strctMySubject.b2003);
            Assert.Null(GetSaved("DataDir06"));
            Assert.False(typOption.chk2006.Checked);
            Assert.False(mdlCommon.strctMySubject.b2006);
        }

        [Fact]
        public void GetOldXamDataDir_SavesNothingWhenDeclinedOrNotAdmin()
        {
            SetLocalMachine("XAM2009", "InstallDir", m_sDataRoot);
            SetLocalMachine("XAM2009", "DataDir09", NewDataDir("2009"));
            // One typOption is reused in both passes, so chk2009 must still be unticked after the
            // second.
            var typOption = NewOption();

            foreach (var sLevel in new[] { "admin", "normal" })
            {
                mdlCommon.strctMySubject.sUserLevel = sLevel;
                var lstBoxes = new List<Form>();
                var tmrAnswer = Answer(DialogResult.No, lstBoxes);

                Assert.True(mdlCommon.GetOldXamDataDir(ref typOption));
                tmrAnswer.Stop();

                // Only an admin is asked; answering No still saves nothing, and a normal user sees
                // no box at all.
                Assert.Equal(sLevel == "admin" ? 1 : 0, lstBoxes.Count);
                Assert.Null(GetSaved("DataDir09"));
                Assert.False(typOption.chk2009.Checked);
            }
        }
    }
}
