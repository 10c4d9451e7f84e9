/*
 * A plain settable record for one search hit, filled in by a search provider. Each property reads
 * or writes one backing field with no checks.
 */
namespace FreeYouTubeDownloader.Search
{
	public class SearchResult
	{
		private string id;

		private string title;

		private string description;

		private string url;

		private uint duration;

		/// <summary>
		/// A signed 64-bit size. Nothing in this class fills or checks it, so it stays 0 unless a
		/// provider sets it.
		/// </summary>
		private long size;

		/// <summary>
		/// The identifier as the provider gives it; YouTubeSearch takes the text of the videoid
		/// element.
		/// </summary>
		public string Id
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return id;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				id = value;
			}
		}

		public string Title
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return title;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				title = value;
			}
		}

		public string Description
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return description;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				description = value;
			}
		}

		/// <summary>
		/// YouTubeSearch stores the url attribute of the player element here.
		/// </summary>
		public string Url
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return url;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				url = value;
			}
		}

		/// <summary>
		/// YouTubeSearch fills this from the seconds attribute of the duration element, and 0 is
		/// what an unset result holds.
		/// </summary>
		public uint Duration
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return duration;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				duration = value;
			}
		}

		/// <summary>
		/// Treats 0 as "no duration". A result with Duration 0, whether unset or a real zero-length
		/// entry, reports false, while Duration 95 reports true.
		/// </summary>
		public bool DurationPresented
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return Duration != 0;
			}
		}

		public long Size
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return size;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				size = value;
			}
		}
	}
}
