// Stand-in for the photo-mail service that MailController posts to: an HTTP listener on loopback storing what it receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static partial class MailService
{
    public partial class ReceivedMail
    {
        public string Name, Mail;
        public byte[] Png;
    }

    static HttpListener listener;
    static int port;

    // What was posted, oldest first.
    public static readonly List<ReceivedMail> Received = new List<ReceivedMail>();

    // A free loopback port, kept for the run so that the service comes back at the same address.
    public static string Url
    {
        get
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            return "http://127.0.0.1:" + port + "/sendPhoto/";
        }
    }

    public static string Start()
    {
        if (listener == null)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            var l = listener;
            new Thread(() => Serve(l)) { IsBackground = true }.Start();
        }
        return Url;
    }

    public static void Stop()
    {
        listener?.Close();
        listener = null;
    }

    static void Serve(HttpListener l)
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = l.GetContext(); }
            catch (Exception) { return; }
            var fields = new StreamReader(context.Request.InputStream).ReadToEnd().Split('&')
                .Select(f => f.Split('=')).Where(f => f.Length == 2)
                .ToDictionary(f => WebUtility.UrlDecode(f[0]), f => WebUtility.UrlDecode(f[1]));
            try
            {
                var mail = new ReceivedMail { Name = fields["name"], Mail = fields["mail"], Png = Convert.FromBase64String(fields["image"]) };
                lock (Received) Received.Add(mail);
                Console.WriteLine("mail service: photo of " + mail.Png.Length + " bytes for " + mail.Name + " <" + mail.Mail + ">");
            }
            catch (Exception e) when (e is KeyNotFoundException || e is FormatException)
            {
                context.Response.StatusCode = 400;
            }
            context.Response.Close();
        }
    }
}
