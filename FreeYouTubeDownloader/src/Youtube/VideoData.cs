/*
 * Holds a video's title and description, each truncated to a given length and then stripped of
 * text matching a regex. The literal "Undefined", which is also the default, passes through
 * unchanged.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using FreeYouTubeDownloader.Common;
namespace FreeYouTubeDownloader.Youtube;
public struct VideoData
{
    public string Title;
    public string Description;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public VideoData(string illegalChars, int maxLengthTitle, int maxLengthDescription, string title = "Undefined", string description = "Undefined")
    {
        // Truncation runs before removal, so the stored text can end up shorter than the limit.
        Title = title.Equals("Undefined") ? title : Regex.Replace(title.Truncate(maxLengthTitle), illegalChars, string.Empty);
        Description = description.Equals("Undefined") ? description : Regex.Replace(description.Truncate(maxLengthDescription), illegalChars, string.Empty);
    }
}
