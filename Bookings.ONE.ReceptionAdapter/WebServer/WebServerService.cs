using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Bookings.ONE.ReceptionAdapter.WebServer
{
    /// <summary>
    /// Listens on the given prefixes and answers each request with the responder's text.
    /// </summary>
    public class WebServerService
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string> _responder;

        public WebServerService(Func<HttpListenerRequest, string> responder, string[] prefixes)
        {
            _responder = responder;
            foreach (var prefix in prefixes)
                _listener.Prefixes.Add(prefix);
        }

        /// <summary>
        /// Returns at once; requests are served on thread-pool threads for the life of the process.
        /// </summary>
        public void Run()
        {
            _listener.Start();
            ThreadPool.QueueUserWorkItem(o =>
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(c => Respond(context));
                }
            });
        }

        private void Respond(HttpListenerContext context)
        {
            var buffer = Encoding.UTF8.GetBytes(_responder(context.Request));
            // The booking page is served from another origin and must be allowed to read the answer.
            context.Response.AddHeader("Access-Control-Allow-Origin", "*");
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = buffer.Length;
            context.Response.OutputStream.Write(buffer, 0, buffer.Length);
            context.Response.OutputStream.Close();
        }
    }
}
