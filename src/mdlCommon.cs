/*
 * Loads the per-subject settings of the program from the registry into shared static fields,
 * builds a window of year check boxes from them, and batches registry writes. Main sets the
 * subject's English name first, because ReadRegistry and SetRegValueUAC build every per-subject
 * key path from strctMySubject.sSubjectNameEN. ReadRegistry then fills strctMySubject and the pb_
 * fields, and Main reads the SelectNN flags back out of them to set the boxes. Registry writes go
 * through the list kept by SetRegValueUAC: callers clear it, add values, write them all in one
 * pass, and clear it again, as ReadRegistry does for the install date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace WebUpdateE
{
    
    internal sealed partial class mdlCommon
    {
        /// <summary>
        /// The settings of the current subject, filled by ReadRegistry.
        /// </summary>
        public struct MY_SUBJECT
        {
            /// <summary>
            /// Read from the shared product key without the subject name, so it does not depend on
            /// which subject is loaded.
            /// </summary>
            public string sInstallDirMain;
            public string sSubjectNameEN;
            public string sSubjectNameJP;
            public string sInitInstallDir;
            public string sDatabaseDir;
            public string sInitTempDir;
            /// <summary>
            /// Only the first character of sInitTempDir; see ReadRegistry.
            /// </summary>
            public string sInitTempDrive;
            /// <summary>
            /// Eleven entries, index 0 to 10, filled from DataDir00 to DataDir10; an entry is the
            /// empty string when its value is not set.
            /// </summary>
            public string[] sDataDir;
            public string sSourceDir;
            public string sDefTemplate;
            public string sZenbunKensakuPreView;
            public string sInstallFlag;
            /// <summary>
            /// b2000 to b2010 come from Select00 to Select10 under HKEY_CURRENT_USER and are true
            /// only when the stored text is "true" in any letter case.
            /// </summary>
            public bool b2000;
            public bool b2001;
            public bool b2002;
            public bool b2003;
            public bool b2004;
            public bool b2005;
            public bool b2006;
            public bool b2007;
            public bool b2008;
            public bool b2009;
            public bool b2010;
            public string sTestMakeOption;
            public string sTestMakeHistory;
            /// <summary>
            /// From TestMondaiOrder, read as a number, 0 when the value is empty.
            /// </summary>
            public int iTestMakeOrder;
            public string sTestOutPutInfo;
            public string sInitWpApp;
            /// <summary>
            /// From WebUpdateMode, 1 when the value is empty.
            /// </summary>
            public int iUpdateMode;
            public string sUpdateFile;
            public string sCompanyName;
            public string sProductName;
            public string sProductVersion;
            public string sUserName;
            public string sRegKey;
            public string sSerialKey;
            public string sUserLevel;
            /// <summary>
            /// Set to the time ReadRegistry ran when INSTDATE can't be converted to a date, and
            /// that time is then written back to the registry.
            /// </summary>
            public DateTime dtInstallDate;
            /// <summary>
            /// Unlike the SelectNN flags, these two default to true when their value is empty.
            /// </summary>
            public bool bEnableRegDialog;
            public bool bEnableNendoDialog;
        }

        /// <summary>
        /// The year boxes of the option window.
        /// </summary>
        public struct SET_OPTION
        {
            /// <summary>
            /// Ten boxes, 2000 to 2009; Main fills each from the matching b field of
            /// strctMySubject.
            /// </summary>
            public CheckBox chk2000;
            public CheckBox chk2001;
            public CheckBox chk2002;
            public CheckBox chk2003;
            public CheckBox chk2004;
            public CheckBox chk2005;
            public CheckBox chk2006;
            public CheckBox chk2007;
            public CheckBox chk2008;
            public CheckBox chk2009;
        }

        /// <summary>
        /// Layout of the text written to INSTDATE when the stored value can't be read: four-digit
        /// year first, 24-hour clock.
        /// </summary>
        public const string FORMAT_DATETIME = "yyyy/MM/dd HH:mm:ss";
        /// <summary>
        /// Title of the error message boxes.
        /// </summary>
        public const string MSGTTL_ERR = "エラー";

        /// <summary>
        /// Shared by every method here; ReadRegistry fills it after Main has set the two names.
        /// </summary>
        public static MY_SUBJECT strctMySubject;

        /// <summary>
        /// Proxy settings from the shared product key; ProxyPort is "80" when that value is
        /// missing.
        /// </summary>
        public static bool pb_bUseProxy;
        public static string pb_sProxyURL;
        public static string pb_sProxyPort;
        /// <summary>
        /// pb_bRefNone2000 to pb_bRefNone2010 are set to true by ReadRegistry when the matching
        /// DataDirNN path is not empty but no such folder exists.
        /// </summary>
        public static bool pb_bRefNone2000;
        public static bool pb_bRefNone2001;
        public static bool pb_bRefNone2002;
        public static bool pb_bRefNone2003;
        public static bool pb_bRefNone2004;
        public static bool pb_bRefNone2005;
        public static bool pb_bRefNone2006;
        public static bool pb_bRefNone2007;
        public static bool pb_bRefNone2008;
        public static bool pb_bRefNone2009;
        public static bool pb_bRefNone2010;

        // The values remembered by SetRegValueUAC until they are saved: key, value name, value.
        private static List<string[]> m_lstRegValue = new List<string[]>();

        /// <summary>
        /// Reads HKEY_LOCAL_MACHINE for install paths, proxy, data folders and product information,
        /// and HKEY_CURRENT_USER for the user's choices, giving each empty user value a default.
        /// sSubjectNameEN must be set before the call, because every key after the first four reads
        /// is built from it. Any exception stops the reading at that point. Fields read so far keep
        /// their new values and the rest keep what they had. A message with the error number and
        /// description is then shown.
        /// </summary>
        private static void ReadRegistry()
        {
            try
            {
                // The first four reads use the shared key, without the subject name.
                strctMySubject.sInstallDirMain = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010", "InstallDirMain", ""));
                var sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010", "UseProxy", ""));
                // Only "true" in any letter case gives true, e.g. "True" gives true while "1" or
                // "yes" gives false; an empty value gives false.
                pb_bUseProxy = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                pb_sProxyURL = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010", "ProxyURL", ""));
                pb_sProxyPort = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010", "ProxyPort", "80"));
                // From here on, each path ends in the subject's English name set by Main.
                strctMySubject.sInitInstallDir = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "InstallDir", ""));
                strctMySubject.sDatabaseDir = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DatabaseDir", ""));
                strctMySubject.sInitTempDir = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "TempDir", ""));
                // For example, "D:\Temp" gives "D", and an empty TempDir gives "".
                strctMySubject.sInitTempDrive = Strings.Left(strctMySubject.sInitTempDir, 1);
                // A new eleven-slot array replaces any earlier one; each of the eleven reads below
                // fills one slot and may set one pb_bRefNone flag.
                strctMySubject.sDataDir = new string[11];
                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
                strctMySubject.sDataDir[0] = sTmp;
                // The flag is set only for a non-empty path whose folder is missing. An existing
                // folder or an empty value leaves the flag as it was, and this method never sets
                // it back to false.
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2000 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
                strctMySubject.sDataDir[1] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2001 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
                strctMySubject.sDataDir[2] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2002 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
                strctMySubject.sDataDir[3] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2003 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
                strctMySubject.sDataDir[4] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2004 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir05", ""));
                strctMySubject.sDataDir[5] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2005 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir06", ""));
                strctMySubject.sDataDir[6] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2006 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir07", ""));
                strctMySubject.sDataDir[7] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2007 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir08", ""));
                strctMySubject.sDataDir[8] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2008 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir09", ""));
                strctMySubject.sDataDir[9] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2009 = true;
                }

                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DataDir10", ""));
                strctMySubject.sDataDir[10] = sTmp;
                if (Operators.CompareString("", sTmp, false) != 0 && !System.IO.Directory.Exists(sTmp))
                {
                    pb_bRefNone2010 = true;
                }

                strctMySubject.sSourceDir = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "SourceDir", ""));
                // HKEY_CURRENT_USER values are concatenated onto "", so a missing key, for which
                // GetValue gives null, becomes an empty string before it is compared.
                strctMySubject.sDefTemplate = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "DefaultTemplate", "")));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "IndexSelect", "")));
                // An empty IndexSelect becomes "Normal"; any other text is kept as stored.
                strctMySubject.sZenbunKensakuPreView = Conversions.ToString(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, sTmp, "Normal"));
                strctMySubject.sInstallFlag = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "InstallFlag", "")));

                // Select00 to Select10 follow the same rule as UseProxy: only "true" in any letter
                // case is true, and anything else, including empty, is false.
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select00", "")));
                strctMySubject.b2000 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select01", "")));
                strctMySubject.b2001 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select02", "")));
                strctMySubject.b2002 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select03", "")));
                strctMySubject.b2003 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select04", "")));
                strctMySubject.b2004 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select05", "")));
                strctMySubject.b2005 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select06", "")));
                strctMySubject.b2006 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select07", "")));
                strctMySubject.b2007 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select08", "")));
                strctMySubject.b2008 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select09", "")));
                strctMySubject.b2009 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "Select10", "")));
                strctMySubject.b2010 = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, false));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "TestMakeOption", "")));
                // Defaults for empty values: TestMakeOption becomes "Auto" and TestMakeRecord
                // becomes "yes".
                strctMySubject.sTestMakeOption = Conversions.ToString(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, sTmp, "Auto"));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "TestMakeRecord", "")));
                strctMySubject.sTestMakeHistory = Conversions.ToString(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, sTmp, "yes"));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "TestMondaiOrder", "")));
                // Val reads the leading number of the text, e.g. "2" gives 2, "3x" gives 3 and "x"
                // gives 0; an empty TestMondaiOrder gives 0.
                strctMySubject.iTestMakeOrder = Conversions.ToInteger(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Conversion.Val(sTmp), 0));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "TestOutputInfo", "")));
                // An empty TestOutputInfo becomes "11100000", kept as text.
                strctMySubject.sTestOutPutInfo = Conversions.ToString(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, sTmp, "11100000"));
                strctMySubject.sInitWpApp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "WpApp", "")));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "WebUpdateMode", "")));
                // An empty WebUpdateMode gives 1 rather than 0; other text is read with Val as
                // above.
                strctMySubject.iUpdateMode = Conversions.ToInteger(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Conversion.Val(sTmp), 1));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "WebUpdateFile", "")));
                // An empty WebUpdateFile becomes "10011111", kept as text.
                strctMySubject.sUpdateFile = Conversions.ToString(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, sTmp, "10011111"));
                // Product information comes from the INFO subkey under HKEY_LOCAL_MACHINE, with an
                // empty string as the only default.
                strctMySubject.sCompanyName = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "COMPANYNAME", ""));
                strctMySubject.sProductName = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "ProductName", ""));
                strctMySubject.sProductVersion = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "ProductVersion", ""));
                strctMySubject.sUserName = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "USERNAME", ""));
                strctMySubject.sRegKey = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "REGKEY", ""));
                strctMySubject.sSerialKey = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "SerialNum", ""));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "UserLevel", "")));
                // An empty UserLevel becomes "normal".
                strctMySubject.sUserLevel = Conversions.ToString(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, sTmp, "normal"));
                sTmp = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN + @"\INFO", "INSTDATE", ""));
                // Handling a failed INSTDATE conversion here lets the remaining reads still run.
                try
                {
                    // ToDate throws for empty or unreadable text, which sends control to the catch
                    // below.
                    strctMySubject.dtInstallDate = Conversions.ToDate(sTmp);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // The current time stands in for the unreadable date and is stored, so later
                    // runs read the same value.
                    strctMySubject.dtInstallDate = DateAndTime.Now;

                    // Clearing first makes the write below send only INSTDATE, not values left
                    // over from another caller.
                    SetRegValueUAC(true, true, "", "", "");
                    // Remembered under HKEY_LOCAL_MACHINE in the INFO subkey, where it was read
                    // from, and formatted with FORMAT_DATETIME.
                    SetRegValueUAC(false, true, "INFO", "INSTDATE", Strings.Format(strctMySubject.dtInstallDate, mdlCommon.FORMAT_DATETIME));
                    // An empty name makes SetRegValueUAC write the list. False means at least one
                    // write failed; that is reported, but reading goes on.
                    if (!SetRegValueUAC(false, true, "", "", ""))
                    {
                        Interaction.MsgBox("設定内容を保存できませんでした", MsgBoxStyle.Exclamation, mdlCommon.MSGTTL_ERR);
                    }
                    // Clearing after the write keeps a later write of the list from sending
                    // INSTDATE again.
                    SetRegValueUAC(true, true, "", "", "");
                    ProjectData.ClearProjectError();
                }

                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "EnableRegDialog", "")));
                // Unlike the SelectNN flags, an empty value here gives true; only a non-empty
                // value other than "true" turns the dialog off.
                strctMySubject.bEnableRegDialog = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, true));
                sTmp = Conversions.ToString(Operators.ConcatenateObject("", WebUpdateE.My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN, "EnableNendoDialog", "")));
                strctMySubject.bEnableNendoDialog = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(sTmp, "", false) != 0, Operators.CompareString("true", sTmp.ToLower(), false) == 0, true));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Err gives the number and description of the exception recorded by
                // SetProjectError.
                Interaction.MsgBox("(ReadRegistry)エラー：" + Conversions.ToString(Information.Err().Number) + "\r\n" + Information.Err().Description);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Starts the program: the subject's English and Japanese names come from the first two
        /// arguments, its settings are loaded, and the option window opens with one box a year.
        /// When the window loads, the settings of older editions are offered for carry-over.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Missing arguments give empty names rather than an exception. The English name must
            // be set before ReadRegistry, which builds each per-subject key from it.
            strctMySubject.sSubjectNameEN = args.Length > 0 ? args[0] : "";
            strctMySubject.sSubjectNameJP = args.Length > 1 ? args[1] : "";
            // Must run before the boxes are built, because they take their checked state from
            // b2000 to b2009.
            ReadRegistry();

            var frmOption = new Form();
            // A struct local. The Load handler captures this variable, so the ref passed there
            // reaches this same variable, not a copy.
            var typOption = new SET_OPTION();
            typOption.chk2000 = AddYearBox(frmOption, 2000, strctMySubject.b2000);
            typOption.chk2001 = AddYearBox(frmOption, 2001, strctMySubject.b2001);
            typOption.chk2002 = AddYearBox(frmOption, 2002, strctMySubject.b2002);
            typOption.chk2003 = AddYearBox(frmOption, 2003, strctMySubject.b2003);
            typOption.chk2004 = AddYearBox(frmOption, 2004, strctMySubject.b2004);
            typOption.chk2005 = AddYearBox(frmOption, 2005, strctMySubject.b2005);
            typOption.chk2006 = AddYearBox(frmOption, 2006, strctMySubject.b2006);
            typOption.chk2007 = AddYearBox(frmOption, 2007, strctMySubject.b2007);
            typOption.chk2008 = AddYearBox(frmOption, 2008, strctMySubject.b2008);
            typOption.chk2009 = AddYearBox(frmOption, 2009, strctMySubject.b2009);
            // The height fits ten rows. The 2009 box starts at y = 8 + 9 × 24 = 224 and ends at
            // 248, and 10 × 24 + 16 = 256 leaves an 8-pixel margin below it. The width of 120
            // leaves 12 pixels to the right of a 100-pixel box placed at x = 8.
            frmOption.ClientSize = new System.Drawing.Size(120, 10 * 24 + 16);
            // Runs when the window loads, after all ten boxes exist.
            frmOption.Load += (sender, e) => GetOldXamDataDir(ref typOption);
            // Blocks until the window closes; Main returns after that.
            Application.Run(frmOption);
        }

        /// <summary>
        /// Creates a box labelled with the year, sets its checked state, places it, adds it to the
        /// owner's controls and returns it so the caller can keep it. Rows are 24 pixels apart,
        /// starting at y = 8; for example, 2003 gives 8 + 3 × 24 = 80.
        /// </summary>
        private static CheckBox AddYearBox(Form frmOwner, int iYear, bool bChecked)
        {
            var chkYear = new CheckBox();
            chkYear.Text = Conversions.ToString(iYear);
            chkYear.Checked = bChecked;
            // The height of 24 equals the row spacing, so neighbouring boxes touch without
            // overlapping.
            chkYear.SetBounds(8, 8 + (iYear - 2000) * 24, 100, 24);
            frmOwner.Controls.Add(chkYear);
            return chkYear;
        }

        /// <summary>
        /// Keeps values to be saved under the current subject's key and saves them together.
        /// With bClear true, every remembered value is forgotten. With bClear false and a value
        /// name, that value is remembered for the key of HKEY_LOCAL_MACHINE (bLocalMachine true)
        /// or HKEY_CURRENT_USER, below sSubKey when it is not empty. With bClear false and an
        /// empty name, every remembered value is written, and the result tells whether all were.
        /// </summary>
        public static bool SetRegValueUAC(bool bClear, bool bLocalMachine, string sSubKey, string sName, string sValue)
        {
            // bClear is checked first, so when it is true the other arguments are ignored.
            if (bClear)
            {
                m_lstRegValue.Clear();
                return true;
            }

            if (Operators.CompareString(sName, "", false) != 0)
            {
                // The full path is built at call time from the current subject name. For example,
                // bLocalMachine true, subject "ABC" and sSubKey "INFO" give
                // HKEY_LOCAL_MACHINE\SOFTWARE\LANRILOR\XAM2010\ABC\INFO.
                var sKey = Conversions.ToString(Interaction.IIf(bLocalMachine, "HKEY_LOCAL_MACHINE", "HKEY_CURRENT_USER")) + @"\SOFTWARE\LANRILOR\XAM2010\" + strctMySubject.sSubjectNameEN;
                if (Operators.CompareString(sSubKey, "", false) != 0)
                {
                    sKey = sKey + @"\" + sSubKey;
                }
                // Nothing is written yet. The same name added twice is kept twice and both are
                // written in order, so the last one added wins.
                m_lstRegValue.Add(new string[] { sKey, sName, sValue });
                return true;
            }

            // With an empty list the result stays true. A failed write sets the result to false
            // and the loop goes on with the rest. The list is not emptied here; callers clear it
            // themselves.
            var bResult = true;
            foreach (var sRegValue in m_lstRegValue)
            {
                try
                {
                    // Each value is written as a string, and SetValue creates the key if it does
                    // not exist.
                    WebUpdateE.My.MyProject.Computer.Registry.SetValue(sRegValue[0], sRegValue[1], sRegValue[2]);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    bResult = false;
                    ProjectData.ClearProjectError();
                }
            }
            return bResult;
        }

        /// <summary>
        /// Tells whether the question-data folder sDataDir, set for the year lngVersion, exists.
        /// </summary>
        public static bool IsExistDataDir(ref long lngVersion, ref string sDataDir)
        {
            // Gives true when the folder exists; an empty sDataDir gives false.
            return System.IO.Directory.Exists(sDataDir);
        }
    }
}
