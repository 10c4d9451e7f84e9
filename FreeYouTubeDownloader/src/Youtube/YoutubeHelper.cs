/*
 * Looks up video metadata and turns it into YoutubeVideoRecord lists for display. Search-based
 * methods start a YouTubeSearch and block on an AutoResetEvent until its completion or error
 * callback fires or seven seconds pass. They then copy each result and download its thumbnail.
 * Id-based methods take ids from GetVideoIds, build link, thumbnail and feed addresses from the
 * format fields, and read title and description from each feed through GetVideoData. Text limits
 * live in static fields that SetupMaxLengths rewrites from the caller's column width, so it has to
 * run before GetVideoData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using FreeYouTubeDownloader.Search;
using FreeYouTubeDownloader.Properties;
using System.Runtime.CompilerServices;
namespace FreeYouTubeDownloader.Youtube;
public static class YoutubeHelper
{
    private static readonly string LinkFormat;
    private static readonly string ThumbnailFormat;
    private static readonly string VideoFeedFormat;
    /// <summary>
    /// Shared by every caller: each SetupMaxLengths call overwrites these limits, and GetVideoData
    /// reads whatever was set last.
    /// </summary>
    private static int MaxLengthTitle;
    private static int MaxLengthDescription;
    private static int SearchRecordCount;
    /// <summary>
    /// Regex alternation matching a tab, line feed or carriage return, which VideoData removes from
    /// titles and descriptions.
    /// </summary>
    private static string IllegalCharacters;
    /// <summary>
    /// Upper bound in milliseconds on how long a search call blocks waiting for its callback.
    /// </summary>
    private const int SearchResultWaitingTime = 7000;
    [MethodImpl(MethodImplOptions.NoInlining)]
    static YoutubeHelper()
    {
        LinkFormat = "http://www.youtube.com/watch?v={0}";
        ThumbnailFormat = "http://img.youtube.com/vi/{0}/default.jpg";
        VideoFeedFormat = "http://gdata.youtube.com/feeds/api/videos/{0}?alt=rss";
        IllegalCharacters = "\t|\n|\r";
        // Caps how many ids GetVideoIds hands out.
        SearchRecordCount = 5;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetupMaxLengths(int textColumnWidth)
    {
        // Integer division: a width of 600 gives a title limit of 100 and a description limit of
        // 150, and widths under 6 give a title limit of 0.
        MaxLengthTitle = textColumnWidth / 6;
        MaxLengthDescription = textColumnWidth / 4;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<YoutubeVideoRecord> GetYoutubeVideoData(string keyword, int textColumnWidth, uint startIndex, uint countItems)
    {
        SetupMaxLengths(textColumnWidth);
        // An AutoResetEvent stays signaled if Set runs before WaitOne, so a search that completes
        // synchronously inside QuerySearch still releases the wait.
        var waitHandle = new AutoResetEvent(false);
        List<VideoSearchResult> ytSearchResult = new List<VideoSearchResult>();
        void OnSearchCompleted(object sender, IEnumerable<SearchResult> results)
        {
            // Replaces the initial empty list only when results arrive.
            ytSearchResult = results.Cast<VideoSearchResult>().ToList();
            waitHandle.Set();
        }
        void OnSearchError(object sender, SearchException exception)
        {
            waitHandle.Set();
        }
        var ytSearch = new YouTubeSearch();
        ytSearch.SearchCompleted += OnSearchCompleted;
        ytSearch.SearchError += OnSearchError;
        ytSearch.QuerySearch(keyword, startIndex, countItems);
        // The return value is ignored, so on timeout the method continues with the empty initial
        // list.
        waitHandle.WaitOne(SearchResultWaitingTime);
        var rssData = new List<YoutubeVideoRecord>();
        foreach (var item in ytSearchResult)
        {
            // Duration is multiplied by 1000, so 212 becomes 212000. The thumbnail is downloaded
            // here, one blocking request per item, and is null if that fails.
            var vRecord = new YoutubeVideoRecord
            {
                Url = item.Url,
                Title = item.Title,
                Duration = item.Duration * 1000,
                Description = item.Description,
                VideoId = item.Id,
                ThumbnailUrl = item.Thumbnail,
                Thumbnail = GetThumbnail(item.Thumbnail),

            };
            rssData.Add(vRecord);
        }
        return rssData;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static YoutubeVideoRecord GetYoutubeVideoDataByYoutubeVideoId(string videoId)
    {
        var waitHandle = new AutoResetEvent(false);
        VideoSearchResult searchResult = null;
        void OnSearchCompleted(object sender, IEnumerable<SearchResult> results)
        {
            searchResult = results.Cast<VideoSearchResult>().FirstOrDefault();
            waitHandle.Set();
        }
        void OnSearchError(object sender, SearchException exception)
        {
            waitHandle.Set();
        }
        var ytSearch = new YouTubeSearch();
        ytSearch.SearchCompleted += OnSearchCompleted;
        ytSearch.SearchError += OnSearchError;
        // The id is passed as the search keyword, asking for one result starting at index 1.
        ytSearch.QuerySearch(videoId, 1, 1);
        waitHandle.WaitOne(SearchResultWaitingTime);
        // Null here means the search failed, timed out or found nothing.
        if (searchResult != null)
        {
            var vRecord = new YoutubeVideoRecord();
            vRecord.Url = searchResult.Url;
            vRecord.Title = searchResult.Title;
            vRecord.Duration = searchResult.Duration * 1000;
            vRecord.Description = searchResult.Description;
            vRecord.VideoId = searchResult.Id;
            vRecord.ThumbnailUrl = searchResult.Thumbnail;
            vRecord.Thumbnail = GetThumbnail(searchResult.Thumbnail);
            return vRecord;
        }
        return null;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<string> GetVideoIds(string keyword)
    {
        // Take returns only the first SearchRecordCount entries, which is 5 with the static
        // constructor's value.
        var videoIds = new List<string>
            {
                "Z8eXaXoUJRQ",
                "n-D1EB74Ckg",
                "M8uPvX2te0I",
                "v9uDwppN5-w",
                "cyLE48i4XY0",
                "Z8eXaXoUJRQ",
                "n-D1EB74Ckg",
                "M8uPvX2te0I",
                "v9uDwppN5-w",
                "cyLE48i4XY0"
            };

        return videoIds.Take(SearchRecordCount);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<YoutubeVideoRecord> GetLocalYoutubeVideoDataByVideoIds(string keyword, int textColumnWidth, uint startIndex, uint countItems)
    {
        SetupMaxLengths(textColumnWidth);
        Thread.Sleep(1000);
        var rssData = new List<YoutubeVideoRecord>();
        // i counts records from 0 and becomes VideoId, while index starts at startIndex and goes
        // into the text. For example, startIndex 10 with countItems 2 gives titles Title_10 and
        // Title_11 with ids "0" and "1".
        var i = 0;
        var index = (int)startIndex;
        while (i < countItems)
        {
            // A failure while building one record skips it but still advances both counters, so
            // the list can hold fewer than countItems entries.
            try
            {
                var vRecord = new YoutubeVideoRecord
                {
                    Url = "http://www.youtube.com/watch?v=i6t5OFEpcQE",
                    Title = "Title_" + index + " / "+keyword,
                    Description = "Description_" + index + " / " + keyword,
                    VideoId = i.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    ThumbnailUrl = "thumbnailUrl",
                    Thumbnail = GetImage(),

                };
                rssData.Add(vRecord);
            }
            catch (Exception)
            {
            }
            i++;
            index++;
        }
        return rssData;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Image GetImage()
    {
        // Every record built by GetLocalYoutubeVideoDataByVideoIds uses this embedded resource
        // image as its thumbnail.
        return Resources.user_headset;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<YoutubeVideoRecord> GetYoutubeVideoDataByVideoIds(string keyword, int textColumnWidth)
    {
        var videoIds = GetVideoIds(keyword);
        // With no ids the method returns null rather than an empty list.
        if (videoIds.Any())
        {
            SetupMaxLengths(textColumnWidth);
            var rssData = new List<YoutubeVideoRecord>();

            try
            {
                foreach (var id in videoIds)
                {
                    // Any failure for one id, such as an unreachable feed or a missing node, drops
                    // that id and moves on to the next.
                    try
                    {
                        var link = string.Format(LinkFormat, id);
                        var thumb = string.Format(ThumbnailFormat, id);
                        var feed = string.Format(VideoFeedFormat, id);
                        // GetVideoData reads the limits that SetupMaxLengths set above.
                        var data = GetVideoData(feed);
                        var vRecord = new YoutubeVideoRecord { Url = link, Title = data.Title, Description = data.Description, VideoId = id, ThumbnailUrl = thumb, Thumbnail = GetThumbnail(thumb) };
                        rssData.Add(vRecord);
                    }
                    catch (Exception)
                    {
                    }
                }
                return rssData;
            }
            catch (Exception)
            {
                return null;
            }

        }
        return null;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<YoutubeVideoRecord> GetYoutubeVideoDataByKeyword(string keyword, int textColumnWidth)
    {
        // Same flow as GetYoutubeVideoDataByVideoIds: ids come from GetVideoIds, each gets one
        // feed read and one thumbnail download, and the result is null when there are no ids.
        var videoIds = GetVideoIds(keyword);
        if (videoIds.Any())
        {
            SetupMaxLengths(textColumnWidth);
            var rssData = new List<YoutubeVideoRecord>();

            try
            {
                foreach (var id in videoIds)
                {
                    try
                    {
                        var link = string.Format(LinkFormat, id);
                        var thumb = string.Format(ThumbnailFormat, id);
                        var feed = string.Format(VideoFeedFormat, id);
                        var data = GetVideoData(feed);
                        var vRecord = new YoutubeVideoRecord { Url = link, Title = data.Title, Description = data.Description, VideoId = id, ThumbnailUrl = thumb, Thumbnail = GetThumbnail(thumb) };
                        rssData.Add(vRecord);
                    }
                    catch (Exception)
                    {
                    }
                }
                return rssData;
            }
            catch (Exception)
            {
                return null;
            }

        }
        return null;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static VideoData GetVideoData(string url)
    {
        XPathDocument xPathDocument;
        // DtdProcessing.Ignore skips a DOCTYPE in the fetched feed instead of throwing, so such
        // feeds still load.
        using (var reader = XmlReader.Create(url, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
        {
            xPathDocument = new XPathDocument(reader);
        }
        var navigator = xPathDocument.CreateNavigator();
        // These paths expect the document's root element to be item. If a node is absent,
        // SelectSingleNode returns null and .Value throws, which the per-id catch in the callers
        // absorbs.
        var title = navigator.SelectSingleNode("/item[1]/title").Value;
        var description = navigator.SelectSingleNode("/item[1]/description").Value;
        // Uses the limits from the last SetupMaxLengths call, so that must run before this
        // method.
        return new VideoData(IllegalCharacters, MaxLengthTitle, MaxLengthDescription, title, description);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Image GetThumbnail(string url)
    {
        Image image = null;
        try
        {
            using (var webClient = new WebClient())
            {
                // The stream is not disposed because an Image created by Image.FromStream needs
                // its stream for as long as the image is used.
                var imageStream = new MemoryStream(webClient.DownloadData(url));
                image = Image.FromStream(imageStream);
            }
        }
        catch (Exception)
        {
        }

        // Null when the download or decoding failed.
        return image;
    }
}
