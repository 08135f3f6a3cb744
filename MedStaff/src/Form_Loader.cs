/*
 * Shows a borderless splash with a progress bar while startup work runs off the UI thread. On Load
 * the first worker calls the supplied job. When the job ends, the completed handler logs the
 * outcome and then either closes the form or, when KladrUpToDate returns false, starts a second
 * worker that calls Flush, which closes the form when it succeeds. A failure in either step shows
 * the error, logs it and throws from the completed handler, so the form stays open. Both workers
 * hand their BackgroundWorker to the work so it can report progress.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MedStaff.Dictionaries;

namespace MedStaff
{
    using KLADRDictionary;

    public class Form_Loader : Form
    {
        private System.ComponentModel.IContainer components;
        private BackgroundWorker backgroundWorker;
        private ProgressBar progressBar;
        private Panel panel1;
        private Label lbl_Process;
        private BackgroundWorker backgroundWorkerExtract;
        /// <summary>
        /// Called once on the pool thread with the running worker; its return value becomes
        /// e.Result and is cast to bool, so it must return a boxed bool.
        /// </summary>
        private DelegateLoad _job;
        private readonly VersionManager _kladrVersionManager;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Process = new System.Windows.Forms.Label();
            this.backgroundWorkerExtract = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 115);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(270, 23);
            this.progressBar.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::MedStaff.Properties.Resources.auth;
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 78);
            this.panel1.TabIndex = 1;
            // 
            // lbl_Process
            // 
            this.lbl_Process.AutoSize = true;
            this.lbl_Process.Location = new System.Drawing.Point(81, 97);
            this.lbl_Process.Name = "lbl_Process";
            this.lbl_Process.Size = new System.Drawing.Size(132, 13);
            this.lbl_Process.TabIndex = 2;
            this.lbl_Process.Text = "Идет загрузка словарей";
            // 
            // backgroundWorkerExtract
            // 
            this.backgroundWorkerExtract.WorkerReportsProgress = true;
            this.backgroundWorkerExtract.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerExtract_DoWork);
            this.backgroundWorkerExtract.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerExtract_ProgressChanged);
            this.backgroundWorkerExtract.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerExtract_RunWorkerCompleted);
            // 
            // Form_Loader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(294, 150);
            this.Controls.Add(this.lbl_Process);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_Loader";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_Loader";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Each reported percentage goes straight into ProgressBar.Value, whose range stays at the
        /// default 0 to 100, so job and Flush must report within it; a report of 150, for example,
        /// throws on the UI thread.
        /// </summary>
        public Form_Loader(DelegateLoad job, VersionManager kladrVersionManager)
        {
            InitializeComponent();
            // Starting from Load rather than here runs the worker only once the form is about to
            // show.
            this.Load += this.LoadDictionaries;
            this.UseWaitCursor = true;
            _job = job;
            _kladrVersionManager = kladrVersionManager;
        }
        private void LoadDictionaries(object sender, EventArgs e)
        {
            backgroundWorker.RunWorkerAsync();
        }
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Runs off the UI thread, so nothing here touches controls; an exception from the job
            // arrives in e.Error.
            e.Result = _job.Invoke(worker);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }

            // Result is read only when Error is null, because RunWorkerCompletedEventArgs.Result
            // rethrows the error otherwise.
            bool result = e.Error == null && (bool)e.Result;

            if (result)
            {
                Logging.SystemLoggin.Write("Dictionaries loaded successfully .. ok");
            }
            else
            {
                Logging.SystemLoggin.Write("Faild to loaded Dictionaries");
                // Throwing here skips both the KLADR step and Close, so the splash stays up.
                throw new Exception("Faild to loaded Dictionaries");
            }


            // Extraction runs only when the shipped KLADR set is not unpacked yet. Otherwise the
            // splash closes right after the dictionaries load.
            if (!_kladrVersionManager.KladrUpToDate())
            {
                this.backgroundWorkerExtract.RunWorkerAsync();
            }
            else
            {
                this.Close();
            }
        }

        private void backgroundWorkerExtract_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = _kladrVersionManager.Flush(worker);
        }

        private void backgroundWorkerExtract_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Set on every report from the second worker, so the label changes at extraction's
            // first progress report.
            lbl_Process.Text = "Распаковка КЛАДР";
            progressBar.Value = e.ProgressPercentage;
        }

        private void backgroundWorkerExtract_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            bool result = e.Error == null && (bool)e.Result;
            if (result)
            {
                Logging.SystemLoggin.Write("Kladr extract successfully .. ok");
            }
            else
            {
                Logging.SystemLoggin.Write("Faild to extract Kladr");
                throw new Exception("Faild to extract Kladr");
            }
            this.Close();
        }
    }
}
