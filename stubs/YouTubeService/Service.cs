// Stand-in for the YouTube data service (gdata.youtube.com feeds and the thumbnail hosts), which
// can't be had here. Requests reach it through a proxy setting, keeping their original address;
// it answers them from catalog.xml: search feeds, per-id items and a thumbnail drawn for each id.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace YouTubeService
{
    public sealed class Service : IDisposable
    {
        private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace Media = "http://search.yahoo.com/mrss/";
        private static readonly XNamespace Yt = "http://gdata.youtube.com/schemas/2007";

        private readonly HttpListener listener = new HttpListener();
        private readonly XElement[] videos;

        public Service(int port)
        {
            videos = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"))
                .Root.Elements("video").ToArray();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private static void Main(string[] args)
        {
            new Service(int.Parse(args[0]));
            Console.WriteLine("YouTube service stand-in: set http_proxy=http://127.0.0.1:{0}", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (HttpListenerResponse response = context.Response)
                {
                    try
                    {
                        Answer(context.Request, response);
                    }
                    catch (Exception exception)
                    {
                        response.StatusCode = 500;
                        Write(response, "text/plain", Encoding.UTF8.GetBytes(exception.Message));
                    }
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            XElement video = path.Length == 4 && request.Url.AbsolutePath.StartsWith("/feeds/api/videos/")
                ? videos.FirstOrDefault(v => (string)v.Attribute("id") == path[3])
                : null;
            if (path.Length == 3 && path[0] == "vi" && path[2].EndsWith(".jpg"))
            {
                Write(response, "image/jpeg", Thumbnail(path[1], path[2] == "mqdefault.jpg"));
            }
            else if (request.Url.AbsolutePath == "/feeds/api/videos")
            {
                Write(response, "application/atom+xml", Feed(request));
            }
            else if (video != null)
            {
                var item = new XElement("item", new XElement("title", (string)video.Element("title")), new XElement("description", (string)video.Element("description")));
                Write(response, "application/rss+xml", Encoding.UTF8.GetBytes(item.ToString()));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// The videos whose id, title or description holds every word of q, from start-index
        /// (1-based), at most max-results of them.
        /// </summary>
        private byte[] Feed(HttpListenerRequest request)
        {
            string[] words = (request.QueryString["q"] ?? string.Empty).Split(new[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
            int start = int.Parse(request.QueryString["start-index"] ?? "1");
            int max = int.Parse(request.QueryString["max-results"] ?? "25");
            // Search here is a case-insensitive substring match of every query word against id,
            // title and description, in catalog order, not YouTube's ranked search.
            var hits = videos
                .Where(v => words.All(w => ((string)v.Attribute("id") + " " + (string)v.Element("title") + " " + (string)v.Element("description"))
                    .IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                .Skip(start - 1)
                .Take(max);
            var feed = new XElement(
                Atom + "feed",
                new XAttribute(XNamespace.Xmlns + "media", Media),
                new XAttribute(XNamespace.Xmlns + "yt", Yt),
                hits.Select(Entry));
            return Encoding.UTF8.GetBytes(feed.ToString());
        }

        private static XElement Entry(XElement video)
        {
            string id = (string)video.Attribute("id");
            return new XElement(
                Atom + "entry",
                new XElement(
                    Media + "group",
                    new XElement(Media + "title", (string)video.Element("title")),
                    new XElement(Media + "description", (string)video.Element("description")),
                    new XElement(Media + "player", new XAttribute("url", "http://www.youtube.com/watch?v=" + id)),
                    new XElement(Media + "thumbnail", new XAttribute("url", "http://i.ytimg.com/vi/" + id + "/default.jpg"), new XAttribute(Yt + "name", "default")),
                    new XElement(Media + "thumbnail", new XAttribute("url", "http://i.ytimg.com/vi/" + id + "/mqdefault.jpg"), new XAttribute(Yt + "name", "mqdefault")),
                    new XElement(Yt + "duration", new XAttribute("seconds", (string)video.Attribute("duration"))),
                    new XElement(Yt + "videoid", id)),
                (bool)video.Attribute("hd") ? new XElement(Yt + "hd") : null);
        }

        /// <summary>
        /// A picture for the id: a colour taken from the id, with the id written on it.
        /// </summary>
        private static byte[] Thumbnail(string id, bool medium)
        {
            int hash = id.Aggregate(17, (h, c) => (h * 31) + c);
            using (var bitmap = medium ? new Bitmap(320, 180) : new Bitmap(120, 90))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                // The real thumbnail hosts serve a picture from the video. Here each image is a
                // solid colour taken from the id's hash, with the id written on it.
                g.Clear(Color.FromArgb(255, hash & 0x7F, (hash >> 8) & 0x7F, (hash >> 16) & 0x7F));
                g.DrawString(id, SystemFonts.DefaultFont, Brushes.White, 4, 4);
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
