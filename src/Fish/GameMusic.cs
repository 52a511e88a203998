/*
 * Keeps a list of music names whose first entry is the one that should play, and replays only when
 * that entry changes. Enabling adds the base track chosen by room id. Boss arrivals and
 * special-game events push tracks to the front, and the end event removes one by name so the track
 * beneath it resumes.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Fish {

    public class GameMusic : MonoBehaviour {

        string currMusic;
        /// <summary>
        /// Index 0 is the active track; entries below it resume as the front ones are removed.
        /// </summary>
        List<string> musics = new List<string>();


        void OnEnable() {
            if (Game.roomId < 280100000)
            { // 普通场都用同一个背景音乐
                musics.Add("bg_game");
            }
            else
            {
                musics.Add("bg_game_match");
            }
            PlayMusic();

            EventCenter.Listen("track_coming", OnEventTrackComing);
            EventCenter.Listen("fish_die", OnEventFishDie);
            EventCenter.Listen("special_game_music_begin", OnEventAddMusic);
            EventCenter.Listen("special_game_music_end", OnEventRemoveMusic);
        }

        void OnDisable() {
            EventCenter.Ignore("track_coming", OnEventTrackComing);
            EventCenter.Ignore("fish_die", OnEventFishDie);
            EventCenter.Ignore("special_game_music_begin", OnEventAddMusic);
            EventCenter.Ignore("special_game_music_end", OnEventRemoveMusic);
        }

        void OnEventTrackComing(params object[] arr) {
            string url = (string)arr[0];
            // These two bosses leave the music unchanged.
            if (url == "boss_jinzhu" || url == "boss_caishen") {
                return;
            }

            if (url == "boss_zhubajie" || url == "boss_sunwukong" || url == "boss_nezha" || url == "boss_jiuweihu")
            {
                musics.Insert(0, "xiyou_bg_boss_coming");
            }
            else
            {
                musics.Insert(0, "bg_boss_coming");
            }
            PlayMusic();
        }

        void OnEventFishDie(params object[] arr) {

        }

        void OnEventAddMusic(params object[] arr)
        {
            string name = (string)arr[0];
            musics.Insert(0, name);
            PlayMusic();
        }

        void OnEventRemoveMusic(params object[] arr) {
            string name = (string)arr[0];
            musics.Remove(name);
            // A second argument suppresses the replay, so the removal only takes effect at the
            // next PlayMusic call.
            if (arr.Length <= 1)
            {
                PlayMusic();
            }
        }

        void PlayMusic() {
            if (musics.Count > 0)
            {
                string name = musics[0];
                // Skipping an equal name avoids restarting the same track, e.g. when the removed
                // entry was not the front one.
                if (currMusic != name)
                {
                    currMusic = name;
                    Audio.PlayMusic(currMusic, false, null);
                }
            }
        }
    }

}
