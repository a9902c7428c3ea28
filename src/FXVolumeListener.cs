using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class FXVolumeListener: MonoBehaviour {

    AudioSource source;

	// Use this for initialization
	void Start () {
        source = GetComponent<AudioSource>();
	    source.volume = ApplicationModel.fx_volume;
	}
	
	// Update is called once per frame
	void Update () {
	      // Reapplied every frame so option changes take effect while playing.
	      source.volume = ApplicationModel.fx_volume;
	}
}
