// Stand-in for Unity's script runtime (UnityScript.Lang): the number conversions InGameGUI calls.
namespace UnityScript.Lang {
	public static class UnityBuiltins {
		public static float parseFloat (int value) {
			return value;
		}

		// Drops the fraction, as a cast to int does.
		public static int parseInt (float value) {
			return (int)value;
		}
	}
}
