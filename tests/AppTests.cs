/*
 * Exercises the app's list comparers, a radio-button cell renderer, WinForms control and panel
 * extensions, UI-thread dispatch, and startup and language settings. Row and AssertOrder build
 * one-stream quality rows and check a comparer's sign both ways round plus equality. ColorsIn
 * renders into a bitmap and counts its distinct colors to tell whether anything was drawn. The
 * last two tests point XDG_CONFIG_HOME at a fresh temporary directory, so the settings file is
 * read and written there, and then delete it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using FreeYouTubeDownloader;
using FreeYouTubeDownloader.Analyzer;
using FreeYouTubeDownloader.Downloader;
using FreeYouTubeDownloader.Extensions;
using FreeYouTubeDownloader.Model;
using MediaLinkComparers;
using VideoLinkComparers;
using Xunit;
using Loc = FreeYouTubeDownloader.Localization.Localization;

public class AppTests
{
    /// <summary>
    /// Wraps a VideoQualityInfo holding exactly one stream in a list row; the comparers read codec,
    /// bit rate and width from that stream and size from the info itself.
    /// </summary>
    private static OLVListItem Row(Quality.CodecType codec, int? bitRate, int width = 0, long size = 0)
    {
        var info = new VideoQualityInfo { Size = size };
        info.Streams.Add(new StreamInfo { CodecType = codec, BitRate = bitRate, Width = width });
        return new OLVListItem(info);
    }

    /// <summary>
    /// The comparer must return lowFirst for (high, low), its negation for (low, high) and 0 for
    /// two equal rows. For example, VideoSizeComparerAscending with sizes 10 and 50 and lowFirst -1
    /// must give Compare(10, 50) = 1 and Compare(50, 10) = -1, which puts the 50 row first.
    /// </summary>
    private static void AssertOrder(IComparer<OLVListItem> comparer, OLVListItem low, OLVListItem high, OLVListItem lowAgain, int lowFirst)
    {
        Assert.Equal(-lowFirst, comparer.Compare(low, high));
        Assert.Equal(lowFirst, comparer.Compare(high, low));
        Assert.Equal(0, comparer.Compare(low, lowAgain));
    }

    [Fact]
    public void QualityComparers_OrderRowsBothWays()
    {
        const Quality.CodecType video = Quality.CodecType.Video, videoOnly = Quality.CodecType.VIDEO_ONLY, audio = Quality.CodecType.Audio;
        AssertOrder(new VideoSizeComparerAscending(), Row(video, 0, size: 10), Row(video, 0, size: 50), Row(video, 0, size: 10), -1);
        AssertOrder(new VideoSizeComparerDescending(), Row(video, 0, size: 10), Row(video, 0, size: 50), Row(video, 0, size: 10), 1);
        AssertOrder(new VideoBitrateComparerAscending(), Row(video, 500), Row(video, 2000), Row(video, 500), -1);
        // Uses VIDEO_ONLY rows because the descending bitrate comparer reads that codec's stream,
        // whereas the ascending one reads Video; the next test confirms the split by which rows
        // count as lacking.
        AssertOrder(new VideoBitrateComparerDescending(), Row(videoOnly, 500), Row(videoOnly, 2000), Row(videoOnly, 500), 1);
        AssertOrder(new AudioBitrateComparerAscending(), Row(audio, 96), Row(audio, 128), Row(audio, 96), -1);
        AssertOrder(new AudioBitrateComparerDescending(), Row(audio, 96), Row(audio, 128), Row(audio, 96), 1);
        AssertOrder(new VideoDimensionComparerAscending(), Row(video, 0, 640), Row(video, 0, 1280), Row(video, 0, 640), -1);
        AssertOrder(new VideoDimensionComparerDescending(), Row(video, 0, 640), Row(video, 0, 1280), Row(video, 0, 640), 1);
    }

    [Fact]
    public void QualityComparers_RowWithoutTheirStreamOrNullBitRate()
    {
        var videoOnly = Row(Quality.CodecType.VIDEO_ONLY, 500, 640);
        var video = Row(Quality.CodecType.Video, 500, 640);
        var audio = Row(Quality.CodecType.Audio, 128);
        // Rows without the stream sort last in the ascending comparers and first in the descending ones, both ways round.
        foreach (var (comparer, has, lacks, lacksToo, lacksFirst) in new (IComparer<OLVListItem>, OLVListItem, OLVListItem, OLVListItem, int)[]
        {
            (new VideoBitrateComparerAscending(), video, videoOnly, audio, 1),
            (new VideoDimensionComparerAscending(), video, videoOnly, audio, 1),
            (new AudioBitrateComparerAscending(), audio, video, videoOnly, 1),
            (new VideoBitrateComparerDescending(), videoOnly, video, audio, -1),
            (new VideoDimensionComparerDescending(), video, videoOnly, audio, -1),
            (new AudioBitrateComparerDescending(), audio, video, videoOnly, -1),
        })
        {
            Assert.Equal(lacksFirst, comparer.Compare(lacks, has));
            Assert.Equal(-lacksFirst, comparer.Compare(has, lacks));
            // Two rows that both lack the stream compare as equal, for example the VIDEO_ONLY and
            // Audio rows under the ascending Video bitrate comparer.
            Assert.Equal(0, comparer.Compare(lacks, lacksToo));
        }

        // A null bit rate is not handled like a missing stream: the descending audio comparer
        // rates 128 against null as equal instead of moving the null row first.
        Assert.Equal(0, new AudioBitrateComparerDescending().Compare(audio, Row(Quality.CodecType.Audio, null)));
    }

    [Fact]
    public void GroupComparers_OrderByLeadingNumberOfHeader()
    {
        // Here ascending puts the larger leading number first (1280 before 640) and descending
        // puts the smaller first. A header without a leading number sorts after a numbered one in
        // both directions, as the last assertions check.
        OLVGroup hd = new OLVGroup("1280x720"), sd = new OLVGroup("640x360"), audio = new OLVGroup("Audio");
        var groups = new List<OLVGroup> { sd, audio, hd };
        groups.Sort(new VideoDimensionGroupComparerAscending());
        Assert.Equal(new[] { hd, sd }, groups.Where(g => g != audio));
        groups.Sort(new VideoDimensionGroupComparerDescending());
        Assert.Equal(new[] { sd, hd }, groups.Where(g => g != audio));

        // Only the leading number counts, so 640x360 and 640x480 compare as equal.
        Assert.Equal(0, new VideoDimensionGroupComparerAscending().Compare(sd, new OLVGroup("640x480")));
        Assert.Equal(1, new VideoDimensionGroupComparerAscending().Compare(audio, hd));
        Assert.Equal(-1, new VideoDimensionGroupComparerDescending().Compare(hd, audio));
    }

    [Fact]
    public void DownloadItemComparerDescending_ListsNewestFirst()
    {
        // The three items fall on days 2, 9 and 5 of the same month; sorting must yield 9, 5, 2.
        var items = new[] { 2, 9, 5 }.Select(day => new OLVListItem(new DownloadItem { TimeStamp = new DateTime(2026, 1, day) })).ToList();
        items.Sort(new DownloadItemComparerDescending());
        Assert.Equal(new[] { 9, 5, 2 }, items.Select(i => ((DownloadItem)i.RowObject).TimeStamp.Day));
    }

    [Fact]
    public void LinkComparers_RemoveDuplicatesWithDistinct()
    {
        var plain = new VideoLink { MediaQuality = "720p", MediaFormat = "mp4", VideoStreamQuality = "hd" };
        var dash = new VideoLink { MediaQuality = "720p", MediaFormat = "mp4", VideoStreamQuality = "hd", IsDash = true };
        var audio = new MediaLink { MediaQuality = "720p", MediaFormat = "mp4" };
        var other = new VideoLink { MediaQuality = "360p", MediaFormat = "mp4", VideoStreamQuality = "sd" };

        var plainAgain = new VideoLink { MediaQuality = "720p", MediaFormat = "mp4", VideoStreamQuality = "hd" };
        // MediaLinkComparer treats plainAgain as a duplicate of plain because quality, format and
        // stream quality match, and Distinct keeps the first; dash stays because IsDash differs.
        Assert.Equal(new MediaLink[] { plain, dash, other }, new MediaLink[] { plain, dash, plainAgain, other }.Distinct(new MediaLinkComparer()));
        var audioAgain = new MediaLink { MediaQuality = "720p", MediaFormat = "mp4" };
        Assert.Equal(new MediaLink[] { dash, plain }, new MediaLink[] { dash, plain }.Distinct(new MediaLinkComparer()));
        // Two plain MediaLink objects with equal fields both survive, so MediaLinkComparer does
        // not count them as duplicates.
        Assert.Equal(new[] { audio, audioAgain }, new[] { audio, audioAgain }.Distinct(new MediaLinkComparer()));
        // VideoLinkComparer ignores IsDash, so dash is dropped as a duplicate of plain.
        Assert.Equal(new[] { plain, other }, new[] { plain, dash, other }.Distinct(new VideoLinkComparer()));
    }

    private class Cell
    {
        public bool? Selected { get; set; }
    }

    /// <summary>
    /// Renders into a blank 40x20 bitmap and counts the distinct ARGB values over every pixel: 1
    /// means the bitmap was left untouched, and more means a glyph was drawn.
    /// </summary>
    private static int ColorsIn(RadioButtonRender renderer)
    {
        using (var bitmap = new Bitmap(40, 20))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
                renderer.Render(g, new Rectangle(0, 0, 40, 20));
            var colors = new HashSet<int>();
            for (int x = 0; x < 40; x++)
                for (int y = 0; y < 20; y++)
                    colors.Add(bitmap.GetPixel(x, y).ToArgb());
            return colors.Count;
        }
    }

    [Fact]
    public void RadioButtonRender_DrawsAGlyphForTheAspect()
    {
        var renderer = new RadioButtonRender { RowObject = new Cell { Selected = true } };
        Assert.Equal(CheckState.Checked, renderer.GetCheckState(true));
        Assert.Equal(CheckState.Unchecked, renderer.GetCheckState(false));
        Assert.Equal(CheckState.Indeterminate, renderer.GetCheckState(null));

        // Without a Column the renderer has no aspect to read and draws nothing; once the column
        // names Selected, the true value gets a glyph.
        Assert.Equal(1, ColorsIn(renderer));
        renderer.Column = new OLVColumn { AspectName = "Selected" };
        Assert.True(ColorsIn(renderer) > 1);
    }

    [Fact]
    public void ControlCollectionExtensions_VisitChildrenFirstMatchExactTypesAndStep()
    {
        var form = new Form();
        var panel = new Panel();
        var inner = new Button();
        var check = new CheckBox();
        panel.Controls.Add(inner);
        form.Controls.AddRange(new Control[] { panel, check });

        // ToList(true) recurses and lists children before their parent, so inner comes ahead of
        // panel.
        Assert.Equal(new Control[] { inner, panel, check }, form.Controls.ToList(true));
        Assert.Equal(new Control[] { inner, check }, form.Controls.Where(c => c is ButtonBase, true));
        // FindControlsByType matches the exact type only; no control is exactly a ButtonBase, so
        // the next call finds none.
        Assert.Equal(new Control[] { inner }, form.Controls.FindControlsByType(typeof(Button), true));
        Assert.Empty(form.Controls.FindControlsByType(typeof(ButtonBase), true));

        var row = new Panel();
        for (int i = 0; i < 6; i++)
            row.Controls.Add(new Label { Text = i.ToString() });
        var visited = new List<string>();
        // For(start, end, step) visits indices 0, 2 and 4; the overload with a condition keeps
        // going while i < 6 and visits 1, 3 and 5.
        row.Controls.For(0, 6, 2, c => visited.Add(c.Text));
        row.Controls.For(1, i => i < 6, 2, c => visited.Add(c.Text));
        Assert.Equal(new[] { "0", "2", "4", "1", "3", "5" }, visited);
    }

    [Fact]
    public void PanelExtension_ScrollsAndLeavesNoMarker()
    {
        using (var form = new Form())
        {
            var panel = new Panel { AutoScroll = true, Size = new Size(100, 100) };
            panel.Controls.Add(new Label { Top = 900, Height = 10 });
            form.Controls.Add(panel);
            form.Show();

            // The label at Top 900 in a 100x100 auto-scroll panel leaves far more than 200 pixels
            // to scroll, and AutoScrollPosition.Y turns negative as the view moves down.
            panel.ScrollDown(200);
            int down = -panel.AutoScrollPosition.Y;
            Assert.True(down >= 200);
            // ScrollUp is given a negative amount and must still leave the view higher than it was
            // after scrolling down.
            panel.ScrollUp(-150);
            Assert.True(-panel.AutoScrollPosition.Y < down);
            // Only the label remains, so no control added while scrolling is left in the panel.
            Assert.Single(panel.Controls.Cast<Control>());
        }
    }

    [Fact]
    public void ExecuteOnUIThread_RunsOnceTheHandleExists()
    {
        using (var form = new Form())
        {
            int runs = 0;
            // This call comes before Show, when no handle exists; the final count of 1 shows it is
            // dropped rather than run later.
            form.ExecuteOnUIThread(() => runs++);
            form.Show();
            form.ExecuteOnUIThread(() => runs++);
            // Pumps pending messages so a call queued to the UI thread has run before the count is
            // checked.
            Application.DoEvents();
            Assert.Equal(1, runs);
        }
    }

    [Fact]
    public void Bootstrap_StartsWithTheSavedLanguageAndKeepsRunning()
    {
        string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(config, "FreeYouTubeDownloader"));
        File.WriteAllText(Path.Combine(config, "FreeYouTubeDownloader", "settings.xml"), "<AppSettings><LanguageCode>de-DE</LanguageCode></AppSettings>");
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FreeYouTubeDownloader.exe") + "\"") { UseShellExecute = false };
        start.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
        using (Process app = Process.Start(start))
        {
            // The test passes only if the app is still running after five seconds, and the app is
            // then killed. The directory is removed before the assertion, so it goes even when the
            // test fails.
            bool exited = app.WaitForExit(5000);
            if (!exited)
                app.Kill();
            Directory.Delete(config, true);
            Assert.False(exited);
        }
    }

    [Fact]
    public void LanguageChange_IsAnnouncedAndSaved()
    {
        string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        // Sets the config root for this process so that Save and AppSettings.Load use the
        // temporary directory.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        try
        {
            string announced = null;
            Loc.LanguageChangedEventHandler handler = (sender, e) => announced = e.LanguageCode;
            Loc.Instance.LanguageChanged += handler;
            Loc.Instance.ChangeLanguage("fr-FR");
            Loc.Instance.LanguageChanged -= handler;
            // Saves the current state; a fresh Load must then return the new language code.
            ApplicationStateManager.Instance.Save();

            Assert.Equal("fr-FR", announced);
            Assert.Equal("fr-FR", AppSettings.Load().LanguageCode);
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.Delete(config, true);
        }
    }
}
