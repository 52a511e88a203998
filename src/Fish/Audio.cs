/*
 * Static sound helper that puts every AudioSource on Global.inst's object: one looping music
 * source made on first use, and a pool of effect sources where any finished source is reused.
 * Effects tied to an owner are stopped by Recycle, which runs at the start of each PlayEffect,
 * once that owner is destroyed. Volumes are kept in static fields so later plays use the current
 * setting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 声音：一个背景音乐源，音效每次播放占一个音源（播完回收）；音量来自设置
    public class Audio
    {
        static AudioSource music;
        static string musicName;
        static float musicVolume = 1f;
        static float effectVolume = 1f;

        class Effect
        {
            public string name;
            public AudioSource source;
            public GameObject owner;
            /// <summary>
            /// Needed because a destroyed owner compares equal to null just like a missing one;
            /// this flag tells the two apart.
            /// </summary>
            public bool hasOwner;
        }
        static List<Effect> effects = new List<Effect>();

        static GameObject Root
        {
            get { return Global.inst.gameObject; }
        }

        // force 为 true 时同名音乐也从头播放
        public static void PlayMusic(string name, bool force = false, GameObject owner = null)
        {
            if (music == null)
            {
                music = Root.AddComponent<AudioSource>();
                music.loop = true;
            }
            // The same name still playing is left alone; a paused track is not playing, so it
            // starts again from the top.
            if (!force && name == musicName && music.isPlaying)
                return;
            musicName = name;
            music.clip = Asset.LoadAudio(name);
            music.volume = musicVolume;
            music.Play();
        }

        public static void StopMusic()
        {
            if (music != null)
                music.Stop();
            // Clearing the name makes the next PlayMusic start even for the same track.
            musicName = null;
        }

        public static void PauseMusic()
        {
            if (music != null)
                music.Pause();
        }

        public static void ContinueMusic()
        {
            if (music != null)
                music.UnPause();
        }

        // loop 为 true 时循环播放；给了 owner 则 owner 销毁时停止
        public static void PlayEffect(string name, bool loop = false, GameObject owner = null)
        {
            // Runs first so sources whose owners were destroyed are free to be picked below.
            Recycle();
            AudioClip clip = Asset.LoadAudio(name);
            if (clip == null)
                return;
            Effect e = null;
            foreach (Effect one in effects)
            {
                // The first idle source is reused, so the pool only grows when all sources are
                // busy; a looping effect stays busy until stopped.
                if (!one.source.isPlaying)
                {
                    e = one;
                    break;
                }
            }
            if (e == null)
            {
                // Sources are added to the pool but never removed from it.
                e = new Effect { source = Root.AddComponent<AudioSource>() };
                effects.Add(e);
            }
            e.name = name;
            e.owner = owner;
            e.hasOwner = owner != null;
            e.source.clip = clip;
            e.source.loop = loop;
            e.source.volume = effectVolume;
            e.source.Play();
        }

        // 不给名字时停止所有音效
        public static void StopEffect(string name = null)
        {
            foreach (Effect e in effects)
            {
                if (name == null || e.name == name)
                {
                    e.source.Stop();
                    // The name is cleared so later stops by name skip this source.
                    e.name = null;
                }
            }
        }

        // 停掉 owner 已销毁的音效
        static void Recycle()
        {
            foreach (Effect e in effects)
            {
                // Runs only from PlayEffect, so an orphaned loop keeps playing until the next
                // effect is played.
                if (e.hasOwner && e.owner == null)
                {
                    e.source.Stop();
                    e.hasOwner = false;
                }
            }
        }

        public static void SetMusicVolume(float v)
        {
            musicVolume = v;
            if (music != null)
                music.volume = v;
        }

        public static void SetEffectVolume(float v)
        {
            effectVolume = v;
            // Applies to every pooled source, playing or idle.
            foreach (Effect e in effects)
                e.source.volume = v;
        }
    }
}
