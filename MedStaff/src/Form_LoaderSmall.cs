/*
 * Borderless wait screen with a marquee bar that computes the KLADR list for one territory on a
 * BackgroundWorker. ComputeKladr must be called before ShowDialog, because the Load handler starts
 * the worker with the stored id and caption. Setting DialogResult on completion closes the dialog.
 */
namespace MedStaff
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using KladrSupport;

	/// <summary>
	/// Заставка на время расчета уровня КЛАДР. ComputeKladr задает территорию и надпись,
	/// ShowDialog считает список в фоновом потоке: OK - список в KladrForLevel, Cancel - расчет
	/// завершился ошибкой.
	/// </summary>
	public class Form_LoaderSmall : Form
	{
		private BackgroundWorker backgroundWorker;
		private ProgressBar progressBar;
		private Label lbl_Process;
		private ComputeKladrListDelegate _compute;
		private long _territoryId;

		public Form_LoaderSmall(ComputeKladrListDelegate compute)
		{
			this.InitializeComponent();
			this._compute = compute;
			// The id is boxed here and unboxed in backgroundWorker_DoWork, so the argument type
			// must stay long.
			base.Load += delegate { this.backgroundWorker.RunWorkerAsync(this._territoryId); };
			base.UseWaitCursor = true;
		}

		public List<Kladr> KladrForLevel { get; private set; }

		public void ComputeKladr(long territoryId, string caption)
		{
			this._territoryId = territoryId;
			this.lbl_Process.Text = caption;
		}

		private void InitializeComponent()
		{
			this.backgroundWorker = new BackgroundWorker();
			this.progressBar = new ProgressBar();
			this.lbl_Process = new Label();
			base.SuspendLayout();
			this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			this.lbl_Process.Location = new Point(12, 9);
			this.lbl_Process.Name = "lbl_Process";
			this.lbl_Process.Size = new Size(200, 15);
			this.lbl_Process.TabIndex = 0;
			this.lbl_Process.TextAlign = ContentAlignment.MiddleCenter;
			this.progressBar.Location = new Point(12, 30);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(200, 15);
			this.progressBar.Style = ProgressBarStyle.Marquee;
			this.progressBar.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(224, 56);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.lbl_Process);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "Form_LoaderSmall";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Form_LoaderSmall";
			base.ResumeLayout(false);
		}

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = this._compute.Invoke((long)e.Argument);
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				// On failure the message is logged and KladrForLevel keeps its previous value,
				// which is null on a first run.
				Logging.SystemLoggin.Write("Failed to compute Kladr level: " + e.Error.Message);
				base.DialogResult = DialogResult.Cancel;
				return;
			}
			this.KladrForLevel = (List<Kladr>)e.Result;
			base.DialogResult = DialogResult.OK;
		}
	}
}
