using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FTPExplorer.Tests
{
	/// <summary>
	/// A local FTP server (Debian's python3-pyftpdlib) on a free port of 127.0.0.1, serving a fresh
	/// folder to the user "user" with the password "pass"; its log of commands is kept.
	/// </summary>
	internal sealed class FtpServer : IDisposable
	{
		internal readonly string cRoot;
		internal readonly int nPort;
		private readonly Process oProcess;
		private readonly StringBuilder oLog = new StringBuilder();

		internal FtpServer()
		{
			cRoot = Path.Combine(Path.GetTempPath(), "ftpsrv-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(cRoot);
			nPort = FreePort();
			oProcess = new Process
			{
				StartInfo = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -D -w -i 127.0.0.1 -u user -P pass -p " + nPort + " -d " + cRoot)
				{ UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }
			};
			oProcess.ErrorDataReceived += (s, e) => { lock (oLog) oLog.AppendLine(e.Data); };
			oProcess.OutputDataReceived += (s, e) => { lock (oLog) oLog.AppendLine(e.Data); };
			oProcess.Start();
			oProcess.BeginErrorReadLine();
			oProcess.BeginOutputReadLine();
			// Polls every 100 ms, and a connection ends the loop; once 100 tries have failed or
			// the server has exited, the filter no longer matches and the SocketException leaves
			// the constructor.
			for (int i = 0; ; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", nPort))
						break;
				}
				catch (SocketException) when (i < 100 && !oProcess.HasExited)
				{
					Thread.Sleep(100);
				}
			}
		}

		/// <summary>A port nothing listens on (just now).</summary>
		internal static int FreePort()
		{
			TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
			oListener.Start();
			int n = ((IPEndPoint)oListener.LocalEndpoint).Port;
			oListener.Stop();
			return n;
		}

		internal string Log
		{
			get { lock (oLog) return oLog.ToString(); }
		}

		internal string At(string cName)
		{
			return Path.Combine(cRoot, cName);
		}

		public void Dispose()
		{
			if (!oProcess.HasExited)
				oProcess.Kill();
			oProcess.WaitForExit();
			Directory.Delete(cRoot, true);
		}
	}
}
