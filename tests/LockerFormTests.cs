using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

public class LockerFormTests : IDisposable
{
    Locker_Form form = new Locker_Form();
    byte[] buffer = new byte[100];

    public LockerFormTests()
    {
        form.Show();
    }

    public void Dispose()
    {
        form.Close();
    }

    bool WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return condition();
    }

    TcpClient Connect(int port)
    {
        int count = form.listBoxClients.Items.Count;
        if (count == 0)
        {
            form.textBoxPort.Text = port.ToString();
            form.buttonStartServer.PerformClick();
        }
        TcpClient peer = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 5000 };
        Assert.True(WaitFor(() => form.listBoxClients.Items.Count == count + 1));
        return peer;
    }

    void ClickOnFirstClient(Button button)
    {
        form.listBoxClients.SelectedIndex = 0;
        button.PerformClick();
    }

    [Fact]
    public void LinesSplitAcrossReadsAreAnalyzedWhole()
    {
        NetworkStream peer = Connect(18881).GetStream();
        peer.Write(Encoding.ASCII.GetBytes("OPEN 1\r\nSTA"), 0, 11);
        Thread.Sleep(200);
        Connect(18881).Client.Send(Encoding.ASCII.GetBytes("X\r\n"));
        Thread.Sleep(200);
        peer.Write(Encoding.ASCII.GetBytes("TUS\r\n"), 0, 5);
        Assert.True(WaitFor(() => form.textBoxLog.Text.Contains("STATUS")));
        Assert.Equal(new[] { " >> Data from client(Client1): OPEN 1", " >> Data from client(Client2): X",
            " >> Data from client(Client1): STATUS" },
            form.textBoxLog.Lines.Where(l => l.StartsWith(" >> Data")));
    }

    [Fact]
    public void SendRenameDisconnectOnSelectedClient()
    {
        NetworkStream peer = Connect(18882).GetStream();
        form.textBoxCommand.Text = "OPEN 3";
        ClickOnFirstClient(form.buttonSend);
        Assert.Equal("OPEN 3\r\n", Encoding.ASCII.GetString(buffer, 0, peer.Read(buffer, 0, 100)));
        form.textBoxName.Text = "Locker A";
        ClickOnFirstClient(form.buttonRename);
        Assert.Equal("Locker A", form.listBoxClients.Items[0]);
        peer.Write(Encoding.ASCII.GetBytes("X\r\n"), 0, 3);
        Assert.True(WaitFor(() => form.textBoxLog.Text.Contains(" >> Data from client(Locker A): X")));
        ClickOnFirstClient(form.buttonDisconnect);
        Assert.Equal(0, peer.Read(buffer, 0, 100));
        Assert.True(WaitFor(() => form.listBoxClients.Items.Count == 0));
    }

    [Fact]
    public void PeerClosingLeavesTheListAndPortInUseIsLogged()
    {
        Connect(18883).Close();
        Assert.True(WaitFor(() => form.listBoxClients.Items.Count == 0));
        Assert.Contains(" >> Client(Client1) remote disconnection", form.textBoxLog.Text);
        form.buttonStartServer.PerformClick();
        Assert.Contains(" >> Server not started", form.textBoxLog.Text);
    }

    [Fact]
    public void OpenComSendReceiveDisconnect()
    {
        form.comboBoxComPort.Text = "/tmp/no-such-port";
        form.buttonOpenCom.PerformClick();
        Assert.Contains(" >> COM port not opened", form.textBoxLog.Text);
        Assert.Empty(form.listBoxClients.Items);

        string a = "/tmp/locker" + Guid.NewGuid(), b = a + "B";
        Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b);
        Assert.True(WaitFor(() => System.IO.File.Exists(b)));
        SerialPort device = new SerialPort(b, 9600) { NewLine = "\r\n", ReadTimeout = 5000 };
        device.Open();
        form.comboBoxComPort.Text = a;
        form.buttonOpenCom.PerformClick();
        Assert.Equal(a, form.listBoxClients.Items[0]);
        device.Write("DOOR 2 OPEN\r\nDOOR 3\r\n");
        form.textBoxCommand.Text = "OPEN 2";
        ClickOnFirstClient(form.buttonSend);
        Assert.Equal("OPEN 2", device.ReadLine());
        // Mono never raises DataReceived: raise it as the hardware event would
        SerialPort port = (SerialPort)typeof(ChandleLocalClient).GetField("m_serialPort",
            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.clientList[0]);
        typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance,
            null, new[] { typeof(SerialDataReceivedEventArgs) }, null).Invoke(port, new object[] { null });
        Assert.Contains(" >> Data from client(" + a + "): DOOR 2 OPEN", form.textBoxLog.Text);
        Assert.Contains("): DOOR 3", form.textBoxLog.Text);
        ClickOnFirstClient(form.buttonDisconnect);
        Assert.False(port.IsOpen);
        Assert.Empty(form.listBoxClients.Items);
        device.Close();
        socat.Kill();
    }
}
