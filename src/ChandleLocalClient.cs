using System;
using System.IO.Ports;

namespace WindowsFormsApplication1
{
    class ChandleLocalClient : handleClient
    {
        private Locker_Form parent = null;
        private String clName;
        private bool readingIsActive = false;
        private string clientNameForDisplay;
        private SerialPort m_serialPort;

        public void startClient(string clientName, Locker_Form _owner, SerialPort serialPort)
        {
            parent = _owner;
            parent.addTextLog(" >> Client name: " + clientName + ", listener/writer started.");

            this.isActivated = true;

            clName = clientName;
            clientNameForDisplay = clientName;
            m_serialPort = serialPort;

            m_serialPort.NewLine = "\r\n";
            m_serialPort.DiscardOutBuffer();
            m_serialPort.DiscardInBuffer();
            m_serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }


        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                readingIsActive = true;
                if (isActivated)
                {
                    while (m_serialPort.BytesToRead > 0)
                    {
                        string dataFromRead = m_serialPort.ReadLine();
                        parent.clientDataAnalyzing(clName, dataFromRead);
                    }
                }
                else
                {
                    if (m_serialPort.IsOpen)
                    {
                        if (parent.InvokeRequired) parent.addTextLog(" >> Client(" + clName + ") disconnected by PC, inputBuffer is not EMPTY");
                        m_serialPort.Close();
                        m_serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                        parent.clearClientList();
                    }
                }
                readingIsActive = false;
            }
            catch (Exception)
            {
                readingIsActive = false;
            }
        }
        public override string getName()
        {
            return clName;
        }

        public override string getClientNameForDisplay()
        {
            return clientNameForDisplay;
        }

        public override void  setClientNameForDisplay(string param)
        {
            clientNameForDisplay = param;
        }

        public override void disconnectClient()
        {
            if (isActivated)
            {
                isActivated = false;

                if (m_serialPort.IsOpen && readingIsActive == false)
                {
                    try
                    {
                        m_serialPort.Close();
                        m_serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                        parent.addTextLog(" >> Client(" + clName + ") disconnected by PC, inputBuffer is EMPTY");
                        parent.clearClientList();
                    }
                    catch (Exception)
                    {
                        parent.addTextLog(" >> Client(" + clName + ") disconnected by PC, COM ERROR");
                    }
                }

            }
        }

        public override void sendMsg(String command)
        {
            parent.addTextLog(" >> To client(" + clName + "): " + command);
            try 
            {
                m_serialPort.Write(command);
            }
            catch (Exception)
            {
                parent.addTextLog(" >> Client(" + clName + ") disconnected by PC, COM ERROR");
            }
        }
    }
}
