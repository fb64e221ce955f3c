/*
 * Plays named clips through one AudioSource on the same object. Start reuses an existing source or
 * adds one at volume 0.8, and turns a fully 2D source fully 3D. Play then picks the first list
 * entry with a matching name and copies its clip and distances to the source.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSound : MonoBehaviour
{
    [Serializable]
    public class AudioInfo
    {
        public AudioClip m_AudioClip;

        public string m_AudioName;

        public float m_MaxDistance;

        public float m_MinDistance;
    } 


    public List<AudioInfo> m_AudioClips;

    public AudioSource m_AudioSource;

	// Use this for initialization
	void Start ()
    {
        this.m_AudioSource = this.gameObject.GetComponent<AudioSource>();
        if (this.m_AudioSource == null)
        {
            this.m_AudioSource = this.gameObject.AddComponent<AudioSource>();
            this.m_AudioSource.volume = 0.8f;
        }
        if (this.m_AudioSource.spatialBlend == 0)
        {
            this.m_AudioSource.spatialBlend = 1;
        }
	}

    public void Speed(float speed)
    {
        // A pitch of 2 plays twice as fast and an octave higher.
        this.m_AudioSource.pitch = speed;
    }

    public void Play(string name)
    {
        // Compares against the clip asset's name, not m_AudioName, and a match returns even if
        // playback has ended.
        if (this.m_AudioSource.clip != null)
        {
            if (name == this.m_AudioSource.clip.name)
            {
                return;
            }
        }

        // A name with no matching entry changes nothing.
        for (int i = 0; i < this.m_AudioClips.Count; i++)
        {
            AudioInfo info = this.m_AudioClips[i];
            // Entries are found by their name; one without a clip stops the sound.
            if (info.m_AudioName == name)
            {
                if (info.m_AudioClip != null)
                {
                    this.m_AudioSource.clip = info.m_AudioClip;
                    this.m_AudioSource.maxDistance = info.m_MaxDistance;
                    this.m_AudioSource.minDistance = info.m_MinDistance;
                    this.m_AudioSource.Play();
                }
                else
                {
                    this.m_AudioSource.Stop();
                }

                return;
            }
        }
    }

    public void Stop()
    {
        this.m_AudioSource.Stop();
    }
}
