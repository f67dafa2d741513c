/*
 * Simple holder pairing a station title with its URL, both settable.
 */
namespace VeldaRex
{
	public class WelviniaStations
	{
		private string title;

		private string url;

		public WelviniaStations(string title, string url)
		{
			Title = title;
			Url = url;
		}

		public string Title
		{
			get => 
				title;
			set => 
				title = value;
		}

		public string Url
		{
			get => 
				url;
			set => 
				url = value;
		}
	}
}
