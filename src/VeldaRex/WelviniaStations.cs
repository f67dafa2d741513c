namespace VeldaRex
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// One station entry, pairing a display title with its stream address.
	/// </summary>
	public class WelviniaStations
	{
		private string title;

		private string url;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WelviniaStations(string title, string url)
		{
			Title = title;
			Url = url;
		}

		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => 
				title;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => 
				title = value;
		}

		public string Url
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => 
				url;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => 
				url = value;
		}
	}
}
