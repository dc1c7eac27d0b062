/*
 * Plays a full-screen splash movie on black as soon as the object wakes, then loads InitScene,
 * logging each step when a GameMarker instance exists.
 */
using System.Collections;
using ProtoBuf;
using Logger = DRALEBEX.Logger;

namespace DRALEBEX
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class SplashScene : MonoBehaviour
    {


        private void Awake()
        {
            if (GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("StartCoroutine PlaySplashMovie");
            }

            // Started by name, so this string must match the coroutine method's name exactly.
            StartCoroutine("PlaySplashMovie");
        }

        public IEnumerator PlaySplashMovie()
        {
            GL.Clear(true, true, Color.black);

            Handheld.PlayFullScreenMovie("splash.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);

            GL.Clear(true, true, Color.black);

            // Waits for the end of one frame after the movie call before logging and switching
            // scenes.
            yield return new WaitForEndOfFrame();

            if (GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("PlaySplashMovie");
            }

            //start game, go to login;
            SceneManager.LoadScene("InitScene");
        }
    }
}
