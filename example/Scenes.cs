/*
 * Describes each scene as SceneTable rows and registers one builder per scene name with the engine
 * host, which Program.Start triggers through Register. Builders are passed as delegates, so a
 * scene's objects are made only when its builder is run. Inside each table, "Object.Method" values
 * wire Button clicks and Gesture swipes to methods on the scene's controllers, and field values
 * name objects from the same table. Gesture is the hook that the console's swipe command fires.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>The swipe or drag-and-drop gesture that a scene wires on an object.</summary>
public class Gesture : MonoBehaviour
{
    /// <summary>
    /// Private, but SceneTable reaches it through NonPublic reflection and adds the listener named
    /// by a row's "_onSwipe=Object.Method".
    /// </summary>
    [SerializeField] private UnityEvent _onSwipe;

    public void Swipe()
    {
        // Listeners run in the order they were added, one per "_onSwipe" assignment.
        _onSwipe.Invoke();
    }
}

/// <summary>What the scene files hold: objects, components, serialized fields and wiring.</summary>
public static class Scenes
{
    /// <summary>
    /// The bar starts at fillAmount 0, so "screen" shows "PreloadBar fill 0.00" until something
    /// raises it.
    /// </summary>
    private static readonly string[] Preloader =
    {
        "Preloader: PreloadLoading _load=PreloadBar",
        "  PreloadBar: Image fillAmount=0",
    };

    /// <summary>
    /// Every panel starts inactive ('-'), so none shows until code activates it. EndLevelPanel is
    /// named twice on the root, once for a field of object type and once for a component field.
    /// Retry, Menu and Back recur under several panels; a row value naming one would reach the
    /// first row, while "tap Back 2" picks the second active one. The starred HintCard and
    /// ShineSprite are prefab roots that fields named earlier in the table point at.
    /// </summary>
    private static readonly string[] UI =
    {
        "UI: GameUIController _inApp=InAppPanel _endLevelPanel=EndLevelPanel _pausePanel=PausePanel _gameUIPanel=GameUIPanel _loadingPanel=LoadingPanel _configurationsPanel=SettingsPanel _hintPanel=HintsPanel _donatePanel=DonatePanel _endLevelUiController=EndLevelPanel; AppodealADS; NotificationObject; IAPBuy",
        "  -LoadingPanel: PreloaderUIController _load=LoadingBar _ui=UI",
        "    LoadingBar: Image fillAmount=0",
        "  -EndLevelPanel: EndLevelUIController _winPack=WinTitle,WinStars _losePack=LoseTitle,LoseFace",
        "    WinTitle: Text text=Victory!",
        "    WinStars: Image",
        "    LoseTitle: Text text=Defeat",
        "    LoseFace: Image",
        "    Next: Button onClick=UI.OnNextClicked",
        "    Retry: Button onClick=UI.OnRetryClicked",
        "    Menu: Button onClick=UI.OnBackToMenuClicked",
        "  -PausePanel: Pause",
        "    Resume: Button onClick=UI.OnBackToGameClicked",
        "    Retry: Button onClick=UI.OnRetryClicked",
        "    Menu: Button onClick=UI.OnBackToMenuClicked",
        "  -GameUIPanel",
        "    Pause: Button onClick=UI.OnPauseClick",
        "    Hint: Button onClick=UI.OnHintClick",
        "  -SettingsPanel: ConfigUIController _soundSlider=SoundSlider _musicSlider=MusicSlider _soundButton=Sound _musicButton=Music",
        "    SoundSlider: Slider",
        "    MusicSlider: Slider",
        "    Sound: Image; Button onClick=SettingsPanel.OnSoundClick",
        "    Music: Image; Button onClick=SettingsPanel.OnMusicClick",
        "    Back: Button onClick=UI.OnConfigurationsBack",
        "  -HintsPanel",
        "    Scroll: ClickInScrollRect",
        "      Content: HorizontalLayoutGroup; HorizontalLoyaoutContentScrollPnale _scrollbar=Scrollbar; HintPanelController _hintPrefab=HintCard",
        "      Scrollbar: Scrollbar",
        "    Back: Button onClick=UI.OnBackToGameClicked",
        "  -DonatePanel: PremiumPanelController",
        "    DonateBuy: Image; RectTransform anchoredPosition=0:-150; Billing _onPurchased=UI.OnBuy; Button onClick=DonateBuy.Buy",
        "      Shine: Shining _shiningPrefab=ShineSprite",
        "    BuyLabel: Image; LeanTweenBlinking toValue=0.2",
        "    Back: Button onClick=UI.OnDonateBack",
        "  -InAppPanel",
        "    InAppBuy: Billing _onPurchased=UI.OnBuy; Button onClick=InAppBuy.Buy",
        "    Back: Button onClick=UI.InAppBack",
        "*HintCard: HintUI _closed=Closed _opened=Opened; RectTransform sizeDelta=300:400",
        "  Closed: Image; ClosedHintUI",
        "  -Opened: OpenedHintUI _text=HintText",
        "    HintText: Text",
        "*ShineSprite: Image",
    };

    /// <summary>
    /// Built by concatenation. The header is followed by ten level buttons named "1" to "10" at
    /// depth 3 under Levels, each wired by its own name, so "3.OnClick" resolves to button 3, with
    /// a Text child at depth 4. Back at four spaces then returns to depth 2 under Chooser. The
    /// starred Boy, Girl and Granny rows come after _prefabs names them, which works because
    /// assignments run after all rows. "_points=0:0,3:0" gives two vectors and "_startPoint=-3:0"
    /// gives (-3, 0, 0).
    /// </summary>
    private static readonly string[] Menu = new[]
    {
        "Menu: MainMenu _mainMenu=MainPanel _choseLevel=Chooser; AndroidUtils",
        "  MainPanel",
        "    Play: Button onClick=Menu.OpenChoseLevelPanel",
        "    Settings: Button onClick=Menu.OnConfigurationClick",
        "    Donate: Button onClick=Menu.OnDonateClick",
        "    Share: Button onClick=Menu.Share",
        "    Rate: Button onClick=Menu.Rate",
        "  Chooser",
        "    Levels: ChoseLevelController",
    }.Concat(Enumerable.Range(1, 10).SelectMany(n => new[]
    {
        "      " + n + ": Image; Button onClick=" + n + ".OnClick; ChoseLevelElement",
        "        Text: Text",
    })).Concat(new[]
    {
        "    Back: Button onClick=Menu.OpenMainMenu",
        "  Characters: MenuCharacterCreator _prefabs=Boy,Girl,Granny _points=0:0,3:0 _startPoint=-3:0",
        "*Boy: Animator; CharacterHelloController _points=0:0,3:0 _startPoint=-3:0",
        "*Girl: Animator; CharacterHelloController _points=0:0,3:0 _startPoint=-3:0",
        "*Granny: Animator; CharacterHelloController _points=0:0,3:0 _startPoint=-3:0",
    }).ToArray();

    /// <summary>
    /// The root is named Level, so every "Level.X" wiring resolves to it. Wire then calls the first
    /// of its components that has such a method. Whether a timing such as 1.5 is read as a float or
    /// an int depends on the field's type.
    /// </summary>
    private static readonly string[] L03 =
    {
        "Level: Level3Controller _currentLevel=3 _nextLevel=4 _anim=Trump _takePhoneTime=1 _callToHil1Time=2 _callToHil2Time=2 _callToHil3Time=1.5 _callToBay1Time=2 _callToBay2Time=2 _callToBay3Time=1.5 _callToPutTime=2 _acTimeCall=1 _acTimeArgue=2; ViewController",
        "  Trump: Animator; Level3SoundEvent _soundTrumpSmile=Level.SoundTrumpSmile _soundTrumpShift=Level.SoundacTrumpShift _soundHilArgue=Level.SoundHilArgue",
        "  Phone: Button onClick=Level.TapToPhone",
        "  Hil: Button onClick=Level.TapToHil",
        "  Bay: Button onClick=Level.TapToBay",
        "  Put: Button onClick=Level.TapToPut",
    };

    /// <summary>
    /// Merkel reacts to tap through its Button, while Helpman reacts only to "swipe Helpman",
    /// through its Gesture.
    /// </summary>
    private static readonly string[] L04 =
    {
        "Level: Level4Controller _currentLevel=4 _nextLevel=5 _merkel=Merkel _helpman=Helpman _messageTime=1 _stopTime=2 _waitingTime=1 _waitingExitTime=3 _exitTime=1 _chargeTime=1 _doorInterval=0.5 _finishInterval=1 _winTime=1; ViewController",
        "  Merkel: Animator; Level4SoundEvent _soundMQuestion=Level.PlaySoundMQuestion _soundMStep=Level.PlaySoundMStep; Button onClick=Level.MerkelTapping",
        "  Helpman: Animator; Level4SoundEventHelpman _soundHCharge=Level.PlaySoundHCharge _soundHAttach=Level.PlaySoundHAttach _soundHLaugh=Level.PlaySoundHLaugh _soundMOpenDoor=Level.PlaySoundMOpenDoor; Gesture _onSwipe=Level.HelpmanSweeping",
    };

    /// <summary>
    /// Light carries both a Button and a Gesture, so "tap Light" and "swipe Light" call different
    /// methods. The _audioClips names become blank clips with those names.
    /// </summary>
    private static readonly string[] L05 =
    {
        "Level: Level5Controller _currentLevel=5 _nextLevel=6 _medv=Medv _team=Guard1,Guard2 _mp3Player=Mp3 _sleepingTime=2 _reactionTime=1 _loseLightBrakeTime=1 _loseLightMedvTime=1 _winTime=1 _audioClips=mdvGetUp,mdvSleep,mp3Player,lightBreak,win,background; ViewController",
        "  Medv: Animator; Level5SoundEvent _lightBreak=Level.SoundLightBreak _medvSleep=Level.SoundMdvSleep _medvGetUp=Level.SoundMdvGetUp _win=Level.SoundWin",
        "  Guard1: Animator",
        "  Guard2: Animator",
        "  Light: Button onClick=Level.LightIsTapped; Gesture _onSwipe=Level.LightIsSwiped",
        "  Mp3: Gesture _onSwipe=Level.Mp3PlayerIsSwiped",
    };

    /// <summary>
    /// Spoon and Food take both a tap and a swipe, each wired to a separate Level method.
    /// </summary>
    private static readonly string[] L06 =
    {
        "Level: Level6Controller _currentLevel=6 _nextLevel=7 _anim=Dinner _lose1Time1=1 _lose1Time2=1 _lose2Time1=1 _lose2Time2=1 _lose2Time3=1 _winTime1=1 _winTime2=1 _winTime3=2 _winLoseTime=1 _audioClips=eating,putSpoon,attach2,joice,attach1; ViewController",
        "  Dinner: Animator; Level6SoundEvent _putSpoon=Level.SoundPutSpoon _eating=Level.SoundEating _joice=Level.SoundJoice _attach1=Level.SoundAttach1 _attach2=Level.SoundAttach2",
        "  Justin: Button onClick=Level.TapToJustin",
        "  Chris: Button onClick=Level.TapToChris",
        "  Spoon: Button onClick=Level.TapToSpoon; Gesture _onSwipe=Level.MoveSpoonToJustin",
        "  Food: Button onClick=Level.TapToFood; Gesture _onSwipe=Level.MoveFoodToSpoon",
    };

    /// <summary>
    /// The poster's drag and drop is driven by "swipe PosterRolled".
    /// </summary>
    private static readonly string[] L07 =
    {
        "Level: Level7Controller _currentLevel=7 _nextLevel=8 _anim=Visitor _posterRolled=PosterRolled _movBefExitTime=10 _movLoseTime=2 _movWinTime=2 _audioClips=hail,openDoor,beetTheDoor,poster,step; ViewController",
        "  Visitor: Animator; Level7SoundEvent _step=Level.SoundStep _hail=Level.SoundHail _poster=Level.SoundPoster _openDoor=Level.SoundOpenDoor _beetTheDoor=Level.SoundBeetTheDoor",
        "  PosterRolled: Image; Gesture _onSwipe=Level.PosterDragAndDrop",
    };

    private static readonly string[] L08 =
    {
        "Level: Level8Controller _currentLevel=8 _nextLevel=9 _arnold=Arnold _bush=Bush _arnSmileTime=1 _bushSmileTime=1 _bushPrepareTime=1 _bushExecuteTime=1 _bushFailTime=1 _arnWinTime=2 _audioClips=illBeBack,takeSign,appearSign,hidding,bushSmile,arnoldGlasses; ViewController",
        "  Bush: Animator; Level8SoundBushEvent _takeSign=Level.SoundTakeSign _appearSign=Level.SoundAppearSign _bushSmile=Level.SoundBushSmile; Button onClick=Level.TapToBush; Gesture _onSwipe=Level.SwipeBush",
        "  Arnold: Animator; Level8SoundArnoldEvent _i_llBeBack=Level.SoundI_llBeBack _hidding=Level.SoundHidding _bushSmile=Level.SoundBushSmile _arnoldGlasses=Level.SoundArnoldGlasses; Button onClick=Level.TapToArnold",
    };

    /// <summary>
    /// This table is registered as L_09 and its row sets _currentLevel=9 and _nextLevel=10,
    /// whatever the controller class is named.
    /// </summary>
    private static readonly string[] L09 =
    {
        "Level: Level13Controller _currentLevel=9 _nextLevel=10 _anim=Hall _reporter1Time=1 _reporter1Push1Time=1 _reporter1PushInterval=2 _reporter1Push2Time=1 _reporter2Time=1 _reporter3Time=1 _loseOtherReporterTime=1 _loseBushSpeechTime=1 _loseTapBushTime=1 _loseTimeIsOut=1 _winTime=1 _audioClips=push,bushShift,muntazarFall,muntazarKnockDown,goal,bushSpeech,muntazarSpeech; ViewController",
        "  Hall: Animator; Level13SoundEvent _push=Level.SoundPush _bushShift=Level.SoundBushShift _muntazarKnockDown=Level.SoundMuntazarKnockDown _muntazarFall=Level.SoundMuntazarFall _goal=Level.SoundGoal _bushSpeech=Level.SoundBushSpeech _muntazarSpeech=Level.SoundMuntazarSpeech",
        "  Reporter1: Button onClick=Level.TapToReporter1; Gesture _onSwipe=Level.Reporter1Push",
        "  Reporter2: Button onClick=Level.TapToReporter2",
        "  Reporter3: Button onClick=Level.TapToReporter3",
        "  Bush: Button onClick=Level.TapToBush",
    };

    /// <summary>The code of L_01, L_02 and L_10 is not part of this source: their scenes are blank.</summary>
    public static void Register()
    {
        // Each lambda only captures its table, and nothing is built until the host runs it.
        EngineHost.RegisterScene("preloader", () => SceneTable.Build(Preloader));
        EngineHost.RegisterScene("UI_Scene", () => SceneTable.Build(UI));
        EngineHost.RegisterScene("menu", () => SceneTable.Build(Menu));
        EngineHost.RegisterScene("L_03", () => SceneTable.Build(L03));
        EngineHost.RegisterScene("L_04", () => SceneTable.Build(L04));
        EngineHost.RegisterScene("L_05", () => SceneTable.Build(L05));
        EngineHost.RegisterScene("L_06", () => SceneTable.Build(L06));
        EngineHost.RegisterScene("L_07", () => SceneTable.Build(L07));
        EngineHost.RegisterScene("L_08", () => SceneTable.Build(L08));
        EngineHost.RegisterScene("L_09", () => SceneTable.Build(L09));
        // These names get builders that do nothing, so loading them adds an empty scene.
        foreach (string blank in new[] { "L_01", "L_02", "L_10" }) EngineHost.RegisterScene(blank, () => { });
    }
}
