// Plain stand-in for the sign-in and share service through which the game posts a result to a
// social network; that service is not rebuilt here. It answers "not shared" unless a test's own
// call has set shareSucceeds.
using UnityEngine;

public class InteractiveConsole : MonoBehaviour {
	// Set only by a test's own call: no start, setting or host command sets it.
	public bool shareSucceeds;

	// Whether the result was shared.
	public bool ShareButton() {
		return shareSucceeds;
	}
}
