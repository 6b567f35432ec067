/*
 * Hosts a machine event's bonus game: Init stores the event and close callback, then Reset builds
 * a fresh child game from the event's prefab inside GameContainer. The child later calls back
 * through OnComplete, which runs the close callback and shows the win dialog with the child's
 * Winnings. SetText fills the two info labels and the winnings label.
 */
using UnityEngine;

public class MainMachineEventBonusMachine : BonusView
{
    public tk2dSprite      GameFrameL;
    public tk2dSprite      GameFrameR;
    public tk2dSprite      GameLogo;
    public GameObject      GameContainer;
    public tk2dSprite      InfoAImage;
    public tk2dSprite      InfoBImage;
    public tk2dSprite      WinningImage;
    public tk2dTextMesh    InfoAText;
    public tk2dTextMesh    InfoBText;
    public tk2dTextMesh    WinningText;

    public MachineEvent Event;

    private GameObject GameView;
    private System.Action OnClose;
    private BaseMachineEventBonusMachine ChildMachine;

    public void Init(MachineEvent machineEvent, System.Action onClose)
    {
        Event = machineEvent; //event actually means machine event (NOT a UnityEngine.Event)
        OnClose = onClose;
        Reset();
    }

    public void Reset()
    {
        // Destroy any previous game
        if (GameView != null)
        {
            // The old view is destroyed first, so repeated Reset calls do not leave several games
            // in the container.
            Destroy(GameView);
        }
           
        //create the child machine everytime so the game is always the same     
        GameView = Instantiate(Event.GetChildPrefab());
        // Init must run before Reset, because Event supplies both the prefab and the child game
        // built on the new view.
        ChildMachine = Event.GetChildMachine(this, GameView);

        // Attach
        Radical.SetParent(GameView, GameContainer);
    }

    public void SetText(string infoAText, string infoBText, string winText)
    {
        InfoAText.text = infoAText;
        InfoBText.text = infoBText;
        WinningText.text = winText;
    }

    public void OnComplete()
    {
        OnClose();

        MachineEventManager.Instance.ShowWinDialog(Event, ChildMachine.Winnings);
    }
}
