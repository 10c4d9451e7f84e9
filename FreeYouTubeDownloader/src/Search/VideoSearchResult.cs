/*
 * Adds video details to a search hit: a thumbnail address and an HD flag, both set by
 * YouTubeSearch.
 */
namespace FreeYouTubeDownloader.Search
{
	public class VideoSearchResult
		: SearchResult
	{
		private string thumbnail;

		/// <summary>
		/// True when the feed entry has a yt:hd element; the element's content is not read.
		/// </summary>
		private bool hasHD;

		public string Thumbnail
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return thumbnail;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				thumbnail = value;
			}
		}

		public bool HasHD
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hasHD;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				hasHD = value;
			}
		}
	}
}
