/*
 * Shows a login dialog that checks a name and password and reports the outcome through Passed and,
 * for server logins, NetUser. The constructor reads a server address from the registry. When one
 * is set, login sends a Validate request with the name and password to a remote MSDBServer.
 * Otherwise the login and the MD5 hash of the password are compared with the user supplied by the
 * IAuthentication passed in. Clicking the button and pressing Enter in the password box run the
 * same check, closing the form on success or showing the denied label otherwise. Callers should
 * read Initialize after construction.
 */
namespace MedStaff
{
	using MedStaff.Domain;
	using MedStaffBusiness;
	using MSData;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	public class Form_Auth : Form
	{
		private IContainer components;
		private TextBox textBox1;
		private TextBox textBox2;
		private Label label2;
		private Label label3;
		private Button button1;
		private Label label4;
		private Label label1;
		private Label label5;
		private LinkLabel linkLabel2;
		private LinkLabel linkLabel1;
		/// <summary>
		/// User taken from the authentication source; it is consulted only when no server address
		/// is configured.
		/// </summary>
		private MedStaff.Domain.User currentUser;
		/// <summary>
		/// Stays true unless IsFirstTime or CurrentUser threw in the constructor.
		/// </summary>
		public bool Initialize = true;
		/// <summary>
		/// Empty means local checking; otherwise it holds the full remoting URI built in the
		/// constructor.
		/// </summary>
		private string ConnectionString = string.Empty;

		public Form_Auth(IAuthentication auth)
		{
			this.InitializeComponent();
			 this.label1.Image = global::MedStaff.Properties.Resources.auth;
			// Focus is set in Shown rather than here because a control can only take focus once
			// the form is visible.
			base.Shown += new EventHandler(this.Form_Auth_Shown);
		    MedStaff.MyRegistry.Handler a = new MedStaff.MyRegistry.Handler(SystemVariables.RegistryFolder);
		    ConnectionString = a.GetValue("connection");
            if (ConnectionString.Length > 0)
            {
                ConnectionString = string.Format("tcp://{0}/Listner", ConnectionString);
            }
            try
            {
                this.IsFirtTime = auth.IsFirstTime();
                this.currentUser = auth.CurrentUser;
            }
			catch (Exception ex)
			{
				// The error is logged and not rethrown, so the form is still built while
				// IsFirtTime and currentUser keep their defaults.
				this.Initialize = false;
                Logging.SystemLoggin.Write(ex.ToString());
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void Form_Auth_Shown(object sender, EventArgs e)
		{
			this.textBox1.Focus();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_Auth));
			this.textBox1 = new TextBox();
			this.textBox2 = new TextBox();
			this.label2 = new Label();
			this.label3 = new Label();
			this.button1 = new Button();
			this.label4 = new Label();
			this.label1 = new Label();
			this.label5 = new Label();
			this.linkLabel2 = new LinkLabel();
			this.linkLabel1 = new LinkLabel();
			base.SuspendLayout();
			this.textBox1.Location = new Point(130, 83);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(151, 0x15);
			this.textBox1.TabIndex = 2;
			this.textBox2.Location = new Point(130, 110);
			this.textBox2.Name = "textBox2";
			this.textBox2.PasswordChar = '*';
			this.textBox2.Size = new Size(151, 0x15);
			this.textBox2.TabIndex = 3;
			this.textBox2.KeyDown += new KeyEventHandler(this.textBox2_KeyDown);
			this.label2.AutoSize = true;
			this.label2.Location = new Point(0x5e, 0x56);
			this.label2.Name = "label2";
			this.label2.Size = new Size(30, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Имя:";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(0x4c, 0x71);
			this.label3.Name = "label3";
			this.label3.Size = new Size(0x30, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Пароль:";
			this.button1.Location = new Point(0xce, 0x89);
			this.button1.Name = "button1";
			this.button1.Size = new Size(0x4b, 0x17);
			this.button1.TabIndex = 0;
			this.button1.Text = "Войти";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.label4.AutoSize = true;
			this.label4.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xcc);
			this.label4.Location = new Point(12, 0x8e);
			this.label4.Name = "label4";
			this.label4.Size = new Size(0x7d, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "В доступе отказано";
			this.label4.Visible = false;
			this.label1.BackColor = Color.White;
			this.label1.Dock = DockStyle.Top;
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(290, 80);
			this.label1.TabIndex = 0;
			this.label5.AutoSize = true;
			this.label5.Location = new Point(12, 0xa5);
			this.label5.Name = "label5";
			this.label5.Size = new Size(0xaf, 0x1a);
			this.label5.TabIndex = 10;
			this.label5.Text = "Служба технической поддержки\r\n8 800 000 00 00";
			this.linkLabel2.AutoSize = true;
			this.linkLabel2.Location = new Point(12, 0xbf);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Padding = new Padding(0, 6, 0, 0);
			this.linkLabel2.Size = new Size(107, 0x13);
			this.linkLabel2.TabIndex = 11;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "support@vendor.example";
			this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(0x7f, 0xbf);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Padding = new Padding(0, 6, 0, 0);
			this.linkLabel1.Size = new Size(0x9a, 0x13);
			this.linkLabel1.TabIndex = 12;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "http://ms-info.example/";
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(290, 0xdd);
			base.Controls.Add(this.linkLabel1);
			base.Controls.Add(this.linkLabel2);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.textBox2);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.label1);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon) resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Auth";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Авторизация";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public bool IsFirtTime { get; private set; }

		public bool Passed { get; set; }

		public MedStaff.Domain.User NetUser { get; set; }

		private void button1_Click(object sender, EventArgs e)
		{
			if (this.ConnectionString.Length > 0)
			{
				try
				{
					// Activator.GetObject only returns a proxy, so network failures surface at
					// SendRequest and end in the catch below.
					MSDBServer objectFromURI = (MSDBServer) Activator.GetObject(typeof(MSDBServer), this.ConnectionString);
					MSDBRequest MyRequest = new MSDBRequest();
					MyRequest.Operation = "Validate";
					MyRequest.Parameters = new object[2];
					MyRequest.Parameters[0] = this.textBox1.Text;
					MyRequest.Parameters[1] = this.textBox2.Text;
					MSDBResponse MyResponse = objectFromURI.SendRequest(MyRequest);
					// A null Result means the server rejected the name and password; otherwise the
					// returned MSData user is converted into the domain user exposed as NetUser.
					if (MyResponse.Result != null)
					{
					    NetUser=MedStaff.Utils.Converter.MigrateUser((MSData.User)MyResponse.Result);
						this.Passed = true;
						base.Close();
					}
					else
					{
						this.label4.Visible = true;
					}
				}
				catch
				{
					this.label4.Visible = true;
				}
			}
			else if ((this.textBox1.Text == this.currentUser.Login) && (Crypto.getMd5Hash(this.textBox2.Text) == this.currentUser.Password))
			{
				// The login is compared exactly, and the typed password is hashed before
				// comparison with the stored value; NetUser stays unset on this path.
				this.Passed = true;
				base.Close();
			}
			else
			{
				this.label4.Visible = true;
			}
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://ms-info.example/");
		}

		private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link's own text is used as the mail address, so changing that text changes the
			// recipient.
			Process.Start("mailto:" + ((LinkLabel) sender).Text);
		}

