/*
 * Plays one of four reaction animations on the legacy Animation component, then returns to idle.
 * It also plays a matching clip on the object's AudioSource at the current effects volume.
 */
using UnityEngine;
using System.Collections;

public class PelicanQuickControl : MonoBehaviour {	
	public AudioClip hihi;
	public AudioClip wow;
	public AudioClip oh;
	public AudioClip good;
	// Use this for initialization
	void Start () {
		animation.Play("idle");	
	}
	
	/// <summary>
	/// gubun 1 to 4 each stop the current animation, start their clip at once and queue idle to
	/// follow it. Values 2 and 4 share the clapping animation but differ in sound, and any other
	/// value does nothing.
	/// </summary>
	public void PlayAni (int gubun) {
		if (gubun == 1) {
			animation.Stop ();
			animation.PlayQueued ("laughing",QueueMode.PlayNow);
			animation.PlayQueued ("idle",QueueMode.CompleteOthers);
			StartCoroutine (PlayAudio (1));
		} else if ( gubun == 2){
			animation.Stop ();
			animation.PlayQueued ("clapping",QueueMode.PlayNow);
			animation.PlayQueued ("idle",QueueMode.CompleteOthers);
			StartCoroutine (PlayAudio (2));
		} else if (gubun == 3 ) {
			animation.Stop ();
			animation.PlayQueued ("oh",QueueMode.PlayNow);
			animation.PlayQueued ("idle",QueueMode.CompleteOthers);
			StartCoroutine (PlayAudio (3));
		} else if (gubun == 4 ) {
			animation.Stop ();
			animation.PlayQueued ("clapping",QueueMode.PlayNow);
			animation.PlayQueued ("idle",QueueMode.CompleteOthers);
			StartCoroutine (PlayAudio (4));
		}
	}

	IEnumerator PlayAudio(int gubun) {
		audio.volume = GameInfo.fxVolume;
		if ( gubun == 1 ) {
			// Only case 1 waits, starting its sound 0.8 seconds after the laugh begins.
			yield return new WaitForSeconds(0.8f);
			audio.clip = hihi;
			audio.Play();
		} else if ( gubun == 2 ) {
			audio.clip = wow;
			audio.Play();
		} else if ( gubun == 3 ) {
			audio.clip = oh;
			audio.Play();
		} else if ( gubun == 4 ) {
			audio.clip = good;
			audio.Play();
		}
	}
}
