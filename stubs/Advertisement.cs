// A plain stand-in for the Unity engine's ad service: it shows no ad.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;

		public static void Initialize (string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
		}

		// true once initialized
		public static bool isReady ()
		{
			return gameId != null;
		}

		public static void Show ()
		{
			Console.WriteLine ("a video ad would show (game id " + gameId + ")");
		}
	}
}
