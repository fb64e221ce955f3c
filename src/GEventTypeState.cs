/// <summary>
/// Event states inside a GEventType group.
/// </summary>
public enum GEventTypeState
{
    //ConnetServer
    ConnetServerInf = 1,
    ConnetServerFail = 2,
    ConnectServerLost = 3,
    //Dialog
    ShowItemList = 10,
    ShowMessBox = 11,
    MessageBoxOK = 12,
    ShowCardState = 13,
    UseCardState = 14,
    PlaceCard = 15,
    LevelInf = 16,
    //Building / Xlua
    BuildConnInf = 20,
    BuildStaff = 21,
    BuildEditorState = 22,
    BuildProcessInf = 23,
    ChangeOil = 24,
    Upgrade = 25,
    //Friend
    DelFriend = 30,
    DelApplyFriend = 31,
    ChatFriend = 32,
    RefreshChatTag = 33,
}
