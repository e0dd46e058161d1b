/*
 * Keeps one shared cache of the AudioClips under the Resources folder "Audio", keyed by clip name,
 * and plays them through a single AudioSource that must be assigned to audioMgr before Play is
 * called.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager {
    private static AudioManager aManager;

    private Dictionary<string, AudioClip> audios = new Dictionary<string, AudioClip>();
    private bool hasinit = false;

    public AudioSource audioMgr;

    private AudioManager() {
        init();
    }

    public static AudioManager GetInstance() {
        if (aManager == null) {
            aManager = new AudioManager();
        }
        return aManager;
    }

    public void init() {
        if (!hasinit) {
            AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio");
            for (int i = 0; i < clips.Length; i++) {
                // When two clips share a name, the first one loaded is kept.
                if (audios.ContainsKey(clips[i].name)) {
                    continue;
                }
                audios.Add(clips[i].name, clips[i]);
            }
            hasinit = true;
        }
    }

    public AudioClip GetAudioClip(string audioId) {
        if (audios.ContainsKey(audioId)) {
            return audios[audioId];
        } else {
            Debug.Log("错误的音频id： " + audioId);
            // An unknown id falls back to the clip named Error, which must exist or this lookup
            // throws.
            return audios["Error"];
        }
    }

    public void Play(string audioId) {
        audioMgr.clip = GetAudioClip(audioId);
        audioMgr.Play();
    }
}
