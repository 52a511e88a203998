/*
 * Fish 大厅背景音乐。
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class LobbyMusic : MonoBehaviour
    {
        /// <summary>
        /// Stack of track names in which index 0 is the track that should play; Start adds bg_lobby
        /// at the bottom.
        /// </summary>
        private List<string> musics = new List<string>();
        private string currMusic;

        void OnEnable()
        {
            EventCenter.Listen("special_game_music_begin", OnEventAddMusic);
            EventCenter.Listen("special_game_music_end", OnEventRemoveMusic);
        }

        void OnDisable()
        {
            EventCenter.Ignore("special_game_music_begin", OnEventAddMusic);
            EventCenter.Ignore("special_game_music_end", OnEventRemoveMusic);
        }

        void OnEventAddMusic(params object[] arr)
        {
            string music = (string)arr[0];
            // The newest special music goes on top and takes over at once.
            musics.Insert(0, music);

            PlayMusic();
        }

        void OnEventRemoveMusic(params object[] arr)
        {
            string music = (string)arr[0];
            // Remove drops only the first matching entry, so a track added twice needs two end
            // events.
            musics.Remove(music);

            // An end event with more than one argument removes the track without switching the
            // music.
            if (arr.Length <= 1)
            {
                PlayMusic();
            }
        }

        void PlayMusic()
        {
            if (musics.Count > 0)
            {
                string newMusic = musics[0];
                // Skips the call when the top track is already playing, so removing a lower entry
                // doesn't restart it.
                if (currMusic != newMusic)
                {
                    currMusic = newMusic;
                    Audio.PlayMusic(currMusic, false, null);
                }
            }
        }


        void Start()
        {
            Setting.Init();

            musics.Add("bg_lobby");

            PlayMusic();
        }

        void Update()
        {

        }
    }

}
