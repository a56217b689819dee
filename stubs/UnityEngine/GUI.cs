// Plain stand-in for the Unity engine (UnityEngine), not the engine: the on-screen texts and
// textures the scripts hit-test, and sound, which is only recorded for the host to show.
using System.Collections.Generic;

namespace UnityEngine {
	// A screen rectangle: transform.localPosition as a fraction of the screen's width and height,
	// plus pixelInset (also given to texts here, for their size on screen).
	public class GUIElement : Component {
		public Rect pixelInset = new Rect(-60, -20, 120, 40);

		public bool HitTest(Vector2 screenPosition) {
			float left = transform.localPosition.x * Screen.width + pixelInset.x;
			float bottom = transform.localPosition.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x < left + pixelInset.width
				&& screenPosition.y >= bottom && screenPosition.y < bottom + pixelInset.height;
		}
	}

	public class GUIText : GUIElement {
		public string text = "";
		public Color color = Color.white;
	}

	public class GUITexture : GUIElement {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		// The clips played since the host last showed them.
		public static List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying = true;

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
