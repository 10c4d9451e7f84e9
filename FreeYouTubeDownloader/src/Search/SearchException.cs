/*
 * A search failure that carries the query and the raw response text along with the message. Both
 * are exposed through Data as a two-key dictionary, and a flag tells critical failures from minor
 * ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FreeYouTubeDownloader.Search
{
	public class SearchException
		: Exception
	{
		private readonly Dictionary<string, string> data;

		private bool isCritical;

		private bool isCanceled;

		public SearchException(string message, string query, string response, bool isCritical)
			: base(message)
		{
			data = new Dictionary<string, string> { { "query", query }, { "response", response } };
			IsCritical = isCritical;
		}

		/// <summary>
		/// Returns the dictionary built in the constructor, with the keys "query" and "response";
		/// their values may be null or empty, just as they were passed in.
		/// </summary>
		public override IDictionary Data
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.data;
			}
		}

		/// <summary>
		/// Fixed at construction; YouTubeSearch sets it for parse failures and clears it for an
		/// empty response.
		/// </summary>
		public bool IsCritical
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return isCritical;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				isCritical = value;
			}
		}

		public bool IsCanceled
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return isCanceled;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				isCanceled = value;
			}
		}
	}
}
