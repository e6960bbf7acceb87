// Plain stand-in for the Flurry analytics SDK: sends nothing, writes one line of what it was asked.
using UnityEngine;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void onEndSession() { Debug.Log("FlurryAgent: session ended (nothing sent)"); }
}
