/*
 * Base for search providers. A subclass's QuerySearch stores the query and sends the request, and
 * its ParseSearchResult turns the raw response text into results. The outcome reaches subscribers
 * through one of the two events, fired by the protected raise methods.
 */
using System.Collections.Generic;

namespace FreeYouTubeDownloader.Search
{
	public abstract class BaseSearch
	{
		public delegate void SearchResultEventHandler(object sender, IEnumerable<SearchResult> results);

		public delegate void SearchErrorEventHandler(object sender, SearchException exception);

		/// <summary>
		/// Holds the last query, so that a failure found while parsing can be reported together
		/// with it.
		/// </summary>
		protected string Query;

		public event SearchResultEventHandler SearchCompleted;

		public event SearchErrorEventHandler SearchError;

		public abstract void QuerySearch(string query, uint startIndex, uint maxResults);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void RaiseSearchCompleted(IEnumerable<SearchResult> results)
		{
			if (SearchCompleted != null)
				SearchCompleted(this, results);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void RaiseSearchError(SearchException exception)
		{
			if (SearchError != null)
				SearchError(this, exception);
		}

		protected abstract void ParseSearchResult(string result);
	}
}
