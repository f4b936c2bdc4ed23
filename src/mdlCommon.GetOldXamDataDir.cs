/*
 * Carries question-data folder settings forward from older installs of the same subject into the
 * current settings, for administrators only. Eight registry keys numbered 2002 to 2009 under the
 * subject's English name are checked for an InstallDir value, and the user is asked whether to
 * carry them over only if at least one is non-empty. After a Yes, each older key's DataDirNN
 * values are read in ascending key order and slot order, and each folder is checked with
 * IsExistDataDir. Every passing folder is written through SetRegValueUAC, and the matching
 * strctMySubject flag and typObject check control are turned on. The shared strctMySubject state
 * and the caller's typObject are both updated, and any exception is reported in a message box.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace WebUpdateE
{
	internal sealed partial class mdlCommon
	{
		/// <summary>
		/// Returns false only when an exception is caught; every other path returns true, including
		/// non-admin users, no older install, the user answering No, and a failed final save.
		/// Across the eight older keys it visits 52 slots, one per key and index pair: 3 for 2002,
		/// then one more for each later key, up to 10 for 2009. The caller's typObject is changed
		/// in place, and strctMySubject is updated as shared state.
		/// </summary>
		public static bool GetOldXamDataDir(ref mdlCommon.SET_OPTION typObject)
		{
			// Everything from the user-level test to the last registry write runs inside this
			// block. A throw part-way through leaves any slots already written in place and goes
			// straight to the catch.
			try
			{
				// If no user level has been set, the method skips the whole carry-over and returns
				// true without touching the registry.
				if (!Information.IsNothing(strctMySubject.sUserLevel))
				{
					// The level is lower-cased and then compared in binary mode, so "Admin" and
					// "ADMIN" both match. Any other level falls through to the final return true
					// with nothing changed.
					if (Operators.CompareString(strctMySubject.sUserLevel.ToLower(), "admin", false) == 0)
					{
						// The eight InstallDir reads are joined by short-circuit &&, so the chain
						// stops at the first key whose value is not empty. For example, if only
						// the 2004 key has an InstallDir, the third test fails, the prompt below
						// is shown, and all eight keys are still scanned for data folders
						// afterwards.
						if (Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2002\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2003\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2004\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false) && Operators.ConditionalCompareObjectEqual(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "InstallDir", ""), "", false))
						{
							// Every older key read as empty, so there is nothing to inherit: the
							// method returns true without prompting and without writing anything.
							return true;
						}
						// Any answer other than No goes ahead with the carry-over. The dialog only
						// offers Yes and No, so that means Yes.
						if (MessageBox.Show("Xam2002/2003/2004/2005/2006/2007/2008/2009の問題データフォルダ設定を継承しますか？", "Xam2010" + strctMySubject.sSubjectNameJP + "　メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
						{
							// This call, with true as its first argument and no name or value,
							// runs once before any DataDir write, and its result is not checked. A
							// matching call closes the sequence after the final save, so new
							// writes must go between the two.
							mdlCommon.SetRegValueUAC(true, true, "", "", "");
							// The 2002 key has three slots, DataDir00 to DataDir02. Each slot
							// follows the same steps: read the value with an empty default, skip
							// it if the result is empty, check the folder, then write, set the
							// flag and tick the check control. The text variable is reused for
							// every slot.
							string text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2002\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								// The version passed to the folder check is 2000 plus the slot
								// index taken from the value name, so DataDir00 pairs with 2000
								// and DataDir07 with 2007. The same pairing holds in every block
								// below.
								long intVersion = 2000;
								// Both arguments go by reference, and the write below uses text
								// after this call returns. A folder that fails the check is
								// neither written nor flagged, and whatever an earlier key stored
								// for this slot stays in place.
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									// Each write passes false as the first argument with the
									// slot's value name and path. The result of each write is
									// ignored; only the final empty-name call below is checked.
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									// The flag on the shared subject structure and the caller's
									// check control are set together, so the two stay in step.
									// Both are only ever set to true here; a slot that fails
									// leaves any earlier setting as it was.
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							// DataDir01 is the second slot and pairs with version 2001. It is
							// handled exactly like DataDir00.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2002\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							// DataDir02 is the last slot the 2002 key has; keys numbered 2003 and
							// later go on to higher slots.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2002\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							// The 2003 key has four slots, DataDir00 to DataDir03. Its first three
							// revisit the slots the 2002 key already handled, so a passing folder
							// here overwrites the earlier write for the same slot. Because keys
							// run in ascending order, the highest-numbered key whose folder passes
							// the check sets each slot.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2003\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2003\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2003\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							// DataDir03 first appears in the 2003 key and pairs with version 2003.
							// Keys numbered 2004 and later may overwrite it.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2003\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							// The 2004 key adds a fifth slot, so it is read from DataDir00 through
							// DataDir04 with the same skip, check and write steps. Any slot
							// already set by the 2002 or 2003 key is replaced only when the folder
							// named here passes the check.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2004\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2004\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2004\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2004\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							// DataDir04 is new with the 2004 key and pairs with version 2004. It
							// sets b2004 and chk2004 only when the folder check succeeds.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2004\\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2004;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir04", text);
									strctMySubject.b2004 = true;
									typObject.chk2004.Checked = true;
								}
							}
							// The 2005 key covers six slots, DataDir00 through DataDir05. Older
							// slots may be rewritten again here, and the write order stays the
							// same: by key year first, then by slot index.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2004;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir04", text);
									strctMySubject.b2004 = true;
									typObject.chk2004.Checked = true;
								}
							}
							// DataDir05 pairs with version 2005. The 2005 key is the first older
							// key to supply this slot.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2005\\" + strctMySubject.sSubjectNameEN, "DataDir05", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2005;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir05", text);
									strctMySubject.b2005 = true;
									typObject.chk2005.Checked = true;
								}
							}
							// The 2006 key covers seven slots, DataDir00 through DataDir06. A slot
							// whose value here is empty is skipped, so an earlier key's write for
							// that slot is kept.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2004;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir04", text);
									strctMySubject.b2004 = true;
									typObject.chk2004.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir05", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2005;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir05", text);
									strctMySubject.b2005 = true;
									typObject.chk2005.Checked = true;
								}
							}
							// DataDir06 pairs with version 2006 and first appears in the 2006 key.
							// A later key can still replace it.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2006\\" + strctMySubject.sSubjectNameEN, "DataDir06", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2006;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir06", text);
									strctMySubject.b2006 = true;
									typObject.chk2006.Checked = true;
								}
							}
							// The 2007 key covers eight slots, DataDir00 through DataDir07. The
							// same slot can be written several times in one run; for DataDir00, a
							// run can write it up to eight times, once for each key whose folder
							// passes.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2004;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir04", text);
									strctMySubject.b2004 = true;
									typObject.chk2004.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir05", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2005;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir05", text);
									strctMySubject.b2005 = true;
									typObject.chk2005.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir06", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2006;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir06", text);
									strctMySubject.b2006 = true;
									typObject.chk2006.Checked = true;
								}
							}
							// DataDir07 pairs with version 2007. Only the 2007, 2008 and 2009 keys
							// supply this slot.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2007\\" + strctMySubject.sSubjectNameEN, "DataDir07", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2007;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir07", text);
									strctMySubject.b2007 = true;
									typObject.chk2007.Checked = true;
								}
							}
							// The 2008 key covers nine slots, DataDir00 through DataDir08, read in
							// the same order as the keys before it.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2004;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir04", text);
									strctMySubject.b2004 = true;
									typObject.chk2004.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir05", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2005;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir05", text);
									strctMySubject.b2005 = true;
									typObject.chk2005.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir06", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2006;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir06", text);
									strctMySubject.b2006 = true;
									typObject.chk2006.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir07", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2007;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir07", text);
									strctMySubject.b2007 = true;
									typObject.chk2007.Checked = true;
								}
							}
							// DataDir08 pairs with version 2008. Only the 2008 and 2009 keys are
							// read for this slot.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2008\\" + strctMySubject.sSubjectNameEN, "DataDir08", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2008;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir08", text);
									strctMySubject.b2008 = true;
									typObject.chk2008.Checked = true;
								}
							}
							// The 2009 key is read last and covers ten slots, DataDir00 through
							// DataDir09. A passing folder here is the final value written for its
							// slot in this run.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir00", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2000;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir00", text);
									strctMySubject.b2000 = true;
									typObject.chk2000.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir01", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2001;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir01", text);
									strctMySubject.b2001 = true;
									typObject.chk2001.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir02", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2002;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir02", text);
									strctMySubject.b2002 = true;
									typObject.chk2002.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir03", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2003;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir03", text);
									strctMySubject.b2003 = true;
									typObject.chk2003.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir04", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2004;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir04", text);
									strctMySubject.b2004 = true;
									typObject.chk2004.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir05", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2005;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir05", text);
									strctMySubject.b2005 = true;
									typObject.chk2005.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir06", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2006;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir06", text);
									strctMySubject.b2006 = true;
									typObject.chk2006.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir07", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2007;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir07", text);
									strctMySubject.b2007 = true;
									typObject.chk2007.Checked = true;
								}
							}
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir08", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2008;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir08", text);
									strctMySubject.b2008 = true;
									typObject.chk2008.Checked = true;
								}
							}
							// DataDir09 exists only in the 2009 key and pairs with version 2009.
							// It is the last slot read before the settings are saved.
							text = Conversions.ToString(WebUpdateE.My.MyProject.Computer.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\LANRILOR\\XAM2009\\" + strctMySubject.sSubjectNameEN, "DataDir09", ""));
							if (Operators.CompareString(text, "", false) != 0)
							{
								long intVersion = 2009;
								if (mdlCommon.IsExistDataDir(ref intVersion, ref text))
								{
									mdlCommon.SetRegValueUAC(false, true, "", "DataDir09", text);
									strctMySubject.b2009 = true;
									typObject.chk2009.Checked = true;
								}
							}
							// This call, with false as the first argument and no name or value,
							// comes after all slot writes. It is the only SetRegValueUAC result
							// the method checks, and a false result leads to the warning below.
							if (!mdlCommon.SetRegValueUAC(false, true, "", "", ""))
							{
								// A failed save only shows a warning (the message says the
								// settings could not be saved). The method goes on to the closing
								// call and still returns true, so callers cannot detect this
								// failure from the return value.
								Interaction.MsgBox("設定内容を保存できませんでした", MsgBoxStyle.Exclamation, mdlCommon.MSGTTL_ERR);
							}
							// The closing call repeats the opening one, with true as the first
							// argument and empty name and value, and its result is ignored. It
							// runs whether or not the save above succeeded.
							mdlCommon.SetRegValueUAC(true, true, "", "", "");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Registering the exception with the Visual Basic runtime makes Information.Err()
				// report it, which is what the message below reads its number and description
				// from.
				ProjectData.SetProjectError(ex);
				// The error box shows the method's name, the Err number and the exception
				// description on a second line, with OK only and no title.
				Interaction.MsgBox("(GetOldXamDataDir)エラー：" + Conversions.ToString(Information.Err().Number) + "\r\n" + Information.Err().Description, MsgBoxStyle.OkOnly, null);
				// The runtime error state is cleared after the message, so later Err() reads
				// elsewhere do not see this exception.
				ProjectData.ClearProjectError();
				// This is the only false result: any exception from the registry reads, the
				// dialog, the folder checks or the writes ends up here.
				return false;
			}
			// Reached after a normal carry-over, after a No answer, after a failed final save, for
			// a non-admin or missing user level, and when no older install was found.
			return true;
		}
	}
}
