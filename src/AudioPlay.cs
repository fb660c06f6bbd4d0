/*
 * Plays a clip on a throwaway object that is destroyed after the clip's length.
 */
using UnityEngine;

public class AudioPlay
{
    //播放一次音效，播放结束后销毁
    public static void Play(AudioClip 音效)
    {
        GameObject 音源物体 = new GameObject();
        AudioSource 音源 = 音源物体.AddComponent<AudioSource>();
        音源.clip = 音效;
        音源.Play();
        Object.Destroy(音源物体, 音效.length);
    }
}
