/*
 * Shows a fixed dialog of build options, turns the chosen options into name=value command-line
 * arguments for VisBuildPro.exe, starts that program and then closes. On load, frmMain_Load shows
 * the parent of the executable's folder as the build path and calls EnableControls. The Get
 * Latest, Build and Deploy Web check boxes call EnableControls again on every change, so dependent
 * controls follow them. The two preset buttons set the options in one step, and their changes to
 * those three boxes go through the same handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace BuildLauncher
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button cmdStart;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkGet;
        private System.Windows.Forms.CheckBox chkCheckout;
        private System.Windows.Forms.CheckBox chkBuild;
        private System.Windows.Forms.CheckBox chkRebuild;
        private System.Windows.Forms.CheckBox chkClean;
        private System.Windows.Forms.ComboBox cboConfig;
        private System.Windows.Forms.RadioButton radioNone;
        private System.Windows.Forms.RadioButton radioIncr;
        private System.Windows.Forms.RadioButton radioSet;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkVSNET;
        private System.Windows.Forms.CheckBox chkDeploy;
        private System.Windows.Forms.CheckBox chkDeployHelp;
        private System.Windows.Forms.CheckBox chkDebug;
        private System.Windows.Forms.Button btnRelease;
        private System.Windows.Forms.Button btnDebug;
        private System.Windows.Forms.CheckBox chkDeployLocal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPath;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; enable states and the path label are filled in later by
		/// frmMain_Load.
		/// </summary>
		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
            this.cmdStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkGet = new System.Windows.Forms.CheckBox();
            this.chkCheckout = new System.Windows.Forms.CheckBox();
            this.chkBuild = new System.Windows.Forms.CheckBox();
            this.chkRebuild = new System.Windows.Forms.CheckBox();
            this.chkClean = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboConfig = new System.Windows.Forms.ComboBox();
            this.radioNone = new System.Windows.Forms.RadioButton();
            this.radioIncr = new System.Windows.Forms.RadioButton();
            this.radioSet = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.chkVSNET = new System.Windows.Forms.CheckBox();
            this.chkDeploy = new System.Windows.Forms.CheckBox();
            this.chkDeployHelp = new System.Windows.Forms.CheckBox();
            this.chkDebug = new System.Windows.Forms.CheckBox();
            this.btnRelease = new System.Windows.Forms.Button();
            this.btnDebug = new System.Windows.Forms.Button();
            this.chkDeployLocal = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdStart
            // 
            this.cmdStart.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdStart.Location = new System.Drawing.Point(264, 32);
            this.cmdStart.Name = "cmdStart";
            this.cmdStart.Size = new System.Drawing.Size(112, 23);
            this.cmdStart.TabIndex = 18;
            this.cmdStart.Text = "Go";
            this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(264, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkGet
            // 
            this.chkGet.Checked = true;
            this.chkGet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGet.Location = new System.Drawing.Point(8, 32);
            this.chkGet.Name = "chkGet";
            this.chkGet.TabIndex = 2;
            this.chkGet.Text = "&Get Latest";
            this.chkGet.CheckedChanged += new System.EventHandler(this.chkGet_CheckedChanged);
            // 
            // chkCheckout
            // 
            this.chkCheckout.Checked = true;
            this.chkCheckout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCheckout.Location = new System.Drawing.Point(8, 56);
            this.chkCheckout.Name = "chkCheckout";
            this.chkCheckout.TabIndex = 3;
            this.chkCheckout.Text = "&Checkout";
            // 
            // chkBuild
            // 
            this.chkBuild.Checked = true;
            this.chkBuild.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBuild.Location = new System.Drawing.Point(8, 80);
            this.chkBuild.Name = "chkBuild";
            this.chkBuild.TabIndex = 4;
            this.chkBuild.Text = "&Build";
            this.chkBuild.CheckedChanged += new System.EventHandler(this.chkBuild_CheckedChanged);
            // 
            // chkRebuild
            // 
            this.chkRebuild.Location = new System.Drawing.Point(24, 200);
            this.chkRebuild.Name = "chkRebuild";
            this.chkRebuild.TabIndex = 13;
            this.chkRebuild.Text = "&Rebuild";
            // 
            // chkClean
            // 
            this.chkClean.Location = new System.Drawing.Point(24, 176);
            this.chkClean.Name = "chkClean";
            this.chkClean.TabIndex = 12;
            this.chkClean.Text = "C&lean";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "C&onfiguration:";
            // 
            // cboConfig
            // 
            this.cboConfig.Items.AddRange(new object[] {
            "Unicode Release",
            "Unicode Debug"});
            this.cboConfig.Location = new System.Drawing.Point(104, 104);
            this.cboConfig.Name = "cboConfig";
            this.cboConfig.Size = new System.Drawing.Size(136, 21);
            this.cboConfig.TabIndex = 6;
            this.cboConfig.Text = "Unicode Release";
            // 
            // radioNone
            // 
            this.radioNone.Location = new System.Drawing.Point(32, 144);
            this.radioNone.Name = "radioNone";
            this.radioNone.Size = new System.Drawing.Size(64, 24);
            this.radioNone.TabIndex = 8;
            this.radioNone.Text = "None";
            // 
            // radioIncr
            // 
            this.radioIncr.Checked = true;
            this.radioIncr.Location = new System.Drawing.Point(104, 144);
            this.radioIncr.Name = "radioIncr";
            this.radioIncr.Size = new System.Drawing.Size(80, 24);
            this.radioIncr.TabIndex = 9;
            this.radioIncr.TabStop = true;
            this.radioIncr.Text = "Increment";
            // 
            // radioSet
            // 
            this.radioSet.Location = new System.Drawing.Point(200, 144);
            this.radioSet.Name = "radioSet";
            this.radioSet.Size = new System.Drawing.Size(40, 24);
            this.radioSet.TabIndex = 10;
            this.radioSet.Text = "Set";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "&Versioning:";
            // 
            // chkVSNET
            // 
            this.chkVSNET.Checked = true;
            this.chkVSNET.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVSNET.Location = new System.Drawing.Point(24, 224);
            this.chkVSNET.Name = "chkVSNET";
            this.chkVSNET.TabIndex = 14;
            this.chkVSNET.Text = "Build VS.&NET";
            // 
            // chkDeploy
            // 
            this.chkDeploy.Location = new System.Drawing.Point(8, 272);
            this.chkDeploy.Name = "chkDeploy";
            this.chkDeploy.TabIndex = 16;
            this.chkDeploy.Text = "&Deploy Web";
            this.chkDeploy.CheckedChanged += new System.EventHandler(this.chkDeploy_CheckedChanged);
            // 
            // chkDeployHelp
            // 
            this.chkDeployHelp.Location = new System.Drawing.Point(24, 296);
            this.chkDeployHelp.Name = "chkDeployHelp";
            this.chkDeployHelp.TabIndex = 17;
            this.chkDeployHelp.Text = "Deploy &Help";
            // 
            // chkDebug
            // 
            this.chkDebug.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkDebug.Location = new System.Drawing.Point(264, 296);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Size = new System.Drawing.Size(120, 24);
            this.chkDebug.TabIndex = 22;
            this.chkDebug.Text = "&Single Step Build";
            // 
            // btnRelease
            // 
            this.btnRelease.Location = new System.Drawing.Point(264, 232);
            this.btnRelease.Name = "btnRelease";
            this.btnRelease.Size = new System.Drawing.Size(112, 23);
            this.btnRelease.TabIndex = 20;
            this.btnRelease.Text = "R&elease Defaults";
            this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
            // 
            // btnDebug
            // 
            this.btnDebug.Location = new System.Drawing.Point(264, 264);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(112, 23);
            this.btnDebug.TabIndex = 21;
            this.btnDebug.Text = "Deb&ug Defaults";
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // chkDeployLocal
            // 
            this.chkDeployLocal.Checked = true;
            this.chkDeployLocal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeployLocal.Location = new System.Drawing.Point(8, 248);
            this.chkDeployLocal.Name = "chkDeployLocal";
            this.chkDeployLocal.TabIndex = 15;
            this.chkDeployLocal.Text = "Deploy Loc&al";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "Build Path:";
            // 
            // lblPath
            // 
            this.lblPath.Location = new System.Drawing.Point(72, 8);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(304, 16);
            this.lblPath.TabIndex = 1;
            // 
            // frmMain
            // 
            this.AcceptButton = this.cmdStart;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 320);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkDeployLocal);
            this.Controls.Add(this.chkVSNET);
            this.Controls.Add(this.radioIncr);
            this.Controls.Add(this.chkBuild);
            this.Controls.Add(this.chkCheckout);
            this.Controls.Add(this.chkGet);
            this.Controls.Add(this.btnDebug);
            this.Controls.Add(this.btnRelease);
            this.Controls.Add(this.chkDebug);
            this.Controls.Add(this.chkDeployHelp);
            this.Controls.Add(this.chkDeploy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radioSet);
            this.Controls.Add(this.radioNone);
            this.Controls.Add(this.cboConfig);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkClean);
            this.Controls.Add(this.chkRebuild);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmdStart);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Build Launcher - Visual Build Pro";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Closing this form ends Application.Run and with it the program, so closing after
			// launch exits the launcher.
			Application.Run(new frmMain());
		}

		private void cmdStart_Click(object sender, System.EventArgs e)
		{
			StringBuilder sb = new StringBuilder();
            // The build file sits one folder above the executable's folder, the same folder that
            // lblPath displays.
            string buildFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"../VisBuildPro.bld");

			// Build command line arguments
			sb.AppendFormat(" {0}={1}", "GET_LATEST", chkGet.Checked ? "y" : "n");
			sb.AppendFormat(" {0}={1}", "CHECKOUT", chkCheckout.Checked ? "y" : "n");
			sb.AppendFormat(" {0}={1}", "BUILD", chkBuild.Checked ? "y" : "n");
			sb.AppendFormat(" {0}={1}", "BUILD_VSNET", chkVSNET.Checked ? "y" : "n");
			// The whole pair is quoted because config names contain a space, e.g. "CONFIG=Unicode
			// Release".
			sb.AppendFormat(" \"{0}={1}\"", "CONFIG", cboConfig.Text);
			sb.AppendFormat(" {0}={1}", "CLEAN", chkClean.Checked ? "y" : "n");
			// Unlike the other flags, FORCE is sent as 1 or 0 rather than y or n.
			sb.AppendFormat(" {0}={1}", "FORCE", chkRebuild.Checked ? "1" : "0");
			// Set gives 2 and Increment gives 1; otherwise None is checked and 0 is sent.
			sb.AppendFormat(" {0}={1}", "VERSEL", radioSet.Checked ? "2" : (radioIncr.Checked ? "1" : "0"));
			sb.AppendFormat(" {0}={1}", "DEPLOY", chkDeploy.Checked ? "y" : "n");
			sb.AppendFormat(" {0}={1}", "DEPLOY_WEB", chkDeployHelp.Checked ? "y" : "n");
			sb.AppendFormat(" {0}={1}", "DEPLOY_LOCAL", chkDeployLocal.Checked ? "y" : "n");
			
			// The /d switch is added only when Single Step Build is checked, ahead of the /b
			// build-file switch.
			if( chkDebug.Checked )
			{
				sb.AppendFormat(" /d");
			}

			// Point to build file
			sb.AppendFormat(" /b \"{0}\"", buildFile);

			// Fire off our app
			Shell(sb.ToString());

			// Goodbye
			Close();
		}

		/// <summary>
		/// The program is named without a path, so it must be found by name at start; the call does
		/// not wait for it to finish.
		/// </summary>
		private void Shell(string args)
		{
			ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = "VisBuildPro.exe";
			psi.Arguments = args;
            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
			Process.Start(psi);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void chkDeploy_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls();
		}

		/// <summary>
		/// Clean needs both Build and Get Latest: with Build checked and Get Latest cleared, Clean
		/// is disabled while Rebuild stays enabled.
		/// </summary>
		private void EnableControls()
		{
			chkDeployHelp.Enabled = chkDeploy.Checked;
			cboConfig.Enabled = chkBuild.Checked;
			radioNone.Enabled = chkBuild.Checked;
			radioIncr.Enabled = chkBuild.Checked;
			radioSet.Enabled = chkBuild.Checked;
			chkClean.Enabled = (chkBuild.Checked && chkGet.Checked);
			chkRebuild.Enabled = chkBuild.Checked;
			chkVSNET.Enabled = chkBuild.Checked;
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			string path = Path.GetDirectoryName(Application.ExecutablePath);
			// Cuts the last folder off, e.g. C:\Src\Bin gives C:\Src; the executable folder must
			// contain a separator.
			lblPath.Text = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));

			EnableControls();
		}

		private void chkBuild_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls();
		}

		/// <summary>
		/// Setting Checked raises CheckedChanged only when the value really changes, and then
		/// EnableControls runs for Get Latest, Build and Deploy Web.
		/// </summary>
		private void btnRelease_Click(object sender, System.EventArgs e)
		{
			chkGet.Checked = true;
			chkCheckout.Checked = true;
			chkBuild.Checked = true;
			cboConfig.Text = "Unicode Release";
			radioIncr.Checked = true;
			chkClean.Checked = false;
			chkRebuild.Checked = false;
			chkVSNET.Checked = true;
			chkDeployLocal.Checked = true;
			chkDeploy.Checked = false;
			chkDeployHelp.Checked = false;
		}

		private void btnDebug_Click(object sender, System.EventArgs e)
		{
			chkGet.Checked = false;
			chkCheckout.Checked = false;
			chkBuild.Checked = true;
			cboConfig.Text = "Unicode Debug";
			radioNone.Checked = true;
			chkClean.Checked = false;
			chkRebuild.Checked = false;
			chkVSNET.Checked = true;
			chkDeployLocal.Checked = false;
			chkDeploy.Checked = false;
			chkDeployHelp.Checked = false;
		}

		private void chkGet_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls();
		}
	}
}
