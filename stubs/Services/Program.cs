// Stand-in, on this machine, for three outside services that cannot be had here:
// - the WordPress.com user-blogs key service (getuserblogs.php): a Basic challenge, then the API key;
// - the WordPress.com stats service (csv.php): the tables of a small data file, for the right key only;
// - the program maker's support web service (SOAP, ReportError): each report is appended to a file.
// Usage: mono Services.exe PREFIX KEY STATSFILE REPORTSFILE, e.g. http://127.0.0.1:8091/ key stats.tsv reports.txt
// A line of STATSFILE is: blog host, table, date, label, count, separated by tabs.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Services
{
    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Support = "http://supportserver.renbezo.com/";

        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Services stand-in listening at " + args[0]);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context, args[1], args[2], args[3]);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerContext context, string key, string statsFile, string reportsFile)
        {
            var request = context.Request;
            var response = context.Response;
            switch (request.Url.AbsolutePath)
            {
                case "/getuserblogs.php":
                    if (request.Headers["Authorization"] == null || !request.Headers["Authorization"].StartsWith("Basic "))
                    {
                        response.StatusCode = 401;
                        response.AddHeader("WWW-Authenticate", "Basic realm=\"WordPress.com\"");
                        return;
                    }
                    Write(response, new XElement("userinfo", new XElement("apikey", key)));
                    break;
                case "/csv.php":
                    if (request.QueryString["api_key"] != key)
                    {
                        response.StatusCode = 403;
                        return;
                    }
                    Write(response, Stats(statsFile, request.QueryString["blog_uri"], request.QueryString["table"]));
                    break;
                case "/support":
                    var call = XDocument.Load(request.InputStream).Descendants(Support + "ReportError").Single();
                    File.AppendAllText(reportsFile, string.Join("\t", new[] { "Application", "Version", "ErrorMessage", "StackTrace" }.Select(n => (string)call.Element(Support + n))) + "\n");
                    response.ContentType = "text/xml; charset=utf-8";
                    Write(response, new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                        new XElement(Support + "ReportErrorResponse", new XElement(Support + "ReportErrorResult", true)))));
                    break;
                default:
                    response.StatusCode = 404;
                    break;
            }
        }

        /// <summary>
        /// The days of one table for one blog, each day holding its entries with their counts.
        /// </summary>
        static XElement Stats(string statsFile, string blog, string table)
        {
            var element = table == "postviews" ? "post" : table.TrimEnd('s');
            var label = table == "postviews" ? "title" : "value";
            var rows = File.ReadAllLines(statsFile).Select(l => l.Split('\t')).Where(r => r.Length == 5 && r[0] == blog && r[1] == table);
            return new XElement("stats", rows.GroupBy(r => r[2]).Select(day => new XElement("day", new XAttribute("date", day.Key),
                day.Select(r => new XElement(element, new XAttribute(label, r[3]), r[4])))));
        }

        static void Write(HttpListenerResponse response, XElement content)
        {
            var bytes = new UTF8Encoding(false).GetBytes(content.ToString(SaveOptions.DisableFormatting));
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
