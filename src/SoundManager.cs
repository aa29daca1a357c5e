/*
 * Plays the game's sound effects and vibration from one persistent instance, reached through the
 * static instance field. Each sound method plays one AudioSource assigned on the component, but
 * only when PlayerConfig.GetSoundata() returns 1; any other value leaves it silent. Vibration is
 * gated the same way by GetVibrationData(). Some methods share a source: playButtonClick and
 * playPlayerSit both play AudioClick, and playCardDistribute plays the same source as
 * StartAudioCardDistributionSound.
 */
using UnityEngine;

    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; later copies destroy their own GameObject.
        /// </summary>
        public static SoundManager instance = null;

        /// <summary>
        /// Each source must be assigned on the component before its method is called.
        /// </summary>
        public AudioSource AudioClick;
        public AudioSource AudioSeenByOther;
        public AudioSource AudioPack;
        public AudioSource AudioTurnCoin;
        public AudioSource AudioSimpleShow;
        public AudioSource AudioMyTurn;
        public AudioSource AudioSideShow;
        public AudioSource AudioWinner;
        public AudioSource AudioCardDistribution;
        public AudioSource AudioForceSideShow;
        public AudioSource AudioMyPack;
        public AudioSource AudioTimeUp;
        public AudioSource AudioSideShowAcDc;
        public AudioSource AudioHammer;
        public AudioSource AudioOtherWinner;
        public AudioSource AudioSideShowWin;
        public AudioSource AudioChipCollection;

        void Awake()
        {
            if (instance == null)
                instance = this;
            else if (instance != this)
                Destroy(this.gameObject);

            // Keeps the surviving object alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// Play restarts the source from the beginning if it is already playing, so quick repeated
        /// clicks do not stack copies of the clip.
        /// </summary>
        public void StartAudioClickSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioClick.Play();
            }
        }

        public void StartAudioSeenByOtherSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioSeenByOther.Play();
            }
        }

        /// <summary>
        /// StartAudioPackSound and StartAudioMyPackSound play different sources, AudioPack and
        /// AudioMyPack.
        /// </summary>
        public void StartAudioPackSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioPack.Play();
            }
        }

        public void StartAudioTurnCoinSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioTurnCoin.Play();
            }
        }

        public void StartAudioSimpleShowSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioSimpleShow.Play();
            }
        }

        public void StartAudioMyTurnSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioMyTurn.Play();
            }
        }

        public void StartAudioSideShowSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioSideShow.Play();
            }
        }

        /// <summary>
        /// The winner and other-winner sounds are separate sources, AudioWinner and
        /// AudioOtherWinner.
        /// </summary>
        public void StartAudioWinnerSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioWinner.Play();
            }
        }

        public void StartAudioCardDistributionSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioCardDistribution.Play();
            }
        }

        /// <summary>
        /// Plays AudioForceSideShow; AudioSideShow, AudioSideShowAcDc and AudioSideShowWin are
        /// separate sources, each with its own method.
        /// </summary>
        public void StartAudioForceSideShowSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioForceSideShow.Play();
            }
        }

        public void StartAudioMyPackSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioMyPack.Play();
            }
        }

        public void StartAudioTimeUpSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioTimeUp.Play();
            }
        }

        public void StartAudioSideShowAcDcSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioSideShowAcDc.Play();
            }
        }

        public void StartAudioHammerSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioHammer.Play();
            }
        }

        public void StartAudioOtherWinnerSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioOtherWinner.Play();
            }
        }

        public void StartAudioSideShowWinSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioSideShowWin.Play();
            }
        }

        /// <summary>
        /// The method name says Collect, while the source field is AudioChipCollection.
        /// </summary>
        public void StartAudioChipCollectSound()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioChipCollection.Play();
            }
        }

        //****************** Existing Sound Methods *****************

        public void playButtonClick()
        {
            // Same source and same check as StartAudioClickSound.
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioClick.Play();
            }
        }

        /// <summary>
        /// Plays the same source as StartAudioCardDistributionSound.
        /// </summary>
        public void playCardDistribute()
        {
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioCardDistribution.Play();
            }
        }

        public void playPlayerSit()
        {
            // Sitting down reuses the click sound, AudioClick.
            if (AssemblyCSharp.PlayerConfig.GetSoundata() == 1)
            {
                AudioClick.Play();
            }
        }

        public void vibrate()
        {
            // Vibration has its own setting, independent of the sound setting, and
            // Handheld.Vibrate has an effect only on devices that can vibrate.
            if (AssemblyCSharp.PlayerConfig.GetVibrationData() == 1)
            {
                Handheld.Vibrate();
            }
        }


    }
