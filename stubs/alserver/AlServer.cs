// Stand-in for the "Base" server (alserver.php) and the update site that ScenarioBuilder calls
// (Forms/mainForm.SendImportExport.cs isBaseReachable and Send, and the update check). It answers on http://127.0.0.1:<port>/
// from the folder it is given:
//   GET  /alserver.php?command=test                               -> ok
//   POST /alserver.php/?command=sendscenario&folder=F&filename=N  (the file, as WebClient.UploadFile sends it)
//        -> stores it as <folder>/F/<file name of N> and answers ok
//   GET  /<path>                                                  -> the file <folder>/<path>
// Start: mono alserver.exe <folder> [port]   (port 8123 unless given; it runs until it is stopped)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace AlServer
{
    class AlServer
    {
        string m_folder;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: alserver <folder> [port]");
                return 2;
            }
            AlServer server = new AlServer { m_folder = Path.GetFullPath(args[0]) };
            Directory.CreateDirectory(server.m_folder);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 1 ? args[1] : "8123") + "/");
            listener.Start();
            Console.WriteLine("serving " + server.m_folder + " on " + listener.Prefixes.First());
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    server.Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);
            if (path == "alserver.php")
            {
                string command = request.QueryString["command"];
                if (command == "test")
                {
                    Reply(context, "ok");
                }
                else if (command == "sendscenario" && request.HttpMethod == "POST")
                {
                    Reply(context, Store(request));
                }
                else
                {
                    Reply(context, "unknown command: " + command);
                }
                return;
            }
            string file = Path.GetFullPath(Path.Combine(m_folder, path));
            if (!file.StartsWith(m_folder) || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] content = File.ReadAllBytes(file);
            context.Response.OutputStream.Write(content, 0, content.Length);
        }

        /// <summary>
        /// Stores an uploaded scenario or resource file under the scenario's folder; returns the answer.
        /// </summary>
        string Store(HttpListenerRequest request)
        {
            string folder = Path.GetFileName(request.QueryString["folder"] ?? "");
            string name = (request.QueryString["filename"] ?? "").Split('/', '\\').Last();
            if (folder.Length == 0 || name.Length == 0)
            {
                return "missing folder or filename";
            }
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            byte[] data = body.ToArray();
            int start = 0, end = data.Length;
            string boundary = request.ContentType != null && request.ContentType.Contains("boundary=") ? "--" + request.ContentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"') : null;
            if (boundary != null)
            {
                // multipart/form-data: the part's content lies between its blank line and the next boundary.
                string text = Encoding.GetEncoding("iso-8859-1").GetString(data);
                start = text.IndexOf("\r\n\r\n", text.IndexOf(boundary, StringComparison.Ordinal), StringComparison.Ordinal) + 4;
                end = text.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
            }
            Directory.CreateDirectory(Path.Combine(m_folder, folder));
            using (FileStream stream = File.Create(Path.Combine(m_folder, folder, name)))
            {
                stream.Write(data, start, end - start);
            }
            Console.WriteLine("stored " + Path.Combine(folder, name) + " (" + (end - start) + " bytes)");
            return "ok";
        }

        static void Reply(HttpListenerContext context, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
