// Stand-in for Unity's standard assets, CrossPlatformInput: an on-screen button is held from
// SetButtonDown until SetButtonUp.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static HashSet<string> held = new HashSet<string> ();

		public static bool GetButton (string name) => held.Contains (name);

		public static void SetButtonDown (string name) {
			held.Add (name);
		}

		public static void SetButtonUp (string name) {
			held.Remove (name);
		}
	}
}
