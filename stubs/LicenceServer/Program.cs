// STAND-IN for the licence and results web service at Globals.PostAddr (islicenseactive, activatelicense,
// newlicense, revokelicense, scanresult, usercheck), which is a licence server this machine can't reach.
// It answers every request as that service answers a refusal, {"success":"false","error":...}, the error
// encrypted as LicDataServices.ProcessDecryption reads it. It always refuses: it makes and stores no key.
// Start: mono out/LicenceServerStandIn.exe <port>, then PELDEFEN_POSTADDR=http://127.0.0.1:<port>/
using System;
using System.Net;
using System.Text;
using System.Threading;
using BrasaToCommon;
using Newtonsoft.Json;

namespace LicenceServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Licence service stand-in refusing every request on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        // listen on the loopback port and refuse each request until the listener is stopped
        public static HttpListener Start(int Port)
        {
            HttpListener Listener = new HttpListener();
            Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            Listener.Start();
            new Thread(() =>
            {
                while (Listener.IsListening)
                {
                    try { Refuse(Listener.GetContext()); }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            return Listener;
        }

        static void Refuse(HttpListenerContext Context)
        {
            string Err = JsonConvert.SerializeObject(new { message = "Request refused: the licence service stand-in grants no licence and takes no results (" + Context.Request.Url.AbsolutePath + ")" });
            string Resp = JsonConvert.SerializeObject(new { success = "false", data = "", error = LicDataServices.ProcessEncryption(Err, Globals.key) });
            byte[] Body = Encoding.ASCII.GetBytes(Resp);
            Context.Response.ContentType = "application/json";
            Context.Response.OutputStream.Write(Body, 0, Body.Length);
            Context.Response.Close();
        }
    }
}
