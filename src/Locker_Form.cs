using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Locker_Form : Form
    {
        internal List<handleClient> clientList = new List<handleClient>();
        private TcpListener serverSocket;
        private int clientCounter;

        public Locker_Form()
        {
            InitializeComponent();
            comboBoxComPort.Items.AddRange(SerialPort.GetPortNames());
        }

        public void addTextLog(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(addTextLog), text);
                return;
            }
            textBoxLog.AppendText(text + Environment.NewLine);
        }

        public void clientDataAnalyzing(string clName, string data)
        {
            lock (clientList)
            {
                handleClient client = clientList.Find(c => c.getName() == clName);
                if (client != null) addTextLog(" >> Data from client(" + client.getClientNameForDisplay() + "): " + data);
            }
        }

        public void clearClientList()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(clearClientList));
                return;
            }
            listBoxClients.Items.Clear();
            lock (clientList)
            {
                clientList.RemoveAll(c => !c.isActivated);
                foreach (handleClient client in clientList) listBoxClients.Items.Add(client.getClientNameForDisplay());
            }
        }

        private void buttonStartServer_Click(object sender, EventArgs e)
        {
            try
            {
                TcpListener listener = new TcpListener(IPAddress.Any, int.Parse(textBoxPort.Text));
                listener.Start();
                if (serverSocket != null) serverSocket.Stop();
                serverSocket = listener;
                addTextLog(" >> Server started on port " + textBoxPort.Text);
                new Thread(acceptClients) { IsBackground = true }.Start(listener);
            }
            catch (Exception ex)
            {
                addTextLog(" >> Server not started: " + ex.Message);
            }
        }

        private void acceptClients(object listener)
        {
            try
            {
                while (true)
                {
                    TcpClient clientSocket = ((TcpListener)listener).AcceptTcpClient();
                    handleClient client = new handleClient();
                    lock (clientList)
                    {
                        client.startClient(clientSocket, "Client" + ++clientCounter, this);
                        clientList.Add(client);
                    }
                    clearClientList();
                }
            }
            catch (Exception)
            {
            }
        }

        private void buttonOpenCom_Click(object sender, EventArgs e)
        {
            try
            {
                SerialPort serialPort = new SerialPort(comboBoxComPort.Text, 9600);
                serialPort.Open();
                ChandleLocalClient client = new ChandleLocalClient();
                lock (clientList)
                {
                    client.startClient(comboBoxComPort.Text, this, serialPort);
                    clientList.Add(client);
                }
                clearClientList();
            }
            catch (Exception ex)
            {
                addTextLog(" >> COM port not opened: " + ex.Message);
            }
        }

        private handleClient selectedClient()
        {
            lock (clientList)
            {
                return listBoxClients.SelectedIndex < 0 ? null : clientList[listBoxClients.SelectedIndex];
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            handleClient client = selectedClient();
            if (client != null) client.sendMsg(textBoxCommand.Text + "\r\n");
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            handleClient client = selectedClient();
            if (client != null) client.disconnectClient();
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            handleClient client = selectedClient();
            if (client != null)
            {
                client.setClientNameForDisplay(textBoxName.Text);
                clearClientList();
            }
        }

        private void Locker_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (serverSocket != null) serverSocket.Stop();
            lock (clientList)
            {
                foreach (handleClient client in clientList.ToArray()) client.disconnectClient();
            }
        }
    }
}
