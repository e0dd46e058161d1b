/*
 * Lazily created singleton that loads every prefab under Resources/Prefab/UI and every AudioClip
 * under Audios/ when it is constructed, keyed by name, and caches each unit sprite the first time
 * it is requested. This audio cache is separate from the one in AudioManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager {
    private static ResourceManager mManager;

    private Dictionary<string, Entity> mEntitys = new Dictionary<string, Entity>();
    private Dictionary<string, GameObject> mUIs = new Dictionary<string, GameObject>();
    private Dictionary<string, Sprite> mImages = new Dictionary<string, Sprite>();

    private Dictionary<string, GameObject> mPreferbs;
    private Dictionary<string, AudioClip> mAudios;
    public bool audioOpen = true;
    private ResourceManager() {
        mPreferbs = new Dictionary<string, GameObject>();
        mAudios = new Dictionary<string, AudioClip>();
        GameObject[] prefabs = Resources.LoadAll<GameObject>("Prefab/UI");
        for (int i = 0; i < prefabs.Length; i++) {
            // Dictionary.Add throws on a repeated prefab name, which would abort the constructor.
            mPreferbs.Add(prefabs[i].name, prefabs[i]);
            mUIs.Add(prefabs[i].name, prefabs[i]);
        }

        LoadAudio();
    }

    private void LoadAudio() {
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audios/");
        for (int i = 0; i < clips.Length; i++) {
            try {
                // A repeated clip name is only logged here, and the first clip is kept.
                mAudios.Add(clips[i].name, clips[i]);
            } catch {
                Debug.Log("重复命名" + clips[i].name);
            }
        }
    }

    /// <summary>
    /// Returns null when audioOpen is false or the name is unknown.
    /// </summary>
    public AudioClip AudioClip(string name) {
        if (!audioOpen) {
            return null;
        }
        try {
            return mAudios[name];
        } catch {
            Debug.Log("错误" + name);
            return null;
        }
    }

    public static ResourceManager GetInstance() {
        if (mManager == null) {
            mManager = new ResourceManager();
        }
        return mManager;
    }

    public GameObject CreateUIByName(string name) {
        // Each call instantiates a new copy, and an unknown name throws KeyNotFoundException.
        return GameObject.Instantiate<GameObject>(mUIs[name]);
    }

    public Sprite CreateUnitImageByName(string name) {
        if (mImages.ContainsKey(name)) {
            return mImages[name];
        }
        Sprite result = Resources.Load("Model/Unit/img_" + name, typeof(Sprite)) as Sprite;
        // A missing sprite loads as null and that null is cached too, so the path is not tried
        // again.
        mImages.Add(name, result);
        return result;
    }
}
