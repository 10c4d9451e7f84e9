/*
 * Mutable record carrying one video's link, text, id, thumbnail address and decoded thumbnail
 * image. YoutubeHelper fills it in its lookups and returns it to their callers.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
namespace FreeYouTubeDownloader.Youtube;
public class YoutubeVideoRecord
{
    public string Url { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
    public string Title { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
    public string Description { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
    /// <summary>
    /// Search-based lookups set this to the result's duration times 1000. Records built from feeds
    /// or generated locally leave it at 0.
    /// </summary>
    public uint Duration { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
    public string VideoId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
    public string ThumbnailUrl { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
    /// <summary>
    /// Null when GetThumbnail could not download or decode the image.
    /// </summary>
    public Image Thumbnail { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]  set; }
}
