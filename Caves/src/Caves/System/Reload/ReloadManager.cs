/*
 * Restarts the game in place: on Start it disconnects, shuts down the application manager and
 * clears the static singletons, and after a configurable wait it creates a new
 * ApplicationInitializer object.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Caves.Boost;
using Caves.LevelUp;
using Caves.Logic;
using Caves.Outfit;
using Caves.src;
using Caves.System.Time;
using Caves.Utils;
using ServersideGameCode.Cups;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Caves.System.Reload
{
    [ExcludeFromCodeCoverage]
    public class ReloadManager : MonoBehaviour
    {
        [SerializeField]
        private float _sleepTime = 5;

        void Start()
        {
            // Runs before Registry.I is cleared below, since the connection is reached through it.
            if (Registry.I.connection != null)
            {
                Registry.I.connection.Disconnect();
            }
            // The running game and its managers stop here; ApplicationInitializer builds them anew.
            ApplicationManager.AM.I.Uninit();

            // Later accesses then start from fresh state; ServerTime.I, for one, builds a new
            // instance on its next read.
            AnimationUtils.I = null;
            Load.I = null;
            PlayState.Instance = null;
            Powerup.I = null;
            Outfits.I = null;
            Boosts.I = null;
            LevelUps.I = null;
            Mission.I = null;
            Registry.I = null;
            Save.I = null;
            Skin.I = null;
            Sounds.I = null;
            User.I = null;
            ServerTime.I = null;
            CupMath.I = null;
            FPSDisplay.I = null;
            HealthSettings.I = null;

            StartCoroutine(BackToGame());
        }

        private IEnumerator BackToGame()
        {
            // WaitForSeconds counts scaled time, so the delay grows when Time.timeScale is
            // lowered.
            yield return new WaitForSeconds(_sleepTime);

            new GameObject("ApplicationInitializer").AddComponent<ApplicationInitializer>();
        }
    }
}
