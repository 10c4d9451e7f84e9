/*
 * Checks that MediaLinksDistinctComparer counts links with equal MediaQuality and MediaFormat as
 * duplicates whatever their type or IsDash flag, so Distinct keeps the first of each pair.
 */
using System.Linq;
using FreeYouTubeDownloader.Downloader;
using Xunit;

public class DownloaderTests
{
    [Fact]
    public void MediaLinksDistinctComparer_KeepsOneLinkPerQualityAndFormat()
    {
        var links = new MediaLink[]
        {
            new VideoLink { MediaQuality = "720p", MediaFormat = "mp4", IsDash = true },
            new MediaLink { MediaQuality = "720p", MediaFormat = "mp4" },
            new MediaLink { MediaQuality = "720p", MediaFormat = "webm" },
        };

        var distinct = links.Distinct(new MediaLinksDistinctComparer()).ToList();

        Assert.Equal(new[] { links[0], links[2] }, distinct);
    }
}
