/*
 * Unity component exposing a TileBG watcher field and the engine's visibility callbacks.
 */
using UnityEngine;

public class RegisterEventsBGTile : MonoBehaviour {

	public TileBG watcher;

	void OnBecameInvisible(){
	}

	void OnBecameVisible(){
	}
}
