using UnityEngine;

public class DriveScript : MonoBehaviour {
	public int engineStart = 0;
	public float accelerator = 0;
	public bool raceOn;
	public float speed = 10f;

	private bool breakOn;

	void Update () {
		// The truck rolls along its z axis in the gear's direction while the engine runs, the race
		// pedal is held and no brake is applied.
		if(engineStart == 1 && raceOn && !breakOn){
			transform.position += new Vector3(0, 0, accelerator * speed * Time.deltaTime);
		}
	}

	public void applyBreak(){
		breakOn = true;
	}

	public void releaseBreak(){
		breakOn = false;
	}
}
