using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Threading;

namespace WindowsFormsApplication1
{
    public class handleClient
    {
        public bool isActivated    = false;
        private bool threadRunning = false;
        public TcpClient clientSocket;
        private string clName;
        private string clientNameForDisplay;
        private Thread ctThread;
        private Locker_Form parent = null;
        public List<char> rxBuffer = new List<char>();

        //----------------------------------------------------------------
        // interface functions

        public virtual string getName()
        {
            return clName;
        }

        public virtual string getClientNameForDisplay()
        {
            return clientNameForDisplay;
        }

        public virtual void setClientNameForDisplay(string param)
        {
            clientNameForDisplay = param;
        }

        public virtual void sendMsg(String command)
        {
            Byte[] sendBytes = null;

            NetworkStream networkStream = clientSocket.GetStream();
            if (networkStream != null)
            {
                sendBytes = Encoding.ASCII.GetBytes(command);
                networkStream.Write(sendBytes, 0, sendBytes.Length);
                networkStream.Flush();
                parent.addTextLog(" >> To client(" + clName + "): " + command);
            }
        }

        //----------------------------------------------------------------
        // Client functions

        public void startClient(TcpClient inClientSocket, string clientName, Locker_Form _owner)
        {
            parent = _owner;
            parent.addTextLog(" >> Client name: " + clientName + ", new thread started.");

            this.isActivated  = true;
            this.threadRunning = true;
            this.clientSocket = inClientSocket;

            clName = clientName;
            clientNameForDisplay = clientName;

            ctThread = new Thread(doListen);
            ctThread.Start();
        }

        public virtual void disconnectClient()
        {
            if (isActivated && clientSocket != null) 
            { 
                clientSocket.Close(); 
            }
        }
            
        private void doListen()
        {
            int requestCount = 0;
            Byte[] bytesFrom = new Byte[10025];
            String dataFromClient = null;

            requestCount = 0;

            NetworkStream networkStream = clientSocket.GetStream();
            while (threadRunning)
            {
                 try
                 {
                    requestCount++;
                    int readByte = networkStream.Read(bytesFrom, 0, bytesFrom.Length);

                    if (!networkStream.DataAvailable && readByte == 0)
                    {
                        parent.addTextLog(" >> Client(" + clName + ") remote disconnection");
                        isActivated = false;
                        threadRunning = false;
                        parent.clearClientList();
                        break;
                    }

                    dataFromClient = Encoding.ASCII.GetString(bytesFrom, 0, readByte);
                    parent.addTextLog(" >> From client(" + clName + "): " + dataFromClient);
                    rxBuffer.AddRange(dataFromClient.ToCharArray());
                    for (int i=0;i<rxBuffer.Count; i++)
                    {
                        if (rxBuffer[i] == '\r')
                        {
                            if ((i+1 < rxBuffer.Count) && (rxBuffer[i + 1] == '\n'))
                            {
                                try
                                {
                                    List<char> dataToAnalyze = rxBuffer.GetRange(0, i);
                                    rxBuffer.RemoveRange(0, i + 2);
                                    i = -1;
                                    if (dataToAnalyze.Count > 0)
                                    {
                                        String s = new string(dataToAnalyze.ToArray());
                                        parent.clientDataAnalyzing(clName, s);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    parent.addTextLog(ex.Message);
                                }
                            }
                        }
                    }
                    networkStream.Flush();
                }
                catch (Exception)
                {
                    parent.addTextLog(" >> Client(" + clName + ") disconnected by server");
                    isActivated = false;
                    threadRunning = false;
                    parent.clearClientList();
                    break;
                }
            }
            networkStream.Close();
            networkStream.Dispose();
        }
    }
}