		private void textBox2_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the password box repeats the button's check, so the two handlers must be
			// kept in step.
			if (e.KeyCode == Keys.Return)
			{
				if (this.ConnectionString.Length > 0)
				{
					try
					{
						MSDBServer objectFromURI = (MSDBServer) Activator.GetObject(typeof(MSDBServer), this.ConnectionString);
						MSDBRequest MyRequest = new MSDBRequest();
						MyRequest.Operation = "Validate";
						MyRequest.Parameters = new object[2];
						MyRequest.Parameters[0] = this.textBox1.Text;
						MyRequest.Parameters[1] = this.textBox2.Text;
						MSDBResponse MyResponse = objectFromURI.SendRequest(MyRequest);
						if (MyResponse.Result != null)
						{
						    NetUser=MedStaff.Utils.Converter.MigrateUser((MSData.User)MyResponse.Result);
							this.Passed = true;
							base.Close();
						}
						else
						{
							this.label4.Visible = true;
						}
					}
					catch (Exception)
					{
						this.label4.Visible = true;
					}
				}
				else if ((this.textBox1.Text == this.currentUser.Login) && (Crypto.getMd5Hash(this.textBox2.Text) == this.currentUser.Password))
				{
					this.Passed = true;
					base.Close();
				}
				else
				{
					this.label4.Visible = true;
				}
			}
		}
	}
}
