/*
 * Plays clips loaded from Resources/Sounds, creating one AudioSource object per name on first use,
 * tagged with the name prefix. Awake sets the static instance, so the last manager to wake wins.
 * Lookups match by name substring, so "hit" also matches a source named "s_hit2" if that one was
 * created first. The stored pitch and mute values are applied on every Play and pushed to every
 * existing source by the setters.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;
    private bool isMute;
    List<AudioSource> sounds;
    float pitch = 1f;

    private string prefix = "s_";

    void Awake()
    {
        sounds = new List<AudioSource>();
        instance = this;
    }

    /// <summary>
    /// If no clip exists under that name, selectedSound stays null and the lines after the lookup
    /// throw.
    /// </summary>
    public void Play(string name, bool loop = false, bool restartIfPlaying = true)
    {
        AudioSource selectedSound = null;
        
        foreach (AudioSource a in sounds)
        {
            if (a.name.Contains(prefix + name))
            {
                selectedSound = a;
                break;
            }
        }

        if(!selectedSound)
        {
            AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
            if (clip != null)
            {
                GameObject t = new GameObject();
                t.name = prefix + name;
                selectedSound = t.AddComponent<AudioSource>();
                selectedSound.clip = clip;
                selectedSound.playOnAwake = false;
                sounds.Add(selectedSound);
            }
        } 

        // Loop is only ever set to true here, so a source played once with looping keeps looping
        // on later calls.
        if(loop)
            selectedSound.loop = loop;

        // Mute is applied through the mute flag, the same as SetMute does.
        selectedSound.mute = isMute;
        selectedSound.volume = 1;

        selectedSound.pitch = pitch;

        // The source restarts unless it is already playing and restartIfPlaying is false.
        if ((selectedSound.isPlaying && restartIfPlaying) || !selectedSound.isPlaying)
        {
             selectedSound.Play();
        }
    }

    public bool IsPlaying(string name)
    {
        foreach (AudioSource a in sounds)
        {
            if((a.name.Contains(prefix + name)) && a.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    public void Stop(string name)
    {
        // There is no break, so every source whose name matches is stopped.
        foreach (AudioSource a in sounds)
        {
            if ((a.name.Contains(prefix + name)) && a.isPlaying)
            {
                 a.Stop();
            }
        }
    }

    public void StopAll()
    {
        foreach (AudioSource a in sounds)
        {
            if (a.isPlaying)
            {
                a.Stop();
            }
        }
    }

    public void SetPitch(float value)
    {
        pitch = value;
        foreach (AudioSource a in sounds)
        {
            a.pitch = value;
        }
    }

    public void SetMute(bool mute)
    {
        isMute = mute;

        foreach (AudioSource a in sounds)
        {
            a.mute  = mute;
        }
    }
}
