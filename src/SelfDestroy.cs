/*
 * Destroys the whole object after timeToDestroy seconds, stops its particle emission once
 * timeToStopEmit seconds pass, and then removes itself.
 */
using UnityEngine;
[System.Serializable]
public partial class SelfDestroy : MonoBehaviour {
	public float timeToDestroy;
	public float timeToStopEmit;
	private float startTime;
	public SelfDestroy () {
	}
	public void Start () {
		if (timeToDestroy != 0) Object.Destroy (gameObject, timeToDestroy);
		if (timeToStopEmit != 0) startTime = Time.time;
	}
	public void Update () {
		if (timeToStopEmit == 0) {
			// Zero means no emission stop is pending, including after one has run, so only this
			// component is removed.
			Object.Destroy (this);
			return;
		}
		if (Time.time - startTime > timeToStopEmit) {
			gameObject.particleEmitter.emit = false;
			timeToStopEmit = 0f;
		}
	}
}
