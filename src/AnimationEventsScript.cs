using UnityEngine;

public class AnimationEventsScript : MonoBehaviour {
	public event System.Action<GameObject> progressBarFinished_Event;

	// Called by name from the event at the end of the "ShowProgress" clip.
	public void progressBarFinished(){
		if(progressBarFinished_Event != null)
			progressBarFinished_Event(gameObject);
	}
}
