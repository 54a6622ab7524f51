/*
 * A persistent singleton that creates one AudioSource per assigned clip on its own object and
 * plays or stops sounds by clip name.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public List<AudioSource> src;
    public List<AudioClip> clip;
    // Use this for initialization
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            init();
        }
        else
        {
            Destroy(gameObject);
        }

    }
    void init()
    {        
        foreach (var cli in clip.Where(cli => cli != null))
        {
            var audio = gameObject.AddComponent<AudioSource>();
            audio.clip = cli;
            // Engine start and stop clips play at 0.7 volume and reverse at 0.3; all other clips
            // keep the default volume.
            if (cli.name == "engineOn" || cli.name == "engineOff")
            {
                audio.volume = 0.7f;
            }
            else if (cli.name == "reverse")
            {
                audio.volume = 0.3f;
            }
            src.Add(audio);
        }
    }

    public void Play(string name, bool isloop = false)
    {
        var s = src.GetElementAtName(name);
        s.loop = isloop;
        // AudioSource.Play restarts a clip that is already playing, and the loop flag is set fresh
        // for each call.
        s.Play();
    }
    public void PlayNotPlaying(string name, bool isloop = false)
    {
        var s = src.GetElementAtName(name);
        // Returns early while the clip plays, so repeated calls, such as one per frame, don't
        // restart it.
        if (s.isPlaying) { return; }
        s.loop = isloop;
        s.Play();
    }
    public void Stop(string name)
    {
        var s = src.GetElementAtName(name);
        if (s != null)
        {
            s.Stop();
        }
    }
    public void AllStop()
    {
        // Stops every sound that is playing, including looped ones started with isloop set to
        // true.
        foreach (var s in src.Where(s => s != null && s.isPlaying))
        {
            s.Stop();
        }
    }
}
