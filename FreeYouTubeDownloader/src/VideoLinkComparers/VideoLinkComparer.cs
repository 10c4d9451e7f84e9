/*
 * Two video links count as equal when their stream quality matches. The hash uses that same value,
 * so equal links share a hash and Distinct keeps one link per quality.
 */
using System.Collections.Generic;
using FreeYouTubeDownloader.Downloader;

namespace VideoLinkComparers
{
	internal class VideoLinkComparer
		: IEqualityComparer<VideoLink>
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Equals(VideoLink x, VideoLink y)
		{
			return x.VideoStreamQuality == y.VideoStreamQuality;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetHashCode(VideoLink obj)
		{
			return obj.VideoStreamQuality.GetHashCode();
		}
	}
}
