using System.Collections.Generic;
using FreeYouTubeDownloader.Downloader;

namespace MediaLinkComparers
{
	/// <summary>
	/// Two media links count as equal only if quality and format match and both are non-DASH
	/// video links; any audio-only link never equals another.
	/// </summary>
	internal class MediaLinkComparer
		: IEqualityComparer<MediaLink>
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Equals(MediaLink x, MediaLink y)
		{
			if (x.MediaQuality != y.MediaQuality)
				return false;
			if (x.MediaFormat != y.MediaFormat)
				return false;
			if (!x.IsVideoLink || !y.IsVideoLink)
				return false;
			return !x.ToVideoLink().IsDash && !y.ToVideoLink().IsDash;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetHashCode(MediaLink obj)
		{
			// Hashing on quality alone keeps equal links in the same bucket, since Equals always
			// requires equal quality.
			return obj.MediaQuality.GetHashCode();
		}
	}
}
