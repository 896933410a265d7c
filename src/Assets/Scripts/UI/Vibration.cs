using UnityEngine;

namespace Ixvaro
{
	public static class Vibration {

		// vibrate the device when vibration is on
		public static void Vibrate(long milliseconds)
		{
			if (GameSettings.IsVibroEnabled ())
				Handheld.Vibrate ();
		}
	}
}
