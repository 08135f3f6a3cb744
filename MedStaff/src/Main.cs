/*
 * Main window of a staff register. It loads the current user, the employee list and the staffing
 * table either from a remote MSDBServer, when the registry holds a connection address, or from
 * files in the common application data folder. It then shows the employees in a paged, read-only
 * grid. ConnectionString picks the mode: when set, card additions, edits and deletions go to the
 * server with the machine name; when empty, employee.xml or staff.xml is rewritten whole.
 * EmployeeList holds every loaded employee, while SearchList and NewParams hold the result and
 * criteria of the last search. Most refreshes rerun SetSearchList when NewParams is set, then set
 * p_now, p_by and p_total, then call SetGridItems. The paging properties write the page number and
 * page size to the registry, and a status-bar reminder counts this month's changed records near
 * the end of the month.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using MedStaff.Utils;
using MedStaff.Domain;
using MedStaff.Dictionaries;

using SystemDrawing = MedStaff.Drawing.SystemDrawing;

using MedStaff.Serialization;
using MedStaff.Logging;

using MSDBServer = MSData.MSDBServer;
using MSDBRequest = MSData.MSDBRequest;
using MSDBResponse = MSData.MSDBResponse;

#pragma warning disable 0168

namespace MedStaff
{
	/// <summary>
	/// Главная форма приложения
	/// </summary>
	public class Main : Form
	{
		/// <summary>
		/// Owns the binding source and both tool tips created with it in InitializeComponent, so
		/// Dispose releases them together.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Read-only grid with full-row selection, bound to employeeBindingSource1. It shows only
		/// one page at a time, because SetGridItems binds a table built from a slice of the current
		/// list.
		/// </summary>
		private System.Windows.Forms.DataGridView grid_main;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// The designer types this source to Employee. SetGridItems replaces its DataSource with
		/// the result of Converter.Transform, and the click, delete and print handlers cast that
		/// source back to DataTable and read each row's "ID" column.
		/// </summary>
		private System.Windows.Forms.BindingSource employeeBindingSource1;
		/// <summary>
		/// Case-insensitive substring filter on FIO. Pressing Enter here runs the same search as
		/// the Найти button.
		/// </summary>
		private System.Windows.Forms.TextBox txt_FioSearch;
		/// <summary>
		/// Read-only field; the chosen post is kept in Tag, which Search_Click casts to
		/// Dictionaries.Post.
		/// </summary>
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// The start-date criterion is used only while the picker's check box is ticked.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtp_StartDate;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// The end-date criterion is used only while the picker's check box is ticked.
		/// </summary>
		private System.Windows.Forms.DateTimePicker stp_EndDate;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.DataGridViewTextBoxColumn employeeEthnicGroupDataGridViewTextBoxColumn;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Button button12;
		/// <summary>
		/// Read-only field; the chosen subdivision is kept in Tag, which Search_Click casts to
		/// Dictionaries.Subdivision.
		/// </summary>
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// SNILS input with mask 000-000-000-00. Search_Click uses it only when every mask position
		/// is filled, and otherwise searches with an empty SNILS.
		/// </summary>
		private System.Windows.Forms.MaskedTextBox maskedTextBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// Reminder label. PrepareTooltipForBottomReminder hides it and moves the text to a tool
		/// tip; the card-click handler fills it and makes it visible again near the end of the
		/// month.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		/// <summary>
		/// Server reload link. It is hidden by the designer and shown only when the constructor's
		/// connection test succeeds.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel12;
		/// <summary>
		/// Network settings link, hidden by the designer.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel11;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel10;
		private System.Windows.Forms.ToolStripStatusLabel ExportSerchResultsInToExcel;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
		/// <summary>
		/// Shows "Страница x из y", written by SetGridItems from p_now and p_total.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel9;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel7;
		/// <summary>
		/// The page-size chooser. Its Text is the current page size, and the paging code parses it
		/// with decimal.Parse, so the menu items must stay numeric.
		/// </summary>
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
		private System.Windows.Forms.DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewImageColumn ImageHint;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn surnameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn patronameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn deathdateDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn documentDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn phoneDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn marriageStateDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn citezenshipStateDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn isRealPersonDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn hasAutoDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn fIODataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn BirthdateString;
		private System.Windows.Forms.DataGridViewTextBoxColumn birthdateDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn fullAgesDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn sexDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn SexName;
		private System.Windows.Forms.DataGridViewTextBoxColumn sNILSDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn SertificateDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn Post;
		private System.Windows.Forms.DataGridViewTextBoxColumn Subdivision;
		private System.Windows.Forms.DataGridViewTextBoxColumn QualificationDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn CategoryName;
		private System.Windows.Forms.DataGridViewTextBoxColumn CategoryDate;
		private System.Windows.Forms.DataGridViewLinkColumn editCardDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewLinkColumn editEducationDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewLinkColumn editJobDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewLinkColumn EditHistory;
		private System.Windows.Forms.DataGridViewTextBoxColumn ChangeTime;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Balloon tip set on the status strip and the header label when the month-end reminder
		/// applies.
		/// </summary>
		private System.Windows.Forms.ToolTip reminderTip;

		/// <summary>
		/// Set to false when a connection test, the user settings dialog or any of the data loads
		/// in the constructor fails or is cancelled.
		/// </summary>
		public bool Initialize = true;

		public Dictionary<object, object> Cache = new Dictionary<object,object>();

		/// <summary>
		/// Empty means local file mode. Otherwise it holds the remoting URL, and every create,
		/// update and delete branch below goes to the server instead of the XML file.
		/// </summary>
		public string ConnectionString = string.Empty;

		/// <summary>
		/// Advanced criteria edited through Form_Expand. They only take effect when Search_Click
		/// copies them into a new NewParams.
		/// </summary>
		public SearchParams extra = new SearchParams();
		/// <summary>
		/// One of the two formats below, chosen by window width in SetGridItems and Main_Resize.
		/// </summary>
		internal String reminder = string.Empty;
		/// <summary>
		/// {0} is the number of days until the first of next month, and {1} is the number of
		/// employees changed since the first of this month.
		/// </summary>
		internal String reminderFull = @"Данные за текущий месяц нужно предоставить через {0} дня (всего изменённых записей: {1})";
		internal String reminderShort = @"Предоставить данные через {0} дня (изменённых записей: {1})";

		/// <summary>
		/// Disposes the designer container, and with it the binding source and tool tips, before
		/// the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Main_Load is subscribed here, before the constructor adds
		/// OnMainFormLoad, which fixes their order on Load. The column DataPropertyName values must
		/// match the column names of the table that SetGridItems binds. The drop-down's "10" is the
		/// fallback page size when the registry has none.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel12 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel10 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel11 = new System.Windows.Forms.ToolStripStatusLabel();
			this.ExportSerchResultsInToExcel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel9 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel7 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.grid_main = new System.Windows.Forms.DataGridView();
			this.iDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ImageHint = new System.Windows.Forms.DataGridViewImageColumn();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.surnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.patronameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.deathdateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.documentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.phoneDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.marriageStateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.citezenshipStateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.isRealPersonDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.hasAutoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.fIODataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BirthdateString = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.birthdateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.fullAgesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sexDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SexName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sNILSDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SertificateDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Post = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Subdivision = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.QualificationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CategoryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CategoryDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.editCardDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this.editEducationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this.editJobDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this.EditHistory = new System.Windows.Forms.DataGridViewLinkColumn();
			this.ChangeTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.employeeBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.button11 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.button12 = new System.Windows.Forms.Button();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.stp_EndDate = new System.Windows.Forms.DateTimePicker();
			this.dtp_StartDate = new System.Windows.Forms.DateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.button10 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_FioSearch = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.label10 = new System.Windows.Forms.Label();
			this.reminderTip = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid_main)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource1)).BeginInit();
			this.panel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(792, 120);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			this.label1.Paint += new System.Windows.Forms.PaintEventHandler(this.label1_Paint);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.statusStrip1);
			this.panel1.Controls.Add(this.grid_main);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 120);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(6);
			this.panel1.Size = new System.Drawing.Size(792, 453);
			this.panel1.TabIndex = 1;
			// 
			// statusStrip1
			// 
			this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1,
			this.toolStripStatusLabel2,
			this.toolStripStatusLabel3,
			this.toolStripStatusLabel10,
			this.ExportSerchResultsInToExcel,
			this.toolStripStatusLabel12,
			this.toolStripStatusLabel11,
			this.toolStripStatusLabel4,
			this.toolStripStatusLabel9,
			this.toolStripStatusLabel5,
			this.toolStripStatusLabel6,
			this.toolStripStatusLabel7,
			this.toolStripDropDownButton1});
			this.statusStrip1.Location = new System.Drawing.Point(6, 425);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.ShowItemToolTips = true;
			this.statusStrip1.Size = new System.Drawing.Size(780, 22);
			this.statusStrip1.TabIndex = 4;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			this.toolStripStatusLabel3.Size = new System.Drawing.Size(342, 17);
			this.toolStripStatusLabel3.Spring = true;
			this.toolStripStatusLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel12
			// 
			this.toolStripStatusLabel12.IsLink = true;
			this.toolStripStatusLabel12.Name = "toolStripStatusLabel12";
			this.toolStripStatusLabel12.Size = new System.Drawing.Size(13, 17);
			this.toolStripStatusLabel12.Text = "9";
			this.toolStripStatusLabel12.ToolTipText = "Настройки подключения";
			this.toolStripStatusLabel12.Visible = false;
			this.toolStripStatusLabel12.Click += new System.EventHandler(this.toolStripStatusLabel12_Click);
			// 
			// toolStripStatusLabel10
			// 
			this.toolStripStatusLabel10.IsLink = true;
			this.toolStripStatusLabel10.Name = "toolStripStatusLabel10";
			this.toolStripStatusLabel10.Size = new System.Drawing.Size(20, 17);
			this.toolStripStatusLabel10.Text = "Bc";
			this.toolStripStatusLabel10.ToolTipText = "Создать резервную копию";
			this.toolStripStatusLabel10.Click += new System.EventHandler(this.BackUp_Click);
			// 
			// toolStripStatusLabel11
			// 
			this.toolStripStatusLabel11.IsLink = true;
			this.toolStripStatusLabel11.Name = "toolStripStatusLabel11";
			this.toolStripStatusLabel11.Size = new System.Drawing.Size(13, 17);
			this.toolStripStatusLabel11.Text = "8";
			this.toolStripStatusLabel11.ToolTipText = "Настройки подключения";
			this.toolStripStatusLabel11.Visible = false;
			this.toolStripStatusLabel11.Click += new System.EventHandler(this.toolStripStatusLabel11_Click);
			// 
			// ExportSerchResultsInToExcel
			// 
			this.ExportSerchResultsInToExcel.IsLink = true;
			this.ExportSerchResultsInToExcel.Name = "ExportSerchResultsInToExcel";
			this.ExportSerchResultsInToExcel.Size = new System.Drawing.Size(22, 17);
			this.ExportSerchResultsInToExcel.Text = "Xls";
			this.ExportSerchResultsInToExcel.ToolTipText = "Экспортировать результаты поиска в Excel";
			this.ExportSerchResultsInToExcel.Click += new System.EventHandler(this.ExportSerchResultsInToExcel_Click);
			// 
			// toolStripStatusLabel4
			// 
			this.toolStripStatusLabel4.IsLink = true;
			this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
			this.toolStripStatusLabel4.Size = new System.Drawing.Size(13, 17);
			this.toolStripStatusLabel4.Text = "1";
			this.toolStripStatusLabel4.ToolTipText = "На первую страницу";
			this.toolStripStatusLabel4.Click += new System.EventHandler(this.toolStripStatusLabel4_Click);
			// 
			// toolStripStatusLabel9
			// 
			this.toolStripStatusLabel9.Name = "toolStripStatusLabel9";
			this.toolStripStatusLabel9.Size = new System.Drawing.Size(13, 17);
			this.toolStripStatusLabel9.Text = "6";
			// 
			// toolStripStatusLabel5
			// 
			this.toolStripStatusLabel5.IsLink = true;
			this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
			this.toolStripStatusLabel5.Size = new System.Drawing.Size(13, 17);
			this.toolStripStatusLabel5.Text = "2";
			this.toolStripStatusLabel5.ToolTipText = "Назад";
			this.toolStripStatusLabel5.Click += new System.EventHandler(this.toolStripStatusLabel5_Click);
			// 
			// toolStripStatusLabel6
			// 
			this.toolStripStatusLabel6.IsLink = true;
			this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
			this.toolStripStatusLabel6.Size = new System.Drawing.Size(13, 17);
			this.toolStripStatusLabel6.Text = "3";
			this.toolStripStatusLabel6.ToolTipText = "Вперёд";
			this.toolStripStatusLabel6.Click += new System.EventHandler(this.toolStripStatusLabel6_Click);
			// 
			// toolStripStatusLabel7
			// 
			this.toolStripStatusLabel7.IsLink = true;
			this.toolStripStatusLabel7.Name = "toolStripStatusLabel7";
			this.toolStripStatusLabel7.Size = new System.Drawing.Size(23, 17);
			this.toolStripStatusLabel7.Text = ">>";
			this.toolStripStatusLabel7.ToolTipText = "На последнюю страницу";
			this.toolStripStatusLabel7.Click += new System.EventHandler(this.toolStripStatusLabel7_Click);
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem5,
			this.toolStripMenuItem4,
			this.toolStripMenuItem3,
			this.toolStripMenuItem2,
			this.toolStripMenuItem6});
			this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(32, 20);
			this.toolStripDropDownButton1.Text = "10";
			this.toolStripDropDownButton1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButton1_DropDownItemClicked);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(98, 22);
			this.toolStripMenuItem5.Text = "1000";
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(98, 22);
			this.toolStripMenuItem4.Text = "500";
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(98, 22);
			this.toolStripMenuItem3.Text = "200";
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(98, 22);
			this.toolStripMenuItem2.Text = "100";
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(98, 22);
			this.toolStripMenuItem6.Text = "10";
			// 
			// grid_main
			// 
			this.grid_main.AllowUserToAddRows = false;
			this.grid_main.AllowUserToDeleteRows = false;
			this.grid_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grid_main.AutoGenerateColumns = false;
			this.grid_main.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grid_main.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.grid_main.BackgroundColor = System.Drawing.Color.White;
			this.grid_main.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grid_main.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grid_main.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.iDDataGridViewTextBoxColumn,
			this.ImageHint,
			this.nameDataGridViewTextBoxColumn,
			this.surnameDataGridViewTextBoxColumn,
			this.patronameDataGridViewTextBoxColumn,
			this.deathdateDataGridViewTextBoxColumn,
			this.documentDataGridViewTextBoxColumn,
			this.phoneDataGridViewTextBoxColumn,
			this.marriageStateDataGridViewTextBoxColumn,
			this.citezenshipStateDataGridViewTextBoxColumn,
			this.isRealPersonDataGridViewTextBoxColumn,
			this.hasAutoDataGridViewTextBoxColumn,
			this.fIODataGridViewTextBoxColumn,
			this.BirthdateString,
			this.birthdateDataGridViewTextBoxColumn,
			this.fullAgesDataGridViewTextBoxColumn,
			this.sexDataGridViewTextBoxColumn,
			this.SexName,
			this.sNILSDataGridViewTextBoxColumn,
			this.SertificateDate,
			this.Post,
			this.Subdivision,
			this.QualificationDate,
			this.CategoryName,
			this.CategoryDate,
			this.editCardDataGridViewTextBoxColumn,
			this.editEducationDataGridViewTextBoxColumn,
			this.editJobDataGridViewTextBoxColumn,
			this.EditHistory,
			this.ChangeTime});
			this.grid_main.DataSource = this.employeeBindingSource1;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grid_main.DefaultCellStyle = dataGridViewCellStyle1;
			this.grid_main.Location = new System.Drawing.Point(6, 137);
			this.grid_main.Name = "grid_main";
			this.grid_main.ReadOnly = true;
			this.grid_main.RowHeadersVisible = false;
			this.grid_main.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grid_main.Size = new System.Drawing.Size(780, 285);
			this.grid_main.TabIndex = 3;
			this.grid_main.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.EmployeeDataSelect_CellContentClick);
			// 
			// iDDataGridViewTextBoxColumn
			// 
			this.iDDataGridViewTextBoxColumn.DataPropertyName = "ID";
			this.iDDataGridViewTextBoxColumn.HeaderText = "ID";
			this.iDDataGridViewTextBoxColumn.Name = "iDDataGridViewTextBoxColumn";
			this.iDDataGridViewTextBoxColumn.ReadOnly = true;
			this.iDDataGridViewTextBoxColumn.Visible = false;
			// 
			// ImageHint
			// 
			this.ImageHint.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ImageHint.DataPropertyName = "ImageHint";
			this.ImageHint.FillWeight = 1F;
			this.ImageHint.HeaderText = "Статус";
			this.ImageHint.MinimumWidth = 60;
			this.ImageHint.Name = "ImageHint";
			this.ImageHint.ReadOnly = true;
			this.ImageHint.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ImageHint.Width = 60;
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			this.nameDataGridViewTextBoxColumn.ReadOnly = true;
			this.nameDataGridViewTextBoxColumn.Visible = false;
			// 
			// surnameDataGridViewTextBoxColumn
			// 
			this.surnameDataGridViewTextBoxColumn.DataPropertyName = "Surname";
			this.surnameDataGridViewTextBoxColumn.HeaderText = "Surname";
			this.surnameDataGridViewTextBoxColumn.Name = "surnameDataGridViewTextBoxColumn";
			this.surnameDataGridViewTextBoxColumn.ReadOnly = true;
			this.surnameDataGridViewTextBoxColumn.Visible = false;
			// 
			// patronameDataGridViewTextBoxColumn
			// 
			this.patronameDataGridViewTextBoxColumn.DataPropertyName = "Patroname";
			this.patronameDataGridViewTextBoxColumn.HeaderText = "Patroname";
			this.patronameDataGridViewTextBoxColumn.Name = "patronameDataGridViewTextBoxColumn";
			this.patronameDataGridViewTextBoxColumn.ReadOnly = true;
			this.patronameDataGridViewTextBoxColumn.Visible = false;
			// 
			// deathdateDataGridViewTextBoxColumn
			// 
			this.deathdateDataGridViewTextBoxColumn.DataPropertyName = "Deathdate";
			this.deathdateDataGridViewTextBoxColumn.HeaderText = "Deathdate";
			this.deathdateDataGridViewTextBoxColumn.Name = "deathdateDataGridViewTextBoxColumn";
			this.deathdateDataGridViewTextBoxColumn.ReadOnly = true;
			this.deathdateDataGridViewTextBoxColumn.Visible = false;
			// 
			// documentDataGridViewTextBoxColumn
			// 
			this.documentDataGridViewTextBoxColumn.DataPropertyName = "Document";
			this.documentDataGridViewTextBoxColumn.HeaderText = "Document";
			this.documentDataGridViewTextBoxColumn.Name = "documentDataGridViewTextBoxColumn";
			this.documentDataGridViewTextBoxColumn.ReadOnly = true;
			this.documentDataGridViewTextBoxColumn.Visible = false;
			// 
			// phoneDataGridViewTextBoxColumn
			// 
			this.phoneDataGridViewTextBoxColumn.DataPropertyName = "Phone";
			this.phoneDataGridViewTextBoxColumn.HeaderText = "Phone";
			this.phoneDataGridViewTextBoxColumn.Name = "phoneDataGridViewTextBoxColumn";
			this.phoneDataGridViewTextBoxColumn.ReadOnly = true;
			this.phoneDataGridViewTextBoxColumn.Visible = false;
			// 
			// marriageStateDataGridViewTextBoxColumn
			// 
			this.marriageStateDataGridViewTextBoxColumn.DataPropertyName = "MarriageState";
			this.marriageStateDataGridViewTextBoxColumn.HeaderText = "MarriageState";
			this.marriageStateDataGridViewTextBoxColumn.Name = "marriageStateDataGridViewTextBoxColumn";
			this.marriageStateDataGridViewTextBoxColumn.ReadOnly = true;
			this.marriageStateDataGridViewTextBoxColumn.Visible = false;
			// 
			// citezenshipStateDataGridViewTextBoxColumn
			// 
			this.citezenshipStateDataGridViewTextBoxColumn.DataPropertyName = "CitezenshipState";
			this.citezenshipStateDataGridViewTextBoxColumn.HeaderText = "CitezenshipState";
			this.citezenshipStateDataGridViewTextBoxColumn.Name = "citezenshipStateDataGridViewTextBoxColumn";
			this.citezenshipStateDataGridViewTextBoxColumn.ReadOnly = true;
			this.citezenshipStateDataGridViewTextBoxColumn.Visible = false;
			// 
			// isRealPersonDataGridViewTextBoxColumn
			// 
			this.isRealPersonDataGridViewTextBoxColumn.DataPropertyName = "IsRealPerson";
			this.isRealPersonDataGridViewTextBoxColumn.HeaderText = "IsRealPerson";
			this.isRealPersonDataGridViewTextBoxColumn.Name = "isRealPersonDataGridViewTextBoxColumn";
			this.isRealPersonDataGridViewTextBoxColumn.ReadOnly = true;
			this.isRealPersonDataGridViewTextBoxColumn.Visible = false;
			// 
			// hasAutoDataGridViewTextBoxColumn
			// 
			this.hasAutoDataGridViewTextBoxColumn.DataPropertyName = "HasAuto";
			this.hasAutoDataGridViewTextBoxColumn.HeaderText = "HasAuto";
			this.hasAutoDataGridViewTextBoxColumn.Name = "hasAutoDataGridViewTextBoxColumn";
			this.hasAutoDataGridViewTextBoxColumn.ReadOnly = true;
			this.hasAutoDataGridViewTextBoxColumn.Visible = false;
			// 
			// fIODataGridViewTextBoxColumn
			// 
			this.fIODataGridViewTextBoxColumn.DataPropertyName = "FIO";
			this.fIODataGridViewTextBoxColumn.FillWeight = 101.7259F;
			this.fIODataGridViewTextBoxColumn.HeaderText = "ФИО";
			this.fIODataGridViewTextBoxColumn.Name = "fIODataGridViewTextBoxColumn";
			this.fIODataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// BirthdateString
			// 
			this.BirthdateString.DataPropertyName = "BirthdateString";
			this.BirthdateString.HeaderText = "Дата рождения";
			this.BirthdateString.Name = "BirthdateString";
			this.BirthdateString.ReadOnly = true;
			this.BirthdateString.Visible = false;
			// 
			// birthdateDataGridViewTextBoxColumn
			// 
			this.birthdateDataGridViewTextBoxColumn.DataPropertyName = "Birthdate";
			dataGridViewCellStyle2.Format = "d";
			dataGridViewCellStyle2.NullValue = null;
			this.birthdateDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.birthdateDataGridViewTextBoxColumn.HeaderText = "Birthdate";
			this.birthdateDataGridViewTextBoxColumn.Name = "birthdateDataGridViewTextBoxColumn";
			this.birthdateDataGridViewTextBoxColumn.ReadOnly = true;
			this.birthdateDataGridViewTextBoxColumn.Visible = false;
			// 
			// fullAgesDataGridViewTextBoxColumn
			// 
			this.fullAgesDataGridViewTextBoxColumn.DataPropertyName = "FullAges";
			this.fullAgesDataGridViewTextBoxColumn.FillWeight = 101.7259F;
			this.fullAgesDataGridViewTextBoxColumn.HeaderText = "Полных лет";
			this.fullAgesDataGridViewTextBoxColumn.Name = "fullAgesDataGridViewTextBoxColumn";
			this.fullAgesDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// sexDataGridViewTextBoxColumn
			// 
			this.sexDataGridViewTextBoxColumn.DataPropertyName = "Sex";
			this.sexDataGridViewTextBoxColumn.HeaderText = "Sex";
			this.sexDataGridViewTextBoxColumn.Name = "sexDataGridViewTextBoxColumn";
			this.sexDataGridViewTextBoxColumn.ReadOnly = true;
			this.sexDataGridViewTextBoxColumn.Visible = false;
			// 
			// SexName
			// 
			this.SexName.DataPropertyName = "SexName";
			this.SexName.HeaderText = "SexName";
			this.SexName.Name = "SexName";
			this.SexName.ReadOnly = true;
			this.SexName.Visible = false;
			// 
			// sNILSDataGridViewTextBoxColumn
			// 
			this.sNILSDataGridViewTextBoxColumn.DataPropertyName = "SNILS";
			this.sNILSDataGridViewTextBoxColumn.HeaderText = "SNILS";
			this.sNILSDataGridViewTextBoxColumn.Name = "sNILSDataGridViewTextBoxColumn";
			this.sNILSDataGridViewTextBoxColumn.ReadOnly = true;
			this.sNILSDataGridViewTextBoxColumn.Visible = false;
			// 
			// SertificateDate
			// 
			this.SertificateDate.DataPropertyName = "SertificateDate";
			this.SertificateDate.HeaderText = "Дата выдачи сертификата";
			this.SertificateDate.Name = "SertificateDate";
			this.SertificateDate.ReadOnly = true;
			this.SertificateDate.Visible = false;
			// 
			// Post
			// 
			this.Post.DataPropertyName = "Post";
			this.Post.HeaderText = "Должность";
			this.Post.Name = "Post";
			this.Post.ReadOnly = true;
			this.Post.Visible = false;
			// 
			// Subdivision
			// 
			this.Subdivision.DataPropertyName = "Subdivision";
			this.Subdivision.HeaderText = "Подразделение";
			this.Subdivision.Name = "Subdivision";
			this.Subdivision.ReadOnly = true;
			this.Subdivision.Visible = false;
			// 
			// QualificationDate
			// 
			this.QualificationDate.DataPropertyName = "ImprovmentDate";
			this.QualificationDate.HeaderText = "Повышение квалификации";
			this.QualificationDate.Name = "QualificationDate";
			this.QualificationDate.ReadOnly = true;
			this.QualificationDate.Visible = false;
			// 
			// CategoryName
			// 
			this.CategoryName.DataPropertyName = "CategoryName";
			this.CategoryName.HeaderText = "Категория";
			this.CategoryName.Name = "CategoryName";
			this.CategoryName.ReadOnly = true;
			this.CategoryName.Visible = false;
			// 
			// CategoryDate
			// 
			this.CategoryDate.DataPropertyName = "CategoryDate";
			this.CategoryDate.HeaderText = "Дата категории";
			this.CategoryDate.Name = "CategoryDate";
			this.CategoryDate.ReadOnly = true;
			this.CategoryDate.Visible = false;
			// 
			// editCardDataGridViewTextBoxColumn
			// 
			this.editCardDataGridViewTextBoxColumn.ActiveLinkColor = System.Drawing.Color.Blue;
			this.editCardDataGridViewTextBoxColumn.DataPropertyName = "EditCard";
			this.editCardDataGridViewTextBoxColumn.FillWeight = 101.7259F;
			this.editCardDataGridViewTextBoxColumn.HeaderText = "Карточка сотрудника";
			this.editCardDataGridViewTextBoxColumn.Name = "editCardDataGridViewTextBoxColumn";
			this.editCardDataGridViewTextBoxColumn.ReadOnly = true;
			this.editCardDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.editCardDataGridViewTextBoxColumn.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// editEducationDataGridViewTextBoxColumn
			// 
			this.editEducationDataGridViewTextBoxColumn.ActiveLinkColor = System.Drawing.Color.Blue;
			this.editEducationDataGridViewTextBoxColumn.DataPropertyName = "EditEducation";
			this.editEducationDataGridViewTextBoxColumn.FillWeight = 101.7259F;
			this.editEducationDataGridViewTextBoxColumn.HeaderText = "Образование";
			this.editEducationDataGridViewTextBoxColumn.Name = "editEducationDataGridViewTextBoxColumn";
			this.editEducationDataGridViewTextBoxColumn.ReadOnly = true;
			this.editEducationDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.editEducationDataGridViewTextBoxColumn.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// editJobDataGridViewTextBoxColumn
			// 
			this.editJobDataGridViewTextBoxColumn.ActiveLinkColor = System.Drawing.Color.Blue;
			this.editJobDataGridViewTextBoxColumn.DataPropertyName = "EditJob";
			this.editJobDataGridViewTextBoxColumn.FillWeight = 101.7259F;
			this.editJobDataGridViewTextBoxColumn.HeaderText = "Личное дело";
			this.editJobDataGridViewTextBoxColumn.Name = "editJobDataGridViewTextBoxColumn";
			this.editJobDataGridViewTextBoxColumn.ReadOnly = true;
			this.editJobDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.editJobDataGridViewTextBoxColumn.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// EditHistory
			// 
			this.EditHistory.ActiveLinkColor = System.Drawing.Color.Blue;
			this.EditHistory.DataPropertyName = "EditHistory";
			this.EditHistory.HeaderText = "Невыплаты";
			this.EditHistory.Name = "EditHistory";
			this.EditHistory.ReadOnly = true;
			this.EditHistory.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// ChangeTime
			// 
			this.ChangeTime.DataPropertyName = "ChangeTime";
			this.ChangeTime.HeaderText = "Дата изменения";
			this.ChangeTime.Name = "ChangeTime";
			this.ChangeTime.ReadOnly = true;
			this.ChangeTime.Visible = false;
			// 
			// employeeBindingSource1
			// 
			this.employeeBindingSource1.DataSource = typeof(MedStaff.Domain.Employee);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.button11);
			this.panel2.Controls.Add(this.button9);
			this.panel2.Controls.Add(this.button8);
			this.panel2.Controls.Add(this.button7);
			this.panel2.Controls.Add(this.button6);
			this.panel2.Controls.Add(this.button5);
			this.panel2.Controls.Add(this.button2);
			this.panel2.Controls.Add(this.button1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(6, 102);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 6);
			this.panel2.Size = new System.Drawing.Size(780, 35);
			this.panel2.TabIndex = 2;
			// 
			// button11
			// 
			this.button11.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.button11.Location = new System.Drawing.Point(564, 6);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(129, 23);
			this.button11.TabIndex = 26;
			this.button11.Text = "Штатное расписание";
			this.button11.UseVisualStyleBackColor = true;
			this.button11.Click += new System.EventHandler(this.button11_Click);
			// 
			// button9
			// 
			this.button9.Location = new System.Drawing.Point(440, 6);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(75, 23);
			this.button9.TabIndex = 25;
			this.button9.Text = "Печать";
			this.button9.UseVisualStyleBackColor = true;
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// button8
			// 
			this.button8.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.button8.Location = new System.Drawing.Point(699, 6);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(75, 23);
			this.button8.TabIndex = 27;
			this.button8.Text = "Колонки";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new System.EventHandler(this.Columns_Click);
			// 
			// button7
			// 
			this.button7.Location = new System.Drawing.Point(278, 6);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(75, 23);
			this.button7.TabIndex = 23;
			this.button7.Text = "Импорт данных";
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new System.EventHandler(this.Import_Click);
			// 
			// button6
			// 
			this.button6.Enabled = false;
			this.button6.Location = new System.Drawing.Point(359, 6);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(75, 23);
			this.button6.TabIndex = 24;
			this.button6.Text = "Архив";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button5
			// 
			this.button5.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button5.Location = new System.Drawing.Point(197, 6);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(75, 23);
			this.button5.TabIndex = 22;
			this.button5.Text = "Экспорт";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button2.Location = new System.Drawing.Point(116, 6);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 21;
			this.button2.Text = "Удалить";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button1.Location = new System.Drawing.Point(6, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 23);
			this.button1.TabIndex = 20;
			this.button1.Text = "Новая карточка";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pictureBox1);
			this.groupBox1.Controls.Add(this.maskedTextBox1);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.button12);
			this.groupBox1.Controls.Add(this.textBox3);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.button4);
			this.groupBox1.Controls.Add(this.button3);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.stp_EndDate);
			this.groupBox1.Controls.Add(this.dtp_StartDate);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.button10);
			this.groupBox1.Controls.Add(this.textBox2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txt_FioSearch);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(152)))), ((int)(((byte)(109)))));
			this.groupBox1.Location = new System.Drawing.Point(6, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(780, 96);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Параметры поиска";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox1.Location = new System.Drawing.Point(758, 74);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 26;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// maskedTextBox1
			// 
			this.maskedTextBox1.BackColor = System.Drawing.Color.Gainsboro;
			this.maskedTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.maskedTextBox1.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.maskedTextBox1.Location = new System.Drawing.Point(421, 21);
			this.maskedTextBox1.Mask = "000-000-000-00";
			this.maskedTextBox1.Name = "maskedTextBox1";
			this.maskedTextBox1.Size = new System.Drawing.Size(103, 16);
			this.maskedTextBox1.TabIndex = 2;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label12.ForeColor = System.Drawing.Color.Black;
			this.label12.Location = new System.Drawing.Point(366, 22);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(49, 16);
			this.label12.TabIndex = 24;
			this.label12.Text = "СНИЛС";
			// 
			// button12
			// 
			this.button12.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button12.Location = new System.Drawing.Point(332, 41);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(28, 20);
			this.button12.TabIndex = 23;
			this.button12.Text = "...";
			this.button12.UseVisualStyleBackColor = true;
			this.button12.Click += new System.EventHandler(this.button12_Click);
			// 
			// textBox3
			// 
			this.textBox3.BackColor = System.Drawing.Color.Gainsboro;
			this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox3.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.textBox3.Location = new System.Drawing.Point(111, 43);
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(215, 16);
			this.textBox3.TabIndex = 3;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(6, 43);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(99, 16);
			this.label9.TabIndex = 21;
			this.label9.Text = "Подразделение";
			// 
			// button4
			// 
			this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button4.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button4.Location = new System.Drawing.Point(699, 14);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 23);
			this.button4.TabIndex = 8;
			this.button4.Text = "Очистить";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button3.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button3.Location = new System.Drawing.Point(618, 14);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 7;
			this.button3.Text = "Найти";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.Search_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point(333, 67);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(200, 16);
			this.label5.TabIndex = 18;
			this.label5.Text = "Окончание трудовых отношений";
			// 
			// stp_EndDate
			// 
			this.stp_EndDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.stp_EndDate.Checked = false;
			this.stp_EndDate.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.stp_EndDate.Location = new System.Drawing.Point(539, 65);
			this.stp_EndDate.Name = "stp_EndDate";
			this.stp_EndDate.ShowCheckBox = true;
			this.stp_EndDate.Size = new System.Drawing.Size(136, 21);
			this.stp_EndDate.TabIndex = 6;
			// 
			// dtp_StartDate
			// 
			this.dtp_StartDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.dtp_StartDate.Checked = false;
			this.dtp_StartDate.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.dtp_StartDate.Location = new System.Drawing.Point(191, 65);
			this.dtp_StartDate.Name = "dtp_StartDate";
			this.dtp_StartDate.ShowCheckBox = true;
			this.dtp_StartDate.Size = new System.Drawing.Size(136, 21);
			this.dtp_StartDate.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(6, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(179, 16);
			this.label4.TabIndex = 15;
			this.label4.Text = "Начало трудовых отношений";
			// 
			// button10
			// 
			this.button10.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.button10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button10.Location = new System.Drawing.Point(647, 41);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(28, 20);
			this.button10.TabIndex = 14;
			this.button10.Text = "...";
			this.button10.UseVisualStyleBackColor = true;
			this.button10.Click += new System.EventHandler(this.button10_Click);
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.Color.Gainsboro;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.textBox2.Location = new System.Drawing.Point(446, 43);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(195, 16);
			this.textBox2.TabIndex = 4;
			this.textBox2.DoubleClick += new System.EventHandler(this.button10_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(366, 43);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Должность";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(6, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "ФИО";
			// 
			// txt_FioSearch
			// 
			this.txt_FioSearch.BackColor = System.Drawing.Color.Gainsboro;
			this.txt_FioSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txt_FioSearch.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.txt_FioSearch.Location = new System.Drawing.Point(81, 21);
			this.txt_FioSearch.Name = "txt_FioSearch";
			this.txt_FioSearch.Size = new System.Drawing.Size(279, 16);
			this.txt_FioSearch.TabIndex = 1;
			this.txt_FioSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_FioSearch_KeyDown);
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.White;
			this.label6.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label6.Location = new System.Drawing.Point(713, 9);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(67, 14);
			this.label6.TabIndex = 102;
			this.label6.Text = "Настройки";
			this.label6.Click += new System.EventHandler(this.OpenSettingsForm);
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.White;
			this.label7.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label7.Location = new System.Drawing.Point(625, 9);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(82, 14);
			this.label7.TabIndex = 101;
			this.label7.Text = "О программе";
			this.label7.Click += new System.EventHandler(this.label7_Click);
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.AutoSize = true;
			this.label8.BackColor = System.Drawing.Color.White;
			this.label8.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label8.Location = new System.Drawing.Point(567, 9);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(52, 14);
			this.label8.TabIndex = 100;
			this.label8.Text = "Помощь";
			this.label8.Click += new System.EventHandler(this.label8_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "Excel files|*.xls";
			// 
			// toolTip1
			// 
			this.toolTip1.IsBalloon = true;
			// 
			// label10
			// 
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label10.Location = new System.Drawing.Point(494, 9);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(67, 14);
			this.label10.TabIndex = 99;
			this.label10.Text = "Аналитика";
			this.label10.Click += new System.EventHandler(this.label10_Click);
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "Main";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Регистр медицинских работников";
			this.Load += new System.EventHandler(this.Main_Load);
			this.Shown += new System.EventHandler(this.Main_Shown);
			this.Resize += new System.EventHandler(this.Main_Resize);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid_main)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Loads everything the window needs before it is shown. The steps are: connect to the
		/// server if configured, obtain or create the user settings, load employees, restore
		/// paging, then load the staffing table. Each step catches its own exceptions and sets
		/// Initialize to false, so later steps still run. A failed connection test returns at once.
		/// </summary>
		public Main(User nUser)
		{
			InitializeComponent();

            // This adapter reads and writes the binary user file here and in OnMainFormLoad and
            // OpenSettingsForm. It is also handed to the import and backup forms.
            DataAdapter = new MedStaff.Serialization.SystemAdapter();

			// Touches only controls, so it is safe to run before RegHandler exists.
			SetupFormInterface();
			Program.SetupMainForm(this);

			// Added after InitializeComponent subscribed Main_Load, so on Load the grid is filled
			// first and the migration in OnMainFormLoad runs second.
			this.Load += new EventHandler(OnMainFormLoad);
			pictureBox1.Image = MedStaff.Properties.Resources.navigation_270_white;
			// A null argument leaves CurrentUser null. In local mode it is replaced below by the
			// first user from Data.dat anyway.
			if(nUser != null)
			{
				CurrentUser = nUser;
			}

			// Must exist before p_now and p_by are assigned further down, because their setters
			// write to it.
			RegHandler = new MyRegistry.Handler(SystemVariables.RegistryFolder);

/// ^ ^ ^ ^
/// Получение данных с сервера
/// ^ ^ ^ ^
			ConnectionString = RegHandler.GetValue("connection");
			if(ConnectionString.Length > 0)
			{
				ConnectionString = string.Format(@"tcp://{0}/Listner", ConnectionString);
				try
				{
					// Activator.GetObject only builds a remoting proxy, so TestConnection is the
					// first call that reaches the server.
					obj = (MSDBServer)Activator.GetObject(typeof(MSDBServer), ConnectionString);
					if(obj != null && obj.TestConnection())
					{
						this.toolStripStatusLabel12.Enabled = true;
						this.toolStripStatusLabel12.Visible = true;
					}
					else
					{
						MessageBox.Show(@"Ошибка подключения");
						SystemLoggin.Write(@"Ошибка подключения");
						// Returning here leaves EmployeeList, StaffEntryList and the paging state
						// unset. Initialize reports the failure.
						this.Initialize = false;
						return;
					}
				} catch
				{
					MessageBox.Show(@"Ошибка подключения");
					SystemLoggin.Write(@"Ошибка подключения");
					this.Initialize = false;
					return;
				}
			}
/// v v v v
/// Получение данных о пользователе
/// v v v v
			try
			{
				if(ConnectionString.Length > 0)
				{
/// ---- Если подключаемся к серверу ----
					if(this.CurrentUser.FIO == null)
					{
						// On the server, a user without FIO is treated as not configured yet, so
						// the settings dialog is forced before anything else.
						Form_Options FormOptions =
							new Form_Options(this.CurrentUser, this.TerritoryList, this.NomenclatureList, this.LevelList);
						FormOptions.SubjectRf = this.SubjectRfList;
						FormOptions.KladrClassificatorList = this.KladrClassificatorList;
						if(FormOptions.ShowDialog() == DialogResult.OK)
						{
							MSDBRequest request = new MSDBRequest();
							request.Operation = @"SetUser";
							request.Parameters = new object[2];
							// Every server request in this form puts the data first and the
							// machine name last.
							request.Parameters[0] = Converter.MigrateUserBack(this.CurrentUser);
							request.Parameters[1] = Environment.MachineName;
							obj.SendRequest(request);
						}
						else
						{
							// Cancelling the first-time settings marks start-up as failed, but the
							// employee and staff loads below still run.
							this.Initialize = false;
						}
					}
				}
				else
				{
/// ---- Если нет -----
					List<User> UList;
					// Local mode keeps the user as a one-element list in a binary file.
					if(File.Exists(SystemVariables.CommonApplicationDataFolder + @"Data.dat"))
					{
						this.DataAdapter.ListBinaryDeserialize<User>(out UList, SystemVariables.CommonApplicationDataFolder + @"Data.dat");
						// Only the first stored user is used; a null FIO means the settings dialog
						// was never completed.
						if(UList[0].FIO == null)
						{
							Form_Options FormOptions =
								new Form_Options(UList[0], this.TerritoryList, this.NomenclatureList, this.LevelList);
							FormOptions.SubjectRf = this.SubjectRfList;
							FormOptions.KladrClassificatorList = this.KladrClassificatorList;
							if(FormOptions.ShowDialog() == DialogResult.OK)
							{
								// The file is rewritten only on OK, with the user object the
								// dialog edited in place.
								this.DataAdapter.ListBinarySerialize<User>(UList, SystemVariables.CommonApplicationDataFolder + @"Data.dat");
							}
							else
							{
								this.Initialize = false;
							}
						}
					}
					else
					{
						// First run: a blank user is created and saved only if the dialog is
						// confirmed.
						UList = new List<User>();
						UList.Add(new User());

						Form_Options FormOptions =
							new Form_Options(UList[0], this.TerritoryList, this.NomenclatureList, this.LevelList);
						FormOptions.SubjectRf = this.SubjectRfList;
						FormOptions.KladrClassificatorList = this.KladrClassificatorList;
						if(FormOptions.ShowDialog() == DialogResult.OK)
						{
							this.DataAdapter.ListBinarySerialize<User>(UList, SystemVariables.CommonApplicationDataFolder + @"Data.dat");
						}
						else
						{
							this.Initialize = false;
						}
					}
					// In local mode the user from the file replaces any user passed to the
					// constructor.
					this.CurrentUser = UList[0];
				}
				Initialize = Initialize;
				SystemLoggin.Write(@"User data loaded...");
			}
			catch(Exception ex)
			{
				// The exception is logged and start-up is marked failed, but loading of employees
				// is still attempted.
				this.Initialize = false;
				SystemLoggin.Write(@"Failed to load user data..." + ex.Message);
			}
			
/// ^ ^ ^ ^
/// Получение данных о сотрудниках
/// ^ ^ ^ ^
			try
			{
				if(ConnectionString.Length > 0)
				{
					MSDBRequest request = new MSDBRequest();
					request.Operation = @"GetList";
					request.Parameters = new object[1];
					request.Parameters[0] = System.Environment.MachineName;

					MSDBResponse response = obj.SendRequest(request);
					// The server returns its own MSData.Employee type, which Converter.MigrateList
					// turns into domain employees.
					List<MSData.Employee> en = (List<MSData.Employee>)response.Result;
					this.EmployeeList = Converter.MigrateList(en);
				}
				else
				{
					// First local run: an empty employee.xml is written so later saves and loads
					// find a file.
					if(!File.Exists(SystemVariables.CommonApplicationDataFolder + @"employee.xml"))
					{
						this.EmployeeList = new List<Employee>();
						SystemAdapter.ListXmlSerialize<Employee>(this.EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}
					else
					{
						SystemAdapter.ListXmlDeserialize<Employee>(ref this.EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
						// Each employee gets references to the shared dictionary lists.
						// SetGridItems repeats this for every page, so employees added later get
						// them too.
						this.EmployeeList.ForEach(delegate (Employee x)
						{
							x.SpecialityList = SpecialityList;
						});
						this.EmployeeList.ForEach(delegate (Employee x)
						{
							x.SpecialityCertificateList = SertificateSpecialityList;
						});
						this.EmployeeList.ForEach(delegate (Employee x)
						{
							x.EmployeeRecords.ForEach(delegate (CardRecord y)
							{
								y.SubdivisionList = SubdivisionList;
							});
						});
					}
				}
				// Page size: the registry value "by" wins. Otherwise the drop-down's default text
				// is used, and the p_by setter writes that value back to the registry.
				if(RegHandler.GetValue(@"by").Length == 0)
				{
					p_by = decimal.Parse(toolStripDropDownButton1.Text);
				}
				else
				{
					p_by = decimal.Parse(RegHandler.GetValue(@"by"));
					foreach(ToolStripItem Child in toolStripDropDownButton1.DropDown.Items)
					{
						// Marks the menu item that matches the saved size. A saved size that is
						// not in the menu still becomes the drop-down text.
						if(Child.Text == RegHandler.GetValue(@"by"))
						{
							Child.Select();
							break;
						}
					}
					toolStripDropDownButton1.Text = RegHandler.GetValue(@"by");
				}

				// The saved page number; 1 when none is stored.
				if(RegHandler.GetValue(@"now").Length == 0)
				{
					p_now = 1;
				}
				else
				{
					p_now = decimal.Parse(RegHandler.GetValue(@"now"));
				}

				/// Кол-во страниц
				p_total = Math.Ceiling(EmployeeList.Count/p_by);
				// Count divided by the decimal p_by is decimal division, so Ceiling rounds partial
				// pages up. For example, 25 employees at 10 per page gives 3 pages, and a saved
				// page 5 is cut back to 3. An empty list gives 0, which the p_total setter turns
				// into 1.
				if(p_now > p_total) p_now = p_total;
				Initialize = Initialize;
				SystemLoggin.Write(@"Employee data loaded...");
			}
            catch (Exception ex)
            {
				this.Initialize = false;
				// Logs the stack trace as well and marks start-up failed. The staffing table load
				// below still runs.
				SystemLoggin.Write(@"Failed to load employee data..." + ex.Message + @" Stack trace:" + ex.StackTrace);
			}
/// ^ ^ ^ ^
/// Получение штатного расписания
/// ^ ^ ^ ^
			try
			{
				// First run creates an empty staff.xml; otherwise the saved staffing table is
				// read.
				if(!File.Exists(SystemVariables.CommonApplicationDataFolder + @"staff.xml"))
				{
					this.StaffEntryList = new List<StaffEntry>();
					SystemAdapter.ListXmlSerialize<StaffEntry>(this.StaffEntryList, @"StaffEntry", SystemVariables.CommonApplicationDataFolder + @"staff.xml");
				}
				else
				{
					SystemAdapter.ListXmlDeserialize<StaffEntry>(ref this.StaffEntryList, @"StaffEntry", SystemVariables.CommonApplicationDataFolder + @"staff.xml");
				}
				Initialize = Initialize;
				SystemLoggin.Write(@"Staff data loaded...");
			}
			catch (Exception ex)
			{
				this.Initialize = false;
				SystemLoggin.Write(@"Failed to load staff data..." + ex.Message);
			}
		}

		/// <summary>
		/// No assignment to these dictionary lists appears in this file. They are passed to
		/// Form_Options, attached to employees and card records, and used by the tree pickers for
		/// post and subdivision.
		/// </summary>
		public List<MedStaff.Dictionaries.SkipPaymentReason> SkipPaymentReasonList { get; set; }

		public List<MedStaff.Dictionaries.MedicalCondition> MedicalConditionList { get; set; }

		public List<MedStaff.Dictionaries.MedicalCare> MedicalCareList { get; set; }

		public List<MedStaff.Dictionaries.Level> LevelList { get; set; }

		public List<MedStaff.Dictionaries.Nomenclature> NomenclatureList { get; set; }

		public List<MedStaff.Dictionaries.Subdivision> SubdivisionList { get; set; }

		public List<Dictionaries.RecordTypeIn> RecordTypeInList { get; set; }

		public List<Dictionaries.RecordTypeOut> RecordTypeOutList { get; set; }

		public List<Dictionaries.Military> MilitaryList { get; set; }

		public List<Dictionaries.Regime> RegimeList { get; set; }

		public List<Dictionaries.Position> PositionList { get; set; }

		public List<Dictionaries.PositionType> PositionTypeList { get; set; }

		public List<Dictionaries.Post> PostList { get; set; }

		public List<Dictionaries.AcademicDegree> AcademicDegreeList { get; set; }

		public List<Dictionaries.DocumentType> DocumentTypeList { get; set; }

		public List<Dictionaries.EducationInstitution> EducationInstitutionList { get; set; }

		public List<Dictionaries.EducationType> EducationTypeList { get; set; }

		public List<Dictionaries.Marriage> MarriageList { get; set; }

		public List<Dictionaries.PostGraduationEducationType> PostGraduationEducationTypeList { get; set; }

		public List<Dictionaries.QualificationCategory> QualificationCategoryList { get; set; }

		public List<Dictionaries.RegistrationType> RegistrationTypeList { get; set; }

		/// <summary>
		/// IsUnderlying reads this list through SystemVariables.MainForm to build its
		/// parent-to-children map.
		/// </summary>
		public List<Dictionaries.SertificateSpeciality> SertificateSpecialityList { get; set; }

		public List<Dictionaries.Сitizenship> СitizenshipList { get; set; }

		public List<Dictionaries.Speciality> SpecialityList { get; set; }

		public List<MedStaff.Dictionaries.Territory> TerritoryList { get; set; }

		/// <summary>
		/// Passed on to the settings, employee and import forms together with SubjectRfList.
		/// </summary>
		public List<KladrSupport.KladrClassificator> KladrClassificatorList { get; set; }

		public List<KladrSupport.KladrTerritory> SubjectRfList { get; set; }

        public MedStaffBusiness.IMsDataAdapter DataAdapter { get; private set; }

		/// <summary>
		/// Runs after Main_Load. It fills in the user's KLADR municipality when only the older
		/// Municipality value is set, warns if it is still missing, then builds full names for both
		/// speciality trees.
		/// </summary>
		private void OnMainFormLoad(object sender, EventArgs e)
		{
/// ^ ^ ^ ^
/// Функции Миграции
/// ^ ^ ^ ^
			KladrHelper KladrHelp = new KladrHelper(4, Program.Kladrdata, this.KladrClassificatorList);
			// Migration applies only to a user whose institution has a Municipality but no
			// KladrMunicipality yet.
			if(this.CurrentUser != null && this.CurrentUser.UZ != null && this.CurrentUser.UZ.Municipality != null && this.CurrentUser.UZ.KladrMunicipality == null)
			{
				try
				{
					string mName = this.CurrentUser.UZ.Municipality.Name;
					long mId = 0;
					// The parent territory's id is preferred over the municipality's own id as the
					// starting code.
					if(this.CurrentUser.UZ.Municipality.Parent != null)
					{
						mId = this.CurrentUser.UZ.Municipality.Parent.Value;
					}
					else
					{
						mId = this.CurrentUser.UZ.Municipality.ID;
					}
					// Tries the code and then shorter prefixes, dropping up to four trailing
					// digits. For example, 12345 is tried as 12345, 1234, 123, 12 and 1.
					for(int delta = 0; 4 >= delta; delta++)
					{
						long kladrId = Convert.ToInt64(mId.ToString().Substring(0, mId.ToString().Length - delta));
						if(KladrHelp.KladrExists(kladrId))
						{
							KladrSupport.Kladr kladre = KladrHelp.GetKladr(kladrId, mName);
							if(kladre != null)
							{
								this.CurrentUser.UZ.KladrMunicipality = kladre;
								List<User> UList = new List<User>();
								UList.Add(this.CurrentUser);
								// The user is saved to the local Data.dat, whether or not a server
								// connection is in use.
								this.DataAdapter.ListBinarySerialize<User>(UList, SystemVariables.CommonApplicationDataFolder + @"Data.dat");
							}
							// Stops at the first code that exists, even if no KLADR entry with
							// that name was found under it.
							break;
						}
					}
				} catch(Exception ex)
				{
					SystemLoggin.Write(@"Error define Municipalitet and MunicipalitetKladr for UZ tag");
					SystemLoggin.Write(ex.Message);
				}
			}

			// Checked after the migration attempt, so the warning appears only when neither the
			// saved settings nor the migration supplied a municipality.
			if(this.CurrentUser.UZ.KladrMunicipality == null)
			{
				MessageBox.Show(@"Внимание! Поле Муниципалитет в разделе Настройки не заполнено. Для корректной работы приложения его необходимо заполнить."
					, @"Ошибка"
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
			}

			if(SpecialityList != null)
			SpecialityList.ForEach(delegate (MedStaff.Dictionaries.Speciality x)
			{
				// Each item is given the whole list, so it can look up its parents to build its
				// full name.
				x.GetFullName(SpecialityList);
			});
			if(SertificateSpecialityList != null)
			SertificateSpecialityList.ForEach(delegate (MedStaff.Dictionaries.SertificateSpeciality x)
			{
				x.GetFullName(SertificateSpecialityList);
			});
		}

		/// <summary>
		/// Replaces the status-bar link texts with icons and restyles the grid colours and fonts,
		/// overriding the designer's values.
		/// </summary>
		private void SetupFormInterface()
		{
			toolStripStatusLabel4.Text = "";
			toolStripStatusLabel4.Image = MedStaff.Properties.Resources.control_stop_180;
			toolStripStatusLabel5.Text = "";
			toolStripStatusLabel5.Image = MedStaff.Properties.Resources.control_180;
			toolStripStatusLabel6.Text = "";
			toolStripStatusLabel6.Image = MedStaff.Properties.Resources.control;
			toolStripStatusLabel7.Text = "";
			toolStripStatusLabel7.Image = MedStaff.Properties.Resources.control_stop;
			ExportSerchResultsInToExcel.Text = "";
			ExportSerchResultsInToExcel.Image = MedStaff.Properties.Resources.document_excel;
			toolStripStatusLabel10.Text = "";
			toolStripStatusLabel10.Image = MedStaff.Properties.Resources.database;
			toolStripStatusLabel11.Text = "";
			toolStripStatusLabel11.Image = MedStaff.Properties.Resources.network_ethernet;
			toolStripStatusLabel12.Text = "";
			toolStripStatusLabel12.Image = MedStaff.Properties.Resources.open_share;

			grid_main.BackgroundColor = System.Drawing.Color.FromArgb(250, 250, 250);
			grid_main.BorderStyle = System.Windows.Forms.BorderStyle.None;
			grid_main.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(163,177,206);
			grid_main.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(196, 217, 176);
			grid_main.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			grid_main.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.Black;
			grid_main.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(@"Tahoma", 9F, System.Drawing.FontStyle.Regular);
			grid_main.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
			grid_main.DefaultCellStyle.Font = new System.Drawing.Font(@"Tahoma", 9F, System.Drawing.FontStyle.Regular);
		}

		/// <summary>
		/// Exact, case-sensitive match against the '#'-separated column names saved in the
		/// registry.
		/// </summary>
		private bool HasValue(string[] arr, string val)
		{
			bool res = false;
			foreach(string str in arr)
			{
				if(str == val)
					return true;
			}
			return res;
		}

		decimal i_p_now;
		/// <summary>
		/// Current page, counted from 1. The setter saves it to the registry as "now" and enables
		/// the first/back links only when the page is not 1. It enables the next/last links only
		/// when the page is not the last one.
		/// </summary>
		public decimal p_now
		{
			set
			{
				i_p_now = value;
				RegHandler.SetValue(@"now", i_p_now.ToString());
				if(i_p_now == 1)
				{
					toolStripStatusLabel4.Enabled = false;
					toolStripStatusLabel5.Enabled = false;
				}
				else
				{
					toolStripStatusLabel4.Enabled = true;
					toolStripStatusLabel5.Enabled = true;
				}

				// The page count is recomputed here from the drop-down text and the active list:
				// SearchList when a search is set, otherwise EmployeeList. Callers must therefore
				// fill SearchList before setting p_now while NewParams is set.
				decimal by = decimal.Parse(toolStripDropDownButton1.Text);
				decimal total = Math.Ceiling((NewParams == null ? EmployeeList.Count : SearchList.Count) / by);
				// For example, 0 rows gives 0 pages, which becomes 1, so on page 1 both next and
				// last are disabled.
				total = total == 0 ? 1 : total;
				if(i_p_now == total)
				{
					toolStripStatusLabel6.Enabled = false;
					toolStripStatusLabel7.Enabled = false;
				}
				else
				{
					toolStripStatusLabel6.Enabled = true;
					toolStripStatusLabel7.Enabled = true;
				}
			}
			get
			{
				return i_p_now;
			}
		}

		decimal i_p_total;
		/// <summary>
		/// Page count; 0 is stored as 1, so an empty list still shows "page 1 of 1".
		/// </summary>
		public decimal p_total
		{
			set
			{
				if(value == 0)
				{
					i_p_total = 1;
				}
				else
				{
					i_p_total = value;
				}
			}
			get
			{
				return i_p_total;
			}
		}

		decimal i_p_by;
		/// <summary>
		/// Page size; every assignment is saved to the registry as "by".
		/// </summary>
		public decimal p_by
		{
			set
			{
				i_p_by = value;
				RegHandler.SetValue(@"by", i_p_by.ToString());
			}
			get
			{
				return i_p_by;
			}
		}

		/// <summary>
		/// Remoting proxy to the server. It is assigned only when a connection string is used, and
		/// every server branch calls it.
		/// </summary>
		public MSDBServer obj;

		/// <summary>
		/// Days until next month, cached by PrepareTooltipForBottomReminder so Main_Resize can
		/// reformat the reminder without recomputing it.
		/// </summary>
		TimeSpan _diff;

		/// <summary>
		/// This month's changed-record count, cached alongside _diff for Main_Resize.
		/// </summary>
		int _recordsChanged = 0;

		/// <summary>
		/// Shows one page of the given list. It attaches the dictionaries, fixes an out-of-range
		/// page, slices the list, binds the converted slice, applies the saved column choice and
		/// refreshes the reminder. The caller must set p_total first, because it is only displayed
		/// here.
		/// </summary>
		private void SetGridItems(List<Domain.Employee> list)
		{
			list.ForEach(delegate (Employee x)
			{
				x.SpecialityList = SpecialityList;
			});
			list.ForEach(delegate (Employee x)
			{
				x.SpecialityCertificateList = SertificateSpecialityList;
			});

			list.ForEach(delegate (Employee x)
			{
				x.EmployeeRecords.ForEach(delegate (CardRecord y)
				{
					y.SubdivisionList = SubdivisionList;
				});
			});

			// The data source is replaced below, but the BindingSource itself is kept so the grid
			// stays bound.
			BindingSource bs = (BindingSource)grid_main.DataSource;

			toolStripStatusLabel1.Text =  @"Всего записей: " + list.Count;

			// Sends the view back to page 1 when the page would start past the end. For example,
			// page 3 at 10 per page starts at row 20, which is past a 15-item list.
			if(p_now > 1 && (p_now - 1) * p_by >= list.Count)
				p_now = 1;

			toolStripStatusLabel9.Text = string.Format(@"Страница {0} из {1}", p_now, p_total);

			// For example, page 3 at 10 per page on 25 items gives from = 20 and to = 10. That is
			// cut to 5 below, so GetRange(20, 5) takes the last five.
			int from = (int)((p_now - 1) * p_by);
			int to = (int)p_by;

			if(from + to > list.Count)
				to = list.Count - from;

			// An empty list gives from = 0 and to = 0, so an empty page is bound.
			List<Employee> items = list.GetRange(from, to);

			// The grid is bound to a table built from this page only; the click handlers map rows
			// back to EmployeeList by the "ID" column.
			bs.DataSource = Converter.Transform(items);
			bs.ResetBindings(false);

			// The registry holds the visible column names joined with '#'.
			string cols = RegHandler.GetColumns(@"columns");
			string[] c = cols.Split('#');
			foreach(DataGridViewColumn dg in grid_main.Columns)
			{
				// The four edit-link columns and the status image stay visible whatever columns
				// were saved.
				if(dg.DataPropertyName == @"EditCard" || dg.DataPropertyName == @"EditEducation" || dg.DataPropertyName == @"EditJob" || dg.DataPropertyName == @"EditHistory" || dg.Name == @"ImageHint")
				{
					dg.Visible = true;
					continue;
				}
				if(HasValue(c, dg.DataPropertyName))
				{
					dg.Visible = true;
					// Header text for a chosen column comes from the registry mapping for its
					// property name.
					dg.HeaderText = RegHandler.Mappings[dg.DataPropertyName];
				}
				else
				{
					dg.Visible = false;
				}
			}

			try
			{
				// The shorter reminder is used for windows narrower than 900 pixels.
				if(this.Size.Width < 900)
				{
					reminder = reminderShort;
				}
				else
				{
					reminder = reminderFull;
				}

				// Kept inside try so a failure while counting changes only gets logged and does
				// not stop the grid refresh.
				PrepareTooltipForBottomReminder();
			}
			catch(Exception ex)
			{
				SystemLoggin.Write(@"Failed to count edited..." + ex.Message);
			}
		}

		/// <summary>
		/// Result of the last SetSearchList. It is null after ClearSearchParams, and export and
		/// paging treat a non-null value as "a search is active".
		/// </summary>
		public List<Domain.Employee> SearchList;

		/// <summary>
		/// All loaded employees. Grid rows are mapped back into this list by ID, and every local
		/// save writes it to employee.xml whole.
		/// </summary>
		public List<Domain.Employee> EmployeeList;

		public List<Domain.StaffEntry> StaffEntryList;

		/// <summary>
		/// Whole days from today's midnight to the first of next month. For example, on the 28th of
		/// a 30-day month it is 3, and on the 27th it is 4.
		/// </summary>
		TimeSpan ComputeReminderDays()
		{
			DateTime nextMonth = DateTime.Now.AddMonths(1);
			nextMonth = new DateTime(nextMonth.Year, nextMonth.Month, 1);
			TimeSpan diff = nextMonth - (DateTime.Now.Date);
			return diff;
		}

		/// <summary>
		/// Counts employees whose ChangeTime falls strictly after midnight on the first of this
		/// month and before now.
		/// </summary>
		int ComputeReminderChangedRecords(IList<Employee> list)
		{
			DateTime firstDayInMonth = DateTime.Now;
			firstDayInMonth = new DateTime(firstDayInMonth.Year, firstDayInMonth.Month, 1);

			int recordsChanged = 0;
			foreach(Employee iter in list)
			{
				if(iter.ChangeTime > firstDayInMonth && iter.ChangeTime < DateTime.Now)
				{
					recordsChanged += 1;
				}
			}

			return recordsChanged;
		}

		/// <summary>
		/// Hides the status-bar reminder label and, when fewer than 4 days remain in the month,
		/// puts the reminder text in a balloon tip on the status strip and the header instead.
		/// </summary>
		void PrepareTooltipForBottomReminder()
		{
			toolStripStatusLabel2.Text = "";
			toolStripStatusLabel2.Image = MedStaff.Properties.Resources.exclamation_octagon;
			toolStripStatusLabel2.Visible = false;

			_diff = ComputeReminderDays();
			this.toolStripStatusLabel2.Text = String.Empty;
			this.reminderTip.ReshowDelay = 50;
			this.reminderTip.IsBalloon = true;
			this.reminderTip.ShowAlways = true;
			
			string msg = String.Empty;
			// For example, 3 days left gives a tip; with 4 or more days no tip is set here.
			if(_diff.Days < 4)
			{
				// Counts changes across all employees, not just the page or the search result.
				_recordsChanged = ComputeReminderChangedRecords(this.EmployeeList);
				msg = String.Format(this.reminder, _diff.Days, _recordsChanged);

				this.reminderTip.SetToolTip(this.statusStrip1, msg);
				this.reminderTip.SetToolTip(this.label1, msg);
			}
		}

		/// <summary>
		/// Tells whether data lies somewhere below search in the certificate speciality tree. The
		/// tree is rebuilt each call from the Parent links of SertificateSpecialityList, as a map
		/// from parent id to children.
		/// </summary>
		public bool IsUnderlying(SertificateSpeciality search, SertificateSpeciality data)
		{
			bool res = false;
			Dictionary<int, List<SertificateSpeciality>> table = new Dictionary<int,List<SertificateSpeciality>>();

			/// Collecting tree structure
			List<SertificateSpeciality> list = SystemVariables.MainForm.SertificateSpecialityList;
			// Items without a Parent are roots; they are never added as children.
			foreach(SertificateSpeciality iter in list)
			{
				if(iter.Parent != null)
				{
					if(table.ContainsKey(iter.Parent.Value))
					{
						List<SertificateSpeciality> entries = table[iter.Parent.Value];
						entries.Add(iter);
					}
					else
					{
						List<SertificateSpeciality> child = new List<SertificateSpeciality>();
						child.Add(iter);
						table[iter.Parent.Value] = child;
					}
				}
			}
			/// Amendment: Left recusive deep.
			res = IsUnderlyingSub(search, data, table);
			return res;
		}

		/// <summary>
		/// Depth-first walk from search through the parent-to-children map. For a chain where A is
		/// the parent of B and B is the parent of C, asking with A and C finds B under A, then C
		/// under B, and returns true. Asking with C and A returns false, because C has no children.
		/// A node is never reported under itself.
		/// </summary>
		public bool IsUnderlyingSub(SertificateSpeciality search, SertificateSpeciality data, Dictionary<int, List<SertificateSpeciality>> table)
		{
			bool res = false;
			List<SertificateSpeciality> childs;
			if(!table.TryGetValue(search.ID, out childs))
				return res;
			foreach(SertificateSpeciality iter in childs)
			{
				if(iter.ID == data.ID)
				{
					res = true;
					break;
				}
				// Keeps searching the remaining children's subtrees; any hit makes the result
				// true.
				res |= IsUnderlyingSub(iter, data, table);
			}
			return res;
		}

		/// <summary>
		/// Установка параметров позиций для отображения результатов поиска
		/// </summary>
		/// <param name="list"></param>
		public void SetSearchList(List<Domain.Employee> list, SearchParams parameters)
		{
			// Filters list by every criterion set in parameters. Each set criterion is combined
			// with AND into ikrich, and an unset one (null, 0, empty string or false) is skipped.
			// Matching employees go to SearchList.
			int schleps = 0;
			List<Employee> result = new List<Employee>();
			foreach(Employee iter in list)
			{
				// An employee starts as a match and is dropped by the first criterion it fails;
				// later checks cannot restore it.
				bool ikrich = true;
				/// Если задана специализация
				if(parameters.SpecialitySearch != null)
				{
	            	/// Если у сотрудника есть специализации
                	if(iter.EmployeeSpecialities != null && iter.EmployeeSpecialities.Count > 0)
			    	{
						bool spz = false;
						foreach(DiplomaEducation spec in iter.EmployeeSpecialities)
						{
							// A match on any one diploma's graduation speciality is enough. An
							// employee with no diplomas fails this criterion.
							if(parameters.SpecialitySearch.ID == spec.GraduationSpeciality.ID)
							{
								spz = true;
								break;
							}
						}
						ikrich &= spz;
					}
					else
					{
						// With a speciality criterion set, an employee with no diplomas is
						// excluded.
						ikrich = false;
					}
				}

				/// Если задана квалификационная категория
				if(parameters.QualificationCategorySearch != null)
				{
	            	/// Если у сотрудника есть квалификации
                	if(iter.EmployeeQualification != null && iter.EmployeeQualification.Count > 0)
			    	{
						bool qcz = false;
						foreach(Qualification qual in iter.EmployeeQualification)
						{
							// A match on any qualification's category is enough; no qualifications
							// fails.
							if(parameters.QualificationCategorySearch.ID == qual.Category.ID)
							{
								qcz = true;
								break;
							}
						}
						ikrich &= qcz;
					}
					else
					{
						ikrich = false;
					}
				}

/// ^ ^ ^ ^
/// Пересечения по организациям
/// ^ ^ ^ ^
				if(parameters.NotFired)
				{
					// Not fired here means at least one card record without a real end date, where
					// null and DateTime.MinValue both count as open. An employee with no records
					// fails.
					bool organisationComplex = false;
					foreach(CardRecord cardRecord in iter.EmployeeRecords)
					{
						if(cardRecord.DateEnd != null && cardRecord.DateEnd != DateTime.MinValue)
						{
							continue;
						}
						else
						{
							organisationComplex = true;
							break;
						}
					}
					ikrich &= organisationComplex;
				}

				if(parameters.Fired)
				{
					// Fired here means at least one record with a real end date. The TextHint
					// check further down must also pass.
					bool organisationComplex = false;
					foreach(CardRecord cardRecord in iter.EmployeeRecords)
					{
						if(cardRecord.DateEnd == null || cardRecord.DateEnd == DateTime.MinValue)
						{
							continue;
						}
						else
						{
							organisationComplex = true;
							break;
						}
					}
					ikrich &= organisationComplex;
				}
/// ^ ^ ^ ^
/// СНИЛС
/// ^ ^ ^ ^
				if(parameters.SNILS.Length > 0)
				{
					// Substring match, ignoring case. Search_Click passes a SNILS only when the
					// mask is full, so in practice the whole number must appear.
					ikrich &= (iter.SNILS.ToLower().IndexOf(parameters.SNILS.ToLower()) >= 0);
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по ФИО
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.FIO.Length > 0)
				{
					// Substring match on the full name, ignoring case. An empty text skips the
					// check.
					ikrich &= (iter.FIO.ToLower().IndexOf(parameters.FIO.ToLower()) >= 0);
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по должности
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.SearchPost != null)
				{
					// Exact match on the employee's post id.
					ikrich &= (iter.PostID == parameters.SearchPost.ID);
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по подразделению
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.SearchSubdivision != null)
				{
					ikrich &= (iter.SubdivisionID == parameters.SearchSubdivision.ID);
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по датам
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.DateBegin != null && iter.EmployeeRecords != null && iter.EmployeeRecords.Count > 0)
				{
					// Compares only the first card record's start date with the date part of the
					// criterion. If there are no records or that date is null, the criterion is
					// skipped rather than failed.
					if(iter.EmployeeRecords[0].DateBegin != null)
					ikrich &= (iter.EmployeeRecords[0].DateBegin.Value >= parameters.DateBegin.Value.Date);
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по датам
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.DateEnd != null && iter.EmployeeRecords != null && iter.EmployeeRecords.Count > 0)
				{
					// Uses the last card record. A null end date excludes the employee, and
					// otherwise the end must be on or before the criterion's date.
					int index = iter.EmployeeRecords.Count - 1 ;
					if(iter.EmployeeRecords[index].DateEnd != null)
						ikrich &= (iter.EmployeeRecords[index].DateEnd.Value <= parameters.DateEnd.Value.Date);
					else
						ikrich = false;
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по типу образования
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.Type != null)
				{
	            	/// Если у сотрудника есть специализации
                	if(iter.EmployeeSpecialities != null && iter.EmployeeSpecialities.Count > 0)
			    	{
						bool typ = false;
						// A match on any diploma's education type is enough; no diplomas fails.
						foreach(DiplomaEducation tp in iter.EmployeeSpecialities)
						{
							if(tp.Type.ID == parameters.Type.ID)
							{
								typ = true;
								break;
							}
						}
						ikrich &= typ;
					}
					else
					{
						ikrich = false;
					}
				}
				
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по типу обучения (после высшего образования)
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.PostGraduate != null)
				{
	            	/// Если у сотрудника есть специализации
                	if(iter.EmployeePostGraduateEducation != null && iter.EmployeePostGraduateEducation.Count > 0)
			    	{
						bool typ = false;
						// A match on any postgraduate record's speciality is enough; none fails.
						foreach(PostGraduateEducation tp in iter.EmployeePostGraduateEducation)
						{
							if(tp.PostGraduationSpeciality.ID == parameters.PostGraduate.ID)
							{
								typ = true;
								break;
							}
						}
						ikrich &= typ;
					}
					else
					{
						ikrich = false;
					}
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по переподготовке
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.Retraining != null)
				{
	            	/// Если у сотрудника есть специализации
                	if(iter.EmployeeRetrainment != null && iter.EmployeeRetrainment.Count > 0)
			    	{
						bool typ = false;
						// A match on any retraining record's speciality is enough; none fails.
						foreach(Retrainment tp in iter.EmployeeRetrainment)
						{
							if(tp.EducationSpeciality.ID == parameters.Retraining.ID)
							{
								typ = true;
								break;
							}
						}
						ikrich &= typ;
					}
					else
					{
						ikrich = false;
					}
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по уволенному сотруднику
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.Fired)
				{
					// Together with the record check above, Fired also needs the status text
					// "Уволен". If Fired and NotFired are both set, no employee can pass.
					ikrich &= (iter.TextHint == @"Уволен");
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Поиск по работающему сотруднику
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.NotFired)
				{
					// NotFired also needs the status text to differ from "Уволен".
					ikrich &= (iter.TextHint != @"Уволен");
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Повышение квалификации
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.Qualification != 0M)
				{
					if(iter.EmployeeQualification != null && iter.EmployeeQualification.Count > 0)
					{
						// Only the last qualification in the list is compared, by its Year.
						int index = iter.EmployeeQualification.Count - 1;
						ikrich &= (iter.EmployeeQualification[index].Year == parameters.Qualification);
					}
					else
					{
						ikrich = false;
					}
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Год выдачи сертификата
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.Sertificate != 0M)
				{
					if(iter.EmployeeSertificateEducation != null && iter.EmployeeSertificateEducation.Count > 0)
					{
						int index = iter.EmployeeSertificateEducation.Count - 1;
						// Only the last certificate's issue year is compared.
						decimal val = iter.EmployeeSertificateEducation[index].IssueDateValue.Year;
						ikrich &= (val == parameters.Sertificate);
					}
					else
					{
						ikrich = false;
					}
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Повышение квалификации
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.ExactQualification != 0M)
				{
					// Compared as text against ImprovmentDateYear. For example, 2015M becomes
					// "2015", so a value written with decimal places would not match.
					ikrich &= (parameters.ExactQualification.ToString() == iter.ImprovmentDateYear);
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Окончание повышения квалификации
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.ImprovmentExpired != null)
				{
					if(iter.EmployeeSkillImprovement != null && iter.EmployeeSkillImprovement.Count > 0)
					{
						// Finds the newest skill improvement issued strictly before the criterion
						// date. The employee is kept only if there is one and it is at least five
						// years old by that date.
						DateTime fresh = DateTime.MinValue;
						foreach(SkillImprovement im in iter.EmployeeSkillImprovement)
						{
							if(im.IssueDateValue < parameters.ImprovmentExpired.Value && im.IssueDateValue > fresh)
							{
								fresh = im.IssueDateValue;
							}
						}

						// For example, with the latest earlier improvement six years before the
						// date, plus five years falls a year before it, so the employee is kept.
						// With one four years before, plus five years lands after the date, so the
						// employee is excluded.
						if(fresh == DateTime.MinValue || fresh.AddYears(5) > parameters.ImprovmentExpired.Value)
						{
							ikrich = false;
						}
					}
					else
					{
						ikrich = false;
					}
				}
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
/// Окончание повышения квалификации
/// ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^ ^
				if(parameters.ImprovmentExpire != null && parameters.ImprovmentExpire >= DateTime.Now.Date)
				{
					if(iter.EmployeeSkillImprovement != null && iter.EmployeeSkillImprovement.Count > 0)
					{
						// Applied only when the date is today or later. It takes the newest
						// improvement of any date.
						DateTime fresh = DateTime.MinValue;
						foreach(SkillImprovement im in iter.EmployeeSkillImprovement)
						{
							if(im.IssueDateValue > fresh)
							{
								fresh = im.IssueDateValue;
							}
						}

						// Keeps employees whose newest improvement reaches five years strictly
						// between now and the chosen date, so the list shows those expiring within
						// that window. Already-expired employees and employees with no
						// improvements are excluded.
						if(fresh.AddYears(5) > DateTime.Now && fresh.AddYears(5) < parameters.ImprovmentExpire.Value)
						{
							ikrich &=true;
						}
						else
						{
							ikrich = false;
						}
					}
					else
					{
						ikrich = false;
					}
				}

				if(ikrich == true)
				{
					result.Add(iter);
					schleps++;
				}
			}
			// Replaces SearchList wholesale; NewParams is left as the caller set it.
			SearchList = result;
			toolStripStatusLabel1.Text =  @"Найдено записей: " + schleps;
		}

		public string ExportPath { get; set; }

		private void label1_Paint(object sender, PaintEventArgs e)
		{
			// Draws the header with the current user's data. OpenSettingsForm calls Refresh on
			// label1 to repaint it after the settings change.
			SystemDrawing.DrawMainLogo(e, CurrentUser);
		}

		/// <summary>
		/// Created in the constructor; the paging properties and the column logic depend on it.
		/// </summary>
		public MyRegistry.Handler RegHandler = null;
		/// <summary>
		/// Created only in Main_Shown; the backup handler sets its period.
		/// </summary>
		public Backuper b = null;
				
		public User CurrentUser = null;
		public User AppUser { get { return CurrentUser; }}

		#region Добавление
		/// <summary>
		/// Opens an empty card for a new employee. On OK it appends the card, saves it (on the
		/// server, or the whole local file), clears any search and shows page 1 of the full list.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Form_Employee FormAddEmployee = new Form_Employee(CurrentUser);
			FormAddEmployee.KladrClassificatorList = this.KladrClassificatorList;
			FormAddEmployee.SubjectRf = this.SubjectRfList;

			if(DialogResult.OK == FormAddEmployee.ShowDialog())
			{
				EmployeeList.Add(FormAddEmployee.FormData);

				if(ConnectionString.Length > 0)
				{
					MSDBRequest request = new MSDBRequest();
					request.Operation = @"SetEmployee";
					request.Parameters = new object[2];
					request.Parameters[0] = MedStaff.Utils.Converter.MigrateBack(FormAddEmployee.FormData);
					request.Parameters[1] = System.Environment.MachineName;
					obj.SendRequest(request);
				}
				else
				{
					SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
				}
				// The search is cleared first so that the p_now setter below counts EmployeeList,
				// not a stale SearchList.
				this.ClearSearchParams();
				this.p_now = 1;
				this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
				// Count divided by the decimal page size is decimal division; for example, 11
				// employees at 10 per page gives 2 pages.
				this.p_total = Math.Ceiling(EmployeeList.Count/this.p_by);
				SetGridItems(this.EmployeeList);
			}
		}
		#endregion

		#region Редактирование		
		/// <summary>
		/// Handles clicks on the status image and the four link columns of a row. In server mode it
		/// first reloads the employee from the server, and if the server no longer has the card it
		/// drops it locally and stops.
		/// </summary>
		private void EmployeeDataSelect_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// A header click has row index -1 and no employee behind it.
			if(e.RowIndex == -1)
				return;
/// Спецправки для системы полей			
            BindingSource bs = (BindingSource)grid_main.DataSource;
            DataTable dt = (DataTable)bs.DataSource;
            DataRowView dsv = (DataRowView)bs[e.RowIndex];
			// Grid rows map to EmployeeList by the hidden "ID" column, since the grid only holds
			// the current page.
			int iter = Converter.GetIndex<Employee>(SystemVariables.MainForm.EmployeeList, dsv.Row["ID"].ToString());
/// Проверяем наличие работника в системе. Если его нет - удаляем его из списка.
			if(grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditCard"
			|| grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditEducation"
			|| grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditJob"
			|| grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditHistory")
			{
				// Only link clicks fetch a fresh copy; status-image clicks use the loaded data.
				if(ConnectionString.Length > 0)
				{
					MSDBRequest request = new MSDBRequest();
					request.Operation = @"GetEmployee";
					request.Parameters = new object[2];
					request.Parameters[0] = new Guid(dsv.Row["ID"].ToString());
					request.Parameters[1] = System.Environment.MachineName;
					MSDBResponse response = obj.SendRequest(request);
					if(response.Result != null)
					{
						// The server copy replaces the local one, so the dialog opens on current
						// data.
						SystemVariables.MainForm.EmployeeList[iter] = MedStaff.Utils.Converter.Migrate((MSData.Employee)response.Result);
						Converter.UpdateRow<Employee>(dt, EmployeeList[iter]);
						bs.ResetBindings(false);
					}
					else
					{
						// A null result means the card is gone on the server. It is removed from
						// the table and the list, and the grid is rebuilt from page 1 with the
						// search, if any, rerun.
						Converter.DeleteRow(dt, SystemVariables.MainForm.EmployeeList[iter]);
						EmployeeList.RemoveAt(iter);
						if(this.NewParams != null)
						{
							this.SetSearchList(this.EmployeeList, this.NewParams);
							this.p_now = 1;
							this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
							this.p_total = Math.Ceiling(SearchList.Count/this.p_by);
							SetGridItems(this.SearchList);
						}
						else
						{
							this.p_now = 1;
							this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
							this.p_total = Math.Ceiling(EmployeeList.Count/this.p_by);
							SetGridItems(this.EmployeeList);
						}
						MessageBox.Show(@"Карточка не найдена", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}

			// Read after any server refresh above, so the dialogs get the updated object.
			Employee selectedWorker = SystemVariables.MainForm.EmployeeList[iter];
/// Поясняем статус сотрудника
			if(grid_main.Columns[e.ColumnIndex].DataPropertyName == @"ImageHint")
			{
				int X = 0;
				int Y = 0;
				Control c = grid_main;
				// Adds up the offsets of the grid and its parent panel, up to but not including
				// the form. The tip position is therefore relative to the form's client area, as
				// ToolTip.Show with this expects.
				while(c.Parent != null)
				{
					X += c.Left;
					Y += c.Top;
					c = c.Parent;
				}
				X += this.grid_main.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Left;
				Y += this.grid_main.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Top;
				if(selectedWorker.TextHint.Length > 0)
				{
					ToolTip tp = new ToolTip();
					tp.IsBalloon = true;
					// Shows the status explanation for one second beside the clicked cell. An
					// empty status shows nothing.
					tp.Show(selectedWorker.TextHint, this, X + 15, Y, 1000);
				}
			}
/// Редактирование анкетных данных			
			if(grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditCard")
			{
				// Each edit branch follows the same steps: on OK it replaces the list entry and
				// the matching SearchList entry, saves (to the server or the whole employee.xml),
				// then updates the row in place without rebuilding the page.
				Form_Employee FormAddEmployee = new Form_Employee(selectedWorker);
				FormAddEmployee.KladrClassificatorList = this.KladrClassificatorList;
				FormAddEmployee.SubjectRf = this.SubjectRfList;

				if(DialogResult.OK == FormAddEmployee.ShowDialog())
				{
					EmployeeList[iter] = FormAddEmployee.FormData;
					if(this.NewParams != null)
					{
						// When a search is active, the same employee is found in SearchList by ID
						// so both lists hold the edited object.
						int index = Converter.GetIndex<Employee>(SystemVariables.MainForm.SearchList, dsv.Row["ID"].ToString());
						SearchList[index] = FormAddEmployee.FormData;
					}
					// Server mode sends only this employee; local mode rewrites the full list to
					// employee.xml.
					if(ConnectionString.Length > 0)
					{
						MSDBRequest request = new MSDBRequest();
						request.Operation = @"SetEmployee";
						request.Parameters = new object[2];
						request.Parameters[0] = MedStaff.Utils.Converter.MigrateBack(FormAddEmployee.FormData);
						request.Parameters[1] = System.Environment.MachineName;
						obj.SendRequest(request);
					}
					else
					{
						SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}
					// Updates just this row of the bound table, so the current page and selection
					// stay put.
					MedStaff.Utils.Converter.UpdateRow<Domain.Employee>(dt, EmployeeList[iter]);
					bs.ResetBindings(false);
				}
			}
/// Редактирование образования
			else if(grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditEducation")
			{
				// Education dialog; saved the same way as the card edit above.
				Form_Education frm = new Form_Education(selectedWorker);
				if(DialogResult.OK == frm.ShowDialog())
				{
					EmployeeList[iter] = frm.FormData;
					if(this.NewParams != null)
					{
						int index = Converter.GetIndex<Employee>(SystemVariables.MainForm.SearchList, dsv.Row["ID"].ToString());
						SearchList[index] = frm.FormData;
					}
					if(ConnectionString.Length > 0)
					{
						MSDBRequest request = new MSDBRequest();
						request.Operation = @"SetEmployee";
						request.Parameters = new object[2];
						request.Parameters[0] = MedStaff.Utils.Converter.MigrateBack(frm.FormData);
						request.Parameters[1] = System.Environment.MachineName;
						obj.SendRequest(request);
					}
					else
					{
						SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}
					MedStaff.Utils.Converter.UpdateRow<Domain.Employee>(dt, EmployeeList[iter]);
					bs.ResetBindings(false);
				}
			}
/// Редактирование стажа
			else if(grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditJob")
			{
				// Employment record dialog; saved the same way as the card edit above.
				Form_Card jobFormAdd = new Form_Card(selectedWorker);
				if(DialogResult.OK == jobFormAdd.ShowDialog())
				{
					EmployeeList[iter] = jobFormAdd.FormData;
					if(this.NewParams != null)
					{
						int index = Converter.GetIndex<Employee>(SystemVariables.MainForm.SearchList, dsv.Row["ID"].ToString());
						SearchList[index] = jobFormAdd.FormData;
					}
					if(ConnectionString.Length > 0)
					{
						MSDBRequest request = new MSDBRequest();
						request.Operation = @"SetEmployee";
						request.Parameters = new object[2];
						request.Parameters[0] = MedStaff.Utils.Converter.MigrateBack(jobFormAdd.FormData);
						request.Parameters[1] = System.Environment.MachineName;
						obj.SendRequest(request);
					}
					else
					{
						SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}
					MedStaff.Utils.Converter.UpdateRow<Domain.Employee>(dt, EmployeeList[iter]);
					bs.ResetBindings(false);
				}

			}
/// Редактирование невыплаты
			else if(grid_main.Columns[e.ColumnIndex].DataPropertyName == @"EditHistory")
			{
				// Unpaid-wage dialog; saved the same way as the card edit above.
				Form_Skip skipWageForm = new Form_Skip(selectedWorker);

				if(DialogResult.OK == skipWageForm.ShowDialog())
				{
					EmployeeList[iter] = skipWageForm.FormData;
					if(this.NewParams != null)
					{
						int index = Converter.GetIndex<Employee>(SystemVariables.MainForm.SearchList, dsv.Row["ID"].ToString());
						SearchList[index] = skipWageForm.FormData;
					}
					if(ConnectionString.Length > 0)
					{
						MSDBRequest request = new MSDBRequest();
						request.Operation = @"SetEmployee";
						request.Parameters = new object[2];
						request.Parameters[0] = MedStaff.Utils.Converter.MigrateBack(skipWageForm.FormData);
						request.Parameters[1] = System.Environment.MachineName;
						obj.SendRequest(request);
					}
					else
					{
						SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}
					MedStaff.Utils.Converter.UpdateRow<Domain.Employee>(dt, EmployeeList[iter]);
					bs.ResetBindings(false);
				}
			}

			try
			{
				// Repeats the month-end reminder after every cell click, with its own day and
				// change count. It writes the long format straight into the visible label instead
				// of the tool tip.
				this.toolStripStatusLabel2.Text = "";
				this.toolStripStatusLabel2.Image = MedStaff.Properties.Resources.exclamation_octagon;
				this.toolStripStatusLabel2.Visible = false;
				DateTime firstDayInMonth = DateTime.Now;
				firstDayInMonth = new DateTime(firstDayInMonth.Year, firstDayInMonth.Month, 1);
				DateTime nextMonth = DateTime.Now.AddMonths(1);
				nextMonth = new DateTime(nextMonth.Year, nextMonth.Month, 1);
				TimeSpan diff = nextMonth - (DateTime.Now.Date);
				if(diff.Days < 4)
				{
					int numChanged = 0;
					foreach(Employee ls in EmployeeList)
					{
						if(ls.ChangeTime > firstDayInMonth && ls.ChangeTime < DateTime.Now)
						{
							numChanged += 1;
						}
					}
					// Always the long format, whatever the window width.
					this.toolStripStatusLabel2.Text = String.Format(@"Данные за текущий месяц нужно предоставить через {0} дня (всего изменённых записей: {1})", diff.Days
						, numChanged);
					this.toolStripStatusLabel2.Visible = true;
				}
			}
			catch(Exception ex)
			{
				SystemLoggin.Write(@"Failed to count edited..." + ex.Message);
			}
		}
		#endregion
		#region Поиск
		private void button10_Click(object sender, EventArgs e)
		{
			// Opens the post tree for textBox2; Search_Click later reads the chosen item from that
			// box's Tag.
			TreeHelper.ShowTree<Dictionaries.Post>(@"Должность", SystemVariables.MainForm.PostList, this.textBox2);
		}

		private void button12_Click(object sender, EventArgs e)
		{
			// Opens the subdivision tree for textBox3; Search_Click reads the chosen item from its
			// Tag.
			TreeHelper.ShowTree<Dictionaries.Subdivision>(@"Подразделение", SystemVariables.MainForm.SubdivisionList, this.textBox3);
		}

		/// <summary>
		/// Builds a fresh SearchParams from the advanced criteria in extra and the fields on the
		/// form, filters EmployeeList, and shows page 1 of the result.
		/// </summary>
		private void Search_Click(object sender, EventArgs e)
		{
			NewParams = new SearchParams();
			if(extra.PostGraduate != null)
			{
				NewParams.PostGraduate = extra.PostGraduate;
			}
			if(extra.Retraining != null)
			{
				NewParams.Retraining = extra.Retraining;
			}
			if(extra.Qualification != 0M)
			{
				NewParams.Qualification = extra.Qualification;
			}
			if(extra.Sertificate != 0M)
			{
				NewParams.Sertificate = extra.Sertificate;
			}
			if(extra.ExactQualification != 0M)
			{
				NewParams.ExactQualification = extra.ExactQualification;
			}
			if(extra.ImprovmentExpired != null)
			{
				NewParams.ImprovmentExpired = extra.ImprovmentExpired;
			}
			if(extra.ImprovmentExpire != null)
			{
				NewParams.ImprovmentExpire = extra.ImprovmentExpire;
			}
			// The two status flags are copied even when false, since false simply disables them.
			NewParams.Fired = extra.Fired;
			NewParams.NotFired = extra.NotFired;
			if(extra.Type != null)
			{
				NewParams.Type = extra.Type;
			}
			NewParams.FIO = this.txt_FioSearch.Text;
			// A partly typed SNILS is ignored rather than matched as a fragment.
			if(this.maskedTextBox1.MaskFull)
			{
				NewParams.SNILS = this.maskedTextBox1.Text;
			}
			else
			{
				NewParams.SNILS = "";
			}
			if(this.textBox2.Tag != null)
			{
				NewParams.SearchPost = (Dictionaries.Post)this.textBox2.Tag;
			}
			if(this.textBox3.Tag != null)
			{
				NewParams.SearchSubdivision = (Dictionaries.Subdivision)this.textBox3.Tag;
			}
			// An unticked date picker leaves the date criterion null, so it is skipped.
			if(this.dtp_StartDate.Checked)
			{
				NewParams.DateBegin = this.dtp_StartDate.Value;
			}
			if(this.stp_EndDate.Checked)
			{
				NewParams.DateEnd = this.stp_EndDate.Value;
			}
			if(extra.SpecialitySearch != null)
			{
				NewParams.SpecialitySearch = extra.SpecialitySearch;
			}
			if(extra.QualificationCategorySearch != null)
			{
				NewParams.QualificationCategorySearch = extra.QualificationCategorySearch;
			}
			// The filter must run before p_now is set, because the p_now setter counts SearchList
			// once NewParams is set.
			this.SetSearchList(this.EmployeeList, this.NewParams);
			this.p_now = 1;
			this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
			this.p_total = Math.Ceiling(this.SearchList.Count/this.p_by);
			this.SetGridItems(this.SearchList);
		}
		
		/// <summary>
		/// Resets every search input and marks no search as active. It does not refresh the grid;
		/// callers do that.
		/// </summary>
		void ClearSearchParams()
		{
			this.extra = new SearchParams();
			this.NewParams = null;
			maskedTextBox1.Clear();
			this.SearchList = null;
			this.txt_FioSearch.Text = "";
			this.textBox2.Text = "";
			this.textBox2.Tag = null;
			this.textBox3.Text = "";
			this.textBox3.Tag = null;
			this.dtp_StartDate.Checked = false;
			this.stp_EndDate.Checked = false;
		}

		/// <summary>
		/// Criteria of the active search, or null when the full list is shown. The paging handlers
		/// rerun the search with it on every page change.
		/// </summary>
		public SearchParams NewParams = null;
		/// <summary>
		/// Clears the search and shows page 1 of all employees.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			ClearSearchParams();
			this.p_now = 1;
			this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
			this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
			this.SetGridItems(this.EmployeeList);
		}

		#endregion
		/// <summary>
		/// Opens the user settings. In server mode the edited user is sent to the server. In local
		/// mode it is saved to Data.dat, and the dialog's flags can rescale wages, force a resave,
		/// or push a changed institution onto every employee and staffing entry.
		/// </summary>
		private void OpenSettingsForm(object sender, EventArgs e)
		{
			if(ConnectionString.Length > 0)
			{
				Form_Options FormOptions = new Form_Options(CurrentUser, this.TerritoryList, this.NomenclatureList, this.LevelList);
				FormOptions.SubjectRf = this.SubjectRfList;
				FormOptions.KladrClassificatorList = this.KladrClassificatorList;
	
				if(FormOptions.ShowDialog() == DialogResult.OK)
				{
					MSDBRequest request = new MSDBRequest();
					request.Operation = @"SetUser";
					request.Parameters = new object[2];
					request.Parameters[0] = MedStaff.Utils.Converter.MigrateUserBack(this.CurrentUser);
					request.Parameters[1] = Environment.MachineName;
					obj.SendRequest(request);
					this.label1.Refresh();
				}
			}
			else
			{
				List<User> UList = new List<User>();
				UList.Add(this.CurrentUser);
				// The institution name before editing, needed to recognise records that carry the
				// old name.
				string orgi = UList[0].UZ.Name;
				Form_Options FormOptions = new Form_Options(UList[0], this.TerritoryList, this.NomenclatureList, this.LevelList);
				FormOptions.SubjectRf = this.SubjectRfList;
				FormOptions.KladrClassificatorList = this.KladrClassificatorList;
	
				if(FormOptions.ShowDialog() == DialogResult.OK)
				{
/// Сохраняем текущие настройки пользователя
					DataAdapter.ListBinarySerialize<User>(UList, SystemVariables.CommonApplicationDataFolder + @"Data.dat");
					// Repaints the header with the edited user.
					this.label1.Refresh();
					// Rescales every card record's wage by dividing by 100. Only results from 0.1
					// up to 3 are kept.
					if(FormOptions.UnitRecalc)
					{
						foreach(Employee u in MedStaff.SystemVariables.MainForm.EmployeeList)
						{
							foreach(CardRecord c in u.EmployeeRecords)
							{
								// For example, 150 becomes 1.5 and is kept. 5000 gives 50 and 1.5
								// gives 0.015, both outside the range, so neither is changed.
								decimal val = c.Wage / 100;
								if(val >= 0.1M && val < 3)
								{
									c.Wage = val;
								}
							}
						}
						MedStaff.Serialization.SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, "Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
						if(NewParams != null)
						{
							this.SetSearchList(this.EmployeeList, this.NewParams);
							this.p_now = 1;
							this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
							this.p_total = Math.Ceiling(this.SearchList.Count/this.p_by);
							this.SetGridItems(this.SearchList);
						}
						else
						{
							this.p_now = 1;
							this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
							this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
							this.SetGridItems(this.EmployeeList);
						}
					}
					// Only forces a resave of employee.xml; nothing here changes the data first.
					if(FormOptions.Code == true)
					{
						MedStaff.Serialization.SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, "Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}

					// Any Inherit value other than empty or "False" copies the user's institution
					// and territory onto every employee.
					if(FormOptions.Inherit.Length > 0 && FormOptions.Inherit != "False")
					{
/// В случае наследования наименования смены юр лица
						foreach(Employee emplolyee in EmployeeList)
						{
							emplolyee.UZ = UList[0].UZ;
							emplolyee.Region = UList[0].Terr;
							foreach(CardRecord c in emplolyee.EmployeeRecords)
							{
								// Only with "True" are closed records that still carry the old
								// institution name renamed.
								if(FormOptions.Inherit == "True" && c.Organisation != null && c.Organisation == orgi)
								{
									c.Organisation = UList[0].UZ.Name;
								}
								// Records without an end date take the new institution name for
								// any accepted Inherit value.
								if(!c.DateEndHasValue)
								{
									c.Organisation = UList[0].UZ.Name;
								}
							}
						}

						MedStaff.Serialization.SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, "Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");

						// The staffing table gets the same institution and is saved to staff.xml.
						foreach(StaffEntry iter in StaffEntryList)
						{
							iter.UZ = UList[0].UZ; 
						}
						MedStaff.Serialization.SystemAdapter.ListXmlSerialize<StaffEntry>(StaffEntryList, "StaffEntry", SystemVariables.CommonApplicationDataFolder + @"staff.xml");

						if(this.NewParams != null)
						{
							this.SetSearchList(this.EmployeeList, this.NewParams);
							this.p_now = 1;
							this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
							this.p_total = Math.Ceiling(this.SearchList.Count/this.p_by);
							this.SetGridItems(this.SearchList);
						}
						else
						{
							this.p_now = 1;
							this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
							this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
							this.SetGridItems(this.EmployeeList);
						}
					}
				}
			}
		}
		
		private void label7_Click(object sender, EventArgs e)
		{
			Form_About FormAbout = new Form_About();
			FormAbout.ShowDialog();
		}		

		/// <summary>
		/// Opens the export dialog with the searched list (or the full list when no search ran),
		/// the full list and the selected rows.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			List<Domain.Employee> activeList = new List<Employee>();
/// Экспортироваться будут только отфильтрованные записи			
/// Если записи не фильтровались - то экспорт идет по обычному
			if(SearchList != null)
			{
				activeList = SearchList;
			}
			else
			{
				activeList = EmployeeList;
			}
/// Заполняем массив всех выбранных записей			
			List<Domain.Employee> selectedList = new List<Employee>();
			BindingSource bs = (BindingSource)grid_main.DataSource;
            for(int index = 0; index < grid_main.SelectedRows.Count; index++)
            {
                DataRowView selectedItem = (DataRowView)bs[grid_main.SelectedRows[index].Index];
                // Selected rows are mapped to full employee objects through the "ID" column.
                int iter = Converter.GetIndex<Employee>(EmployeeList, selectedItem.Row["ID"].ToString());
                selectedList.Add(EmployeeList[iter]);
			}
			Form_Export FormExport = new Form_Export(activeList, this.EmployeeList, selectedList);
			FormExport.ShowDialog();
		}

		private void label8_Click(object sender, EventArgs e)
		{
			string startpath = AppDomain.CurrentDomain.BaseDirectory;
			// Opens help.chm from the application folder through the shell.
			System.Diagnostics.Process.Start(startpath + @"help.chm");
		}

		/// <summary>
		/// Deletes the selected cards after confirmation. In server mode each card is first checked
		/// for a lock, and locked cards are skipped with a message. Then the rows and list entries
		/// are removed and the grid is rebuilt from page 1.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if(MessageBox.Show("Удалить выбранные карточки?", "Удаление карточки", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
	            if(grid_main.SelectedRows.Count > 0)
	            {
	                BindingSource bs = (BindingSource)grid_main.DataSource;
	                DataTable dt = (DataTable)bs.DataSource;
	                // Keyed by position in EmployeeList. All positions are read before anything is
	                // removed, so they stay valid during the loop.
	                Dictionary<int, Employee> selectedList = new Dictionary<int, Employee>();
	                List<Guid> delList = new List<Guid>();
	                for(int index = 0; index < grid_main.SelectedRows.Count; index++)
	                {
	                    DataRowView selectedItem = (DataRowView)bs[grid_main.SelectedRows[index].Index];
	                    int iter = Converter.GetIndex<Employee>(EmployeeList, selectedItem.Row["ID"].ToString());
	                    selectedList.Add(iter, EmployeeList[iter]);
						if(ConnectionString.Length > 0)
						{
							MSDBRequest request = new MSDBRequest();
							// An empty result string means the card can be deleted; anything else
							// means another user holds it.
							request.Operation = @"TryBlock";
							request.Parameters = new object[2];
							request.Parameters[0] = this.EmployeeList[iter].ID;
							request.Parameters[1] = System.Environment.MachineName;
							MSDBResponse response = obj.SendRequest(request);
							if(response.Result.ToString().Length == 0)
							{
								delList.Add(this.EmployeeList[iter].ID);
							}
							else
							{
								selectedList.Remove(iter);
								MessageBox.Show(@"Карточка сотрудника " + EmployeeList[iter].FIO + @" заблокирована", @"Внимание"
									, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
	                }
	                // Removes by object reference, not by the stored positions, which would shift
	                // after the first removal.
	                foreach(Employee iter in selectedList.Values)
	                {
	                    Converter.DeleteRow(dt, iter);
	                    EmployeeList.Remove(iter);
	                }
					// The server receives only the ids that passed the lock check; local mode
					// rewrites the file with what is left.
					if(ConnectionString.Length > 0)
					{
						MSDBRequest request = new MSDBRequest();
						request.Operation = @"DeleteEmployees";
						request.Parameters = new object[2];
						request.Parameters[0] = delList;
						request.Parameters[1] = System.Environment.MachineName;
						obj.SendRequest(request);
					}
					else
					{
						SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					}
					
					if(this.NewParams != null)
					{
						this.SetSearchList(this.EmployeeList, this.NewParams);
						this.p_now = 1;
						this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
						this.p_total = Math.Ceiling(this.SearchList.Count/this.p_by);
						this.SetGridItems(this.SearchList);
					}
					else
					{
						this.p_now = 1;
						this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
						this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
						this.SetGridItems(this.EmployeeList);
					}
	            }
	            else
	            {
	                MessageBox.Show("Выберите хотя бы одну карточку", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	            }
			}
		}
		
		private void button6_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Opens the import dialog with the shared adapter, then rebuilds the grid from page 1
		/// whatever the dialog result, rerunning the search if one is active, and selects the first
		/// row.
		/// </summary>
		private void Import_Click(object sender, EventArgs e)
		{
			Form_Import FormImport = new Form_Import(DataAdapter);
			FormImport.SubjectRf = this.SubjectRfList;
			FormImport.KladrClassificatorList = this.KladrClassificatorList;
			FormImport.ShowDialog();
			if(NewParams != null)
			{
				this.SetSearchList(this.EmployeeList, this.NewParams);
				this.p_now = 1;
				this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
				this.p_total = Math.Ceiling(this.SearchList.Count/this.p_by);
				this.SetGridItems(this.SearchList);
			}
			else
			{
				this.p_now = 1;
				this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
				this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
				this.SetGridItems(this.EmployeeList);
			}
			// Selecting row 0 gives the buttons that act on the selection a row to work with.
			if(this.grid_main.Rows.Count > 0)
			{
				this.grid_main.Rows[0].Selected = true;
			}
		}
		
		/// <summary>
		/// After the column dialog is confirmed, reapplies the saved visible-column list and its
		/// header names, as SetGridItems does.
		/// </summary>
		private void Columns_Click(object sender, EventArgs e)
		{
			Form_Columns columnSetup = new Form_Columns();
			if(DialogResult.OK == columnSetup.ShowDialog())
			{
				string cols = RegHandler.GetColumns(@"columns");
				string[] c = cols.Split('#');
				foreach(DataGridViewColumn dg in grid_main.Columns)
				{
					if(dg.DataPropertyName == @"EditCard" || dg.DataPropertyName == @"EditEducation" || dg.DataPropertyName == @"EditJob" || dg.DataPropertyName == @"EditHistory" || dg.DataPropertyName == @"ImageHint")
					{
						dg.Visible = true;
						continue;
					}
					if(HasValue(c, dg.DataPropertyName))
					{
						dg.Visible = true;
						dg.HeaderText = RegHandler.Mappings[dg.DataPropertyName];
					}
					else
					{
						dg.Visible = false;
					}
				}
			}
		}
		
		/// <summary>
		/// Prints one card. The card is passed to HtmlBuilder.Generate, and its result is opened
		/// with explorer.exe. Several selected rows show a warning; none does nothing.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
            if(grid_main.SelectedRows.Count > 1)
            {
                MessageBox.Show("Выберите одну карточку", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if(grid_main.SelectedRows.Count == 1)
            {
                int index = grid_main.SelectedRows[0].Index;
                if(index == -1)
                {
                    return;
                }
                BindingSource bs = (BindingSource)grid_main.DataSource;
                DataTable dt = (DataTable)bs.DataSource;
                DataRowView dsv = (DataRowView)bs[index];
				int iter = Converter.GetIndex<Employee>(SystemVariables.MainForm.EmployeeList, dsv.Row["ID"].ToString());
				Employee selectedWorker = SystemVariables.MainForm.EmployeeList[iter];
				// The argument is quoted so a path with spaces reaches explorer.exe as one
				// argument.
				System.Diagnostics.Process.Start("explorer.exe", "\"" + Html.HtmlBuilder.Generate(selectedWorker) + "\"");
			}
		}

		
		/// <summary>
		/// Штатное расписание
		/// </summary>
		private void button11_Click(object sender, EventArgs e)
		{
			// Staffing table editor; on OK its list replaces StaffEntryList and is saved to
			// staff.xml.
			Form_Staff staffForm = new Form_Staff();
			if(DialogResult.OK == staffForm.ShowDialog())
			{
				StaffEntryList = staffForm.MyList; 
				SystemAdapter.ListXmlSerialize<StaffEntry>(StaffEntryList, @"StaffEntry", SystemVariables.CommonApplicationDataFolder + @"staff.xml");
			}
		}
		
		/// <summary>
		/// Экспортирует результат всех поисковых запросов в эксель
		/// </summary>
		private void ExportSerchResultsInToExcel_Click(object sender, EventArgs e)
		{
			string exportFileName = string.Empty;
			// Suggests a default file name; cancelling the dialog aborts the export.
			saveFileDialog1.FileName = SystemVariables.GetFileNameForExport();
            if(saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                exportFileName = saveFileDialog1.FileName;
            }
            else
            {
				return;
			}
			
			MedStaffBusiness.ExportDataGridToExcel eportDataGridToExcel = new MedStaffBusiness.ExportDataGridToExcel(exportFileName); 
			
			try
			{
				// Exports from the grid control itself, whose data source holds only the rows of
				// the current page.
				int exportedRows = eportDataGridToExcel.Export(grid_main);				
				MessageBox.Show(@"Экспортировано " +  exportedRows + @" строк");
			}
			catch(Exception ex)
			{
                MedStaff.Logging.SystemLoggin.WriteException(ex);
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Applies a new page size, saves it through p_by, and shows page 1 of the full list or of
		/// the rerun search.
		/// </summary>
		private void toolStripDropDownButton1_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			this.toolStripDropDownButton1.Text = e.ClickedItem.Text;
			this.p_now = 1;
			this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
			// Counted from EmployeeList first and recounted from SearchList below when a search is
			// active.
			this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
			if(NewParams == null)
			{
				this.SetGridItems(this.EmployeeList);
			}
			else
			{
				SetSearchList(this.EmployeeList, this.NewParams);
				this.p_total = Math.Ceiling(this.SearchList.Count/this.p_by);
				this.SetGridItems(this.SearchList);
			}
		}

		/// <summary>
		/// Back one page. The setter disables this link on page 1, so the page cannot go below 1
		/// through it.
		/// </summary>
		private void toolStripStatusLabel5_Click(object sender, EventArgs e)
		{
			this.p_now--;
			if(NewParams == null)
			{
				this.SetGridItems(this.EmployeeList);
			}
			else
			{
				SetSearchList(this.EmployeeList, this.NewParams);
				this.SetGridItems(this.SearchList);
			}
		}

		private void toolStripStatusLabel6_Click(object sender, EventArgs e)
		{
			// Forward one page; the setter disables this link on the last page.
			this.p_now++;
			if(NewParams == null)
			{
				this.SetGridItems(this.EmployeeList);
			}
			else
			{
				SetSearchList(this.EmployeeList, this.NewParams);
				this.SetGridItems(this.SearchList);
			}
		}

		private void toolStripStatusLabel7_Click(object sender, EventArgs e)
		{
			// Jumps to the last page using the stored page count.
			this.p_now = p_total;
			if(NewParams == null)
			{
				this.SetGridItems(this.EmployeeList);
			}
			else
			{
				SetSearchList(this.EmployeeList, this.NewParams);
				this.SetGridItems(this.SearchList);
			}
		}

		private void toolStripStatusLabel4_Click(object sender, EventArgs e)
		{
			// Back to page 1. When a search is active it is rerun, so edits made since the search
			// are reflected.
			this.p_now = 1;
			if(NewParams == null)
			{
				this.SetGridItems(this.EmployeeList);
			}
			else
			{
				SetSearchList(this.EmployeeList, this.NewParams);
				this.SetGridItems(this.SearchList);
			}
		}

		/// <summary>
		/// Opens the backup dialog. On OK it applies the chosen backup period to the Backuper, and
		/// after a restore it replaces EmployeeList, saves it and shows page 1.
		/// </summary>
		private void BackUp_Click(object sender, EventArgs e)
		{
            Form_Backup backup_form = new Form_Backup(DataAdapter);
            if(backup_form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Relies on b, which Main_Shown creates once the window is first shown.
                this.b.Period = backup_form.FormPeriod;
                if(backup_form.Restored == true)
                {
                    ClearSearchParams();
                    // A restored list replaces the current one outright, after the search has been
                    // cleared so no stale SearchList remains.
                    this.EmployeeList = backup_form.NewList;
                    SystemAdapter.ListXmlSerialize<Employee>(EmployeeList, @"Employee", SystemVariables.CommonApplicationDataFolder + @"employee.xml");
					this.p_now = 1;
					this.p_by = decimal.Parse(this.toolStripDropDownButton1.Text);
					this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
                    SetGridItems(this.EmployeeList);
                }
            }
		}

		/// <summary>
		/// Switches to a server chosen in the network dialog. On success it reloads the employee
		/// list from it; on failure it clears the saved and the current connection, returning the
		/// form to local mode.
		/// </summary>
		private void toolStripStatusLabel11_Click(object sender, EventArgs e)
		{
			Form_Network formNetwork = new Form_Network();
			if(System.Windows.Forms.DialogResult.OK == formNetwork.ShowDialog())
			{
				if(formNetwork.ConnectionString.Length > 0)
				{
					ConnectionString = formNetwork.ConnectionString;
					try
					{
						obj = (MSDBServer)Activator.GetObject(typeof(MSDBServer), ConnectionString);
						if(obj != null && obj.TestConnection())
						{
							ClearSearchParams();

							MSDBRequest request = new MSDBRequest();
							request.Operation = @"GetList";
							request.Parameters = new object[1];
							request.Parameters[0] = System.Environment.MachineName;
							
							MSDBResponse response = obj.SendRequest(request);
							List<MSData.Employee> e2 = (List<MSData.Employee>)response.Result;
							this.EmployeeList = MedStaff.Utils.Converter.MigrateList(e2);

							SetGridItems(EmployeeList);
							this.toolStripStatusLabel12.Enabled = true;
						}
						else
						{
							MessageBox.Show(@"Ошибка подключения");
							SystemLoggin.Write(@"Ошибка подключения");
							// The stored connection is erased, so the next start opens in local
							// mode.
							SystemVariables.MainForm.RegHandler.SetValue(@"connection", @"");
							ConnectionString = "";
							this.toolStripStatusLabel12.Enabled = false;
						}
					} catch(Exception ex)
					{
						MessageBox.Show(@"Ошибка подключения");
						SystemLoggin.Write(@"Ошибка подключения " + ex.Message);
						SystemVariables.MainForm.RegHandler.SetValue(@"connection", @"");
						ConnectionString = "";
						this.toolStripStatusLabel12.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Reloads the full employee list from the server, clears any search and rebuilds the grid.
		/// This link is shown only when a server connection was confirmed.
		/// </summary>
		private void toolStripStatusLabel12_Click(object sender, EventArgs e)
		{
			ClearSearchParams();

			MSDBRequest request = new MSDBRequest();
			request.Operation = @"GetList";
			request.Parameters = new object[1];
			request.Parameters[0] = System.Environment.MachineName;
			
			MSDBResponse response = obj.SendRequest(request);
			List<MSData.Employee> e2 = (List<MSData.Employee>)response.Result;
			this.EmployeeList = MedStaff.Utils.Converter.MigrateList(e2);
			// The page count is recomputed for the new list; SetGridItems sends the view back to
			// page 1 if the current page no longer exists.
			this.p_total = Math.Ceiling(this.EmployeeList.Count/this.p_by);
			
			SetGridItems(EmployeeList);
		}

		/// <summary>
		/// Edits the advanced criteria. They are stored in extra and used at the next search, not
		/// applied now.
		/// </summary>
		private void pictureBox1_Click(object sender, EventArgs e)
		{
			Form_Expand formExpand = new Form_Expand(this.extra);
			
			if(DialogResult.OK == formExpand.ShowDialog())
			{
				extra = formExpand.Result;
			}
		}

		private void label10_Click(object sender, EventArgs e)
		{
			Form_Analytics analytics = new Form_Analytics();
			analytics.ShowDialog();
		}

		private void Main_Shown(object sender, EventArgs e)
		{
			// The backup job starts only after the window is first shown, and it shares the form's
			// adapter.
			this.b = new Backuper(DataAdapter);
			this.b.Execute();
		}

		private void Main_Load(object sender, EventArgs e)
		{
			// First grid fill. It runs before OnMainFormLoad and uses the paging state restored in
			// the constructor.
			SetGridItems(EmployeeList);
			
		}

		/// <summary>
		/// Switches between the short and long reminder formats as the window crosses 900 pixels
		/// wide. It rewrites the label text from the cached day and change counts, even while the
		/// label is hidden.
		/// </summary>
		private void Main_Resize(object sender, EventArgs e)
		{
			if(this.Size.Width < 900)
			{
				reminder = reminderShort;
			}
			else
			{
				reminder = reminderFull;
			}

			this.toolStripStatusLabel2.Text = String.Format(reminder, _diff.Days, _recordsChanged);
		}

		/// <summary>
		/// Enter in the name box runs the search, the same as the Найти button.
		/// </summary>
		private void txt_FioSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.Search_Click(sender, e);
			}
		}
	}
}
