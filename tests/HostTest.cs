using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new program would: no scene, no input, time 0 and cleared preferences.
public abstract class HostTest {
	protected readonly Host host = new Host();

	protected HostTest() {
		PlayerPrefs.DeleteAll();
		GameObject.scene.Clear();
		GameObject.kept.Clear();
		Input.acceleration = new Vector3(0, 0, 0);
		Time.time = 0;
		AudioSource.played.Clear();
		Application.levelToLoad = null;
	}

	// Runs the commands in turn and gives back all they printed.
	protected string Run(params string[] commands) => string.Concat(commands.Select(host.Run));

	protected T Get<T>(string name) where T : Component => host.Find(name).GetComponent<T>();

	protected GUIText Text(string name) => Get<GUIText>(name);

	protected float Roll() => host.Find("Player").transform.localRotation.eulerAngles.z;

	// The share service answers "not shared" to the first tap; the test's own call then lets it
	// share on the next touch.
	protected void Unlock() {
		Run("load endScene", "tap Share");
		Get<InteractiveConsole>("InteractiveConsole").shareSucceeds = true;
		Run("tap Share");
	}
}
