using Assets.GameCSharp.World;

///NetMap类，用于向服务器发送消息或解析服务器发来的消息
public class NetMap
{
}
