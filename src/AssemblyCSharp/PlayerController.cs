/*
 * Drives one seat's player at the card table. It holds that player's game state (chips, hammers,
 * cards, dealer and chaal flags, network and seat ids) and shows it through UI objects for the
 * name, score, cards, state markers and effects. Data comes in through SetData and the other
 * setters, through RestorePlayer from a UserData, or through DeSerializePlayer from a
 * PlayerControllerRecord built by SerlializePlayer; the last two redraw the view themselves. Start
 * installs the card-reveal callbacks and captures the chaal template, default avatar and
 * background angles that later methods reuse. Animations run as coroutines, and RunWaveAnim posts
 * WAVE_ANIM_END when its countdown ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using model;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Notification name that RunWaveAnim posts through PostNotification once the countdown
        /// reaches 30 steps.
        /// </summary>
        public const string WAVE_ANIM_END = "PlayerController.WaveAnimEnd";

        /// <summary>
        /// Chip balance as a decimal, kept in step with the PlayerScore label by SetScore.
        /// SerlializePlayer stores it as a string and DeSerializePlayer parses it back.
        /// </summary>
        [HideInInspector] public decimal Chips;
        [HideInInspector] public long Hammers;
        [HideInInspector] public bool IsLocalPlayer = false;
        [HideInInspector] public bool IsDealer = false;
        /// <summary>
        /// Compared against PlayerDataModel.CHAAL_TYPE_SEEN. SeeCard, SeeCardJoker and
        /// RestorePlayer set it to that value, and RestoreView then shows the seen marker.
        /// </summary>
        [HideInInspector] public int ChaalType = 0;
        /// <summary>
        /// Compared against PlayerTypeEnum.PACK and GUEST in RestoreView to decide whether the seat
        /// is shown as packed or disabled.
        /// </summary>
        [HideInInspector] public int PlayerType = 0;
        /// <summary>
        /// Dealt cards. The reveal callbacks, ShowCardsValues and the joker reveal index elements 0
        /// to 2, so the array needs at least three entries before any of them runs.
        /// </summary>
        [HideInInspector] public Card[] Cards;
        /// <summary>
        /// Cards shown by the reveal callback in AK47_TABLE and HUKUM games. It must hold three
        /// entries whenever that callback picks it.
        /// </summary>
        [HideInInspector] public Card[] FinalCards;
        /// <summary>
        /// Defaults of -1 here and on the two positions below mark values not yet assigned by
        /// RestorePlayer or DeSerializePlayer.
        /// </summary>
        [HideInInspector] public int PhotonID = -1;
        [HideInInspector] public String Name = string.Empty;
        [HideInInspector] public int GlobalPosition = -1;
        [HideInInspector] public int LocalPosition = -1;
        [HideInInspector] public decimal PreviousChaal = -1;
        [HideInInspector] public bool IsBot = false;
        [HideInInspector] public bool InBackground = false;
        [HideInInspector] public PlayerDataModel PlayerData;
        /// <summary>
        /// One-shot flag read by the reveal callback. When it is set for the local player, that
        /// reveal uses Cards instead of FinalCards and clears the flag. Hide also clears it.
        /// </summary>
        [HideInInspector] public bool CardShowRunning = false;

        /// <summary>
        /// The six letter objects animated by PlayWinnerTextAnim, each on its own delay.
        /// </summary>
        public GameObject TextW;
        public GameObject TextI;
        public GameObject TextN1;
        public GameObject TextN2;
        public GameObject TextE;
        public GameObject TextR;


        public Text PlayerName;
        public Text PlayerScore;
        public Image DealerImage;
        public GameObject StateObject;
        public GameObject CardsPanel;
        public GameObject WinnerSparkleImage;
        public GameObject WinnerWhiteStarImage;
        public List<Sprite> StarSprites;
        public GameObject DropChips;
        public List<Sprite> DropChipsSprite;

        public Image CardSource;


        public GameObject ChaalViewDest;

        public Image Card1;
        public Image Card2;
        public Image Card3;

        /// <summary>
        /// Card layout recorded by the first call to ResetCardPositions and restored by each later
        /// call.
        /// </summary>
        Vector3 Card1Position;
        Vector3 Card2Position;
        Vector3 Card3Position;
        Vector3 Card1Scale;
        Vector3 Card2Scale;
        Vector3 Card3Scale;

        /// <summary>
        /// Template that MoveChaalView clones. Start assigns it the scene's original ChaalView,
        /// before ChaalView is pointed at clones.
        /// </summary>
        public GameObject ChaalViewPrefab;
        public GameObject ChaalView;
        public Transform ChaalViewIntialPosition;
        public Text ChaalViewValue;
        public Image WaveView;
        public GameObject ShowView;
        public Button SeeCardButton;
        public GameObject CardSeenObject;
        public GameObject CardPackObject;
        public WinnerWheal WinnerWheal;
        public GameObject AnimPotDest;
        public Animator CardAnimator;

        public Image PlayerImage;
        /// <summary>
        /// Avatar sprite captured in Start, so ResetPlayerImage can undo an image loaded from a
        /// URL.
        /// </summary>
        Sprite DefaultPlayerSprite;

        public GameObject RingSource;
        public GameObject HammerObject;
        public ShowCardNoAnimation ShowAnimation;
        public ChaalAmountView ChaalAmountView;

        public GameObject BackgroundImage;
        /// <summary>
        /// Local Euler angles of BackgroundImage captured in Start. ResetBackgroundImage restores
        /// them after DaigonalRotateAnimation has turned the image.
        /// </summary>
        Vector3 BackgroundImageTransform;
        public GameObject NamePlateImage;

        public Color Green;
        public Color Red;

        void Awake()
        {
            // Starts with the sparkle hidden and its animator off. HideStarAnim is registered as
            // the delegate that StarImageScript receives through SetAnimEndDelegate, so the
            // sparkle can hide itself again after PlayStarAnim.
            HideStarAnim();
            WinnerSparkleImage.GetComponent<StarImageScript>().SetAnimEndDelegate(() => { HideStarAnim(); });
        }

        // Use this for initialization
        public virtual void Start()
        {
            // The original chaal object becomes the template here. From then on MoveChaalView
            // overwrites ChaalView with each new clone while clones are still made from this first
            // object.
            ChaalViewPrefab = ChaalView;
            DefaultPlayerSprite = PlayerImage.sprite;
            StopAnimation();
            // Card-reveal callback given to ShowAnimation. It builds Resources paths of the form
            // cards/{cardType}_{cardNumber}. Resources.Load gives a null sprite when no asset
            // matches the path.
            ShowAnimation.SetShowCardsDelegate(() =>
            {
                string Card1Id = "cards/" + Cards[0].cardType + "_" + Cards[0].cardNumber;
                string Card2Id = "cards/" + Cards[1].cardType + "_" + Cards[1].cardNumber;
                string Card3Id = "cards/" + Cards[2].cardType + "_" + Cards[2].cardNumber;

                // In AK47_TABLE and HUKUM games, other seats always show FinalCards. The local
                // player shows FinalCards too, unless CardShowRunning is set; in that case this
                // one reveal uses the dealt Cards and the flag is cleared for the next one. In
                // every other game type Cards is shown.
                if (GameController.Instance.TypeOfGame == GameType.AK47_TABLE ||
                    GameController.Instance.TypeOfGame == GameType.HUKUM)
                {
                    if (this is MyPlayerController)
                    {
                        if (CardShowRunning == true)
                        {
                            CardShowRunning = false;
                        }
                        else
                        {
                            Card1Id = "cards/" + FinalCards[0].cardType + "_" + FinalCards[0].cardNumber;
                            Card2Id = "cards/" + FinalCards[1].cardType + "_" + FinalCards[1].cardNumber;
                            Card3Id = "cards/" + FinalCards[2].cardType + "_" + FinalCards[2].cardNumber;
                        }
                    }
                    else
                    {
                        Card1Id = "cards/" + FinalCards[0].cardType + "_" + FinalCards[0].cardNumber;
                        Card2Id = "cards/" + FinalCards[1].cardType + "_" + FinalCards[1].cardNumber;
                        Card3Id = "cards/" + FinalCards[2].cardType + "_" + FinalCards[2].cardNumber;
                    }
                }

                VLog.d("ShowCardWithNumber", "Card1", Card1Id, "Card2", Card2Id, "Card3", Card3Id);
                Card1.sprite = Resources.Load<Sprite>(Card1Id);
                Card2.sprite = Resources.Load<Sprite>(Card2Id);
                Card3.sprite = Resources.Load<Sprite>(Card3Id);
            });
            // Joker variant of the reveal. The first two dealt cards are shown, and the third slot
            // always gets the cards/joker sprite.
            ShowAnimation.SetShowCardsJokerDelegate(() =>
            {
                string Card1Id = "cards/" + Cards[0].cardType + "_" + Cards[0].cardNumber;
                string Card2Id = "cards/" + Cards[1].cardType + "_" + Cards[1].cardNumber;
                string Card3Id = "cards/joker";
                VLog.d("ShowCardWithNumber", "Card1", Card1Id, "Card2", Card2Id, "Card3", Card3Id);
                Card1.sprite = Resources.Load<Sprite>(Card1Id);
                Card2.sprite = Resources.Load<Sprite>(Card2Id);
                Card3.sprite = Resources.Load<Sprite>(Card3Id);
            });

            BackgroundImageTransform = BackgroundImage.transform.localEulerAngles;
        }

        /// <summary>
        /// Shows the face of the dealt Cards with no game-type choice. RestorePlayer uses it to
        /// show a local player's cards that were already seen.
        /// </summary>
        public void ShowCardsValues()
        {
            string Card1Id = "cards/" + Cards[0].cardType + "_" + Cards[0].cardNumber;
            string Card2Id = "cards/" + Cards[1].cardType + "_" + Cards[1].cardNumber;
            string Card3Id = "cards/" + Cards[2].cardType + "_" + Cards[2].cardNumber;
            VLog.d("ShowCardWithNumber", "Card1", Card1Id, "Card2", Card2Id, "Card3", Card3Id);
            Card1.sprite = Resources.Load<Sprite>(Card1Id);
            Card2.sprite = Resources.Load<Sprite>(Card2Id);
            Card3.sprite = Resources.Load<Sprite>(Card3Id);
        }

        public void PlayAnimation()
        {

        }

        public void StopAnimation()
        {

        }

        /// <summary>
        /// Puts the background back to the angles captured in Start. This undoes whatever pose
        /// DaigonalRotateAnimation left it in when it was stopped.
        /// </summary>
        public void ResetBackgroundImage()
        {
            VLog.d("BackgroundImageTransform".Colored(Colors.blue), BackgroundImageTransform.ToString());
            VLog.d("BackgroundImage".Colored(Colors.blue), BackgroundImage.transform.localEulerAngles.ToString());
            BackgroundImage.transform.localEulerAngles = BackgroundImageTransform;
        }

        public void ShowChaalAmountView(decimal Value, int Type)
        {
            ChaalAmountView.Show(Value, Type);
        }

        public void HideChaalAmountView()
        {
            ChaalAmountView.Hide();
        }

        public void ResetCardAnimator()
        {
            // Disabling the animator freezes the cards in their current pose until one of the
            // Start...Animation methods turns it back on and plays a state.
            CardAnimator.StopPlayback();
            CardAnimator.enabled = false;
        }

        public void StartSeeCardAnimation()
        {
            CardAnimator.enabled = true;
            CardAnimator.Play("See State");
        }

        public void StartSeenCardAnimation()
        {
            CardAnimator.enabled = true;
            CardAnimator.Play("Seen State");
        }

        public void StartPackCardAnimation()
        {
            CardAnimator.enabled = true;
            CardAnimator.Play("Pack State");
        }

        public void StartSeeCardJokerAnimation()
        {
            CardAnimator.enabled = true;
            CardAnimator.Play("See State Joker");
        }

        /// <summary>
        /// Only reactivates the object. State cleared by Hide, such as the dealer icon and markers,
        /// stays cleared until it is set again.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            // Resets every per-round visual as well as deactivating the seat. Turning off a
            // GameObject also stops the coroutines running on its components, so wave, name-plate
            // and rotation loops started on this component end here. The calls that follow still
            // work on children of the now-inactive object.
            CardShowRunning = false;
            HideChaalAmountView();
            HideShowView();
            HideBlinkPanel();
            gameObject.SetActive(false);
            SetDealer(false);
            HideState();
            HideHammer();
            HideWaveView();
            HideWinnerWheal();
            ResetPlayerImage();
            StopAnimation();
            ResetCardAnimator();
            HideWhiteWinnerImage();
            HideDropChips();
        }

        public void HideBlinkPanel()
        {
        }

        public void ShowBlinkPanel()
        {
        }
        public void HideCardsPanel()
        {
            CardsPanel.SetActive(false);
        }

        public void HideCards()
        {
            Card1.gameObject.SetActive(false);
            Card2.gameObject.SetActive(false);
            Card3.gameObject.SetActive(false);
        }

        public void ShowCardsPanel()
        {
            CardsPanel.SetActive(true);
        }

        public void ShowCard1()
        {
            Card1.gameObject.SetActive(true);
        }

        public void ShowCard2()
        {
            Card2.gameObject.SetActive(true);
        }

        public void ShowCard3()
        {
            Card3.gameObject.SetActive(true);
        }

        public void HideIndivisualCards()
        {
            Card1.gameObject.SetActive(false);
            Card2.gameObject.SetActive(false);
            Card3.gameObject.SetActive(false);
        }

        public void ShowState()
        {
            StateObject.SetActive(true);
        }

        public void ShowSeeCardsButton()
        {
            SeeCardButton.gameObject.SetActive(true);
        }

        public void HideSeeCardsButton()
        {
            SeeCardButton.gameObject.SetActive(false);
        }

        public void ShowCardsSeenObject()
        {
            CardSeenObject.SetActive(true);
        }

        public void HideSeeCardsobject()
        {
            CardSeenObject.SetActive(false);
        }

        public void ShowPackObject()
        {
            CardPackObject.SetActive(true);
        }

        public void HidePackObject()
        {
            CardPackObject.SetActive(false);
        }

        /// <summary>
        /// Also turns off the see button and the seen and pack markers, so no state indicator stays
        /// visible on the seat.
        /// </summary>
        public void HideState()
        {
            StateObject.SetActive(false);
            SeeCardButton.gameObject.SetActive(false);
            CardSeenObject.gameObject.SetActive(false);
            CardPackObject.gameObject.SetActive(false);
        }

        public void ShowHammer()
        {
            HammerObject.SetActive(true);
        }

        public void HideHammer()
        {
            HammerObject.SetActive(false);
        }

        public void ShowWaveView()
        {
            WaveView.gameObject.SetActive(true);
        }

        public void HideWaveView()
        {
            WaveView.gameObject.SetActive(false);
        }

        public void ShowWinnerTextImage()
        {
            TextW.SetActive(true);
            TextI.SetActive(true);
            TextN1.SetActive(true);
            TextN2.SetActive(true);
            TextE.SetActive(true);
            TextR.SetActive(true);
        }

        public void HideWinnerTextImage()
        {
            TextW.SetActive(false);
            TextI.SetActive(false);
            TextN1.SetActive(false);
            TextN2.SetActive(false);
            TextE.SetActive(false);
            TextR.SetActive(false);
        }

        public void ShowWinnerWheal()
        {
            WinnerWheal.Show();
        }

        public void HideWinnerWheal()
        {
            WinnerWheal.Hide();
        }

        public void ShowPlayerScore()
        {
            PlayerScore.gameObject.SetActive(true);
        }

        public void HidePlayerScore()
        {
            PlayerScore.gameObject.SetActive(false);
        }

        /// <summary>
        /// Loads a player model into the seat. The score shown is the score from before the latest
        /// change. For example, Score "1500.75" with Difference "200" gives 1300.75; its text is
        /// split at '.', leaving 1300. A negative value such as -12.5 becomes -12. An empty
        /// Difference is first written back into the model as "0".
        /// </summary>
        public void SetData(PlayerDataModel PlayerData)
        {
            this.PlayerData = PlayerData;

            decimal score = Convert.ToDecimal(PlayerData.Score);
            if (string.IsNullOrEmpty(PlayerData.Difference))
            {
                PlayerData.Difference = "0";
            }

            var Difference = Convert.ToDecimal(PlayerData.Difference);

            var previousScore = score - Difference;

            string[] AmountValue = previousScore.ToString().Split('.');
            string decimalValue = AmountValue[0];
            previousScore = Convert.ToDecimal(decimalValue);

            PlayerName.text = PlayerData.UserName;
            PlayerScore.text = CommonUtils.getCoinsInWord(previousScore);
            Name = PlayerData.UserName;
            Chips = previousScore;
            Hammers = Convert.ToInt64(PlayerData.Hammer);
            // The avatar loads in a coroutine, so PlayerImage keeps its current sprite until the
            // download finishes.
            StartCoroutine(CommonUtils.SetImageFromURL(this, PlayerData.ProfilePicUrl, PlayerImage));
        }

        public void SetName(String Name)
        {
            PlayerName.text = Name;
            this.Name = Name;
        }

        public void HideShowView()
        {
            ShowView.SetActive(false);
        }

        public void ShowShowView()
        {
            ShowView.SetActive(true);
        }

        /// <summary>
        /// Virtual so subclasses can add behaviour. The base version sets the field and the
        /// formatted label together, so the two match.
        /// </summary>
        public virtual void SetScore(decimal Score)
        {
            this.Chips = Score;
            PlayerScore.text = CommonUtils.getCoinsInWord(Score);
        }

        public virtual void SetHammers(long Hammers)
        {
            this.Hammers = Hammers;
        }

        public long GetHammers()
        {
            return Hammers;
        }

        public decimal GetScore()
        {
            return Chips;
        }

        /// <summary>
        /// Keeps the IsDealer flag and the dealer icon's visibility the same.
        /// </summary>
        public void SetDealer(bool IsDealer)
        {
            this.IsDealer = IsDealer;
            if (IsDealer)
            {
                DealerImage.gameObject.SetActive(true);
            }
            else
            {
                DealerImage.gameObject.SetActive(false);
            }
        }

        public virtual void SetCards(Card[] Cards)
        {
            this.Cards = Cards;
        }

        public virtual void SetFinalCards(Card[] FinalCards)
        {
            this.FinalCards = FinalCards;
        }

        public void ToggleShowCardsButton(bool Show)
        {
            SeeCardButton.gameObject.SetActive(Show);
        }

        public void ToggleCardSeenObject(bool Show)
        {
            CardSeenObject.gameObject.SetActive(Show);
        }

        public void ToggleCardPackObject(bool Show)
        {
            CardPackObject.gameObject.SetActive(Show);
        }

        /// <summary>
        /// A Card1Position still equal to the default zero vector is taken to mean nothing has been
        /// recorded. In that case this call stores the current local positions and scales of all
        /// three cards. After that, each call puts the cards back to what was stored, which undoes
        /// moves made by MoveCard and Move.
        /// </summary>
        public void ResetCardPositions()
        {
            if (Card1Position.x == 0 && Card1Position.y == 0 && Card1Position.z == 0)
            {
                Card1Position = Card1.transform.localPosition;
                Card2Position = Card2.transform.localPosition;
                Card3Position = Card3.transform.localPosition;
                Card1Scale = Card1.transform.localScale;
                Card2Scale = Card2.transform.localScale;
                Card3Scale = Card3.transform.localScale;
            }
            else
            {
                Card1.transform.localPosition = Card1Position;
                Card2.transform.localPosition = Card2Position;
                Card3.transform.localPosition = Card3Position;
                Card1.transform.localScale = Card1Scale;
                Card2.transform.localScale = Card2Scale;
                Card3.transform.localScale = Card3Scale;
            }
        }

        /// <summary>
        /// Turns all three cards face down with the playcard sprite, then returns them to their
        /// recorded layout.
        /// </summary>
        public void ResetCardImages()
        {
            Sprite CardBack = Resources.Load<Sprite>("playcard");
            Card1.sprite = CardBack;
            Card2.sprite = CardBack;
            Card3.sprite = CardBack;
            ResetCardPositions();
        }

        public void ResetPlayerImage()
        {
            // The null check covers calls made before Start has captured the default sprite.
            if (DefaultPlayerSprite != null)
            {
                PlayerImage.sprite = DefaultPlayerSprite;
            }
        }

        // Method used to start new Card Animation
        public IEnumerator MoveCard(int index)
        {
            Image AnimCard = null;
            switch (index)
            {
                case 0:
                    AnimCard = Card1;
                    ShowCard1();
                    break;
                case 1:
                    AnimCard = Card2;
                    ShowCard2();
                    break;
                case 2:
                    AnimCard = Card3;
                    ShowCard3();
                    break;
            }

            Vector3 Source = CardSource.transform.position;
            Vector3 Dest = AnimCard.transform.position;

            AnimCard.transform.position = Source;
            float StartTime = Time.time;
            while (true)
            {
                AnimCard.transform.position =
                    Vector3.MoveTowards(AnimCard.transform.position, Dest, Time.deltaTime * 2500);
                if (Math.Abs(AnimCard.transform.position.x - Dest.x) <= 2)
                {
                    if (Math.Abs(AnimCard.transform.position.y - Dest.y) <= 2)
                    {
                        AnimCard.transform.position = Dest;
                        break;
                    }
                }

                yield return null;
            }
        }

        public void PlayWinnerTextAnim()
        {
            ShowWinnerTextImage();
            Vector3 scale = new Vector3(1, 1, 1);
            TextW.transform.localScale = scale;
            TextI.transform.localScale = scale;
            TextN1.transform.localScale = scale;
            TextN2.transform.localScale = scale;
            TextE.transform.localScale = scale;
            TextR.transform.localScale = scale;

            StartCoroutine(ScaleWinner(0.2f, TextR));
            StartCoroutine(ScaleWinner(0.4f, TextE));
            StartCoroutine(ScaleWinner(0.6f, TextN1));
            StartCoroutine(ScaleWinner(0.8f, TextN2));
            StartCoroutine(ScaleWinner(1.0f, TextI));
            StartCoroutine(ScaleWinner(1.2f, TextW));

        }

        /// <summary>
        /// After the delay, grows the object's scale on all axes by 150 units per second until the
        /// y scale reaches 110. From a scale of 1 that takes about 109/150 ≈ 0.73 s.
        /// </summary>
        private IEnumerator ScaleWinner(float WTime, GameObject gobj)
        {
            yield return new WaitForSeconds(WTime);
            float timer = 0.0f;
                while (110 > gobj.transform.localScale.y)
                {
                    gobj.SetActive(true);
                    timer += Time.deltaTime;
                    gobj.transform.localScale += new Vector3(1, 1, 1) * Time.deltaTime*150;
                    yield return null;
                }
        }

        // Method used to start new Card Animation
        public IEnumerator Move()
        {
            Debug.Log("PlayerControllerMovePhotonID " + PhotonID);
            ShowCardsPanel();
            Vector3 Source = CardSource.transform.position;
            List<Image> Cards = new List<Image>() { Card1, Card2, Card3 };
            List<Vector3> Dest = new List<Vector3>();
            foreach (Image card in Cards)
            {
                Dest.Add(card.transform.position);
            }

            foreach (Image card in Cards)
            {
                card.transform.position = Source;
                card.transform.eulerAngles = new Vector3(0, 0, 180);
            }

            for (int i = 0; i < Cards.Count; i++)
            {
                float StartTime = Time.time;
                while (true)
                {
                    float t = Time.time - StartTime;
                    double TimeValue = Math.Round(t, 1);
                    // Lerp clamps its factor, so a card reaches its target once t*1.6 ≥ 1, that is
                    // after 0.625 s. The equality test then ends the loop; the rounded-time test
                    // is a second way out, when t rounds to 1.0.
                    Cards[i].transform.position = Vector3.Lerp(Source, Dest[i], t * 1.6f);
                    Quaternion newRotation = Quaternion.AngleAxis(0, Vector3.forward);
                    // The allowed turn grows with elapsed time (t*30 degrees per frame), so the
                    // card starts to straighten slowly and then faster. When the card arrives, the
                    // angle is forced to zero.
                    Cards[i].transform.rotation =
                        Quaternion.RotateTowards(Cards[i].transform.rotation, newRotation, t * 30);

                    if (Cards[i].transform.position == Dest[i] || TimeValue == 1)
                    {
                        Cards[i].transform.position = Dest[i];
                        Cards[i].transform.eulerAngles = new Vector3(0, 0, 0);
                        break;
                    }

                    yield return null;
                }

                yield return null;
            }
        }

        public void HideChaalView()
        {
            ChaalView.SetActive(false);
        }

        public void ShowChaalView()
        {
            ChaalView.SetActive(true);
        }

        /// <summary>
        /// Flies a new chip marker showing value from ChaalViewIntialPosition toward ChaalViewDest
        /// at 700 units per second. The marker is a clone of ChaalViewPrefab parented to the
        /// CoinPanel object, and it stays where it stops instead of snapping onto the target.
        /// ChaalView then refers to this newest clone.
        /// </summary>
        public IEnumerator MoveChaalView(decimal value)
        {
            Vector3 DestPosition = (ChaalViewDest.transform.position);
            Vector3 SourcePosition = ChaalViewIntialPosition.position;
            ChaalViewValue.text = "" + CommonUtils.getCoinsInWord(value);
            ChaalView = Instantiate(ChaalViewPrefab);
            ChaalView.transform.SetParent(GameObject.Find("CoinPanel").transform, false);
            ShowChaalView();
            ChaalView.transform.position = SourcePosition;
            float StartTime = Time.time;
            while (true)
            {
                ChaalView.transform.position =
                    Vector3.MoveTowards(ChaalView.transform.position, DestPosition, Time.deltaTime * 700);
                if (Math.Abs(ChaalView.transform.position.x - DestPosition.x) <= 2)
                {
                    if (Math.Abs(ChaalView.transform.position.y - DestPosition.y) <= 2)
                    {
                        break;
                    }
                }

                yield return null;
            }

            // Keeps only the last seven children of CoinPanel. Destroy takes effect at the end of
            // the frame, so indices do not shift during the loop. For example, with 10 children, c
            // runs 0 to 2 and removes the three oldest.
            for (int c = 0; c < GameObject.Find("CoinPanel").transform.childCount - 7; c++)
            {
                Destroy(GameObject.Find("CoinPanel").transform.GetChild(c).gameObject);
            }
        }

        /// <summary>
        /// Slides ShowView to DestShowView at 1000 units per second and snaps it there. After one
        /// more frame it hides ShowView and puts it back at its starting position, so the next call
        /// starts from the same place.
        /// </summary>
        public IEnumerator ShowViewAnim(GameObject DestShowView)
        {
            Vector3 Dest = DestShowView.transform.position;
            Vector3 Source = ShowView.transform.position;
            ShowShowView();
            while (true)
            {
                ShowView.transform.position =
                    Vector3.MoveTowards(ShowView.transform.position, Dest, Time.deltaTime * 1000);
                if (Math.Abs(ShowView.transform.position.x - Dest.x) <= 2)
                {
                    if (Math.Abs(ShowView.transform.position.y - Dest.y) <= 2)
                    {
                        ShowView.transform.position = Dest;
                        break;
                    }
                }

                yield return null;
            }
            yield return null;
            HideShowView();
            ShowView.transform.position = Source;
        }

        /// <summary>
        /// Runs until stopped from outside, shaking the name plate sideways one unit every 0.01 s.
        /// Starting from 0, the offset climbs until it passes 8 (at 9), then falls to -8, then
        /// climbs again, so the plate swings between about +9 and -8.
        /// </summary>
        public IEnumerator NamePlateMove()
        {
            var imgNamePlate = NamePlateImage;
            float xChangeValues = 1;
            var transPixel = 8;
            float incCount = 0;
            bool right = true;
            while (true)
            {
                if (right)
                {
                    imgNamePlate.transform.Translate(xChangeValues, 0, 0);
                    incCount = incCount + xChangeValues;
                    if (incCount > transPixel)
                    {
                        right = false;
                    }
                }
                else
                {
                    imgNamePlate.transform.Translate(-xChangeValues, 0, 0);
                    incCount = incCount - xChangeValues;
                    if (incCount <= -transPixel)
                    {
                        right = true;
                    }
                }
                yield return new WaitForSeconds(0.01f);
            }
        }

        /// <summary>
        /// Runs until stopped from outside. Each cycle turns the background 15 degrees per step
        /// toward negative z until incCount reaches 80 (6 steps, -90 degrees). It then turns back
        /// 15 degrees per step until incCount reaches -60 (10 steps, net +60). Four more timed -15
        /// steps bring the total back to zero, followed by a 0.3 s pause. ResetBackgroundImage
        /// restores the start angles if the loop is stopped mid-cycle.
        /// </summary>
        public IEnumerator DaigonalRotateAnimation()
        {
            var imgDiagonal = BackgroundImage;
            var angle = 15;

            float incCount = 0;
            var rotateAngle = 80;
            bool right = true;
            while (true)
            {
                if (right)
                {
                    imgDiagonal.transform.Rotate(0, 0, -angle);
                    incCount = incCount + angle;
                    if (incCount >= rotateAngle)
                    {
                        right = false;
                    }

                    yield return new WaitForSeconds(0.0001f);

                }
                else
                {
                    imgDiagonal.transform.Rotate(0, 0, angle);
                    incCount = incCount - angle;
                    if (incCount <= -(angle * 4))
                    {
                        yield return new WaitForSeconds(0.01f);
                        imgDiagonal.transform.Rotate(0, 0, -angle);
                        yield return new WaitForSeconds(0.05f);
                        imgDiagonal.transform.Rotate(0, 0, -angle);
                        yield return new WaitForSeconds(0.05f);
                        imgDiagonal.transform.Rotate(0, 0, -angle);
                        yield return new WaitForSeconds(0.05f);
                        imgDiagonal.transform.Rotate(0, 0,  -angle);

                        incCount = 0;
                        right = true;
                        yield return new WaitForSeconds(0.3f);

                    }
                    else
                    {
                        yield return new WaitForSeconds(0.0001f);
                    }
                }
                imgDiagonal.transform.Rotate(0, 0, 0);
            }
        }


        // Method used to start Wavy Timer
        public IEnumerator RunWaveAnim(float ElapsedTimeValue = 0f)
        {
            float ElapsedTime = ElapsedTimeValue;
            WaveView.color = Green;
            bool IsVibrate = false;
            var warningTimeStart = 0.0f;
            while (true)
            {
                ElapsedTime++;
                float Scale = 0.033333335f * ElapsedTime;
                WaveView.fillAmount = 1.0f - Scale;
                // From step 21 the ring turns red and Vibrate fires once. After that
                // TimeRunningOut fires on every step from 22 on, since each step adds a full unit
                // to diffTime.
                if (Math.Round(ElapsedTime, 0) >= Math.Round(21.0, 0))
                {
                    WaveView.color = Red;
                    if (!IsVibrate)
                    {
                        warningTimeStart = ElapsedTime;
                        Vibrate();
                        IsVibrate = true;
                    }
                    var diffTime = ElapsedTime - warningTimeStart;
                    if (diffTime >= 1)
                    {
                        TimeRunningOut();
                        warningTimeStart = ElapsedTime;
                    }
                }

                // At 30 steps the ring is empty and the loop ends. A resume value of 30 or more
                // still runs one step before ending. WAVE_ANIM_END is then posted.
                if (ElapsedTime >= 30)
                {
                    break;
                }

                yield return new WaitForSeconds(1);
            }

            this.PostNotification(WAVE_ANIM_END);
        }

        /// <summary>
        /// Hook called once when the countdown turns red; the base version does nothing, so
        /// subclasses supply the behaviour.
        /// </summary>
        public virtual void Vibrate()
        {

        }

        /// <summary>
        /// Hook called on each countdown step after the first warning step; empty in the base
        /// class.
        /// </summary>
        public virtual void TimeRunningOut()
        {
        }

        /// <summary>
        /// Marks the seat as having seen its cards: shows the seen marker, sets ChaalType to the
        /// seen value and plays the Seen State animation. The joker variant below does exactly the
        /// same in the base class.
        /// </summary>
        public virtual void SeeCard()
        {
            ShowCardsSeenObject();
            ChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
            StartSeenCardAnimation();
        }

        public virtual void SeeCardJoker()
        {
            ShowCardsSeenObject();
            ChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
            StartSeenCardAnimation();
        }

        /// <summary>
        /// The sparkle animator is enabled here and disabled again by HideStarAnim, so each call
        /// replays the sparkle state from a stopped animator.
        /// </summary>
        public void PlayStarAnim()
        {
            Animator anim = WinnerSparkleImage.GetComponent<Animator>();
            anim.enabled = true;
            WinnerSparkleImage.SetActive(true);
            anim.Play("sparkle");
        }

        public void HideStarAnim()
        {
            Animator anim = WinnerSparkleImage.GetComponent<Animator>();
            anim.enabled = false;
            WinnerSparkleImage.SetActive(false);
        }

        public void ShowWhiteWinnerImage()
        {
            WinnerWhiteStarImage.SetActive(true);
        }

        public void HideWhiteWinnerImage()
        {
            WinnerWhiteStarImage.SetActive(false);
        }

        public void ShowDropChips()
        {
            DropChips.SetActive(true);
        }

        public void HideDropChips()
        {
            DropChips.SetActive(false);
        }

        /// <summary>
        /// Plays StarSprites as a flipbook, one sprite per frame, then hides the image.
        /// </summary>
        public IEnumerator PlayWhiteWinnerAnim()
        {
            ShowWhiteWinnerImage();
            foreach (var Sprite in StarSprites)
            {
                WinnerWhiteStarImage.GetComponent<Image>().sprite = Sprite;
                yield return null;
            }

            HideWhiteWinnerImage();
        }

        /// <summary>
        /// Plays DropChipsSprite as a flipbook at 0.05 s per sprite, so ten sprites take about half
        /// a second, then hides the object.
        /// </summary>
        public IEnumerator PlayDropChips()
        {
            ShowDropChips();
            foreach (var Sprite in DropChipsSprite)
            {
                DropChips.GetComponent<Image>().sprite = Sprite;
                yield return new WaitForSeconds(0.05f);
            }

            HideDropChips();
        }


        /// <summary>
        /// Ripple highlight lasting about three seconds. The three images start staggered: extra
        /// scale of 0, 0.2 and 0.4, and opacity reduced by 0, 0.3 and 0.6, with the first forced
        /// fully opaque.
        /// </summary>
        public IEnumerator playerHighlightAnimation(Image blinkImg1, Image blinkImg2, Image blinkImg3)
        {
            ShowBlinkPanel();
            Image[] arrImgFrame = { blinkImg1, blinkImg2, blinkImg3 };
            for (int i = 0; i < arrImgFrame.Length; i++)
            {
                Image img = arrImgFrame[i];
                Vector3 curScale = img.transform.localScale;
                if (i == 0)
                {
                    img.transform.localScale = curScale;
                    Color col = img.color;
                    col.a = 1;
                    img.color = col;
                }
                else if (i == 1)
                {
                    img.transform.localScale = new Vector3(curScale.x + 0.2f, curScale.y + 0.2f, curScale.z + 0.2f);
                    Color col = img.color;
                    col.a = col.a - 0.3f;
                    img.color = col;
                }
                else if (i == 2)
                {
                    img.transform.localScale = new Vector3(curScale.x + .4f, curScale.y + 0.4f, curScale.z + 0.4f);
                    Color col = img.color;
                    col.a = col.a - 0.6f;
                    img.color = col;
                }
            }

            var elapseTime = 0f;
            var start_time = Time.time;
            while (elapseTime <= 3)
            {
                elapseTime += Time.deltaTime;
                float elapsedTime = Time.time - start_time;
                // Every 0.02 s each image grows by 0.03 and fades by 0.05. From scale 1 it reaches
                // 1.6 after about 20 ticks, with opacity near zero. At that point it jumps back to
                // scale 1 at full opacity, so the rings keep rippling outward.
                if (elapsedTime >= 0.02)
                {
                    start_time = Time.time;
                    for (int i = 0; i < arrImgFrame.Length; i++)
                    {
                        Image img = arrImgFrame[i];
                        Vector3 curScale = img.transform.localScale;

                        if (curScale.x >= 1.6)
                        {
                            img.transform.localScale = new Vector3(1, 1, 1);
                            Color col = img.color;
                            col.a = 1f;
                            img.color = col;
                        }
                        else
                        {
                            img.transform.localScale = new Vector3(curScale.x + 0.03f, curScale.y + 0.03f, curScale.z + 0.03f);
                            Color col = img.color;
                            col.a = col.a - 0.05f;
                            img.color = col;
                        }
                    }

                }
                yield return null;
            }
            HideBlinkPanel();
        }

        /// <summary>
        /// Copies the game-state fields into a PlayerControllerRecord; the view and FinalCards are
        /// not included. Chips is stored as a string. Cards is an array, so the record shares the
        /// same array instance rather than getting a separate copy.
        /// </summary>
        public PlayerControllerRecord SerlializePlayer()
        {
            PlayerControllerRecord Record = new PlayerControllerRecord();
            Record.PhotonID = PhotonID;
            Record.Name = Name;
            Record.Chips = Chips.ToString();
            Record.Hammers = Hammers;
            Record.IsLocalPlayer = IsLocalPlayer;
            Record.GlobalPosition = GlobalPosition;
            Record.LocalPosition = LocalPosition;
            Record.IsDealer = IsDealer;
            Record.ChaalType = ChaalType;
            Record.PlayerType = PlayerType;
            Record.Cards = Cards;
            Record.PreviousChaal = PreviousChaal;
            Record.IsBot = IsBot;
            Record.PlayerData = PlayerData;
            return Record;
        }

        /// <summary>
        /// Mirrors SerlializePlayer, parsing Chips back from its string, then redraws the seat
        /// through RestoreView. FinalCards and CardShowRunning keep whatever values they had
        /// before.
        /// </summary>
        public void DeSerializePlayer(PlayerControllerRecord Record)
        {
            PhotonID = Record.PhotonID;
            Chips = Convert.ToDecimal(Record.Chips);
            Name = Record.Name;
            Hammers = Record.Hammers;
            IsLocalPlayer = Record.IsLocalPlayer;
            GlobalPosition = Record.GlobalPosition;
            LocalPosition = Record.LocalPosition;
            IsDealer = Record.IsDealer;
            ChaalType = Record.ChaalType;
            PlayerType = Record.PlayerType;
            Cards = Record.Cards;
            PreviousChaal = Record.PreviousChaal;
            IsBot = Record.IsBot;
            PlayerData = Record.PlayerData;
            RestoreView();
        }

        /// <summary>
        /// Rebuilds the seat from a UserData. An actor PlayerType of "D" makes the seat the dealer.
        /// Cards and FinalCards are replaced only when the incoming values are not null. The score
        /// is reduced by Difference and cut at the decimal point, as in SetData. Hammer is
        /// converted with ToInt32 before being stored in the long field.
        /// </summary>
        public void RestorePlayer(UserData User)
        {
            PhotonID = User.ActorNr;
            GlobalPosition = User.Position;

            if (User.ActorDetail.PlayerType.Equals("D"))
            {
                IsDealer = true;
            }
            else
            {
                IsDealer = false;
            }


            if (User.Cards != null)
            {
                Cards = User.Cards.ToArray();
            }

            if (User.FinalCards != null)
            {
                FinalCards = User.FinalCards;
            }



            SetDealer(IsDealer);
            var score = Convert.ToDecimal(User.Score);
            User.Difference = User.Difference;
            var Difference = Convert.ToDecimal(User.Difference);
            var previousScore = score - Difference;
            string[] AmountValue = previousScore.ToString().Split('.');
            string decimalValue = AmountValue[0];
            previousScore = Convert.ToDecimal(decimalValue);

            SetScore(previousScore);
            SetHammers(Convert.ToInt32(User.Hammer));

            // Only the states Active, Pack and InActive change the view. An active local player
            // who has seen the cards gets the faces shown; an active local player who has not gets
            // the see button; other seats only get the seen marker. Pack and InActive call
            // DeActiveState on a DisabledState component, which must be on this object.
            if (User.ActorDetail.PlayerState.Equals("Active"))
            {
                ShowCardsPanel();
                ShowState();
                if (User.ActorDetail.IsCardSeen)
                {
                    if (this is MyPlayerController)
                    {
                        HideSeeCardsButton();
                        ChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
                        ShowCardsValues();
                    }
                    else
                    {
                        ShowCardsSeenObject();
                        ChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
                    }
                }
                else
                {
                    if (this is MyPlayerController)
                    {
                        ShowSeeCardsButton();
                    }
                }
            }
            else if (User.ActorDetail.PlayerState.Equals("Pack"))
            {
                ShowCardsPanel();
                ShowState();
                ShowPackObject();
                GetComponent<DisabledState>().DeActiveState();
            }
            else if (User.ActorDetail.PlayerState.Equals("InActive"))
            {
                ShowCardsPanel();
                GetComponent<DisabledState>().DeActiveState();
            }

            // The avatar URL is read from the PlayerData field, not from User, so PlayerData must
            // already be set by SetData or DeSerializePlayer.
            StartCoroutine(CommonUtils.SetImageFromURL(this, PlayerData.ProfilePicUrl, PlayerImage));
        }

        /// <summary>
        /// Redraws the seat from the fields restored by DeSerializePlayer: the score label, the
        /// name, the seen marker, and the pack or guest disabled state. A seat that is both seen
        /// and packed shows both markers.
        /// </summary>
        private void RestoreView()
        {
            Debug.Log("Actual Score!!!!!!!!!!!!!!!!!!!!!!!!!!= " + Chips);
            PlayerScore.text = CommonUtils.getCoinsInWord(Chips);
            PlayerName.text = Name;

            if (ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN)
            {
                ShowCardsSeenObject();
            }

            if (PlayerType == (int)PlayerTypeEnum.PACK)
            {
                ShowPackObject();
                GetComponent<DisabledState>().DeActiveState();

            }
            else if (PlayerType == (int)PlayerTypeEnum.GUEST)
            {
                GetComponent<DisabledState>().DeActiveState();
            }

            StartCoroutine(CommonUtils.SetImageFromURL(this, PlayerData.ProfilePicUrl, PlayerImage));
        }
    }
}
