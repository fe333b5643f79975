// Stand-in for the ASP.NET web server that would host 006's pages: Debian's xsp4 crashes at start
// with Mono 6.8, so this short host serves a site folder through System.Web.Hosting on 127.0.0.1 at
// the port given on its command line, and nothing more.
//   mono AspNetHost.exe <site folder> <port>
// The site folder's bin/ must hold this assembly (the ASP.NET app domain loads it from there).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace AspNetHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: AspNetHost <site folder> <port>");
                return 1;
            }
            string site = Path.GetFullPath(args[0]);
            Server server = (Server)ApplicationHost.CreateApplicationHost(typeof(Server), "/", site);
            server.Run(int.Parse(args[1]));
            return 0;
        }
    }

    /// <summary>Runs in the site's app domain and hands each HTTP request to ASP.NET.</summary>
    public class Server : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Run(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + HttpRuntime.AppDomainAppPath + " at http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.Abort();
                }
            }
        }
    }

    /// <summary>An ASP.NET request over an HttpListener request and response.</summary>
    internal class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly byte[] body;
        private readonly MemoryStream output = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            this.context = context;
            MemoryStream ms = new MemoryStream();
            context.Request.InputStream.CopyTo(ms);
            body = ms.ToArray();
        }

        public override string GetUriPath() { return context.Request.Url.AbsolutePath; }
        public override string GetQueryString() { string q = context.Request.Url.Query; return q.Length > 0 ? q.Substring(1) : ""; }
        public override string GetRawUrl() { return context.Request.RawUrl; }
        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + context.Request.ProtocolVersion; }
        public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return context.Request.Url.Host; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePath() { return GetUriPath(); }
        public override string GetFilePathTranslated() { return MapPath(GetUriPath()); }
        /// <summary>
        /// Path info is always empty here, so the whole URI path is treated as the file path.
        /// </summary>
        public override string GetPathInfo() { return ""; }

        public override string MapPath(string virtualPath)
        {
            string relative = virtualPath.StartsWith(GetAppPath()) ? virtualPath.Substring(GetAppPath().Length) : virtualPath;
            return Path.Combine(HttpRuntime.AppDomainAppPath, relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            return context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            string[][] headers = new string[context.Request.Headers.Count][];
            for (int i = 0; i < headers.Length; i++)
                headers[i] = new string[] { context.Request.Headers.GetKey(i), context.Request.Headers.Get(i) };
            return headers;
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetPreloadedEntityBodyLength() { return body.Length; }
        public override int GetTotalEntityBodyLength() { return body.Length; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // ASP.NET's own Content-Length and Transfer-Encoding headers are dropped. The length
            // is set from the buffered body when the response is sent.
            if (String.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase) || String.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                return;
            if (String.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                context.Response.ContentType = value;
            else if (String.Equals(name, "Location", StringComparison.OrdinalIgnoreCase))
                context.Response.RedirectLocation = value;
            else
                context.Response.AddHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                fs.Seek(offset, SeekOrigin.Begin);
                byte[] buffer = new byte[length < 0 ? fs.Length - offset : length];
                int n = fs.Read(buffer, 0, buffer.Length);
                output.Write(buffer, 0, n);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            // Sending a file by handle always throws here. Only files given by name are served.
            throw new NotSupportedException();
        }

        public override void FlushResponse(bool finalFlush)
        {
            // Nothing reaches the client before the final flush: the whole response is buffered in
            // memory and written in one piece.
            if (!finalFlush)
                return;
            byte[] data = output.ToArray();
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        public override void EndOfRequest()
        {
            context.Response.OutputStream.Close();
        }
    }
}
