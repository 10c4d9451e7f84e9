/*
 * Searches a YouTube GData feed. QuerySearch checks its arguments, saves the query, builds a URL
 * and hands it to HttpUtil, with ParseSearchResult as the callback for the response text.
 * ParseSearchResult maps each Atom entry to a VideoSearchResult and raises SearchCompleted with
 * the list, or raises SearchError when the text is empty or any step throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;

using FreeYouTubeDownloader.Debug;
using FreeYouTubeDownloader.Common;

namespace FreeYouTubeDownloader.Search
{
	public sealed class YouTubeSearch
		: BaseSearch
	{
		private const string SearchUrlFormat = "http://gdata.youtube.com/feeds/api/videos?q={0}&start-index={1}&max-results={2}&v=2";

		/// <summary>
		/// These are the Atom, Media RSS and yt namespaces. Each element name must be combined with
		/// the right one, or lookups return nothing.
		/// </summary>
		private readonly XNamespace feedNamespace;

		private readonly XNamespace mediaNamespace;

		private readonly XNamespace ytNamespace;

		public YouTubeSearch()
		{
			feedNamespace = "http://www.w3.org/2005/Atom";
			mediaNamespace = "http://search.yahoo.com/mrss/";
			ytNamespace = "http://gdata.youtube.com/schemas/2007";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void QuerySearch(string query, uint startIndex, uint maxResults)
		{
			Log.Trace("CALL YouTubeSearch.QuerySearch(string, uint, uint)");
			if (string.IsNullOrWhiteSpace(query))
				throw new ArgumentException("Not null, not empty, not white space", "query");
			// The argument checks run before Query is changed, so an invalid call keeps the
			// previous query and sends no request.
			if (startIndex == 0)
				throw new ArgumentException("1 is min value", "startIndex");
			if (maxResults == 0)
				throw new ArgumentException("1 is min value", "maxResults");
			Query = query;
			// URL-encoded: spaces become plus signs so a query like "cat video" is sent as "cat+video",
			// and signs such as & # + % are escaped.
			query = WebUtility.UrlEncode(query);
			// With query "cat+video", start 1 and max 10, the URL ends in
			// q=cat+video&start-index=1&max-results=10&v=2.
			string url = string.Format(SearchUrlFormat, query, startIndex, maxResults);
			HttpUtil.Instance.GetData(url, new Action<string>(ParseSearchResult), "GET", null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void ParseSearchResult(string result)
		{
			Log.Trace("CALL YouTubeSearch.ParseSearchResult(string)");
			if (string.IsNullOrEmpty(result))
			{
				// An empty response is a non-critical error, and it carries an empty query rather
				// than the stored one.
				RaiseSearchError(new SearchException("The result of search cannot be empty", string.Empty, result, false));
				return;
			}
			try
			{
				XDocument xml;
				// Because DTDs are prohibited, a response that contains a DOCTYPE makes loading
				// throw, and the catch reports that as a critical error.
				XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				using (XmlReader reader = XmlReader.Create(new StringReader(result), settings))
					xml = XDocument.Load(reader);
				// Every entry needs a media:group with player, duration and videoid children and a
				// thumbnail named mqdefault. If any is missing, or First finds no match, ToList
				// throws and the whole search becomes an error.
				IEnumerable<VideoSearchResult> results =
					from entry in xml.Root.Elements(feedNamespace + "entry")
					let grp = entry.Element(mediaNamespace + "group")
					select new VideoSearchResult
					{
						Title = (string)grp.Element(mediaNamespace + "title"),
						Description = (string)grp.Element(mediaNamespace + "description"),
						Url = (string)grp.Element(mediaNamespace + "player").Attribute("url"),
						Thumbnail = (from thumbnail in grp.Elements(mediaNamespace + "thumbnail")
									 where (string)thumbnail.Attribute(ytNamespace + "name") == "mqdefault"
									 select (string)thumbnail.Attribute("url")).First(),
						Duration = (uint)grp.Element(ytNamespace + "duration").Attribute("seconds"),
						HasHD = (entry.Element(ytNamespace + "hd") != null),
						Id = grp.Element(ytNamespace + "videoid").Value
					};
				// The query is read here, inside the try, so a malformed entry is reported as an
				// error alone and the handler gets a finished list.
				RaiseSearchCompleted(results.ToList());
			}
			catch (Exception ex)
			{
				RaiseSearchError(new SearchException(ex.Message, Query, result, true));
			}
		}
	}
}
