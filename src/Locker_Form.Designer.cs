using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    partial class Locker_Form
    {
        private void InitializeComponent()
        {
            this.textBoxPort = new TextBox();
            this.buttonStartServer = new Button();
            this.comboBoxComPort = new ComboBox();
            this.buttonOpenCom = new Button();
            this.listBoxClients = new ListBox();
            this.textBoxCommand = new TextBox();
            this.buttonSend = new Button();
            this.buttonDisconnect = new Button();
            this.textBoxName = new TextBox();
            this.buttonRename = new Button();
            this.textBoxLog = new TextBox();
            this.SuspendLayout();
            this.textBoxPort.Location = new Point(12, 12);
            this.textBoxPort.Size = new Size(60, 20);
            this.textBoxPort.Text = "8888";
            this.buttonStartServer.Location = new Point(78, 10);
            this.buttonStartServer.Text = "Start server";
            this.buttonStartServer.Click += new EventHandler(this.buttonStartServer_Click);
            this.comboBoxComPort.Location = new Point(200, 12);
            this.comboBoxComPort.Size = new Size(196, 21);
            this.buttonOpenCom.Location = new Point(407, 10);
            this.buttonOpenCom.Text = "Open COM";
            this.buttonOpenCom.Click += new EventHandler(this.buttonOpenCom_Click);
            this.listBoxClients.Location = new Point(12, 41);
            this.listBoxClients.Size = new Size(166, 160);
            this.textBoxCommand.Location = new Point(200, 41);
            this.textBoxCommand.Size = new Size(196, 20);
            this.buttonSend.Location = new Point(407, 39);
            this.buttonSend.Text = "Send";
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            this.textBoxName.Location = new Point(200, 70);
            this.textBoxName.Size = new Size(196, 20);
            this.buttonRename.Location = new Point(407, 68);
            this.buttonRename.Text = "Rename";
            this.buttonRename.Click += new EventHandler(this.buttonRename_Click);
            this.buttonDisconnect.Location = new Point(407, 97);
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.Click += new EventHandler(this.buttonDisconnect_Click);
            this.textBoxLog.Location = new Point(12, 210);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Vertical;
            this.textBoxLog.Size = new Size(470, 200);
            this.ClientSize = new Size(494, 422);
            this.Controls.AddRange(new Control[] {
                this.textBoxPort, this.buttonStartServer, this.comboBoxComPort, this.buttonOpenCom,
                this.listBoxClients, this.textBoxCommand, this.buttonSend, this.textBoxName,
                this.buttonRename, this.buttonDisconnect, this.textBoxLog });
            this.Text = "Locker";
            this.FormClosing += new FormClosingEventHandler(this.Locker_Form_FormClosing);
            this.ResumeLayout(false);
        }

        internal TextBox textBoxPort;
        internal Button buttonStartServer;
        internal ComboBox comboBoxComPort;
        internal Button buttonOpenCom;
        internal ListBox listBoxClients;
        internal TextBox textBoxCommand;
        internal Button buttonSend;
        internal Button buttonDisconnect;
        internal TextBox textBoxName;
        internal Button buttonRename;
        internal TextBox textBoxLog;
    }
}
