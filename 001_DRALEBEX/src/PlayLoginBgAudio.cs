/*
 * Plays a looping 2D clip from its start on request and stops it again; the Start and Update hooks
 * are empty.
 */
using UnityEngine;

public class PlayLoginBgAudio : MonoBehaviour {

    [SerializeField]
    public AudioSource mAndioSource;
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayAudio()
    {
        if (mAndioSource != null)
        {
            mAndioSource.minDistance = 1.0f;
            mAndioSource.maxDistance = 500;
            // Spatial blend 0 makes the source fully 2D, so listener position does not change its
            // volume.
            mAndioSource.spatialBlend = 0.0f;
            mAndioSource.enabled = true;
            mAndioSource.time = 0f;
            mAndioSource.loop = true;
            mAndioSource.Play();
        }
    }

    public void StopAudio()
    {
        if (mAndioSource != null)
        {
            mAndioSource.Stop();
            mAndioSource.enabled = false;
        }
    }
}
