// Stand-in for the Material UI asset: dialogs and toasts print their text to standard output,
// as a player would read them.
using System;
using UnityEngine;

namespace MaterialUI {
	public enum MaterialIconEnum { HOURGLASS_EMPTY }

	public static class MaterialIconHelper {
		public static string GetIcon (MaterialIconEnum icon) => icon.ToString ();
	}

	public class DialogProgress {
		internal string title;

		public void Hide () {
			Console.WriteLine ("[" + title + " closed]");
		}
	}

	public static class DialogManager {
		public static DialogProgress ShowProgressLinear (string bodyText, string titleText, string icon, bool startStationary) {
			Console.WriteLine ("[" + icon + "] " + titleText + ": " + bodyText);
			return new DialogProgress { title = titleText };
		}
	}

	public static class ToastManager {
		public static void Show (string content, float duration, Color panelColor, Color textColor, int fontSize, Transform parent) {
			Console.WriteLine ("Toast: " + content);
		}
	}
}
