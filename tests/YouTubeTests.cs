/*
 * Runs the YouTube search helpers against a local service. The fixture starts
 * YouTubeService.Service on a free loopback port, and the test constructor makes it the default
 * WebRequest proxy, so requests go to it. The tests check parsed titles, durations, ids and
 * thumbnail widths, paging by start index and count, the error events of the search class, and the
 * main window's result list. One fixture instance is shared by all tests in the class and disposed
 * after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FreeYouTubeDownloader;
using FreeYouTubeDownloader.Search;
using FreeYouTubeDownloader.Youtube;
using Xunit;

public sealed class YouTubeServiceFixture : IDisposable
{
    private readonly YouTubeService.Service service;

    public YouTubeServiceFixture()
    {
        int port = FreePort();
        service = new YouTubeService.Service(port);
        Proxy = new WebProxy("http://127.0.0.1:" + port);
    }

    public IWebProxy Proxy { get; }

    /// <summary>
    /// Binding port 0 lets the OS pick an unused loopback port; the probe is then stopped so the
    /// service can take that port.
    /// </summary>
    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose()
    {
        service.Dispose();
    }
}

public class YouTubeTests : IClassFixture<YouTubeServiceFixture>
{
    public YouTubeTests(YouTubeServiceFixture fixture)
    {
        // xUnit builds a new class instance for each test, so each test starts with the proxy
        // pointed at the fixture's service, even after an earlier test replaced it.
        WebRequest.DefaultWebProxy = fixture.Proxy;
    }

    [Fact]
    public void GetYoutubeVideoData_ListsTheHitsWithThumbnailsFromTheStartIndex()
    {
        // The arguments are the keyword, 300, start index 1 and count 10; the first two hits are
        // expected in order.
        var records = YoutubeHelper.GetYoutubeVideoData("guitar", 300, 1, 10);

        Assert.Equal(new[] { "Guitar warm-up in five minutes", "Tuning a guitar by ear" }, records.Select(r => r.Title));
        Assert.Equal(95000u, records[0].Duration);
        Assert.Equal("n-D1EB74Ckg", records[0].VideoId);
        Assert.Equal(320, records[0].Thumbnail.Width);

        // Start index 2 begins with the second hit, and count 1 returns a single record.
        Assert.Equal("cyLE48i4XY0", YoutubeHelper.GetYoutubeVideoData("guitar", 300, 2, 10).First().VideoId);
        Assert.Single(YoutubeHelper.GetYoutubeVideoData("guitar", 300, 1, 1));
        // A keyword with a space and an ampersand still returns its single hit.
        Assert.Equal(new[] { "M8uPvX2te0I" }, YoutubeHelper.GetYoutubeVideoData("cooking & rice", 300, 1, 10).Select(r => r.VideoId));
    }

    [Fact]
    public void GetYoutubeVideoDataByYoutubeVideoId_FindsAKnownIdOnly()
    {
        YoutubeVideoRecord record = YoutubeHelper.GetYoutubeVideoDataByYoutubeVideoId("v9uDwppN5-w");

        Assert.Equal("Night train across the mountains", record.Title);
        Assert.Equal(1830000u, record.Duration);
        // An unknown id returns null rather than throwing.
        Assert.Null(YoutubeHelper.GetYoutubeVideoDataByYoutubeVideoId("unknownId00"));
    }

    [Fact]
    public void GetYoutubeVideoDataByVideoIds_ReadsEachSampleIdsFeed()
    {
        var records = YoutubeHelper.GetYoutubeVideoDataByVideoIds("any", 120);

        // Records follow the order that GetVideoIds returns for the same keyword.
        Assert.Equal(YoutubeHelper.GetVideoIds("any"), records.Select(r => r.VideoId));
        Assert.Equal("Fresh pastafrom scr", records[0].Title);
        Assert.Equal("Cooking rice in a cl", records[2].Title);
        Assert.Equal("Flour, eggs and a rolling pin:", records[0].Description);
        Assert.Equal(120, records[0].Thumbnail.Width);
    }

    [Fact]
    public void GetLocalYoutubeVideoDataByVideoIds_MakesSampleRecords()
    {
        var records = YoutubeHelper.GetLocalYoutubeVideoDataByVideoIds("cats", 300, 4, 3);

        // Start 4 and count 3 give titles numbered 4 to 6, each with the keyword appended.
        Assert.Equal(new[] { "Title_4 / cats", "Title_5 / cats", "Title_6 / cats" }, records.Select(r => r.Title));
        Assert.NotNull(records[0].Thumbnail);
    }

    [Fact]
    public void Search_RefusesAnEmptyKeywordAndReportsAnUnreachableService()
    {
        Assert.Throws<ArgumentException>(() => YoutubeHelper.GetYoutubeVideoData(" ", 300, 1, 10));

        // An entry without a group is reported as an error alone, not handed on as results.
        IEnumerable<SearchResult> results = null;
        SearchException broken = null;
        var parsing = new YouTubeSearch();
        parsing.SearchCompleted += (sender, r) => results = r;
        parsing.SearchError += (sender, e) => broken = e;
        typeof(YouTubeSearch).GetMethod("ParseSearchResult", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(parsing, new object[] { "<feed xmlns='http://www.w3.org/2005/Atom'><entry /></feed>" });
        Assert.Null(results);
        Assert.True(broken.IsCritical);

        // Nothing listens on a fresh free port, so the search request fails; the error arrives
        // through the event, hence the wait.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + YouTubeServiceFixture.FreePort());
        SearchException error = null;
        var done = new ManualResetEvent(false);
        var search = new YouTubeSearch();
        search.SearchError += (sender, e) => { error = e; done.Set(); };
        search.QuerySearch("guitar", 1, 10);

        Assert.True(done.WaitOne(7000));
        // An unreachable service counts as a non-critical error, and the helper returns no records
        // instead of throwing.
        Assert.False(error.IsCritical);
        Assert.Empty(YoutubeHelper.GetYoutubeVideoData("guitar", 300, 1, 10));
    }

    [Fact]
    public void MainWindow_SearchListsTheHits()
    {
        using (var window = new MainWindow())
        {
            window.Show();
            window.KeywordBox.Text = "cooking";
            // Results are checked right after the click, so they must be listed by the time
            // PerformClick returns. Each item's ImageKey is its video id, and each hit has one
            // thumbnail.
            window.SearchButton.PerformClick();

            Assert.Equal(
                new[] { "Z8eXaXoUJRQ", "M8uPvX2te0I", "q3Lk9VbN2sA" },
                window.Results.Items.Cast<ListViewItem>().Select(i => i.ImageKey));
            Assert.Equal(3, window.Results.SmallImageList.Images.Count);
        }
    }
}
