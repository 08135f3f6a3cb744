/*
 * Progress dialog that starts a DelegateLoad job on a BackgroundWorker when the form loads and
 * moves the bar as the job reports progress. It closes itself when the job ends and leaves any
 * thrown exception in Error for the caller to check after ShowDialog.
 */
namespace MedStaff
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Окно хода импорта: выполняет работу в фоновом потоке и закрывается по ее окончании.
	/// Исключение работы остается в Error.
	/// </summary>
	public class Form_Import_Loader : Form
	{
		private BackgroundWorker backgroundWorker;
		private ProgressBar progressBar;
		private Label lbl_Process;
		private DelegateLoad _job;

		public Form_Import_Loader(DelegateLoad job)
		{
			this.InitializeComponent();
			this._job = job;
			base.Load += delegate { this.backgroundWorker.RunWorkerAsync(); };
			base.UseWaitCursor = true;
		}

		public Exception Error { get; private set; }

		private void InitializeComponent()
		{
			this.backgroundWorker = new BackgroundWorker();
			this.progressBar = new ProgressBar();
			this.lbl_Process = new Label();
			base.SuspendLayout();
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			this.lbl_Process.AutoSize = true;
			this.lbl_Process.Location = new Point(12, 12);
			this.lbl_Process.Name = "lbl_Process";
			this.lbl_Process.TabIndex = 0;
			this.lbl_Process.Text = "Идет перенос записей";
			this.progressBar.Location = new Point(12, 35);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(270, 23);
			this.progressBar.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(294, 70);
			base.ControlBox = false;
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.lbl_Process);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "Form_Import_Loader";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Импорт данных";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The worker is passed in so the job can call ReportProgress; this runs off the UI
			// thread.
			e.Result = this._job.Invoke((BackgroundWorker)sender);
		}

		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Runs on the UI thread; the percentage must stay within the bar's default 0..100
			// range or the assignment throws.
			this.progressBar.Value = e.ProgressPercentage;
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.Error = e.Error;
			base.Close();
		}
	}
}
