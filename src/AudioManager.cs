using UnityEngine;

[System.Serializable]
public class Audio {
    public AudioClip clip;
}

public class AudioManager {
    public static void Play(Audio audio) {
        AudioSource.PlayClipAtPoint(audio.clip, new Vector3());
    }
}
