// Stand-in for the FTP engine of the Windows Internet library (WININET) that the internet classes
// (CFtp) and the WinInet functions of the Win32 API library run on: one FTP control connection with
// passive (PASV) or active (PORT) data connections over plain .NET sockets. It keeps the server's
// last reply for InternetGetLastResponseInfo, the WinInet error code for GetLastError, the socket
// error for WSAGetLastError, and reports WinInet status codes for the status callback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace VulcanVOWin32APILibrary
{
    /// <summary>
    /// One entry of a LIST reply. Time is the time the server shows, with no time zone.
    /// </summary>
    internal sealed class FtpEntry
    {
        internal string Name;
        internal long Size;
        internal DateTime Time;
        internal bool IsDirectory;
    }

    internal sealed class FtpClient
    {
        // WinInet status codes passed to Status
        internal const uint INTERNET_STATUS_RESOLVING_NAME = 10;
        internal const uint INTERNET_STATUS_NAME_RESOLVED = 11;
        internal const uint INTERNET_STATUS_CONNECTING_TO_SERVER = 20;
        internal const uint INTERNET_STATUS_CONNECTED_TO_SERVER = 21;
        internal const uint INTERNET_STATUS_SENDING_REQUEST = 30;
        internal const uint INTERNET_STATUS_REQUEST_SENT = 31;
        internal const uint INTERNET_STATUS_RECEIVING_RESPONSE = 40;
        internal const uint INTERNET_STATUS_RESPONSE_RECEIVED = 41;
        internal const uint INTERNET_STATUS_CLOSING_CONNECTION = 50;
        internal const uint INTERNET_STATUS_CONNECTION_CLOSED = 51;

        // WinInet error codes left in Error
        internal const uint ERROR_INTERNET_TIMEOUT = 12002;
        internal const uint ERROR_INTERNET_EXTENDED_ERROR = 12003;
        internal const uint ERROR_INTERNET_NAME_NOT_RESOLVED = 12007;
        internal const uint ERROR_INTERNET_LOGIN_FAILURE = 12015;
        internal const uint ERROR_INTERNET_CANNOT_CONNECT = 12029;
        internal const uint ERROR_INTERNET_CONNECTION_ABORTED = 12030;
        internal const uint ERROR_FTP_TRANSFER_IN_PROGRESS = 12110;

        private static readonly Encoding oEncoding = new UTF8Encoding(false);
        private static readonly string[] aMonths = { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };
        // "drwxr-xr-x 2 owner group 4096 Jan  5 12:34 name" or "... Jan  5  2023 name"; the size is the
        // number right before the month, so a listing without the group column parses too.
        private static readonly Regex oUnixLine = new Regex(
            @"^([-dlcbps])[-rwxsStTl]{9}\S*\s+\d+\s+(?:\S+\s+)*?(\d+)\s+([A-Za-z]{3})\s+(\d{1,2})\s+(?:(\d{1,2}):(\d{2})|(\d{4}))\s+(.+)$");

        /// <summary>Data connections by PASV when true, by PORT when false.</summary>
        internal bool Passive = true;
        /// <summary>Send, receive and accept timeout in milliseconds.</summary>
        internal int Timeout = 30000;
        /// <summary>Called with an INTERNET_STATUS_* code at each step.</summary>
        internal Action<uint> Status;
        /// <summary>Code and text (lines joined by CRLF) of the server's last reply.</summary>
        internal int ReplyCode;
        internal string Response = "";
        /// <summary>WinInet error code of the last failure, 0 after a call that succeeded.</summary>
        internal uint Error;
        /// <summary>Socket error (WSA code) of the last failure on a socket.</summary>
        internal int WsaError;

        private Socket oControl;
        private NetworkStream oStream;
        private StreamReader oReader;
        private Socket oData;

        internal bool Connected
        {
            get { return oControl != null; }
        }

        /// <summary>Connects to host:port and logs in with USER/PASS.</summary>
        internal bool Connect(string cHost, int nPort, string cUser, string cPassword)
        {
            Error = 0;
            WsaError = 0;
            IPAddress oAddress;
            try
            {
                OnStatus(INTERNET_STATUS_RESOLVING_NAME);
                oAddress = Resolve(cHost);
                OnStatus(INTERNET_STATUS_NAME_RESOLVED);
            }
            catch (SocketException e)
            {
                return SocketFailed(e, ERROR_INTERNET_NAME_NOT_RESOLVED);
            }
            try
            {
                OnStatus(INTERNET_STATUS_CONNECTING_TO_SERVER);
                Socket oSocket = NewSocket();
                oSocket.Connect(oAddress, nPort);
                oControl = oSocket;
                oStream = new NetworkStream(oSocket, true);
                oReader = new StreamReader(oStream, oEncoding);
                OnStatus(INTERNET_STATUS_CONNECTED_TO_SERVER);
            }
            catch (SocketException e)
            {
                return SocketFailed(e, ERROR_INTERNET_CANNOT_CONNECT);
            }
            int nReply = ReadReply();
            if (nReply == 2)
            {
                nReply = Send("USER " + cUser);
            }
            if (nReply == 3)
            {
                nReply = Send("PASS " + cPassword);
            }
            if (nReply != 2)
            {
                // A refused greeting or login; a lost connection has already set Error.
                if (nReply != 0)
                {
                    Error = ERROR_INTERNET_LOGIN_FAILURE;
                }
                Drop();
                return false;
            }
            return true;
        }

        /// <summary>PWD: the current remote directory, or null.</summary>
        internal string GetCurrentDirectory()
        {
            if (!Ok(Send("PWD")))
            {
                return null;
            }
            // 257 "/dir" is current; a quote inside the name is doubled.
            string cLine = FirstLine(Response);
            int nStart = cLine.IndexOf('"');
            int nEnd = cLine.LastIndexOf('"');
            if (nStart < 0 || nEnd <= nStart)
            {
                return "";
            }
            return cLine.Substring(nStart + 1, nEnd - nStart - 1).Replace("\"\"", "\"");
        }

        internal bool SetCurrentDirectory(string cDir)
        {
            return Ok(Send("CWD " + cDir));
        }

        internal bool CreateDirectory(string cDir)
        {
            return Ok(Send("MKD " + cDir));
        }

        internal bool RemoveDirectory(string cDir)
        {
            return Ok(Send("RMD " + cDir));
        }

        internal bool DeleteFile(string cFile)
        {
            return Ok(Send("DELE " + cFile));
        }

        /// <summary>Sends one command line as it is; true on a positive reply (1xx-3xx).</summary>
        internal bool Command(string cCommand)
        {
            int nReply = Send(cCommand);
            if (nReply >= 4)
            {
                Error = ERROR_INTERNET_EXTENDED_ERROR;
            }
            return nReply >= 1 && nReply <= 3;
        }

        /// <summary>
        /// LIST of the current directory, or of the directory part of cPattern; the name part is a
        /// wildcard pattern (* and ?, no case) where "", "*" and "*.*" take every entry. Null on failure.
        /// </summary>
        internal List<FtpEntry> List(string cPattern)
        {
            string cDir = "";
            string cName = cPattern ?? "";
            int nSlash = cName.LastIndexOf('/');
            if (nSlash >= 0)
            {
                cDir = nSlash == 0 ? "/" : cName.Substring(0, nSlash);
                cName = cName.Substring(nSlash + 1);
            }
            Socket oSocket = OpenData(cDir.Length == 0 ? "LIST" : "LIST " + cDir, false);
            if (oSocket == null)
            {
                return null;
            }
            string cText;
            try
            {
                using (var oReader = new StreamReader(new NetworkStream(oSocket, true), oEncoding))
                {
                    cText = oReader.ReadToEnd();
                }
            }
            catch (IOException e)
            {
                oSocket.Close();
                IOFailed(e);
                ReadReply();
                return null;
            }
            if (!Ok(ReadReply()))
            {
                return null;
            }
            Regex oMatch = null;
            if (cName.Length != 0 && cName != "*" && cName != "*.*")
            {
                oMatch = new Regex("^" + Regex.Escape(cName).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            }
            var aEntries = new List<FtpEntry>();
            foreach (FtpEntry oEntry in ParseList(cText, DateTime.Now))
            {
                if (oMatch == null || oMatch.IsMatch(oEntry.Name))
                {
                    aEntries.Add(oEntry);
                }
            }
            return aEntries;
        }

        /// <summary>Parses a Unix "ls -l" listing; lines of another form ("total 8") are skipped.</summary>
        internal static List<FtpEntry> ParseList(string cText, DateTime dNow)
        {
            var aEntries = new List<FtpEntry>();
            foreach (string cLine in cText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Match m = oUnixLine.Match(cLine);
                if (!m.Success)
                {
                    continue;
                }
                int nMonth = Array.IndexOf(aMonths, m.Groups[3].Value.ToLowerInvariant()) + 1;
                int nDay = int.Parse(m.Groups[4].Value);
                if (nMonth == 0)
                {
                    continue;
                }
                DateTime dTime;
                if (m.Groups[7].Success)
                {
                    int nYear = int.Parse(m.Groups[7].Value);
                    if (nDay > DateTime.DaysInMonth(nYear, nMonth))
                    {
                        continue;
                    }
                    dTime = new DateTime(nYear, nMonth, nDay);
                }
                else
                {
                    // A time instead of a year means within the last half year: this year, or last
                    // year when that date would lie ahead.
                    int nYear = dNow.Year;
                    if (nMonth > dNow.Month || (nMonth == dNow.Month && nDay > dNow.Day + 1))
                    {
                        nYear--;
                    }
                    if (nDay > DateTime.DaysInMonth(nYear, nMonth))
                    {
                        continue;
                    }
                    dTime = new DateTime(nYear, nMonth, nDay, int.Parse(m.Groups[5].Value) % 24, int.Parse(m.Groups[6].Value) % 60, 0);
                }
                string cName = m.Groups[8].Value;
                char cType = m.Groups[1].Value[0];
                if (cType == 'l')
                {
                    int nArrow = cName.IndexOf(" -> ", StringComparison.Ordinal);
                    if (nArrow > 0)
                    {
                        cName = cName.Substring(0, nArrow);
                    }
                }
                aEntries.Add(new FtpEntry { Name = cName, Size = long.Parse(m.Groups[2].Value), Time = dTime, IsDirectory = cType == 'd' });
            }
            return aEntries;
        }

        /// <summary>RETR: opens the remote file for reading; EndTransfer must follow. Null on failure.</summary>
        internal Stream OpenRead(string cRemote, bool lBinary)
        {
            oData = OpenData("RETR " + cRemote, lBinary);
            return oData == null ? null : new NetworkStream(oData, false);
        }

        /// <summary>STOR: opens the remote file for writing; EndTransfer must follow. Null on failure.</summary>
        internal Stream OpenWrite(string cRemote, bool lBinary)
        {
            oData = OpenData("STOR " + cRemote, lBinary);
            return oData == null ? null : new NetworkStream(oData, false);
        }

        /// <summary>Closes the data connection of OpenRead/OpenWrite and reads the transfer's reply.</summary>
        internal bool EndTransfer()
        {
            if (oData == null)
            {
                return false;
            }
            try
            {
                oData.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            oData.Close();
            oData = null;
            return Ok(ReadReply());
        }

        /// <summary>QUIT and close the connection.</summary>
        internal void Close()
        {
            if (oControl == null)
            {
                return;
            }
            OnStatus(INTERNET_STATUS_CLOSING_CONNECTION);
            if (oData != null)
            {
                oData.Close();
                oData = null;
            }
            Send("QUIT");
            Drop();
            OnStatus(INTERNET_STATUS_CONNECTION_CLOSED);
        }

        // Opens a data connection (PASV or PORT) for a LIST/RETR/STOR command and sends it.
        private Socket OpenData(string cCommand, bool lBinary)
        {
            if (oData != null)
            {
                Error = ERROR_FTP_TRANSFER_IN_PROGRESS;
                return null;
            }
            if (!Ok(Send(lBinary ? "TYPE I" : "TYPE A")))
            {
                return null;
            }
            Socket oListener = null;
            Socket oSocket = null;
            try
            {
                if (Passive)
                {
                    if (!Ok(Send("PASV")))
                    {
                        return null;
                    }
                    // 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2)
                    Match m = Regex.Match(Response, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
                    if (!m.Success)
                    {
                        Error = ERROR_INTERNET_EXTENDED_ERROR;
                        return null;
                    }
                    var oAddress = IPAddress.Parse(m.Groups[1].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value);
                    oSocket = NewSocket();
                    oSocket.Connect(oAddress, int.Parse(m.Groups[5].Value) * 256 + int.Parse(m.Groups[6].Value));
                }
                else
                {
                    // Listens on the address the control connection leaves from.
                    IPAddress oLocal = ((IPEndPoint)oControl.LocalEndPoint).Address;
                    oListener = NewSocket();
                    oListener.Bind(new IPEndPoint(oLocal, 0));
                    oListener.Listen(1);
                    int nPort = ((IPEndPoint)oListener.LocalEndPoint).Port;
                    if (!Ok(Send("PORT " + oLocal.ToString().Replace('.', ',') + "," + (nPort >> 8) + "," + (nPort & 255))))
                    {
                        return null;
                    }
                }
                int nReply = Send(cCommand);
                if (nReply != 1)
                {
                    if (nReply != 0)
                    {
                        Error = ERROR_INTERNET_EXTENDED_ERROR;
                    }
                    if (oSocket != null)
                    {
                        oSocket.Close();
                    }
                    return null;
                }
                if (oListener != null)
                {
                    if (!oListener.Poll(Timeout * 1000, SelectMode.SelectRead))
                    {
                        throw new SocketException((int)SocketError.TimedOut);
                    }
                    oSocket = oListener.Accept();
                    oSocket.ReceiveTimeout = Timeout;
                    oSocket.SendTimeout = Timeout;
                }
                return oSocket;
            }
            catch (SocketException e)
            {
                if (oSocket != null)
                {
                    oSocket.Close();
                }
                SocketFailed(e, ERROR_INTERNET_CANNOT_CONNECT);
                return null;
            }
            finally
            {
                if (oListener != null)
                {
                    oListener.Close();
                }
            }
        }

        // Sends one command line and reads the reply; returns the reply's first digit, 0 when the
        // connection is gone.
        private int Send(string cCommand)
        {
            if (oControl == null)
            {
                Error = ERROR_INTERNET_CONNECTION_ABORTED;
                return 0;
            }
            try
            {
                OnStatus(INTERNET_STATUS_SENDING_REQUEST);
                byte[] aBytes = oEncoding.GetBytes(cCommand + "\r\n");
                oStream.Write(aBytes, 0, aBytes.Length);
                OnStatus(INTERNET_STATUS_REQUEST_SENT);
            }
            catch (IOException e)
            {
                IOFailed(e);
                Drop();
                return 0;
            }
            return ReadReply();
        }

        // Reads one reply, single or multi-line ("123-..." up to "123 ...").
        private int ReadReply()
        {
            if (oControl == null)
            {
                return 0;
            }
            try
            {
                OnStatus(INTERNET_STATUS_RECEIVING_RESPONSE);
                string cLine = oReader.ReadLine();
                var oText = new StringBuilder(cLine);
                if (cLine != null && cLine.Length > 3 && cLine[3] == '-')
                {
                    string cEnd = cLine.Substring(0, 3) + " ";
                    do
                    {
                        cLine = oReader.ReadLine();
                        oText.Append("\r\n").Append(cLine);
                    }
                    while (cLine != null && !cLine.StartsWith(cEnd, StringComparison.Ordinal));
                }
                int nCode;
                if (cLine == null || cLine.Length < 3 || !int.TryParse(cLine.Substring(0, 3), out nCode))
                {
                    Error = ERROR_INTERNET_CONNECTION_ABORTED;
                    Drop();
                    return 0;
                }
                ReplyCode = nCode;
                Response = oText.ToString();
                OnStatus(INTERNET_STATUS_RESPONSE_RECEIVED);
                return nCode / 100;
            }
            catch (IOException e)
            {
                IOFailed(e);
                Drop();
                return 0;
            }
        }

        private bool Ok(int nReply)
        {
            if (nReply == 2)
            {
                Error = 0;
                return true;
            }
            if (nReply != 0)
            {
                Error = ERROR_INTERNET_EXTENDED_ERROR;
            }
            return false;
        }

        private bool SocketFailed(SocketException e, uint nError)
        {
            // Mono reports a receive timeout as WouldBlock; it counts as the timeout it is.
            if (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
            {
                WsaError = (int)SocketError.TimedOut;
                Error = ERROR_INTERNET_TIMEOUT;
            }
            else
            {
                WsaError = (int)e.SocketErrorCode;
                Error = nError;
            }
            return false;
        }

        // A failure on a network stream: the socket error inside it, else a lost connection.
        private void IOFailed(Exception e)
        {
            var oSocketError = e.InnerException as SocketException;
            if (oSocketError != null)
            {
                SocketFailed(oSocketError, ERROR_INTERNET_CONNECTION_ABORTED);
            }
            else
            {
                Error = ERROR_INTERNET_CONNECTION_ABORTED;
            }
        }

        private void Drop()
        {
            if (oData != null)
            {
                oData.Close();
                oData = null;
            }
            if (oControl != null)
            {
                oReader.Dispose();
                oControl.Close();
                oControl = null;
                oStream = null;
                oReader = null;
            }
        }

        private Socket NewSocket()
        {
            var oSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            oSocket.ReceiveTimeout = Timeout;
            oSocket.SendTimeout = Timeout;
            return oSocket;
        }

        // PORT and PASV carry IPv4 addresses, so the first IPv4 address of the host is taken.
        private static IPAddress Resolve(string cHost)
        {
            IPAddress oAddress;
            if (IPAddress.TryParse(cHost, out oAddress))
            {
                return oAddress;
            }
            foreach (IPAddress oEntry in Dns.GetHostAddresses(cHost))
            {
                if (oEntry.AddressFamily == AddressFamily.InterNetwork)
                {
                    return oEntry;
                }
            }
            throw new SocketException((int)SocketError.HostNotFound);
        }

        private static string FirstLine(string cText)
        {
            int nEnd = cText.IndexOf('\r');
            return nEnd < 0 ? cText : cText.Substring(0, nEnd);
        }

        private void OnStatus(uint nStatus)
        {
            if (Status != null)
            {
                Status(nStatus);
            }
        }
    }
}
