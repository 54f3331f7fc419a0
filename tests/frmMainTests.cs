/*
 * Tests the launcher dialog by setting its checkboxes, radio buttons and combo text and clicking
 * its buttons, as a user would, then reading back each control's state. xUnit builds a new class
 * instance for each test, so every test gets its own freshly shown form, disposed afterwards. The
 * Go test puts a shell script under the build tool's file name at the front of PATH, so the form's
 * launch is captured as recorded arguments instead of running a real build.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BuildLauncher.Tests
{
	/// <summary>
	/// Drives the dialog through its own controls, as a user would. All tests stay in this one
	/// class so that they run one after another.
	/// </summary>
	public class frmMainTests : IDisposable
	{
		private readonly frmMain form = new frmMain();

		public frmMainTests()
		{
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private CheckBox Check(string name)
		{
			// The string indexer searches only the form's direct children, and an unknown name
			// yields null, so a wrong name fails later with a NullReferenceException.
			return (CheckBox)form.Controls[name];
		}

		private RadioButton Radio(string name)
		{
			return (RadioButton)form.Controls[name];
		}

		private void Click(string name)
		{
			((Button)form.Controls[name]).PerformClick();
		}

		[Fact]
		public void StartShowsFolderAboveLauncherAndDisablesDeployHelp()
		{
			string launcherFolder = Path.GetDirectoryName(Application.ExecutablePath);
			// The expected label is the parent of the executable's folder: an executable in
			// /opt/app/bin gives /opt/app.
			Assert.Equal(Path.GetDirectoryName(launcherFolder), form.Controls["lblPath"].Text);
			Assert.False(Check("chkDeployHelp").Enabled);
		}

		[Fact]
		public void EnablingFollowsBuildGetLatestAndDeployWeb()
		{
			string[] buildOptions = { "cboConfig", "radioNone", "radioIncr", "radioSet", "chkClean", "chkRebuild", "chkVSNET" };

			Check("chkBuild").Checked = false;
			foreach (string name in buildOptions)
				Assert.False(form.Controls[name].Enabled, name);

			Check("chkBuild").Checked = true;
			Check("chkGet").Checked = false;
			foreach (string name in buildOptions)
				Assert.Equal(name != "chkClean", form.Controls[name].Enabled);

			Check("chkDeploy").Checked = true;
			Assert.True(Check("chkDeployHelp").Enabled);
		}

		[Fact]
		public void ReleaseDefaultsRestoreTheReleaseOptions()
		{
			// Debug defaults go first so that the release click has to change each option rather
			// than find it already set.
			Click("btnDebug");
			Check("chkClean").Checked = true;
			Check("chkRebuild").Checked = true;
			Check("chkVSNET").Checked = false;
			Check("chkDeploy").Checked = true;
			Check("chkDeployHelp").Checked = true;

			Click("btnRelease");

			foreach (string name in new[] { "chkGet", "chkCheckout", "chkBuild", "chkVSNET", "chkDeployLocal" })
				Assert.True(Check(name).Checked, name);
			foreach (string name in new[] { "chkClean", "chkRebuild", "chkDeploy", "chkDeployHelp" })
				Assert.False(Check(name).Checked, name);
			Assert.Equal("Unicode Release", form.Controls["cboConfig"].Text);
			Assert.True(Radio("radioIncr").Checked);
		}

		[Fact]
		public void DebugDefaultsSetTheDebugOptionsAndDisableClean()
		{
			Check("chkBuild").Checked = false;
			Check("chkVSNET").Checked = false;
			Check("chkClean").Checked = true;
			Check("chkRebuild").Checked = true;
			Check("chkDeploy").Checked = true;
			Check("chkDeployHelp").Checked = true;

			Click("btnDebug");

			foreach (string name in new[] { "chkGet", "chkCheckout", "chkDeployLocal", "chkClean", "chkRebuild", "chkDeploy", "chkDeployHelp" })
				Assert.False(Check(name).Checked, name);
			Assert.True(Check("chkBuild").Checked);
			Assert.True(Check("chkVSNET").Checked);
			Assert.Equal("Unicode Debug", form.Controls["cboConfig"].Text);
			Assert.True(Radio("radioNone").Checked);
			Assert.False(Check("chkClean").Enabled);
		}

		[Fact]
		public void GoStartsTheBuildToolWithTheOptionsAndCloses()
		{
			// A recording VisBuildPro.exe, first on PATH, writes its arguments one a line.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string tool = Path.Combine(folder, "VisBuildPro.exe");
			string recorded = Path.Combine(folder, "args");
			string path = Environment.GetEnvironmentVariable("PATH");
			Directory.CreateDirectory(folder);
			// The script writes to a .tmp file and then renames it, so the polling loop below
			// never reads a half-written argument list.
			File.WriteAllText(tool, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"" + recorded + ".tmp\" && mv \"" + recorded + ".tmp\" \"" + recorded + "\"\n");
			Process.Start("chmod", "+x \"" + tool + "\"").WaitForExit();
			Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
			try
			{
				Check("chkCheckout").Checked = false;
				form.Controls["cboConfig"].Text = "Unicode Debug";
				Radio("radioSet").Checked = true;
				Check("chkRebuild").Checked = true;
				Check("chkDeploy").Checked = true;
				Check("chkDeployHelp").Checked = true;
				Check("chkDebug").Checked = true;

				Click("cmdStart");

				// The tool runs as a separate process, so this polls up to 100 times at 100 ms,
				// about ten seconds, before reading.
				for (int wait = 0; wait < 100 && !File.Exists(recorded); wait++)
					System.Threading.Thread.Sleep(100);
				string buildFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "../VisBuildPro.bld");
				// chkRebuild shows up as FORCE=1 and radioSet as VERSEL=2, and the build file is
				// expected one folder above the launcher.
				Assert.Equal(new[] { "GET_LATEST=y", "CHECKOUT=n", "BUILD=y", "BUILD_VSNET=y", "CONFIG=Unicode Debug",
					"CLEAN=n", "FORCE=1", "VERSEL=2", "DEPLOY=y", "DEPLOY_WEB=y", "DEPLOY_LOCAL=y", "/d", "/b", buildFile },
					File.ReadAllLines(recorded));
				Assert.True(form.IsDisposed);
			}
			finally
			{
				// Restoring PATH and deleting the folder here means later tests cannot pick up the
				// script, even when an assertion fails.
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void CancelClosesTheForm()
		{
			Click("btnCancel");
			// Closing a form shown modelessly disposes it, so IsDisposed shows that Cancel closed
			// the dialog.
			Assert.True(form.IsDisposed);
		}
	}
}
