/*
 * Runs one client's side of a networked Teen Patti table on Photon, as a state machine. Seat
 * changes are driven by server events arriving in OnPhotonEvent and by RPCs that every client, the
 * sender included, runs. Start connects and joins or creates a room. Server events then deal
 * seats, cards and turns. The local player's moves go out as PhotonTargets.All RPCs, so all
 * clients animate the same move through their current turn state. Once that animation completes,
 * the acting client reports the move to the server with RaiseEvent. The Game model,
 * PlayerContainer seat mapping and the RPCEnabled, InBackground and PlayerState flags are shared
 * by all of these paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using ExitGames.Client.Photon;
using LitJson;
using JsonData;
using model;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JsonWriter = Pathfinding.Serialization.JsonFx.JsonWriter;
using JsonReader = Pathfinding.Serialization.JsonFx.JsonReader;


namespace AssemblyCSharp
{
    /// <summary>
    /// A StateMachine whose current State decides how each RPC and event is handled. It registers
    /// with PhotonManager for connection and room callbacks through the IPhotonCallbacks interface.
    /// </summary>
    public class TeenPattiController : StateMachine, IPhotonCallbacks
    {
        /// <summary>
        /// When set, Start runs the offline Test setup instead of attaching to PhotonManager and
        /// joining a room.
        /// </summary>
        public bool TEST;
        public TableController TableController;
        public MyPlayerController PlayerController0;
        public PlayerController PlayerController1;
        public PlayerController PlayerController2;
        public PlayerController PlayerController3;
        public PlayerController PlayerController4;
        public PlayerController PlayerController5;
        public PlayerController PlayerController6;
        /// <summary>
        /// Filled in Awake in seat order 0 to 6, so a controller's index in this list is its global
        /// seat number inside PlayerContainer.
        /// </summary>
        public List<PlayerController> AvailablePlayers;

        public PlayerContainer PlayerContainer;
        /// <summary>
        /// Shared table model holding limits, turn position, dealer, winner and side-show or hammer
        /// positions. The event handlers write it and the states read it.
        /// </summary>
        public TeenPattiGame Game;
        [HideInInspector]
        public GameType GameType;
        /// <summary>
        /// Reset together with Bots each time StartGame begins a new search.
        /// </summary>
        [HideInInspector]
        public bool BotsReady;

        /// <summary>
        /// Gates the chaal-amount view updates in TURN_EVENT. It is set to "Active" by
        /// NORMAL_PLAYER_START, to "InActive" by PACK_EVENT, and copied from the payload by
        /// GUEST_PLAYER_START.
        /// </summary>
        private string PlayerState = "Active";
        /// <summary>
        /// Keyed by an int and cleared in StartGame.
        /// </summary>
        [HideInInspector]
        public Dictionary<int, PlayerDataModel> Bots = new Dictionary<int, PlayerDataModel>();
        /// <summary>
        /// Assigned only in Start when TEST is off. JoinGame and its callbacks depend on it being
        /// set.
        /// </summary>
        private PhotonManager PhotonInstance;
        /// <summary>
        /// Stays false until a NORMAL_PLAYER_START or GUEST_PLAYER_START_NEW event arrives. Until
        /// then OnPhotonEvent processes only the table-rules block.
        /// </summary>
        private bool RPCEnabled;
        /// <summary>
        /// True while the app is paused with other players in the room. OnPhotonEvent then drops
        /// every event except FOREGROUND_PLAYER, which clears it.
        /// </summary>
        private bool InBackground;
		public EventMessagePopup EventMessagePopup;
        public Text TestEventText;



     

        #region MONO_BEHAVIOR

        /// <summary>
        /// Each registration here has a matching removal in OnDisable. Keep the six pairs in step,
        /// or handlers stay attached to a disabled object or never fire.
        /// </summary>
        private void OnEnable()
        {

              
            // The winner notification is named after CardCompareState; its handler turns the
            // result into a ShowWinnerRpc for all clients.
            this.AddObserver(ExitLobby, "MenuPopup.Exit_Lobby");
            this.AddObserver(WinnerDeclaredEvent, "CardCompareState:WinnerDeclatedEvent");
            this.AddObserver(CardSeeEvent, "PlayerController.CardSee");
            this.AddObserver(SendMessageButoonClick, ChatPopup.SEND_MESSAGE);
            this.AddObserver(SwitchTable, "MenuPopup.Switch_Table");
            this.AddObserver(UpdateUserprofileData, "UpdateUserData");

            // register a callback to handle incoming events
            PhotonNetwork.OnEventCall += this.OnPhotonEvent;
            Debug.Log("callllllll");
        }

    

      

        /// <summary>
        /// Mirrors OnEnable exactly, including removing the OnPhotonEvent handler, so a disabled
        /// controller receives no events.
        /// </summary>
        private void OnDisable()
        {
            this.RemoveObserver(ExitLobby, "MenuPopup.Exit_Lobby");
            this.RemoveObserver(WinnerDeclaredEvent, "CardCompareState:WinnerDeclatedEvent");
            this.RemoveObserver(CardSeeEvent, "PlayerController.CardSee");
            this.RemoveObserver(SendMessageButoonClick, ChatPopup.SEND_MESSAGE);
            this.RemoveObserver(SwitchTable, "MenuPopup.Switch_Table");
            this.RemoveObserver(UpdateUserprofileData, "UpdateUserData");


            PhotonNetwork.OnEventCall -= this.OnPhotonEvent;
        }

        /// <summary>
        /// Builds the Game model and the seat container before Start runs. The game type is copied
        /// only when a GameController instance exists; otherwise it keeps its default.
        /// </summary>
        private void Awake()
        {
            Game = new TeenPattiGame();

            if (GameController.Instance != null)
            {
                this.GameType = GameController.Instance.TypeOfGame;
            }

            // The order of additions fixes the global seat numbers: PlayerController0, the
            // MyPlayerController, is index 0 and PlayerController6 is index 6.
            AvailablePlayers = new List<PlayerController>();
            AvailablePlayers.Add(PlayerController0);
            AvailablePlayers.Add(PlayerController1);
            AvailablePlayers.Add(PlayerController2);
            AvailablePlayers.Add(PlayerController3);
            AvailablePlayers.Add(PlayerController4);
            AvailablePlayers.Add(PlayerController5);
            AvailablePlayers.Add(PlayerController6);

            PlayerContainer = new PlayerContainer(AvailablePlayers);
        }

        /// <summary>
        /// TEST selects the offline path. Otherwise the controller attaches itself as
        /// PhotonManager's callback target before StartGame, so the join callbacks reach it.
        /// </summary>
        private void Start()
        {

            if (TEST)
            {
                Test();
            }
            else
            {
                // Must happen before StartGame, because JoinGame calls into PhotonInstance.
                PhotonInstance = PhotonManager.Instance;
                PhotonInstance.Attach(this);

                StartGame();
            }
        }

        /// <summary>
        /// Coroutine that counts seconds. At second 25 it marks the client as backgrounded and
        /// raises the background event. After 30 iterations it raises the foreground event, but
        /// InBackground itself stays true.
        /// </summary>
        public IEnumerator TestRoutine()
        {

            for (int i = 0; i < 30; i++)
            {
                yield return new WaitForSeconds(1);
                Debug.Log(i.ToString());
                if (i == 25)
                {
                    InBackground = true;
                    SendBackgroundEvent(true);
                }
            }
            SendBackgroundEvent(false);

        }

        /// <summary>
        /// Paused with one player in the room: leave and return to the chooser scene. Paused with
        /// others: keep the seat and announce it. Resumed: announce foreground only, because
        /// InBackground is cleared by the FOREGROUND_PLAYER event rather than here.
        /// </summary>
        private void OnApplicationPause(bool IsPause)
        {

            if (IsPause)
            {

                // With PlayersCount 1 only this client is in the room, so leaving loses nothing;
                // with 3 the seat is kept and marked as backgrounded.
                int PlayersCount = PhotonNetwork.playerList.Length;
                if (PlayersCount == 1)
                {

                    PhotonNetwork.LeaveRoom(true);
                    SceneManager.LoadScene("choose_scene");
                }
                else
                {

                    // Set before the event is raised, so any event that arrives from now on, other
                    // than FOREGROUND_PLAYER, is dropped by OnPhotonEvent.
                    InBackground = true;
                    SendBackgroundEvent(true);
                }



                // Pushes the queued leave or background event out immediately, since the app is
                // about to be suspended and the normal send loop may not run.
                PhotonNetwork.networkingPeer.SendOutgoingCommands();
            }
            else
            {

                // Tells the room this player is back. Gameplay events stay ignored until the
                // server answers with FOREGROUND_PLAYER.
                SendBackgroundEvent(false);
            }
        }


        #endregion

        #region PRIVATE_METHOD

        /// <summary>
        /// Stores the user in Photon first, then tries a random room. Creating a room happens only
        /// after RandomRoomJoinFailed calls JoinGame(true).
        /// </summary>
        public void JoinGame()
        {
            PhotonUtils.SaveUserInPhoton();
            JoinGame(false);
        }

        /// <summary>
        /// Picks table limits and a table name from the cached common data for the current game
        /// type, then creates or joins a room, and only while connected. Requires adminshare to
        /// have at least one entry. Requires tablerules to have at least two entries for open
        /// tables, or the indexing throws.
        /// </summary>
        private void JoinGame(bool CreateRoom)
        {

            JsonUtils.CommonUserDataPojo CommonData = PlayerConfig.GetCommonData();

            JsonUtils.TableInfo[] TableInfo = CommonData.tablerules;

            JsonUtils.Adminshare[] adminshare = CommonData.adminshare;


            // The first admin-share entry is always used, whatever the table type.
            string AdminShare = adminshare[0].AdminShare;

            string MaxBlind = "";
            string MaxChaal = "";
            string MaxPot = "";
            string BootAmount = "";
            string TableName = "";

            GameType gameType = GameController.Instance.TypeOfGame;

            // Normal tables read row 0 of the table rules and open tables read row 1.
            if (gameType == GameType.NORMAL_TABLE)
            {

                BootAmount = TableInfo[0].BootAmount;
                MaxBlind = TableInfo[0].MaxBlind;
                MaxChaal = TableInfo[0].MaxChaal;
                MaxPot = TableInfo[0].MaxPot;
                TableName = "normal_table11";
            }
            else if (gameType == GameType.OPEN_TABLE)
            {
                BootAmount = TableInfo[1].BootAmount;
                MaxBlind = TableInfo[1].MaxBlind;
                MaxChaal = TableInfo[1].MaxChaal;
                MaxPot = TableInfo[1].MaxPot;
                TableName = "open_table11";
            }
            else if (gameType == GameType.JOKER_TABLE)
            {
                // For this and the later types only the table name is set, so the boot, blind,
                // chaal and pot strings passed on stay empty.
                TableName = "joker_table11";
            }
            else if (gameType == GameType.MUFLIS_TABLE)
            {
                TableName = "muflis_table11";
            }
            else if (gameType == GameType.AK47_TABLE)
            {
                TableName = "ak47_table11";
            }
			else if (gameType == GameType.HUKUM)
			{
				TableName = "hukum_table11";
			}



            // CreateRoom is true only on the RandomRoomJoinFailed path. Either way, nothing
            // happens when PhotonInstance reports no connection.
            if (CreateRoom)
            {

                if (PhotonInstance.IsConnected())
                {

                    string UID = PlayerConfig.GetPlayerData().UserID;
                    // Room name is the user ID, an underscore and the local time formatted down to
                    // ten-thousandths of a second, which keeps names from one user distinct
                    // between attempts.
                    string GameName = UID + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff");

                    PhotonInstance.CreateAndJoinGame(TableName, GameName, BootAmount, AdminShare, MaxBlind, MaxChaal, MaxPot);
                }
            }
            else
            {
                if (PhotonInstance.IsConnected())
                {
                    // A failure here comes back through RandomRoomJoinFailed, which retries with
                    // CreateRoom set.
                    PhotonInstance.JoinRandomGame(TableName);
                }
            }

        }

        /// <summary>
        /// Called from RoomJoined. Puts the table into HiddenState to wait for the server's start
        /// event.
        /// </summary>
        public void StartTeenPatti()
        {

            ChangeState<HiddenState>();


        }

        /// <summary>
        /// Clears bot data, shows the searching message in HiddenState, and joins matchmaking for
        /// every type except private tables, which skip the join here.
        /// </summary>
        private void StartGame()
        {
            Bots.Clear();
            BotsReady = false;

            ChangeState<HiddenState>();
            ((HiddenState)CurrentState).SetWaitMessage("Searching new players...");

            // PRIVATE_TABLE leaves the client waiting in HiddenState without calling JoinGame.
            if (GameType != GameType.PRIVATE_TABLE)
            {
                JoinGame();
            }

        }

        /// <summary>
        /// Asks every client, this one included, to run StartTeenPattiRpc.
        /// </summary>
        public void StartGameMaster()
        {
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("StartTeenPattiRpc", PhotonTargets.All);
        }

        /// <summary>
        /// Broadcasts the winner's global position; each client then switches to WinnerState in
        /// ShowWinnerRpc.
        /// </summary>
        public void ShowWinner(int GlobalPosition)
        {

            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("ShowWinnerRpc", PhotonTargets.All, GlobalPosition);
        }

        /// <summary>
        /// The local player looked at their cards. The server gets a CARD_SEEN_EVENT with the user
        /// ID. All clients get the PlayerCardSee RPC with this player's global seat, found from
        /// local seat 0, which is always this device's player.
        /// </summary>
        private void CardSeeEvent(object sender, object args)
        {
            string UID = PlayerConfig.GetPlayerData().UserID;

            SendCardSeenEvent(UID);


            // Local seat 0 is this client's own player after SetOffset, so its global position is
            // what the other clients need.
            PlayerController MyPlayer = PlayerContainer.GetPlayerUsingLocal(0);
            int Position = PlayerContainer.GetPosUsingPlayer(MyPlayer);
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("PlayerCardSee", PhotonTargets.All, Position);
        }

        /// <summary>
        /// Same RPC as CardSeeEvent, but for a bot at the given global position, and without the
        /// server event.
        /// </summary>
        public void BotCardSeeEvent(int Position)
        {
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("PlayerCardSee", PhotonTargets.All, Position);
        }

        /// <summary>
        /// args must be the winning global position boxed as an int, or the cast throws.
        /// </summary>
        private void WinnerDeclaredEvent(object sender, object args)
        {
            int WinningPosition = (int)args;
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("ShowWinnerRpc", PhotonTargets.All, WinningPosition);
        }

        /// <summary>
        /// Leaves the room and loads the chooser scene. The kick, low-score and menu-exit paths all
        /// pass nulls here, which the method never reads.
        /// </summary>
        public void ExitLobby(object sender, object args)
        {
            PhotonNetwork.LeaveRoom(true);

            SceneManager.LoadScene("choose_scene");
        }

        /// <summary>
        /// Sends the chat text with this player's global seat. Each receiver converts the seat back
        /// to its own local seat in PlayerMessage.
        /// </summary>
        private void SendMessageButoonClick(object sender, object args)
        {
            string Message = (string)args;
            int PlayerID = PhotonNetwork.player.ID;

            PlayerController Player = PlayerContainer.GetPlayerUsingLocal(0);
            int Position = PlayerContainer.GetPosUsingPlayer(Player);


            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("PlayerMessage", PhotonTargets.All, Position, Message);
        }

        /// <summary>
        /// Leaves the current room if any, re-saves the user and shows the table-search message. No
        /// join is started here.
        /// </summary>
        private void SwitchTable(object sender, object args)
        {
            if (PhotonNetwork.room != null)
            {
                PhotonNetwork.LeaveRoom(true);
            }


            PhotonUtils.SaveUserInPhoton();
            ChangeState<HiddenState>();
            ((HiddenState)CurrentState).SetWaitMessage("Searching table...");
        }

        /// <summary>
        /// args must be a GetScorePojo. The points and hammers go both into the stored player data
        /// and onto this client's own player controller.
        /// </summary>
        private void UpdateUserprofileData(object sender, object args)
        {

          JsonUtils.GetScorePojo Score=(JsonUtils.GetScorePojo)args;


            PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
            PlayerData.Score = Score.Points;
             PlayerData.Hammer = Score.Hammer;

          PlayerController  PlayerController = PlayerContainer.GetMePlayer();
             Debug.Log("PlayerData!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + Convert.ToDecimal(Score.Points));
             PlayerController.SetScore(Convert.ToDecimal(Score.Points));

          PlayerController.SetHammers(Convert.ToInt64(Score.Hammer));

         

        }


        /// <summary>
        /// A chaal of zero or less is not sent; the turn UI is told the chaal limit was crossed
        /// instead. Otherwise the amount goes to all clients as a string and is parsed back with
        /// Convert.ToDecimal in PlayChaal.
        /// </summary>
        public void PlayChaalOnPlayers(decimal ChaalValue, int ChaalType)
        {
          
            if (ChaalValue <= 0)
            {
                NotificationExtensions.PostNotification(this, "MyTurn.ChallLimitCross");

            }
            else
            {
                PhotonView PhotonView = PhotonView.Get(this);
                // The RPC carries no seat; each receiver applies it to whoever Game says holds the
                // turn.
                PhotonView.RPC("PlayChaal", PhotonTargets.All, ChaalValue.ToString(), ChaalType);
            }

        }

        /// <summary>
        /// Broadcasts a show between two global positions; the current turn state on each client
        /// plays it in ShowPlayerRpc.
        /// </summary>
        public void ShowPlayer(decimal ChaalValue, int ChaalType, int FromPosition, int ToPosition)
        {
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("ShowPlayerRpc", PhotonTargets.All, ChaalValue.ToString(), ChaalType, FromPosition, ToPosition);
        }

        /// <summary>
        /// Broadcasts a side-show request. Each client records the positions and enters
        /// SideShowState once the animation ends.
        /// </summary>
        public void SideShowPlayer(decimal ChaalValue, int ChaalType, int FromPosition, int ToPosition)
        {

            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("SideShowPlayerRpc", PhotonTargets.All, ChaalValue.ToString(), ChaalType, FromPosition, ToPosition);
        }

        /// <summary>
        /// The accept and reject RPCs act only on clients that are in SideShowState when they
        /// arrive.
        /// </summary>
        public void AcceptSideShow()
        {
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("SideShowAcceptRpc", PhotonTargets.All);
        }

        /// <summary>
        /// Broadcasts a hammer between two global positions, handled by HammerPlayerRpc, which
        /// leads into HammerState.
        /// </summary>
        public void HammerPlayer(decimal ChaalValue, int ChaalType, int FromPosition, int ToPosition)
        {

            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("HammerPlayerRpc", PhotonTargets.All, ChaalValue.ToString(), ChaalType, FromPosition, ToPosition);
        }

        /// <summary>
        /// Delivered to HammerState.ShowWinner on clients whose current state is HammerState; other
        /// states ignore it.
        /// </summary>
        public void HammerWinner(int WinnerPosition)
        {

            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("HammerWinnerRpc", PhotonTargets.All, WinnerPosition);
        }


        /// <summary>
        /// Also called from SendChaalEvent when the side-show initiator's seat is of
        /// PlayerType.PLAYER1.
        /// </summary>
        public void RejectSideShow()
        {
            PhotonView PhotonView = PhotonView.Get(this);
            PhotonView.RPC("SideShowRejectRpc", PhotonTargets.All);
        }

        /// <summary>
        /// Maps a Photon actor number to its global seat and lets the active game state remove it.
        /// While hidden, no game state is active, so nothing happens.
        /// </summary>
        public void PlayerLeft(int PhotonPlayerID)
        {

            int PlayerPos = PlayerContainer.GetPosUsingID(PhotonPlayerID);

            State CurrentState = base.CurrentState;
            // Every state other than HiddenState is assumed to be a BaseGameState here.
            if (!(CurrentState is HiddenState))
            {
                ((BaseGameState)CurrentState).PlayerLeft(PlayerPos);
            }

        }

		/// <summary>
		/// Thin pass-through to the popup, for states and other callers.
		/// </summary>
		public void ShowEventMessagePopup(string message)
		{
			EventMessagePopup.Show (message);
		}

        #endregion

        #region PUN_RPC

        /// <summary>
        /// Runs on every client. It marks the seat as seen, flips its cards with the Joker variant
        /// on Joker tables, and lets the current turn state refresh its seen-dependent UI.
        /// </summary>
        [PunRPC]
        public void PlayerCardSee(int PlayerPosition)
        {
            SoundManager.instance.StartAudioSeenByOtherSound();

            PlayerController Player = PlayerContainer.Get(PlayerPosition);
            Player.ChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;

            // Joker tables use their own card-flip routine; all other table types share SeeCard.
            if (GameType == GameType.JOKER_TABLE)
            {
                Player.SeeCardJoker();
            }
            else
            {
                Player.SeeCard();
            }

            // MyTurn is tested before TurnBaseState. Any other state only gets the seat-level
            // change above.
            State State = base.CurrentState;
            if (State is MyTurn)
            {
                ((MyTurn)State).SeeCard();
            }
            else if (State is TurnBaseState)
            {
                ((TurnBaseState)State).SeeCard();
            }

        }

        /// <summary>
        /// Applies a chaal to the seat that Game says holds the turn, not to the sender. On the
        /// acting client, when the chaal animation finishes, the move is reported to the server as
        /// a chaal event followed by a dummy event. Bots are not reported from here.
        /// </summary>
        [PunRPC]
        public void PlayChaal(string data, int TurnType)
        {

            // -1 means no turn has been assigned yet, so the chaal has no seat to apply to.
            if (Game.GetPlayerTurnPosition() == -1)
            {
               
                return;
            }

            State CurrentGameState = base.CurrentState;
            // Between games, or while waiting for the next one, a late chaal is ignored.
            if (CurrentGameState is HiddenState || CurrentGameState is NextGameWaitState)
            {
               
                return;
            }

            // The seat, its bot flag and its user ID are captured before the coroutine starts, so
            // the callback reports the player who held the turn when the RPC arrived.
            int Position = Game.GetPlayerTurnPosition();
            PlayerController Player = PlayerContainer.Get(Position);
            bool IsBot = Player.IsBot;

            string UserID = Player.PlayerData.UserID;
            decimal ChaalValue = Convert.ToDecimal(data);

            ChaalType ChaalType = model.ChaalType.BLIND;


            // TurnType 0 maps to BLIND and 1 to SEEN. Any other value keeps the BLIND default.
            switch (TurnType)
            {
                case 0:
                    ChaalType = model.ChaalType.BLIND;
                    break;
                case 1:
                    ChaalType = model.ChaalType.SEEN;
                    break;
            }

                Debug.Log ("PunRPCPlayChaal");

                State State = CurrentState;
                if (State is MyTurn)
                {
                  
                    StartCoroutine(((MyTurn)State).PlayChaal(ChaalValue, TurnType,
                        () =>
                        {
                            
                            // isValidUser is evaluated as well as the bot check, because the
                            // non-short-circuit & evaluates both sides. Only a true result with a
                            // non-bot seat sends the chaal and dummy events.
                            if (PlayerContainer.isValidUser() & !IsBot)
                            {
                              
                                SendChaalEvent(ChaalType, UserID, ChaalValue);
                               
                                DummyEvent();
                            }
                        }));
                }
                else if (State is TurnBaseState)
                {
                    StartCoroutine(((TurnBaseState)State).PlayChaal(ChaalValue, TurnType,
                        () =>
                        {
                            if (PlayerContainer.isValidUser() & !IsBot)
                            {
                                SendChaalEvent(ChaalType, UserID, ChaalValue);
                                DummyEvent();
                            }
                        }));
                }

        }

        /// <summary>
        /// Stores the winning global position in Game before entering WinnerState, which reads it.
        /// </summary>
        [PunRPC]
        public void ShowWinnerRpc(int PlayerPosition)
        {

            Debug.Log("PunRPCShowWinnerRpc");
            Game.WinnerPosition = PlayerPosition;

            Debug.Log("TeenPattiControllerShowWinnerRpcPlayerPosition" + PlayerPosition);

            ChangeState<WinnerState>();
        }

        /// <summary>
        /// The position arrives as a global seat and is turned into this client's local seat before
        /// the bubble is shown.
        /// </summary>
        [PunRPC]
        public void PlayerMessage(int PlayerPosition, string Messsage)
        {
            Debug.Log("PunRPCPlayerMessage");

            int LocalPosition = PlayerContainer.GetLocalPosition(PlayerPosition);
            TableController.ShowMessage(LocalPosition, Messsage);
        }

        /// <summary>
        /// A score below 200 sends the player straight back to the chooser scene; with 200 or more
        /// nothing else happens here.
        /// </summary>
        [PunRPC]
        public void StartTeenPattiRpc()
        {
            Debug.Log("PunRPCStartTeenPattiRpc");

            PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
            decimal Score = Convert.ToDecimal(PlayerData.Score);
            // Score is parsed from the stored player data; for example a stored score of 150 leads
            // to ExitLobby.
            if (Score < 200)
            {
                ExitLobby(null, null);

                return;
            }

         
        }

        /// <summary>
        /// Plays a show on the current turn state. The acting client reports it to the server as
        /// SHOW once the animation ends, and the user ID is taken from the seat that holds the
        /// turn.
        /// </summary>
        [PunRPC]
        public void ShowPlayerRpc(string data, int ChaalType, int FromPosition, int ToPosition)
        {

            decimal ChaalValue = Convert.ToDecimal(data);

            // The show is attributed to the turn holder, while FromPosition and ToPosition are
            // only passed on to the animation.
            int Position = Game.GetPlayerTurnPosition();
            PlayerController Player = PlayerContainer.Get(Position);


            string UserID = Player.PlayerData.UserID;

            Debug.Log("PunRPCShowPlayerRpc");

            State State = CurrentState;
            if (State is MyTurn)
            {
                StartCoroutine(((MyTurn)State).PlayShow(ChaalValue, ChaalType, FromPosition, ToPosition,
                    () =>
                    {
                        if (PlayerContainer.isValidUser())
                        {
                            SendChaalEvent(model.ChaalType.SHOW, UserID, ChaalValue);
                        }
                    }));
            }
            else
            {
                // Any state other than MyTurn is treated as a TurnBaseState here.
                StartCoroutine(((TurnBaseState)State).PlayShow(ChaalValue, ChaalType, FromPosition, ToPosition,
                    () =>
                    {
                        if (PlayerContainer.isValidUser())
                        {
                            SendChaalEvent(model.ChaalType.SHOW, UserID, ChaalValue);
                        }
                    }));
            }

        }

        /// <summary>
        /// Plays a side-show request and then moves every client into SideShowState. The user ID
        /// comes from FromPosition, the initiator.
        /// </summary>
        [PunRPC]
        public void SideShowPlayerRpc(string data, int ChaalType, int FromPosition, int ToPosition)
        {
            decimal ChaalValue = Convert.ToDecimal(data);

            // Unlike ShowPlayerRpc, the initiator's seat rather than the turn holder supplies the
            // user ID.
            PlayerController Player = PlayerContainer.Get(FromPosition);
            string UserID = Player.PlayerData.UserID;

            Debug.Log("PunRPCSideShowPlayerRpc");

            State State = CurrentState;
            if (State is MyTurn)
            {
                StartCoroutine(((MyTurn)State).PlaySideShow(ChaalValue, ChaalType, FromPosition, ToPosition,
                    () =>
                    {
                        // These must be stored before SendChaalEvent, because its SIDE_SHOW branch
                        // reads Game.SideShowFrom to decide between raising the event and
                        // rejecting.
                        Game.SideShowFrom = FromPosition;
                        Game.SideShowTo = ToPosition;

                        if (PlayerContainer.isValidUser())
                        {
                            SendChaalEvent(model.ChaalType.SIDE_SHOW, UserID, ChaalValue);
                        }

                        // SideShowState is entered on every client after the animation, whether or
                        // not this client sent the event.
                        ChangeState<SideShowState>();
                    }));
            }
            else
            {
                StartCoroutine(((TurnBaseState)State).PlaySideShow(ChaalValue, ChaalType, FromPosition, ToPosition,
                    () =>
                    {
                        Game.SideShowFrom = FromPosition;
                        Game.SideShowTo = ToPosition;

                        if (PlayerContainer.isValidUser())
                        {
                            SendChaalEvent(model.ChaalType.SIDE_SHOW, UserID, ChaalValue);
                        }

                        ChangeState<SideShowState>();
                    }));
            }
        }

        /// <summary>
        /// Accept and reject only matter inside SideShowState; in any other state they do nothing.
        /// </summary>
        [PunRPC]
        public void SideShowAcceptRpc()
        {
            Debug.Log("PunRPCSideShowAcceptRpc");

            State State = base.CurrentState;
            if (State is SideShowState)
            {
                ((SideShowState)State).SideShowAccepted();
            }


        }

        [PunRPC]
        public void SideShowRejectRpc()
        {
            Debug.Log("PunRPCSideShowRejectRpc");

            State State = CurrentState;
            if (State is SideShowState)
            {
                ((SideShowState)State).SideShowRejected();
            }


        }

        /// <summary>
        /// Plays a hammer move and then enters HammerState on every client. The from and to
        /// positions are stored in the same Game fields the side show uses.
        /// </summary>
        [PunRPC]
        public void HammerPlayerRpc(string data, int ChaalType, int FromPosition, int ToPosition)
        {

            decimal ChaalValue = Convert.ToDecimal(data);

            PlayerController Player = PlayerContainer.Get(FromPosition);
            string UserID = Player.PlayerData.UserID;

            Debug.Log("PunRPCHammerPlayerRpc");

            State State = base.CurrentState;
            if (State is MyTurn)
            {
                StartCoroutine(((MyTurn)State).PlayHammer(ChaalValue, ChaalType, FromPosition, ToPosition,
                    () =>
                    {
                        // HammerState and SendHammerEndEvent callers read these shared side-show
                        // fields, so the hammer overwrites any earlier side-show pair.
                        Game.SideShowFrom = FromPosition;
                        Game.SideShowTo = ToPosition;

                        if (PlayerContainer.isValidUser())
                        {
                            // The hammer value is passed as the fixed string "15" into
                            // ChaalModel.HammerValue.
                            SendHammerChaalEvent(UserID, ChaalValue, "15");
                        }

                        ChangeState<HammerState>();
                    }));

            }
            else
            {
                StartCoroutine(((TurnBaseState)State).PlayHammer(ChaalValue, ChaalType, FromPosition, ToPosition,
                    () =>
                    {
                        Game.SideShowFrom = FromPosition;
                        Game.SideShowTo = ToPosition;

                        if (PlayerContainer.isValidUser())
                        {
                            SendHammerChaalEvent(UserID, ChaalValue, "15");
                        }

                        ChangeState<HammerState>();
                    }));
            }

        }

        /// <summary>
        /// Only HammerState acts on the winner; a client in any other state ignores it.
        /// </summary>
        [PunRPC]
        public void HammerWinnerRpc(int WinnerPosition)
        {
            Debug.Log("PunRPCHammerWinnerRpc");

            State Hammer = base.CurrentState;
            if (Hammer is HammerState)
            {
                ((HammerState)Hammer).ShowWinner(WinnerPosition);
            }


        }

        #endregion


        #region PHOTON_EVENTS

        public void SendStartGameEvent()
        {
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
        }

        public void SendPackTurnEvent()
        {
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
        }

        public void SendGameCompleteEvent()
        {
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
        }

        /// <summary>
        /// Sends the current turn holder's data, as last stored by TURN_EVENT, as the pack event.
        /// </summary>
        public void SendPackEvent()
        {
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;

            PhotonUserData Data = Game.PlayerTurnData;
            string Content = JsonWriter.Serialize(Data);
            PhotonNetwork.RaiseEvent(PhotonEventCodes.USER_PACK_EVENT, Content, true, RaiseEventOptions);
        }

        /// <summary>
        /// Builds a ChaalModel with the user, amount and a lowercase status and sends it to the
        /// room. SHOW and permitted SIDE_SHOW moves get their own event codes and everything else
        /// goes as CHAAL_EVENT. Every send here and below is reliable and targets
        /// ReceiverGroup.All, so the sender also receives it.
        /// </summary>
        public void SendChaalEvent(ChaalType chaalType, string userID, decimal chaalValue)
        {
            ChaalModel Data = new ChaalModel();
            Data.UserId = userID;
            Data.Points = chaalValue.ToString();

            string ChaalStatus = string.Empty;

            // Each case maps an enum value to the status string the server reads; any other value
            // leaves the status empty and still falls through to CHAAL_EVENT.
            switch (chaalType)
            {
                case model.ChaalType.BLIND:
                    ChaalStatus = "blind";
                    break;
                case model.ChaalType.SEEN:
                    ChaalStatus = "seen";
                    break;
                case model.ChaalType.SHOW:
                    ChaalStatus = "show";
                    break;
                case model.ChaalType.SIDE_SHOW:
                    ChaalStatus = "side_show";
                    break;
            }

            Data.ChalStatus = ChaalStatus;
            string Content = JsonWriter.Serialize(Data);


            Debug.Log("data".Colored(Colors.red) + " " + Content);

            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;

            if (chaalType == model.ChaalType.SHOW)
            {
                PhotonNetwork.RaiseEvent(PhotonEventCodes.SHOW_EVENT, Content, true, RaiseEventOptions);
                
            }
            else if (chaalType == model.ChaalType.SIDE_SHOW)
            {
                // Depends on Game.SideShowFrom being set first, as SideShowPlayerRpc does. When
                // the initiator's seat is of PlayerType.PLAYER1, the side show is rejected for all
                // clients instead of being sent.
                PlayerController  PlayerController = PlayerContainer.Get(Game.SideShowFrom);
                if(PlayerController.PlayerType != PlayerType.PLAYER1)
                {

                PhotonNetwork.RaiseEvent(PhotonEventCodes.SIDE_SHOW_EVENT, Content, true, RaiseEventOptions);
                }
                else
                {
                    RejectSideShow();
                }
            }
            else
            {
                PhotonNetwork.RaiseEvent(PhotonEventCodes.CHAAL_EVENT, Content, true, RaiseEventOptions);
            }

        }



        /// <summary>
        /// Same shape as a chaal event, with the status fixed to "hammer" and the caller's hammer
        /// value, sent under HAMMER_CHAAL.
        /// </summary>
        public void SendHammerChaalEvent(string userID, decimal chaalValue, string hammer)
        {
            ChaalModel Data = new ChaalModel();
            Data.UserId = userID;
            Data.Points = chaalValue.ToString();
            Data.HammerValue = hammer;

            string ChaalStatus = "hammer";

            Data.ChalStatus = ChaalStatus;
            string Content = JsonWriter.Serialize(Data);


            Debug.Log("data".Colored(Colors.red) + " " + Content);

            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;

           

            PhotonNetwork.RaiseEvent(PhotonEventCodes.HAMMER_CHAAL, Content, true, RaiseEventOptions);

        }

        /// <summary>
        /// Carries no payload, so receivers get null content.
        /// </summary>
        public void SendSideShowCancelEvent()
        {
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
            PhotonNetwork.RaiseEvent(PhotonEventCodes.SIDE_SHOW_CANCEL, null, true, RaiseEventOptions);
        }

        /// <summary>
        /// Sends the side-show pair as a SideShowData with from and to global positions.
        /// </summary>
        public void SendSideShowAcceptEvent(int FromPosition, int ToPosition)
        {
            SideShowData SideShowData = new SideShowData();
            SideShowData.from = FromPosition;
            SideShowData.to = ToPosition;

            string Content = JsonWriter.Serialize(SideShowData);
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
            PhotonNetwork.RaiseEvent(PhotonEventCodes.SIDE_SHOW_ACCEPT, Content, true, RaiseEventOptions);
        }

        /// <summary>
        /// Reuses SideShowData to report the hammer's two positions under HAMMER_RESULT.
        /// </summary>
        public void SendHammerEndEvent(int FromPosition, int ToPosition)
        {
            SideShowData SideShowData = new SideShowData();
            SideShowData.from = FromPosition;
            SideShowData.to = ToPosition;

            string Content = JsonWriter.Serialize(SideShowData);
            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
            PhotonNetwork.RaiseEvent(PhotonEventCodes.HAMMER_RESULT, Content, true, RaiseEventOptions);
        }

        /// <summary>
        /// Announces this player's background state to the room, true on pause and false on resume
        /// or at the end of TestRoutine.
        /// </summary>
        public void SendBackgroundEvent(bool IsBackground)
        {
            PlayerStatusModel Status = new PlayerStatusModel(IsBackground);
            string Content = JsonWriter.Serialize(Status);

            State CurrentGameState = base.CurrentState;

            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
            PhotonNetwork.RaiseEvent(PhotonEventCodes.USER_BACKGROUND, Content, true, RaiseEventOptions);
        }

        /// <summary>
        /// Carries only the user ID; the matching seat-level update travels separately as the
        /// PlayerCardSee RPC.
        /// </summary>
        public void SendCardSeenEvent(string UserId)
        {
            CardSeenModel Status = new CardSeenModel(UserId);
            string Content = JsonWriter.Serialize(Status);

            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
            PhotonNetwork.RaiseEvent(PhotonEventCodes.CARD_SEEN_EVENT, Content, true, RaiseEventOptions);
        }


        /// <summary>
        /// Sent after each human chaal that passes the checks in PlayChaal, with a CardSeenModel
        /// built from the string "0".
        /// </summary>
        public void DummyEvent()
        {


            CardSeenModel Status = new CardSeenModel("0");
            string Content = JsonWriter.Serialize(Status);

            RaiseEventOptions RaiseEventOptions = new RaiseEventOptions();
            RaiseEventOptions.Receivers = ReceiverGroup.All;
            PhotonNetwork.RaiseEvent(PhotonEventCodes.DUMMY_EVENT, Content, true, RaiseEventOptions);
        }


        #endregion

        #region PRIVATE_METHOD

        /// <summary>
        /// Entry point for every server event. Table rules are always applied first. Then nothing
        /// else runs until a start event sets RPCEnabled, and while backgrounded only
        /// FOREGROUND_PLAYER passes. The switch then turns each event code into Game updates and a
        /// state change. The content is always cast to string, so every payload is expected as JSON
        /// text or null.
        /// </summary>
        private void OnPhotonEvent(byte eventcode, object content, int senderid)
        {

            // The cast to string throws if a payload arrives as any other type.
            Debug.Log("OnPhotonEvent".Colored(Colors.blue) + "eventCode" + eventcode + " " + (string)content);

            // Handled ahead of the gates, so limits are stored even before RPCEnabled is set or
            // while backgrounded. Once the gates are passed, the switch's TABLE_RULES case parses
            // the same payload again with JsonReader.
            if (eventcode == PhotonEventCodes.TABLE_RULES)
            {
                //_________Game Completed___________

                State RoomRulesState = CurrentState;
                // New rules mean the game ended. An active table is hidden unless the app is
                // backgrounded, in which case the state is left for the foreground resync.
                if (!(RoomRulesState is HiddenState) && !(RoomRulesState is NextGameWaitState))
                {
                    if (!InBackground)
                    {
                        ChangeState<HiddenState>();
                    }

                }
                //_______________________


                TableRules Data = JsonMapper.ToObject<TableRules>((string)content);

                Game.MaxBlind = Convert.ToInt64(Data.MaxBlind);
                Game.BootAmount = Convert.ToInt64(Data.BootAmt);
                Game.MaxChaal = Convert.ToInt64(Data.MaxChaal);
                Game.MaxPot = Convert.ToInt64(Data.MaxPot);
                PlayerConfig.SetTableRules(Data);
            }

            // Either start code turns on full event handling for the rest of this controller's
            // life, since nothing sets RPCEnabled back to false.
            if (eventcode == PhotonEventCodes.NORMAL_PLAYER_START || eventcode == PhotonEventCodes.GUEST_PLAYER_START_NEW)
            {
                RPCEnabled = true;
               
            }
            // Events before the first start event, other than the table-rules block above, are
            // dropped.
            if (!RPCEnabled)
            {
                return;
            }

            // While backgrounded, only FOREGROUND_PLAYER gets through. Reaching the next line
            // therefore means the flag can be cleared.
            if (InBackground && eventcode != PhotonEventCodes.FOREGROUND_PLAYER)
            {
               
                return;
            }
            InBackground = false;

            switch (eventcode)
            {
                // Full seat list from the server. Between games it rebuilds every seat and deals
                // from SetPlayersState. During a game it only adds actors not yet seated.
                case PhotonEventCodes.NORMAL_PLAYER_START:
                {
                        
                        PlayerState = "Active";
                        TableController.HideChaalAmountView ();
                        State CurState = base.CurrentState;
                        // Hidden and NextGameWait are the only states where seats may be rebuilt
                        // from scratch.
                        if (CurState is HiddenState || CurState is NextGameWaitState)
                        {
                            PlayerContainer.Reset();
                            List<PhotonUserData> UsersData = JsonReader.Deserialize<List<PhotonUserData>>((string)content);

                            int MyPhotonID = PhotonNetwork.player.ID;
                            Debug.Log("ActorNo" + MyPhotonID);
                            // Finds this client's entry by actor number and uses its global
                            // position as the offset, so local seat 0 becomes this player. If no
                            // entry matches, no offset is set here.
                            foreach (PhotonUserData Data in UsersData)
                            {
                                if (MyPhotonID == Data.ActorNr)
                                {
                                    PlayerContainer.SetOffset(Data.Position);
                                }
                            }

                            // Offset is applied first, so the local-position lookups used later by
                            // TURN_EVENT and PlayerMessage see the right rotation.
                            for (int i = 0; i < UsersData.Count; i++)
                            {
                                PlayerContainer.Enable(UsersData[i].Position, UsersData[i].ActorNr);
                                PlayerController PlayerController = PlayerContainer.Get(UsersData[i].Position);

                                PlayerController.InBackground = UsersData[i].IsBackground;
                                PlayerController.GlobalPosition = UsersData[i].Position;
                                PlayerController.PhotonID = UsersData[i].ActorNr;

                                // The entry whose PlayerType is "D" marks the dealer's global
                                // position.
                                if (UsersData[i].PlayerType.Equals("D"))
                                {
                                    Game.DealerPos = UsersData[i].Position;
                                }
                            }

                            ChangeState<SetPlayersState>();
                        }
                        else
                        {
                            // Mid-game, seated players are kept and only unknown actor numbers are
                            // handed to the current state as joiners.
                            List<PhotonUserData> UsersData = JsonReader.Deserialize<List<PhotonUserData>>((string)content);

                            for (int i = 0; i < UsersData.Count; i++)
                            {
                                if (!PlayerContainer.ContainsPhotonID(UsersData[i].ActorNr))
                                {

                                    ((BaseGameState)CurState).PlayerJoin(UsersData[i].Position, UsersData[i].ActorNr);
                                }
                            }
                        }


                    }
                    break;

                // A client still hidden gets a full game record and resyncs through
                // GuestPlayerJoinState. Otherwise the same payload is read as a seat list and new
                // actors are added as joiners.
                case PhotonEventCodes.GUEST_PLAYER_START_NEW:
                {
                        Debug.Log("GUEST_PLAYER_START_NEW!!!!!1!!!!!!!!!!!!!!!!!!!!!!!" + (string)content);
                        State CurState = base.CurrentState;
                        // The same event code carries two payload shapes, chosen by the current
                        // state: a GuestGameRecord while hidden, a list of PhotonUserData
                        // otherwise.
                        if (CurState is HiddenState)
                        {
                            PlayerContainer.Reset();
                            GuestGameRecord GameRecord = JsonReader.Deserialize<GuestGameRecord>((string)content);

                            ChangeState<GuestPlayerJoinState>();
                            GuestPlayerJoinState JoinState = (GuestPlayerJoinState)CurrentState;
                            JoinState.SyncGame(GameRecord);
                        }
                        else
                        {
                            List<PhotonUserData> UsersData = JsonReader.Deserialize<List<PhotonUserData>>((string)content);

                            for (int i = 0; i < UsersData.Count; i++)
                            {
                                if (!PlayerContainer.ContainsPhotonID(UsersData[i].ActorNr))
                                {
                                    ((BaseGameState)CurState).PlayerJoin(UsersData[i].Position, UsersData[i].ActorNr);
                                }
                            }
                        }
                }
                    break;

                // A single guest joining. The guest's PlayerState is copied into this client's
                // PlayerState, and the guest is seated only if the actor number is new.
                case PhotonEventCodes.GUEST_PLAYER_START:
                {
                        
                        State CurState = base.CurrentState;


                        PhotonUserData UsersData = JsonReader.Deserialize<PhotonUserData>((string)content);

                        Debug.Log("GUEST_PLAYER_START!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + content);

                    // This overwrites the local PlayerState flag that TURN_EVENT reads.
                    PlayerState = UsersData.PlayerState;
                       
                        if (!PlayerContainer.ContainsPhotonID(UsersData.ActorNr))
                        {
                            Debug.Log("!PlayerContainer.ContainsPhotonID(UsersData.ActorNr" + !PlayerContainer.ContainsPhotonID(UsersData.ActorNr));
                            ((BaseGameState)CurState).PlayerJoin(UsersData.Position, UsersData.ActorNr);
                        }

                }
                    break;

                // Reached only after the gates. A guest resync in progress is dropped back to
                // HiddenState before the limits are stored again.
                case PhotonEventCodes.TABLE_RULES:
                    {
                        State CurState = base.CurrentState;
                        if (CurState is GuestPlayerJoinState)
                        {
                            ChangeState<HiddenState>();
                        }


                        TableRules Data = JsonReader.Deserialize<TableRules>((string)content);

                        Game.MaxBlind = Convert.ToInt64(Data.MaxBlind);
                        Game.BootAmount = Convert.ToInt64(Data.BootAmt);
                        Game.MaxChaal = Convert.ToInt64(Data.MaxChaal);
                        Game.MaxPot = Convert.ToInt64(Data.MaxPot);
                        PlayerConfig.SetTableRules(Data);
                    }
                    break;

                // The card list is handed to SetDealerCardsState right after switching to it, so
                // CurrentState is that state when Set runs.
                case PhotonEventCodes.GAME_CARDS:
                {
                    List<GameCards> CardsData = JsonReader.Deserialize<List<GameCards>>((string)content);

                    ChangeState<SetDealerCardsState>();
                    SetDealerCardsState SetDealerCardState = (SetDealerCardsState)CurrentState;
                    SetDealerCardState.Set(CardsData);
                }
                    break;



                // Records whose turn it is, updates the chaal amount views when this client's
                // PlayerState is "Active", and enters the turn state for that seat's local
                // position.
                case PhotonEventCodes.TURN_EVENT:
                {

                        PhotonUserData Data = JsonReader.Deserialize<PhotonUserData>((string)content);

                        // PlayerTurnData stored here is what SendPackEvent later sends.
                        Game.PlayerTurnData = Data;
                        Game.SetPlayerTurnPosition(Data.Position);

                        int PlayerLocalPosition = PlayerContainer.GetLocalPosition(Data.Position);
                        PlayerController LocalPlayer = PlayerContainer.Get(PlayerContainer.GetMePlayer().GlobalPosition);
                        Debug.Log("Gametype!!!!!!!!!!!!!!!!!!!!!" + PlayerState);
                        // An inactive player, for example after a PACK_EVENT, gets no chaal-view
                        // changes, but the turn state below still changes.
                        if(PlayerState=="Active")
                        {
                        if (PlayerLocalPosition == PlayerContainer.GetMePlayer().LocalPosition)
                        {
                           Debug.Log("My Turn Player !!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                           TableController.HideGameLimitView ();
                           TableController.ChaalAmountView.gameObject.SetActive (true);
                        }

                        else
                        {
                           Debug.Log("Other Turn Player !!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                           TableController.HideGameLimitView ();
                           TableController.ShowChaalAmountView ();
                               
                        }
                        }

                        // Local position 0 is this device's player and gets MyTurn; for example
                        // local position 2 enters Player2TurnState. Values outside 0 to 6 leave
                        // the state unchanged.
                        switch (PlayerLocalPosition)
                        {
                            case 0:
                                ChangeState<MyTurn>();
                                break;
                            case 1:
                                ChangeState<Player1TurnState>();
                                break;
                            case 2:
                                ChangeState<Player2TurnState>();
                                break;
                            case 3:
                                ChangeState<Player3TurnState>();
                                break;
                            case 4:
                                ChangeState<Player4TurnState>();

                                break;
                            case 5:
                                ChangeState<Player5TurnState>();
                                break;
                            case 6:
                                ChangeState<Player6TurnState>();
                                break;
                        }

                    }
                    break;
                // Pot-limit finish: the pot value is shown, the winner stored, and the cards
                // compared in CardCompareState, whose result comes back through
                // WinnerDeclaredEvent.
                case PhotonEventCodes.MAX_POT_WINNER_EVENT:
                {

                        CardWinner Data = JsonReader.Deserialize<CardWinner>((string)content);

                       TableController.Instance.SetPotChipsValue (Data.PlayerWonChips.ToString());

                        Game.WinnerPosition = Data.Position;
                        ChangeState<CardCompareState>();


                }
                    break;

                // Win by everyone else packing: no comparison is needed, so WinnerState is entered
                // directly after storing the position.
                case PhotonEventCodes.PACK_WINNER_EVENT:
                {

                       CardWinner Data = JsonReader.Deserialize<CardWinner>((string)content);


                        TableController.Instance.SetPotChipsValue (Data.PlayerWonChips.ToString());

                        Game.WinnerPosition = Data.Position;
                        ChangeState<WinnerState>();
                  
                }

                    break;

                // Stores the packed seat for PackState. PlayerState becomes "InActive" on this
                // client whichever seat packed.
                case PhotonEventCodes.PACK_EVENT:
                {

                    PhotonUserData Data = JsonReader.Deserialize<PhotonUserData>((string)content);
                 
                        Game.PackedPlayerPosition = Data.Position;

                        PlayerState = "InActive";
                        ChangeState<PackState>();

                }
                    break;

                // Server-side leave reported by actor number and handled like any other departure
                // through PlayerLeft.
                case PhotonEventCodes.PLAYER_LEAVE:
                        PhotonUserData PUserData = JsonReader.Deserialize<PhotonUserData>((string)content);
                        PlayerLeft(PUserData.ActorNr);
                    break;
             

                // Background flags are only tracked per seat during a game; between games they
                // come with NORMAL_PLAYER_START instead.
                case PhotonEventCodes.PLAYER_STATUS_CHANGE:
                {

                    State CurState = base.CurrentState;
                    if (!(CurState is HiddenState) && !(CurState is NextGameWaitState))
                    {
                        PhotonUserData Data = JsonReader.Deserialize<PhotonUserData>((string)content);
                        PlayerController Player = PlayerContainer.Get(Data.Position);
                        Player.InBackground = Data.IsBackground;
                    }
                }
                    break;

                // Each kicked actor is checked against this client. Being kicked exits to the
                // chooser scene, while anyone else is removed from the table.
                case PhotonEventCodes.PLAYER_KICK:

                    {

                          List<PhotonUserData> data = JsonReader.Deserialize<List<PhotonUserData>>((string)content);

                      foreach (PhotonUserData KickedUser in data)  {

                        int MyPhotonID = PhotonNetwork.player.ID;
                                                if (MyPhotonID == KickedUser.ActorNr)
                        {
                            ExitLobby(null, null);
                        }
                        else
                        {
                            PlayerLeft(KickedUser.ActorNr);
                        }
                      }

                    }


                      break;


                // Answer to this client's return from background. During a game the table is
                // rebuilt from the server's record through GuestPlayerJoinState; between games
                // nothing happens beyond the InBackground flag having been cleared.
                case PhotonEventCodes.FOREGROUND_PLAYER:
                    {

                        State CurState = base.CurrentState;
                        int MyPhotonID = PhotonNetwork.player.ID;
                        if (!(CurState is HiddenState) && !(CurState is NextGameWaitState))
                        {
                            Debug.Log("StartForegroundPlayer");
                            GuestGameRecord gameRecord = JsonReader.Deserialize<GuestGameRecord>((string)content);

                            Debug.Log("Event code = 21 !!!!!" + content);

                            ChangeState<GuestPlayerJoinState>();
                            GuestPlayerJoinState GuestPlayerJoinState = (GuestPlayerJoinState)CurrentState;
                            GuestPlayerJoinState.SyncGameForegroundPlayer(gameRecord);

                            Debug.Log("EndForegroundPlayer");
                        }

                    }
                    break;

                // Same seat-to-state mapping as TURN_EVENT, without the PlayerState check or the
                // chaal-view updates, used to resume turns after a foreground resync.
                case PhotonEventCodes.TURN_EVENT_AFTER_FOREGROUND:
                    {
                        PhotonUserData Data = JsonReader.Deserialize<PhotonUserData>((string)content);
                        Debug.Log("Event code = 23 !!!!!" + content);
                        Game.PlayerTurnData = Data;
                        Game.SetPlayerTurnPosition (Data.Position);

                        int PlayerLocalPosition = PlayerContainer.GetLocalPosition(Data.Position);
                        switch (PlayerLocalPosition)
                        {
                            case 0:
                                ChangeState<MyTurn>();
                                break;
                            case 1:
                                ChangeState<Player1TurnState>();
                                break;
                            case 2:
                                ChangeState<Player2TurnState>();
                                break;
                            case 3:
                                ChangeState<Player3TurnState>();
                                break;
                            case 4:
                                ChangeState<Player4TurnState>();

                                break;
                            case 5:
                                ChangeState<Player5TurnState>();
                                break;
                            case 6:
                                ChangeState<Player6TurnState>();
                                break;
                        }

                    }
                    break;


                // Bot move relayed by the server. A status of "seen", in any letter case, becomes
                // TurType 1, anything else 0; it then runs through PlayChaal like an RPC.
                case PhotonEventCodes.BOT_CHAAL:

                    BotTurnData BotTurnResult = JsonReader.Deserialize<BotTurnData>((string)content);

                    int TurType = 0;
                    // ToLower lets "Seen" or "SEEN" both count as seen; for example "Blind" leaves
                    // TurType at 0.
                    if ("seen".Equals (BotTurnResult.ChalStatus.ToLower())) {
                        TurType = 1;
                    }

                    PlayChaal (BotTurnResult.Points.ToString(), TurType);


                    break;

                // The payload is the bot's global position as plain text, for example "4" marks
                // seat 4 as having seen its cards.
                case PhotonEventCodes.BOT_CARD_SEEN:

                    int Position = Convert.ToInt32((string)content);
                    PlayerCardSee (Position);

                    break;

            }

        }

        /// <summary>
        /// Offline setup used when TEST is set: three seats with a zero offset, score 4000 on each,
        /// fixed limits, then the seat and dealing states, and one CardContainer per shuffled hand.
        /// </summary>
        public void Test()
        {
            ChangeState<HiddenState>();

            PlayerContainer.SetOffset(0);
            PlayerContainer.Enable(0, 1);
            PlayerContainer.Enable(1, 2);
            // Seats 1 and 2 are both given actor number 2 here.
            PlayerContainer.Enable(2, 2);

            PlayerController0.IsLocalPlayer = true;
            for (int i = 0; i < PlayerContainer.GetActivePlayers().Count; i++)
            {
                PlayerController Player = PlayerContainer.Get(i);
                Player.SetScore(4000);
            }

            Game.MaxBlind = 4;
            Game.MaxChaal = 1000;
            Game.BootAmount = 200;
            Game.MaxPot = 15000;


            // SetPlayersState is entered and immediately replaced by SetDealerCardsState.
            ChangeState<SetPlayersState>();
            ChangeState<SetDealerCardsState>();
            // One hand per active player; container i gets hand i and position i.
            Card[][] Cards = CardGenerator.Shuffle(PlayerContainer.GetActivePlayers().Count);

            CardContainer[] Containers = new CardContainer[Cards.Length];
            for (int i = 0; i < Containers.Length; i++)
            {
                CardContainer Container = new CardContainer();
                Container.Position = i;
                Container.Cards = Cards[i];
                Containers[i] = Container;
            }

        }
        #endregion



        #region PHOTON_CALLBACKS

        public void ServerConnected()
        {
        }

        /// <summary>
        /// Losing the server connection returns straight to the chooser scene.
        /// </summary>
        public void ServerDisconnected()
        {
            SceneManager.LoadScene("choose_scene");
        }

        /// <summary>
        /// Reaching the master server starts a random join, without re-saving the user as the
        /// public JoinGame does.
        /// </summary>
        public void ConnectedToMaster()
        {
            JoinGame(false);
        }

        /// <summary>
        /// Joining any room, whether random or newly created, puts the table into HiddenState to
        /// wait for start events.
        /// </summary>
        public void RoomJoined()
        {
            StartTeenPatti();
        }

        public void RoomCreated()
        {
        }

        /// <summary>
        /// With no random room available, a new one is created with this user's name-and-time room
        /// name.
        /// </summary>
        public void RandomRoomJoinFailed()
        {
            JoinGame(true);
        }


        public void RoomJoinFailed()
        {
        }

        /// <summary>
        /// Only this client's own property changes with a "profile" key are read. The JSON is
        /// parsed with Unity's JsonUtility and saved as the local player data.
        /// </summary>
        public void PlayerPropertiesChanged(PhotonPlayer Player, ExitGames.Client.Photon.Hashtable Properties)
        {
            if ((PhotonNetwork.player.ID == Player.ID) && Properties.ContainsKey("profile"))
            {
                string Profile = (string)Properties["profile"];
                PlayerDataModel PlayerData = JsonUtility.FromJson<PlayerDataModel>(Profile);
                PlayerConfig.SavePlayerData(PlayerData);
            }
        }

        /// <summary>
        /// Pot updates are shown only while a game is running; between games they are ignored.
        /// </summary>
        public void RoomPropertiesChanged(ExitGames.Client.Photon.Hashtable Properties)
        {
            State CurrentState = base.CurrentState;
            if (!(CurrentState is HiddenState) && !(CurrentState is NextGameWaitState))
            {
                if (Properties.ContainsKey("PotValue"))
                {

                    // The as-cast yields null when the property is not a string, and that null is
                    // what reaches SetPotChipsValue.
                    string PotValue = Properties["PotValue"] as string;
                    TableController.SetPotChipsValue(PotValue);
                }
            }


        }

        public void OnLoginApiSuccess(PlayerDataModel PlayerData)
        {

        }

        public void PlayerConnected(PhotonPlayer Player)
        {
            Debug.Log("PlayerConnected".Colored(Colors.red));
        }

        public void PlayerDisconnected(PhotonPlayer Player)
        {

        }





        #endregion

    }

}
